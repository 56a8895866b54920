// Stand-in for Renderer.Core (the Direct3D 9 renderer behind D3DImage, not served): it reports that
// no GPU surface can be set up, so ScreenImage falls back to its software renderer
// (WriteBitmapRender). Only the members D3dRnder calls.
using System;
using System.Windows.Interop;

namespace Renderer.Core
{
    /// <summary>Pixel layouts of a decoded frame.</summary>
    public enum FrameFormat
    {
        YV12 = 0,
        NV12 = 1
    }

    public class D3DImageSource : IDisposable
    {
        /// <summary>No surface exists, so there is no image.</summary>
        public D3DImage ImageSource { get; private set; }

        /// <summary>Always false: no Direct3D device here.</summary>
        public bool SetupSurface(int width, int height, FrameFormat format) => false;

        public void Render(IntPtr y, IntPtr u, IntPtr v, int linesize, bool user)
        {
        }

        public void Render(IntPtr data)
        {
        }

        public void Dispose()
        {
            ImageSource = null;
        }
    }
}
