/*
 * Converts only in the back direction, splitting a ZoomLevel into its Value and a flag for the two
 * bound sources; Value 0 sets the flag to true. The forward direction throws.
 */
using System;
using System.Windows.Data;
using Cynebex.Data.Model;

namespace Cynebex.Resource.Resources.Converters
{
    public class RatioValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                var isAdapt = false;
                // Input that is not a ZoomLevel gives the pair {null, false}.
                if (value is ZoomLevel zoomLevel && zoomLevel.Value == 0)
                {
                    isAdapt = true;
                }
                return new object[] { (value as ZoomLevel)?.Value, isAdapt };
            }
            catch (Exception)
            {

                // On an exception, the fallback pair is 100 with the flag false.
                return new object[] { 100, false };
            }
        }
    }
}
