/*
 * Walks up the WPF visual tree from an element, one VisualTreeHelper.GetParent call per level, and
 * returns the nearest ancestor of a given type.
 */
using System.Windows;
using System.Windows.Media;

namespace Ralnebex.GroupDiscussion.Utils
{
    public static class VisualHelper
    {
        /// <summary>
        /// 在可视化树中向父级查找一个节点
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="child"></param>
        /// <returns></returns>
        public static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            var parentObject = VisualTreeHelper.GetParent(child);

            if (parentObject == null)
            {
                return null;
            }

            var parent = parentObject as T;
            if (parent != null)
            {
                return parent;
            }

            // Recursion stops at the first ancestor that is a T, never the child itself, or
            // returns null at the root.
            return FindParent<T>(parentObject);
        }
    }
}
