/*
 * Holds a serializable snapshot of an ellipse: radii, centre point, pen colour string, thickness,
 * a fill flag and two size pairs, plus the shared base fields. Clone copies each listed field by
 * value for the undo/redo history. Compare tests for an exact type match. CreateBaseElement
 * rebuilds the EllipseElement from the size pairs, pen, fill flag and Clip, then applies the
 * stored transform and draws it.
 */
using System;
using System.Windows;
using WriteBoard.Common.Utility;
using WriteBoard.Controls.PaintControls.PenVisual;
using Ralnebex.Data.Model;

namespace WriteBoard.Common
{
    /// <summary>
    /// 椭圆图形的属性抽象
    /// </summary>
    [Serializable]
    public class PropertyVisualEllipse : PropertyVisualBase
    {
        /// <summary>
        /// X轴半径
        /// </summary>
        public double RadiusX;

        /// <summary>
        /// Y轴半径
        /// </summary>
        public double RadiusY;

        /// <summary>
        /// 中心点坐标
        /// </summary>
        public Point CenterPoint;

        /// <summary>
        /// 画笔的颜色
        /// </summary>
        public string penColor;

        /// <summary>
        /// 线宽
        /// </summary>
        public double penThickness;

        /// <summary>
        /// 是否填充矩形
        /// </summary>
        public bool IsFill;

        /// <summary>
        /// OriWidth and OriHeight are a second size pair. EllipseElement receives them as its first
        /// two arguments, ahead of Width and Height, and Clone copies both.
        /// </summary>
        public double OriWidth;
        public double OriHeight;

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>

        public override IPropertyVisualBase Clone()
        {
            // The radii and centre point are copied along with everything else, so the clone keeps
            // them even though CreateBaseElement does not pass them on.
            PropertyVisualEllipse visual = new PropertyVisualEllipse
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
                penThickness = penThickness,
                penColor = penColor,
                CenterPoint = CenterPoint,
                RadiusX = RadiusX,
                RadiusY = RadiusY,
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
                IsFill = IsFill,
                OriHeight = OriHeight,
                OriWidth = OriWidth,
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
        /// 创建PropertyVisualEllipse
        /// </summary>
        /// <returns></returns>
        public override object CreateBaseElement()
        {
            // Width and Height go through the constructor, so the initializer does not set them
            // again here. Only ID, lock, offsets and TopMost follow the constructor.
            EllipseElement EllipseElement = new EllipseElement(OriWidth, OriHeight, Width, Height, penThickness, penColor.String2color(), IsFill, Clip)
            {
                Id = ID,
                IsLocked = IsLocked,
                MoveX = MoveX,
                TopMost = TopMost,
                MoveY = MoveY
            };
            // The saved transform is put back before Draw is called.
            EllipseElement.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
            EllipseElement.Draw();
            return EllipseElement;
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
