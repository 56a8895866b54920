/*
 * Contract for an identified visual item that can clone itself, compare with another, build its
 * base element and dispose.
 */
namespace Ralnebex.Data.Model
{
    public interface IPropertyVisualBase
    {
        long ID { get; set; }

        IPropertyVisualBase Clone();

        /// <summary>
        /// 获取基本类型，如果元素没有可以直接使用，还是请实现此接口
        /// </summary>
        /// <returns></returns>
       object CreateBaseElement();

        bool Compare(IPropertyVisualBase ph);

        void Dispose();
    }
}
