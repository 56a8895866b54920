/*
 * An element that draws nothing. Its serialized snapshot carries only its Id.
 */
using System.Windows.Media;
using WriteBoard.Common;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class NoneElement : BaseElement
    {
        public override WriteBoard.Common.PropertyVisualBase GetProperty()
        {
            PropertyVisualNone returnob = new PropertyVisualNone
            {
                ID = this.Id
            };

            return returnob;
        }
        public override void Draw(DrawingContext dc)
        {
        }
    }
}
