/*
 * Shows a QR code image for the Contents string. Build runs both when Contents changes and when
 * the control loads, but only does work once the control is loaded and Contents is non-empty. The
 * bitmap is rendered through QRCodeHelper at roughly the control's current size. A change in size
 * alone does not rebuild it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Cynebex;
using Cynebex.Resource.Resources.WorkArounds;

namespace Cynebex.Resource.Resources.Controls
{
    public partial class QrCodeView : UserControl
    {

        public string Contents
        {
            get { return (string) GetValue(ContentsProperty); }
            set { SetValue(ContentsProperty, value); }
        }

        public static readonly DependencyProperty ContentsProperty = DependencyProperty.Register(
            nameof(Contents), typeof(string), typeof(QrCodeView),
            new PropertyMetadata(null, OnContentsPropertyChanged));


        private static void OnContentsPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as QrCodeView)?.Build();
        }

        public QrCodeView()
        {
            InitializeComponent();
            
            // Covers a Contents value that was set before load, since the property callback
            // returns early at that point.
            Loaded += (s, e) => Build();
        }

        private void Build()
        {
            // ActualWidth and ActualHeight are only meaningful after layout, so building before
            // load is skipped.
            if(!IsLoaded) return;

            if (string.IsNullOrEmpty(Contents))
                return;
            try
            {
                // Each side is at least 100 pixels: an ActualWidth of 80 becomes 100 and 250.7
                // becomes 250. Very small or not yet measured controls still get a readable code
                // this way.
                var bitmap = Cynebex.Resource.Resources.Common.QRCodeHelper.Create(Contents, (int) Math.Max(100, ActualWidth), (int) Math.Max(100, ActualHeight));
                image.Source = Cynebex.Resource.Resources.Common.QRCodeHelper.ChangeBitmapToImageSource(bitmap);
            }
            catch (Exception ex)
            {
                // A failure is only logged, and any previous image stays in place.
                Cynebex.Log.Error("生成二维码出错: " + ex.Message);
            }
        }
    }
}
