/*
 * Observable zoom option that pairs a description with a nullable value. Only Value raises change
 * notifications, and it does so on every set.
 */
using GalaSoft.MvvmLight;
using System;

namespace Ralnebex.Data.Model
{
    public class ZoomLevel : ObservableObject
    {
        public string Description { get; set; }

        private Double? _value;
        public Double? Value
        {
            get { return _value; }
            set
            {
                _value = value;
                RaisePropertyChanged("Value");
            }
        }
    }
}
