/*
 * Templated title bar with an icon (Source) and a Title. Its default style is looked up by the
 * TitleBar type. One shared static command handles mouse-button events from template parts. The
 * Tag of the part that raised the event decides the action: "DragMove" drags the window while the
 * left button is down, and "Close" closes the window. Any other or missing Tag does nothing.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using GalaSoft.MvvmLight.Command;

namespace Cynebex.Resource.Resources.Controls
{
    public class TitleBar : System.Windows.Controls.ContentControl
    {

        public static readonly DependencyProperty SourceProperty =
            DependencyProperty.Register("Source", typeof(ImageSource), typeof(TitleBar), new PropertyMetadata(null));
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(TitleBar), new PropertyMetadata(null));
        /// <summary>
        /// Points the default style key at TitleBar so WPF uses the theme style for this type, not
        /// the ContentControl one.
        /// </summary>
        static TitleBar()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(TitleBar), new FrameworkPropertyMetadata(typeof(TitleBar)));
        }

        /// <summary>
        /// 图标
        /// </summary>
        public ImageSource Source
        {
            get { return (ImageSource)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        /// <summary>
        /// 标题
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        private static RelayCommand<MouseButtonEventArgs> _MouseButtonCommand;
        /// <summary>
        /// Created lazily on first access and shared by every TitleBar instance, since both the
        /// field and the handler are static.
        /// </summary>
        public static RelayCommand<MouseButtonEventArgs> MouseButtonCommand
        {
            get
            {
                if (_MouseButtonCommand == null)
                {
                    _MouseButtonCommand = new RelayCommand<MouseButtonEventArgs>(OnMouseButtonCommand);
                }
                return _MouseButtonCommand;
            }
        }

        /// <summary>
        /// e.Source is the element the event came from; a source that is not a FrameworkElement is
        /// ignored.
        /// </summary>
        private static void OnMouseButtonCommand(MouseButtonEventArgs e)
        {
            var Sender = e.Source as FrameworkElement;
            if (Sender == null) return;
            if (Sender.Tag != null)
            {
                string Ss = Sender.Tag.ToString();
                switch (Ss)
                {
                    case "DragMove":
                        // Window.DragMove throws unless the left button is pressed, hence the
                        // check.
                        if (e.LeftButton == MouseButtonState.Pressed)
                        {
                            var Wind = Window.GetWindow(Sender);
                            Wind.DragMove();
                        }
                        break;
                    // Closes the containing window whichever mouse button raised the event.
                    case "Close":
                        var Wind2 = Window.GetWindow(Sender);
                        Wind2.Close();
                        break;
                }
            }
        }
    }
}
