using System.Windows;
using System.Windows.Media;

namespace Ralnebex.GroupDiscussion.Themes
{
    /// <summary>
    /// 按钮辅助类
    /// </summary>
    internal static class ButtonAssist
    {
        /// <summary>
        /// 文本
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.RegisterAttached("Text", typeof(string), typeof(ButtonAssist), new PropertyMetadata(null));
        /// <summary>
        /// 几何
        /// </summary>
        public static readonly DependencyProperty GeometryProperty =
            DependencyProperty.RegisterAttached("Geometry", typeof(Geometry), typeof(ButtonAssist), new PropertyMetadata(null));

        /// <summary>
        /// 获取文本
        /// </summary>
        /// <param name="obj">依赖对象</param>
        /// <returns>文本</returns>
        public static string GetText(DependencyObject obj)
        {
            // The Text attached property defaults to null when it has not been set.
            return (string)obj.GetValue(TextProperty);
        }
        /// <summary>
        /// 设置文本
        /// </summary>
        /// <param name="obj">依赖对象</param>
        /// <param name="value">文本</param>
        public static void SetText(DependencyObject obj, string value)
        {
            // Any DependencyObject can carry the Text value, so control templates can read it from
            // the templated button.
            obj.SetValue(TextProperty, value);
        }

        /// <summary>
        /// 获取几何
        /// </summary>
        /// <param name="obj">依赖对象</param>
        /// <returns>几何</returns>
        public static Geometry GetGeometry(DependencyObject obj)
        {
            // The Geometry attached property defaults to null when it has not been set, so
            // templates must allow a missing shape.
            return (Geometry)obj.GetValue(GeometryProperty);
        }
        /// <summary>
        /// 设置几何
        /// </summary>
        /// <param name="obj">依赖对象</param>
        /// <param name="value">几何</param>
        public static void SetGeometry(DependencyObject obj, Geometry value)
        {
            // Any DependencyObject can carry the Geometry value, so a button template can draw it
            // from the templated button.
            obj.SetValue(GeometryProperty, value);
        }
    }
}
