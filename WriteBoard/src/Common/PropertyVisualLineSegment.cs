/*
 * Holds a serializable snapshot of a line segment: start and end points, a pen colour string and a
 * thickness, plus the shared base fields and a CicleAngle value. Clone copies the listed fields by
 * assignment. Compare tests for an exact type match. CreateBaseElement builds a LineSegmentElement
 * that always starts unselected, applies the stored transform and draws it.
 */
using System;
using System.Windows;
using WriteBoard.Common.Utility;
using WriteBoard.Controls.PaintControls.PenVisual;
using Ralnebex.Data.Model;

namespace WriteBoard.Common
{
    /// <summary>
    /// 线段图形的属性抽象
    /// 新包括：圆的角度、起始点坐标、结束点坐标、颜色、线宽
    /// </summary>
    [Serializable]
    public class PropertyVisualLineSegment : PropertyVisualBase
    {
        /// <summary>
        /// 圆的角度，如果存在非整圆线段
        /// </summary>
        public double CicleAngle;

        /// <summary>
        /// 起始点左边
        /// </summary>
        public Point StartPoint;

        /// <summary>
        /// 结束点左边
        /// </summary>
        public Point EndPoint;

        /// <summary>
        /// 线宽
        /// </summary>
        public double penThickness;
        /// <summary>
        /// 画笔的颜色
        /// </summary>
        public string penColor;
        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override IPropertyVisualBase Clone()
        {
            // The two points and the matrix are structs, so assignment gives independent copies.
            // CicleAngle is not in this list, so the clone keeps its default of 0.
            PropertyVisualLineSegment visual = new PropertyVisualLineSegment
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
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
                penColor = penColor,
                penThickness = penThickness,
                StartPoint = StartPoint,
                EndPoint = EndPoint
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
        /// 创建PropertyVisualLineSegment
        /// </summary>
        /// <returns></returns>
        public override object CreateBaseElement()
        {
            // IsSelected is forced to false here, so the rebuilt element starts unselected
            // whatever the Selected field holds.
            LineSegmentElement lineElement = new LineSegmentElement(penThickness, this.penColor.String2color(), StartPoint, EndPoint,Clip)
            {
                Id = ID,
                IsLocked = IsLocked,
                IsSelected=false,
                Width = Width,
                Height = Height,
                MoveX = MoveX,
                TopMost = TopMost,
                MoveY = MoveY
            };
            // The matrix is restored before Draw.
            lineElement.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
            lineElement.Draw();
            return lineElement;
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
            // Close calls Dispose(true) without GC.SuppressFinalize, so the base finalizer can
            // still run later.
            Dispose(true);
        }
    }
}
