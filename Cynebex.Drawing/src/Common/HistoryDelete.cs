/*
 * Records a deletion from a drawing panel as property snapshots of the removed elements, the
 * reverse of the add entry. Redo removes the matching panel children again. Undo rebuilds each
 * element from its snapshot and restores its margin and ZIndex. Like the add entry, it is
 * serializable for storage through BinaryFormatter, and Clone copies every snapshot.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using Cynebex.Drawing.Controls.PaintControls.PenVisual;
using Cynebex.Drawing.Common.Utility;
namespace Cynebex.Drawing.Common
{
    /// <summary>
    /// 删除历史记录
    /// </summary>
    [System.Serializable]
    public class HistoryDelete : HistoryBase
    {
        /// <summary>
        /// 对删除进行序列化
        /// </summary>
        public List<PropertyVisualBase> pvl;

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes every snapshot; afterwards pvl is null, so the entry can no longer be
                // replayed or cloned.
                foreach (PropertyVisualBase pvb in this.pvl)
                {
                    pvb.Dispose();
                }
                pvl.Clear();
                pvl = null;
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void Close()
        {
            Dispose(true);
        }

        /// <summary>
        /// 构造
        /// </summary>
        public HistoryDelete()
        {
            pvl = new List<PropertyVisualBase>();
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="beList"></param>
        public HistoryDelete(List<BaseElement> beList)
        {
            pvl = new List<PropertyVisualBase>();
            foreach (BaseElement be in beList)
            {
                pvl.Add(be.GetProperty());
            }
        }

        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="baseElement"></param>
        public HistoryDelete(BaseElement baseElement)
        {            
            this.pvl = new List<PropertyVisualBase>(){ baseElement.GetProperty() };
        }

        /// <summary>
        /// 恢复
        /// </summary>
        /// <param name="board"></param>
        public override void Redo(Panel board)
        {
            //全部删除优化
            if (board.Children.Count == pvl.Count && board.Children.Cast<UIElement>().All(c => c is BaseElement && pvl.Any(p => p.ID == ((BaseElement)c).Id)))
            {
                // When every child on the board belongs to the deleted set the board is cleared in
                // one step instead of searching by Id.
                foreach (var v in board.Children)
                {
                    // Each element is disposed before the collection is cleared; only children
                    // whose immediate base type is BaseElement are disposed.
                    if (v.GetType().BaseType == typeof(BaseElement))
                        ((BaseElement)v).Dispose();
                }
                board.Children.Clear();
            }
            else
            {
                // Reached when the panel holds other children too, for example four children with
                // three snapshots; each snapshot then removes the first child with its Id.
                foreach (PropertyVisualBase be in this.pvl)
                {
                    for (int i = ushort.MinValue; i < board.Children.Count; i++)
                    {
                        // As in the add entry, only children whose immediate base type is
                        // BaseElement are matched.
                        if (board.Children[i].GetType().BaseType == typeof(BaseElement))
                        {
                            BaseElement be2 = (BaseElement)board.Children[i];

                            if (be2.Id == be.ID)
                            {
                                board.Children.Remove(be2);
                                // At most one child is removed per snapshot.
                                break;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="board"></param>
        public override void Undo(Panel board)
        {
            foreach (PropertyVisualBase be in this.pvl)
            {
                BaseElement nbe = (BaseElement)be.CreateBaseElement();
                board.Children.Add(nbe);
                // Same restore as the add entry's Redo: margin from MoveX and MoveY with right and
                // bottom at 0, then a fixed high ZIndex for top-most elements or else the stored
                // ZIndex.
                nbe.Margin = new Thickness(nbe.MoveX, nbe.MoveY, ushort.MinValue, ushort.MinValue);
                if (nbe.TopMost)
                    nbe.SetValue(Panel.ZIndexProperty, 2147483645);
                else
                    nbe.SetValue(Panel.ZIndexProperty, be.ZIndex);

            }
        }

        /// <summary>
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override HistoryBase Clone()
        {
            // Builds an independent copy from the command Id, the type and a clone of each
            // snapshot.
            HistoryDelete nHD = new HistoryDelete();
            nHD.CommandID = this.CommandID;
            nHD._type = this._type;
            foreach (PropertyVisualBase pvb in this.pvl)
            {
                nHD.pvl.Add((PropertyVisualBase)pvb.Clone());
            }
            return nHD;
        }
    }
}
