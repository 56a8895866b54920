/*
 * Holds a serializable snapshot of an image-based line: a point list, an ImgPath string and a pen
 * thickness, plus the shared base fields. Clone deep-copies the point list so that history entries
 * do not share it. CreateBaseElement builds an ImageLineElement, restores its transform and draws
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
    /// 图像线条
    /// </summary>
    [Serializable]
    public class PropertyVisualImageLine : PropertyVisualBase
    {
        /// <summary>
        /// 点集合
        /// </summary>
        public List<Point> PointList;

        /// <summary>
        /// 图像的类型
        /// </summary>
        public string ImgPath;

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

            // Value fields, strings and the matrix are assigned directly; no colour is stored for
            // this kind.
            PropertyVisualImageLine visual = new PropertyVisualImageLine
            {
                ID = ID,
                IsLocked = IsLocked,
                Selected = Selected,
                Angle = Angle,
                MoveX = MoveX,
                MoveY = MoveY,
                Width = Width,
                TopMost=TopMost,
                Height = Height,
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
                penThickness = penThickness,
                ImgPath = ImgPath,
                Clip = Clip
            };
            //新建点对象
            visual.PointList = new List<Point>();
            // PointList must be non-null here, so a disposed record cannot be cloned. For example,
            // five points give five new Points with the same X and Y in a list owned only by the
            // copy.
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
            // Only the exact type PropertyVisualImageLine returns true.
            if (ph.GetType() == typeof(PropertyVisualImageLine))
            {

                return true;
            }
            return false;
        }

        /// <summary>
        ///创建PropertyVisualImageLine
        /// </summary>
        /// <returns></returns>
        public override object CreateBaseElement()
        {
            // The element is built from the thickness, ImgPath, the point list and Clip. Size,
            // offsets, lock and TopMost are set after construction.
            ImageLineElement imageLineElement = new ImageLineElement(penThickness, ImgPath, PointList, Clip)
            {
                Id = ID,
                IsLocked = IsLocked,
                Width = Width,
                Height = Height,
                MoveX = MoveX,
                TopMost = TopMost,
                MoveY = MoveY
            };
            // The transform is restored before Draw.
            imageLineElement.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
            imageLineElement.Draw();
            return imageLineElement;
        }

        //释放对象
        protected override void Dispose(bool disposing)
        {
            // A second call is safe because ?. skips Clear once PointList is null.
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
