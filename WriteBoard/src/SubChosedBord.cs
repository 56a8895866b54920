/*
 * Holds the ID of the page currently shown, starting at -1, and notifies listeners whenever it is
 * set.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using IAWinFX;
using System;
using WriteBoard.Controls.CustomControls;

namespace WriteBoard
{
    public class SubChosedBord : ObservableObject
    {
        public Int64 SelectedID
        {
            get
            {
                return (Int64)_SelectedID;
            }
            set
            {
                _SelectedID = value;
                // Raised on every set, even when the value is unchanged.
                RaisePropertyChanged("SelectedID");

            }
        }
        private Int64 _SelectedID = -1;


    }

}
