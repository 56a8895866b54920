/*
 * Undo record for elements added to a board. Each element is kept as a property snapshot. Redo
 * rebuilds elements from the snapshots and puts them back on the panel, and Undo finds children by
 * ID, disposes them and removes them. Clone deep-copies the snapshots, and Dispose releases them,
 * after which the record can no longer be replayed.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using WriteBoard.Controls.PaintControls.PenVisual;

namespace WriteBoard.Common
{
    public class HistoryAdd : HistoryBase
    {
        /// <summary>
        /// One snapshot per added element; its ID is how Undo finds the live child.
        /// </summary>
        public List<PropertyVisualBase> baseProperty;

        public HistoryAdd()
        {
            baseProperty = new List<PropertyVisualBase>();
        }

        /// <summary>
        /// Only this constructor copies the element's Id into CommandID; the list overload leaves
        /// CommandID unset.
        /// </summary>
        public HistoryAdd(BaseElement baseElement)
        {
            baseProperty = new List<PropertyVisualBase> { baseElement.GetProperty() };
            CommandID = baseElement.Id;
        }

        public HistoryAdd(List<BaseElement> baseElement)
        {
            baseProperty = new List<PropertyVisualBase>();
            foreach (BaseElement be in baseElement)
                baseProperty.Add(be.GetProperty());
        }


        public override void Redo(Panel b)
        {
            foreach (PropertyVisualBase pvb in baseProperty)
            {
                // A new element is built from the snapshot on every Redo, so the one removed by
                // Undo is never reused.
                BaseElement removeBase = (BaseElement)pvb.CreateBaseElement();

                b.Children.Add(removeBase);

                removeBase.Margin = new System.Windows.Thickness(removeBase.MoveX, removeBase.MoveY, 0, 0);

                // TopMost elements get int.MaxValue - 2 so they sort above any stored z-index;
                // others get their saved ZIndex.
                if (removeBase.TopMost)
                    removeBase.SetValue(Panel.ZIndexProperty, int.MaxValue - 2);
                else
                    removeBase.SetValue(Panel.ZIndexProperty, pvb.ZIndex);
            }
        }

        public override void Undo(Panel b)
        {
            foreach (PropertyVisualBase pvb in baseProperty)
            {
                for (int i = 0; i < b.Children.Count; i++)
                {
                    // Only children whose direct base type is BaseElement can match; deeper
                    // subclasses and other controls are skipped.
                    if (b.Children[i].GetType().BaseType == typeof(BaseElement))
                    {
                        if (((BaseElement)b.Children[i]).Id == pvb.ID)
                        {
                            ((BaseElement)b.Children[i]).Dispose();

                            b.Children.RemoveAt(i);

                            i--;

                            break;
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (PropertyVisualBase pvb in baseProperty)
                    pvb.Dispose();

                baseProperty.Clear();
                baseProperty = null;
            }
            else
            {
                // 删除未托管资源
            }
        }


        public void Close()
        {
            Dispose(true);
        }

        public override HistoryBase Clone()
        {
            HistoryAdd ha = new HistoryAdd
                                {
                                    CommandID = CommandID,
                                    _type = _type
                                };
            foreach (PropertyVisualBase pvb in baseProperty)
                ha.baseProperty.Add((PropertyVisualBase)pvb.Clone());

            return ha;
        }
    }

}
