using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.CustomControls
{
    /// <summary>
    /// Follow steps 1a or 1b and then 2 to use this custom control in a XAML file.
    ///
    /// Step 1a) Using this custom control in a XAML file that exists in the current project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:Cynebex.Drawing.Controls.CustomControls"
    ///
    ///
    /// Step 1b) Using this custom control in a XAML file that exists in a different project.
    /// Add this XmlNamespace attribute to the root element of the markup file where it is
    /// to be used:
    ///
    ///     xmlns:MyNamespace="clr-namespace:Cynebex.Drawing.Controls.CustomControls;assembly=Cynebex.Drawing"
    ///
    /// You will also need to add a project reference from the project where the XAML file lives
    /// to this project and Rebuild to avoid compilation errors:
    ///
    ///     Right click on the target project in the Solution Explorer and
    ///     "Add Reference"->"Projects"->[Browse to and select this project]
    ///
    ///
    /// Step 2)
    /// Go ahead and use your control in the XAML file.
    ///
    ///     <MyNamespace:EllipseButton Text="hi"/>
    /// </summary>
    public class EllipseButton : Button
    {
        /// <summary>
        /// Empty by default so bindings never see null.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text",typeof(String),typeof(EllipseButton),new PropertyMetadata(""));

        /// <summary>
        /// Visible by default; set Collapsed or Hidden to drop the ellipse from the template.
        /// </summary>
        public static readonly DependencyProperty EllipseVisibilityProperty =
            DependencyProperty.Register("EllipseVisibility", typeof(Visibility), typeof(EllipseButton), new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Brush used while pressed; DarkOrange unless overridden.
        /// </summary>
        public static readonly DependencyProperty PressedBackgroundProperty =
            DependencyProperty.Register("PressedBackground", typeof(Brush), typeof(EllipseButton), new PropertyMetadata(System.Windows.Media.Brushes.DarkOrange));

        static EllipseButton()
        {
            // Required for WPF to apply the EllipseButton style instead of the plain Button
            // template.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EllipseButton), new FrameworkPropertyMetadata(typeof(EllipseButton)));
        }

        public String Text
        {
            get { return (String)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public Visibility EllipseVisibility
        {
            get { return (Visibility)GetValue(EllipseVisibilityProperty); }
            set { SetValue(EllipseVisibilityProperty, value); }
        }

        public Brush PressedBackground
        {
            get { return (Brush)GetValue(PressedBackgroundProperty); }
            set { SetValue(PressedBackgroundProperty, value); }
        }
    }
}
