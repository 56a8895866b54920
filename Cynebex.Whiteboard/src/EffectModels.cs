using Cynebex.Data.Model;

namespace Cynebex.Whiteboard
{
    /// <summary>
    /// 倒影效果 of an element; ElementViewModelBase keeps one while the effect is not None.
    /// </summary>
    public class ReflectionModel
    {
        public ReflectionModel(ReflectionType type)
        {
            Type = type;
        }

        public ReflectionType Type { get; set; }
    }

    /// <summary>
    /// 阴影效果 of an element; ElementViewModelBase keeps one while the effect is not None.
    /// </summary>
    public class ShadowModel
    {
        public ShadowModel(ShadowType type)
        {
            Type = type;
        }

        public ShadowType Type { get; set; }
    }
}
