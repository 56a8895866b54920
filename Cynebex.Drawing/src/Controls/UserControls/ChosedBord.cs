/*
 * Holds one selected ID of type long and raises PropertyChanged named "SelectedID" on every
 * assignment, even when the value is unchanged. Listeners therefore hear about every selection.
 */
using System.ComponentModel;

namespace Cynebex.Drawing.Controls.UserControls
{
    public class ChosedBord : INotifyPropertyChanged
    {
        public long SelectedID
        {
            get { return _SelectedID; }
            set { _SelectedID = value; Notify("SelectedID"); }
        }
        public event PropertyChangedEventHandler PropertyChanged;
        protected void Notify(string propName)
        {
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
        /// <summary>
        /// Starts at -1. The initializer bypasses the setter, so this starting value raises no
        /// notification.
        /// </summary>
        private long _SelectedID = -1;
    }
}
