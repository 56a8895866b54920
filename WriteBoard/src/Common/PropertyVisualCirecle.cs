/*
 * Holds a serializable snapshot of a circle: pen colour string, thickness, start, end and centre
 * points, and its own rotation value Cirecleangle, kept next to the base Angle. Clone copies every
 * field it lists by value. Compare tests for an exact type match. CreateBaseElement builds,
 * transforms and draws a CircleElement. Close runs Dispose(true), which has nothing of its own to
 * release.
 */
using System;
using System.Windows;
using WriteBoard.Common.Utility;
using WriteBoard.Controls.PaintControls.PenVisual;
using Ralnebex.Data.Model;

namespace WriteBoard.Common
{
    /// <summary>
    /// 正圆图形的属性抽象
    /// 新增的： 颜色、笔宽、起始点坐标、结束点坐标、圆心、旋转的角度
    /// </summary>
    [Serializable]
    public class PropertyVisualCirecle : PropertyVisualBase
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
        /// 起始点坐标
        /// </summary>
        public Point StartPoint;

        /// <summary>
        /// 终点坐标
        /// </summary>
        public Point EndPoint;

        /// <summary>
        /// 圆心坐标
        /// </summary>
        public Point CenterPoint;

        /// <summary>
        /// 旋转的角度
        /// </summary>
        public double Cirecleangle;

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override IPropertyVisualBase Clone()
        {
            // All copied fields are value types or strings, so no deep copy loop is needed. Both
            // Angle and Cirecleangle are carried over.
            PropertyVisualCirecle visual = new PropertyVisualCirecle
            {
                ID = ID,
                IsLocked = IsLocked,
                Selected = Selected,
                Angle = Angle,
                MoveX = MoveX,
                MoveY = MoveY,
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
                TopMost = TopMost,
                Clip = Clip,
                Width = Width,
                Height = Height,
                penColor = penColor,
                penThickness = penThickness,
                StartPoint = StartPoint,
                EndPoint = EndPoint,
                CenterPoint = CenterPoint,
                Cirecleangle = Cirecleangle,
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
        /// 创建PropertyVisualCirecle
        /// </summary>
        /// <returns></returns>
        public override object CreateBaseElement()
        {
            // The constructor takes start, end and then centre, which differs from the angle
            // shape's start, centre, end order. CenterPoint is assigned again in the initializer
            // after the constructor has run, so that assignment decides the element's final
            // centre.
            CircleElement circleElement = new CircleElement(penThickness, this.penColor.String2color(), StartPoint, EndPoint, CenterPoint, Cirecleangle,Clip)
            {
                Id = ID,
                IsLocked = IsLocked,
                Width = Width,
                Height = Height,
                MoveX = MoveX,
                MoveY = MoveY,
                TopMost = TopMost,
                CenterPoint = CenterPoint
            };
            // The saved matrix is applied before Draw, so the element is drawn with its stored
            // transform already set.
            circleElement.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
            circleElement.Draw();
            return circleElement;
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
            // Close skips GC.SuppressFinalize, so the base finalizer may still run afterwards.
            Dispose(true);
        }
    }
}
