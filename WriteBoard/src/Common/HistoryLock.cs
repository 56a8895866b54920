/*
 * Undo record for locking or unlocking one element. Redo sets the element's IsLocked to the stored
 * value and Undo sets it to the opposite, matching by ID among direct BaseElement subclasses other
 * than NoneElement.
 */
using System;
using System.Windows.Controls;
using WriteBoard.Controls.PaintControls.PenVisual;

namespace WriteBoard.Common
{
    public class HistoryLock:HistoryBase
    {
        public bool IsLocked;
        public long ID;
        

        public override HistoryBase Clone()
        {
            // The clone carries only IsLocked and ID; CommandID and the other base fields are not
            // copied.
            return new HistoryLock {IsLocked = IsLocked, ID = ID};
        }

        public override void Redo(Panel b)
        {
            foreach (Object item in b.Children)
            {
                if (item.GetType().BaseType == typeof (BaseElement) &&
                    item.GetType() != typeof (NoneElement))
                {
                    BaseElement ce = (BaseElement) item;
                    if (ce.Id == ID)
                    {
                        ce.IsLocked = IsLocked;
                        // Returns at the first match, so only one element changes; nothing happens
                        // if no child has the ID.
                        return;
                    }
                }
            }
        }

        public override void Undo(Panel b)
        {
            foreach (Object item in b.Children)
            {
                if (item.GetType().BaseType == typeof (BaseElement) &&
                    item.GetType() != typeof (NoneElement))
                {
                    BaseElement ce = (BaseElement) item;
                    if (ce.Id == ID)
                    {
                        ce.IsLocked = !IsLocked;
                        return;
                    }
                }
            }
        }
    }
}
