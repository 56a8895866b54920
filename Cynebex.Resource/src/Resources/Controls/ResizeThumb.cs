/*
 * Resizes the selected designer items on a DesignerCanvas from the edge or corner this thumb is
 * aligned to. DragStarted captures the item, canvas, rotation and transform origin, caches each
 * selected item's angle in radians, hides adorners, sets the canvas anchor at the dragged edge and
 * calls UpdatePositionBegin and the content's StartMoving. DragDelta turns the mouse change into a
 * shrink amount per axis, clamped so no selected item drops below its minimum and optionally
 * locked to an aspect ratio. It then moves each item so that its rotated shape keeps its opposite
 * edge in place. DragCompleted restores adorners and enforces minimum sizes the content reports.
 */
using System;
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GalaSoft.MvvmLight.Messaging;
using Cynebex.Data.Model;
using System.Collections.Generic;
using System.Linq;

namespace Cynebex.Resource.Resources.Controls
{
    public class ResizeThumb : Thumb
    {
        /// <summary>
        /// Rotation of each selected item in radians, cleared at every DragStarted and filled again
        /// there or lazily in DragDelta.
        /// </summary>
        Dictionary<DesignedItembase, double> _angleCache = new Dictionary<DesignedItembase, double>();
        public ResizeThumb()
        {
            DragStarted += new DragStartedEventHandler(ResizeThumb_DragStarted);
            DragDelta += new DragDeltaEventHandler(ResizeThumb_DragDelta);
            DragCompleted += ResizeThumb_DragCompleted;
        }
        private DesignedItembase _designerItem;
        private DesignerCanvas _canvas;
        private System.Windows.Media.RotateTransform _rotateTransform;
        /// <summary>
        /// Rotation of the dragged item in radians, or 0 when it has no RotateTransform.
        /// </summary>
        private double _angle;
        /// <summary>
        /// Relative pivot (0 to 1 per axis) of the dragged item, used in DragDelta as the pivot
        /// fraction for the position correction of every selected item.
        /// </summary>
        private Point _transformOrigin;
        /// <summary>
        /// Set in DragCompleted when the item's height matches the content's required height, and
        /// read by the delayed callback that re-applies it.
        /// </summary>
        private bool isMinHeight;
        private void ResizeThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            _angleCache.Clear();
            _designerItem = this.DataContext as DesignedItembase;
            if (_designerItem != null)
            {
                _designerItem.GuidesVisibility = Visibility.Visible;
                // Minimum sizes are zeroed for the dragged item only, so its own clamp in
                // DragDelta becomes its full actual size while other selected items keep theirs.
                _designerItem.MinHeight = 0;
                _designerItem.MinWidth = 0;
                _canvas = VisualTreeHelper.GetParent(_designerItem) as DesignerCanvas;
                if (_canvas != null)
                {
                    _transformOrigin = _designerItem.RenderTransformOrigin;
                    _rotateTransform = ((_designerItem.RenderTransform as System.Windows.Media.TransformGroup).Children[0] as System.Windows.Media.RotateTransform);

                    if (_rotateTransform != null)
                    {
                        // Degrees to radians, e.g. 90° becomes π/2 for the Math.Sin and Math.Cos
                        // calls in DragDelta.
                        _angle = _rotateTransform.Angle * Math.PI / 180.0;
                    }
                    else
                    {
                        _angle = 0;
                    }
                }
                // This is skipped when _canvas is null.
                _canvas?.SelectedItems.ForEach(p =>
                {
                    // Guards Dictionary.Add, which throws if an item appears twice in
                    // SelectedItems.
                    if (!_angleCache.ContainsKey(p))
                    {

                        var rot = ((p.RenderTransform as System.Windows.Media.TransformGroup).Children[0] as System.Windows.Media.RotateTransform);
                        double __angle = 0;
                        if (rot != null)
                        {
                            __angle = rot.Angle * Math.PI / 180.0;
                        }

                        _angleCache.Add(p, __angle);

                    }
                    p.IsShowingAdorner = false;

                });
            }
            if (_designerItem == null) return;
            if (_canvas != null)
            {
                // The anchor is the coordinate of the edge being dragged, e.g. FixedLeft 100 and
                // width 50 with a right-side thumb gives 150; centered or stretched thumbs set no
                // anchor.
                switch (this.HorizontalAlignment)
                {
                    case HorizontalAlignment.Left:
                        var leftProp = _designerItem.FixedLeft;
                        DesignerCanvas.SetHAnchorProperty(_canvas, leftProp);
                        break;
                    case HorizontalAlignment.Right:
                        var rightProp = _designerItem.FixedLeft + _designerItem.ActualWidth;
                        DesignerCanvas.SetHAnchorProperty(_canvas, rightProp);
                        break;
                }
                switch (this.VerticalAlignment)
                {
                    case VerticalAlignment.Top:
                        var topProp = _designerItem.FixedTop;
                        DesignerCanvas.SetVAnchorProperty(_canvas, topProp);
                        break;
                    case VerticalAlignment.Bottom:
                        var bottomProp = _designerItem.FixedTop + _designerItem.ActualHeight;
                        DesignerCanvas.SetVAnchorProperty(_canvas, bottomProp);
                        break;
                }
            }
            _canvas?.UpdatePositionBegin();

