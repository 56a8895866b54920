/*
 * Static geometry and formatting helpers for WPF points, rectangles, text and colors. The angle
 * helpers work in degrees from Math.Acos, so each raw angle lies between -180 and 180, with its
 * sign set by a left/right test; GetAngle subtracts two GetVerAngle results. GetRotateRect rotates
 * all four corners through PointRotate. Color2string and String2color form a round trip built on
 * GetThreeNum's three-digit fields.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cynebex.Drawing.Common.Utility
{
    public static class MyMath
    {
        //得到p相對於c的角度，以(c.x,c.y+100)為基線
        private static double GetVerAngle(Point c, Point p)
        {
            double a = 0,
               b,
               xb = c.X,
               yb = c.Y + 100,
               xp = p.X,
               yp = p.Y,
               d,
               e,
               g,
               t;
            b = xb - c.X;//水平差
            d = xp - c.X;
            e = yb - c.Y;//垂直差
            g = yp - c.Y;
            // l is the product of both vector lengths. Because the baseline is 100 long, l is zero
            // only when p equals c, which returns -1.
            double l = Math.Sqrt(b * b + e * e) * Math.Sqrt(d * d + g * g);
            if (l == 0)
                return -1;
            t = Math.Acos((b * d + e * g) / l);
            // With c = (0,0), p = (100,0) gives -90, p = (-100,0) gives 90, and p = (0,100) gives
            // 0.
            if (p.X > c.X) a = 0 - 180 * t / Math.PI;
            else a = 180 * t / Math.PI;
            return a;
        }

        /// <summary>
        /// Angle between c→first and c→p, negative when p lies left of first. With c = (0,0) and
        /// first = (100,0), p = (0,100) gives t = 90°, and since 0 &lt; 100 the result is -90.
        /// Returns -1 when p or first equals c.
        /// </summary>
        public static double GetAngle180(Point c, Point p, Point first)
        {
            double a = 0,
                b = first.X - c.X,//水平差
                   e = first.Y - c.Y,//垂直差
                   d,
                   g;
            d = p.X - c.X;
            g = p.Y - c.Y;
            double t,
               l = Math.Sqrt(b * b + e * e) * Math.Sqrt(d * d + g * g);
            if (l == 0)
                return -1;
            t = Math.Acos((b * d + e * g) / l);
            if (p.X < first.X) a = 0 - 180 * t / Math.PI;
            else a = 180 * t / Math.PI;
            return a;
        }
        /// <summary>
        /// 得到s相對於e在c處的旋轉角
        /// </summary>
        /// <param name="c">中心點</param>
        /// <param name="s">起始點</param>
        /// <param name="e">終止點</param>
        /// <returns></returns>
        public static double GetAngle(Point c, Point s, Point e)
        {
            double cs = GetVerAngle(c, s);
            double ce = GetVerAngle(c, e);
            // The difference is not wrapped, so it can span -360 to 360: cs = 170 and ce = -170
            // give -340 rather than 20.
            return ce - cs;
        }

        //求兩個頂點的距離
        public static double GetPointsLenth(Point p1, Point p2)
        {
            double len = 0;
            // Squared distance first: (0,0) and (3,4) give 25, then 5.
            len = (p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y);
            len = Math.Sqrt(len);
            return len;
        }


        /// <summary>
        /// In WPF's y-down space a positive angle turns clockwise on screen. Center (0,0), point
        /// (100,0) and 90 give (0,100).
        /// </summary>
        public static Point PointRotate(Point center, Point p1, double angle)
        {
            Point p2 = new Point();
            Matrix _matrix = Matrix.Identity;
            _matrix.RotateAt(angle, center.X, center.Y);
            p2 = p1 * _matrix;
            return p2;
        }


        public static Point PointRotate2(Point center, Point p1, double angle)
        {
            Point p2 = new Point();
            double angle1 = angle * Math.PI / 180;
            double x = (p1.X - center.X) * Math.Cos(angle1) + (p1.Y - center.Y) * Math.Sin(angle1) + center.X;
            // This turns the other way from PointRotate: 90 takes (100,0) around (0,0) to
            // (0,-100).
            double y = -(p1.X - center.X) * Math.Sin(angle1) + (p1.Y - center.Y) * Math.Cos(angle1) + center.Y;
            // The int casts truncate toward zero, so 2.9 becomes 2 and the tiny cos(90°) residue
            // becomes 0.
            p2.X = (int)x;
            p2.Y = (int)y;
            return p2;
        }

        public static Rect GetRotateRect(Rect rect, double ang)//得到旋轉過的矩形
        {
            Point p1 = new Point(rect.Left, rect.Top),
                p2 = new Point(rect.Left + rect.Width, rect.Top),
                p3 = new Point(rect.Left, rect.Top + rect.Height),
                p4 = new Point(rect.Left + rect.Width, rect.Top + rect.Height),
                center = new Point(rect.Left + rect.Width / 2, rect.Top + rect.Height / 2);
            p1 = PointRotate(center, p1, ang);
            p2 = PointRotate(center, p2, ang);
            p3 = PointRotate(center, p3, ang);
            p4 = PointRotate(center, p4, ang);
            double[] arrX = { p1.X, p2.X, p3.X, p4.X };
            double[] arrY = { p1.Y, p2.Y, p3.Y, p4.Y };
            double xl = arrX.Min(), yt = arrY.Min(),
                xr = arrX.Max(),
                yb = arrY.Max();
            // Axis-aligned bounds of the rotated corners: a 100×50 rectangle rotated 90 gives a
            // 50×100 box with the same center.
            return new Rect(xl, yt, xr - xl, yb - yt);
        }

        public static Size GetStringSize(TextBlock tb)//得到字符串的大小
        {
            // Measures with the current UI culture, left-to-right, and the TextBlock's font
            // settings. No width limit is set, so the text breaks only at explicit line breaks,
            // and the brush does not affect size.
            FormattedText formattedText = new FormattedText(tb.Text,
                                                            System.Globalization.CultureInfo.CurrentUICulture,
                                                            FlowDirection.LeftToRight,
                                                            new Typeface(
                                                                tb.FontFamily,
                                                                tb.FontStyle,
                                                                tb.FontWeight,
                                                                tb.FontStretch),
                                                            tb.FontSize,
                                                            Brushes.Black);
            return new Size(formattedText.Width, formattedText.Height);
        }

        /// <summary>
        /// 求出两个点之间的距离
        /// </summary>
        public static double GetDistance(Point a, Point b)
        {
            // Gives the same result as GetPointsLenth; a vector length is never negative.
            return Math.Abs(Point.Subtract(a, b).Length);
        }

        /// <summary>
        /// 得到三位数字的字符串
        /// </summary>
        public static string GetThreeNum(byte b)
        {
            string str = "";
            // Pads with zeros to three digits: 7 becomes 007, 42 becomes 042, and 255 stays 255.
            if (b < 10) str = "00" + b.ToString();
            else if (b < 100) str = "0" + b.ToString();
            else str = b.ToString();
            return str;
        }
        /// <summary>
        /// 把颜色转化为字符串形式
        /// </summary>
        public static string Color2string(System.Windows.Media.Color color)
        {
            // (255, 0, 128) gives #255000128; alpha is dropped.
            return "#" + GetThreeNum(color.R) + GetThreeNum(color.G) + GetThreeNum(color.B);
        }

        public static Color String2color(string stroke)
        {
            // Expects exactly that layout, reading three digits at offsets 1, 4 and 7. A shorter
            // string throws ArgumentOutOfRangeException, a field above 255 makes byte.Parse throw
            // OverflowException, and alpha comes back as 255.
            return Color.FromRgb(byte.Parse(stroke.Substring(1, 3)),
                                byte.Parse(stroke.Substring(4, 3)),
                                byte.Parse(stroke.Substring(7, 3)));
        }


        public static Point GetPointBetween(Point a, Point b, double len)
        {
            // Returns the point len units from a toward b. For a = (0,0), b = (10,0) and len 3, v
            // becomes (-1,0) and then (-3,0), giving (3,0). Equal points give NaN coordinates
            // after Normalize.
            Vector v = Point.Subtract(a, b);
            v.Normalize();
            v = Vector.Multiply(v, len);
            return Point.Subtract(a, v);
        }
    }
}
