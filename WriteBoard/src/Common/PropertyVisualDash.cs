/*
 * Holds a serializable snapshot of a dashed stroke, made of a point list, a pen colour string and
 * a thickness, plus the shared base fields. Clone deep-copies the point list so that history
 * entries do not share it. CreateBaseElement rebuilds a DashElement, restores its transform matrix
 * and draws it. Dispose(true), reached through Dispose or Close, clears and releases the list.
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
    /// 虚线集合
    /// </summary>
    [Serializable]
    public class PropertyVisualDash : PropertyVisualBase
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
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override IPropertyVisualBase Clone()
        {
            // Scalar fields and the Matrix struct are copied by assignment; the point list is
            // rebuilt separately below.
            PropertyVisualDash visual = new PropertyVisualDash
            {
                ID = ID,
                IsLocked = IsLocked,
                Selected = Selected,
                Angle = Angle,
                MoveY = MoveY,
                MoveX = MoveX,
                Width = Width,
                Height = Height,
                TopMost = TopMost,
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
                Clip = Clip,
                penColor = penColor,
                penThickness = penThickness,
            };
            // The list must be non-null here, or the foreach throws. After Dispose has nulled it,
            // Clone can no longer be used.
            visual.PointList = new List<Point>();
            foreach (Point po in this.PointList)
            {
                // For example, points (0,0) and (10,5) become two new Point values with the same
                // coordinates in the copy's own list.
                visual.PointList.Add(new Point(po.X, po.Y));
            }
            return visual;
        }

        /// <summary>
        /// 判断是否是同一类型
        /// </summary>
        /// <returns></returns>
        public override bool Compare(IPropertyVisualBase ph)
        {
            // Only the exact type PropertyVisualDash returns true.
            if (ph.GetType() == typeof(PropertyVisualDash))
            {

                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建PropertyVisualDash
        /// </summary>
        /// <returns></returns>
        public override object CreateBaseElement()
        {
            // The colour string is converted with String2color, and the point list and Clip go
            // straight to the constructor.
            DashElement dashElement = new DashElement(penThickness, penColor.String2color(), PointList, Clip)
            {
                Id = ID,
                IsLocked = IsLocked,
                Width = Width,
                Height = Height,
                MoveX = MoveX,
                TopMost = TopMost,
                MoveY = MoveY
            };
            // The matrix is set before Draw so that the draw happens with the saved transform in
            // place.
            dashElement.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
            dashElement.Draw();
            return dashElement;
        }

        //释放对象
        protected override void Dispose(bool disposing)
        {
            // The null-conditional Clear means a second dispose, after PointList is already null,
            // does not throw.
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
