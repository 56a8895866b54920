/*
 * Snipping event payload; the flag defaults to true and goes to the capture window.
 */
namespace Ralnebex.GroupDiscussion.Models;

public class ShowSnippingToolEto
{
    public bool BtnTextVisibility { get; set; } = true;
}
