using GalaSoft.MvvmLight;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Data.Model
{
    /// <summary>
    /// 动画片段: one effect of an element (its kind, the slot it fills, its length in
    /// milliseconds) and, for path animations, the path the element follows.
    /// </summary>
    public class AnimationPart : ObservableObject
    {
        public AnimationTypes Type { get; set; }

        public AnimationPartEnum Part { get; set; }

        public int Duration { get; set; }

        private PathSegmentCollection _data = new PathSegmentCollection();

        /// <summary>
        /// Segments of the path, starting at (0,0), the element's laid-out place.
        /// </summary>
        public PathSegmentCollection Data
        {
            get
            {
                return _data;
            }
            set
            {
                _data = value;
                RaisePropertyChanged("Data");
            }
        }

        /// <summary>
        /// While the pointer is pressed, adds a line to the canvas point p, taken as the offset
        /// that brings the element's centre there: p minus the element's position and centre.
        /// </summary>
        public void AddPoint(Point p, Point itemPos, Point center, bool isPressed)
        {
            if (!isPressed)
            {
                return;
            }
            Data.Add(new LineSegment(new Point(p.X - itemPos.X - center.X, p.Y - itemPos.Y - center.Y), true));
        }
    }
}
