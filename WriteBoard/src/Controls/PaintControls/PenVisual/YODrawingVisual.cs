/*
 * A DrawingVisual that draws aliased edges but scales bitmaps with high quality.
 */
using System.Windows.Media;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class YODrawingVisual :DrawingVisual
    {
        public YODrawingVisual()
        {
            this.VisualEdgeMode = EdgeMode.Aliased;
            this.VisualBitmapScalingMode = BitmapScalingMode.HighQuality;

        }
    }
  
}
