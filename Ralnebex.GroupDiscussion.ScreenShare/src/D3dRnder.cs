using System;
using System.Windows.Media;
using System.Runtime.ExceptionServices;
using Renderer.Core;

namespace Ralnebex.GroupDiscussion.ScreenShare
{
    /// <summary>
    /// Renders frames into a Direct3D-backed image source. When skipframe is set, every other frame
    /// is dropped.
    /// </summary>
    class D3dRnder : IRender
    {
        D3DImageSource d3dSource;
        bool skipframe = false;

        /// <summary>
        /// Lets the catch below see corrupted-state exceptions such as access violations, which
        /// .NET 4 otherwise does not deliver to catch blocks.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        public void Dispose()
        {
            try
            {
                if (d3dSource != null)
                {
                   
                    d3dSource.Dispose();
                    d3dSource = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        public ImageSource GetImageSource()
        {
            if (d3dSource != null)
            {
                return d3dSource.ImageSource;
            }
            return null;
        }

        public int Height()
        {
            if (d3dSource == null)
            {
                return 0;
            }
            return (int)d3dSource.ImageSource.Height;
        }

        int render = 0;

        [HandleProcessCorruptedStateExceptions]
        public bool Render(IntPtr y, IntPtr u, IntPtr v, int linesize, bool user)
        {
            try
            {
                // With skipframe, render alternates 0,1,0, so the first frame is skipped, the
                // second drawn, and half the frames reach the surface. Always returns true,
                // whether drawn, skipped or failed.
                if (render < 1 && skipframe)
                {
                    render++;
                    return true;
                }
                render = 0;

                d3dSource?.Render(y,u,v, linesize,user);
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

            return true;
        }

        [HandleProcessCorruptedStateExceptions]
        public bool Render(IntPtr data, int linesize)
        {
            try
            {
                if (render < 1 && skipframe)
                {
                    render++;
                    return true;
                }
                render = 0;

                d3dSource?.Render(data);
                return true;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return true;



        }

        public bool RenderRotate(IntPtr data)
        {
            throw new NotSupportedException();
        }

        [HandleProcessCorruptedStateExceptions]
        public ImageSource SetDevice(int width, int height, string format = "YV12")
        {
            try
            {
               // Screens at least 3000 pixels wide get half-rate rendering; the flag is never set
               // back to false here.
               if (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width >= 3000)
               {
                  skipframe = true;
               }
             

               // A failing Dispose of the old surface is ignored so that a new one can still be
               // created.
               try {
               if (d3dSource != null)
               {
                   d3dSource.Dispose();
               }
               }
               catch (Exception ex) { }


               d3dSource = new D3DImageSource();
               // Any format other than "YV12" or "NV12" keeps this default.
               var fmt = (FrameFormat)13;
               if (format == "YV12")
               {
                   fmt = FrameFormat.YV12;
               }
               if (format == "NV12")
               {
                   fmt = FrameFormat.NV12;
               }


               // Returns null when setup fails or throws.
               if (d3dSource.SetupSurface(width, height, fmt))

               {
                   Console.WriteLine("!!!!!!!!!set" + width + "  " + height + "  " + fmt);
                   return d3dSource.ImageSource;
               }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
            return null;
        }

        public int Width()
        {
            if (d3dSource == null)
            {
                return 0;
            }
            return (int)d3dSource.ImageSource.Width;
        }
    }
}
