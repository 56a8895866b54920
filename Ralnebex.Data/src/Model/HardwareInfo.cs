/*
 * Observable device entry with a name, serial number and bind flag. Only IsBing raises change
 * notifications, and only when its value actually changes, so Name and SerialNumber updates don't
 * reach bindings.
 */
using GalaSoft.MvvmLight;

namespace Ralnebex.Data.Model
{
    public class HardwareInfo: ObservableObject
    {

        public string Name { get; set; }

        public string SerialNumber { get; set; }

        public bool IsBing
        {
            get
            {
                return _isBing;
            }
            set
            {
                if (_isBing != value)
                {
                    _isBing = value;
                    RaisePropertyChanged(nameof(IsBing));
                }
            }
        }
        private bool _isBing = false;

    }
}
