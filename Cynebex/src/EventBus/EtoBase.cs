/*
 * Base for events sent over the bus. The publisher reads Retain to set the MQTT retain flag, and
 * CreatedAt is stamped with local time when the event is built.
 */
namespace Cynebex.EventBus
{
    using System;

    public abstract class EtoBase
    {
        /// <summary>
        /// 如果Retain为true，某个点发送一条消息，他人点接收到后就会一直保存，除非发送一个空消息去覆盖掉消息
        /// </summary>
        public bool Retain { get; set; }
        public DateTime CreatedAt { get; set; }

        protected EtoBase()
        {
            this.CreatedAt = DateTime.Now;
        }
    }
}
