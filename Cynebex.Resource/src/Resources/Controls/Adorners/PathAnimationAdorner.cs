using Cynebex.Resource.Resources.Controls.Animation;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;

namespace Cynebex.Resource.Resources.Controls.Adorners
{
    /// <summary>
    /// Puts a PathChrome over the item, so the animation path and its drag handles are drawn on top
    /// of the item.
    /// </summary>
    public class PathAnimationAdorner : Adorner
    {
        // Visual children of this adorner, just one Chrome.
        private VisualCollection visuals;
        private PathChrome chrome;
        private ContentControl item;

        /// <summary>
        /// Constructor, make Chrome visible and add it to the Visual and Logical Trees.
        /// </summary>
        /// <param name="designerItem"></param>
        public PathAnimationAdorner(ContentControl designerItem) : base(designerItem)
        {
            item = designerItem;
            this.SnapsToDevicePixels = true;

            chrome = new PathChrome();
            // The chrome binds ActionAnimation.Data through this DataContext, so the item has to
            // expose that member.
            chrome.DataContext = designerItem;

            // A VisualCollection created with this adorner as its parent puts the chrome in the
            // visual tree, and the two overrides below then report it to WPF.
            visuals = new VisualCollection(this);
            visuals.Add(chrome);
            this.Visibility = Visibility.Visible;
            this.IsHitTestVisible = true;
        }

        /// <summary>
        /// Called by WPF to get the number of Visual children.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return visuals.Count; }
        }

        /// <summary>
        /// Called by WPF to get the Chrome that should be rendered/hit-tested.
        /// </summary>
        protected override Visual GetVisualChild(int index)
        {
            return visuals[index];
        }

        /// <summary>
        /// Called by WPF to set the size and position of the Chrome.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            if (chrome != null)
            {
                // The chrome covers the whole adorned area, so the path's canvas coordinates line
                // up with the item's own coordinates.
                chrome.Arrange(new Rect(finalSize));
            }
            return base.ArrangeOverride(finalSize);
        }
    }
}
