/*
 * Page thumbnail that shows a page number and a selection state. One static ChosedBord is shared
 * by every instance, and each instance subscribes to it in its constructor. An instance shows its
 * scb overlay only when the shared SelectedID equals its own Tag parsed as a long. Selected is
 * kept in step with the BordSeleted toggle. Dispose unsubscribes the instance and clears the page
 * brush.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace WriteBoard.Controls.UserControls
{
    /// <summary>
    /// VisualBord.xaml 的交互逻辑
    /// </summary>
    public partial class VisualBord : ContentControl, IDisposable
    {
        #region 成员变量和构造
        #region 选中对象
        private bool disposedValue = false;

        /// <summary>
        /// This object is static, so one assignment to SelectedID notifies every live VisualBord.
        /// Each instance stays referenced by this event until it is disposed.
        /// </summary>
        public static ChosedBord curID = new ChosedBord();
        #endregion
        private bool _Selected = false;

        private int _Index = 0;

        public VisualBord()
        {
            this.InitializeComponent();
            curID.PropertyChanged += CurID_PropertyChanged;
        }
        #endregion

        private void CurID_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Tag must hold text that parses as a long, or this line throws. For example, a Tag of
            // "3" with SelectedID 3 sets opacity to 1.
            if (curID.SelectedID == Int64.Parse(this.Tag.ToString()))
            {
                scb.Opacity = 1;
            }
            else
            {
                scb.Opacity = 0;
            }
        }

        #region 是否选中，
        public bool Selected
        {
            get
            {
                return _Selected;
            }
            set
            {
                // Setting IsChecked raises Checked or Unchecked, which sets Selected again with
                // the same value. This check makes that second call return at once.
                if (!value.Equals(_Selected))
                {
                    _Selected = value;
                    BordSeleted.IsChecked = value;
                    ImgPage.StrokeThickness = (value ? 2 : 0);
                    if (value)
                        TxtNum.Foreground = Brushes.DarkOrange;
                    else
                        TxtNum.Foreground = new SolidColorBrush(Color.FromRgb(158, 159, 165));
                }
            }
        }
        #endregion
        #region 页码
        public int Index
        {
            get
            {
                return _Index;
            }
            set
            {
                _Index = value;
                // Index only drives the number shown; selection is matched by Tag.
                TxtNum.Text = _Index.ToString();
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
        #endregion
        #region IDispose 实现
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    try
                    {
                        ((VisualBrush)ImgPage.Fill).Visual = null;
                        ImgPage.Fill = null;
                        curID.PropertyChanged -= CurID_PropertyChanged;
                    }
                    catch (Exception er)
                    {
                    }
                }

                // After this is set, repeated Dispose calls do nothing.
                disposedValue = true;
            }
        }
        /// <summary>
        /// 释放需要的资源
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
