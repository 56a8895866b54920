/*
 * Holds a serializable snapshot of a file icon placed on the canvas: a file path, an icon type of
 * GraphicalObj and an icon name, plus the shared base fields. Clone copies each listed field by
 * assignment. Compare tests for an exact type match. CreateBaseElement builds a FileIconElement,
 * restores its transform matrix and draws it.
 */
using System;
using WriteBoard.Controls.PaintControls.PenVisual;
using Ralnebex.Data.Model;

namespace WriteBoard.Common
{
    /// <summary>
    /// 文件图形的属性抽象
    /// </summary>
    [Serializable]
    public class PropertyVisualFileIcon : PropertyVisualBase
    {
        /// <summary>
        /// 文件的路径
        /// </summary>
        public string FilePath;

        /// <summary>
        /// icon的类型
        /// </summary>
        public GraphicalObj IconType;

        /// <summary>
        /// icon的文件命
        /// </summary>
        public string IconName;


        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override IPropertyVisualBase Clone()
        {
            // Every copied field is a value type, an enum-like GraphicalObj value or a string, so
            // the clone does not share mutable collections with the source.
            PropertyVisualFileIcon visual = new PropertyVisualFileIcon
            {
                ID = ID,
                IsLocked = IsLocked,
                Selected = Selected,
                Angle = Angle,
                MoveX = MoveX,
                MoveY = MoveY,
                TopMost = TopMost,
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
                Clip = Clip,
                Width = Width,
                Height = Height,
                FilePath = FilePath,
                IconType = IconType,
                IconName = IconName,
            };
            return visual;
        }

        /// <summary>
        /// 判断是否是同一类型
        /// </summary>
        /// <returns></returns>
        public override bool Compare(IPropertyVisualBase ph)
        {
            // Equal runtime types are required, so a subclass instance passed in returns false.
            return ph.GetType() == this.GetType();

        }

        /// <summary>
        /// 创建PropertyVisualFileIcon
        /// </summary>
        /// <returns></returns>
        public override object CreateBaseElement()
        {
            // The element is built only from the size, the file path, the icon type and the icon
            // name. Offsets, lock, ID and TopMost are set after construction.
            FileIconElement fileIconElement = new FileIconElement(Width, Height, FilePath, IconType, IconName)
            {
                Id = ID,
                IsLocked = IsLocked,
                MoveX = MoveX,
                TopMost = TopMost,
                MoveY = MoveY
            };
            // The matrix is restored before Draw, so the icon is drawn with its saved transform.
            fileIconElement.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
            fileIconElement.Draw();
            return fileIconElement;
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
