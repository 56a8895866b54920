using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;

namespace Cynebex.Resource.Resources.Controls.DrawingTools
{
    /// <summary>
    /// Declares an empty type with no members or behavior.
    /// </summary>
    public class SheetColumn
    {
    }
}
