/*
 * Keeps an ordered list of history records for one panel, with nextUndo as the cursor. AddHistory
 * trims records above the cursor, then either replaces a record with the same CommandID in place
 * or appends. Undo replays the record at the cursor backwards and moves the cursor down; Redo
 * moves it up and replays forwards. StateChanged fires after adds, undos and redos, and
 * CountChanged only after adds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Common
{
    /// <summary>
    /// 历史记录管理类
    /// </summary>
    public class RedoUndoManager:IDisposable
    {
        private readonly Panel board;

        public List<HistoryBase> historyList;

        public HistoryBase curCommand;

        /// <summary>
        /// 1增加element，2撤销，3重做
        /// </summary>
        public int RedoUndoAddType;

        /// <summary>
        /// Index of the next record to undo; -1 means nothing to undo, and Count - 1 means nothing
        /// to redo.
        /// </summary>
        public int nextUndo;

        /// <summary>
        /// Counter stamped onto each added record; it rises on add and redo and falls on undo,
        /// never below zero.
        /// </summary>
        public int Index { get; set; }

        public event EventHandler StateChanged;
        public event EventHandler CountChanged;  

        private bool disposedValue = false;
        public RedoUndoManager(Panel _board)
        {
            board = _board;
            ClearHistory();
        }

        private void ClearHistory()
        {
            historyList = new List<HistoryBase>();
            nextUndo = -1;
            RaiseStateChangedEvent();
        }

        /// <summary>
        /// Disposes and drops every record above the cursor, from the end down. E.g. five records
        /// with nextUndo 2 lose records 4 and 3, leaving Count 3.
        /// </summary>
        private void TrimHistoryList()
        {
            if (historyList.Count == 0) return;
            if (nextUndo == historyList.Count - 1)
            {
                return;
            }
            for (int i = historyList.Count - 1; i > nextUndo; i--)
            {
                historyList[i].Dispose();
                historyList.RemoveAt(i);
            }
        }

        /// <summary>
        /// 增加操作历史
        /// </summary>
        public void AddHistory(HistoryBase hb)
        {
            // With MemoryBlackBoard set in the config, nothing is recorded.
            if(Utility.AppConfigHelper.Config.MemoryBlackBoard)
                return;

            if (hb.CommandID == 0) throw new Exception("历史记录ID不能为0");

            // The record is stamped before trimming, so Index rises even when the record replaces
            // an existing one.
            hb.Index = Index++;
            //修整MoveList为Nextundo
            TrimHistoryList();

            //查找对象ID的命令，如果有则直接从容替换

            //先查找是否本身已经有该ID元素
            int i= - 1;
            bool hasfound = false;
            foreach(HistoryBase h in historyList)
            {
                i++;
                if(h.CommandID == hb.CommandID)
                {
                    hasfound = true;
                    break;
                }
            }

            //如果有则直接将新历史记录替换
            if(hasfound  && i>-1)
            {
                // The new record takes the old one's position, and the cursor does not move.
                historyList.RemoveAt(i);
                try
                {
                    historyList.Insert(i, hb);
                }
                catch (Exception er)
                {
                    LogHelper.WriteLog("添加记录：" + er.Message + er.StackTrace);
                    System.Diagnostics.Debug.Print(er.Message + er.StackTrace);
                }
               

            }
            else
            {
                // After the trim the list ends at the cursor, so appending and advancing nextUndo
                // keeps the cursor on the last record; with nextUndo at -1 the trim empties the
                // list first and the new record lands at 0.
                historyList.Add(hb);
                nextUndo++;
                
            }
            curCommand = hb;

            RedoUndoAddType = 1;
            RaiseCountChangedEvent();
            RaiseStateChangedEvent();
        }

        private void RaiseStateChangedEvent()
        {
            if (StateChanged != null)
                StateChanged(this, EventArgs.Empty);
        }

        public bool CanUndo
        {
            get
            {
                // True only when 0 <= nextUndo <= Count - 1.
                return !(nextUndo < 0 || nextUndo > historyList.Count - 1);            
            }
        }

        public bool CanRedo
        {
            get
            {
                // An empty list with nextUndo -1 gives Count - 1 = -1, so nothing can be redone.
                return !(nextUndo == historyList.Count - 1);
            }
        }

        private void RaiseCountChangedEvent()
        {
            if (CountChanged != null)
                CountChanged(this, EventArgs.Empty);

        }

        /// <summary>
        /// 撤销
        /// </summary>
        public void Undo()
        {
            if (Index > 0)
            {
                Index--;
            }
            if ( !CanUndo) return;
            try
            {
                // nextUndo is lowered only after the record's Undo returns, so a failure logged
                // below leaves the cursor where it was.
                curCommand = historyList[nextUndo];
                curCommand.Undo(board);
                nextUndo--;
                RedoUndoAddType = 2;
                if(nextUndo < -1)nextUndo = -1;
                RaiseStateChangedEvent();
            }
            catch(Exception e)
            {
                LogHelper.WriteLog("撤销异常："+e.Message);
            }
        }

        /// <summary>
        /// 重做
        /// </summary>
        public void Redo()
        {
            // Unlike in Undo, exceptions from the record's Redo are not caught here.
            if (!CanRedo) return;
            nextUndo++;
            if (nextUndo >= historyList.Count) nextUndo = historyList.Count - 1;
            curCommand = historyList[nextUndo];
            curCommand.Redo(board);
            Index++;
            RedoUndoAddType = 3;
            RaiseStateChangedEvent();
        }

        protected virtual void Dispose(bool disposing)
        {
            // disposedValue makes repeat calls do nothing; afterwards historyList is null.
            if(!disposedValue)
            {
                if(disposing)
                {
                    curCommand = null;
                    for (int i = 0; i < historyList.Count; i++)
                    {
                        historyList[i].Dispose();
                    }
                    historyList.Clear();
                    historyList = null;
                }
                disposedValue = true;
            }
        }


        public void Dispose()
        {
            Dispose(true);
        }
    }
}
