/*
 * Builds a stored brush stroke from encoded image bytes and a list of points. It stamps copies of
 * the image along the path, and each stamp shrinks as consecutive points get farther apart. The
 * constructor moves the points into a local frame padded around their bounds, decodes the image,
 * then calls GetPath. GetPath fills both the hit area in PathGeometryClip and the stamps in
 * drawingGroup. Draw replays that group, HitTest tests against PathGeometryClip in the same local
 * frame, and GetProperty copies the state out into a PropertyVisualBrush.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using Cynebex.Drawing.Controls.PaintControls;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual {
    public class BrushElement : BaseElement {
        /// <summary>
        /// This element's own copy of the encoded image bytes; GetProperty copies it again and
        /// Dispose drops it.
        /// </summary>
        private byte[] brushData;
        private StreamGeometry streamGeometry;
        private readonly BitmapImage bitmapImage;
        /// <summary>
        /// Holds one ImageDrawing per stamp, filled once by GetPath and replayed by Draw.
        /// </summary>
        private readonly DrawingGroup drawingGroup = new DrawingGroup();
        public double ScaleValue = 1.0;

        /// <summary>
        /// l must hold at least one point, since Min over an empty list throws. _clip chooses
        /// between deriving the hit area from the points (empty string) and parsing a stored
        /// geometry string.
        /// </summary>
        public BrushElement( double _width, byte[] bytes, List<Point> l, string _clip ) {
            PenThickness = _width;
            if ( bytes == null || bytes.Length == 0 ) {
                throw new Exception( "No Image Data" );
            }
            // Copied element by element, so later changes to the caller's array do not reach this
            // element.
            brushData = new byte[bytes.Length];
            for ( int i = 0 ; i < bytes.Length ; i++ ) {
                brushData[i] = bytes[i];
            }
            PointList = new List<Point>();
            var listx = new List<double>();
            var listy = new List<double>();
            foreach ( var po in l ) {
                listx.Add( po.X );
                listy.Add( po.Y );
            }
            // Bounds are padded by 0.75 × PenThickness on each side because stamps are at most 1.5
            // × PenThickness wide. For points (10,20) and (30,50) with thickness 4 the padding is
            // 3, giving MoveX 7, MoveY 17, Width 26, Height 36.
            double minx = listx.Min() - PenThickness * 0.75;
            double maxx = listx.Max() + PenThickness * 0.75;
            double miny = listy.Min() - PenThickness * 0.75;
            double maxy = listy.Max() + PenThickness * 0.75;

            MoveX = minx;
            MoveY = miny;
            Width = maxx - minx;
            Height = maxy - miny;

            // Points are stored relative to (MoveX, MoveY); with the numbers above, (10,20)
            // becomes (3,3) and (30,50) becomes (23,33).
            foreach ( Point p in l ) {
                PointList.Add( new Point( p.X - minx, p.Y - miny ) );
            }
            bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.StreamSource = new MemoryStream( brushData );
            bitmapImage.EndInit();
            // Frozen so every stamp can share the one decoded image and it can be read off the
            // creating thread.
            bitmapImage.Freeze();
            // Twice PenThickness, so the widened path used as hit area reaches PenThickness on
            // each side of the line, beyond the widest stamp.
            mypen = new System.Windows.Media.Pen {
                EndLineCap = System.Windows.Media.PenLineCap.Round,
                StartLineCap = System.Windows.Media.PenLineCap.Round,
                Thickness = _width * 2 
            };
            mypen.Freeze();
            streamGeometry = new StreamGeometry();
            GetPath( _clip );
        }

        /// <summary>
        /// Needs PointList, PenThickness, bitmapImage and mypen already set, as the constructor
        /// does before calling it. Every point after the first stamps the segment from the previous
        /// point to itself.
        /// </summary>
        private void GetPath( string clip ) {
            if ( clip == "" ) {
                using ( StreamGeometryContext sgc = streamGeometry.Open() ) {
                    sgc.BeginFigure( PointList[0], false, false );
                    foreach ( var p in PointList ) {
                        sgc.LineTo( p, true, true );
                    }
                }
                // Widening the thin polyline with mypen gives the filled area that HitTest
                // intersects with.
                PathGeometryClip = streamGeometry.GetWidenedPathGeometry( mypen );
            } else {
                // A stored clip string is parsed instead; uniting it with an empty
                // RectangleGeometry turns the parsed StreamGeometry into the geometry
                // Geometry.Combine returns.
                PathGeometryClip = Geometry.Combine( (StreamGeometry)StaticClass.geometryConverter.ConvertFromString( clip ), new RectangleGeometry(), GeometryCombineMode.Union, null ) ;
            }
            // Stamp widths stay between 0.5 and 1.5 × PenThickness; for thickness 10 that is 5 to
            // 15.
            double _maxbrushwidth = PenThickness * 1.5;
            double _minbrushwidth = PenThickness * 0.5;

            // Width reached at the end of the previous segment, where the next segment's ramp
            // starts.
            double lastbrushWidth = 0;
            Point p1 = new Point();
            Point p2 = new Point();
            // i counts from 1, so the current point p is PointList[i - 1] and PointList[i - 2] is
            // the one before it.
            int i = 1;
            foreach ( var p in PointList ) {
                if ( i == 1 ) {
                    // The first point gets one stamp exactly PenThickness wide, centred on it.
                    drawingGroup.Children.Add( new ImageDrawing(
                       bitmapImage,
                       new Rect( p.X - PenThickness / 2, p.Y - PenThickness / 2, PenThickness, PenThickness )
                        ) );
                } else if ( i == 2 ) {
                    p1 = PointList.First();
                    p2 = p;
                    double _distance = MyMath.GetDistance( p1, p2 );
                    double _width;
                    // Width drops one unit per unit of distance down to the minimum, then is
                    // averaged with the maximum, so this first segment is never below
                    // PenThickness. Thickness 10 and distance 4 give 15 − 4 = 11, then (11 + 15) /
                    // 2 = 13.
                    if ( _maxbrushwidth - _distance < _minbrushwidth ) {
                        _width = _minbrushwidth;
                    } else {
                        _width = _maxbrushwidth - _distance;
                    }
                    _width = ( _width + _maxbrushwidth ) / 2;

                    double _signx = ( p2.X - p1.X ) / _distance;
                    double _signy = ( p2.Y - p1.Y ) / _distance;

                    // One stamp per unit of length along the unit direction (_signx, _signy), from
                    // p1 up to but not including p2.
                    for ( double _s = 0 ; _s < _distance ; _s++ ) {
                        try {
                            drawingGroup.Children.Add( new ImageDrawing(
                           bitmapImage,
                           new Rect( p1.X + _signx * _s - _width / 2, p1.Y + _signy * _s - _width / 2, _width, _width )
                            ) );
                        } catch ( Exception ) {
                            //ignore
                        }
                        
                    }
                    // Truncated to a whole number before the next segment starts from it.
                    lastbrushWidth = ( int )_width;

                } else

                  {
                    Point _p1;
                    if ( i == 3) // if only three points , the first point will be selected to calculate the distance
                    {
                        // For i == 3, PointList[0] serves as both _p1 and _p2, so _distance1 is 0
                        // and _width1 is the maximum.
                        _p1 = PointList[i - 3];
                    } else {
                        _p1 = PointList[i - 4];
                    }
                    // _p2, _p3 and _p4 are the three most recent points ending at p. Each of the
                    // three segment lengths maps to a width with slope 0.85, clamped at the
                    // minimum.
                    Point _p2 = PointList[i - 3];
                    Point _p3 = PointList[ i - 2 ];
                    Point _p4 = p;
                    double _distance1 = MyMath.GetDistance( _p1, _p2 );
                    double _distance2 = MyMath.GetDistance( _p2, _p3 );
                    double _distance3 = MyMath.GetDistance( _p3, _p4 );
                    double _rate = 0.85;
                    double _width1;
                    if ( _maxbrushwidth - _distance1 * _rate < _minbrushwidth ) {
                        _width1 = _minbrushwidth;
                    } else {
                        _width1 = _maxbrushwidth - _distance1 * _rate;
                    }
                    double _width2;
                    if ( _maxbrushwidth - _distance2 * _rate < _minbrushwidth ) {
                        _width2 = _minbrushwidth;
                    } else {
                        _width2 = _maxbrushwidth - _distance2 * _rate;
                    }
                    double _width3 = 0;
                    if ( _maxbrushwidth - _distance3 * _rate < _minbrushwidth ) {
                        _width3 = _minbrushwidth;
                    } else {
                        _width3 = _maxbrushwidth - _distance3 * _rate;
                    }

                    p1 = _p3;
                    p2 = _p4;
                    double _distance = _distance3;
                    // The weights add up to 0.90, so the target is at most 0.9 × the maximum. With
                    // thickness 10 and distances 0, 4 and 6, widths 15, 11.6 and 9.9 give 4.2 +
                    // 3.712 + 2.97 = 10.882.
                    double _width = _width1 * 0.28 + _width2 * 0.32 + _width3 * 0.30;

                    // On the first such segment the start width is set halfway between the second
                    // point's width and the new target.
                    if ( i == 3 ) {
                        lastbrushWidth = ( _width + lastbrushWidth ) / 2;
                    }

                    // a is the width change per unit step, so widths ramp linearly from
                    // lastbrushWidth toward _width. The last stamp lands one step short of the
                    // target, and that reached width is what the next segment starts from.
                    double a = ( _width - lastbrushWidth ) / _distance;
                    double _signx = ( p2.X - p1.X ) / _distance;
                    double _signy = ( p2.Y - p1.Y ) / _distance;
                    for ( double _s = 0 ; _s < _distance ; _s++ ) {
                        _width = lastbrushWidth + _s * a;

                        drawingGroup.Children.Add( new ImageDrawing(
                           bitmapImage,
                           new Rect( p1.X + _signx * _s - _width / 2, p1.Y + _signy * _s - _width / 2, _width, _width )
                            ) );

                    }
                    lastbrushWidth = ( int )_width;
                }
                i++;
            }

        }

        /// <summary>
        /// Replays the stamps built once in GetPath; nothing is recomputed per draw.
        /// </summary>
        public override void Draw( System.Windows.Media.DrawingContext drawingContext ) {
            drawingContext.DrawDrawing( drawingGroup );
        }

        public override PropertyVisualBase GetProperty() {
            // The clip is written with the en-GB culture, so numbers use '.' as the decimal point
            // whatever the current culture is.
            PropertyVisualBrush p = new PropertyVisualBrush {
                ID = this.Id,
                IsLocked = this.IsLocked,
                Selected = this.IsSelected,
                Angle = this.Angle,
                DrawingvisualTransformMatrix = this.DrawingVisualTranForm.Matrix,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                Width = this.Width,
                Height = this.Height,
                Clip = this.PathGeometryClip.ToString( CultureInfo.CreateSpecificCulture( "en-GB" ) ),
                penThickness = this.PenThickness,
                TopMost = this.TopMost,
                ZIndex = this.Zindex
            };
            // Fresh copies of the points and image bytes, so the returned snapshot shares neither
            // list nor array with this element.
            p.PointList = new List<Point>();
            foreach ( Point y in this.PointList ) {
                p.PointList.Add( new Point( y.X, y.Y ) );
            }
            p.brushData = new byte[brushData.Length];
            for ( int i = 0 ; i < brushData.Length ; i++ ) {
                p.brushData[i] = brushData[i];
            }
            return p;

        }

        /// <summary>
        /// Locked elements never hit.
        /// </summary>
        public override bool HitTest( Geometry geometry ) {
            if ( IsLocked ) return false;
            // The query is clipped to the element's bounds and shifted by (−MoveX, −MoveY) into
            // the local frame of PathGeometryClip.
            Geometry g1 = Geometry.Combine( geometry,
                new RectangleGeometry( new Rect( this.MoveX, this.MoveY, this.Width, this.Height ) ), GeometryCombineMode.Intersect
                ,
                new TranslateTransform( -MoveX, -MoveY )
                );
            GeometryHitTestParameters hitTestParam = new GeometryHitTestParameters( g1 );
            // Any overlap with non-empty bounds counts as a hit.
            if ( Geometry.Combine( PathGeometryClip, g1, GeometryCombineMode.Intersect, null ).Bounds.IsEmpty ) {
                return false;
            }

            return true;
        }

        #region Dispose
        protected override void BaseDispose() {

        }

        /// <summary>
        /// On explicit disposal, clears the stream geometry and drops it and the image bytes. With
        /// disposing false only the flag is set, and once disposedValue is true later calls do
        /// nothing.
        /// </summary>
        protected override void Dispose( bool disposing ) {
            if ( !disposedValue ) {
                if ( disposing ) {
                    BaseDispose();
                    if ( streamGeometry != null ) {
                        streamGeometry.Clear();
                    }

                    streamGeometry = null;
                    this.brushData = null;
                }
                disposedValue = true;
            }
        }

        #endregion
    }
}
