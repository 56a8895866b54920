/*
 * Code-behind for a waiting overlay whose message comes from the DesText1 dependency property, so
 * markup can bind or style it.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cynebex.Drawing.Controls.UserControls
{
    public partial class WaiteControl : UserControl
    {
        public WaiteControl()
        {
            InitializeComponent();
        }
        #region 等待提示

        /// <summary>
        /// The metadata default supplies the loading message shown until a value is set.
        /// </summary>
        public static readonly DependencyProperty DesText1Property = DependencyProperty.Register(
            "DesText1",
            typeof(String),
            typeof(WaiteControl),new PropertyMetadata("正在加载，请稍后……"));


        /// <summary>
        /// Plain CLR wrapper. The value is stored only through the dependency property system.
        /// </summary>
        public string DesText1 { get { return (string)GetValue(DesText1Property); } set { SetValue(DesText1Property,value); } }


        #endregion 等待提示
    }
}
