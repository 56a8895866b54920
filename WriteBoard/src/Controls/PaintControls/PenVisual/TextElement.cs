/*
 * Holds a piece of text as a board element. The constructor measures it once with FormattedText,
 * sets its size and builds its clip, and Draw and GetProperty use that result afterwards.
 * GetProperty copies the element's state into a PropertyVisualText snapshot, with the clip written
 * out as path text.
 */
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using WriteBoard.Common;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 文本绘制
    /// </summary>
    public class TextElement : BaseElement
    {
        #region 变量
        /// <summary>
        /// 文本信息
        /// </summary>
        public string Text;

        /// <summary>
        /// 文本字体
        /// </summary>
        public string TxtFontFamily;

        /// <summary>
        /// 文本大小
        /// </summary>
        public double FontSize;

        /// <summary>
        /// 可设置格式化文本段落
        /// </summary>
        private FormattedText ft;
        #endregion 变量
        #region 构造方法
        /// <summary>
        /// 文本构造函数
        /// </summary>
        /// <param name="color">颜色</param>
        /// <param name="text">文本信息</param>
        /// <param name="size">字体大小</param>
        /// <param name="fontfml">字体</param>
        /// <param name="path">剪贴路径</param>
        /// <param name="w">指定宽度</param>
        /// <param name="h">指定高度</param>
        public TextElement(Color color, string text, double size, string fontfml, string path,double w=0,double h=0)
        {
            PenColor = color;
            Text = text;
            TxtFontFamily = fontfml;
            FontSize = size;

            // The text is formatted only here. Later changes to the Text, FontSize, TxtFontFamily
            // or PenColor fields do not change what Draw renders.
            ft = new FormattedText(Text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, new Typeface(TxtFontFamily), FontSize, new SolidColorBrush(PenColor));
            // A width of 0 means "size to the text", and then h is ignored too. Any other width
            // takes both w and h exactly as given.
            if (w == 0)
            {
                Width = ft.Width;
                Height = ft.Height;
            }
            else
            {
                Width = w;
                Height = h;
            }

            // With no clip string, the clip is the element's own rectangle, (0,0,Width,Height).
            // The union with an empty rectangle only converts it into a PathGeometry.
            if (path == "")
            {
                this.PathGeometryClip = Geometry.Combine(new RectangleGeometry(new Rect(0, 0, Width, Height)), new RectangleGeometry(), GeometryCombineMode.Union, null);

            }
            else
            {
                // The clip text is parsed with the shared converter. The result must be a
                // StreamGeometry for this cast to succeed.
                PathGeometryClip = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(path), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }
        }
        #endregion 构造方法
        #region 方法
        /// <summary>
        /// 获取属性
        /// </summary>
        /// <returns>可视属性</returns>
        public override PropertyVisualBase GetProperty()
        {
            // The clip is written with a culture that uses '.' as the decimal separator, so the
            // path text does not depend on the user's locale.
            PropertyVisualText r = new PropertyVisualText
            {
                ID = this.Id,
                IsLocked = this.IsLocked,
                Selected = this.IsSelected,
                Angle = this.Angle,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                Width = this.Width,
                Height = this.Height,
                Clip = this.PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix,  //斜放  //root的变换矩阵
                penColor = MyMath.Color2string(this.PenColor),
                penThickness = this.PenThickness,
                Text = this.Text,
                TxtFontFamily = this.TxtFontFamily,
                FontSize = this.FontSize,
                ZIndex = Zindex,
            };
            return r;

        }

        /// <summary>
        /// 绘制
        /// </summary>
        /// <param name="dc">绘制几何</param>
        public override void Draw(DrawingContext dc)
        {
            // The text is drawn at the element's local origin. Placement on the board comes from
            // the element's transforms and offsets, not from this point.
            dc.DrawText(ft, new Point(0, 0));
        }

        #endregion 方法
    }
}
