/*
 * Small WPF helpers: Show brings a window to the front, and GetChildElement searches the visual
 * tree below an element for the first descendant of a given type.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;

namespace Cynebex.Resource
{
    public static class UIHelper
    {

        /// <summary>
        /// async void, so callers cannot await it. The method returns to its caller at the delay
        /// and resets Topmost later on the captured UI context.
        /// </summary>
        public static async void Show(Window window)
        {
            // if the window is not visible, than we show it
            if (window.Visibility != Visibility.Visible)
                window.Show();

            if (window.WindowState == WindowState.Minimized)
                window.WindowState = WindowState.Normal;

            // if the window is not focused, we set 'topmost' property
            if (!window.Topmost)
            {
                // Forcing Topmost for 100 ms raises the window above the others, and clearing it
                // keeps the new z-order without leaving the window always on top. A window that is
                // already Topmost is left as it is.
                window.Topmost = true;


                await Task.Delay(100);

                window.Topmost = false;
            }
        }



        /// <summary>
        /// 获取子元素
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="element"></param>
        /// <returns></returns>
        public static T GetChildElement<T>(DependencyObject element) where T : DependencyObject
        {

            // The element passed in is never tested itself, only its descendants.
            int counts = VisualTreeHelper.GetChildrenCount(element);


            //该元素已无子元素
            if (counts == 0)
            {
                return null;
            }
            else
            {
                // Depth-first: each child is tested before its own subtree, and the whole subtree
                // of child 0 is searched before child 1. For a Border holding a Grid that holds a
                // TextBox, GetChildElement<TextBox>(border) tests the Grid, descends into it and
                // returns the TextBox.
                for (int i = 0; i < counts; i++)
                {
                    var childItem = VisualTreeHelper.GetChild(element, i);
                    var child = childItem as T;
                    if (child != null)
                    {
                        return child;
                    }
                    var childOfChild = GetChildElement<T>(childItem);
                    if (childOfChild != null)
                    {
                        return childOfChild;
                    }
                }

                return null;
            }
        }
    }
}
