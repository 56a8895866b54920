/*
 * Base class for a live stroke preview: a DrawingVisual that owns one child visual, dv, and a list
 * of input points starting with the first point. Subclasses grow the stroke through AddPoint, with
 * LastOne marking the final point. Dispose follows the standard pattern and clears the pen, the
 * child visuals and the points, but it does this only when called directly.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using WriteBoard.Common;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public abstract class PreviewDrawingVisual : DrawingVisual, IDisposable
    {
        public double PenThickness;
        public DrawingVisual dv;
        protected Pen mypen;
        protected List<object> _deviceList;
        protected List<Point> _pointList;
        public List<Point> PointList { get { return _pointList; } }
        public PathGeometry pg = null;
        public bool disposedValue = false;

        public PreviewDrawingVisual(Point point)
        {
            // The stroke always starts with the point it was created at.
            _pointList = new List<Point>() { point };
            dv = new DrawingVisual();
            
            // Subclasses are expected to render into dv, which is the visual's only child.
            this.Children.Add(dv);
        }
        public abstract void AddPoint(Point p, bool LastOne = false);

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    BaseDispose();
                }
                disposedValue = true;
            }
        }
        protected void BaseDispose()
        {
            mypen = null;
            if (dv != null) dv.Children.Clear();
            // After this, dv is null, so AddPoint implementations that use it must not run.
            dv = null;
            this.Children.Clear();
            if (PointList != null) PointList.Clear();
        }
        ~PreviewDrawingVisual()
        {
            Dispose(false);
        }
        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
