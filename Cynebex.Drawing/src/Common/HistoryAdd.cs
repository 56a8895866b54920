/*
 * Records an addition to a drawing panel as property snapshots of the added elements, so that the
 * addition can be replayed. Redo rebuilds each element from its snapshot and places it on the
 * panel; Undo finds the panel child with the same Id, then disposes and removes it. The class is
 * serializable because the undo manager stores its entries through BinaryFormatter. Clone copies
 * each snapshot, so a copy shares none of them.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using Cynebex.Drawing.Controls.PaintControls.PenVisual;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Common
{
    /// <summary>
    /// 添加历史记录
    /// </summary>
    [System.Serializable]
    public class HistoryAdd : HistoryBase
    {
        /// <summary>
        /// 对增加进行序列化
        /// </summary>
        public List<PropertyVisualBase> baseProperty;

        /// <summary>
        /// Leaves an empty snapshot list for Clone to fill.
        /// </summary>
        public HistoryAdd()
        {
            baseProperty = new List<PropertyVisualBase>();
        }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="baseElement"></param>
        public HistoryAdd(BaseElement baseElement)
        {
            // The single-element form also takes the element's Id as CommandID.
            baseProperty=new List<PropertyVisualBase>(){baseElement.GetProperty()};
            this.CommandID = baseElement.Id;
        }
        /// <summary>
        /// 构造
        /// </summary>
        /// <param name="baseElement"></param>
        public HistoryAdd(List<BaseElement> baseElement)
        {
            this.baseProperty = new List<PropertyVisualBase>();

            foreach (BaseElement name in baseElement)
            {
                baseProperty.Add(name.GetProperty());
            }           
        }

        /// <summary>
        /// 恢复
        /// </summary>
        /// <param name="board"></param>
        public override void Redo(Panel board)
        {
            foreach (PropertyVisualBase be in this.baseProperty)
            {
                BaseElement nbe = (BaseElement)be.CreateBaseElement();
                board.Children.Add(nbe);
                // The position comes back as a left/top margin from the stored move offsets;
                // ushort.MinValue is 0, so right and bottom stay 0.
                nbe.Margin = new Thickness(nbe.MoveX, nbe.MoveY, ushort.MinValue, ushort.MinValue);

                // Top-most elements get a fixed, very high ZIndex instead of their stored one, so
                // they stay above the others.
                if (nbe.TopMost)
                    nbe.SetValue(Panel.ZIndexProperty, 2147483645);
                else
                    nbe.SetValue(Panel.ZIndexProperty, be.ZIndex);
            }
        }

        /// <summary>
        /// 撤销
        /// </summary>
        /// <param name="board"></param>
        public override void Undo(Panel board)
        {
            foreach (PropertyVisualBase property in this.baseProperty)
            {
                for (int i = ushort.MinValue; i < board.Children.Count; i++)
                {
                    // Only children whose immediate base type is BaseElement are checked; an
                    // element of a deeper subclass is skipped.
                    if (board.Children[i].GetType().BaseType == typeof(BaseElement))
                    {
                        BaseElement be = (BaseElement)board.Children[i];

                        if (be.Id == property.ID)
                        {
                            be.Dispose();
                            board.Children.RemoveAt(i);
                            i--;
                            // Stops at the first match, so each snapshot removes at most one
                            // child.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 释放资源
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (PropertyVisualBase pvb in this.baseProperty)
                {
                    pvb.Dispose();
                }
                baseProperty.Clear();
                // After this the entry holds no list, so Redo, Undo and Clone must not be called
                // on it.
                baseProperty = null;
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
        /// 克隆
        /// </summary>
        /// <returns></returns>
        public override HistoryBase Clone()
        {
            HistoryAdd nHA = new HistoryAdd();
            nHA.CommandID = this.CommandID;
            nHA._type = this._type;
            foreach (PropertyVisualBase pvb in this.baseProperty)
            {
                nHA.baseProperty.Add((PropertyVisualBase)pvb.Clone());
            }

            return nHA;
        }
    }
}
