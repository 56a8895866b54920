using System.IO;

namespace Cynebex.Drawing.Properties
{
    /// <summary>
    /// The library's embedded resources: brushpng, the 32x32 tip of the brush pen (tinted by
    /// RalnebexInkCanvas.SetBrushColor).
    /// </summary>
    internal static class Resources
    {
        internal static byte[] brushpng
        {
            get
            {
                using (var stream = typeof(Resources).Assembly.GetManifestResourceStream("Cynebex.Drawing.Properties.brushpng.png"))
                using (var ms = new MemoryStream())
                {
                    stream.CopyTo(ms);
                    return ms.ToArray();
                }
            }
        }
    }
}
