/*
 * Registers attached dependency properties that let any DependencyObject carry extra styling
 * values, such as margins, padding, alignment, brushes for normal, hover and checked states,
 * images, geometry, icon kind, dock and caption height. Each property is paired with static Get
 * and Set accessors that follow the WPF naming pattern, so XAML can write them as
 * ControlsHelper.Name on any element. No property has a change callback, so setting one only
 * stores the value; any visible effect comes from styles or templates that bind to it. The shared
 * static class holds no other state, and every default comes from the PropertyMetadata passed at
 * registration.
 */
using MaterialDesignThemes.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Cynebex.Resource.Helper
{
    /// <summary>
    /// 控件辅助类
    /// </summary>
    public static class ControlsHelper
    {
        /// <summary>
        /// It is registered as attached rather than as a normal property, so it can be set on
        /// elements that do not derive from ControlsHelper; the registered name must match the Get
        /// and Set suffix for XAML to find the accessors, and default(Thickness) gives 0 on all
        /// four sides.
        /// </summary>
        public static readonly DependencyProperty MarginProperty =
            DependencyProperty.RegisterAttached(
                "Margin",
                typeof(Thickness),
                typeof(ControlsHelper),
                new PropertyMetadata(default(Thickness))
            );

        /// <summary>
        /// Unboxes the stored object to Thickness and returns 0,0,0,0 when neither a local value
        /// nor a style has set it; obj must not be null, because GetValue is called on it directly.
        /// </summary>
        public static Thickness GetMargin(DependencyObject obj)
        {
            return (Thickness) obj.GetValue(MarginProperty);
        }

        /// <summary>
        /// Stores a local value, which takes precedence over a style setter for the same attached
        /// property until ClearValue removes it.
        /// </summary>
        public static void SetMargin(DependencyObject obj, Thickness value)
        {
            obj.SetValue(MarginProperty, value);
        }

        /// <summary>
        /// The default Brushes.Transparent is a shared, frozen brush, so every element that never
        /// sets BorderBrush reads the same instance, and that instance cannot be modified in place.
        /// </summary>
        public static readonly DependencyProperty BorderBrushProperty =
            DependencyProperty.RegisterAttached(
                "BorderBrush",
                typeof(Brush),
                typeof(ControlsHelper),
                new PropertyMetadata(Brushes.Transparent)
            );

        /// <summary>
        /// Returns null only when null has been set explicitly, because the registered default is
        /// Transparent.
        /// </summary>
        public static Brush GetBorderBrush(DependencyObject obj)
        {
            return (Brush) obj.GetValue(BorderBrushProperty);
        }

        public static void SetBorderBrush(DependencyObject obj, Brush value)
        {
            obj.SetValue(BorderBrushProperty, value);
        }

        // ---------- Padding, 内边距 -------------------------

        public static readonly DependencyProperty PaddingProperty =
            DependencyProperty.RegisterAttached(
                "Padding",
                typeof(Thickness),
                typeof(ControlsHelper),
                new PropertyMetadata(default(Thickness))
            );

        /// <summary>
        /// Reads the attached Padding, which also defaults to a zero Thickness and follows the same
        /// precedence rules as GetMargin.
        /// </summary>
        public static Thickness GetPadding(DependencyObject obj)
        {
            return (Thickness) obj.GetValue(PaddingProperty);
        }

        public static void SetPadding(DependencyObject obj, Thickness value)
        {
            obj.SetValue(PaddingProperty, value);
        }

        // ------- VerticalContentAlignment --------------------

        public static readonly DependencyProperty VerticalContentAlignmentProperty =
            DependencyProperty.RegisterAttached(
                "VerticalContentAlignment",
                typeof(VerticalAlignment),
                typeof(ControlsHelper),
                new PropertyMetadata(VerticalAlignment.Top)
            );

        /// <summary>
        /// Falls back to VerticalAlignment.Top, the default registered on the field above, when no
        /// value applies.
        /// </summary>
        public static VerticalAlignment GetVerticalContentAlignment(DependencyObject obj)
        {
            return (VerticalAlignment) obj.GetValue(VerticalContentAlignmentProperty);
        }

        public static void SetVerticalContentAlignment(DependencyObject obj, VerticalAlignment value)
        {
            obj.SetValue(VerticalContentAlignmentProperty, value);
        }

        /// <summary>
        /// Defaults to Left, so an element that sets neither content alignment reads top-left
        /// placement from the two getters.
        /// </summary>
        public static readonly DependencyProperty HorizontalContentAlignmentProperty =
            DependencyProperty.RegisterAttached("HorizontalContentAlignment", typeof(HorizontalAlignment),
                typeof(ControlsHelper), new PropertyMetadata(HorizontalAlignment.Left));

        public static HorizontalAlignment GetHorizontalContentAlignment(DependencyObject obj)
        {
            return (HorizontalAlignment) obj.GetValue(HorizontalContentAlignmentProperty);
        }

        public static void SetHorizontalContentAlignment(DependencyObject obj, HorizontalAlignment value)
        {
            obj.SetValue(HorizontalContentAlignmentProperty, value);
        }

        // -------- Foreground ----------------------------------------------

        public static readonly DependencyProperty ForegroundProperty =
            DependencyProperty.RegisterAttached(
                "Foreground",
                typeof(Brush),
                typeof(ControlsHelper),
                new PropertyMetadata(Brushes.Black)
            );

        /// <summary>
        /// Unlike BorderBrush and Background, Foreground defaults to the frozen Brushes.Black
        /// rather than Transparent.
        /// </summary>
        public static Brush GetForeground(DependencyObject obj)
        {
            return (Brush) obj.GetValue(ForegroundProperty);
        }

        public static void SetForeground(DependencyObject obj, Brush value)
        {
            obj.SetValue(ForegroundProperty, value);
        }

        /// <summary>
        /// Also defaults to Black, so unless one of them is set, Foreground and ForegroundChecked
        /// return the same brush and a template that switches between them shows no change.
        /// </summary>
        public static readonly DependencyProperty ForegroundCheckedProperty =
            DependencyProperty.RegisterAttached(
                "ForegroundChecked",
                typeof(Brush),
                typeof(ControlsHelper),
                new PropertyMetadata(Brushes.Black)
            );

        public static Brush GetForegroundChecked(DependencyObject obj)
        {
            return (Brush) obj.GetValue(ForegroundCheckedProperty);
        }

        public static void SetForegroundChecked(DependencyObject obj, Brush value)
        {
            obj.SetValue(ForegroundCheckedProperty, value);
        }

        // -------- Background --------------------------------------

        public static readonly DependencyProperty BackgroundProperty =
            DependencyProperty.RegisterAttached(
                "Background",
                typeof(Brush),
                typeof(ControlsHelper),
                new PropertyMetadata(Brushes.Transparent)
            );

        /// <summary>
        /// Background defaults to Transparent; like the other brush getters, it returns null only
        /// if null has been set.
        /// </summary>
        public static Brush GetBackground(DependencyObject obj)
        {
            return (Brush) obj.GetValue(BackgroundProperty);
        }

        public static void SetBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(BackgroundProperty, value);
        }

        /// <summary>
        /// Defaults to Transparent, the same as Background, so a checked state bound to it looks
        /// unchanged until a brush is assigned.
        /// </summary>
        public static readonly DependencyProperty BackgroundCheckedProperty =
            DependencyProperty.RegisterAttached(
                "BackgroundChecked",
                typeof(Brush),
                typeof(ControlsHelper),
                new PropertyMetadata(Brushes.Transparent)
            );

        public static Brush GetBackgroundChecked(DependencyObject obj)
        {
            return (Brush) obj.GetValue(BackgroundCheckedProperty);
        }

        public static void SetBackgroundChecked(DependencyObject obj, Brush value)
        {
            obj.SetValue(BackgroundCheckedProperty, value);
        }

        // ------ Image ------------------------

        public static readonly DependencyProperty ImageProperty =
            DependencyProperty.RegisterAttached(
                "Image",
                typeof(ImageSource),
                typeof(ControlsHelper),
                new PropertyMetadata(null)
            );

        /// <summary>
        /// The default is null, so templates that bind to this must tolerate having no image.
        /// </summary>
        public static ImageSource GetImage(DependencyObject obj)
        {
            return (ImageSource) obj.GetValue(ImageProperty);
        }

        public static void SetImage(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(ImageProperty, value);
        }

        /// <summary>
        /// Image2 is a second, independent slot that also defaults to null; setting Image does not
        /// affect it.
        /// </summary>
        public static readonly DependencyProperty Image2Property =
            DependencyProperty.RegisterAttached(
                "Image2",
                typeof(ImageSource),
                typeof(ControlsHelper),
                new PropertyMetadata(null)
            );

        public static ImageSource GetImage2(DependencyObject obj)
        {
            return (ImageSource) obj.GetValue(Image2Property);
        }

        public static void SetImage2(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(Image2Property, value);
        }

        /// <summary>
        /// Defaults to Stretch.None, under which an image is drawn at its natural size rather than
        /// scaled to its box.
        /// </summary>
        public static readonly DependencyProperty StretchProperty =
            DependencyProperty.RegisterAttached(
                "Stretch",
                typeof(Stretch),
                typeof(ControlsHelper),
                new PropertyMetadata(Stretch.None)
            );

        public static Stretch GetStretch(DependencyObject obj)
        {
            return (Stretch) obj.GetValue(StretchProperty);
        }

        public static void SetStretch(DependencyObject obj, Stretch value)
        {
            obj.SetValue(StretchProperty, value);
        }

        /// <summary>
        /// Kept separate from the attached Margin, so an image can be offset without moving its
        /// host; it defaults to zero on all sides.
        /// </summary>
        public static readonly DependencyProperty ImageMarginProperty =
            DependencyProperty.RegisterAttached(
                "ImageMargin",
                typeof(Thickness),
                typeof(ControlsHelper),
                new PropertyMetadata(default(Thickness))
            );

        public static Thickness GetImageMargin(DependencyObject obj)
        {
            return (Thickness) obj.GetValue(ImageMarginProperty);
        }

        public static void SetImageMargin(DependencyObject obj, Thickness value)
        {
            obj.SetValue(ImageMarginProperty, value);
        }

        /// <summary>
        /// The literal is cast to double because a dependency property default must match the
        /// registered type exactly; a plain int 16 would make registration throw when the class is
        /// first initialized.
        /// </summary>
        public static readonly DependencyProperty ImageSizeProperty =
            DependencyProperty.RegisterAttached(
                "ImageSize",
                typeof(double),
                typeof(ControlsHelper),
                new PropertyMetadata((double) 16)
            );

        /// <summary>
        /// Returns 16 when nothing has been set, through the default registered above.
        /// </summary>
        public static double GetImageSize(DependencyObject obj)
        {
            return (double) obj.GetValue(ImageSizeProperty);
        }

        public static void SetImageSize(DependencyObject obj, double value)
        {
            obj.SetValue(ImageSizeProperty, value);
        }

        // ------ CornerRadius ----------------------------

        public static readonly DependencyProperty CornerRadiusProperty =
            DependencyProperty.RegisterAttached(
                "CornerRadius",
                typeof(CornerRadius),
                typeof(ControlsHelper),
                new PropertyMetadata(default(CornerRadius))
            );

        /// <summary>
        /// default(CornerRadius) is zero at all four corners, so an element reads square corners
        /// until a radius is set.
        /// </summary>
        public static CornerRadius GetCornerRadius(DependencyObject obj)
        {
            return (CornerRadius) obj.GetValue(CornerRadiusProperty);
        }

        public static void SetCornerRadius(DependencyObject obj, CornerRadius value)
        {
            obj.SetValue(CornerRadiusProperty, value);
        }

        /// <summary>
        /// Defaults to Orientation.Horizontal.
        /// </summary>
        public static readonly DependencyProperty OrientationProperty =
            DependencyProperty.RegisterAttached(
                "Orientation",
                typeof(Orientation),
                typeof(ControlsHelper),
                new PropertyMetadata(Orientation.Horizontal)
            );

        public static Orientation GetOrientation(DependencyObject obj)
        {
            return (Orientation) obj.GetValue(OrientationProperty);
        }

        public static void SetOrientation(DependencyObject obj, Orientation value)
        {
            obj.SetValue(OrientationProperty, value);
        }

        // ---------- Fill ------------------------

        public static readonly DependencyProperty FillNormalProperty =
            DependencyProperty.RegisterAttached(
                "FillNormal",
                typeof(Brush),
                typeof(ControlsHelper),
                new PropertyMetadata(null)
            );

        /// <summary>
        /// FillNormal, FillHover and FillChecked are three separate brushes that all default to
        /// null, and none of them falls back to another when it is left unset.
        /// </summary>
        public static Brush GetFillNormal(DependencyObject obj)
        {
            return (Brush) obj.GetValue(FillNormalProperty);
        }

        public static void SetFillNormal(DependencyObject obj, Brush value)
        {
            obj.SetValue(FillNormalProperty, value);
        }

        /// <summary>
        /// Null by default, like FillNormal; a hover fill appears only if this has been set.
        /// </summary>
        public static readonly DependencyProperty FillHoverProperty =
            DependencyProperty.RegisterAttached(
                "FillHover",
                typeof(Brush),
                typeof(ControlsHelper),
                new PropertyMetadata(null)
            );

        public static Brush GetFillHover(DependencyObject obj)
        {
            return (Brush) obj.GetValue(FillHoverProperty);
        }

        public static void SetFillHover(DependencyObject obj, Brush value)
        {
            obj.SetValue(FillHoverProperty, value);
        }

        /// <summary>
        /// Null by default; it is independent of BackgroundChecked and ForegroundChecked.
        /// </summary>
        public static readonly DependencyProperty FillCheckedProperty =
            DependencyProperty.RegisterAttached(
                "FillChecked",
                typeof(Brush),
                typeof(ControlsHelper),
                new PropertyMetadata(null)
            );

        public static Brush GetFillChecked(DependencyObject obj)
        {
            return (Brush) obj.GetValue(FillCheckedProperty);
        }

        public static void SetFillChecked(DependencyObject obj, Brush value)
        {
            obj.SetValue(FillCheckedProperty, value);
        }

        // --------------- Geometry -----------------------------------

        public static readonly DependencyProperty GeometryProperty =
            DependencyProperty.RegisterAttached(
                "Geometry",
                typeof(Geometry),
                typeof(ControlsHelper),
                new PropertyMetadata(null)
            );

        /// <summary>
        /// Returns null unless a Geometry has been assigned.
        /// </summary>
        public static Geometry GetGeometry(DependencyObject obj)
        {
            return (Geometry) obj.GetValue(GeometryProperty);
        }

        public static void SetGeometry(DependencyObject obj, Geometry value)
        {
            obj.SetValue(GeometryProperty, value);
        }

        // ------------ IsChecked ---------------------------

        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.RegisterAttached(
                "IsChecked",
                typeof(bool?),
                typeof(ControlsHelper),
                new PropertyMetadata(null)
            );

        /// <summary>
        /// The type is bool? with a null default, so the value has three states; the nullable cast
        /// unboxes a stored null without throwing, where a plain (bool) cast would throw.
        /// </summary>
        public static bool? GetIsChecked(DependencyObject obj)
        {
            return (bool?) obj.GetValue(IsCheckedProperty);
        }

        /// <summary>
        /// Passing null stores an explicit local null, which GetIsChecked cannot tell apart from
        /// the unset default.
        /// </summary>
        public static void SetIsChecked(DependencyObject obj, bool? value)
        {
            obj.SetValue(IsCheckedProperty, value);
        }

        // ~~~~~~~~~~ TextTrimming, TextVisibility ~~~~~~~~

        public static readonly DependencyProperty TextTrimmingProperty =
            DependencyProperty.RegisterAttached(
                "TextTrimming",
                typeof(TextTrimming),
                typeof(ControlsHelper),
                new PropertyMetadata(TextTrimming.None)
            );

        /// <summary>
        /// Defaults to TextTrimming.None, under which overflowing text is not trimmed.
        /// </summary>
        public static TextTrimming GetTextTrimming(DependencyObject obj)
        {
            return (TextTrimming) obj.GetValue(TextTrimmingProperty);
        }

        public static void SetTextTrimming(DependencyObject obj, TextTrimming value)
        {
            obj.SetValue(TextTrimmingProperty, value);
        }

        public static readonly DependencyProperty TextVisibilityProperty =
            DependencyProperty.RegisterAttached(
                "TextVisibility",
                typeof(Visibility),
                typeof(ControlsHelper),
                new PropertyMetadata(Visibility.Visible)
            );

        /// <summary>
        /// Defaults to Visibility.Visible.
        /// </summary>
        public static Visibility GetTextVisibility(DependencyObject obj)
        {
            return (Visibility) obj.GetValue(TextVisibilityProperty);
        }

        public static void SetTextVisibility(DependencyObject obj, Visibility value)
        {
            obj.SetValue(TextVisibilityProperty, value);
        }

        #region Voice Button

        // Voice icon pack kind.

        public static readonly DependencyProperty PackIconKindProperty =
            DependencyProperty.RegisterAttached(
                "PackIconKind", typeof(PackIconKind),
                typeof(ControlsHelper), new PropertyMetadata(default(PackIconKind)));

        /// <summary>
        /// Defaults to default(PackIconKind), the zero value of that enum.
        /// </summary>
        public static PackIconKind GetPackIconKind(DependencyObject obj)
        {
            return (PackIconKind) obj.GetValue(PackIconKindProperty);
        }

        public static void SetPackIconKind(DependencyObject obj, PackIconKind value)
        {
            obj.SetValue(PackIconKindProperty, value);
        }

        /// <summary>
        /// CaptionHeight. 
        /// </summary>
        public static readonly DependencyProperty CaptionHeightProperty =
            DependencyProperty.RegisterAttached("CaptionHeight", typeof(double), typeof(ControlsHelper),
                new PropertyMetadata(default(double)));

        /// <summary>
        /// Defaults to 0 through default(double).
        /// </summary>
        public static double GetCaptionHeight(DependencyObject obj)
        {
            return (double) obj.GetValue(CaptionHeightProperty);
        }

        public static void SetCaptionHeight(DependencyObject obj, double value)
        {
            obj.SetValue(CaptionHeightProperty, value);
        }

        #endregion

        #region Custom Window

        /// <summary>
        /// Dock. 
        /// </summary>
        public static readonly DependencyProperty DockProperty =
            DependencyProperty.RegisterAttached("Dock", typeof(Dock), typeof(ControlsHelper),
                new PropertyMetadata(Dock.Left));

        /// <summary>
        /// Defaults to Dock.Left.
        /// </summary>
        public static Dock GetDock(DependencyObject obj)
        {
            return (Dock) obj.GetValue(DockProperty);
        }

        public static void SetDock(DependencyObject obj, Dock value)
        {
            obj.SetValue(DockProperty, value);
        }

        #endregion
    }
}
