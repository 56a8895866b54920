/*
 * Undo record for panning the board. Undo puts the panel's Canvas Left and Top back to LastX and
 * LastY, and Redo moves them to NowX and NowY, which the caller sets after construction.
 */
using System.Windows;
using System.Windows.Controls;
using WriteBoard.Controls.PaintControls.PenVisual;

namespace WriteBoard.Common
{
    public class HistoryRoam : HistoryBase
    {
        public double LastX;
        public double LastY;
        public double NowX;
        public double NowY;

        public HistoryRoam(double x, double y)
        {
            LastX = x;
            LastY = y;
        }

        public override HistoryBase Clone()
        {
            // The clone copies CommandID and both positions.
            return new HistoryRoam(LastX, LastY) { CommandID = CommandID, NowX = NowX, NowY = NowY };
        }

        public override void Redo(Panel b)
        {
            Canvas.SetLeft(b, NowX);
            Canvas.SetTop(b, NowY);
        }

        public override void Undo(Panel b)
        {
            Canvas.SetLeft(b, LastX);
            Canvas.SetTop(b, LastY);
        }
    }

}
