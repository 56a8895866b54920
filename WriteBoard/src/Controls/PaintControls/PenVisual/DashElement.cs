/*
 * Builds a fixed dashed line from a list of points taken in pairs, where each pair becomes one
 * straight stroke. The constructor widens the strokes into an outline and shifts it so its
 * bounding box starts at the origin. It records that shift in MoveX and MoveY and stores either
 * the outline or a parsed clip string as PathGeometryClip. Draw only fills the stored outline, and
 * GetProperty copies the state into a PropertyVisualDash.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using WriteBoard.Common;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class DashElement : BaseElement
    {
        /// <summary>
        /// Stroke outline in local coordinates; Draw fills it with no pen.
        /// </summary>
        private PathGeometry drawGeometry;

        public DashElement(double _width, Color color, List<Point> l, string _clip)
        {
            PenThickness = _width;
            PenColor = color;
            PointList = new List<Point>();
            foreach (var p in l)
                PointList.Add(new Point(p.X, p.Y));

            mybrush = new SolidColorBrush(color);
            var streamGeometry = new StreamGeometry();
            mypen = new Pen
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = _width,
                Brush = new SolidColorBrush(color)
            };


            var pathFigureCollection = new PathFigureCollection();
            // Points are used in pairs (0,1), (2,3) and so on; with five points the last one has
            // no partner and is skipped.
            for (var i = 0; i < l.Count - 1; i += 2)
            {
                var pathFigure = new PathFigure
                {
                    StartPoint = l[i],
                    Segments = new PathSegmentCollection
                    {
                        new LineSegment(l[i + 1], true)
                    }
                };

                pathFigureCollection.Add(pathFigure);
            }

            var pg = new PathGeometry
            {
                Figures = pathFigureCollection
            };

            // Bounds cover only the centre lines, so half the thickness is added on each side:
            // points (10,20) and (50,20) with thickness 4 give MoveX 8, MoveY 18, Width 44 and
            // Height 4.
            var tmp = pg.Bounds;
            MoveX = tmp.Left - PenThickness / 2;
            MoveY = tmp.Top - PenThickness / 2;
            Height = tmp.Height + PenThickness;
            Width = tmp.Width + PenThickness;

            // Moving by the negative offset puts the stroke's outer edge at local (0,0); in the
            // example the line runs from (2,2) to (42,2).
            pg.Transform = new TranslateTransform(0 - MoveX, 0 - MoveY);

            // A union with an empty geometry turns the widened stroke into a single PathGeometry.
            drawGeometry = Geometry.Combine(
                pg.GetWidenedPathGeometry(mypen), new PathGeometry(),
                GeometryCombineMode.Union, null);

            // An empty clip string makes the clip the stroke outline itself; otherwise the string
            // is parsed as a stream geometry and unioned with an empty rectangle to give a
            // PathGeometry.
            if (_clip == "")
            {
                PathGeometryClip = Geometry.Combine(
                    pg.GetWidenedPathGeometry(mypen), new PathGeometry(),
                    GeometryCombineMode.Union, null);
            }
            else
                PathGeometryClip = Geometry.Combine(
                    (StreamGeometry) StaticClass.geometryConverter.ConvertFromString(_clip), new RectangleGeometry(),
                    GeometryCombineMode.Union, null);
            // The pen is needed only for widening, so it is dropped here and Draw relies on
            // mybrush alone.
            mypen = null;
        }


        public override void Draw(DrawingContext dc)
        {
            dc.DrawGeometry(mybrush, null, drawGeometry);
        }

        public override PropertyVisualBase GetProperty()
        {
            // The clip is written with a fixed en-GB culture so its number format does not depend
            // on the machine's culture.
            var p = new PropertyVisualDash
            {
                ID = Id, IsLocked = IsLocked,
                Selected = IsSelected, Angle = Angle, MoveY = MoveY, MoveX = MoveX, Width = Width,
                Height = Height,
                Clip = PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                penColor = MyMath.Color2string(PenColor), penThickness = PenThickness,
                TopMost = TopMost, ZIndex = Zindex, DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix
            };


            // The points go into a new list so the snapshot does not share PointList with this
            // element.
            p.PointList = new List<Point>();
            foreach (var po in PointList)
            {
                p.PointList.Add(new Point(po.X, po.Y));
            }
            return p;
        }
    }
}
