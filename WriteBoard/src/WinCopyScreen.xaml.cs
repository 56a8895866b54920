/*
 * A full-screen capture window: it grabs the whole virtual desktop as a frozen background, lets
 * the user drag out a selection rectangle, draw or erase ink inside it, and export that region as
 * a JPEG. GetScreenSnapshot runs in each constructor after InitializeComponent, because it sizes
 * and places the window and sets the dpi factor that every later pixel calculation relies on. The
 * mouse handlers switch between a resize state, which draws a new selection, and a move state,
 * which drags the existing one, keeping border's margins and vb.Viewbox on the same rectangle.
 * BtnSave_Click and SavePic share one render, crop and encode pipeline and differ only in where
 * the file goes. With NoEdit set, the whole window is the selection and a reduced toolbar appears
 * after a delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Ink;
using System.Runtime.InteropServices;
using System.Windows.Interop;
using Path = System.IO.Path;
using Application = System.Windows.Forms.Application;
using TextBox = System.Windows.Controls.TextBox;
using WriteBoard.Common.Utility;
using WriteBoard.Controls.CustomControls;
using System.Windows.Resources;
using System.IO;
using WriteBoard.Common.MQTT;
using System.Diagnostics;
using WriteBoard.Common.Communicators;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using WriteBoard.Common;

namespace WriteBoard
{
    /// <summary>
    /// WinCopyScreen.xaml 的交互逻辑
    /// </summary>
    public partial class WinCopyScreen : Window
    {
        /// <summary>
        /// Grey foreground for tool buttons that are not active; each tool handler pairs it with
        /// SelectBrush so exactly one of the three buttons is highlighted.
        /// </summary>
        readonly SolidColorBrush brush = new SolidColorBrush(Color.FromRgb(126, 126, 126));
        readonly SolidColorBrush SelectBrush = new SolidColorBrush(Color.FromRgb(72, 127, 247));
        private bool NoEdit = false;//是否不能编辑，直接选定区域出图
        /// <summary>
        /// Set only by SavePic, to the path it attempted to write; it stays empty until SavePic
        /// runs.
        /// </summary>
        public string PicPath = "";
        /// <summary>
        /// Screen-space X passed by the caller, used only in Window_Loaded to place the reduced
        /// toolbar in NoEdit mode.
        /// </summary>
        private double ScreenShotLeft;
        public WinCopyScreen()
        {
            InitializeComponent();
            // When capture fails, the result is null, so the background keeps its XAML value and
            // the window is not resized.
            System.Drawing.Bitmap backImg = GetScreenSnapshot();


            if (backImg != null)
            {
                ImageSource source = BitmapToBitmapSource(backImg);
                // Freezing makes the image source immutable, which lets WPF share it without
                // change tracking.
                source.Freeze();
                xgrid.Background = new ImageBrush(source);
            }
        }

        /// <summary>
        /// A true imageshot turns on NoEdit, so the mouse handlers ignore input and the entire
        /// window is treated as the selection.
        /// </summary>
        public WinCopyScreen(bool imageshot, double left = 0)
        {
            InitializeComponent();
            System.Drawing.Bitmap backImg = GetScreenSnapshot();

            if (backImg != null)
            {
                ImageSource source = BitmapToBitmapSource(backImg);
                source.Freeze();
                xgrid.Background = new ImageBrush(source);
            }
            NoEdit = imageshot;
            ScreenShotLeft = left;
        }

        /// <summary>
        /// Releases the GDI handle that Bitmap.GetHbitmap allocates; BitmapToBitmapSource calls it
        /// after the conversion.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
        /// <summary>
        /// bitmap 转换成 BitmapImage
        /// </summary>
        /// <param name="bitmap"></param>
        /// <returns></returns>
        private BitmapImage BitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            // Saves the bitmap to a memory stream in its own RawFormat, then decodes it with
            // OnLoad caching so all pixels are read before the using block disposes the stream.
            BitmapImage bitmapImage = new BitmapImage();
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, bitmap.RawFormat);
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = stream;
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
            }
            return bitmapImage;
        }

        private BitmapSource BitmapToBitmapSource(System.Drawing.Bitmap bitmap)
        {
            // GetHbitmap returns a new GDI handle owned by the caller, so it is deleted as soon as
            // the WPF source has been created from it.
            IntPtr ip = bitmap.GetHbitmap();
            BitmapSource bitmapSource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(ip, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            DeleteObject(ip);
            return bitmapSource;
        }
        /// <summary>
        /// 获取当前屏幕截图,最好使用png
        /// </summary>
        /// <returns></returns>
        public System.Drawing.Bitmap GetScreenSnapshot()
        {
            try
            {
                // VirtualScreen covers all monitors, and its X and Y can be negative when a
                // monitor sits left of or above the primary one; CopyFromScreen starts there and
                // writes to (0,0) of the bitmap.
                System.Drawing.Rectangle bounds = System.Windows.Forms.SystemInformation.VirtualScreen;
                System.Drawing.Bitmap screenshot = new System.Drawing.Bitmap(bounds.Width, bounds.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                using (System.Drawing.Graphics graph = System.Drawing.Graphics.FromImage(screenshot))
                {
                    graph.CopyFromScreen(bounds.X, bounds.Y, 0, 0, bounds.Size, System.Drawing.CopyPixelOperation.SourceCopy);
                    // Converts device pixels to WPF units. For example, DpiX 144 gives 1.5, so a
                    // 3840-pixel-wide desktop becomes a 2560-unit-wide window.
                    dpi = graph.DpiX / 96f;
                }
                this.Width = bounds.Width / dpi;
                this.Height = bounds.Height / dpi;
                this.Left = bounds.Left / dpi;
                this.Top = bounds.Top / dpi;
                return screenshot;
            }
            catch (Exception)
            {
            }
            // Any exception while capturing ends up here with null, and callers then skip setting
            // the background.
            return null;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // vb takes xgrid, which carries the screenshot, as its visual, so each Viewbox
            // rectangle set later selects that part of the captured screen.
            vb.Visual = xgrid;
            if (NoEdit)//无需编辑
            {
                // In NoEdit mode, the border spans the full window, the mask is hidden and the
                // Viewbox covers everything, so no drag is needed.
                border.Visibility = Visibility.Visible;
                CanvasMask.Visibility = Visibility.Hidden;
                border.Width = this.ActualWidth;
                border.Height = this.ActualHeight;
                vb.Viewbox = new Rect(0, 0, this.ActualWidth, this.ActualHeight);
                DoubleAnimation abb = new DoubleAnimation
                {
                    From = 1.0,
                    To = 0.6,
                    Duration = TimeSpan.FromMilliseconds(500),
                };
                stf.CenterX = this.ActualWidth / 2;
                stf.CenterY = this.ActualHeight / 2;
                // A worker thread waits 500 ms, then uses Dispatcher.Invoke to change the toolbar,
                // because WPF elements may only be touched from the thread that owns them.
                Thread thel = new Thread(new ThreadStart(() =>
                {
                    Thread.Sleep(500);
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        BtnArrow.Visibility = Visibility.Hidden;
                        BtnPen.Visibility = Visibility.Hidden;
                        BtnEraser.Visibility = Visibility.Hidden;
                        ToolPanel.Width = 120;
                        ToolPanel.HorizontalAlignment = HorizontalAlignment.Left;
                        ToolPanel.VerticalAlignment = VerticalAlignment.Bottom;
                        double BotMargin = 100;
                        // The bottom margin is at least 100 and is raised by however much the
                        // window is taller than MainScreenHeight. For example, ActualHeight 2160
                        // with MainScreenHeight 1080 gives 1180.
                        if (BotMargin < this.ActualHeight - DoubleScreenOperation.MainScreenHeight + 100)
                            BotMargin = this.ActualHeight - DoubleScreenOperation.MainScreenHeight + 100;

                        // Subtracting Left turns ScreenShotLeft into window coordinates, then half
                        // the primary width minus 60 (half of the 120-unit panel) centres the
                        // panel. For example, 0 - 0 + 960 - 60 = 900.
                        double leftmargin = ScreenShotLeft - Left + SystemParameters.FullPrimaryScreenWidth / 2 - 60;

                        ToolPanel.Margin = new Thickness(leftmargin, 0, 0, BotMargin);
                        ToolPanel.Visibility = Visibility.Visible;
                    }));
                }));
                thel.Start();
                return;
            }
        }
        /// <summary>
        /// 箭头
        /// </summary>
        private void BtnArrow_Click(object sender, RoutedEventArgs e)
        {
            // With EditingMode None the canvas neither collects nor erases ink.
            inkcanvas.EditingMode = InkCanvasEditingMode.None;
            BtnArrow.Foreground = SelectBrush;
            BtnPen.Foreground = brush;
            BtnEraser.Foreground = brush;
        }
        /// <summary>
        /// 画笔
        /// </summary>
        private void BtnPen_Click(object sender, RoutedEventArgs e)
        {
            // New strokes are passed through WriteBoard_StrokeCollected, which rebuilds them
            // before they stay on the canvas.
            inkcanvas.EditingMode = InkCanvasEditingMode.Ink;
            BtnPen.Foreground = SelectBrush;
            BtnArrow.Foreground = brush;
            BtnEraser.Foreground = brush;
        }
        /// <summary>
        /// 橡皮
        /// </summary>
        private void BtnEraser_Click(object sender, RoutedEventArgs e)
        {
            // EraseByStroke removes whole strokes that are touched, not parts of them.
            inkcanvas.EditingMode = InkCanvasEditingMode.EraseByStroke;
            BtnEraser.Foreground = SelectBrush;
            BtnArrow.Foreground = brush;
            BtnPen.Foreground = brush;
        }
        /// <summary>
        /// 保存
        /// </summary>
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.SaveFileDialog s = new System.Windows.Forms.SaveFileDialog()
            {
                CheckFileExists = false,
                Filter = " (*.jpg)|*.jpg",
                FileName = DateTime.Now.ToString("yyyy-MM-dd_hh-mm-ss"),
            };
            System.Windows.Forms.DialogResult dialogResult = s.ShowDialog();
            // Both OK and Yes count as confirmation; any other result leaves the window open with
            // nothing written.
            if (dialogResult == System.Windows.Forms.DialogResult.OK || dialogResult == System.Windows.Forms.DialogResult.Yes)
            {
                var path = s.FileName;
                //保存
                RenderTargetBitmap bmp = new RenderTargetBitmap((int)(xgrid.ActualWidth * dpi), (int)(xgrid.ActualHeight * dpi), 96 * dpi, 96 * dpi, PixelFormats.Default);
                bmp.Render(inkcanvas);
                int pixelwidth = (int)(this.inkcanvas.ActualWidth * dpi);
                int pixelheight = (int)(this.inkcanvas.ActualHeight * dpi);
                // Odd sizes are trimmed by one pixel, and this happens before the zero check, so a
                // width of 1 becomes 0 and is then set back to 1. For example, 1001x601 becomes
                // 1000x600.
                if (pixelwidth % 2 == 1)//奇数
                    pixelwidth -= 1;
                if (pixelheight % 2 == 1)//奇数
                    pixelheight -= 1;
                if (pixelwidth == 0)
                    pixelwidth = 1;
                if (pixelheight == 0)
                    pixelheight = 1;
                // The crop starts at the render's origin and keeps the even-sized area just
                // computed.
                var newBitmapSource = new CroppedBitmap(BitmapFrame.Create(bmp), new Int32Rect(0, 0, pixelwidth, pixelheight));
                //导出的图宽高不为偶数时会出现绿线，因为解码分为yuv420p，需要宽高为2的倍数  ，故强制
                var jpgenc = new JpegBitmapEncoder();
                jpgenc.Frames.Add(BitmapFrame.Create(newBitmapSource));
                // On a write error the message is shown and the window stays open.
                try
                {
                    // FileMode.Create overwrites an existing file of the same name.
                    using (FileStream fs = File.Open(path, FileMode.Create))
                    {
                        jpgenc.Save(fs);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                    return;
                }
                // The window closes only after the file has been written successfully.
                this.Close();
            }
            else
            {
            }
        }
        /// <summary>
        /// 保存,工具栏点击过就关闭
        /// </summary>
        public void SavePic()
        {
            // Ensures the target folder exists before the timestamped path is built.
            if (!Directory.Exists(WinBoardPara.myImageShot)) { Directory.CreateDirectory(WinBoardPara.myImageShot); }

            // PicPath is assigned before the write, so it holds this path even if encoding or
            // writing then throws.
            PicPath = WinBoardPara.myImageShot + "\\" + DateTime.Now.ToString("yyyy-MM-dd_hh-mm-ss") + ".jpg";
            //保存
            RenderTargetBitmap bmp = new RenderTargetBitmap((int)(xgrid.ActualWidth * dpi), (int)(xgrid.ActualHeight * dpi), 96 * dpi, 96 * dpi, PixelFormats.Default);
            bmp.Render(inkcanvas);
            int pixelwidth = (int)(this.inkcanvas.ActualWidth * dpi);
            int pixelheight = (int)(this.inkcanvas.ActualHeight * dpi);
            if (pixelwidth % 2 == 1)//奇数
                pixelwidth -= 1;
            if (pixelheight % 2 == 1)//奇数
                pixelheight -= 1;
            if (pixelwidth == 0)
                pixelwidth = 1;
            if (pixelheight == 0)
                pixelheight = 1;
            var newBitmapSource = new CroppedBitmap(BitmapFrame.Create(bmp), new Int32Rect(0, 0, pixelwidth, pixelheight));
            //导出的图宽高不为偶数时会出现绿线，因为解码分为yuv420p，需要宽高为2的倍数  ，故强制
            var jpgenc = new JpegBitmapEncoder();
            jpgenc.Frames.Add(BitmapFrame.Create(newBitmapSource));
            // Failures here are silently ignored, and the caller gets no signal beyond PicPath
            // already being set.
            try
            {
                FileStream fs = File.Open(PicPath, FileMode.Create);
                jpgenc.Save(fs);
                fs.Close();
            }
            catch (Exception)
            {

            }

        }

        /// <summary>
        /// 加入白板
        /// </summary>
        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// 关闭
        /// </summary>
        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Ratio of the screen DPI to 96, set by GetScreenSnapshot and used to convert between WPF
        /// units and pixels when saving.
        /// </summary>
        private float dpi;
        /// <summary>
        /// 鼠标按下,截图
        /// </summary>
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // All three mouse handlers return at once in NoEdit mode.
            if (NoEdit)//图片模式不显示工具栏
                return;
            StartPoint = e.GetPosition(rootgrid);
            // Once a selection exists, only a press on the ink canvas starts a move; presses
            // anywhere else are ignored and cannot start a new selection.
            if (border.Visibility == Visibility.Visible)//拉伸
            {
                Debug.Print("**********" + e.Source.ToString());
                if (e.Source == inkcanvas)
                {
                    resize = false;
                    move = true;
                    return;
                }
                return;
            }
            resize = true;
            move = false;
            border.Height = 1;
            border.Width = 1;
            // Starts a 1x1 selection at the press point. The right and bottom margins are the
            // remaining window extent, so the margins and size describe the same box.
            border.Margin = new Thickness(StartPoint.X, StartPoint.Y, rootgrid.ActualWidth - StartPoint.X - 1, rootgrid.ActualHeight - StartPoint.Y - 1);
            border.Visibility = Visibility.Visible;
            inkcanvas.DefaultDrawingAttributes.Color = Colors.Red;
        }

        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            if (NoEdit)//图片模式不显示工具栏
                return;
            if (resize && border.Visibility == Visibility.Visible)
            {
                // Normalises drags to the left or upward. For example, start (100,100) and pointer
                // (40,160) give dx -60 and dy 60, so the box begins at (40,100) and is 60x60.
                double dx = e.GetPosition(rootgrid).X - StartPoint.X;
                double dy = e.GetPosition(rootgrid).Y - StartPoint.Y;
                double sx = dx < 0 ? e.GetPosition(rootgrid).X : StartPoint.X;
                double sy = dy < 0 ? e.GetPosition(rootgrid).Y : StartPoint.Y;
                border.Width = Math.Abs(dx);
                border.Height = Math.Abs(dy);
                border.Margin = new Thickness(sx, sy, rootgrid.ActualWidth - sx - Math.Abs(dx), rootgrid.ActualHeight - sy - Math.Abs(dy));
                // The Viewbox follows the border exactly, so the selection shows the matching part
                // of the screenshot.
                vb.Viewbox = new Rect(sx, sy, Math.Abs(dx), Math.Abs(dy));
            }
            else if (move && border.Visibility == Visibility.Visible && !resize)
            {
                // Adds the pointer's movement since the last event to the current offset. The
                // result is then clamped so the whole selection stays inside the window.
                double ndx = border.Margin.Left + (e.GetPosition(rootgrid).X - StartPoint.X);
                double ndy = border.Margin.Top + (e.GetPosition(rootgrid).Y - StartPoint.Y);
                if (ndx < 0)
                {
                    ndx = 0;
                }
                if (ndy < 0)
                {
                    ndy = 0;
                }
                if (ndx + border.ActualWidth > this.ActualWidth)
                {
                    ndx = this.ActualWidth - border.ActualWidth;
                }
                if (ndy + border.ActualHeight > this.ActualHeight)
                {
                    ndy = this.ActualHeight - border.ActualHeight;
                }
                border.Margin = new Thickness(ndx, ndy, this.ActualWidth - ndx - border.ActualWidth, this.ActualHeight - ndy - border.ActualHeight);
                vb.Viewbox = new Rect(ndx, ndy, border.ActualWidth, border.ActualHeight);
                SetToolPanelMargin();
                // StartPoint moves with the pointer on every event, so each move applies only the
                // newest step and does not add it twice.
                StartPoint.X = e.GetPosition(rootgrid).X;
                StartPoint.Y = e.GetPosition(rootgrid).Y;
                ToolPanel.Visibility = Visibility.Visible;
            }
        }
        /// <summary>
        /// 设置工具条位置
        /// </summary>
        private void SetToolPanelMargin()
        {
            // Places a 240x40 toolbar right-aligned with the selection and clamped to the window.
            // For example, x 100 and width 100 give left -40, which becomes 0.
            double x = border.Margin.Left;
            double y = border.Margin.Top;
            double width = border.ActualWidth;
            double height = border.ActualHeight;
            double left = x + width - 240;
            //left位于屏幕可视范围，开始
            if (left < 0)
            {
                left = 0;
            }
            //left位于屏幕可视范围，尾：防止菜单显示不完整
            if (left + 240 > this.ActualWidth)
            {
                left = this.ActualWidth - 240;
            }
            double top;
            // The preferred spot is 5 units below the selection. If there is no room there, the
            // toolbar goes 45 units above it when y exceeds 245; otherwise it sits inside the
            // selection's bottom edge.
            if (y + height <= this.ActualHeight - 45)
            {
                top = y + height + 5;
            }
            else
            {
                if (y > 245)//有区域给工具栏
                {
                    top = y - 45;
                }
                else//已无区域顶部
                {
                    top = y + height - 40;
                }
            }
            // Setting all four margins fixes the panel at exactly 240x40.
            ToolPanel.Margin = new Thickness(left, top, this.ActualWidth - left - 240, this.ActualHeight - top - 40);
        }
        private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (NoEdit)//图片模式不显示工具栏
                return;
            // Ending a resize shows the toolbar with the arrow tool highlighted as the current
            // mode.
            if (resize && border.Visibility == Visibility.Visible)
            {
                resize = false;
                ToolPanel.Visibility = Visibility.Visible;
                BtnArrow.Foreground = SelectBrush;
                BtnPen.Foreground = brush;
                BtnEraser.Foreground = brush;
            }
            // NaN marks that no press is in progress, and both flags are cleared, so stray moves
            // do nothing until the next MouseDown.
            StartPoint.X = double.NaN;
            StartPoint.Y = double.NaN;
            ToolPanel.Visibility = Visibility.Visible;
            resize = false;
            move = false;
            SetToolPanelMargin();
        }

        /// <summary>
        /// True while a new selection is being dragged out; set by MouseDown when no selection is
        /// visible.
        /// </summary>
        private bool resize = false;
        /// <summary>
        /// True while an existing selection is being dragged from the ink canvas.
        /// </summary>
        private bool move;

        private void WriteBoard_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            Stroke stroke = e.Stroke;
            StylusPointCollection s = new StylusPointCollection();
            // The collected stroke is swapped for a rebuilt copy, so only filtered points remain
            // on the canvas.
            inkcanvas.Strokes.Remove(stroke);
            //去掉坐标点里面重复的点
            foreach (var item in stroke.StylusPoints)
            {
                // Drops points where both X and Y are at or below zero.
                if (item.X <= 0 && item.Y <= 0)
                {
                    continue;

                }
                // Skips a point equal to the last one kept, so runs of identical samples collapse
                // into one while pressure is kept.
                if ((s.Count > 0) && (s.Last().X == item.X && s.Last().Y == item.Y))
                {
                    continue;
                }
                s.Add(new StylusPoint(item.X, item.Y, item.PressureFactor));
            }
            Stroke NewStroke = new Stroke(s);
            // The copy takes its colour, width and height from the canvas defaults, which
            // MouseDown sets to red.
            NewStroke.DrawingAttributes.Color = inkcanvas.DefaultDrawingAttributes.Color;
            NewStroke.DrawingAttributes.Height = inkcanvas.DefaultDrawingAttributes.Height;
            NewStroke.DrawingAttributes.Width = inkcanvas.DefaultDrawingAttributes.Width;
            inkcanvas.Strokes.Add(NewStroke);
        }

        /// <summary>
        /// Point is a struct stored in a field, so X and Y can be assigned in place; NaN means no
        /// press is active.
        /// </summary>
        private Point StartPoint = new Point(double.NaN, double.NaN);
    }
}
