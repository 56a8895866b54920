/*
 * Holds a serializable snapshot of a formula element: the formula string, a colour string and a
 * font size, plus the shared base fields. Clone copies each listed field by assignment. Compare
 * tests for an exact type match. CreateBaseElement rebuilds a FomuleElement from the stored size,
 * colour, text, Clip and font size, restores its transform and draws it.
 */
using System;
using System.Windows;
using WriteBoard.Common.Utility;
using WriteBoard.Controls.PaintControls.PenVisual;
using Ralnebex.Data.Model;

namespace WriteBoard.Common
{
    /// <summary>
    /// 公式信息的图形的属性抽象
    /// 新增属性：颜色、公式信息、字体的大小
    /// </summary>
    [Serializable]
    public class PropertyVisualFomule : PropertyVisualBase
    {
        /// <summary>
        /// 字符串
        /// </summary>
        public string FomuleStr;

        /// <summary>
        /// 画笔的颜色 (包含公式的颜色信息)
        /// </summary>
        public string penColor;

        /// <summary>
        /// 字体的大小
        /// </summary>
        public double FontSize;
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override IPropertyVisualBase Clone()
        {
            // Only value types and strings are copied, so assignment alone gives an independent
            // snapshot.
            PropertyVisualFomule visual = new PropertyVisualFomule
            {
                ID = ID,
                IsLocked = IsLocked,
                Selected = Selected,
                Angle = Angle,
                MoveX = MoveX,
                MoveY = MoveY,
                Width = Width,
                Height = Height,
                TopMost = TopMost,
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
                penColor = penColor,
                Clip = Clip,
                FontSize = FontSize,
                FomuleStr = FomuleStr,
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
        /// 创建PropertyVisualFomule
        /// </summary>
        /// <returns></returns>
        public override object CreateBaseElement()
        {
            // The constructor order is width, height, converted colour, formula string, Clip and
            // then FontSize, so FontSize comes after Clip. Width and Height are not set again in
            // the initializer.
            FomuleElement FomuleElement = new FomuleElement(this.Width, this.Height, penColor.String2color(), FomuleStr, Clip, FontSize)
            {
                Id = ID,
                IsLocked = IsLocked,
                MoveX = MoveX,
                TopMost = TopMost,
                MoveY = MoveY
            };
            // The saved matrix is set before Draw runs.
            FomuleElement.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
            FomuleElement.Draw();
            return FomuleElement;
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
