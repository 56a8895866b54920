/*
 * Templated control whose default style is keyed to its own type. After the template is applied,
 * it moves a Path named PART_EW so that the path stays centred on the mouse pointer. The path is
 * shown when the pointer enters and hidden when it leaves or while the left button is held. It
 * appears again on left button release.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace Cynebex.Resource.Resources.Controls
{
    public class ResizeRotateChrome : Control
    {
        Path PART_EW;

        static ResizeRotateChrome()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ResizeRotateChrome), new FrameworkPropertyMetadata(typeof(ResizeRotateChrome)));
        }

        /// <summary>
        /// Initializes a new instance of the ResizeRotateChrome class.
        /// </summary>
        public ResizeRotateChrome()
        {

        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Precondition: the template must contain a Path named PART_EW. The mouse handlers
            // below use it without a null check.
            PART_EW = this.Template.FindName("PART_EW",this) as Path;
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            var point = e.GetPosition(this);
            // Centres the path on the pointer. With a 20 by 20 path and the pointer at (100, 50),
            // the left margin is 90 and the top is 40. The negative right and bottom margins keep
            // the path at its own size past the edges.
            PART_EW.Margin = new Thickness(point.X - PART_EW.Width / 2, point.Y - PART_EW.Height / 2, -PART_EW.Width, -PART_EW.Height);
            PART_EW.Visibility = Visibility.Visible;
        }
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            PART_EW.Visibility = Visibility.Collapsed;
        }
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            var point = e.GetPosition(this);
            PART_EW.Margin = new Thickness(point.X - PART_EW.Width / 2, point.Y - PART_EW.Height / 2, -PART_EW.Width, -PART_EW.Height);
            // Hidden during a left-button drag; OnPreviewMouseLeftButtonUp shows it again.
            if(e.LeftButton == MouseButtonState.Pressed)
            {
                PART_EW.Visibility = Visibility.Collapsed;
            }
        }
        protected override void OnPreviewMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // Handled in the tunnelling preview before base, so the path reappears on release even
            // if a child handles the bubbling event.
            PART_EW.Visibility = Visibility.Visible;
            base.OnPreviewMouseLeftButtonUp(e);
        }
    }
}
