/*
 * Holds the ID of the currently selected page as a long, starting at -1. It raises PropertyChanged
 * for SelectedID on every assignment, so VisualBord instances listening on the shared curID can
 * update their highlight.
 */
using System.ComponentModel;

namespace WriteBoard.Controls.UserControls
{
    public class ChosedBord : INotifyPropertyChanged
    {

        private long _SelectedID = -1;
        public long SelectedID
        {
            get
            {
                return _SelectedID;
            }
            set
            {
                // The value is stored and announced even when it equals the old one, so listeners
                // run again on a repeated assignment.
                _SelectedID = value;
                Notify("SelectedID");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void Notify(string propName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
