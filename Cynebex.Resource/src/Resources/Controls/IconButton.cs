/*
 * Button subclass that carries a Material Design icon kind as a bindable property and is styled by
 * a style keyed to its own type.
 */
using MaterialDesignThemes.Wpf;
using System.Windows;
using System.Windows.Controls;

namespace Cynebex.Resource.Resources.Controls
{
    public class IconButton : Button
    {
        public static readonly DependencyProperty KindProperty;

        static IconButton()
        {
            // An unset button reports the enum's default value.
            KindProperty = DependencyProperty.Register("Kind", typeof(PackIconKind), typeof(IconButton), new PropertyMetadata(default(PackIconKind)));

            //覆盖 DefaultStyleKeyProperty
            FrameworkElement.DefaultStyleKeyProperty.OverrideMetadata(typeof(IconButton), new FrameworkPropertyMetadata(typeof(IconButton)));
        }

        /// <summary>
        /// Setting this in XAML or code goes through SetValue, so bindings and styles see the
        /// change.
        /// </summary>
        public PackIconKind Kind
        {
            get { return (PackIconKind)GetValue(KindProperty); }
            set { SetValue(KindProperty, value); }
        }
    }
}
