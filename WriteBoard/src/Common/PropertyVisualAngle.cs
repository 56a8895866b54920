/*
 * Holds a serializable snapshot of an angle shape, alongside the shared fields from
 * PropertyVisualBase: three points, a pen thickness and a colour string. Clone produces an
 * independent copy that the undo/redo history can keep. Compare tests for an exact type match.
 * CreateBaseElement turns the snapshot back into a drawn AngleElement, and Close forwards to the
 * Dispose pattern.
 */
using System;
using System.Windows;
using WriteBoard.Common.Utility;
using WriteBoard.Controls.PaintControls.PenVisual;
using Ralnebex.Data.Model;

namespace WriteBoard.Common
{
    /// <summary>
    /// 角度图形的属性抽象
    /// </summary>
    [Serializable]
    public class PropertyVisualAngle : PropertyVisualBase
    {
        /// <summary>
        /// 顶点坐标
        /// </summary>
        public Point StartPoint;

        /// <summary>
        /// 中心点的坐标
        /// </summary>
        public Point CenterPoint;

        /// <summary>
        /// 终点坐标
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
            // Point and Matrix are value types, so plain assignment gives the copy its own points
            // and transform; the only reference field copied is the Clip string.
            PropertyVisualAngle visual = new PropertyVisualAngle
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
                EndPoint = EndPoint,
                CenterPoint = CenterPoint,
            };
            return visual;
        }

        /// <summary>
        /// 判断是否是同一类型
        /// </summary>
        /// <returns></returns>
        public override bool Compare(IPropertyVisualBase ph)
        {
            // The runtime types must be equal, so a subclass of PropertyVisualAngle passed in
            // returns false.
            return ph.GetType() == this.GetType();
        }

        /// <summary>
        /// 创建PropertyVisualAngle
        /// </summary>
        /// <returns></returns>
        public override object CreateBaseElement()
        {
            // penColor is converted with String2color, and the points go to the constructor in
            // start, centre, end order. The object initializer then sets ID, lock, size, offsets
            // and TopMost after the constructor has run.
            AngleElement angleElement = new AngleElement(penThickness, this.penColor.String2color(), StartPoint, CenterPoint, EndPoint, Clip)
            {
                Id = ID,
                IsLocked = IsLocked,
                Width = Width,
                Height = Height,
                MoveX = MoveX,
                TopMost = TopMost,
                MoveY = MoveY
            };
            // The saved transform matrix is put back on the element before Draw is called, so Draw
            // runs on an element that already carries it.
            angleElement.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
            angleElement.Draw();
            return angleElement;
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
            // This calls Dispose(true) without GC.SuppressFinalize, so the finalizer inherited
            // from PropertyVisualBase can still run later.
            Dispose(true);
        }
    }
}
