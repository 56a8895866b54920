/*
 * Resizable text element whose template must provide a Border "bd" and a TextBox "txt".
 * OnApplyTemplate has to run before StartMoving, EndMoving or LineHeight, because the parts are
 * null until then. StartMoving pins the border to its current rendered size. EndMoving restores
 * automatic sizing and returns a size based on the text.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cynebex.Resource.Resources.Controls.DrawingTools
{
    public class DrawingTextBox : Control, IAutoSIzable
    {
        private Border bd;
        private TextBox txt;

        public DrawingTextBox()
        {
        }

        private void DrawingTextBox_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

        protected override Size MeasureOverride(Size constraint)
        {
            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// Fixes the border at its current rendered size, anchored top-left, so it stops stretching
        /// with its container while it moves.
        /// </summary>
        public void StartMoving()
        {
            bd.Width = bd.ActualWidth;
            bd.Height = bd.ActualHeight;
            bd.HorizontalAlignment = HorizontalAlignment.Left;
            bd.VerticalAlignment = VerticalAlignment.Top;
        }

        /// <summary>
        /// Undoes StartMoving by setting NaN for automatic size and restoring stretch.
        /// </summary>
        public Size EndMoving()
        {
            bd.Width = double.NaN;
            bd.Height = double.NaN;
            bd.HorizontalAlignment = HorizontalAlignment.Stretch;
            bd.VerticalAlignment = VerticalAlignment.Stretch;
            int lines = txt.LineCount;
            double lineHeigth = TextBlock.GetLineHeight(txt);
            // For a line height of 20 and 3 lines this gives 40 by 80. It is NaN if no line height
            // is set.
            return new Size(lineHeigth + 20, 20 + lineHeigth * lines);
        }

        public double LineHeight
        {
            get => TextBlock.GetLineHeight(txt);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            bd = Template.FindName("bd", this) as Border;
            txt = Template.FindName("txt", this) as TextBox;
        }

        internal void ForceMouse()
        {
            // Null-conditional, so before the template is applied this does nothing.
            txt?.Focus();
        }
    }
}
