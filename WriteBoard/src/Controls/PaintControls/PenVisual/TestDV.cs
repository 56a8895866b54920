/*
 * A DrawingVisual set to aliased edges and unspecified bitmap scaling when it is constructed.
 */
using System.Windows.Media;
namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class TestDV : DrawingVisual
    {
        public TestDV()
        {
            this.VisualBitmapScalingMode = BitmapScalingMode.Unspecified;

            this.VisualEdgeMode = EdgeMode.Aliased;
            
        }
    }
}
