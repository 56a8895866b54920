/*
 * Holds a serializable snapshot of a curve stroke: a point list, a pen colour string and a
 * thickness, plus the shared base fields. Clone deep-copies the point list so that each history
 * entry owns its own points. CreateBaseElement builds a WareElement, restores its transform and
 * draws it. Dispose(true), reached through Dispose or Close, clears and releases the list.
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
    /// 曲线集合
    /// </summary>
    [Serializable]
    public class PropertyVisualWare : PropertyVisualBase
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
            // Value fields, strings and the Matrix struct are copied by assignment; the points are
            // handled below.
            PropertyVisualWare visual = new PropertyVisualWare
            {
                ID = ID,
                IsLocked = IsLocked,
                Selected = Selected,
                Angle = Angle,
                TopMost = TopMost,
                MoveX = MoveX,
                MoveY = MoveY,
                Width = Width,
                Height = Height,
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
                Clip = Clip,
                penColor = penColor,
                penThickness = penThickness,
            };
            // PointList must be non-null, or the foreach throws. For example, points (2,3) and
            // (7,8) become two new Points with the same values in the copy's own list.
            visual.PointList = new List<Point>();
            foreach (Point po in this.PointList)
            {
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
            // Only the exact type PropertyVisualWare matches.
            if (ph.GetType() == typeof(PropertyVisualWare))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建PropertyVisualWare
        /// </summary>
        /// <returns></returns>
        public override object CreateBaseElement()
        {
            // The colour string is converted with String2color, and the point list and Clip are
            // passed to the constructor as they are held.
            WareElement wareElement = new WareElement(penThickness, penColor.String2color(), PointList, Clip)
            {
                Id = ID,
                IsLocked = IsLocked,
                Width = Width,
                Height = Height,
                MoveX = MoveX,
                TopMost = TopMost,
                MoveY = MoveY
            };
            // The matrix is applied before Draw, so Draw runs with the stored transform already
            // set.
            wareElement.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
            wareElement.Draw();
            return wareElement;
        }
        //释放对象
        protected override void Dispose(bool disposing)
        {
            // Clearing before nulling also empties any other holder of the same list instance.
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