            // StartMoving is paired with EndMoving in DragCompleted, which reports the size the
            // content needs.
            if (_designerItem.Content is IAutoSIzable)
            {
                (_designerItem.Content as IAutoSIzable).StartMoving();
            }
        }
        /// <summary>
        /// Picks the larger shrink when both axes changed (a corner thumb), or the one that did,
        /// then sets horizontal to it and vertical to it times the ratio; e.g. horizontal -10,
        /// vertical 4, ratio 0.5 gives horizontal 4 and vertical 2. Both null leaves them
        /// unchanged.
        /// </summary>
        void CheckAspectRatio(ref double? dragDeltaHorizontal, ref double? dragDeltaVertical, double aspectRatio)
        {
            double? changedValue = null;
            if (dragDeltaVertical != null && dragDeltaHorizontal != null)
            {
                changedValue = Math.Max(dragDeltaVertical.Value, dragDeltaHorizontal.Value);
            }
            else if (dragDeltaVertical != null)
            {
                changedValue = dragDeltaVertical;
            }
            else if (dragDeltaHorizontal != null)
            {
                changedValue = dragDeltaHorizontal;
            }
            if (changedValue != null)
            {
                dragDeltaVertical = changedValue * aspectRatio;
                dragDeltaHorizontal = changedValue;
            }
        }
        /// <summary>
        /// Deltas here are shrink amounts: positive shrinks, negative grows. Any exception during
        /// the update is swallowed, so a failed step leaves items partly updated.
        /// </summary>
        private void ResizeThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            try
            {
                if (_designerItem != null && _canvas != null && _designerItem.IsSelected)
                {
                    DesignedItembase designerItem = _designerItem;

                    double minLeft = double.MaxValue;
                    double minTop = double.MaxValue;
                    double minDeltaVertical = double.MaxValue;
                    double minDeltaHorizontal = double.MaxValue;

                    minLeft = Math.Min(Canvas.GetLeft(designerItem), minLeft);
                    minTop = Math.Min(Canvas.GetTop(designerItem), minTop);

                    // The clamp is the smallest slack (actual size minus minimum) over the dragged
                    // item and every selected item, e.g. heights 100 (min 0) and 40 (min 20) give
                    // 20, so a 30 px drag shrinks by only 20. Growth is not limited.
                    minDeltaVertical = Math.Min(minDeltaVertical, designerItem.ActualHeight - designerItem.MinHeight);
                    minDeltaHorizontal = Math.Min(minDeltaHorizontal, designerItem.ActualWidth - designerItem.MinWidth);
                    _canvas.SelectedItems.ForEach(p =>
                    {
                        minDeltaVertical = Math.Min(minDeltaVertical, p.ActualHeight - p.MinHeight);
                        minDeltaHorizontal = Math.Min(minDeltaHorizontal, p.ActualWidth - p.MinWidth);
                    });

                    double? dragDeltaVertical = null;
                    // A top thumb shrinks when dragged down, so VerticalChange is used as is; a
                    // bottom thumb shrinks when dragged up, so it is negated. Other alignments
                    // leave this axis null and untouched.
                    switch (this.VerticalAlignment)
                    {
                        case VerticalAlignment.Top:

                            dragDeltaVertical = Math.Min(e.VerticalChange, minDeltaVertical);

                            break;
                        case VerticalAlignment.Bottom:

                            dragDeltaVertical = Math.Min(-e.VerticalChange, minDeltaVertical);

                            break;
                    }

                    double? dragDeltaHorizontal = null;
                    switch (this.HorizontalAlignment)
                    {
                        case HorizontalAlignment.Left:

                            dragDeltaHorizontal = Math.Min(e.HorizontalChange, minDeltaHorizontal);
                            break;
                        case HorizontalAlignment.Right:

                            dragDeltaHorizontal = Math.Min(-e.HorizontalChange, minDeltaHorizontal);
                            break;
                    }

                    // Height over width, taken from the model's original size when both values are
                    // positive, otherwise from the current actual size.
                    double aspectRatio = 0;
                    if (designerItem.KeepAspectRatio)
                    {
                        aspectRatio = designerItem.ActualHeight / designerItem.ActualWidth;
                        if ((designerItem.DataContext is IElementViewModelBase eleme) && eleme.OriginalHeight > 0 && eleme.OriginalWidth > 0)
                        {
                            aspectRatio = eleme.OriginalHeight / eleme.OriginalWidth;
                        }
                        CheckAspectRatio(ref dragDeltaHorizontal, ref dragDeltaVertical, aspectRatio);

                    }
                    _canvas.SelectedItems.ForEach(p =>
                    {
                        double __angle = 0;
                        if (!_angleCache.ContainsKey(p))
                        {
                            // Adds items that joined the selection after DragStarted.
                            _angleCache.Add(p, ((p.RenderTransform as System.Windows.Media.TransformGroup).Children[0] as System.Windows.Media.RotateTransform).Angle * Math.PI / 180.0);
                        }

                        __angle = _angleCache[p];

                        if (dragDeltaVertical != null)
                        {
                            switch (this.VerticalAlignment)
                            {
                                case VerticalAlignment.Top:
                                    // At 0° this reduces to Top += d with Left unchanged, the
                                    // plain top-edge resize; at other angles the shift is rotated
                                    // by the item's angle, and the transform-origin terms offset
                                    // the pivot's movement as the height changes.
                                    Canvas.SetTop(p, Canvas.GetTop(p) + dragDeltaVertical.Value * Math.Cos(-__angle) + _transformOrigin.Y * dragDeltaVertical.Value * (1 - Math.Cos(-__angle)));
                                    Canvas.SetLeft(p, Canvas.GetLeft(p) + dragDeltaVertical.Value * Math.Sin(-__angle) - _transformOrigin.Y * dragDeltaVertical.Value * Math.Sin(-__angle));
                                    break;
                                case VerticalAlignment.Bottom:
                                    // At 0° both terms vanish, so a bottom-edge resize changes
                                    // only Height; under rotation they offset the pivot shift.
                                    Canvas.SetTop(p, Canvas.GetTop(p) + _transformOrigin.Y * dragDeltaVertical.Value * (1 - Math.Cos(-__angle)));
                                    Canvas.SetLeft(p, Canvas.GetLeft(p) - dragDeltaVertical.Value * _transformOrigin.Y * Math.Sin(-__angle));
                                    break;
                            }
                            // E.g. ActualHeight 100 and a delta of 20 give Height 80; a negative
                            // delta grows the item.
                            p.Height = p.ActualHeight - dragDeltaVertical.Value;

                        }
                        if (dragDeltaHorizontal != null)
                        {
                            switch (this.HorizontalAlignment)
                            {
                                case HorizontalAlignment.Left:

                                    // At 0° this reduces to Left += d with Top unchanged,
                                    // mirroring the top-edge case for the left edge.
                                    Canvas.SetTop(p, Canvas.GetTop(p) + dragDeltaHorizontal.Value * Math.Sin(__angle) - _transformOrigin.X * dragDeltaHorizontal.Value * Math.Sin(__angle));
                                    Canvas.SetLeft(p, Canvas.GetLeft(p) + dragDeltaHorizontal.Value * Math.Cos(__angle) + _transformOrigin.X * dragDeltaHorizontal.Value * (1 - Math.Cos(__angle)));

                                    break;
                                case HorizontalAlignment.Right:

                                    Canvas.SetTop(p, Canvas.GetTop(p) - _transformOrigin.X * dragDeltaHorizontal.Value * Math.Sin(__angle));
                                    Canvas.SetLeft(p, Canvas.GetLeft(p) + dragDeltaHorizontal.Value * _transformOrigin.X * (1 - Math.Cos(__angle)));

                                    break;
                            }
                            p.Width = p.ActualWidth - dragDeltaHorizontal.Value;
                        }
                        // Only for the unrotated dragged item is height recomputed from the new
                        // width; other items keep the height from the per-axis deltas.
                        if (designerItem.KeepAspectRatio && __angle == 0 && p == designerItem)
                        {
                            p.Height = p.Width * aspectRatio;
                        }

                    });
                    _canvas?.InvalidateArrange();
                    e.Handled = true;
                }
            }
            catch { }
        }

        private void ResizeThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // Skips everything when DragStarted found no item.
            if (_designerItem == null) return;
            _designerItem.GuidesVisibility = Visibility.Collapsed;
            _canvas?.SelectedItems.ForEach(p => { p.IsShowingAdorner = true; });

            // Pairs with UpdatePositionBegin from DragStarted.
            _canvas?.UpdatePosition();

            if (_designerItem.Content is IAutoSIzable)
            {
                // The item grows in either dimension that is smaller than the size the content now
                // requires; it is never shrunk here.
                var sI = (_designerItem.Content as IAutoSIzable).EndMoving();
                var currentH = sI.Height;
                var currentW = sI.Width;
                Console.WriteLine(currentH);
                if (_designerItem.ActualHeight < currentH)
                {
                    _designerItem.Height = currentH;

                }
                if (_designerItem.ActualWidth < currentW)
                {
                    _designerItem.Width = currentW;
                }
                if (currentH == _designerItem.Height)
                {
                    isMinHeight = true;
                }
                else
                {
                    isMinHeight = false;
                }

                // Waits 5 ms on a pool thread, then on the UI dispatcher asks the content again
                // and, when isMinHeight was set, applies that newer height.
                System.Threading.Tasks.Task.Run(async () =>
                {
                    await System.Threading.Tasks.Task.Delay(5);
                    Application.Current.Dispatcher.Invoke(()=>{//确保属性变更触发布局更新后再调整
                        var h=(_designerItem.Content as IAutoSIzable).EndMoving().Height;
                        if(isMinHeight)
                            _designerItem.Height = h;
                        Console.WriteLine(h);
                    });
                });

            }
            else
            if (_designerItem.Content is Cynebex.Resource.Resources.Controls.DrawingTools.DrawingShape)
            {
                var shape = _designerItem.Content as Cynebex.Resource.Resources.Controls.DrawingTools.DrawingShape;
                var syzM = shape.GetSize();

                // Shapes without text are kept at least 1 px in each dimension, updating both
                // Height/Width and their Fixed counterparts.
                if (shape.IsTxtEmpty)
                {


                    if (syzM.Height < 1)
                    {
                        _designerItem.Height = 1;
                        _designerItem.FixedHeight = 1;
                    }

                    if (syzM.Width < 1)
                    {
                        _designerItem.Width = 1;
                        _designerItem.FixedWidth = 1;
                    }

                }
                else
                {
                    // With text, the shape is widened or heightened to the text's minimum size,
                    // e.g. width 30 against a text minimum of 45 becomes 45.
                    var txtm = shape.GetTxtMinSize();
                    if (syzM.Width < txtm.Width)
                    {
                        _designerItem.Width = txtm.Width;
                        _designerItem.FixedWidth = txtm.Width;
                    }

                    if (syzM.Height < txtm.Height)
                    {
                        _designerItem.Height = txtm.Height;
                        _designerItem.FixedHeight = txtm.Height;
                    }
                }


            }
        }
    }
}
