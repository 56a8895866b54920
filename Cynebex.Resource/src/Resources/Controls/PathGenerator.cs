/*
 * Builds WPF outline geometries for drawing tools and wraps each one in a DrawingShape.
 * GenerateShape handles flat tools. Polygons are traced into a fresh StreamGeometry on each call
 * and converted to a PathGeometry. The circle, the two square forms and the star are built once
 * into static fields, and that single instance is reused. GenerateShape3d goes through
 * MakeGeometry, which picks a Make* builder that lays out a solid's edges inside a width by height
 * box. Each builder widens visible edges with the solid pen and hidden edges with the dashed pen,
 * then unions the bands into one Geometry. The two static pens are shared by every 3D builder, and
 * each cached flat geometry is shared by every shape made from it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using Cynebex.Resource.Resources.Controls.DrawingTools;

namespace Cynebex.Resource.Resources.Controls
{
    /// <summary>
    /// 几何图形创建器
    /// </summary>
    public class PathGenerator
    {
        /// <summary>
        /// 生成平面图形
        /// </summary>
        public static DrawingShape GenerateShape(ToolType shape)
        {
            // Each filled tool and its outlined twin share one outline. Any ToolType without a
            // case here returns null, so callers must check for it.
            switch (shape)
            {
                case ToolType.Bubble:
                case ToolType.OutlinedBubble:
                    // GenerateCircle does not receive the requested tool, so this shape is tagged
                    // ToolType.Unknown rather than Bubble or OutlinedBubble. The same holds for
                    // the square, cube and star cases below.
                    return GenerateCircle(); // 椭圆

                // UpTriangle and RightTriangle get identical points, so the two tools produce the
                // same outline. Only the ToolType handed to GeneratePolygon differs between them.
                case ToolType.UpTriangle:
                case ToolType.RightTriangle:
                    return GeneratePolygon(new List<Point>
                    {
                        new Point
                        {
                            // The apex is at (1,0) and the base runs from (0,1) to (2,1), giving
                            // an isosceles triangle in a 2 by 1 box. It points up because WPF's y
                            // axis grows downward.
                            X = 1,
                            Y = 0
                        },
                        new Point
                        {
                            X = 0,
                            Y = 1
                        },
                        new Point
                        {
                            X = 2,
                            Y = 1
                        }
                    }, shape); // 三角形

                // RTriangle and DownTriangle also share one point list, so they differ only in the
                // ToolType stored on the DrawingShape.
                case ToolType.RTriangle:
                case ToolType.DownTriangle:
                    return
                        GeneratePolygon(new List<Point>
                        {
                            new Point
                            {
                                // (0,0), (0,1), (1,1) put the right angle at the bottom-left
                                // corner (0,1) of a 1 by 1 box. The hypotenuse runs from the
                                // top-left to the bottom-right.
                                X = 0,
                                Y = 0
                            },
                            new Point
                            {
                                X = 0,
                                Y = 1
                            },
                            new Point
                            {
                                X = 1,
                                Y = 1
                            }
                        }, shape); // 三角形

                case ToolType.Square:
                case ToolType.OutlinedSquare:
                    // Square and OutlinedSquare use the cached sharp-cornered 1 by 1 square, not
                    // the rounded 10 by 10 rectangle used for Cube.
                    return GenerateCube();

                case ToolType.Cube:
                case ToolType.OutlinedCube:
                    // Cube and OutlinedCube use GenerateCube2, the rounded 10 by 10 rectangle.
                    // Like the other cached builders, the result is tagged ToolType.Unknown.
                    return GenerateCube2();

                case ToolType.Rhombus:
                case ToolType.OutlinedRhombus:
                    return
                        GeneratePolygon(new List<Point>
                        {
                            new Point
                            {
                                // The top edge runs from 0.75 to 3.25 and the bottom spans the
                                // full width of 4. The outline is symmetric about x = 2, with each
                                // side slanting outward by 0.75 over a height of 4.
                                X = 0.75,
                                Y = 0
                            },
                            new Point
                            {
                                X = 3.25,
                                Y = 0
                            },
                            new Point
                            {
                                X = 4,
                                Y = 4
                            },
                            new Point
                            {
                                X = 0,
                                Y = 4
                            }
                        }, shape);

                case ToolType.Trapezoid:
                case ToolType.OutlinedTrapezoid:
                    return GeneratePolygon(new List<Point>
                    {
                        new Point
                        {
                            // The left edge is vertical from (0,0) to (0,4). The top edge stops at
                            // x = 3, and the right side slants out to (4,4), so only the right
                            // side is slanted.
                            X = 0,
                            Y = 0
                        },
                        new Point
                        {
                            X = 3,
                            Y = 0
                        },
                        new Point
                        {
                            X = 4,
                            Y = 4
                        },
                        new Point
                        {
                            X = 0,
                            Y = 4
                        }
                    }, shape);

                case ToolType.InvertedTrapezoid:
                case ToolType.OutlinedInvertedTrapezoid:
                    return GeneratePolygon(new List<Point>
                    {
                        new Point
                        {
                            // The top edge from 1 to 4 and the bottom edge from 0 to 3 are both 3
                            // long and offset by 1. That makes the two sides parallel, each moving
                            // 1 to the left over the height of 4.
                            X = 1,
                            Y = 0
                        },
                        new Point
                        {
                            X = 4,
                            Y = 0
                        },
                        new Point
                        {
                            X = 3,
                            Y = 4
                        },
                        new Point
                        {
                            X = 0,
                            Y = 4
                        }
                    }, shape);

                case ToolType.Star:
                case ToolType.OutlinedStar:
                    // The star lives in a 0..1 box while the neighbouring polygons use 4 by 4, so
                    // geometry sizes are not uniform across tool types. Only the proportions
                    // match.
                    return GenerateStar();

                case ToolType.Diamond:
                case ToolType.OutlinedDiamond:
                    return GeneratePolygon(new List<Point>
                    {
                        new Point
                        {
                            // The four points are the midpoints of the edges of a 4 by 4 box. They
                            // form a square turned 45 degrees with both diagonals 4 long.
                            X = 2,
                            Y = 0
                        },
                        new Point
                        {
                            X = 4,
                            Y = 2
                        },
                        new Point
                        {
                            X = 2,
                            Y = 4
                        },
                        new Point
                        {
                            X = 0,
                            Y = 2
                        }
                    }, shape);

                case ToolType.Pentagon:
                case ToolType.OutlinedPentagon:
                    return GeneratePolygon(new List<Point>
                    {
                        new Point
                        {
                            // Five points are symmetric about x = 2: the apex is at the top
                            // middle, the shoulders sit at y = 1 on the box edges, and the bottom
                            // edge runs from 0.5 to 3.5, which is 3 long.
                            X = 2,
                            Y = 0
                        },
                        new Point
                        {
                            X = 4,
                            Y = 1
                        },
                        new Point
                        {
                            X = 3.5,
                            Y = 4
                        },
                        new Point
                        {
                            X = 0.5,
                            Y = 4
                        },
                        new Point
                        {
                            X = 0,
                            Y = 1
                        }
                    }, shape);

                case ToolType.Hexagon:
                case ToolType.OutlinedHexagon:
                    return GeneratePolygon(new List<Point>
                    {
                        new Point
                        {
                            // A pointed-top hexagon with vertices at the top and bottom middle and
                            // vertical sides at x = 0 and x = 4 from y = 1 to 3. The slanted edges
                            // are about 2.24 long (from (2,0) to (4,1)) and the vertical ones are
                            // 2, so the sides are not all equal.
                            X = 2,
                            Y = 0
                        },
                        new Point
                        {
                            X = 4,
                            Y = 1
                        },
                        new Point
                        {
                            X = 4,
                            Y = 3
                        },
                        new Point
                        {
                            X = 2,
                            Y = 4
                        },
                        new Point
                        {
                            X = 0,
                            Y = 3
                        },
                        new Point
                        {
                            X = 0,
                            Y = 1
                        }
                    }, shape);
                // The 3D tool types such as Ball or Cubic also land here and give null, because
                // they are built only through GenerateShape3d and MakeGeometry.
                default:
                    return null;
            }
        }

        /// <summary>
        /// 创建多边形
        /// </summary>
        private static DrawingShape GeneratePolygon(List<Point> points, ToolType shape)
        {
            // A new StreamGeometry and a new combined PathGeometry are made on every call. Unlike
            // the cached shapes, each polygon DrawingShape therefore owns its own geometry.
            var geometryGroup = new StreamGeometry();
            // The using block must end before Geometry.Combine runs. A StreamGeometry's content is
            // committed only when its context is closed, so combining inside the block would not
            // see the figure.
            using (var context = geometryGroup.Open())
            {
                // isFilled and isClosed are both true, so the edge from the last point back to
                // points[0] is drawn without repeating the first point. An empty list throws here.
                context.BeginFigure(points[0], true, true);
                // Each point is joined to the one before it with a stroked, non-smooth corner, in
                // list order. Reordering the points changes the outline, not just where it starts.
                for (var i = 1; i < points.Count; i++)
                    context.LineTo(points[i], true, false);
            }
            // Combining with an empty PathGeometry in Union mode turns the StreamGeometry into a
            // PathGeometry with the same area. The caller gets a PathGeometry rather than the
            // stream.
            return new DrawingShape(Geometry.Combine(geometryGroup, new PathGeometry(), GeometryCombineMode.Union, null), shape);
        }

        /// <summary>
        /// 五边形
        /// </summary>
        private static PathGeometry pentagon = null;

        private static DrawingShape GeneratePentagon()
        {
            return new DrawingShape(pentagon, ToolType.Unknown);
        }


        /// <summary>
        /// 正方体轮廓图形
        /// </summary>
        private static RectangleGeometry cube2 = null;

        private static DrawingShape GenerateCube2()
        {
            // Built on first use and then the same instance is handed to every DrawingShape. A
            // change to it shows up in every square-cornered cube already placed. As an unfrozen
            // WPF object, it is tied to the thread that first built it.
            if (cube2 == null)
            {
                // The rectangle is created empty and then configured, all inside the null check,
                // so later calls reuse these exact settings.
                cube2 = new RectangleGeometry();
                // Corner radii of 2 on a 10 by 10 rectangle round each corner by a fifth of a
                // side.
                cube2.RadiusX = 2;
                cube2.RadiusY = 2;
                // With radii of 2 in a 10 by 10 rect, the straight part of each side is 10 − 2 × 2
                // = 6 units long.
                cube2.Rect = new Rect(0, 0, 10, 10);
            }
            // The tag is ToolType.Unknown whatever tool was requested, so this DrawingShape does
            // not record whether Cube or OutlinedCube asked for it.
            return new DrawingShape(cube2, ToolType.Unknown);
        }

        /// <summary>
        /// 圆形
        /// </summary>
        private static EllipseGeometry circle = null;

        private static DrawingShape GenerateCircle()
        {
            // Cached like cube2. Every bubble shares this one ellipse.
            if (circle == null)
            {
                circle = new EllipseGeometry();
                // Center (1,1) with radius 1 fills the box from 0,0 to 2,2.
                circle.Center = new Point(1, 1);
                circle.RadiusX = 1;
                circle.RadiusY = 1;
            }
            return new DrawingShape(circle, ToolType.Unknown);
        }

        /// <summary>
        /// 正方形
        /// </summary>
        private static PathGeometry cube = null;

        private static DrawingShape GenerateCube()
        {
            // Cached like cube2, and shared by every square.
            if (cube == null)
            {
                // Unlike the polygons, this square is built from explicit LineSegments in a
                // PathFigure rather than through a StreamGeometry. Only three segments are listed
                // because closing the figure supplies the fourth edge.
                cube = new PathGeometry();
                // A closed unit square traced clockwise from the origin. IsClosed adds the edge
                // back to (0,0).
                var pathFigure = new PathFigure
                {
                    StartPoint = new Point(0, 0),
                    IsClosed = true,
                    Segments = new PathSegmentCollection
                    {
                        new LineSegment(new Point(1, 0), true),
                        new LineSegment(new Point(1, 1), true),
                        new LineSegment(new Point(0, 1), true)
                    }
                };
                // The figure is added only inside the null check. Adding it on each call would
                // append another square to the one shared geometry every time.
                cube.Figures.Add(pathFigure);
            }
            return new DrawingShape(cube, ToolType.Unknown);
        }

        /// <summary>
        /// 五角星
        /// </summary>
        private static PathGeometry star = null;

        private static DrawingShape GenerateStar()
        {
            if (star == null)
            {
                // Ten points in a 0..1 box, alternating inner corners and tips. The tips include
                // (0.5,0) at the top and (1,0.38) and (0,0.38) at the sides. The order must stay
                // alternating, or the closed outline crosses itself.
                var points = new List<Point>
                {
                    new Point
                    {
                        // The first point is an inner corner, so the outline starts and closes
                        // there. The two bottom tips sit on y = 1.0 at x ≈ 0.19 and 0.81, so with
                        // the top tip at y = 0 and the side tips at x = 0 and 1, the points span
                        // the whole unit box.
                        X = 0.7,
                        Y = 0.621114561800017
                    },
                    new Point
                    {
                        X = 0.809016994374948,
                        Y = 1.0
                    },
                    new Point
                    {
                        X = 0.5,
                        Y = 0.773900966300059
                    },
                    new Point
                    {
                        X = 0.190983005625053,
                        Y = 1.0
                    },
                    new Point
                    {
                        X = 0.3,
                        Y = 0.621114561800017
                    },
                    new Point
                    {
                        X = 0.0,
                        Y = 0.381966011250105
                    },
                    new Point
                    {
                        X = 0.376393202250021,
                        Y = 0.373900966300059
                    },
                    new Point
                    {
                        X = 0.5,
                        Y = 0.0
                    },
                    new Point
                    {
                        X = 0.623606797749979,
                        Y = 0.373900966300059
                    },
                    new Point
                    {
                        X = 1.0,
                        Y = 0.381966011250105
                    }
                };
                var geometryGroup = new StreamGeometry();
                using (var context = geometryGroup.Open())
                {
                    // The figure is filled and closed as in GeneratePolygon, so the last point (1,
                    // 0.38) is joined back to the first inner corner (0.7, 0.62) without repeating
                    // it.
                    context.BeginFigure(points[0], true, true);
                    for (var i = 1; i < points.Count; i++)
                        context.LineTo(points[i], true, false);
                }
                // Same build as GeneratePolygon. The star is combined once and cached, so later
                // calls skip the StreamGeometry step.
                star = Geometry.Combine(geometryGroup, new PathGeometry(), GeometryCombineMode.Union, null);
            }

            return new DrawingShape(star, ToolType.Unknown);
        }

        /// <summary>
        /// 虚线画笔
        /// </summary>
        private static Pen dashPen = new Pen
        {
            EndLineCap = PenLineCap.Round,
            StartLineCap = PenLineCap.Round,
            Thickness = 0.5,
            DashStyle = new DashStyle(new List<double> {2, 4}, 0)
        };

        /// <summary>
        /// 实线画笔
        /// </summary>
        private static Pen solidPen = new Pen
        {
            EndLineCap = PenLineCap.Round,
            StartLineCap = PenLineCap.Round,
            Thickness = 0.5
        };

        /// <summary>
        /// 立体图形(width/100*4,height/100).
        /// </summary>
        public static DrawingShape GenerateShape3d(ToolType toolType)
        {
            // Always uses the default 100 by 100 box, because no size is passed.
            var geometry = MakeGeometry(toolType);
            // MakeGeometry builds a new Geometry on every call, so each 3D DrawingShape owns its
            // own geometry, unlike the cached flat shapes. The pens are applied while building, so
            // the 0.5 line width is baked into the geometry at the 100 by 100 size. Any scaling of
            // the geometry scales the line width with it.
            if (geometry != null)
            {
                // Here the DrawingShape keeps the requested toolType, unlike the cached flat
                // builders, which pass ToolType.Unknown.
                var drawingShape3d = new DrawingShape(geometry, toolType);
                // The handler is static, so the shape is referenced only through its own event.
                drawingShape3d.SizeChanged += drawingShape3d_SizeChanged;
                return drawingShape3d;
            }
            // Reached when MakeGeometry has no builder for the tool type, for example any flat
            // tool. No handler is attached in that case.
            return null;
        }

        private static void drawingShape3d_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (e.PreviousSize.Width == 0)
                if (e.PreviousSize.Height == 0)
                {
                    return;
                }
        }

        /// <summary>
        /// 生成立体图形Geometry.
        /// </summary>
        private static Geometry MakeGeometry(ToolType toolType, Size? size = null)
        {
            // The default is a 100 by 100 box when no size is given. Every Make* method places
            // points in absolute units inside the box from 0,0 to width,height.
            var width = 100d;
            var height = 100d;
            // A given size is used as is. Zero or negative values pass straight into the builders,
            // where the sweep tests on h * w and the divisions in MakeRoundTable and MakeCone
            // depend on them.
            if (size.HasValue)
            {
                width = size.Value.Width;
                height = size.Value.Height;
            }
            switch (toolType)
            {
                // Ball, HalfBall, Cylinder, RoundTable and Cone draw curved outlines with
                // ArcSegments. Cubic, the two pyramids and Twosides use only straight
                // LineSegments.
                case ToolType.Ball:
                    return MakeBall(width, height);
                case ToolType.HalfBall:
                    return MakeHalfBall(width, height);
                case ToolType.Cylinder:
                    return MakeCylinder(width, height);
                case ToolType.RoundTable:
                    return MakeRoundTable(width, height);
                case ToolType.Cone:
                    return MakeCone(width, height);
                case ToolType.Cubic:
                    return MakeCubic(width, height);
                case ToolType.TriangularPyramid:
                    return MakeTriangularPyramid(width, height);
                case ToolType.RectangularPyramid:
                    return MakeRectangularPyramid(width, height);
                case ToolType.Twosides:
                    return MakeTwosides(width, height);
            }
            // Flat tool types and anything unlisted give null. GenerateShape3d then returns null
            // too.
            return null;
        }


        /// <summary>
        /// The ball is its full outline plus an equator ellipse. The front half of the equator is
        /// solid and the back half is dashed.
        /// </summary>
        private static Geometry MakeBall(double w, double h)
        {
            // x, y and thickness act as an origin offset and an inset, and all three are zero. An
            // expression such as w - thickness + x therefore reduces to w, and h / 2 + y to h / 2.
            // The same zero constants recur in the later builders.
            const double x = 0;
            const double y = 0;
            const double thickness = 0;
            // For positive w and h the sweep is Clockwise. With WPF's downward y axis, going
            // clockwise from the right end to the left end passes below the centre line, so this
            // is the lower, front half of the equator. Because the radii are scaled until the
            // chord is a diameter, both candidate arcs are exact halves. The large-arc flag then
            // changes nothing, and only the sweep picks the half.
            var path1 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // The arc radii w*4/100/2 and h/100/2 are far smaller than half the chord,
                        // so WPF scales them up until the arc reaches both ends. Only their 4:1
                        // ratio matters. At 100 by 100, the radii 2 and 0.5 become 50 and 12.5,
                        // which gives a flattened equator across the full width.
                        StartPoint = new Point(w - thickness + x, h / 2 + y), IsClosed = false, //左半部分实线
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(thickness + x, h / 2 + y),
                                new Size(
                                    Math.Abs(w * 4 / 100 / 2d),
                                    Math.Abs(h / 100 / 2d)
                                ),
                                0, true,
                                (h * w > 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise),
                                true)
                        }
                    }
                }
            };

            // The outline ellipse touches all four edges of the box: centre (50,50) and radii 50
            // at 100 by 100. It is widened below, so only a 0.5-wide ring survives in the result,
            // not a filled disk.
            var ball = new EllipseGeometry(
                new Point(w / 2 + x, h / 2 + y),
                w / 2 - thickness,
                h / 2 - thickness);

            // The same chord and radii as path1, but swept the other way, so this is the other
            // half of the equator.
            var path2 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // For positive w and h the test h * w < 0 is false, which gives
                        // Counterclockwise and takes the arc above the centre line. The dash pen's
                        // pattern {2, 4} is measured in units of its 0.5 thickness, so each dash
                        // is 1 unit and each gap 2 before caps. The pen's start and end caps apply
                        // to the figure's ends, while the ends of each dash follow the pen's
                        // DashCap. When w or h is zero both sweep tests are false, so path1 and
                        // path2 sweep the same way.
                        StartPoint = new Point(w - thickness + x, h / 2 + y), IsClosed = false, //右半部分虚线
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(thickness + x, h / 2 + y),
                                new Size(
                                    Math.Abs(w * 4 / 100 / 2d),
                                    Math.Abs(h / 100 / 2d)
                                ),
                                0, true,
                                (h * w < 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise), true)
                        }
                    }
                }
            }.GetWidenedPathGeometry(dashPen);
            // GetWidenedPathGeometry turns each stroke into a filled band of pen width. The result
            // is an area to fill, not a line to stroke. Widening with the dash pen leaves separate
            // dash pieces.
            return Geometry.Combine(
                Geometry.Combine(path1.GetWidenedPathGeometry(solidPen), ball.GetWidenedPathGeometry(solidPen),
                    GeometryCombineMode.Union, null), path2, GeometryCombineMode.Union, null);
        }

        /// <summary>
        /// A dome over a flat rim at 80% of the height. The rim's near half is solid and its far
        /// half is dashed.
        /// </summary>
        private static Geometry MakeHalfBall(double w, double h)
        {
            // At h = 100, the rim is at y = 80. The dome's vertical radius of 0.8h then reaches
            // exactly y = 0.
            var ch = h * 0.8;
            // path1 holds two figures: the front half of the rim and the dome. The dome arc has
            // radii w/2 and 0.8h and sweeps Clockwise from left to right, which keeps it above the
            // rim chord. Its half-chord already equals its horizontal radius, so WPF does not
            // rescale it.
            var path1 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // The rim arc's horizontal radius w/2 equals half the chord, so its given
                        // radii are used unscaled and its vertical half-size is h/10. Sweeping
                        // Counterclockwise from the left end passes below the chord, giving the
                        // near half. At h = 100 the rim spans y = 70 to 90, leaving the bottom
                        // tenth of the box empty.
                        StartPoint = new Point(0, ch), IsClosed = false, //实线
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(w, ch),
                                new Size(
                                    Math.Abs(w / 2d),
                                    Math.Abs(h / 10d)
                                ),
                                0, true,
                                (h * w < 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise),
                                true)
                        }
                    }, // 下半部分轮廓
                    new PathFigure
                    {
                        StartPoint = new Point(0, ch), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(w, ch),
                                new Size(
                                    Math.Abs(w / 2d),
                                    Math.Abs(h * 0.8)
                                ),
                                0, true,
                                (h * w > 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise), true)
                        }
                    }//上半部分轮廓
                }
            };
            // path2 uses the same chord and rim radii as the near rim but sweeps Clockwise, so it
            // takes the upper half of the rim, the part hidden behind the dome.
            var path2 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        StartPoint = new Point(0, ch), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(w, ch),
                                new Size(
                                    Math.Abs(w / 2d),
                                    Math.Abs(h / 10d)
                                ),
                                0, true,
                                (h * w > 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise), true)
                        }
                    }//虚线
                }
            }.GetWidenedPathGeometry(dashPen);

            // The union merges the solid dome and near-rim bands with the dashed back-rim bands
            // into one area. They meet where all three arcs share the chord ends (0, ch) and (w,
            // ch).
            return Geometry.Combine(path1.GetWidenedPathGeometry(solidPen), path2, GeometryCombineMode.Union,null);

        }
        /// <summary>
        /// Two end ellipses joined by side lines. The whole top ellipse and the front half of the
        /// bottom one are solid. The back half of the bottom one is dashed.
        /// </summary>
        private static Geometry MakeCylinder(double w, double h)
        {
            const double x = 0;
            const double y = 0;
            const double thickness = 0;
            // The end ellipses are centred this far in from the top and bottom edges: their
            // half-height, 12.5 at h = 100.
            var v = Math.Abs(h / 8);
            // The given radii w·4/100 and h/100 keep the ratio 4w : h. WPF scales them up until
            // the horizontal radius is half the chord, w/2, so the vertical radius becomes
            // (w/2)·h/(4w) = h/8, exactly v. Each end ellipse therefore just touches the top or
            // bottom edge of the box for any positive w and h. At 100 by 100 the top ellipse spans
            // y 0 to 25 and the base spans 75 to 100.
            var path1 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // This arc and the next one share the same chord but sweep opposite ways,
                        // together making the full top ellipse.
                        StartPoint = new Point(w - thickness + x, v + y), IsClosed = false, //上部实线轮廓
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(thickness + x, v + y),
                                new Size(
                                    Math.Abs(w / 100d * 4), //直径/100*4
                                    Math.Abs(h / 100d) //厚度/100
                                ),
                                0, true,
                                (h * w < 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w - thickness + x, v + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(thickness + x, v + y),
                                new Size(
                                    Math.Abs(w / 100d * 4),
                                    Math.Abs(h / 100d)
                                ),
                                0, true,
                                (h * w > 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w - thickness + x, h - v + y), IsClosed = false, //下部实线轮廓
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(thickness + x, h - v + y),
                                new Size(
                                    Math.Abs(w / 100d * 4),
                                    Math.Abs(h / 100d)
                                ),
                                0, true,
                                (h * w > 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(thickness + x, v + y), IsClosed = false, //左实线
                        Segments = new PathSegmentCollection {new LineSegment(new Point(thickness + x, h - v + y), true)}
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w - thickness + x, v + y), IsClosed = false, //右实线
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w - thickness + x, h - v + y), true)
                        }
                    }
                }
            };
            // The top ellipse has no hidden part: both of its halves are already in path1. Only
            // the back half of the base goes through the dash pen.
            var path2 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // This is the same chord as the solid lower arc, swept the other way, so
                        // it is the hidden back half of the base.
                        StartPoint = new Point(w - thickness + x, h - v + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(thickness + x, h - v + y),
                                new Size(
                                    Math.Abs(w / 100d * 4),
                                    Math.Abs(h / 100d)
                                ),
                                0, true,
                                (h * w < 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise), true)
                        }
                    } //虚线
                }
            }.GetWidenedPathGeometry(dashPen);

            // The side lines end exactly on the ends of the ellipse chords at (0, v), (w, v), (0,
            // h − v) and (w, h − v). Their bands overlap the arc bands there, and the union joins
            // them without gaps.
            return Geometry.Combine(path1.GetWidenedPathGeometry(solidPen), path2, GeometryCombineMode.Union, null);

        }

        /// <summary>
        /// A frustum whose top ellipse spans 0.2w to 0.8w and whose base spans the full width.
        /// </summary>
        private static Geometry MakeRoundTable(double w, double h)
        {
            const double x = 0;
            const double y = 0;
            // The same zero offsets as in MakeBall apply. Here thickness also enters k, topoffset
            // and v, where with zero it drops out.
            const double thickness = 0;
            // At 100 by 100, k = 100*4/100 = 4. That makes topoffset 100/8 = 12.5 and v 100*3/40 =
            // 7.5. Height zero divides by zero here.
            var k = (w - thickness*2)*4/(h - thickness*2);
            // topoffset = w/(2k) = w·h/(8w) = h/8, the same base inset as in the cylinder. The
            // base ellipse's scaled vertical radius is also h/8, so its lowest point lands on y =
            // h.
            var topoffset = ((w-thickness*2)/(k*2)) + thickness;
            // v = 3w/(10k) = 3h/40 for any nonzero width. The top chord is 0.6w long, so its
            // scaled radii are 0.3w and 0.3w·h/(4w) = 3h/40, equal to v, and the top ellipse's
            // highest point lands on y = 0. A width of zero makes k zero and both divisions 0/0,
            // which gives NaN.
            var v = (w - thickness*2) * 3 / (k * 10) + thickness;
            // The first two figures make the full top ellipse: the upper half sweeps
            // Counterclockwise and the lower half Clockwise. The third figure is the front half of
            // the base. The side lines start on the top chord at y = v and end on the base chord
            // at y = h − topoffset, for example (20, 7.5) to (0, 87.5) at 100 by 100.
            var path1 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // The top is inset by a fifth of the width on each side. The side lines
                        // below join its ends to the base ends.
                        StartPoint = new Point(w/10*8 - thickness + x, v + y), IsClosed = false, //桌面实线轮廓
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(w/10*2 + thickness + x, v + y),
                                new Size(
                                    Math.Abs(w / 100d * 4),
                                    Math.Abs(h/100d)
                                ),
                                0, true,
                                (h * w < 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w/10*8 - thickness + x, v + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(w/10*2 + thickness + x, v + y),
                                new Size(
                                    Math.Abs(w / 100d * 4),
                                    Math.Abs(h / 100d)
                                ),
                                0, true,
                                (h * w > 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w - thickness + x, h - topoffset + y), IsClosed = false, //外边缘轮廓
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(thickness + x, h - topoffset + y),
                                new Size(
                                    Math.Abs(w / 100d * 4),
                                    Math.Abs(h / 100d)
                                ),
                                0, true,
                                (h * w > 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w/10*2 + thickness + x, v + y), IsClosed = false, //左实线
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(thickness + x, h - topoffset + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w/10*8 - thickness + x, v + y), IsClosed = false, //右实线
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment( new Point(w - thickness + x, h - topoffset + y), true)
                        }
                    }
                }
            };
            var path2 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // The hidden back half of the base ellipse, drawn dashed.
                        StartPoint = new Point(w - thickness + x, h - topoffset + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(thickness + x, h - topoffset + y),
                                new Size(
                                    Math.Abs(w / 100d * 4),
                                    Math.Abs(h / 100d)
                                ),
                                0, true,
                                (h * w < 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise), true)
                        }
                    } //虚线
                }
            }.GetWidenedPathGeometry(dashPen);

            return Geometry.Combine(path1.GetWidenedPathGeometry(solidPen), path2, GeometryCombineMode.Union, null);

        }

        /// <summary>
        /// A cone with its apex at the top centre and a base ellipse whose near half is solid and
        /// far half dashed.
        /// </summary>
        private static Geometry MakeCone(double w, double h)
        {
            // x and y are zero offsets as in MakeBall. A width of zero makes v 0/0, which is NaN,
            // along with every point built from it.
            const double x = 0;
            const double y = 0;
            // w cancels out, so v = h/8, which is 12.5 at h = 100. This is how far above the
            // bottom edge the base sits.
            var v =w * (h / 100) / (w / 100 * 4 * 2);
            // Three solid figures. The first is the front half of the base, swept Clockwise below
            // its chord. The other two are side lines from the chord ends (0, h − v) and (w, h −
            // v) up to the apex (w/2, 0). The base's scaled radii are w/2 and h/8, as in the
            // cylinder, so the base just touches y = h.
            var path1 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        StartPoint = new Point(w + x, h - v + y), IsClosed = false, //下部实线轮廓
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(x, h - v + y),
                                new Size(
                                    Math.Abs(w / 100d * 4),
                                    Math.Abs(h / 100d)
                                ),
                                0, true,
                                (h * w > 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(x, h - v + y), IsClosed = false,
                        Segments = new PathSegmentCollection  { new LineSegment(new Point(w/2 + x, y), true) }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w + x, h - v + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w/2 + x, y), true)
                        }
                    }
                }
            };
            var path2 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // This has the same chord and radii as the solid base arc, but the
                        // Counterclockwise sweep takes it above the chord, the half hidden behind
                        // the cone's sides.
                        StartPoint = new Point(w + x, h - v + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new ArcSegment(
                                new Point(x, h - v + y),
                                new Size(
                                    Math.Abs(w / 100d * 4),
                                    Math.Abs(h / 100d)
                                ),
                                0, true,
                                (h * w < 0 ? SweepDirection.Clockwise : SweepDirection.Counterclockwise), true)
                        }
                    } //虚线
                }
            }.GetWidenedPathGeometry(dashPen);
            return Geometry.Combine(path1.GetWidenedPathGeometry(solidPen), path2, GeometryCombineMode.Union, null);

        }
        /// <summary>
        /// The front face spans (0,0.3h) to (0.7w,h). The back face is that face shifted right by
        /// 0.3w and up by 0.3h.
        /// </summary>
        private static Geometry MakeCubic(double w, double h)
        {
            const double x = 0;
            const double y = 0;
            const double thickness = 0;
            // Each edge is its own open figure, so the pen's line joins never apply. The round
            // start and end caps of the solid pen are what round off the corners where edges meet.
            // Every edge is drawn once: nine solid here and three dashed below, twelve in all.
            var path1 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // The first four figures trace the front face in the order left, bottom,
                        // right, top. At 100 by 100 that face spans (0,30) to (70,100), a 70 by 70
                        // square. The next two figures are the back face's right and top edges,
                        // followed by three connectors from front corners to back corners.
                        StartPoint = new Point(thickness + x, h / 10 * 3 + thickness + y), IsClosed = false, //左方框线
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(thickness + x, h - thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(thickness + x, h - thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w / 10 * 7 - thickness + x, h - thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w / 10 * 7 - thickness + x, h - thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(
                                new Point(w / 10 * 7 - thickness + x, h / 10 * 3 + thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w / 10 * 7 - thickness + x, h / 10 * 3 + thickness + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(thickness + x, h / 10 * 3 + thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w - thickness + x, h / 10 * 7 - thickness + y), IsClosed = false,//右方框线
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w - thickness + x, thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w - thickness + x, thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w / 10 * 3 + thickness + x, thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(thickness + x, h / 10 * 3 + thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w / 10 * 3 + thickness + x, thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w / 10 * 7 - thickness + x, h / 10 * 3 + thickness + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w - thickness + x, thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w / 10 * 7 - thickness + x, h - thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w - thickness + x,
                                    h / 10 * 7 - thickness + y), true)
                        }
                    }
                }
            };
            // The three edges meeting at the hidden back corner (0.3w,0.7h) are dashed.
            var path2 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // Each dashed edge is a separate figure, so its dash pattern restarts at
                        // that figure's start point. At 100 by 100 the back vertical edge starts
                        // dashing at (30,0), the back bottom edge at (30,70), and the receding
                        // edge at the front corner (0,100).
                        StartPoint = new Point(w / 10 * 3 + thickness + x, thickness + y), IsClosed = false, //虚线
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w / 10 * 3 + thickness + x,
                                    h / 10 * 7 - thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w / 10 * 3 + thickness + x, h / 10 * 7 - thickness + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w - thickness + x,
                                    h / 10 * 7 - thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(thickness + x, h - thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w / 10 * 3 + thickness + x,
                                    h / 10 * 7 - thickness + y), true)
                        }
                    }
                }
            };
            // The dashed bands touch the solid ones at (0.3w, 0), (w, 0.7h) and (0, h), the
            // corners where a hidden edge meets a visible one. The union merges them there.
            return Geometry.Combine(path1.GetWidenedPathGeometry(solidPen), path2.GetWidenedPathGeometry(dashPen),
                GeometryCombineMode.Union, null);
        }

        /// <summary>
        /// The apex is at (0.5w,0). The base corners are (0,0.8h), (0.7w,h) and (w,0.6h).
        /// </summary>
        private static Geometry MakeTriangularPyramid(double w, double h)
        {
            const double x = 0;
            const double y = 0;
            // wt and ht copy w and h unchanged, so every point below is the same as it would be
            // written with w and h.
            double wt = w, ht = h;
            const double thickness = 0;
            // Five solid figures: two front base edges meeting at (0.7w, h), and three edges from
            // the apex to each base corner. Together with the single dashed edge, that makes the
            // six edges of the tetrahedron, each drawn once.
            var path1 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        StartPoint = new Point(thickness + x, ht / 10 * 8 - thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(wt / 10 * 7 - thickness + x, ht - thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(wt / 10 * 7 - thickness + x, ht - thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(wt - thickness + x, ht / 10 * 6 - thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(thickness + x, ht / 10 * 8 - thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(wt / 10 * 5 + x, thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(wt / 10 * 5 + x, thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(wt / 10 * 7 - thickness + x, ht - thickness + y), true)
                        }
                    }
                    ,
                    new PathFigure
                    {
                        StartPoint = new Point(wt / 10 * 5 + x, thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(wt - thickness + x, ht / 10 * 6 - thickness + y), true)
                        }
                    }
                }
            };
            // The back base edge between the left and right corners is the only hidden one.
            var path2 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // The dashed back edge starts at the right corner (w, 0.6h), so its dash
                        // pattern begins there and runs leftwards to (0, 0.8h). At 100 by 100 that
                        // is from (100,60) to (0,80).
                        StartPoint = new Point(wt - thickness + x, ht / 10 * 6 - thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(thickness + x, ht / 10 * 8 - thickness + y), true)
                        }
                    }
                }
            };
            return Geometry.Combine(path1.GetWidenedPathGeometry(solidPen), path2.GetWidenedPathGeometry(dashPen)
                     , GeometryCombineMode.Union, null);

        }
        /// <summary>
        /// The apex is at (0.5w,0). The base runs (0,h), (0.7w,h), (w,0.6h) and the hidden corner
        /// (0.3w,0.6h).
        /// </summary>
        private static Geometry MakeRectangularPyramid(double w, double h)
        {
            const double x = 0;
            const double y = 0;
            const double thickness = 0;
            // Five solid figures: the front base edge along y = h, the right base edge up to (w,
            // 0.6h), and three apex edges to (0,h), (0.7w,h) and (w,0.6h). With the three dashed
            // edges below, all eight edges of the pyramid are drawn once. The hidden corner is
            // written with + thickness and the others with − thickness, and with thickness zero
            // both resolve to exact fractions of w and h.
            var path1 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        StartPoint = new Point(thickness + x, h - thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w / 10 * 7 - thickness + x, h - thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w / 10 * 7 - thickness + x, h - thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w - thickness + x,
                                h / 10 * 6 - thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(thickness + x, h - thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w / 10 * 5 + x, thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w / 10 * 5 + x, thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w / 10 * 7 - thickness + x,
                                h - thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w / 10 * 5 + x, thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w - thickness + x,
                                h / 10 * 6 - thickness + y), true)
                        }
                    }
                }
            };
            // Every edge that meets the hidden base corner (0.3w,0.6h) is dashed.
            var path2 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // The first dashed edge runs from the apex down to the hidden base corner,
                        // at 100 by 100 from (50,0) to (30,60). The other two dashed edges are the
                        // back base edges to (100,60) and (0,100).
                        StartPoint = new Point(w / 10 * 5 + x, thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w / 10 * 3 + thickness + x,
                                    h / 10 * 6 + thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w - thickness + x, h / 10 * 6 - thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w / 10 * 3 + thickness + x,
                                    h / 10 * 6 + thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w / 10 * 3 + thickness + x, h / 10 * 6 + thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(thickness + x, h - thickness + y), true)
                        }
                    }
                }
            };
            // The dashed back-left base edge ends on the solid front-left corner (0, h), and the
            // back-right one starts at (w, 0.6h). The union merges the overlapping bands at those
            // points.
            return Geometry.Combine(path1.GetWidenedPathGeometry(solidPen), path2.GetWidenedPathGeometry(dashPen), GeometryCombineMode.Union, null);
        }

        /// <summary>
        /// Two panels that share a fold line at x = w/2. Every edge is visible, so nothing is
        /// dashed.
        /// </summary>
        private static Geometry MakeTwosides(double w, double h)
        {
            const double x = 0;
            const double y = 0;
            const double thickness = 0;
            // The outer edges dip to 0.2h at the top middle and to h at the bottom middle. The
            // sides run from 0 to 0.8h.
            var path1 = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    new PathFigure
                    {
                        // Seven figures: six trace the outline clockwise on screen from the
                        // top-left, and the last is the fold line from (w/2, 0.2h) down to (w/2,
                        // h). At 100 by 100 the outline corners are (0,0), (50,20), (100,0),
                        // (100,80), (50,100) and (0,80).
                        StartPoint = new Point(thickness + x, thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w / 2 + x, h * 0.2 + thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w / 2 + x, h * 0.2 + thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w - thickness + x, thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w - thickness + x, thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w - thickness + x, h * 0.8 - thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w - thickness + x, h * 0.8 - thickness + y),
                        IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w / 2 + x, h - thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w / 2 + x, h - thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(thickness + x, h * 0.8 - thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(thickness + x, h * 0.8 - thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(thickness + x, thickness + y), true)
                        }
                    },
                    new PathFigure
                    {
                        StartPoint = new Point(w / 2 + x, h * 0.2 + thickness + y), IsClosed = false,
                        Segments = new PathSegmentCollection
                        {
                            new LineSegment(new Point(w / 2 + x, h - thickness + y), true)
                        }
                    }
                }
            };
            // With nothing dashed there is no second geometry to union, so the widened solid edges
            // are the whole result.
            return path1.GetWidenedPathGeometry(solidPen);
        }
    }
}
