/*
 * Data grid with two attached int properties, a row count and a column count, both defaulting to
 * 0. They can be set on any DependencyObject through the static Get and Set methods.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cynebex.Resource.Resources.Controls.DrawingTools
{
    public class DrawingSheet : DataGrid
    {
        public DrawingSheet():base()
        {
            
        }

        /// <summary>
        /// Registered under the name "RowCountProperty". XAML uses the text after Get or Set, so
        /// the attribute is DrawingSheet.RowCountProperty.
        /// </summary>
        public static DependencyProperty RowCountProperty = DependencyProperty.RegisterAttached("RowCountProperty", typeof(int), typeof(DrawingSheet), new PropertyMetadata(0));

        public static int GetRowCountProperty(DependencyObject obj)
        {
            return ((int)obj.GetValue(RowCountProperty));
        }

        public static void SetRowCountProperty(DependencyObject obj, int value)
        {
            obj.SetValue(RowCountProperty, value);
        }

        /// <summary>
        /// Works the same way as the row count, under the name "ColumnCountProperty".
        /// </summary>
        public static DependencyProperty ColumnCountProperty = DependencyProperty.RegisterAttached("ColumnCountProperty", typeof(int), typeof(DrawingSheet), new PropertyMetadata(0));

        public static int GetColumnCountProperty(DependencyObject obj)
        {
            return ((int)obj.GetValue(ColumnCountProperty));
        }

        public static void SetColumnCountProperty(DependencyObject obj, int value)
        {
            obj.SetValue(ColumnCountProperty, value);
        }
    }
}
