using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cynebex.Core;
using Cynebex.Messages;
using Cynebex.Whiteboard.Shared;
using Cynebex.Whiteboard.Shared.Domain;

namespace Cynebex.Drawing.Controls.UserControls
{
    public partial class Curtain : UserControl
    {
        /// <summary>
        /// Only loads the XAML; the exit button and grid are declared in markup.
        /// </summary>
        public Curtain()
        {
            InitializeComponent();
        }

    }
}
