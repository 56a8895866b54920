/*
 * Toolbar control whose bindings resolve against the data context of the element it is created
 * for.
 */
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using Cynebex.Resource;

namespace Cynebex.Resource.Resources.Controls
{
    /// <summary>
    /// ElementToolBar.xaml 的交互逻辑
    /// </summary>
    public partial class ElementToolBar : UserControl
    {
        public ElementToolBar(System.Windows.UIElement element)
        {
            InitializeComponent();

            // The context is taken from the element's visual parent, and it stays null when that
            // parent is not a FrameworkElement.
            this.DataContext = (VisualTreeHelper.GetParent(element) as System.Windows.FrameworkElement)?.DataContext;
        }
    }
}
