/*
 * A Canvas subclass that adds nothing beyond an empty constructor.
 */
using System.Windows.Controls;

namespace Cynebex.Resource.Resources.Controls
{
    public class DesignCanvasCore : Canvas
    {
        public DesignCanvasCore()
        {
        }
    }
}
