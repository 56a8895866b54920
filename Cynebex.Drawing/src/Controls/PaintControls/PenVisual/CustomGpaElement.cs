/*
 * Turns a list of freehand points into a filled shape element. The points are joined into one
 * closed polyline, and a round pen widens that line into a filled outline. The outline is then
 * moved so its bounding box starts at (0,0), and that moved outline is what Draw fills. The clip
 * geometry is either built the same way, with the removed offset kept in MoveX/MoveY, or parsed
 * from a stored clip string whose size is passed in. GetProperty copies the state, the points and
 * the clip's text form into a PropertyVisualGpa.
 */
namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    using Cynebex.Drawing.Common;
    using Cynebex.Drawing.Common.Utility;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Media;

    public class CustomGpaElement : BaseElement
    {
        /// <summary>
        /// The widened stroke outline, moved so that its bounding box's top-left corner is (0,0).
        /// It is always built from the points, even when the clip comes from a stored string.
        /// </summary>
        private PathGeometry drawGeometry;

        /// <summary>
        /// lp must hold at least one point. A null or empty list leaves PointList empty, and
        /// reading PointList[0] below then throws ArgumentOutOfRangeException.
        /// </summary>
        public CustomGpaElement(double eleWidth, double eleHeight, double grawidth, Color color, List<Point> lp, string _clip)
        {
            this.PenThickness = grawidth;
            this.PenColor = color;
            this.mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = grawidth
            };
            this.mybrush = new SolidColorBrush(color);
            this.PointList = new List<Point>();
            // Copies the points into a list the element owns, so later edits to the caller's list
            // do not reach this element.
            if (lp != null)
            {
                foreach (Point point in lp)
                {
                    this.PointList.Add(new Point(point.X, point.Y));
                }
            }
            StreamGeometry streamGeo = new StreamGeometry();
            using (StreamGeometryContext streamGeoContext = streamGeo.Open())
            {
                // The figure is not filled but is closed, so the outline also gets a segment from
                // the last point back to the first.
                streamGeoContext.BeginFigure(this.PointList[0], false, true);
                for (int i = 1; i < this.PointList.Count; i++)
                {
                    // Each segment is stroked, with no smooth join; the round caps and joins come
                    // from the pen at widening time.
                    streamGeoContext.LineTo(this.PointList[i], true, false);
                }
            }


            // Widening by the round pen turns the stroke into an area grawidth thick, so it can be
            // drawn as a fill with no pen.
            PathGeometry pathGeometry = streamGeo.GetWidenedPathGeometry(this.mypen);
            // The union with an empty RectangleGeometry changes the result into a PathGeometry.
            // The transform removes the offset: with bounds Left 120 and Top 45, a point at
            // (120,45) lands on (0,0).
            this.drawGeometry = Geometry.Combine(pathGeometry, new RectangleGeometry(), GeometryCombineMode.Union,
                new TranslateTransform(0.0 - pathGeometry.Bounds.Left, 0.0 - pathGeometry.Bounds.Top));
            if(_clip=="")//存储的是相对的本身坐标
            {

                this.PathGeometryClip = Geometry.Combine(pathGeometry, new RectangleGeometry(), GeometryCombineMode.Union,
                new TranslateTransform(0.0 - pathGeometry.Bounds.Left, 0.0 - pathGeometry.Bounds.Top));
                // Keeps the offset that the translation removed. Width and Height come from the
                // moved clip, so they equal the outline's bounding size.
                this.MoveX = pathGeometry.Bounds.Left;
                this.MoveY = pathGeometry.Bounds.Top;
                this.Width = this.PathGeometryClip.Bounds.Width;
                this.Height = this.PathGeometryClip.Bounds.Height;
            }
            else
            {
                this.Width = eleWidth;
                this.Height = eleHeight;
                // A stored clip is already relative to the element, so the union runs with no
                // transform. It only changes the parsed geometry into a PathGeometry. MoveX and
                // MoveY are not set in this branch.
                this.PathGeometryClip = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(_clip), new RectangleGeometry(), GeometryCombineMode.Union, null);
            }

        }

        public override void Draw(DrawingContext dc)
        {
            // No pen is passed, because the widened outline already carries the stroke thickness.
            dc.DrawGeometry(this.mybrush, null, this.drawGeometry);
        }

        public override PropertyVisualBase GetProperty()
        {
            // en-GB formatting writes '.' as the decimal separator, so the clip text reads the
            // same whatever the machine culture is.
            PropertyVisualGpa propertyVisualGpa = new PropertyVisualGpa
            {
                ID = this.Id,
                IsLocked = this.IsLocked,
                Selected = this.IsSelected,
                Angle = this.Angle,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                Width = this.Width,
                Height = this.Height,
                penColor = MyMath.Color2string(this.PenColor),
                DrawingvisualTransformMatrix = this.DrawingVisualTranForm.Matrix,
                penThickness = this.PenThickness,
                TopMost = this.TopMost,
                ZIndex = this.Zindex,
                Clip = this.PathGeometryClip.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-GB"))
            };
            // Gives the snapshot its own copy of the points, so later edits to this element do not
            // change the saved state.
            propertyVisualGpa.PointList = new List<Point>();
            foreach (Point point in this.PointList)
            {
                propertyVisualGpa.PointList.Add(new Point(point.X, point.Y));
            }

            return propertyVisualGpa;
        }
    }
}
