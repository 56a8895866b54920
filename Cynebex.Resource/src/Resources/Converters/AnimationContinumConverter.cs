/*
 * Maps a nullable bool to three separate booleans, one per parameter, so three two-state controls
 * can each stand for null, true or false of one bound value.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cynebex.Resource.Resources.Converters
{
    public class AnimationContinumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Parameter "0" selects the null state, "1" true and "2" false; any other parameter
            // passes the value through. The value must be null or a bool for the cast to succeed.
            string p = (parameter == null) ? null : parameter.ToString();
            switch (p)
            {
                case "0":
                    return value == null;
                case "1":
                    return (bool?)value == true;
                case "2":
                    return (bool?)value == false;
                default:
                    return value;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string p = (parameter == null) ? null : parameter.ToString();
            // Only a true input, meaning the control is switched on, produces that parameter's
            // state; for example, parameter "2" gives false. False or null yields the integer 0.
            if((bool?)value == true)
            {
                
                switch (p)
                {
                    case "0":
                        return null;
                    case "1":
                        return true;
                    case "2":
                        return false;
                    default:
                        return value;
                }
            }
            return 0;
            
        }
    }
}
