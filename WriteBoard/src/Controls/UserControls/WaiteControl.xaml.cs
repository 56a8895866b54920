using System.Windows;
using System.Windows.Controls;

namespace WriteBoard.Controls.UserControls
{
    /// <summary>
    /// WaiteControl.xaml 的交互逻辑
    /// </summary>
    public partial class WaiteControl : UserControl
    {
        /// <summary>
        /// DesText1 falls back to the registered default loading message until set.
        /// </summary>
        public WaiteControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 描述内容
        /// </summary>
        public string DesText1
        {

            get
            {
                return (string)GetValue(DesText1Property);
            }
            set
            {
                SetValue(DesText1Property, value);
            }
        }

        // Using a DependencyProperty as the backing store for DesText1.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty DesText1Property = DependencyProperty.Register("DesText1", typeof(string), typeof(WaiteControl), new PropertyMetadata("正在加载，请稍后……"));
    }
}
