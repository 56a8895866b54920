/*
 * Eraser settings panel whose slider works as a slide-to-clear control. Releasing it near the top
 * clears the whole board, and every release animates it back to its minimum.
 */
using Cynebex.Drawing.Common.Utility;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Ralnebex.GroupDiscussion.Blackboard.Views
{
    /// <summary>
    /// EraserView.xaml 的交互逻辑
    /// </summary>
    public partial class EraserView : UserControl
    {
        public EraserView()
        {
            InitializeComponent();
            Slider.PreviewMouseUp += OnMouseUp;
        }

        private void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            // A value above 90% of the maximum counts as a full slide. With a maximum of 100,
            // releasing at 95 erases everything and closes the host popup, while releasing at 80
            // only springs back.
            if (Slider.Value > Slider.Maximum * 0.9)
            {
                BoardCommands.EraseAll.Execute(null, this);
                if (this.Parent is System.Windows.Controls.Primitives.Popup popup)
                {
                    popup.IsOpen = false;
                }
            }
            var animation = new DoubleAnimation
            {
                From = Slider.Value,
                To = Slider.Minimum,
                Duration = new Duration(TimeSpan.FromMilliseconds(300)),
                FillBehavior = FillBehavior.Stop
            };
            // The base value is set to the minimum first, so the slider rests there when the
            // animation stops.
            Slider.Value = Slider.Minimum;
            Slider.BeginAnimation(Slider.ValueProperty, animation);
        }
    }
}
