/*
 * Adorner that hosts a single ResizeRotateChrome over a designer item. The chrome gets the item as
 * DataContext and the canvas in Tag, and it is arranged to fill the adorner's bounds.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Cynebex.Resource.Resources.Controls
{
    public class ResizeRotateAdorner : Adorner
    {
        private VisualCollection visuals;
        private ResizeRotateChrome chrome;

        protected override int VisualChildrenCount
        {
            get { return visuals.Count; }
        }

        /// <summary>
        /// Initializes a new instance of the ResizeRotateAdorner class.
        /// </summary>
        public ResizeRotateAdorner(ContentControl designerItem, DesignerCanvas canvas)
            : base(designerItem)
        {
            SnapsToDevicePixels = true;
            chrome = new ResizeRotateChrome();
            chrome.DataContext = designerItem;
            // The canvas travels in Tag and may be null when the item's parent is not a
            // DesignerCanvas.
            chrome.Tag = canvas;
            visuals = new VisualCollection(this);
            visuals.Add(chrome);
        }

        /// <summary>
        /// Arrange the Adorners
        /// </summary>
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            chrome.Arrange(new Rect(arrangeBounds));

            // Takes exactly the size it is given, so the chrome always covers the whole adorned
            // item.
            return arrangeBounds;
        }

        /// <summary>
        /// Override the VisualChild.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return visuals[index];
        }
    }
}
