/*
 * Chooses a margin for a designer element from a mode value: mode 0 gives a fixed 20-unit margin,
 * and mode 1 gives a negative offset that shifts content back by the element's full-rect origin.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup.Primitives;

namespace Cynebex.Resource.Resources.Converters
{
    public class TeachSizeConverter : IMultiValueConverter
    {
        private static Thickness OrdinaryMargin = new Thickness(20, 20, 20, 20);
        /// <summary>
        /// Cached lookup of the full-rect dependency property, shared by all instances and filled
        /// on the first mode-1 call.
        /// </summary>
        static DependencyProperty prop = null;
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                var type = (int)values[0];
                var designer = values[1] as FrameworkElement;
                if (designer == null) { return null; }
                if (type == 0)
                {
                    return OrdinaryMargin;
                }
                else if (type == 1)
                {
                    if (prop == null)
                    {
                        prop = MarkupWriter.GetMarkupObjectFor(designer).Properties.FirstOrDefault(p => p.Name == "DrawingCanvas_V2.FullRectProperty")?.DependencyProperty;
                    }
                    if (prop == null) { return null; }
                    Rect fullRect = (Rect)designer.GetValue(prop);
                    // A full rect at (50, 30) yields margin (-50, -30, 0, 0).
                    return new Thickness(-fullRect.Left, -fullRect.Top, 0, 0);
                }
                // Other modes give null, as do any exceptions, such as a mode value that is not an
                // int.
                return null;
            }
            catch { return null; }

        }
    }
}
