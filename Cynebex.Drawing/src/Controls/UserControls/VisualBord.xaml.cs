/*
 * A selectable page thumbnail that shows its number and a check box. Every instance subscribes to
 * one shared static ChosedBord. When its SelectedID changes, each instance compares the ID against
 * its own Tag and shows or hides the scb highlight. Selected keeps the check box, outline stroke
 * and number color in step. Dispose unsubscribes from the shared object and clears the brush.
 */
using GalaSoft.MvvmLight.Messaging;
using Cynebex.Drawing.Controls.CustomControls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.UserControls
{
    public partial class VisualBord : ContentControl, IDisposable
    {
        /// <summary>
        /// Static and shared by all instances, so one assignment to SelectedID notifies every live
        /// thumbnail.
        /// </summary>
        public static UserControls.ChosedBord curID = new UserControls.ChosedBord();

        public VisualBord()
        {
            InitializeComponent();

            // The static object's event holds a reference to this instance until Dispose removes
            // the handler.
            curID.PropertyChanged += CurID_PropertyChanged;
        }

        private void CurID_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Tag must hold text that parses as a long. For example, Tag "3" with SelectedID 3
            // shows the highlight, and any other ID hides it.
            if (long.Parse(this.Tag.ToString()) == curID.SelectedID)
            {
                this.scb.Opacity = 1;
            }
            else
            {
                this.scb.Opacity = 0;
            }
        }

        bool _Selected;
        public bool Selected
        {
            get
            {
                return _Selected;
            }
            set
            {
                // This guard stops the loop in which setting IsChecked fires Checked, whose
                // handler sets Selected again with the same value.
                if (value != _Selected)
                {
                    _Selected = value;
                    this.BordSeleted.IsChecked = value;
                    this.ImgPage.StrokeThickness = value ? 2 : 0;
                    if (value)
                    {
                        this.TxtNum.Foreground = Brushes.DarkOrange;
                    }
                    else
                    {
                        // This gray is the number color used while the thumbnail is not selected.
                        this.TxtNum.Foreground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(158, 159, 165));
                    }

                }
            }
        }

        int _Index;
        public int Index
        {
            get
            {
                return _Index;
            }
            set
            {
                _Index = value;
                // Shows the index as the visible page number.
                this.TxtNum.Text = _Index.ToString();
            }
        }

        private void BordSeleted_Checked(object sender, RoutedEventArgs e)
        {
            Selected = true;
        }

        private void BordSeleted_Unchecked(object sender, RoutedEventArgs e)
        {
            Selected = false;
        }

        #region IDisposable Support
        private bool disposedValue = false; // 要检测冗余调用

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    try
                    {
                        (this.ImgPage.Fill as VisualBrush).Visual = null;
                        this.ImgPage.Fill = null;
                        curID.PropertyChanged -= CurID_PropertyChanged;
                    }
                    catch (Exception)
                    {

                    }
                }

                // Set even when disposing is false, so later calls do nothing.
                disposedValue = true;
            }
        }

        // 添加此代码以正确实现可处置模式。
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
