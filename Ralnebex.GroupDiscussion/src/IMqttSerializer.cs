/*
 * Turns objects into bytes and back, reporting the deserialized type through an out parameter.
 */
namespace Ralnebex.GroupDiscussion
{
    public interface IMqttSerializer
    {
        byte[] Serialize(object obj);

        object Deserialize(byte[] value, out System.Type type);
    }
}
