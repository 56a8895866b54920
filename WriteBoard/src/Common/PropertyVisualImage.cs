/*
 * Holds a serializable snapshot of a placed image: a local file path string and a first size pair,
 * plus the shared base fields. Clone copies each listed field by assignment. Compare tests for an
 * exact type match. CreateBaseElement rebuilds an ImageElement from the current size, the path,
 * Clip and the first size, applies the stored transform and draws it.
 */
using System;
using System.Windows;
using WriteBoard.Controls.PaintControls.PenVisual;
using Ralnebex.Data.Model;

namespace WriteBoard.Common
{
    /// <summary>
    /// 图片图形的属性抽象
    /// 新增：图片的路径
    /// </summary>
    [Serializable]
    public class PropertyVisualImage : PropertyVisualBase
    {
        /// <summary>
        /// 图片的local路径
        /// </summary>
        public string FileStr;

        /// <summary>
        /// 矩形插大小
        /// </summary>
        public double FirstWidth;

        /// <summary>
        /// 矩形插大小
        /// </summary>
        public double FirstHeight;

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override IPropertyVisualBase Clone()
        {
            // All listed fields are value types or strings, so assignment is enough for an
            // independent copy.
            PropertyVisualImage visual = new PropertyVisualImage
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
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
                Clip = Clip,
                FirstWidth = FirstWidth,
                FirstHeight = FirstHeight,
                FileStr = FileStr,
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
        /// 创建PropertyVisualImage
        /// </summary>
        /// <returns></returns>
        public override object CreateBaseElement()
        {
            // The constructor takes the current Width and Height first, then the path and Clip,
            // and the first size pair last. Swapping the two pairs would change which size the
            // element is given.
            ImageElement imageElement = new ImageElement(this.Width, this.Height, this.FileStr, Clip, FirstWidth, FirstHeight)
            {
                Id = ID,
                IsLocked = IsLocked,
                MoveX = MoveX,
                TopMost = TopMost,
                MoveY = MoveY
            };
            // The matrix is set before Draw is called.
            imageElement.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
            imageElement.Draw();
            return imageElement;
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
            Dispose(true);
        }
    }
}
