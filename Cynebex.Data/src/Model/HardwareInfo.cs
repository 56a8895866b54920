/*
 * Two small bindable models: a hardware binding record and a zoom option. Only IsBing and Value
 * raise change notifications. Name, SerialNumber and Description are plain properties, so bound
 * views do not see later changes to them.
 */
namespace Cynebex.Data.Model
{
    /// <summary>
    /// 硬件绑定信息
    /// </summary>
    public class HardwareInfo : GalaSoft.MvvmLight.ObservableObject
    {
        private bool _isBing = false;
        /// <summary>
        /// 硬件名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 硬件序列号
        /// </summary>
        public string SerialNumber { get; set; }
        /// <summary>
        /// 是否已绑定
        /// </summary>
        public bool IsBing
        {
            get { return _isBing; }
            set {
                // Notifies only on an actual change, so repeated equal assignments stay silent.
                if(_isBing!=value)
                {
                    _isBing = value;
                    RaisePropertyChanged("IsBing");
                }
            }
        }
    }

    /// <summary>
    /// 缩放比例
    /// </summary>
    public class ZoomLevel:GalaSoft.MvvmLight.ObservableObject
    {
        private double? _value;
        /// <summary>
        /// 描述
        /// </summary>
        public string Description { get; set; }
        /// <summary>
        /// 值
        /// </summary>
        public double? Value {
            get { return _value; }
            // Unlike IsBing, this raises on every assignment, even of the same value.
            set {
                _value = value;
                RaisePropertyChanged("Value");
            }
        }
        
    }
}
