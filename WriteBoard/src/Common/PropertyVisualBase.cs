using System;
using System.Xml.Serialization;
using System.Windows;
using System.Windows.Media;
using Ralnebex.Data.Model;

namespace WriteBoard.Common
{
    /// <summary>
    /// 该对象我们有几个功能
    /// 1、 将画布所有可视化元素的属性保存，以便我们加载进来
    /// 2、 在undo/redo中用来保护当前element对象的状态
    /// </summary>
    [Serializable]
    public abstract class PropertyVisualBase : IDisposable, IPropertyVisualBase
    {
        #region 公共属性
        /// <summary>
        /// 元素的ID,作为判断状态的准则
        /// </summary>		
        public long ID { get; set; }

        /// <summary>
        /// 被选中状态
        /// </summary>
        [XmlIgnore]
        public bool Selected = false;

        /// <summary>
        /// 笔宽
        /// </summary>
        public double StrokeThickness;

        /// <summary>
        /// 旋转的角度
        /// </summary>
        public double Angle = 0;

        /// <summary>
        /// 是否锁定
        /// </summary>
        public bool IsLocked;

        /// <summary>
        /// 当前的索引
        /// </summary>
        public int ZIndex;

        /// <summary>
        /// 元素移动的X偏移量
        /// </summary>
        public double MoveX;

        /// <summary>
        /// 元素移动的Y偏移量
        /// </summary>
        public double MoveY;

        /// <summary>
        /// 当前元素的裁剪
        /// </summary>
        public string Clip;

        /// <summary>
        /// 图形元素的初始大小<宽>
        /// </summary>
        public double Width;

        /// <summary>
        /// 图形元素的初始大小<高>
        /// </summary>
        public double Height;

        /// <summary>
        /// 用来保存内存流，以便于给image.source赋值，处理中图像问题的时候用了
        /// </summary>
        public byte[] ImgByte;

        /// <summary>
        /// Copied by every Clone and handed to each element that CreateBaseElement builds.
        /// </summary>
        public bool TopMost;
        /// <summary>
        /// drawingvisualTransform的三角函数
        /// </summary>
        public Matrix DrawingvisualTransformMatrix;
        #endregion

        /// <summary>
        /// 判断是否是统一类型
        /// </summary>
        /// <returns></returns>
        public abstract bool Compare(IPropertyVisualBase ph);

        /// <summary>
        /// 创建对象
        /// </summary>
        /// <returns></returns>
        public abstract object CreateBaseElement();

        /// <summary>
        /// 克隆操作
        /// </summary>
        /// <returns></returns>
        public abstract IPropertyVisualBase Clone();

        /// <summary>
        /// Passes false, so the list clearing that derived classes do inside their disposing branch
        /// never runs from the finalizer thread.
        /// </summary>
        ~PropertyVisualBase()
        {
            Dispose(false);
        }
        /// <summary>
        /// 第一次检测到释放
        /// </summary>
        public void Dispose()
        {
            // Calls the virtual Dispose(true), so the cleanup that runs is the override of the
            // concrete record type.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 真正的释放对象
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
            }
        }
    }
}
