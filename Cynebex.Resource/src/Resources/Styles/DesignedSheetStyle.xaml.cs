/*
 * Event handlers for the DesignedSheetStyle resource dictionary: focusing text boxes, letting
 * right-button releases keep routing, and growing the enclosing designed item as its text grid
 * gets taller.
 */
using Cynebex.Resource.Resources.Common;
using Cynebex.Resource.Resources.Controls;
using Cynebex.Resource.Resources.Controls.DrawingTools;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cynebex.Resource.Resources.Styles
{
    public partial class DesignedSheetStyle
    {
        private void Load(object sender, DataGridRowEventArgs e)
        {
        }

        private void txt_IsHitTestVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Focus is taken only when the box becomes hit-testable, not when it stops being so.
            if ((bool)e.NewValue)
            {
                ((TextBox)(sender)).Focus();
            }
        }

        private void txt_MouseRightButtonUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = false;
        }

        private void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The grid must sit inside a DesignedItembase whose Content is a DrawingTextBox;
            // otherwise the dereferences below throw.
            var designedItem = VisualHelper.FindParent<DesignedItembase>(sender as FrameworkElement);
            if (designedItem.Height < e.NewSize.Height)//变高
            {
                var lineHeight = (designedItem.Content as DrawingTextBox).LineHeight;
                var diffHeight = e.NewSize.Height - designedItem.Height;
                // Growth applies only when the new height is a whole number of lines and rose by
                // more than 10; for example item 100, line height 20, new size 120 sets the item
                // to 140.
                if (e.NewSize.Height % lineHeight == 0 && diffHeight > 10)
                {
                    designedItem.Height = e.NewSize.Height + 20;
                }
            }
            e.Handled = true;
        }

        private void CanExecuteHandler(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }
    }
}
