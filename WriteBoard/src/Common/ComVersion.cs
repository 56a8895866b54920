/*
 * Plain holder of four public string fields, with no behaviour of its own.
 */
namespace WriteBoard.Common
{
    public class ComVersion
    {
        public string Name;
        public string Path;
        public string Version;
        public string Type;

    }
}
