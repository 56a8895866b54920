/*
 * Contract exposing an element's original width and height, both settable.
 */
namespace Ralnebex.Data.Model
{
    public interface IElementViewModelBase
    {
        double OriginalWidth { get; set; }
        double OriginalHeight { get; set; }
    }
}
