/*
 * Holds a serializable snapshot of a texture stroke: a point list, an ImgPath string and a pen
 * thickness, plus the shared base fields. Clone deep-copies the point list for the undo/redo
 * history. Compare tests for an exact type match. CreateBaseElement builds a TextureElement,
 * restores its transform and draws it. Dispose(true), reached through Dispose or Close, clears and
 * releases the list.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using WriteBoard.Controls.PaintControls.PenVisual;
using Ralnebex.Data.Model;

namespace WriteBoard.Common
{
    /// <summary>
    /// 纹理笔的属性抽象
    /// 没有新的属性，图像的类型，点集合，图形的宽度，图像的融合模式
    /// </summary>
    [Serializable]
    public class PropertyVisualTexture : PropertyVisualBase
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

            // Scalars, strings and the matrix are assigned here; no colour string exists for this
            // kind, and the point list is copied separately below.
            PropertyVisualTexture visual = new PropertyVisualTexture
            {
                ID = ID,
                IsLocked = IsLocked,
                Selected = Selected,
                Angle = Angle,
                MoveX = MoveX,
                MoveY = MoveY,
                Width = Width,
                Height = Height,
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
                TopMost = TopMost,
                Clip = Clip,
                penThickness = penThickness,
                ImgPath = ImgPath,
            };
            // PointList must be non-null, or the foreach throws, so a disposed record cannot be
            // cloned. For example, four points give four new Points with equal coordinates.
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
            // Only the exact type PropertyVisualTexture returns true.
            if (ph.GetType() == typeof(PropertyVisualTexture))
            {

                return true;
            }
            return false;
        }

        /// <summary>
        /// 创建PropertyVisualTexture
        /// </summary>
        /// <returns></returns>
        public override object CreateBaseElement()
        {
            // The element is built from the thickness, ImgPath, the point list and Clip, in that
            // order.
            TextureElement textureElement = new TextureElement(penThickness, ImgPath, PointList, Clip)
            {
                Id = ID,
                IsLocked = IsLocked,
                Width = Width,
                Height = Height,
                MoveX = MoveX,
                TopMost = TopMost,
                MoveY = MoveY
            };
            // The transform matrix is restored before Draw.
            textureElement.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
            textureElement.Draw();
            return textureElement;
        }

        //释放对象
        protected override void Dispose(bool disposing)
        {
            // The ?. check lets a second dispose pass after PointList has been set to null.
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
