/*
 * Declares an attached bool property, ContentEditable, that any DependencyObject can carry.
 * GetContentEditable and SetContentEditable read and write it; nothing in this class reacts to its
 * value.
 */
using System.Windows;

namespace Cynebex.Resource.Resources.Controls
{
    /// <summary>
    /// 富文本框
    /// </summary>
    public class ContentAssist : DependencyObject
    {


        /// <summary>
        /// The metadata is empty, so setting the value triggers no change callback.
        /// </summary>
        public static readonly DependencyProperty ContentEditableProperty = DependencyProperty.RegisterAttached("ContentEditable", typeof(bool), typeof(ContentAssist), new PropertyMetadata { });
        public static bool GetContentEditable(DependencyObject obj)
        {
            return (bool)obj.GetValue(ContentEditableProperty);
        }

        public static void SetContentEditable(DependencyObject obj, bool value)
        {
            obj.SetValue(ContentEditableProperty, value);
        }
    }
}
