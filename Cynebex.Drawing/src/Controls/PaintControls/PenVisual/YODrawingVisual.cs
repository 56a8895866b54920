/*
 * A DrawingVisual preset to aliased edge rendering and high-quality scaling of bitmaps it draws.
 */
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
  public class YODrawingVisual : DrawingVisual
  {
    public YODrawingVisual()
    {
      this.VisualEdgeMode = EdgeMode.Aliased;
      this.VisualBitmapScalingMode = BitmapScalingMode.HighQuality;
    }
  }
}
