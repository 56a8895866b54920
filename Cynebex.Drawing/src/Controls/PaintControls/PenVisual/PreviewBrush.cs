/*
 * Draws a live brush stroke while points arrive, stamping WinBoardPara.BrushImage along each new
 * segment with the same width formulas BrushElement.GetPath uses for a stored stroke. The
 * constructor stamps the start point into the base visual dv. Each AddPoint call renders only the
 * segment from the last stored point to the new one into a fresh DrawingVisual, then appends the
 * point and that visual, so the stroke grows by one child per point. lastWidth carries the
 * truncated end width from one call to the next.
 */
using Cynebex.Drawing.Common.Utility;
using System;
using System.Linq;
using System.Windows.Media;
using System.Windows;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    public class PreviewBrush : PreviewDrawingVisual
    {
        /// <summary>
        /// Truncated width reached at the end of the last drawn segment; the next segment's ramp
        /// starts from it.
        /// </summary>
        private double lastWidth;

        public PreviewBrush(Point p)
            : base(p)
        {
            // Stamp sizes derive from this pen's thickness, WinBoardPara.PenBrushThickness,
            // ranging from 0.5 to 1.5 times it.
            mypen = new System.Windows.Media.Pen(new SolidColorBrush(WinBoardPara.PenLineColor), WinBoardPara.PenBrushThickness);
            using (DrawingContext dc = this.dv.RenderOpen())
            {
                // The start point gets one stamp exactly the pen thickness wide, centred on it.
                dc.DrawImage(WinBoardPara.BrushImage, new Rect(p.X - mypen.Thickness / 2, p.Y - mypen.Thickness / 2, mypen.Thickness, mypen.Thickness));
            }
            lastWidth = 0;
        }

        /// <summary>
        /// Reads PointList before appending p, so the last stored point is where the new segment
        /// starts.
        /// </summary>
        public override void AddPoint(Point p, bool LastOne = false)
        {
            var v = new DrawingVisual();
            using (DrawingContext dc = v.RenderOpen())
            {
                double _maxbrushwidth = mypen.Thickness * 1.5;
                double _minbrushwidth = mypen.Thickness * 0.5;
                double _distance;
                Point p1 = new Point();
                Point p2 = new Point(); ;
                var _p = p;
                double _width = 0;
                // With only the start point stored, the width is max minus distance, clamped at
                // min, then averaged with max. Thickness 10 and distance 4 give (11 + 15) / 2 =
                // 13.
                if (this.PointList.Count == 1)
                {
                    p1 = this.PointList.Last();
                    p2 = _p;
                    _distance = MyMath.GetDistance(p1, p2);

                    if (_maxbrushwidth - _distance < _minbrushwidth)
                    {
                        _width = _minbrushwidth;
                    }
                    else
                    {
                        _width = _maxbrushwidth - _distance;
                    }
                    _width = (_width + _maxbrushwidth) / 2;

                    // _signx and _signy form the unit direction; one stamp is drawn per unit of
                    // length, stopping short of p.
                    double _signx = (p2.X - p1.X) / _distance;
                    double _signy = (p2.Y - p1.Y) / _distance;

                    for (double _s = 0; _s < _distance; _s++)
                    {
                        try
                        {
                            dc.DrawImage(WinBoardPara.BrushImage, new Rect(p1.X + _signx * _s - _width / 2, p1.Y + _signy * _s - _width / 2, _width, _width));
                        }
                        catch (Exception)
                        {
                            //ignore
                        }
                        
                    }
                    lastWidth = (int)_width;

                }
                else
                {
                    Point _p1;
                    // With two points stored, the oldest serves as both _p1 and _p2, so _distance1
                    // is 0 and _width1 is the maximum.
                    if (this.PointList.Count == 2)
                    {
                        _p1 = this.PointList[this.PointList.Count - 2];// if only three points , the first point will be selected to calculate the distance
                    }
                    else
                    {
                        _p1 = this.PointList[this.PointList.Count - 3];
                    }
                    Point _p2 = this.PointList[this.PointList.Count - 2];
                    Point _p3 = this.PointList[this.PointList.Count - 1];
                    Point _p4 = _p;

                    double _distance1 = MyMath.GetDistance(_p1, _p2);
                    double _distance2 = MyMath.GetDistance(_p2, _p3);
                    double _distance3 = MyMath.GetDistance(_p3, _p4);
                    double _rate = 0.85;
                    double _width1;
                    if (_maxbrushwidth - _distance1 * _rate < _minbrushwidth)
                    {
                        _width1 = _minbrushwidth;
                    }
                    else
                    {
                        _width1 = _maxbrushwidth - _distance1 * _rate;
                    }
                    double _width2;
                    if (_maxbrushwidth - _distance2 * _rate < _minbrushwidth)
                    {
                        _width2 = _minbrushwidth;
                    }
                    else
                    {
                        _width2 = _maxbrushwidth - _distance2 * _rate;
                    }
                    double _width3 = 0;
                    if (_maxbrushwidth - _distance3 * _rate < _minbrushwidth)
                    {
                        _width3 = _minbrushwidth;
                    }
                    else
                    {
                        _width3 = _maxbrushwidth - _distance3 * _rate;
                    }
                    p1 = _p3;
                    p2 = _p4;
                    _distance = _distance3;
                    // The weights add up to 0.90, capping the target at 0.9 × max; distances 0, 4
                    // and 6 with thickness 10 give 10.882.
                    _width = _width1 * 0.28 + _width2 * 0.32 + _width3 * 0.30;
                    // A local copy, so halving the start width for the second segment affects only
                    // this call's ramp.
                    double _lastWidth = lastWidth;
                    if (this.PointList.Count == 2)
                    {
                        _lastWidth = (_width + _lastWidth) / 2;
                    }

                    // Widths ramp linearly by a per unit step from _lastWidth toward the target,
                    // with the last stamp one step short of it.
                    double a = (_width - _lastWidth) / _distance;
                    double _signx = (p2.X - p1.X) / _distance;
                    double _signy = (p2.Y - p1.Y) / _distance;
                    for (double _s = 0; _s < _distance; _s++)
                    {
                        _width = _lastWidth + _s * a;
                        dc.DrawImage(WinBoardPara.BrushImage, new Rect(p1.X + _signx * _s - _width / 2, p1.Y + _signy * _s - _width / 2, _width, _width));
                    }
                    lastWidth = (int)_width;
                }
            }


            // Appending after drawing makes p the start of the next call's segment.
            PointList.Add(p);
            this.Children.Add(v);
        }
    }

}
