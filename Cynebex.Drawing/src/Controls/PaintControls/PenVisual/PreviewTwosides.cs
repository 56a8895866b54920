/*
 * Draws a live preview of a two-panel outline that spans the box from StartPoint to the latest
 * pointer point. Each AddPoint call records the point and calls Draw. Draw rebuilds the whole
 * shape from StartPoint and that one point, so earlier points only collect in PointList and never
 * change the picture. Draw widens seven straight lines with mypen and fills the result into dv,
 * replacing what dv held before. The constructor must set mypen and StartPoint before its own
 * AddPoint call, because Draw reads both.
 */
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
    /// 双面图形预览类
    /// </summary>
    public class PreviewTwosides : PreviewDrawingVisual
    {
        private readonly System.Windows.Media.Pen dashPen;
        /// <summary>
        /// Anchor corner of the shape, set once in the constructor and read by every Draw.
        /// </summary>
        public System.Windows.Point StartPoint;
        public PreviewTwosides(System.Windows.Point point)
            : base(point)
        {
            // The thickness of mypen sets how wide the widened outline is, and its brush becomes
            // the fill colour in Draw.
            mypen = new System.Windows.Media.Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                Brush = new SolidColorBrush(WinBoardPara.GraphicalColor),
            };
            dashPen = new System.Windows.Media.Pen()
            {
                EndLineCap = PenLineCap.Round,
                StartLineCap = PenLineCap.Round,
                Thickness = WinBoardPara.GraphicalThickness,
                DashStyle = new System.Windows.Media.DashStyle(new List<double> { 2, 2 }, 0)
            };
            // StartPoint has to be assigned before AddPoint, because Draw measures the box from
            // it; this first call draws a zero-size shape at the press point.
            StartPoint = point;
            this.AddPoint(point);
        }


        #region ======  重写父类方法  ======

        public override void AddPoint(Point p, bool LastOne = false)
        {
            PointList.Add(p);
            Draw(p);
        }

        #endregion


        private void Draw(Point p)
        {
            // dx and dy are negative when dragging left or up, which mirrors the shape across
            // StartPoint rather than failing.
            double dx = p.X - StartPoint.X;
            double dy = p.Y - StartPoint.Y;
            double startX = StartPoint.X;
            double startY = StartPoint.Y;

            pg = null;
            double w = dx;
            double h = dy;
            // With cuttingWidth at zero, every vertex lies exactly on an edge of the drag box or
            // at 20% or 80% of its height.
            double cuttingWidth = 0;


            // Six figures trace two side-by-side quadrilaterals that share a vertical middle line,
            // and the seventh draws that line. For a start of (0,0) and a pointer at (100,50), the
            // vertices are (0,0), (50,10), (100,0), (100,40), (50,50) and (0,40), and the middle
            // line runs from (50,10) to (50,50).
            var geometry = new PathGeometry
            {
                Figures = new PathFigureCollection
                {
                    //线1
                    new PathFigure
                        {//起点
                            StartPoint = new Point(cuttingWidth + startX, cuttingWidth + startY),IsClosed = false,
                            Segments = new PathSegmentCollection{//终止点
                                new LineSegment(new Point((w / 2) + startX ,h * 0.2+ cuttingWidth + startY), true) }},
                       //线2
                     new PathFigure
                        {//起点
                            StartPoint = new Point((w/2)+startX,h * 0.2+ cuttingWidth+startY),IsClosed = false,
                            Segments = new PathSegmentCollection{	//终止点
                                new LineSegment(new Point(w - cuttingWidth + startX, cuttingWidth + startY), true) }},

                       //线4
                     new PathFigure
                        {//起点
                            StartPoint = new Point(w - cuttingWidth + startX, cuttingWidth + startY),IsClosed = false,
                            Segments = new PathSegmentCollection{//终止点
                                new LineSegment(new Point(w - cuttingWidth + startX,h * 0.8 - cuttingWidth + startY), true) }},
                       //线5
                     new PathFigure
                        {//起点
                            StartPoint = new Point(w - cuttingWidth + startX, h * 0.8  - cuttingWidth + startY),IsClosed = false,
                            Segments = new PathSegmentCollection{//终止点
                                new LineSegment(new Point((w/2)+ startX,h - cuttingWidth+ startY), true) }},

                     //线6
                     new PathFigure
                        {//起点
                            StartPoint = new Point( (w/2) + startX,  h -  cuttingWidth + startY),IsClosed = false,
                            Segments = new PathSegmentCollection{	//终止点
                                new LineSegment(new Point(cuttingWidth + startX, h *0.8- cuttingWidth + startY), true) }},

                     //线7
                     new PathFigure
                        {//起点
                            StartPoint = new Point(cuttingWidth+startX,h*0.8- cuttingWidth+startY) ,	IsClosed = false,
                            Segments = new PathSegmentCollection{	//终止点
                                new LineSegment(new Point(  cuttingWidth+ startX, cuttingWidth + startY), true) }},

                      new PathFigure
                        {//起点
                            StartPoint = new Point((w/2)+startX,h * 0.2+ cuttingWidth+startY),IsClosed = false,
                            Segments = new PathSegmentCollection{	//终止点
                                new LineSegment(new Point((w/2)+startX,h - cuttingWidth+startY),true) }},},
            };

            // Widening turns the thin lines into their stroked outline with round caps, kept in
            // pg, so the shape can be filled instead of stroked.
            pg = geometry.GetWidenedPathGeometry(mypen);

            using (var dc = dv.RenderOpen())
            {
                // Filling pg with the pen's brush and no outline pen paints the stroke shape
                // exactly once. RenderOpen replaces dv's earlier content, so only the newest frame
                // shows.
                dc.DrawGeometry(mypen.Brush, null, pg);
            }
        }
    }
}
