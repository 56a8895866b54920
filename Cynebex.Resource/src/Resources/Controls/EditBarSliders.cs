/*
 * Defines the vertical sliders of the edit bar: a base class that carries an icon size, a font
 * size slider that maps its integer Value to an index in a list of sizes, and a 0..100 opacity
 * slider. FontSizeSlider keeps Value and MouseItem in step both ways. A new MouseItem moves the
 * thumb to the matching item's index, and moving the thumb writes the item at that index back into
 * MouseItem. A new ItemSource resets Maximum to the last index and seeks the current MouseItem
 * again.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using MaterialDesignThemes.Wpf;

namespace Cynebex.Resource.Resources.Controls
{
    /// <summary>
    /// A slider of the edit bar that carries the size of its icon.
    /// </summary>
    public abstract class IconSlider : Slider
    {
        /// <summary>
        /// Both sizes default to 16, and nothing in these classes reads them.
        /// </summary>
        public static readonly DependencyProperty IconHeightProperty = DependencyProperty.Register(
            "IconHeight", typeof(double), typeof(IconSlider), new PropertyMetadata(16d));

        public static readonly DependencyProperty IconWidthProperty = DependencyProperty.Register(
            "IconWidth", typeof(double), typeof(IconSlider), new PropertyMetadata(16d));

        public double IconHeight
        {
            get { return (double)GetValue(IconHeightProperty); }
            set { SetValue(IconHeightProperty, value); }
        }

        public double IconWidth
        {
            get { return (double)GetValue(IconWidthProperty); }
            set { SetValue(IconWidthProperty, value); }
        }
    }

    /// <summary>
    /// 字号滑块: a vertical slider over the sizes in ItemSource; MouseItem is the size at the
    /// thumb (two-way, so a view model both reads and sets it).
    /// </summary>
    public class FontSizeSlider : IconSlider
    {
        public static readonly DependencyProperty ItemSourceProperty = DependencyProperty.Register(
            "ItemSource", typeof(IList), typeof(FontSizeSlider), new PropertyMetadata(null, OnItemSourceChanged));

        public static readonly DependencyProperty MouseItemProperty = DependencyProperty.Register(
            "MouseItem", typeof(object), typeof(FontSizeSlider),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnMouseItemChanged));

        public static readonly DependencyProperty IsHasThingProperty = DependencyProperty.Register(
            "IsHasThing", typeof(bool), typeof(FontSizeSlider), new PropertyMetadata(false));

        public static readonly DependencyProperty PackIconKindProperty = DependencyProperty.Register(
            "PackIconKind", typeof(PackIconKind), typeof(FontSizeSlider), new PropertyMetadata(default(PackIconKind)));

        public FontSizeSlider()
        {
            Orientation = Orientation.Vertical;
            // Snapping with a tick every 1 keeps Value on whole indexes, and Maximum 0 pins Value
            // at 0 until ItemSource is set.
            IsSnapToTickEnabled = true;
            TickFrequency = 1;
            SmallChange = 1;
            Minimum = 0;
            Maximum = 0;
        }

        public IList ItemSource
        {
            get { return (IList)GetValue(ItemSourceProperty); }
            set { SetValue(ItemSourceProperty, value); }
        }

        public object MouseItem
        {
            get { return GetValue(MouseItemProperty); }
            set { SetValue(MouseItemProperty, value); }
        }

        /// <summary>
        /// Whether the element the bar edits already has content.
        /// </summary>
        public bool IsHasThing
        {
            get { return (bool)GetValue(IsHasThingProperty); }
            set { SetValue(IsHasThingProperty, value); }
        }

        public PackIconKind PackIconKind
        {
            get { return (PackIconKind)GetValue(PackIconKindProperty); }
            set { SetValue(PackIconKindProperty, value); }
        }

        private static void OnItemSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var slider = (FontSizeSlider)d;
            var items = e.NewValue as IList;
            // Maximum is set before seeking, so the index found is not clamped to the old range.
            // An empty or null list leaves index 0 as the only position.
            slider.Maximum = items == null || items.Count == 0 ? 0 : items.Count - 1;
            slider.SelectIndexOf(slider.MouseItem);
        }

        private static void OnMouseItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((FontSizeSlider)d).SelectIndexOf(e.NewValue);
        }

        /// <summary>
        /// Items are matched by ToString, so a MouseItem of "12" finds the integer 12 in the list.
        /// A null item, a null list or no match leaves the thumb where it is.
        /// </summary>
        private void SelectIndexOf(object item)
        {
            if (ItemSource == null || item == null)
            {
                return;
            }
            for (int i = 0; i < ItemSource.Count; i++)
            {
                if (Equals(ItemSource[i]?.ToString(), item.ToString()))
                {
                    Value = i;
                    return;
                }
            }
        }

        protected override void OnValueChanged(double oldValue, double newValue)
        {
            base.OnValueChanged(oldValue, newValue);
            int index = (int)newValue;
            // The Equals check ends the two-way loop. With MouseItem "12" and a list item 12,
            // SelectIndexOf sets Value, this method replaces MouseItem with the list's 12, and the
            // second seek finds the same index, so Value does not change again. The index checks
            // cover an empty list, where index 0 is out of range.
            if (ItemSource != null && index >= 0 && index < ItemSource.Count && !Equals(ItemSource[index], MouseItem))
            {
                MouseItem = ItemSource[index];
            }
        }
    }

    /// <summary>
    /// 透明度滑块: a vertical slider from 0 to 100 (percent), full by default.
    /// </summary>
    public class OpacitySlider : IconSlider
    {
        public static readonly DependencyProperty IconForegroundProperty = DependencyProperty.Register(
            "IconForeground", typeof(Brush), typeof(OpacitySlider), new PropertyMetadata(Brushes.Black));

        /// <summary>
        /// Maximum is raised from the Slider default before Value is set; otherwise Value 100 would
        /// be clamped to the old maximum.
        /// </summary>
        public OpacitySlider()
        {
            Orientation = Orientation.Vertical;
            Minimum = 0;
            Maximum = 100;
            Value = 100;
        }

        public Brush IconForeground
        {
            get { return (Brush)GetValue(IconForegroundProperty); }
            set { SetValue(IconForegroundProperty, value); }
        }
    }
}
