/*
 * Maps a bound boolean to a dock side for WPF bindings: true gives Dock.Left, false gives
 * Dock.Right.
 */
using MaterialDesignThemes.Wpf.Converters;
using System.Windows.Controls;

namespace Ralnebex.GroupDiscussion.Blackboard.Converters
{
    internal class BooleanToDockConverter : BooleanConverter<Dock>
    {
        public BooleanToDockConverter()
            : base(Dock.Left, Dock.Right)
        {

        }
    }
}
