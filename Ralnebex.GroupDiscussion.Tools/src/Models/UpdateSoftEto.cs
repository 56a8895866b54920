/*
 * Update event payload carrying the owner window passed to the update service.
 */
using System.Windows;

namespace Ralnebex.GroupDiscussion.Models;

public class UpdateSoftEto
{
    public Window OwnerWindow { get; set; }
}
