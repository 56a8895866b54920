/*
 * Previews an image-brush stroke by stamping one picture along the pointer path. The constructor
 * loads the picture from an absolute path and stamps it once, centered on the first point, as a
 * square twice the pen thickness wide. AddPoint then stamps copies at fixed spacing from the last
 * stamp toward each new point, adds each stamp to PointList and attaches the batch as a new child
 * visual.
 */
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
    /// <summary>
    /// 图片画笔
    /// </summary>
    public class PreviewImageLine : PreviewDrawingVisual
    {
        #region 构造函数

        public PreviewImageLine(Point p, string str) : base(p)
        {
            //只是为了在下笔得时候计算thickness
            mypen = new Pen(Brushes.Transparent, WinBoardPara.PenImgThickness);
            ImgPen = new BitmapImage(new Uri(str, UriKind.Absolute));
            using (DrawingContext dc = dv.RenderOpen())
            {
                Rect r = new Rect(p.X - mypen.Thickness, p.Y - mypen.Thickness, mypen.Thickness * 2, mypen.Thickness * 2);
                dc.DrawImage(ImgPen, r);
            }
            lastP = p;
        }

        #endregion 构造函数

        #region 实例变量

        private readonly BitmapImage ImgPen;
        /// <summary>
        /// 用于计算点的最后一个点
        /// </summary>
        private Point lastP;
        private Point LastPoint;

        #endregion 实例变量

        #region 重写

        public override void AddPoint(Point p, bool LastOne = false)
        {
            //提高流畅度

            double roundWidth = mypen.Thickness;
            double roundHeight = mypen.Thickness;

            DrawingVisual dv = new DrawingVisual();
            using (DrawingContext dc = dv.RenderOpen())
            {
                // The loop keeps stamping while the last stamp is at least Gap from p, so a
                // shorter leftover distance carries over to the next call. With a thickness of 5,
                // Gap is 20 and each stamp is 10 by 10.
                double dis = MyMath.GetDistance(lastP, p);
                double Gap = mypen.Thickness * 2 * 2;
                while (dis >= Gap)
                {
                    Point P2 = MyMath.GetPointBetween(lastP, p, Gap);
                    dc.DrawImage(ImgPen, new Rect((float)P2.X - roundWidth, (float)P2.Y - roundHeight, roundWidth * 2, roundWidth * 2));
                    this.PointList.Add(P2);
                    // lastP is cut to whole numbers after each stamp, so the next distance is
                    // measured from the truncated position.
                    lastP.X = (int)P2.X;
                    lastP.Y = (int)P2.Y;
                    dis = MyMath.GetDistance(lastP, p);
                }
            }
            //LastPointのために
            LastPoint = lastP;
            // Each call adds its own child visual instead of re-rendering dv, so earlier stamps
            // stay as they are.
            Children.Add(dv);
        }

        #endregion 重写
    }
}
