/*
 * Declares two ways to record a property change. One takes a single element with explicit old and
 * new values. The other takes a collection of elements and only the new value.
 */
using Cynebex.Whiteboard.RedoUndo;
using Cynebex.Whiteboard.ViewModel;
using System.Collections.Generic;
using System.Reflection;

namespace Cynebex.Whiteboard.Service
{
    public interface  IRedoUndoService
    {
        /// <summary>
        /// Both overloads default needRefresh to RedoUndoRefreshItem.None, so callers name a
        /// refresh item only when one is needed.
        /// </summary>
        void AddProperty(ElementViewModelBase target, PropertyInfo p, object oldValue, object newValue, RedoUndoRefreshItem needRefresh=RedoUndoRefreshItem.None);

        /// <summary>
        /// ElementViewModelBase.FixedLayer calls this with a one-item list and the incoming value,
        /// before it stores that value on the element.
        /// </summary>
        void AddProperty(IEnumerable<ElementViewModelBase> collection, PropertyInfo p, object newValue, RedoUndoRefreshItem needRefresh=RedoUndoRefreshItem.None);
    }
}
