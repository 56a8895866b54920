/*
 * Holds a serializable snapshot of a stroke of the Gpa kind: a point list, a pen colour string and
 * a thickness, plus the shared base fields. Clone deep-copies the point list for the undo/redo
 * history. CreateBaseElement builds a CustomGpaElement, restores its transform matrix and draws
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
    /// 几何画笔的属性抽象
    /// </summary>
    [Serializable]
    public class PropertyVisualGpa : PropertyVisualBase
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
            // Scalar fields, strings and the Matrix struct are copied here; the point list needs
            // its own copy below.
            PropertyVisualGpa visual = new PropertyVisualGpa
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
                penColor = penColor,
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
                penThickness = penThickness,
                Clip = Clip,
            };
            // PointList must be non-null, or the foreach throws NullReferenceException. For
            // example, two points give a new list holding two new Points with equal coordinates.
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
            // Only the exact type PropertyVisualGpa matches.
            if (ph.GetType() == typeof(PropertyVisualGpa))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建PropertyVisualGpa
        /// </summary>
        /// <returns></returns>
        public override object CreateBaseElement()
        {
            // Unlike the line and dash records, this constructor also takes Width and Height
            // first, followed by thickness, colour, points and Clip.
            CustomGpaElement customGpa = new CustomGpaElement(Width, Height, penThickness, penColor.String2color(), PointList, Clip)
            {
                Id = ID,
                IsLocked = IsLocked,
                MoveX = MoveX,
                TopMost = TopMost,
                MoveY = MoveY
            };
            // The transform is restored before Draw so that drawing uses it.
            customGpa.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
            customGpa.Draw();
            return customGpa;
        }

        //释放对象
        protected override void Dispose(bool disposing)
        {
            // Clear runs before the reference is dropped, so a list instance shared with another
            // holder is emptied as well. A repeated call is harmless because of the ?. check.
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
