/*
 * Holds a serializable snapshot of a plain line stroke: a point list, a pen colour string, a
 * thickness, the IsLight flag and an end arrow count, plus the shared base fields. Clone
 * deep-copies the point list for the undo/redo history. Compare tests for an exact type match.
 * CreateBaseElement builds a LineElement from these values, applies the stored transform and draws
 * it. Dispose(true), reached through Dispose or Close, clears and releases the list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using WriteBoard.Common.Utility;
using WriteBoard.Controls.PaintControls.PenVisual;
using Ralnebex.Data.Model;

namespace WriteBoard.Common
{
    /// <summary>
    /// 常规直线集合
    /// </summary>
    [Serializable]
    public class PropertyVisualLine : PropertyVisualBase
    {
        /// <summary>
        /// 点集合
        /// </summary>
        public List<Point> PointList;

        /// <summary>
        /// 画笔的颜色
        /// </summary>
        public string penColor;

        /// <summary>
        /// 笔宽
        /// </summary>
        public double penThickness;

        /// <summary>
        /// 是否是法光
        /// </summary>
        public bool IsLight;

        /// <summary>
        /// 箭头的数量
        /// </summary>
        public int EndArrowCount;

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override IPropertyVisualBase Clone()
        {
            // IsLight and EndArrowCount are copied along with the pen and base fields, so the
            // clone redraws with the same flag and arrow count.
            PropertyVisualLine visual = new PropertyVisualLine
            {
                ID = ID,
                IsLocked = IsLocked,
                Selected = Selected,
                Angle = Angle,
                MoveX = MoveX,
                MoveY = MoveY,
                Width = Width,
                Height = Height,
                penColor = penColor,
                penThickness = penThickness,
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
                IsLight = IsLight,
                EndArrowCount = EndArrowCount,
                TopMost = TopMost,
                Clip = Clip,
            };
            // PointList must be non-null, or the foreach throws. For example, points (1,1), (4,5)
            // and (9,2) become three new Points in the copy's own list.
            visual.PointList = new List<Point>();
            foreach (Point po in this.PointList)
                visual.PointList.Add(new Point(po.X, po.Y));
            return visual;
        }

        /// <summary>
        /// 判断是否是同一类型
        /// </summary>
        /// <returns></returns>
        public override bool Compare(IPropertyVisualBase ph)
        {
            // Only the exact type PropertyVisualLine matches.
            if (ph.GetType() == typeof(PropertyVisualLine))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建PropertyVisualLine
        /// </summary>
        /// <returns></returns>
        public override object CreateBaseElement()
        {
            // The constructor order is thickness, converted colour, points, IsLight, Clip and then
            // EndArrowCount, so Clip sits between the two line-specific values.
            LineElement lineElement = new LineElement(penThickness, penColor.String2color(), PointList, IsLight, Clip, EndArrowCount)
            {
                Id = ID,
                IsLocked = IsLocked,
                Width = Width,
                Height = Height,
                MoveX = MoveX,
                TopMost = TopMost,
                MoveY = MoveY
            };
            // The saved matrix is applied before Draw so the element is drawn already transformed.
            lineElement.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
            lineElement.Draw();
            return lineElement;
        }

        //释放对象
        protected override void Dispose(bool disposing)
        {
            // Clearing before nulling also empties any other reference to the same list. A
            // repeated dispose does nothing because of the ?. check.
            if (disposing)
            {
                PointList?.Clear();
                PointList = null;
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
