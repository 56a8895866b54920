/*
 * Adorner on a DesignerCanvas that draws a rectangle from the drag start point to the current
 * mouse position. While the left button is held it captures the mouse, resizes the rectangle and
 * marks DesignedItembase children selected when their bounds intersect it. On mouse-up it removes
 * itself and moves every intersecting BaseElement out of the canvas into one grouped
 * ContentControl. The group holds a Viewbox over a Grid, with positions kept relative to the
 * group's top-left corner. Finally it asks the canvas to refresh its selection. startPoint and
 * endPoint are shared by all of these steps, so endPoint must have been set by at least one mouse
 * move first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Brushes = System.Windows.Media.Brushes;
using TextElement = Cynebex.Drawing.Controls.PaintControls.PenVisual.TextElement;
using Cynebex.Drawing.Controls.PaintControls.PenVisual;

namespace Cynebex.Resource.Resources.Controls
{
    public class RubberbandAdorner : Adorner
    {
        /// <summary>
        /// Fixed when the adorner is created; together with endPoint it defines the selection
        /// rectangle in canvas coordinates.
        /// </summary>
        private Point? startPoint;
        /// <summary>
        /// Null until the first move with the left button pressed; UpdateRubberband and both
        /// selection passes read .Value and throw before then.
        /// </summary>
        private Point? endPoint;

        // Helper objects
        internal Rectangle rubberband;
        /// <summary>
        /// Internal so that DrawingAdorner can re-raise events on the canvas.
        /// </summary>
        internal DesignerCanvas designerCanvas;
        /// <summary>
        /// Holds adornerCanvas as the only visual child; VisualChildrenCount and GetVisualChild
        /// read from it.
        /// </summary>
        private VisualCollection visuals;
        private Canvas adornerCanvas;

        ~RubberbandAdorner()
        {
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return this.visuals.Count;
            }
        }

        /// <summary>
        /// The adorned element is the canvas itself, so the adorner covers the whole canvas and
        /// receives its mouse input.
        /// </summary>
        public RubberbandAdorner(DesignerCanvas designerCanvas, Point? dragStartPoint)
            : base(designerCanvas)
        {
            // Helpers
            this.designerCanvas = designerCanvas;
            this.startPoint = dragStartPoint;
            this.adornerCanvas = new Canvas();
            this.adornerCanvas.Background = Brushes.Transparent;
            this.visuals = new VisualCollection(this);
            this.visuals.Add(this.adornerCanvas);

            // Create and initialise the rectangle (using style info)
            this.rubberband = new Rectangle();
            this.rubberband.Stroke = Brushes.Navy;
            // FindResource throws if no "SelectionBrush" resource is found in the application.
            this.rubberband.Fill = (Brush)Application.Current.FindResource("SelectionBrush");

            // Dashed outline.
            this.rubberband.StrokeThickness = 1.0;
            this.rubberband.StrokeDashArray = new DoubleCollection(new double[] { 2 });

            this.adornerCanvas.Children.Add(this.rubberband);
        }

        // Update the adorner.
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Capturing the mouse keeps move and up events coming to the adorner even when the
            // pointer leaves it.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                if (!IsMouseCaptured)
                {
                    this.CaptureMouse();
                }
                endPoint = e.GetPosition(this);
                UpdateRubberband();
                UpdateSelection();
                e.Handled = true;
            }
        }

        // Finish the rubberband selection.
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            // Release the mouse if it's currently captured.
            if (IsMouseCaptured)
            {
                this.ReleaseMouseCapture();
            }

            // Remove this adorner from the adorner layer.
            AdornerLayer adornerLayer = this.Parent as AdornerLayer;
            if (adornerLayer != null)
            {
                adornerLayer.Remove(this);
            }
            // Grouping runs before the canvas refresh, so the canvas sees the new group in place
            // of the loose elements.
            this.UpdateBaseElementSelection();
            // Inform the designer canvas that the drag has finished.
            designerCanvas.UpdateSelection();
        }

        // Arranges the adorners provided by this class (in this case, the rubberband).
        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // Arrange the canvas to fill the whole screen.
            this.adornerCanvas.Arrange(new Rect(arrangeBounds));
            // The whole area offered to the adorner is used, so the rectangle can be drawn
            // anywhere on the canvas.
            return arrangeBounds;
        }

        // Provides the visual children of this adorner (only 1 in this case)
        // as required by the base.
        protected override Visual GetVisualChild(int index)
        {
            return this.visuals[index];
        }

        // Repositions and resizes the rubberband across the diagonal of the selection.
        private void UpdateRubberband()
        {
            // The Min and Abs steps let a drag go in any direction: start (100,50) and end (40,80)
            // give left 40, top 50, width 60, height 30.
            double left = Math.Min(startPoint.Value.X, endPoint.Value.X);
            double top = Math.Min(startPoint.Value.Y, endPoint.Value.Y);

            double width = Math.Abs(startPoint.Value.X - endPoint.Value.X);
            double height = Math.Abs(startPoint.Value.Y - endPoint.Value.Y);

            rubberband.Width = width;
            rubberband.Height = height;

            Canvas.SetLeft(rubberband, left);
            Canvas.SetTop(rubberband, top);
        }


        // Checks to see which items of the DesignerCanvas are within the bounds of the rubberband and marks
        // them as selected.
        public virtual void UpdateSelection()
        {
            // Rect built from two corners orders them itself, so reversed drags work here too.
            Rect rubberBand = new Rect(startPoint.Value, endPoint.Value);

            try
            {
                // Inspect all children of the main DesignerCanvas.
                foreach (object item in designerCanvas.Children)
                {
                    if (item is DesignedItembase)
                    {
                        DesignedItembase designerItem = item as DesignedItembase;

                        Rect itemBounds = VisualTreeHelper.GetDescendantBounds(designerItem);
                        // Descendant bounds are mapped into canvas coordinates, so transformed or
                        // offset items are tested where they actually appear.
                        Rect itemRect = designerItem.TransformToAncestor(designerCanvas).TransformBounds(itemBounds);

                        // Check if this item intersects the rubberband - if so select it.
                        if (rubberBand.IntersectsWith(itemRect))
                        {
                            designerItem.IsSelected = true;
                        }
                        else
                        {
                            designerItem.IsSelected = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure ends the pass early and is only written to the console; items not
                // yet reached keep their old state.
                Console.WriteLine(ex.Message);
            }
        }

        private void UpdateBaseElementSelection()
        {
            var baseElements = new List<BaseElement>();
            // Set only after the group has been added to the canvas; the catch block uses it to
            // decide whether to put the elements back.
            var grouped = false;
            try
            {

                Rect rubberBand = new Rect(startPoint.Value, endPoint.Value);

                // Inspect all children of the main DesignerCanvas.
                for (var i = designerCanvas.Children.Count - 1; i >= 0; i--)
                {
                    var item = designerCanvas.Children[i];
                    if (item is BaseElement)
                    {
                        BaseElement designerItem = item as BaseElement;

                        Rect itemBounds = VisualTreeHelper.GetDescendantBounds(designerItem);
                        Rect itemRect = designerItem.TransformToAncestor(designerCanvas).TransformBounds(itemBounds);

                        // Check if this item intersects the rubberband - if so group it.
                        if (rubberBand.IntersectsWith(itemRect))
                        {
                            baseElements.Add(designerItem);
                            designerCanvas.Children.Remove(designerItem);
                            // Only TextElements keep their current size; every other element gets
                            // an explicit Width and Height taken from its drawn bounds.
                            if (designerItem.GetType() == typeof (TextElement))
                            {
                                // PreviousMargin keeps the element's position on the canvas.
                                // Margin is reset to zero while the element is detached.
                                designerItem.PreviousMargin = designerItem.Margin;
                                designerItem.Margin = new Thickness(0);
                            }
                            else
                            {  
                                designerItem.Width = itemBounds.Width;
                                designerItem.Height = itemBounds.Height;
                                designerItem.PreviousMargin = designerItem.Margin;
                                designerItem.Margin = new Thickness(0);
                            }

                        }
                    }
                }
                var left = new List<double>();
                var top = new List<double>();
                var right = new List<double>();
                var bottom = new List<double>();
                foreach (var baseElement in baseElements)
                {
                    left.Add(baseElement.PreviousMargin.Left);
                    top.Add(baseElement.PreviousMargin.Top);
                    right.Add(baseElement.PreviousMargin.Left + baseElement.Width);
                    bottom.Add(baseElement.PreviousMargin.Top + baseElement.Height);
                }
                // With previous margins (10,20) size 30x40 and (50,5) size 20x10: left [10,50],
                // top [20,5], right [40,70], bottom [60,15]. That gives width 60, height 55,
                // leftmin 10, topmin 5. With no matches, Max on an empty list throws and the catch
                // block runs with nothing to restore.
                var height = bottom.Max() - top.Min();
                var topmin = top.Min();
                var width = right.Max() - left.Min();
                var leftmin = left.Min();
                var baseElementContainer = new BaseElementContainer(width, height);
                
                // viewbox
                var contentControl = new ContentControl {DataContext = baseElementContainer};
                var viewBox = new Viewbox();
                var grid = new Grid();
                viewBox.Child = grid;
                contentControl.Content = viewBox;
                // Fill stretching lets the group be resized freely, with the content scaled to
                // match.
                viewBox.Stretch = Stretch.Fill;
                for (int i = 0; i < baseElements.Count; i++)
                {
                    var baseElement = baseElements[i];
                    baseElement.HorizontalAlignment = HorizontalAlignment.Left;
                        baseElement.VerticalAlignment = VerticalAlignment.Top;
                    // Offsets become relative to the group's corner; in the example above they
                    // become (0,15) and (40,0).
                    baseElement.Margin = new Thickness(baseElement.PreviousMargin.Left - leftmin, baseElement.PreviousMargin.Top - topmin, 0, 0);
                    var viewModel = baseElement.DataContext as BaseElementViewModel;
                    // The view model must be a BaseElementViewModel, since InnerMargin is set on
                    // it without a null check.
                    viewModel.InnerMargin = baseElement.Margin;
                    grid.Children.Add(baseElement);
                    baseElement.SerializeData();
                    baseElementContainer.BaseElements.Add(baseElement.DataContext as BaseElementViewModel);
                }
                // The group is placed at the original top-left corner and combined size, so the
                // elements appear where they were.
                designerCanvas.AddElement(contentControl, new Rect(leftmin, topmin, width, height), false, false);
                grouped = true;
                viewBox.SizeChanged +=
                    (s, e) =>
                    {
                        // Scale between the displayed group and its natural content size: a
                        // Viewbox 120 wide over a 60-wide grid gives a WidthFactor of 2.
                        baseElementContainer.WidthFactor = viewBox.ActualWidth/grid.ActualWidth;
                        baseElementContainer.HeightFactor = viewBox.ActualHeight/grid.ActualHeight;
                    };


                // Inspect all children of the main DesignerCanvas.
                foreach (object item in designerCanvas.Children)
                {
                    if (item is DesignedItembase)
                    {
                        DesignedItembase designerItem = item as DesignedItembase;
                        // Compares only the immediate base class, so items whose content derives
                        // from BaseElement through another class are not selected.
                        if (designerItem.Content.GetType().BaseType == typeof (BaseElement))
                        {
                            designerItem.IsSelected = true;
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                // Elements removed from the canvas are taken back out of the grid and re-added
                // with their saved margin; their changed Width and Height stay as set.
                if (!grouped)
                {
                    foreach (var baseElement in baseElements)
                    {
                        var parentGrid = baseElement.Parent as Grid;
                        if (parentGrid != null)
                        {
                            parentGrid.Children.Remove(baseElement);
                        }
                        baseElement.Margin = baseElement.PreviousMargin;
                        designerCanvas.Children.Add(baseElement);
                    }
                }
            }
        }

    }
}
