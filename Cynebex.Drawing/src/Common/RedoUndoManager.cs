/*
 * Keeps an undo/redo history for one panel. Entries go into a CircularStorageList, so each one is
 * serialized when added and deserialized again whenever it is read. historyIndex marks the last
 * applied entry, and everything after it is the redo branch. AddHistory drops that branch before
 * appending, Undo replays the current entry backwards and steps down, and Redo steps up and
 * replays forwards; failures in all three are logged and swallowed.
 */
using System;
using System.Windows.Controls;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Common
{
    /// <summary>
    /// 撤销重做管理
    /// </summary>
    public class RedoUndoManager : IDisposable
    {

        private readonly Panel board;

        /// <summary>
        /// 历史记录集合
        /// </summary>
        private CircularStorageList<HistoryBase> historyList;

        /// <summary>
        /// 历史记录集合当前下标,-1表示未有操作
        /// </summary>
        private int historyIndex = -1;

        /// <summary>
        /// 构造函数
        /// </summary>
        public RedoUndoManager(Panel _board)
        {
            board = _board;
            historyList = new CircularStorageList<HistoryBase>();
        }

        /// <summary>
        /// 清空历史记录
        /// </summary>
        public void Clear()
        {
            historyList.Clear();
            historyIndex = -1;
        }

        /// <summary>
        /// 添加历史记录
        /// </summary>
        /// <param name="hb">撤销修改集合</param>
        public void AddHistory(HistoryBase hb)
        {
            try
            {
                //清除之前(整条线被删除时会造成多次添加，最后一条是全部的，不会执行)
                for (int i = historyList.Count - 1; i > historyIndex && i >= 0; i--)
                {
                    // For example, five entries with historyIndex 2 lose entries 4 and 3, so the
                    // new entry lands at index 3. The index is then taken from Count rather than
                    // incremented, because Add may also drop entries whose stored bytes were
                    // overwritten.
                    historyList.RemoveAt(i);
                }

                //添加Undo列表(不关心是什么类型的元素集合)
                historyList.Add(hb);

                //重定位List位置
                historyIndex = historyList.Count - 1;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("添加历史异常：" + ex.Message);
            }
        }


        /// <summary>
        /// 撤销
        /// </summary>
        public void Undo()
        {
            try
            {
                //没有再返回
                if (historyIndex < 0)
                    return;

                HistoryBase hb = historyList[historyIndex];
                // A null entry means its bytes were overwritten in storage; it is skipped, but the
                // index still moves.
                if (hb != null)
                {
                    hb.Undo(board);
                }

                // An exception from hb.Undo skips this decrement, leaving the index on the failed
                // entry.
                historyIndex--;
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("撤销异常：" + ex.Message);
            }
        }

        /// <summary>
        /// 恢复
        /// </summary>
        public void Redo()
        {
            try
            {
                //已经到最后一条记录就不再向前，-1是没有修改动作，0是第一条是修改动作
                if (historyIndex >= historyList.Count - 1)
                    return;

                // Incremented before reading, so after undoing down to -1 the first Redo replays
                // entry 0.
                historyIndex++;
                HistoryBase hb = historyList[historyIndex];
                if (hb != null)
                {
                    hb.Redo(board);
                }
            }
            catch (Exception ex)
            {
                LogHelper.WriteLog("恢复历史异常：" + ex.Message);
            }
        }
        #region internal method

        #region IDisposable 成员

        private bool disposedValue = false;

        /// <summary>
        /// dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    for (int i = 0; i < historyList.Count; i++)
                    {
                        // The indexer deserializes a fresh object, so each Dispose here acts on
                        // that copy, not on an object kept by the list.
                        historyList[i]?.Dispose();
                    }
                    historyList.Clear();
                    historyList = null;
                }

                // Set even when disposing is false, so a second call does nothing.
                this.disposedValue = true;
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        public void Dispose()
        {
            // 不更改此代码。在以上 Dispose(bool disposing)中放置清理代码。
            Dispose(true);
        }

        #endregion
        #endregion
    }


}
