/*
 * Holds a serializable snapshot of a brush stroke: pen thickness, the stroke's point list and the
 * brush image bytes, plus the shared base fields. Clone deep-copies both the list and the byte
 * array, so the undo/redo history keeps data it alone owns. CreateBaseElement rebuilds and draws a
 * BrushElement. Dispose(true), reached through Dispose or Close, clears and drops both
 * collections.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using WriteBoard.Controls.PaintControls.PenVisual;
using Ralnebex.Data.Model;

namespace WriteBoard.Common
{
    /// <summary>
    /// 毛笔的历史记录属性
    /// </summary>
    [Serializable]
    public class PropertyVisualBrush : PropertyVisualBase
    {
        /// <summary>
        /// 笔宽
        /// </summary>
        public double penThickness;
        /// <summary>
        /// 点集合
        /// </summary>
        public List<Point> PointList;

        /// <summary>
        /// 毛笔的图片的数据
        /// </summary>
        public byte[] brushData;

        /// <summary>
        /// Clone needs PointList and brushData to be non-null. Otherwise the foreach or the Length
        /// read below throws NullReferenceException, so a disposed record cannot be cloned.
        /// </summary>
        public override IPropertyVisualBase Clone()
        {
            PropertyVisualBrush visual = new PropertyVisualBrush
            {
                ID = ID,
                IsLocked = IsLocked,
                Selected = Selected,
                Angle = Angle,
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
                MoveX = MoveX,
                MoveY = MoveY,
                Width = Width,
                Height = Height,
                TopMost = TopMost,
                Clip = Clip,
                penThickness = penThickness
            };
            //克隆笔头的点
            visual.PointList = new List<Point>();
            foreach (Point po in this.PointList)
            {
                // For example, three source points give a new list of three new Points with the
                // same X and Y, so editing either list leaves the other unchanged.
                visual.PointList.Add(new Point(po.X, po.Y));
            }

            //克隆毛笔的图片的数据
            visual.brushData = new byte[this.brushData.Length];
            for (int i = 0; i < this.brushData.Length; i++)
                visual.brushData[i] = this.brushData[i];
            return visual;
        }

        /// <summary>
        /// Only the exact type PropertyVisualBrush matches; a subclass instance returns false.
        /// </summary>
        public override bool Compare(IPropertyVisualBase ph)
        {
            if (ph.GetType() == typeof(PropertyVisualBrush))
                return true;
            return false;
        }

        public override object CreateBaseElement()
        {
            // No colour is passed here; the element is built from the thickness, the raw image
            // bytes, the point list and Clip.
            BrushElement brushElement = new BrushElement(penThickness, brushData, PointList,Clip)
            {
                Id = ID,
                IsLocked = IsLocked,
                Width = Width,
                Height = Height,
                MoveX = MoveX,
                TopMost = TopMost,
                MoveY = MoveY
            };
            brushElement.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
            brushElement.Draw();
            return brushElement;
        }

        //释放对象
        protected override void Dispose(bool disposing)
        {
            // The list is cleared before its reference is dropped. Any other holder of the same
            // list instance therefore sees it empty too.
            if (disposing)
            {
                PointList?.Clear();
                PointList = null;
                brushData = null;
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
