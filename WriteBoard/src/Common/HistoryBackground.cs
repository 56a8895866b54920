/*
 * Records a background change as two strings, the value before and the value after, so it can sit
 * in the undo/redo history; Clone builds a new record with both strings and the same CommandID.
 */
using System.Windows;
using System.Windows.Controls;

namespace WriteBoard.Common
{
    public class HistoryBackground : HistoryBase
    {
        public HistoryBackground(string backLast, string backNow)
        {
            LastBackground = backLast;
            NowBackground = backNow;
        }
        public string LastBackground;

        public string NowBackground;
        public override HistoryBase Clone()
        {
            // The copy is a separate object that keeps the original's CommandID, so both belong to
            // the same command.
            return new HistoryBackground(LastBackground, NowBackground) { CommandID = CommandID };
        }

        public override void Redo(Panel b)
        {

        }

        public override void Undo(Panel b)
        {

        }
    }
}
