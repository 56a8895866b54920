using System.Windows;
using System.Windows.Media;

namespace Cynebex.Resource
{
    /// <summary>
    /// Presentation source that lets a visual tree owned by another thread be shown through a
    /// HostVisual in the main tree.
    /// </summary>
    public class VisualTargetPresentationSource : PresentationSource
    {
        private VisualTarget _visualTarget;

        public VisualTargetPresentationSource(HostVisual hostVisual)
        {
            _visualTarget = new VisualTarget(hostVisual);
        }

        public override Visual RootVisual
        {
            get { return _visualTarget.RootVisual; }
            set
            {
                Visual oldRoot = _visualTarget.RootVisual;
                // Set the root visual of the VisualTarget.
                _visualTarget.RootVisual = value;
                // This is a hack to make the updated style resources flow.
                // Since RootVisual is not in the live tree, it doesn't inherit
                // any dynamic styles.
                RootChanged(oldRoot, value);
                // Kickstart layout.
                var rootElement = value as UIElement;
                if (rootElement != null)
                {
                    // The root has no parent to lay it out, so it is measured with unbounded space
                    // and arranged at its desired size.
                    rootElement.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    rootElement.Arrange(new Rect(rootElement.DesiredSize));
                }
            }
        }

        /// <summary>
        /// The VisualTarget is the composition target that carries the worker thread's visuals into
        /// the HostVisual.
        /// </summary>
        protected override CompositionTarget GetCompositionTargetCore()
        {
            return _visualTarget;
        }

        /// <summary>
        /// Never reports itself disposed; the source lives as long as its worker thread.
        /// </summary>
        public override bool IsDisposed => false;
    }
}
