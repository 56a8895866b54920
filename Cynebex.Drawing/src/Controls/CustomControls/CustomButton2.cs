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
    ///     <MyNamespace:CustomButton2 Text="Custom Control2"/>
    ///
    /// </summary>
    public class CustomButton2 : Button
    {
        /// <summary>
        /// Radius has no default metadata, so it starts as a zero CornerRadius until a style or
        /// caller sets it.
        /// </summary>
        public static readonly DependencyProperty RadiusProperty =
                       DependencyProperty.Register("Radius", typeof(CornerRadius), typeof(CustomButton2));

        /// <summary>
        /// The default brush is fully transparent, so a press shows no colour change unless a value
        /// is supplied.
        /// </summary>
        public static readonly DependencyProperty MouseDownBackColorProperty =
            DependencyProperty.Register("MouseDownBackColor",typeof(Brush),typeof(CustomButton2),new PropertyMetadata(new SolidColorBrush(Color.FromArgb(0,0,0,0))));

        /// <summary>
        /// Also fully transparent by default; the pressed foreground stays unchanged until set.
        /// </summary>
        public static readonly DependencyProperty MouseDownForeColorProperty =
            DependencyProperty.Register("MouseDownForeColor",typeof(Brush),typeof(CustomButton2),new PropertyMetadata(new SolidColorBrush(Color.FromArgb(0,0,0,0))));

        /// <summary>
        /// Defaults to an empty string rather than null, so templates binding to Text always get a
        /// string.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
           DependencyProperty.Register("Text", typeof(string), typeof(CustomButton2),new System.Windows.PropertyMetadata(""));

        static CustomButton2()
        {
            // Makes WPF look up the default style keyed on CustomButton2 instead of the Button
            // style; without it the properties above have no template to appear in.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomButton2), new FrameworkPropertyMetadata(typeof(CustomButton2)));

        }

        public CornerRadius Radius
        {
            get { return (CornerRadius)GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }

        public Brush MouseDownBackColor
        {
            get { return (Brush)this.GetValue(MouseDownBackColorProperty); }
            set { SetValue(MouseDownBackColorProperty, value); }
        }

        public Brush MouseDownForeColor
        {
            get { return (Brush)this.GetValue(MouseDownForeColorProperty); }
            set { SetValue(MouseDownForeColorProperty, value); }
        }

        public string Text
        {
            get { return (string)this.GetValue(TextProperty); }
            set { this.SetValue(TextProperty, value); }
        }
    }
}
