using System;
using System.Runtime.ExceptionServices;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Media.Animation;

namespace Ralnebex.GroupDiscussion.ScreenShare
{
    /// <summary>
    /// Renders packed 24-bit BGR frames into a WriteableBitmap. The YUV Render overload draws
    /// nothing and returns true.
    /// </summary>
    class WriteBitmapRender : IRender
    {
        private WriteableBitmap wbSource;
        private Int32Rect imageSourceRect;

        private int size = 0;

        bool skipframe = false;

        public void Dispose()
        {
            if (wbSource != null)
            {
                wbSource = null;
            }
        }

        public ImageSource GetImageSource()
        {
            return wbSource;
        }
        int render = 0;
        private int w, h;

        public bool Render(IntPtr y, IntPtr u, IntPtr v, int linesize, bool user)
        {
            return true;
        }

        /// <summary>
        /// Lets the catch see access violations from the native copies, which .NET 4 otherwise does
        /// not deliver to catch blocks.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public bool Render(IntPtr data, int linesize)
        {
            try
            {
                // With skipframe, every other frame is dropped, as in D3dRnder.
                if (render < 1 && skipframe)
                {
                    render++;
                    return true;
                }
                render = 0;
                if (wbSource != null)
                {

                    // Writes to BackBuffer and AddDirtyRect must happen between Lock and Unlock.
                    wbSource.Lock();
                    try
                    {
                        for (int i = 0; i < h; i++)
                        {
                            // Source rows are packed at w*3 bytes, while destination rows are
                            // BackBufferStride apart, which may be wider. Example: w 1920 copies 5760
                            // bytes per row, h rows.
                            IntPtr a = wbSource.BackBuffer + i * wbSource.BackBufferStride;
                            IntPtr b = data + i * w * 3;
                            CustomFun.CopyMemory(a, b, (uint)(w * 3));
                        }
                        wbSource.AddDirtyRect(imageSourceRect);
                    }
                    finally
                    {
                        wbSource.Unlock();
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return true;
        }

        /// <summary>
        /// Source rows are width*3 bytes apart and only the first w pixels of each are copied, so
        /// width must be at least w.
        /// </summary>
        public bool Render2(IntPtr data, int width)
        {
            if (render < 1 && skipframe)
            {
                render++;
                return true;
            }
            render = 0;
            if (wbSource != null)
            {

                wbSource.Lock();

                try
                {
                    for (int i = 0; i < h; i++)
                    {
                        IntPtr a = wbSource.BackBuffer + i * wbSource.BackBufferStride;
                        IntPtr b = data + i * width * 3;
                        CustomFun.CopyMemory(a, b, (uint)(w * 3));
                    }
                    wbSource.AddDirtyRect(imageSourceRect);
                }
                catch (Exception ec)
                {
                }
                wbSource.Unlock();

            }

            return true;
        }

        public bool RenderRotate(IntPtr data)
        {
            if (wbSource == null)
            {
                return false;
            }

            // data must hold at least w*h*3 bytes.
            if (data == IntPtr.Zero)
            {
                return false;
            }
            wbSource.Lock();
            for (int i = 0; i < h; i++)
            {
                IntPtr a = wbSource.BackBuffer + i * wbSource.BackBufferStride;
                IntPtr b = data + i * w * 3;
                CustomFun.CopyMemory(a, b, (uint)(w * 3));
            }
            wbSource.AddDirtyRect(imageSourceRect);
            wbSource.Unlock();

            return true;
        }

        public ImageSource SetDevice(int width, int height, string format = "YV12")
        {
            if (SystemParameters.PrimaryScreenWidth >= 3000)
            {
                skipframe = true;
            }


            // The bitmap is created only on the first call. Later calls return it unchanged,
            // keeping the first size and ignoring format.
            if (wbSource == null)
            {
                wbSource = new WriteableBitmap(width, height, 96, 96, System.Windows.Media.PixelFormats.Bgr24, null);
                imageSourceRect = new Int32Rect(0, 0, width, height);
                // Example: 1920x1080 gives 1920*1080*3 = 6,220,800 bytes.
                size = width * height * 3;
                w = width;
                h = height;
            }
            return wbSource;
        }

        public int Width()
        {
            if (wbSource == null)
            {
                return 0;
            }
            return (int)wbSource.Width;
        }

        public int Height()
        {
            if (wbSource == null)
            {
                return 0;
            }
            return (int)wbSource.Height;
        }
    }
}
