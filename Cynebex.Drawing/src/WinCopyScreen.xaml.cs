/*
 * Shows a frozen capture of the whole virtual screen as a full-window background, lets the user
 * drag out or move a selection rectangle over it, draw red ink inside it, and save the result as a
 * JPEG. The constructor takes the capture and sizes the window, and the mouse handlers on rootgrid
 * then keep border, vb's viewbox and the tool panel in step through the resize, move and
 * StartPoint fields. Ink strokes are cleaned as they are collected. Saving renders inkcanvas
 * scaled by the capture's DPI factor and crops it to even pixel sizes. With NoEdit set, the
 * selection covers the whole window, the mouse handlers do nothing, and a reduced tool panel
 * appears after a short delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.IO;
using System.Windows.Media.Animation;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing
{
    /// <summary>
    /// WinCopyScreen.xaml 的交互逻辑
    /// </summary>
    public partial class WinCopyScreen : Window
    {
        /// <summary>
        /// Grey foreground for the tool buttons that are not the active editing mode.
        /// </summary>
        private readonly SolidColorBrush brush = new(Color.FromRgb(126, 126, 126));
        /// <summary>
        /// Blue foreground marking the active tool button.
        /// </summary>
        private readonly SolidColorBrush SelectBrush = new(Color.FromRgb(72, 127, 247));
        /// <summary>
        /// Mouse position where the current drag began; NaN in both coordinates means no drag is in
        /// progress.
        /// </summary>
        private Point StartPoint = new Point(double.NaN, double.NaN);
        /// <summary>
        /// NoEdit makes the mouse handlers return at once; resize and move record whether a drag
        /// creates a new selection or shifts the existing one.
        /// </summary>
        private bool NoEdit, resize, move;
        /// <summary>
        /// Screen x coordinate used in NoEdit mode to centre the tool panel; it is converted to
        /// window coordinates by subtracting Left.
        /// </summary>
        private double ScreenShotLeft;
        /// <summary>
        /// Ratio of the capture's horizontal DPI to 96, used to convert capture pixels to WPF units
        /// and back.
        /// </summary>
        private float dpi;
        //关键代码，截图和释放
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        public static extern bool DeleteObject(IntPtr hObject);
        /// <summary>      
        /// System.Drawing.Bitmap转换为System.Windows.Media.Imaging.BitmapImage  
        /// </summary>   
        private BitmapImage BitmapToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            // Saving in the bitmap's own RawFormat and using CacheOption OnLoad makes the image
            // decode fully during EndInit, so the stream can be disposed. Freezing then lets the
            // image be used from other threads.
            BitmapImage bitmapImg = new();
            // using语句可以确保即使出现异常也可以调用Disposer方法，Dispose可以清理内存。  
            using (MemoryStream ms = new())
            {
                bitmap.Save(ms, bitmap.RawFormat);
                bitmapImg.BeginInit();
                bitmapImg.StreamSource = ms;
                bitmapImg.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImg.EndInit();
                bitmapImg.Freeze();
            }          
            return bitmapImg;
        }

        /// <summary>      
        /// System.Drawing.Bitmap转换为System.Windows.Media.Imaging.BitmapSource  
        /// </summary>   
        private BitmapSource BitmapToBitmapSource(System.Drawing.Bitmap bitmap)
        {
            // GetHbitmap creates a GDI bitmap handle that the caller owns; DeleteObject releases
            // it once WPF has built its source from it, otherwise every conversion would keep a
            // GDI object alive.
            IntPtr ip = bitmap.GetHbitmap();
            BitmapSource bitmapsource = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
              ip, IntPtr.Zero, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

            DeleteObject(ip);
            return bitmapsource;
        }

        /// <summary>
        /// Returns a 24-bit copy of all monitors. As a side effect it sets Width, Height, Left and
        /// Top so the window covers the whole virtual screen. Returns null if any step throws, and
        /// the window size is then left as it was.
        /// </summary>
        public System.Drawing.Bitmap GetScreenSnapshot()
        {
            try
            {
                System.Drawing.Rectangle rctScreen = System.Windows.Forms.SystemInformation.VirtualScreen;

                System.Drawing.Bitmap dstBmp = new(rctScreen.Width, rctScreen.Height, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                using (System.Drawing.Graphics srcGra = System.Drawing.Graphics.FromImage(dstBmp))
                {
                    srcGra.CopyFromScreen(rctScreen.X, rctScreen.Y, 0, 0, rctScreen.Size, System.Drawing.CopyPixelOperation.SourceCopy);
                    // Example: a 3840x1080 virtual screen captured at 144 DPI gives dpi 1.5, so
                    // the window becomes 2560x720 WPF units.
                    dpi = srcGra.DpiX / 96;
                }
                Width = rctScreen.Width / dpi;
                Height = rctScreen.Height / dpi;
                Left = rctScreen.Left/dpi;
                Top = rctScreen.Top/dpi;
                return dstBmp;
            }
            catch (Exception)
            {

            }
            return null;
        }

        /// <summary>
        /// The capture runs in the constructor, before the window is shown, so the window itself
        /// does not appear in it. If the capture fails, xgrid keeps its original background.
        /// </summary>
        public WinCopyScreen()
        {
            InitializeComponent();
            System.Drawing.Bitmap bmp = GetScreenSnapshot();
            if (bmp != null)
            {
                ImageSource source = BitmapToBitmapSource(bmp);
                source.Freeze();
                // The source is frozen before it goes into the brush, so it can no longer change.
                this.xgrid.Background = new ImageBrush(source);
            }
        }
        /// <summary>
        /// Chains to the parameterless constructor, so the screen is captured and the window sized
        /// before the mode and offset are stored.
        /// </summary>
        public WinCopyScreen(bool imageshot, double left=0):this()
        {
            NoEdit = imageshot;
            ScreenShotLeft = left;
        }

        /// <summary>
        /// vb paints xgrid, the captured screen, and its Viewbox is kept equal to the selection
        /// rectangle so that region shows through. In NoEdit mode the whole window is treated as
        /// selected.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            vb.Visual = xgrid;
            if (NoEdit)
            {
                border.Visibility = Visibility.Visible;              
                CanvasMask.Visibility = Visibility.Hidden;
                border.Width = ActualWidth;
                border.Height = ActualHeight;
                vb.Viewbox = new Rect(0, 0, ActualWidth, ActualHeight);
                DoubleAnimation da = new DoubleAnimation
                {
                    From = 1,
                    To = 0.6,
                    Duration = TimeSpan.FromMilliseconds(500)
                };

                // Centres stf on the middle of the window.
                stf.CenterX = ActualWidth / 2;
                stf.CenterY = ActualHeight / 2;

                // Waits 500 ms on a worker thread and then changes the tool panel on the UI thread
                // through Dispatcher.Invoke, because controls may only be touched from the thread
                // that owns them.
                Thread t = new Thread(() =>
                {
                    Thread.Sleep(500);
                    Dispatcher.Invoke(() =>
                    {
                        BtnArrow.Visibility = Visibility.Hidden;
                        BtnPen.Visibility = Visibility.Hidden;
                        BtnEraser.Visibility = Visibility.Hidden;
                        ToolPanel.Width = 120;
                        ToolPanel.HorizontalAlignment = HorizontalAlignment.Left;
                        ToolPanel.VerticalAlignment = VerticalAlignment.Bottom;
                        // The bottom margin is at least 100. It is raised when the window is
                        // taller than the main screen; for example, ActualHeight 2160 with
                        // MainScreenHeight 1080 gives 1180.
                        var Top = 100.0;
                        if (Top < this.ActualHeight - DoubleScreenOperation.MainScreenHeight + 100)
                        {
                            Top = this.ActualHeight - DoubleScreenOperation.MainScreenHeight + 100;
                        }
                        // Centres the 120-wide panel (hence the 60) on a primary-screen-wide area
                        // starting at ScreenShotLeft. Example: ScreenShotLeft 0, Left -1920 and a
                        // 1920 primary width give 0 + 1920 + 960 - 60 = 2820.
                        var left = ScreenShotLeft - this.Left + SystemParameters.FullPrimaryScreenWidth / 2 - 60;

                        ToolPanel.Margin = new Thickness(left, 0, 0, Top);
                        ToolPanel.Visibility = Visibility.Visible;
                    });
                });
                t.Start();
            }
        }
        /// <summary>
        /// Arrow mode turns off ink editing. Each tool handler sets inkcanvas's mode and colours
        /// only its own button blue.
        /// </summary>
        private void BtnArrow_Click(object sender, RoutedEventArgs e)
        {
            inkcanvas.EditingMode = InkCanvasEditingMode.None;
            BtnArrow.Foreground = SelectBrush;
            BtnPen.Foreground = brush;
            BtnEraser.Foreground = brush;
        }

        private void BtnPen_Click(object sender, RoutedEventArgs e)
        {
            inkcanvas.EditingMode = InkCanvasEditingMode.Ink;
            BtnPen.Foreground = SelectBrush;
            BtnArrow.Foreground = brush;
            BtnEraser.Foreground = brush;
        }

        private void BtnEraser_Click(object sender, RoutedEventArgs e)
        {
            inkcanvas.EditingMode = InkCanvasEditingMode.EraseByStroke;
            BtnEraser.Foreground = SelectBrush;
            BtnArrow.Foreground = brush;
            BtnPen.Foreground = brush;
        }
        /// <summary>
        /// Accepts OK or Yes from the dialog. After a successful write the window closes; if the
        /// write fails, the error is shown and the window stays open.
        /// </summary>
        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
          
            System.Windows.Forms.SaveFileDialog sfd = new()
            {
                CheckFileExists = false,
                Filter = "图片(*.jpg)|*.jpg",
                FileName = DateTime.Now.ToString("yyyy-MM-dd_hh-mm-ss")
            };
            var isok = sfd.ShowDialog();
            if (isok == System.Windows.Forms.DialogResult.OK || isok == System.Windows.Forms.DialogResult.Yes)
            {
                var path = sfd.FileName;
                // The render target covers xgrid at dpi scale, so one WPF unit maps to dpi pixels.
                // Only inkcanvas is drawn into it.
                RenderTargetBitmap result = new RenderTargetBitmap((int)(xgrid.ActualWidth * dpi), (int)(xgrid.ActualHeight * dpi), 96 * dpi, 96 * dpi, PixelFormats.Default);
                result.Render(inkcanvas);
                var inkw = (int)(inkcanvas.ActualWidth * dpi);
                var inkh = (int)(inkcanvas.ActualHeight * dpi);
                // Pixel sizes are rounded down to even numbers and kept at least 1. Example: a
                // 301-unit width at dpi 1.5 gives 451 pixels, which becomes 450.
                if (inkw % 2 == 1)
                {
                    inkw--;
                }

                if (inkh % 2 == 1)
                {
                    inkh--;
                }

                if (inkw == 0)
                {
                    inkw = 1;
                }

                if (inkh == 0)
                {
                    inkh = 1;
                }

                // Crops from the top-left corner to the ink canvas's own pixel size.
                BitmapSource resizeresult = new CroppedBitmap(BitmapFrame.Create(result), new Int32Rect(0, 0, inkw, inkh));
                JpegBitmapEncoder resultimgEncoder = new JpegBitmapEncoder();
                resultimgEncoder.Frames.Add(BitmapFrame.Create(resizeresult));
                try
                {
                    // FileMode.Create overwrites an existing file. Write errors are shown to the
                    // user and the window stays open.
                    using (FileStream fs = File.Open(path, FileMode.Create))
                    {
                        resultimgEncoder.Save(fs);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(this, ex.Message);
                    return;
                }
                this.Close();
            }
        }
        /// <summary>
        /// Same rendering as BtnSave_Click, but it writes to a timestamped file in
        /// WinBoardPara.myImageShot, creating that folder if needed, and records the path in
        /// PicPath without closing the window. Exceptions while writing are caught and discarded,
        /// so the method returns normally either way.
        /// </summary>
        public void SavePic()
        {
            if (!Directory.Exists(Cynebex.Drawing.Common.Utility.WinBoardPara.myImageShot))
            {
                Directory.CreateDirectory(Cynebex.Drawing.Common.Utility.WinBoardPara.myImageShot);
            }
            PicPath=Cynebex.Drawing.Common.Utility.WinBoardPara.myImageShot + "\\" + DateTime.Now.ToString("yyyy-MM-dd_hh-mm-ss") + ".jpg";

            RenderTargetBitmap result = new RenderTargetBitmap((int)(xgrid.ActualWidth * dpi), (int)(xgrid.ActualHeight * dpi), 96 * dpi, 96 * dpi, PixelFormats.Default);
            result.Render(inkcanvas);
            var inkw = (int)(inkcanvas.ActualWidth * dpi);
            var inkh = (int)(inkcanvas.ActualHeight * dpi);
            if (inkw % 2 == 1)
            {
                inkw--;
            }

            if (inkh % 2 == 1)
            {
                inkh--;
            }

            if (inkw == 0)
            {
                inkw = 1;
            }

            if (inkh == 0)
            {
                inkh = 1;
            }

            BitmapSource resizeresult = new CroppedBitmap(BitmapFrame.Create(result), new Int32Rect(0, 0, inkw, inkh));
            JpegBitmapEncoder resultimgEncoder = new JpegBitmapEncoder();
            resultimgEncoder.Frames.Add(BitmapFrame.Create(resizeresult));
            try
            {
                FileStream fs = File.Open(PicPath, FileMode.Create);
                resultimgEncoder.Save(fs);
                fs.Close();
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// Path of the last file chosen by SavePic; empty until SavePic runs.
        /// </summary>
        public string PicPath = "";

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {          
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// A press on inkcanvas while a selection exists starts a move. Any press when there is no
        /// selection starts a new one. A press elsewhere while a selection exists only records
        /// StartPoint.
        /// </summary>
        private void Grid_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (NoEdit)
            {
                return;
            }
            StartPoint = e.GetPosition(this.rootgrid);
            if (border.Visibility == Visibility.Visible)
            {
                if(e.Source== inkcanvas)
                {
                    resize = false;
                    move = true;
                }
            }
            else
            {
                resize = true;
                move = false;
                border.Height = 1;
                border.Width = 1;
                // The right and bottom margins are computed so the border stays 1x1 at the press
                // point inside rootgrid.
                border.Margin = new Thickness(StartPoint.X, StartPoint.Y, this.rootgrid.ActualWidth - StartPoint.X - 1, this.rootgrid.ActualHeight - StartPoint.Y - 1);
                border.Visibility = Visibility.Visible;
                // Red is set each time a new selection starts, so every new selection draws in
                // red.
                inkcanvas.DefaultDrawingAttributes.Color = Colors.Red;                
            }
        }

        private void Grid_MouseMove(object sender, MouseEventArgs e)
        {
            if (NoEdit)
            {
                return;
            }
            // While resizing, the rectangle spans from StartPoint to the cursor in any direction.
            // Example: start (200,150), cursor (120,190) gives w -80, h 40, left 120, top 150,
            // size 80x40.
            if (resize && border.Visibility == Visibility.Visible)
            {
                double w = e.GetPosition(this.rootgrid).X - StartPoint.X;
                double h = e.GetPosition(this.rootgrid).Y - StartPoint.Y;
                double l = w < 0 ? e.GetPosition(this.rootgrid).X : StartPoint.X;
                double t = h < 0 ? e.GetPosition(this.rootgrid).Y : StartPoint.Y;
                border.Width = Math.Abs(w);
                border.Height = Math.Abs(h);
                border.Margin = new Thickness(l, t, rootgrid.ActualWidth - l - Math.Abs(w), rootgrid.ActualHeight - t - Math.Abs(h));
                vb.Viewbox = new Rect(l, t, Math.Abs(w), Math.Abs(h));
            }
            else if (move && border.Visibility == Visibility.Visible&&!resize)
            {
                // The offset since the last event is added to the border's position, which is then
                // clamped so the rectangle stays inside the window.
                double l = border.Margin.Left + (e.GetPosition(this.rootgrid).X - StartPoint.X);
                double t = border.Margin.Top + (e.GetPosition(this.rootgrid).Y - StartPoint.Y);
                if (l < 0)
                {
                    l = 0;
                }
                if (t < 0)
                {
                    t = 0;
                }
                if (l + border.ActualWidth > this.ActualWidth)
                {
                    l = this.ActualWidth - border.ActualWidth;
                }
                if (t + border.ActualHeight > this.ActualHeight)
                {
                    t = this.ActualHeight - border.ActualHeight;
                }
                border.Margin = new Thickness(l, t, this.ActualWidth - l - border.ActualWidth, this.ActualHeight - t - border.ActualHeight);
                vb.Viewbox = new Rect(l, t, border.ActualWidth, border.ActualHeight);
                SetToolPanelMargin();
                // StartPoint moves to the cursor after each step, so the next event adds only the
                // new offset.
                StartPoint.X = e.GetPosition(this.rootgrid).X;
                StartPoint.Y = e.GetPosition(this.rootgrid).Y;
                ToolPanel.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Places a 240x40 tool panel with its right edge on the selection's right edge, clamped to
        /// the window. It goes 5 below the selection if that fits within 45 of the window bottom,
        /// otherwise 45 above it when top exceeds 245, otherwise inside the selection's bottom.
        /// Example: window 1080 high, top 900, height 160 gives 1060 &gt; 1035 and top &gt; 245, so
        /// t = 855.
        /// </summary>
        private void SetToolPanelMargin()
        {
            var left = border.Margin.Left;
            var top = border.Margin.Top;
            var width = border.ActualWidth;
            var height = border.ActualHeight;
            var l = left + width - 240;
            if (l < 0)
            {
                l = 0;
            }
            if (l + 240 > this.ActualWidth)
            {
                l = this.ActualWidth - 240;
            }
            double t;
            if (top + height <= this.ActualHeight - 45)
            {
                t = top + height + 5;
            }
            else if (top > 245)
            {
                t = top - 45;
            }
            else
            {
                t = top + height - 40;
            }
            ToolPanel.Margin = new Thickness(l, t, this.ActualWidth - l - 240, this.ActualHeight - t - 40);
        }

        private void Grid_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (NoEdit)
            {
                return;
            }
            // Finishing a drag that created the selection makes the arrow tool the highlighted
            // one.
            if (resize && border.Visibility == Visibility.Visible)
            {
                resize = false;
                ToolPanel.Visibility = Visibility.Visible;
                BtnArrow.Foreground = SelectBrush;
                BtnPen.Foreground = brush;
                BtnEraser.Foreground = brush;
            }
            // Every release ends any drag: StartPoint returns to NaN, both flags clear, and the
            // panel is shown and repositioned.
            StartPoint.X = double.NaN;
            StartPoint.Y = double.NaN;
            ToolPanel.Visibility = Visibility.Visible;
            resize = false;
            move = false;
            SetToolPanelMargin();
        }

        /// <summary>
        /// Replaces the collected stroke with a rebuilt one. Points are kept if either coordinate
        /// is positive, and a point equal to the previously kept one is skipped. Pressure is kept,
        /// and colour, width and height are copied from the canvas defaults.
        /// </summary>
        private void WriteBoard_StrokeCollected(object sender, InkCanvasStrokeCollectedEventArgs e)
        {
            var newStroke = e.Stroke;
            StylusPointCollection points = new StylusPointCollection();
            // The original stroke is removed before the copy is added, so only the filtered stroke
            // stays on the canvas.
            inkcanvas.Strokes.Remove(newStroke);
            foreach (var point in newStroke.StylusPoints)
            {            
                //在客户端过滤掉错误的点
                if (point.X > 0 || point.Y > 0)
                {
                    if(points.Count>0)
                    {
                        if(points.Last().X==point.X)
                        {
                              if (points.Last().Y == point.Y)
                            {
                                continue;
                            }
                        }
                    }
                   
                    points.Add(new StylusPoint(point.X, point.Y, point.PressureFactor));
                }
            }
            
            var stroke = new Stroke(points);
            stroke.DrawingAttributes.Color = inkcanvas.DefaultDrawingAttributes.Color;
            stroke.DrawingAttributes.Height = inkcanvas.DefaultDrawingAttributes.Height;
            stroke.DrawingAttributes.Width = inkcanvas.DefaultDrawingAttributes.Width;
            this.inkcanvas.Strokes.Add(stroke);
        }
    }
}
