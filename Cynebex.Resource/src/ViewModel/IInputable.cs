using System.Windows;
using System.Windows.Media;

namespace Cynebex.Resource.ViewModel
{
    /// <summary>
    /// 在文本编辑器中，可编辑项
    /// </summary>
    public interface IInputable
    {
        /// <summary>
        /// 画刷
        /// </summary>
        Brush Foreground { get; set; }

        /// <summary>
        /// 字体粗细
        /// </summary>
        FontWeight FontWeight { get; set; }

        /// <summary>
        /// 字体类型
        /// </summary>
        FontStyle FontStyle { get; set; }

        /// <summary>
        /// 文字装饰
        /// </summary>
        TextDecorationCollection TextDecorations { get; set; }

        /// <summary>
        /// 字体
        /// </summary>
        FontFamily FontFamily { get; set; }

        /// <summary>
        /// 字号
        /// </summary>
        double FontSize { get; set; }

        /// <summary>
        /// 行高
        /// </summary>
        double LineHeight { get; set; }

        /// <summary>
        /// 文字对齐
        /// </summary>
        TextAlignment HorizontalAlignment { get; set; }

        /// <summary>
        /// 文字透明度
        /// </summary>
        double TextOpacity { get; set; }
    }
}
