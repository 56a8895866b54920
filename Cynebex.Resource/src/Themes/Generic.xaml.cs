using System.Windows;
using System.Windows.Input;
using Cynebex.Resource.Resources.Controls;

namespace Cynebex.Resource.Themes
{
    /// <summary>
    /// Handlers of the default templates.
    /// </summary>
    public partial class Generic : ResourceDictionary
    {
        /// <summary>
        /// Hands the press on a title bar to TitleBar.MouseButtonCommand, which acts by the Tag of
        /// the part pressed (DragMove or Close).
        /// </summary>
        private void TitleBar_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (TitleBar.MouseButtonCommand.CanExecute(e))
            {
                TitleBar.MouseButtonCommand.Execute(e);
            }
        }
    }
}
