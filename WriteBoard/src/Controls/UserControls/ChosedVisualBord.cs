/*
 * Holds a selection ID as an int, starting at -1, and raises PropertyChanged for SelectedID on
 * every set, even when the new value equals the current one.
 */
using System.ComponentModel;

namespace WriteBoard.Controls.UserControls
{
    public class ChosedVisualBord : INotifyPropertyChanged
    {

        private int _SelectedID = -1;
        public int SelectedID
        {
            get
            {
                return _SelectedID;
            }
            set
            {
                _SelectedID = value;
                Notify("SelectedID");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void Notify(string propName)
        {
            // With no subscribers the event field is null, so nothing is raised.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
