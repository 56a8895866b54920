/*
 * Moves every selected designer item on a DesignerCanvas together when this thumb is dragged.
 * DragStarted resolves the item from the DataContext, finds its parent canvas and rotation, hides
 * adorners and calls UpdatePositionBegin. DragDelta shifts each selected item by the mouse change
 * mapped through that rotation. DragCompleted restores adorners, calls UpdatePosition, may send a
 * message for an out-of-bounds item, and lets a click without movement start editing. The handlers
 * share the cached item, canvas and transform, so DragStarted must run first for the others to
 * act.
 */
using System.Windows.Controls.Primitives;
using System.Windows;
using Cynebex.Data.Model;
using GalaSoft.MvvmLight.Messaging;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cynebex.Drawing.Controls.PaintControls.PenVisual;

namespace Cynebex.Resource.Resources.Controls
{
    public class MoveThumb : Thumb
    {
        public MoveThumb()
        {
            DragStarted += new DragStartedEventHandler(MoveThumb_DragStarted);
            DragDelta += new DragDeltaEventHandler(MoveThumb_DragDelta);
            DragCompleted += MoveThumb_DragCompleted;
        }

        private void MoveThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            _designerCanvas?.InvalidateMeasure();
            _designerCanvas?.SelectedItems?.ForEach(p => { p.IsShowingAdorner = true; });
            _designerCanvas?.UpdatePosition();
            // The out-of-bounds check and message only apply when exactly one item is selected.
            if (_designerCanvas != null && _designerCanvas.SelectedItems.Count == 1)
            {
                var elem = _designerCanvas.SelectedItems[0];
                // This branch runs only when the running application's type is named
                // InfraredBoard.App.
                if (Application.Current.GetType().FullName == "InfraredBoard.App")
                {
                    // Triggers when the item sticks out past the left, top or right edge of the
                    // canvas; the bottom edge is not tested.
                    if (elem.FixedLeft < 0 || elem.FixedTop < 0 ||
                        elem.FixedLeft + elem.ActualWidth > _designerCanvas.Width)
                    {
                        // Exact type comparison, so subclasses of either type match neither branch
                        // and send nothing.
                        if (elem.DataContext.GetType() ==
                            typeof(Cynebex.Drawing.Controls.PaintControls.PenVisual.BaseElementContainer))
                        {
                            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<BaseElementContainer>(
                                elem.DataContext as BaseElementContainer, "MoveToYiouBoard7");
                        }
                        else if (elem.DataContext.GetType() ==
                                 typeof(Cynebex.Drawing.Controls.PaintControls.PenVisual.BaseElementViewModel))
                        {
                            GalaSoft.MvvmLight.Messaging.Messenger.Default.Send<BaseElementViewModel>(
                                elem.DataContext as BaseElementViewModel, "MoveToYiouBoard7");
                        }
                    }
                }
            }

            e.Handled = true;
            // A drag with zero movement in both directions is a plain click, which switches the
            // item into edit mode.
            if (e.HorizontalChange == 0 && e.VerticalChange == 0)
            {
                _designerItem?.AllowEdit();//允许编辑
            }
        }

        private void MoveThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            _designerItem = DataContext as DesignedItembase;


            if (_designerItem != null)
            {
                _designerCanvas = VisualTreeHelper.GetParent(_designerItem) as DesignerCanvas;
                // Expects RenderTransform to be a TransformGroup whose first child is the item's
                // RotateTransform.
                _rotateTransform = ((_designerItem.RenderTransform as TransformGroup).Children[0] as RotateTransform);

            }
            // Adorners stay hidden for the whole drag and are shown again in DragCompleted.
            _designerCanvas?.SelectedItems?.ForEach(p => { p.IsShowingAdorner = false; });
            _designerCanvas?.UpdatePositionBegin();
        }

        private RotateTransform _rotateTransform;
        private DesignedItembase _designerItem;
        private DesignerCanvas _designerCanvas;
        /// <summary>
        /// Does nothing unless DragStarted found both the item and a DesignerCanvas parent and the
        /// item is selected.
        /// </summary>
        private void MoveThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_designerItem != null && _designerCanvas != null && _designerItem.IsSelected)
            {
                double deltaHorizontal = e.HorizontalChange;
                double deltaVertical = e.VerticalChange;
                Point p = new Point(deltaHorizontal, deltaVertical);
                if (_rotateTransform != null)
                {
                    // The thumb sits inside the rotated item, so its deltas are in the item's
                    // rotated frame; rotating them gives canvas axes, e.g. a (10,0) drag on an
                    // item rotated 90° becomes (0,10).
                    p = _rotateTransform.Transform(p);
                }
                // All selected items move by the same canvas offset, not only the one under the
                // thumb.
                foreach (DesignedItembase item in _designerCanvas.SelectedItems)
                {
                    Canvas.SetLeft(item, Canvas.GetLeft(item) + p.X);
                    Canvas.SetTop(item, Canvas.GetTop(item) + p.Y);
                }
                //解决框选后 两个控件重叠无法移动问题
                _designerCanvas?.InvalidateArrange();
                e.Handled = true;

            }
        }

        /// <summary>
        /// Raises a synthetic left-button MouseDown on this thumb, as if the user pressed it, with
        /// a timestamp of 0.
        /// </summary>
        internal void PerformDrag()
        {
            MouseButtonEventArgs Mouse_LeftButtonDown = new MouseButtonEventArgs(Mouse.PrimaryDevice, 0, MouseButton.Left)
            {
                RoutedEvent = MouseDownEvent
            };
            RaiseEvent(Mouse_LeftButtonDown);
        }
    }
}
