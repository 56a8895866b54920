/*
 * Edit bar whose DataContext is taken from the given element; a null or non-FrameworkElement
 * leaves it null.
 */
using System.Windows.Controls;
using System.Windows;

namespace Cynebex.Resource.Resources.Controls
{
    public partial class EditBar : UserControl
    {

        public EditBar(UIElement element)
        {
            InitializeComponent();

            this.DataContext = (element as FrameworkElement)?.DataContext;
        }
    }
}
