/*
 * Code-behind that only loads the control's markup in its constructor and adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cynebex.Drawing.Controls.UserControls
{
    public partial class Curtain : UserControl
    {
        public Curtain()
        {
            InitializeComponent();
        }

    }
}
