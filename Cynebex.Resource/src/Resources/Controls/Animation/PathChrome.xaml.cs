/*
 * Code-behind for the handles that reshape an animation path. Dragging a thumb moves the point of
 * the segment it is bound to, in place. When the drag ends, the owning item's ActionAnimation.Data
 * is replaced with a new collection built from the old one.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Cynebex.Resource.Resources.Controls.Animation
{
    /// <summary>
    /// PathChrome.xaml 的交互逻辑
    /// </summary>
    public partial class PathChrome : UserControl
    {
        public PathChrome()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The thumb's DataContext is the segment itself. Each DragDelta adds only the change since
        /// the previous event to the stored point.
        /// </summary>
        private void Thumb_DragDelta(object sender, DragDeltaEventArgs e)
        {
            var element = sender as FrameworkElement;
            var data = element.DataContext;
            if (data is PolyBezierSegment)
            {
                // Only Points[2] moves, which is the end point of the first cubic curve. A segment
                // with fewer than three points makes this index throw.
                var pointBefore = (data as PolyBezierSegment).Points[2];
                var pointAfter = new Point(pointBefore.X + e.HorizontalChange, pointBefore.Y + e.VerticalChange);
                (data as PolyBezierSegment).Points[2] = pointAfter;
            }
            else if (data is LineSegment)
            {
                var pointBefore = (data as LineSegment).Point;
                var pointAfter = new Point(pointBefore.X + e.HorizontalChange, pointBefore.Y + e.VerticalChange);
                (data as LineSegment).Point = pointAfter;
            }
        }

        /// <summary>
        /// The host's DataContext must be a DesignedItembase, or this line throws on null.
        /// Assigning a new collection instance, rather than the one edited in place, gives anything
        /// bound to Data a different object once the drag has finished.
        /// </summary>
        private void Thumb_DragCompleted(object sender, DragCompletedEventArgs e)
        {
            (this.DataContext as DesignedItembase).ActionAnimation.Data = new PathSegmentCollection((this.DataContext as DesignedItembase).ActionAnimation.Data);
        }
    }
}
