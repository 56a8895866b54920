/*
 * Code-behind for a user control that adds no logic of its own. The constructor only calls
 * InitializeComponent, so everything the control shows and does comes from its XAML.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO; //for file
using System.Xml; //for xml
using System.Diagnostics; //for Debug
using System.Windows.Threading; //for dispatcher
using Microsoft.Win32;
using WriteBoard.Common;
using WriteBoard.Controls.CustomControls;
using System.Windows.Interop;
using System.Windows.Input.StylusPlugIns;
using System.Runtime.InteropServices.ComTypes;
using WriteBoard;

namespace WriteBoard.Controls.UserControls
{
    /// <summary>
    /// Curtain.xaml 的交互逻辑
    /// </summary>
    public partial class Curtain : UserControl
    {

        #region 成员变量和构造

        public Curtain()
        {
            // This must run before any element named in the XAML is used, since it creates them.
            InitializeComponent();
        }

        #endregion


    }
}
