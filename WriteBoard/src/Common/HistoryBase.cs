/*
 * Abstract base for undo/redo history records. Each subclass reverses or reapplies its own change
 * on a Panel through Undo and Redo, and supplies its own Clone. The base holds the command ID, the
 * record kind, a transform matrix and an index shared by every record, and follows the standard
 * Dispose pattern with a finalizer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WriteBoard.Common
{
    [Serializable]
    public abstract class HistoryBase : IDisposable
    {
        #region 执行命令的相关

        public long CommandID;

        //我用来判断该历史记录是属于那一种类型"鼠标、擦除、绘图"
        public UIEType _type;

        public Matrix DrawingvisualTransformMatrix;

        public int Index;

        /// <summary>
        /// 复原
        /// </summary>
        public abstract void Undo(Panel b);


        /// <summary>
        /// 重做
        /// </summary>
        /// <param name="b"></param>
        public abstract void Redo(Panel b);

        public abstract HistoryBase Clone();

        ~HistoryBase()
        {
            Dispose(false);
        }
        /// <summary>
        /// 第一次检测到释放
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Dispose(true) has already run at this point, so suppressing finalization stops the
            // finalizer from calling Dispose(false) again later.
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
        #endregion
    }
}
