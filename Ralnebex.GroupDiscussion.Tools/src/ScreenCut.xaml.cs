/*
 * The constructor captures every monitor into a GDI+ bitmap, shows it as a WPF image and stretches
 * the window over the whole virtual screen. The canvas mouse handlers share start and selecting to
 * draw a rectangle while the left button is held, and show the toolbar only when the drag ends
 * with a non-empty area. SaveClick scales that rectangle from window units to capture pixels,
 * crops the bitmap and writes it out. The capture lives until the window closes, so every save
 * happens before Close.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Drawing = System.Drawing;

namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// Snipping tool: shows a still of the whole desktop, lets the user drag a rectangle and saves
    /// that part as a JPEG to the given path. Escape or Cancel closes without saving.
    /// </summary>
    public partial class ScreenCut : Window
    {
        private readonly string path;
        private readonly Drawing.Bitmap screen;
        /// <summary>
        /// The virtual screen covers all monitors, and its left or top is negative when a monitor
        /// sits left of or above the primary one.
        /// </summary>
        private readonly Drawing.Rectangle bounds = System.Windows.Forms.SystemInformation.VirtualScreen;
        private Point start;
        private bool selecting;

        public ScreenCut(string path, bool btnTextVisibility)
        {
            InitializeComponent();
            this.path = path;
            txtSave.Visibility = txtCancel.Visibility = btnTextVisibility ? Visibility.Visible : Visibility.Collapsed;

            // The desktop is captured before the window shows, so the window itself is not in it.
            screen = new Drawing.Bitmap(bounds.Width, bounds.Height);
            // Copying from the virtual screen's top-left corner puts that corner at pixel 0,0 of
            // the bitmap, even when its screen coordinates are negative.
            using (var g = Drawing.Graphics.FromImage(screen))
            {
                g.CopyFromScreen(bounds.Left, bounds.Top, 0, 0, bounds.Size);
            }
            // The bitmap reaches WPF as BMP bytes in memory; OnLoad makes BitmapImage read all of
            // them during EndInit, so the stream can be disposed right after.
            using (var stream = new MemoryStream())
            {
                screen.Save(stream, Drawing.Imaging.ImageFormat.Bmp);
                stream.Position = 0;
                var image = new BitmapImage();
                image.BeginInit();
                image.CacheOption = BitmapCacheOption.OnLoad;
                image.StreamSource = stream;
                image.EndInit();
                imgScreen.Source = image;
            }
            Left = SystemParameters.VirtualScreenLeft;
            Top = SystemParameters.VirtualScreenTop;
            Width = SystemParameters.VirtualScreenWidth;
            Height = SystemParameters.VirtualScreenHeight;
            Closed += (s, e) => screen.Dispose();
        }

        private void Canvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Presses that land on child elements such as the toolbar buttons are ignored here so
            // their own clicks still work; only the bare canvas or the selection itself starts a
            // new drag.
            if (e.OriginalSource != canvas && e.OriginalSource != selection)
            {
                return;
            }
            start = e.GetPosition(canvas);
            selecting = true;
            toolbar.Visibility = Visibility.Collapsed;
            selection.Visibility = Visibility.Visible;
            UpdateSelection(start);
            // Capturing the mouse keeps MouseMove and MouseLeftButtonUp coming to the canvas while
            // the pointer is outside it during a drag.
            canvas.CaptureMouse();
        }

        private void Canvas_MouseMove(object sender, MouseEventArgs e)
        {
            if (selecting)
            {
                UpdateSelection(e.GetPosition(canvas));
            }
        }

        private void Canvas_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!selecting)
            {
                return;
            }
            selecting = false;
            canvas.ReleaseMouseCapture();
            // A click without a drag leaves a selection under one unit wide or high, which is
            // hidden, and no toolbar is shown.
            if (selection.Width < 1 || selection.Height < 1)
            {
                selection.Visibility = Visibility.Collapsed;
                return;
            }
            Canvas.SetLeft(toolbar, Canvas.GetLeft(selection));
            // The toolbar is placed 4 units below the selection, aligned with its left edge.
            Canvas.SetTop(toolbar, Canvas.GetTop(selection) + selection.Height + 4);
            toolbar.Visibility = Visibility.Visible;
        }

        private void UpdateSelection(Point point)
        {
            // Taking the minimum corner and the absolute differences lets the drag go in any
            // direction: start 100,100 and point 40,160 give a box at 40,100 that is 60 wide and
            // 60 high.
            Canvas.SetLeft(selection, Math.Min(start.X, point.X));
            Canvas.SetTop(selection, Math.Min(start.Y, point.Y));
            selection.Width = Math.Abs(point.X - start.X);
            selection.Height = Math.Abs(point.Y - start.Y);
        }

        private void SaveClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // The selection is in window units; the capture is in screen pixels.
                double sx = bounds.Width / ActualWidth, sy = bounds.Height / ActualHeight;
                // With a 3840 by 2160 capture in a window 1920 by 1080 units in size, sx and sy
                // are 2, so a selection at 10,20 sized 100 by 50 becomes pixels 20,40 sized 200 by
                // 100. Max keeps a tiny selection at least one pixel, and Intersect trims anything
                // past the capture's edges.
                var rect = Drawing.Rectangle.Intersect(new Drawing.Rectangle(
                    (int)(Canvas.GetLeft(selection) * sx), (int)(Canvas.GetTop(selection) * sy),
                    Math.Max(1, (int)(selection.Width * sx)), Math.Max(1, (int)(selection.Height * sy))),
                    new Drawing.Rectangle(0, 0, bounds.Width, bounds.Height));
                // Only the cropped area is copied into a new bitmap, which is disposed after JPEG
                // encoding, so the full capture stays intact.
                using (var part = screen.Clone(rect, screen.PixelFormat))
                {
                    part.Save(path, Drawing.Imaging.ImageFormat.Jpeg);
                }
                Logger.Info("截图已保存：" + path);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            // Close runs whether saving worked or failed, and its Closed handler then disposes the
            // capture.
            Close();
        }

        private void CancelClick(object sender, RoutedEventArgs e) => Close();

        private void Window_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                Close();
            }
        }
    }
}
