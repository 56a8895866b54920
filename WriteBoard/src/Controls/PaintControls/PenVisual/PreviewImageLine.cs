/*
 * Previews a stroke made by stamping one picture repeatedly along the pointer path, each stamp a
 * square twice the pen thickness wide.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class PreviewImageLine : PreviewDrawingVisual
    {
        private readonly BitmapImage ImgPen;
        private Point lastP;
        private Point LastPoint;

        public PreviewImageLine(Point p, string str) : base(p)
        {
            //设置画笔
            mypen = new Pen(Brushes.Transparent, WinBoardPara.PenImgThickness);
            ImgPen = new BitmapImage(new System.Uri(str, System.UriKind.Absolute));
            using (DrawingContext dc = dv.RenderOpen())
            {
                // The first stamp is centred on the start point; mypen has a transparent brush and
                // only carries the stamp size.
                Rect r = new Rect(p.X - mypen.Thickness, p.Y - mypen.Thickness, mypen.Thickness * 2,
                    mypen.Thickness * 2);
                dc.DrawImage(ImgPen, r);
            }
            lastP = p;
        }

        public override void AddPoint(Point p, bool LastOne = false)
        {
            double Radius = mypen.Thickness;
            // Stamps are spaced four thicknesses apart, and a leftover distance shorter than that
            // carries into the next call, because lastP stays at the last stamp instead of moving
            // to p.
            double margin = mypen.Thickness * 4; //做成不同的笔按钮后，设置这里即可
            // Each call adds its stamps as a new child visual, so earlier stamps remain.
            DrawingVisual dv = new DrawingVisual();
            using (DrawingContext dc = dv.RenderOpen())
            {
                double distance = MyMath.GetDistance(lastP, p);
                while (distance >= margin)
                {
                    Point temp = MyMath.GetPointBetween(lastP, p, margin);
                    dc.DrawImage(ImgPen,
                        new Rect(
                            (float)temp.X - Radius, (float)temp.Y - Radius,
                            Radius * 2, Radius * 2));
                    PointList.Add(temp);
                    // Stamp positions are cut to whole numbers before the next distance is
                    // measured.
                    lastP.X = (int)temp.X;
                    lastP.Y = (int)temp.Y;
                    distance = MyMath.GetDistance(lastP, p);
                }
                LastPoint = lastP;
            }
            Children.Add(dv);
        }
    }
}
