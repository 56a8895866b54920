/*
 * Abstract base for event payloads; every derived event inherits a settable ClientId.
 */
namespace Ralnebex.GroupDiscussion
{
    public abstract class EventData
    {
        /// <summary>
        /// 事件源Id
        /// </summary>
        public string ClientId { get; set; }

        protected EventData()
        {
        }
    }
}
