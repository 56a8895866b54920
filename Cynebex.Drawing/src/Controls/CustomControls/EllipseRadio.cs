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
    ///     <MyNamespace:EllipseRadio EllipseWidth="30"/>
    /// </summary>
    public class EllipseRadio : RadioButton
    {
        /// <summary>
        /// The literal is cast to double because a double property with an int default would throw
        /// when registered; default width is 30.
        /// </summary>
        public static readonly DependencyProperty EllipseWidthProperty =
            DependencyProperty.Register("EllipseWidth",typeof(double),typeof(EllipseRadio),new PropertyMetadata((double)30));

        static EllipseRadio()
        {
            // Registers the EllipseRadio default style key so its template is used.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EllipseRadio), new FrameworkPropertyMetadata(typeof(EllipseRadio)));
        }

        public double EllipseWidth
        {
            get { return (double)GetValue(EllipseWidthProperty); }
            set { SetValue(EllipseWidthProperty, value); }
        }
    }
}
