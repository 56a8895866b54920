using System.Windows;
using System.Windows.Media;

namespace Cynebex.Resource
{
    /// <summary>
    /// 可视化助手
    /// </summary>
    public static class VisualHelper
    {

        /// <summary> 
        /// 查找父级 
        /// </summary> 
        /// <typeparam name="T"></typeparam> 
        /// <param name="child"></param> 
        /// <returns></returns> 
        public static T FindParent<T>(DependencyObject child) where T : DependencyObject
        {
            //get parent item 
            DependencyObject parentObject = VisualTreeHelper.GetParent(child);

            //we’ve reached the end of the tree 
            if (parentObject == null) return null;

            //check if the parent matches the type we’re looking for 
            T parent = parentObject as T;
            // Returns the nearest ancestor of type T, not the topmost one. The child itself is
            // never tested.
            if (parent != null) return parent;
            return FindParent<T>(parentObject);
        }
    }
}
