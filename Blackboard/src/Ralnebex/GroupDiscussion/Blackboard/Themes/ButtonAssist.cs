/*
 * Defines attached properties that let styles and templates read extra button data: caption text,
 * a geometry or pack icon, nested content, image margin and size, and corner radius. Each property
 * is a DependencyProperty registered on ButtonAssist. Each has a Get/Set pair that reads or writes
 * the value on any DependencyObject, which is the accessor pattern XAML needs to find attached
 * properties.
 */
using System.Windows;
using MaterialDesignThemes.Wpf;

namespace Ralnebex.GroupDiscussion.Blackboard.Themes
{
    using System.Windows;
    using System.Windows.Media;
    /// <summary>
    /// 为Button添加支持
    /// </summary>
    static class ButtonAssist
    {
        /// <summary>
        /// 获取或设置图标上的文字
        /// </summary>
        public static string GetText(DependencyObject obj)
        {
            // Returns null unless a value was set, because the metadata default is null.
            return (string)obj.GetValue(TextProperty);
        }

        public static void SetText(DependencyObject obj, string value)
        {
            obj.SetValue(TextProperty, value);
        }

        /// <summary>
        /// The registered name "Text" must match the GetText/SetText pair so that XAML can resolve
        /// the attached property.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.RegisterAttached("Text", typeof(string), typeof(ButtonAssist), new PropertyMetadata(null));

        /// <summary>
        /// 获取或设置自定义图标
        /// </summary>
        public static Geometry GetGeometry(DependencyObject obj)
        {
            return (Geometry)obj.GetValue(GeometryProperty);
        }

        public static void SetGeometry(DependencyObject obj, Geometry value)
        {
            obj.SetValue(GeometryProperty, value);
        }

        public static readonly DependencyProperty GeometryProperty =
            DependencyProperty.RegisterAttached("Geometry", typeof(Geometry), typeof(ButtonAssist), new PropertyMetadata(null));

        /// <summary>
        /// 获取或设置内部窗体
        /// </summary>
        public static object GetContent(DependencyObject obj)
        {
            // Content is typed as object, so any element or data can be attached.
            return (object)obj.GetValue(ContentProperty);
        }

        public static void SetContent(DependencyObject obj, object value)
        {
            obj.SetValue(ContentProperty, value);
        }

        public static readonly DependencyProperty ContentProperty =
            DependencyProperty.RegisterAttached("Content", typeof(object), typeof(ButtonAssist), new PropertyMetadata(null));


        /// <summary>
        /// 获取或设置自定义ICON枚举值
        /// </summary>
        public static PackIconKind GetPackIconKind(DependencyObject obj)
        {
            // Unboxing works even when nothing was set, because the default is
            // default(PackIconKind), the enum's zero value, rather than null.
            return (PackIconKind)obj.GetValue(PackIconKindProperty);
        }

        public static void SetPackIconKind(DependencyObject obj, PackIconKind value)
        {
            obj.SetValue(PackIconKindProperty, value);
        }

        public static readonly DependencyProperty PackIconKindProperty =
            DependencyProperty.RegisterAttached("PackIconKind", typeof(PackIconKind), typeof(ButtonAssist), new PropertyMetadata(default(PackIconKind)));

        /// <summary>
        /// 获取或设置自定义图片边框
        /// </summary>
        public static Thickness GetImageMargin(DependencyObject obj)
        {
            return (Thickness)obj.GetValue(ImageMarginProperty);
        }

        public static void SetImageMargin(DependencyObject obj, Thickness value)
        {
            obj.SetValue(ImageMarginProperty, value);
        }

        /// <summary>
        /// new Thickness(4) gives unset buttons a margin of 4 on all four sides.
        /// </summary>
        public static readonly DependencyProperty ImageMarginProperty =
            DependencyProperty.RegisterAttached("ImageMargin", typeof(Thickness), typeof(ButtonAssist), new PropertyMetadata(new Thickness(4)));

        /// <summary>
        /// 获取或设置自定义图片尺寸
        /// </summary>
        public static double GetImageSize(DependencyObject obj)
        {
            return (double)obj.GetValue(ImageSizeProperty);
        }

        public static void SetImageSize(DependencyObject obj, double value)
        {
            obj.SetValue(ImageSizeProperty, value);
        }

        /// <summary>
        /// The default is written as 24.0 because the metadata default has to match the double
        /// property type; an int literal would make registration throw.
        /// </summary>
        public static readonly DependencyProperty ImageSizeProperty =
            DependencyProperty.RegisterAttached("ImageSize", typeof(double), typeof(ButtonAssist), new PropertyMetadata(24.0));

        /// <summary>
        /// 获取或设置圆角半径
        /// </summary>
        public static CornerRadius GetCornerRadius(DependencyObject obj)
        {
            return (CornerRadius)obj.GetValue(CornerRadiusProperty);
        }

        public static void SetCornerRadius(DependencyObject obj, CornerRadius value)
        {
            obj.SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// Default is a zero radius, i.e. square corners.
        /// </summary>
        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.RegisterAttached("CornerRadius", typeof(CornerRadius), typeof(ButtonAssist), new PropertyMetadata(default(CornerRadius)));
    }
}
