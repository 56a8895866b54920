using GalaSoft.MvvmLight;

namespace Ralnebex.GroupDiscussion.Models
{
    /// <summary>
    /// One group tile: the group's name, the stream shown now (Address), the group's own stream
    /// (BackAddress), its IP and whether the tile plays sound.
    /// </summary>
    public class AddressInfo : ObservableObject
    {
        private string _groupName;
        public string GroupName
        {
            get { return _groupName; }
            set { Set(() => GroupName, ref _groupName, value); }
        }

        private string _address;
        public string Address
        {
            get { return _address; }
            set { Set(() => Address, ref _address, value); }
        }

        private string _backAddress;
        public string BackAddress
        {
            get { return _backAddress; }
            set { Set(() => BackAddress, ref _backAddress, value); }
        }

        private string _ip;
        public string IP
        {
            get { return _ip; }
            set { Set(() => IP, ref _ip, value); }
        }

        private bool _isPlayAudio;
        public bool IsPlayAudio
        {
            get { return _isPlayAudio; }
            set { Set(() => IsPlayAudio, ref _isPlayAudio, value); }
        }
    }
}
