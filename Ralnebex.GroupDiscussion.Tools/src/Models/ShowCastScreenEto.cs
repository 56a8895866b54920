/*
 * Cast event payload; the window owns any warning dialog the handler shows.
 */
using System.Windows;

namespace Ralnebex.GroupDiscussion.Models
{
    public class ShowCastScreenEto
    {
        public Window OwnerWindow { get; set; }
        public ShowCastScreenEto()
        {
        }
    }
}
