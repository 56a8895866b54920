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
    ///     <MyNamespace:CustomRadio Text="hi "/>
    ///
    /// </summary>
    public class CustomRadio : RadioButton
    {
        /// <summary>
        /// Main caption; empty by default.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
          DependencyProperty.Register("Text", typeof(string), typeof(CustomRadio), new System.Windows.PropertyMetadata(""));

        /// <summary>
        /// Secondary description text, shown at the size given by TextDesFS.
        /// </summary>
        public static readonly DependencyProperty TextDesProperty =
          DependencyProperty.Register("TextDes", typeof(string), typeof(CustomRadio), new System.Windows.PropertyMetadata(""));

        /// <summary>
        /// Font size for TextDes; 11.0 is stored as a double because the property type is double
        /// and the metadata default must match it exactly.
        /// </summary>
        public static readonly DependencyProperty TextDesFSProperty =
          DependencyProperty.Register("TextDesFS", typeof(double), typeof(CustomRadio), new System.Windows.PropertyMetadata((double)11.0));

        /// <summary>
        /// SelectColor and SelectBackColor both default to DarkOrange, so a checked radio is
        /// highlighted without extra setup.
        /// </summary>
        public static readonly DependencyProperty SelectColorProperty =
            DependencyProperty.Register("SelectColor", typeof(Brush), typeof(CustomRadio),new System.Windows.PropertyMetadata(System.Windows.Media.Brushes.DarkOrange));

        public static readonly DependencyProperty SelectBackColorProperty =
            DependencyProperty.Register("SelectBackColor", typeof(Brush), typeof(CustomRadio), new System.Windows.PropertyMetadata(System.Windows.Media.Brushes.DarkOrange));

        /// <summary>
        /// Defaults to a zero-height GridLength, so a template row bound to it takes no space until
        /// a height is given.
        /// </summary>
        public static readonly DependencyProperty RowHeightProperty=
            DependencyProperty.Register("RowHeight", typeof(GridLength), typeof(CustomRadio), new System.Windows.PropertyMetadata(new GridLength(0)));
     
        /// <summary>
        /// No default metadata, so the corner radius is zero until set.
        /// </summary>
        public static readonly DependencyProperty RadiusProperty=
            DependencyProperty.Register("Radius", typeof(CornerRadius), typeof(CustomRadio));

        static CustomRadio()
        {
            // Points the default style key at CustomRadio so its own template replaces the
            // RadioButton one.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CustomRadio), new FrameworkPropertyMetadata(typeof(CustomRadio)));
            
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public string TextDes
        {
            get { return (string)GetValue(TextDesProperty); }
            set { SetValue(TextDesProperty, value); }
        }


        public double TextDesFS
        {
            get { return (double)GetValue(TextDesFSProperty); }
            set { SetValue(TextDesFSProperty, value); }
        }


        public Brush SelectColor
        {
            get { return (Brush)GetValue(SelectColorProperty); }
            set { SetValue(SelectColorProperty, value); }
        }

        public Brush SelectBackColor
        {
            get { return (Brush)GetValue(SelectBackColorProperty); }
            set { SetValue(SelectBackColorProperty, value); }
        }

        public GridLength RowHeight
        {
            get { return (GridLength)GetValue(RowHeightProperty); }
            set { SetValue(RowHeightProperty, value); }
        }

        public CornerRadius Radius
        {
            get { return (CornerRadius)GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }
    }
}
