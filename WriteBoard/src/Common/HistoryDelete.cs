/*
 * Undo record for deleted board elements. The constructors snapshot each element before deletion.
 * Undo rebuilds the elements from the snapshots and puts them back on the panel, and Redo removes
 * them again by ID. Clone deep-copies the snapshots, and Dispose releases them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WriteBoard.Controls.PaintControls.PenVisual;

namespace WriteBoard.Common
{
    public class HistoryDelete : HistoryBase
    {
        /// <summary>
        /// One snapshot per deleted element, used both to rebuild elements and to find them again
        /// by ID.
        /// </summary>
        public List<PropertyVisualBase> pvl;

        //無論繼承與否，子類都是可以調用父類的Dispose方法的。
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Afterwards pvl is null, so the record must not be replayed or cloned again.
                foreach (PropertyVisualBase pvb in pvl)
                    pvb.Dispose();

                pvl.Clear();
                pvl = null;
            }
            else
            {
                // 刪除unmanaged的資源。
            }
        }
        public void Close()
        {
            Dispose(true);
        }

        public HistoryDelete()
        {
            pvl = new List<PropertyVisualBase>();
        }

        //构造函数
        public HistoryDelete(List<BaseElement> beList)
        {
            pvl = new List<PropertyVisualBase>();

            foreach (BaseElement be in beList)
                pvl.Add(be.GetProperty());
        }

        //构造函数
        public HistoryDelete(BaseElement baseElement)
        {
            pvl = new List<PropertyVisualBase> { baseElement.GetProperty() };
        }

        public override void Redo(Panel b)
        {
            // When every child on the board belongs to the deleted set, every child is disposed
            // and the board cleared in one step instead of matching IDs one by one.
            if (b.Children.Count == pvl.Count && b.Children.Cast<UIElement>().All(c => c is BaseElement && pvl.Any(p => p.ID == ((BaseElement)c).Id)))
            {
                // Children are disposed while enumerating and removed only afterwards by Clear.
                // E.g. three children matching three snapshots take this path, while a fourth
                // unrelated child sends the record to the per-ID loop below.
                foreach (Object obj in b.Children)
                {
                    if (obj.GetType().BaseType == typeof(BaseElement))
                    {
                        ((BaseElement)obj).Dispose();
                    }
                }

                b.Children.Clear();
            }
            else
            {
                // For each snapshot, the first child with its ID is removed; children removed on
                // this path are not disposed.
                foreach (PropertyVisualBase pvbIetm in pvl)
                {
                    foreach (Object child in b.Children)
                    {

                        if (child.GetType().BaseType == typeof(BaseElement))
                        {
                            BaseElement item = (BaseElement)child;

                            if (item.Id == pvbIetm.ID)
                            {
                                b.Children.Remove(item);

                                // Leaving the inner loop right after Remove means enumeration
                                // never continues over the changed collection.
                                break;
                            }
                        }
                    }
                }
            }
        }

        public override void Undo(Panel b)
        {
            foreach (PropertyVisualBase pvb in pvl)
            {
                // Each Undo builds new elements from the snapshots, so an element removed by Redo
                // is not reused.
                BaseElement removeBase = (BaseElement)pvb.CreateBaseElement();

                b.Children.Add(removeBase);

                removeBase.Margin = new System.Windows.Thickness(removeBase.MoveX, removeBase.MoveY, 0, 0);

                // TopMost elements get int.MaxValue - 2 so they stay above ordinary z-indices;
                // others get their stored ZIndex.
                if (removeBase.TopMost)
                    removeBase.SetValue(Panel.ZIndexProperty, int.MaxValue - 2);
                else
                    removeBase.SetValue(Panel.ZIndexProperty, pvb.ZIndex);
            }
        }

        public override HistoryBase Clone()
        {
            HistoryDelete hd = new HistoryDelete
                                   {
                                       CommandID = CommandID,
                                       _type = _type
                                   };

            foreach (PropertyVisualBase pvb in pvl)
                hd.pvl.Add((PropertyVisualBase)pvb.Clone());

            return hd;
        }
    }
}
