/*
 * Holds a serializable snapshot of a shape drawn from a geometry string, with a pen colour string,
 * plus the shared base fields. Clone copies each listed field by assignment. Compare accepts this
 * type or any subclass of it. CreateBaseElement builds a GraphicalElement from Clip, the colour
 * and the geometry string, applies the stored transform and draws it.
 */
using System;
using System.Windows;
using WriteBoard.Common.Utility;
using WriteBoard.Controls.PaintControls.PenVisual;
using Ralnebex.Data.Model;

namespace WriteBoard.Common
{
    /// <summary>
    /// 自绘图形的属性抽象
    /// </summary>
    [Serializable]
    public class PrpertyVisualGraphical : PropertyVisualBase
    {
        /// <summary>
        /// 画笔的颜色
        /// </summary>
        public string penColor;

        /// <summary>
        /// 绘制图形的字符串
        /// </summary>
        public string drawGeomotry;

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override IPropertyVisualBase Clone()
        {
            // Only strings, value types and the Matrix struct are copied, so no deep copy loop is
            // needed.
            PrpertyVisualGraphical visual = new PrpertyVisualGraphical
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
                Clip = Clip,
                drawGeomotry = drawGeomotry,
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
                penColor = penColor,
            };
            return visual;
        }

        /// <summary>
        /// 判断是否是同一类型
        /// </summary>
        /// <returns></returns>
        public override bool Compare(IPropertyVisualBase ph)
        {
            // Returns true only when the argument is also a graphical record.
            return ph is PrpertyVisualGraphical;
        }

        /// <summary>
        /// 创建PrpertyVisualGraphical
        /// </summary>
        /// <returns></returns>
        public override object CreateBaseElement()
        {
            // The constructor takes Clip first, then the converted colour and the geometry string.
            // Width and Height are not passed or set on the element here.
            GraphicalElement graphicalElemen = new GraphicalElement(Clip, penColor.String2color(), drawGeomotry)
            {
                Id = ID,
                IsLocked = IsLocked,
                MoveX = MoveX,
                TopMost = TopMost,
                MoveY = MoveY
            };
            // The saved matrix is restored before Draw is called.
            graphicalElemen.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
            graphicalElemen.Draw();
            return graphicalElemen;
        }
    }
}
