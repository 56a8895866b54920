/*
 * Rotates every selected designer item by the angle the mouse sweeps around the dragged item's
 * pivot. DragStarted records the pivot in canvas coordinates, the start vector from pivot to
 * mouse, the item's angle, and each selected item's angle in degrees, hiding adorners and calling
 * UpdatePositionBegin. DragDelta measures the signed angle from the start vector to the current
 * mouse vector, rounds it to whole degrees and adds it to every cached angle. DragCompleted shows
 * adorners again and calls UpdatePosition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

namespace Cynebex.Resource.Resources.Controls
{
    public class RotateThumb : Thumb
    {
        private double _initialAngle;
        private RotateTransform _rotateTransform;
        private Vector _startVector;
        private Point _centerPoint;
        private DesignedItembase _designerItem;
        private DesignerCanvas _canvas;

        /// <summary>
        /// Starting angle of each selected item in degrees, cleared at every DragStarted.
        /// </summary>
        Dictionary<DesignedItembase, double> _angleCache = new Dictionary<DesignedItembase, double>();

        public RotateThumb()
        {
            DragDelta += new DragDeltaEventHandler(RotateThumb_DragDelta);
            DragStarted += new DragStartedEventHandler(RotateThumb_DragStarted);
            DragCompleted += RotateThumb_DragCompleted;
        }

        private void RotateThumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            // ToList iterates a snapshot of the selection.
            _canvas?.SelectedItems.ToList().ForEach(p => { p.IsShowingAdorner = true; });
            _canvas?.UpdatePosition();
        }

        private void RotateThumb_DragStarted(object sender, DragStartedEventArgs e)
        {
            _angleCache.Clear();
            _designerItem = DataContext as DesignedItembase;

            if (_designerItem != null)
            {
                _canvas = VisualTreeHelper.GetParent(_designerItem) as DesignerCanvas;

                if (_canvas != null)
                {
                    // Pivot is the RenderTransformOrigin fraction of the item's size translated to
                    // the canvas, e.g. a 200×100 item with origin (0.5,0.5) pivots on local point
                    // (100,50).
                    _centerPoint = _designerItem.TranslatePoint(new Point(_designerItem.ActualWidth * _designerItem.RenderTransformOrigin.X, _designerItem.ActualHeight * _designerItem.RenderTransformOrigin.Y), _canvas);
                    Point startPoint = Mouse.GetPosition(_canvas);
                    _startVector = Point.Subtract(startPoint, _centerPoint);
                    _rotateTransform = ((_designerItem.RenderTransform as TransformGroup).Children[0] as RotateTransform);
                    _initialAngle = _rotateTransform.Angle;

                    _canvas.SelectedItems.ForEach(p =>
                    {
                        _angleCache.Add(p, ((p.RenderTransform as TransformGroup).Children[0] as RotateTransform).Angle);
                        p.IsShowingAdorner = false;
                    });
                }
            }
            _canvas?.UpdatePositionBegin();
        }

        private void RotateThumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            if (_designerItem != null && _canvas != null)
            {
                var curVector = Point.Subtract(Mouse.GetPosition(_canvas), _centerPoint);
                // Signed angle in degrees between the start and current vectors, so dragging back
                // past the start gives negative offsets.
                var angle = Vector.AngleBetween(_startVector, curVector);
                var newAngle = _initialAngle + Math.Round(angle, 0);
                var offset = newAngle - _initialAngle;

                _canvas.SelectedItems.ForEach(p =>
                {
                    if (!_angleCache.ContainsKey(p))
                    {
                        _angleCache.Add(p, ((p.RenderTransform as TransformGroup).Children[0] as RotateTransform).Angle);
                    }
                    // Every item turns by the same offset from its own start angle, truncated to
                    // int, e.g. a start angle of 30.7 with offset 45 gives 75.
                    p.Rotation = (int)(_angleCache[p] + offset);
                });
                _designerItem.InvalidateMeasure();
            }
        }
    }
}
