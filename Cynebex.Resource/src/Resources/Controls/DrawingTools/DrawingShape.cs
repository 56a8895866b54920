/*
 * Content control that carries a Geometry in Data and a tool type fixed at construction. After its
 * template is applied it finds the border "bdShape" and the text box "txt". It then reports their
 * rendered size, the text's line height and emptiness, and a minimum text size computed from the
 * line count. All of these members need the template applied first, since the parts are null until
 * then.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Cynebex.Resource.Resources.Controls.DrawingTools
{
    public class DrawingShape:ContentControl
    {
        /// <summary>
        /// Geometry of the drawn shape, with null as the default. It is a dependency property, so
        /// the template can bind to it.
        /// </summary>
        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(
            name: nameof(Data),
            propertyType: typeof(Geometry),
            ownerType: typeof(DrawingShape),
            typeMetadata: new PropertyMetadata(null));

        /// <summary>
        /// Set only by the constructor, and it chooses the sizing formula in GetTxtMinSize.
        /// </summary>
        public Cynebex.ToolType ToolType { get; private set; }

        public Geometry Data
        {
            get => (Geometry)GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        private Border bd;
        private TextBox txt;

        public DrawingShape(Geometry shape, ToolType toolType = ToolType.Pen) : base()
        {
            this.Data = shape;
            this.ToolType = toolType;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            bd = this.Template.FindName("bdShape", this) as Border;
            txt = this.Template.FindName("txt", this) as TextBox;
        }

        public double LineHeight
        {
            get => TextBlock.GetLineHeight(txt);
        }

        public bool IsTxtEmpty
        {
            get => string.IsNullOrEmpty(txt.Text);
        }

        /// <summary>
        /// Returns the border's rendered size, which is zero until it has been laid out.
        /// </summary>
        public Size GetSize()
        {
            return new Size
            {
                Width = bd.ActualWidth,
                Height = bd.ActualHeight
            };
        }

        /// <summary>
        /// With a line height of 20 and 3 lines, TextVL and TextVR give 40 by about 106.7, TextHU
        /// and TextHD give about 53.3 by 120, and other types give 40 by 80. TextBlock's line
        /// height defaults to NaN, which makes every result NaN unless a value is set.
        /// </summary>
        public Size GetTxtMinSize()
        {
            Size size = new Size();
            int lines = txt.LineCount;
            double lineHeigth = TextBlock.GetLineHeight(txt);
            if (ToolType == ToolType.TextVL || ToolType == ToolType.TextVR)//竖排状态
            {
                size = new Size(lineHeigth + 20, (20 + lineHeigth * lines) / 0.75);
            }
            else if (ToolType == ToolType.TextHU || ToolType == ToolType.TextHD)
            {
                size = new Size(lineHeigth / 0.6 + 20, lineHeigth * lines / 0.6 + 20);
            }
            else//横赔状况
            {
                size = new Size(lineHeigth + 20, 20 + lineHeigth * lines);
            }
            return size;
        }

        /// <summary>
        /// Gives keyboard focus to the text box, which throws if the template has not been applied.
        /// </summary>
        internal void ForceMouse()
        {
            Keyboard.Focus(txt);
        }
    }
}
