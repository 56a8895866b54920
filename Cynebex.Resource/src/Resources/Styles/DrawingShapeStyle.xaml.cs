/*
 * Resizes the enclosing designed item when its shape's grid grows by whole lines, using the same
 * rule as the sheet style but reading LineHeight from a DrawingShape.
 */
using Cynebex.Resource.Resources.Common;
using Cynebex.Resource.Resources.Controls;
using Cynebex.Resource.Resources.Controls.DrawingTools;
using System.Windows;
using System.Windows.Controls;

namespace Cynebex.Resource.Resources.Styles
{
    public partial class DrawingShapeStyle
    {
        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            var designedItem = VisualHelper.FindParent<DesignedItembase>(sender as FrameworkElement);
            if (designedItem.Height < e.NewSize.Height)//变高
            {
                var lineHeight = (designedItem.Content as DrawingShape).LineHeight;
                var diffHeight = e.NewSize.Height - designedItem.Height;
                if (e.NewSize.Height % lineHeight == 0 && diffHeight > 10)
                {
                    designedItem.Height = e.NewSize.Height + 20;
                }
            }
            // Marking the event handled stops it from bubbling further up the tree.
            e.Handled = true;
        }
    }
}
