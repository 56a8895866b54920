using System.Windows;
using System.Windows.Controls;

namespace Cynebex.Resource.Resources.Controls
{
    /// <summary>
    /// The host canvas of board elements (Cynebex.Resource's DesignerCanvas): it gives the next
    /// stacking index and takes an element to wrap it for selection.
    /// </summary>
    public interface IDesignerCanvas
    {
        UIElementCollection Children { get; }
        int CanvasIndex();
        void AddElement(object baseElement, Rect rect, bool v1, bool v2);
    }

    /// <summary>
    /// The item that wraps a selected element on the designer canvas (Cynebex.Resource's DesignedItembase).
    /// </summary>
    public interface IDesignedItembase
    {
        double Width { get; }
        double Height { get; }
        event SizeChangedEventHandler SizeChanged;
    }
}
