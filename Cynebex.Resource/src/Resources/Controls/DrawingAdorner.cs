/*
 * A RubberbandAdorner that draws a plain outline for drawing on the canvas rather than selecting
 * items. It turns off the per-move selection pass. It passes mouse-move and mouse-up events back
 * to the DesignerCanvas, which handles the actual drawing.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using System.Windows.Documents;

namespace Cynebex.Resource.Resources.Controls
{
    public class DrawingAdorner : RubberbandAdorner
    {

        public DrawingAdorner(DesignerCanvas designerCanvas, Point? dragStartPoint)
            : base(designerCanvas, dragStartPoint)
        {
            // Clearing the dash array and using a transparent fill changes the base class's
            // dashed, filled selection look into a solid outline.
            rubberband.StrokeDashArray = null;
            rubberband.Fill = Brushes.Transparent;
        }

        /// <summary>
        /// Left empty so that base OnMouseMove still resizes the rectangle but never changes
        /// IsSelected on canvas items.
        /// </summary>
        public override void UpdateSelection()
        {
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            // Release the mouse if it's currently captured.
            if (IsMouseCaptured)
            {
                this.ReleaseMouseCapture();
            }

            // Remove this adorner from the adorner layer.
            AdornerLayer adornerLayer = this.Parent as AdornerLayer;
            if (adornerLayer != null)
            {
                adornerLayer.Remove(this);
            }
            // Inform the designer canvas that the drag has finished.
            designerCanvas.RaiseEvent(e);
        }

        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            // Forwarded before base handling, so the canvas sees each move even when the base
            // marks the event handled.
            designerCanvas.RaiseEvent(e);
            base.OnMouseMove(e);
        }
    }
}
