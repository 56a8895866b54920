/*
 * Holds a serializable snapshot of a text element: a colour string, a thickness, the text itself,
 * a font family name and a font size, plus the shared base fields. Clone copies each listed field
 * by assignment. Compare tests for an exact type match. CreateBaseElement rebuilds a TextElement
 * from the colour, text, font settings, Clip and size, applies the stored transform and draws it.
 */
using System;
using System.Windows;
using WriteBoard.Common.Utility;
using WriteBoard.Controls.PaintControls.PenVisual;
using Ralnebex.Data.Model;

namespace WriteBoard.Common
{
   /// <summary>
    /// 文本图形的属性抽象
    /// 新加 颜色 字号 文本信息 字体
    /// </summary>
    [Serializable]
    public class PropertyVisualText : PropertyVisualBase
    {
        /// <summary>
        /// 画笔的颜色
        /// </summary>
        public string penColor;

        /// <summary>
        /// 笔宽
        /// </summary>
        public double penThickness;

        /// <summary>
        /// 文本信息
        /// </summary>
        public string Text;

        /// <summary>
        /// 文本字体
        /// </summary>
        public string TxtFontFamily;

        /// <summary>
        /// 字号
        /// </summary>
        public double FontSize;

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override IPropertyVisualBase Clone()
        {
            // Every copied field is a value type or a string, so the clone shares no mutable state
            // with the source.
            PropertyVisualText visual = new PropertyVisualText
            {
                ID = ID,
                IsLocked = IsLocked,
                Selected = Selected,
                Angle = Angle,
                MoveX = MoveX,
                MoveY = MoveY,
                Width = Width,
                Height = Height,
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
                Clip = Clip,
                TopMost = TopMost,
                penColor = penColor,
                penThickness = penThickness,
                Text = Text,
                TxtFontFamily = TxtFontFamily,
                FontSize = FontSize,
            };
            return visual;
        }

        /// <summary>
        /// 判断是否是同一类型
        /// </summary>
        /// <returns></returns>
        public override bool Compare(IPropertyVisualBase ph)
        {
            // The runtime types must be equal, so a subclass instance passed in returns false.
            return ph.GetType() == this.GetType();
        }

        /// <summary>
        /// 创建PropertyVisualText
        /// </summary>
        /// <returns></returns>
        public override object CreateBaseElement()
        {
            // Width and Height are passed to the constructor and then assigned again in the
            // initializer, which runs afterwards, so the initializer's assignment is the one the
            // element ends with. penThickness is not passed here.
            TextElement textElement = new TextElement(penColor.String2color(), Text,FontSize, TxtFontFamily, Clip, Width, Height)
            {
                Id = ID,
                IsLocked = IsLocked,
                Width = Width,
                Height = Height,
                MoveX = MoveX,
                TopMost = TopMost,
                MoveY = MoveY
            };
            // The saved transform is set before Draw runs.
            textElement.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
            textElement.Draw();
            return textElement;
        }

        //释放对象
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
            }
        }

        /// <summary>
        /// 关闭释放对象
        /// </summary>
        public void Close()
        {
            Dispose(true);
        }
    }
}
