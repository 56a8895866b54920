/*
 * Defines the contract for frame renderers: SetDevice sizes the renderer and returns its
 * ImageSource, and the Render overloads draw planar or single-buffer frame data.
 */
using System;
using System.Drawing.Drawing2D;
using System.Windows.Media;

namespace Ralnebex.GroupDiscussion.ScreenShare
{
    public interface IRender
    {
        ImageSource SetDevice(int width, int height, string format = "YV12");
        bool Render(IntPtr y, IntPtr u, IntPtr v, int linesize, bool user = false);
         bool Render(IntPtr data, int linesize);
         bool RenderRotate(IntPtr data);
         void Dispose();
         ImageSource GetImageSource();
         int Width();
        int Height();
    }
}
