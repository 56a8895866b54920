// Stand-in for MaterialDesignThemes.Wpf (package not served): PackIconKind and PackIcon.
// PackIcon draws the icon's shape, taken from the served Material.Icons package, filled with
// its Foreground. Only the kinds that the project's code and XAML name are listed; None (the
// default) draws nothing.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Material.Icons;

[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf")]
[assembly: XmlnsDefinition("http://materialdesigninxaml.net/winfx/xaml/themes", "MaterialDesignThemes.Wpf.Converters")]
[assembly: XmlnsPrefix("http://materialdesigninxaml.net/winfx/xaml/themes", "materialDesign")]

namespace MaterialDesignThemes.Wpf
{
    public enum PackIconKind
    {
        None,
        Close,
        Format
    }

    public class PackIcon : Control
    {
        public static readonly DependencyProperty KindProperty = DependencyProperty.Register(
            "Kind", typeof(PackIconKind), typeof(PackIcon),
            new FrameworkPropertyMetadata(default(PackIconKind), FrameworkPropertyMetadataOptions.AffectsRender, KindChanged));

        public static readonly DependencyPropertyKey DataPropertyKey = DependencyProperty.RegisterReadOnly(
            "Data", typeof(Geometry), typeof(PackIcon), new PropertyMetadata(null));

        public static readonly DependencyProperty DataProperty = DataPropertyKey.DependencyProperty;

        static PackIcon()
        {
            ForegroundProperty.OverrideMetadata(typeof(PackIcon),
                new FrameworkPropertyMetadata(Brushes.Black, FrameworkPropertyMetadataOptions.AffectsRender | FrameworkPropertyMetadataOptions.Inherits));
        }

        public PackIconKind Kind
        {
            get { return (PackIconKind)GetValue(KindProperty); }
            set { SetValue(KindProperty, value); }
        }

        /// <summary>The icon's shape on a 24×24 grid, or null when the kind has none.</summary>
        public Geometry Data
        {
            get { return (Geometry)GetValue(DataProperty); }
        }

        private static void KindChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((PackIcon)d).SetValue(DataPropertyKey, GetGeometry((PackIconKind)e.NewValue));
        }

        /// <summary>Looks the kind up by name in Material.Icons.</summary>
        public static Geometry GetGeometry(PackIconKind kind)
        {
            MaterialIconKind icon;
            if (kind == PackIconKind.None || !Enum.TryParse(kind.ToString(), out icon))
            {
                return null;
            }
            var geometry = Geometry.Parse(MaterialIconDataProvider.GetData(icon));
            geometry.Freeze();
            return geometry;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            return new Size(Math.Min(16, constraint.Width), Math.Min(16, constraint.Height));
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            var data = Data;
            if (data == null || ActualWidth <= 0 || ActualHeight <= 0)
            {
                return;
            }
            // Icons are drawn on a 24×24 grid: scale it into the control, keeping the aspect.
            double scale = Math.Min(ActualWidth, ActualHeight) / 24d;
            drawingContext.PushTransform(new TranslateTransform((ActualWidth - 24 * scale) / 2, (ActualHeight - 24 * scale) / 2));
            drawingContext.PushTransform(new ScaleTransform(scale, scale));
            drawingContext.DrawGeometry(Foreground, null, data);
            drawingContext.Pop();
            drawingContext.Pop();
        }
    }
}
