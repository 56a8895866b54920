/*
 * Three states, Start, Pause and Stop; Start is the default zero value.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Cynebex.Resource.Resources.Controls
{
    public enum RalnebexTimeState
    {
        Start,
        Pause,
        Stop,
    }
}
