/*
 * Builds the finished fence shape from a stored point list and draws it as a filled outline, using
 * the same step-and-Bezier chain as the fence preview. The constructor does all the work. It walks
 * the points to build segments and measures their bounds to set MoveX, MoveY, Width and Height. It
 * then shifts the path to local coordinates, widens it with mypen into drawGeometry, and sets
 * PathGeometryClip either from that outline or from a saved string. Draw only fills drawGeometry,
 * and GetProperty copies the state back out, including the clip as text.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Controls;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Media.Effects;
using System.Windows.Ink;
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 围栏
    /// </summary>
    public class WareElement : BaseElement
    {
        /// <summary>
        /// Widened outline in local coordinates, filled by Draw; it stays null if the constructor
        /// returns early.
        /// </summary>
        private System.Windows.Media.PathGeometry drawGeometry;

        #region ======  构造器  ======

        /// <summary>
        /// disposedValue makes a second call do nothing; the segment collection is cleared and
        /// dropped only when disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    BaseDispose();
                    if (pathCollection != null) { pathCollection.Clear(); }
                    pathCollection = null;
                }

                disposedValue = true;
            }
        }

        private PathSegmentCollection pathCollection = new PathSegmentCollection();      // 线段集合

        /// <summary>
        /// 电子围栏画笔构造器
        /// </summary>
        /// <param name="_width"></param>
        /// <param name="color"></param>
        /// <param name="l"></param>
        /// <param name="_clip"></param>
        public WareElement(double _width, System.Windows.Media.Color color, List<Point> l, string _clip)
        {
            this.PenThickness = _width;
            this.PenColor = color;

            // The input points are copied into a new list, so later changes to l do not reach this
            // element.
            this.PointList = new List<Point>();
            foreach (var item in l)
            {
                this.PointList.Add(new Point(item.X, item.Y));
            }
            this.mybrush = new System.Windows.Media.SolidColorBrush(color);

            mypen = new System.Windows.Media.Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                LineJoin = PenLineJoin.Round,
                Thickness = _width,	//路线宽度
            };

            var path = new PathGeometry();
            // With fewer than two points, or with no segments further down, the constructor
            // returns before drawGeometry, PathGeometryClip and the size are set.
            if (PointList.Count < 2)
            {
                return;
            }

            Point lastP = PointList[0];
            var cuttingWidth = this.PenThickness;
            // Spacing is 5 times the thickness and the bend is 2.5 times it. This matches the
            // preview's 10 and 5 times half thickness when both use the same width.
            double hetNiu = cuttingWidth * 5;
            double BodyLength = cuttingWidth * 2.5;
            foreach (Point p in PointList)
            {
                #region 箭头算法
                // lastP is compared with the moved end point, not with the previous list entry.
                // Each point that differs from it therefore adds exactly one segment of fixed
                // length hetNiu toward that point, and the first entry always equals lastP and
                // adds none.
                if (lastP != p)
                { // 重复点判断,防止除以零异常!

                    // 1,线段所在直线的角度,三角形后的直线同线段
                    double hu = Math.Atan2(lastP.Y - p.Y, lastP.X - p.X);

                    // 2,根据角度确定正余弦
                    double sin = Math.Sin(hu);
                    double cos = Math.Cos(hu);

                    // 5,计算三角形左右顶点坐标
                    lastP.X = (lastP.X - hetNiu * Math.Cos(hu));
                    lastP.Y = (lastP.Y - hetNiu * Math.Sin(hu));

                    Point P1 = new Point(lastP.X, lastP.Y);

                    // Control points sit BodyLength back along the path and BodyLength to either
                    // side, as in the preview, giving each segment its side-to-side bend.
                    Point P2 = new Point((lastP.X + (BodyLength * cos) - BodyLength * sin),
                                         (lastP.Y + (BodyLength * sin) + BodyLength * cos));

                    Point P3 = new Point((lastP.X + (BodyLength * cos) + BodyLength * sin),
                                         (lastP.Y - (BodyLength * cos) + BodyLength * sin));
                    pathCollection.Add(new BezierSegment(P2, P3, P1, true));
                }
                #endregion
            }

            //路线宽度
            this.mypen.Thickness = cuttingWidth;
            if (pathCollection.Count == 0)
            {
                return;
            }

            path.Figures = new PathFigureCollection(){
                    new PathFigure(){
                        StartPoint = PointList[0],
                        IsClosed = false,
                        Segments = pathCollection
                    }
            };

            // The bounds of the curves are padded by half the thickness on every side. For bounds
            // with left 100, top 50, width 200, height 30 and thickness 4, MoveX is 98, MoveY is
            // 48, Width is 204 and Height is 34.
            var bounds1 = path.Bounds;
            this.MoveX = bounds1.Left - this.PenThickness / 2.0;
            this.MoveY = bounds1.Top - this.PenThickness / 2.0;
            this.Height = this.Height = bounds1.Height + this.PenThickness;
            this.Width = this.Width = bounds1.Width + this.PenThickness;

            // Translating by minus MoveX and MoveY puts the top left of the padded box at the
            // origin; in the example, (100,50) maps to (2,2).
            path.Transform = new TranslateTransform(-this.MoveX, -this.MoveY);
            // Union with an empty geometry turns the widened outline into one combined geometry.
            drawGeometry = Geometry.Combine(
                path.GetWidenedPathGeometry(mypen),
                new PathGeometry(),
                GeometryCombineMode.Union,
                null);

            // An empty clip string makes the clip the stroke outline itself. Otherwise the string
            // is parsed into a geometry and unioned with an empty rectangle.
            if (_clip == "")
            {
                this.PathGeometryClip = Geometry.Combine(
                    path.GetWidenedPathGeometry(mypen),
                    new PathGeometry(),
                    GeometryCombineMode.Union,
                    null);
            }
            else
            {
                this.PathGeometryClip = Geometry.Combine(
                    (Geometry)StaticClass.geometryConverter.ConvertFromString(_clip),
                    new RectangleGeometry(),
                    GeometryCombineMode.Union,
                    null);
            }

        }

        #endregion

        public override void Draw(DrawingContext dc)
        {
            // Filled with mybrush and no pen, because drawGeometry is already the stroke's
            // outline.
            dc.DrawGeometry(this.mybrush, null, this.drawGeometry);
        }

        /// <summary>
        /// 获取电子围栏图元的属性
        /// </summary>
        /// <returns></returns>
        public override PropertyVisualBase GetProperty()
        {
            PropertyVisualWare p = new PropertyVisualWare();
            p.ID = this.Id;

            p.IsLocked = IsLocked;

            p.Selected = IsSelected;

            p.Angle = Angle;
            p.DrawingvisualTransformMatrix = DrawingVisualTranForm.Matrix;
            p.MoveX = MoveX;
            p.MoveY = MoveY;
            p.Width = Width;
            p.Height = Height;
            // en-GB formatting keeps the number format of the clip text the same whatever the
            // machine's culture is.
            p.Clip = this.PathGeometryClip.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-GB"));
            p.penColor = MyMath.Color2string(this.PenColor);
            p.penThickness = this.PenThickness;

            p.ZIndex = Zindex;
            // Points are copied into a new list, so the snapshot does not share the element's
            // list.
            p.PointList = new List<Point>();
            foreach (var item in this.PointList)
            {
                p.PointList.Add(new Point(item.X, item.Y));
            }

            return p;
        }

    }
}
