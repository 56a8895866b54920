/*
 * A DrawingVisual preset to aliased edges and unspecified bitmap scaling.
 */
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
  public class TestDV : DrawingVisual
  {
    public TestDV()
    {
      VisualBitmapScalingMode = BitmapScalingMode.Unspecified;
      VisualEdgeMode = EdgeMode.Aliased;
    }
  }
}
