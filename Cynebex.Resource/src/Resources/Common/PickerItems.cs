using System.Windows.Media;
using Cynebex.Data.Model;

namespace Cynebex.Resource.Resources.Common
{
    /// <summary>
    /// 图形项: one entry of the shape pickers (ShapeHelper); keeps the shape's enum name, as
    /// ToolIcon does.
    /// </summary>
    public class ShapeIcon
    {
        public ShapeIcon(ShapeType type)
        {
            Type = type.ToString();
        }

        public ShapeIcon(ShapeType3D type)
        {
            Type = type.ToString();
        }

        /// <summary>
        /// 类型
        /// </summary>
        public string Type { get; set; }
    }

    /// <summary>
    /// 边框项: one entry of the border picker (ShapeBorderHelper).
    /// </summary>
    public class ShapeBorderIcon
    {
        public ShapeBorderIcon(ShapeBorder type)
        {
            Type = type;
        }

        public ShapeBorder Type { get; set; }
    }

    /// <summary>
    /// 思维导图主题项: a theme and the brush it paints with (MindHelper).
    /// </summary>
    public class MindThemeItem
    {
        public MindTheme Theme { get; set; }

        public Brush Color { get; set; }
    }

    /// <summary>
    /// 性别项: one entry of the sex picker (SexHelper, SexConverter).
    /// </summary>
    public class Sex
    {
        public Sex(SexEnum item)
        {
            Item = item;
        }

        public SexEnum Item { get; set; }
    }
}
