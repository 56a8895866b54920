/*
 * Produces one transform component of a shadow from a multi-binding: the parameter names the
 * component (scale, translate or skew) and the second value encodes a mode and a detail number.
 * The first value sets the amount k that several modes use, and unmatched modes or parameters fall
 * through to 0.
 */
using System;
using System.Windows.Data;

namespace Cynebex.Resource.Resources.Converters
{
    public class ShadowTransformConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double.TryParse(values[0].ToString(), out double dA);
            int.TryParse(values[1].ToString(), out int dB);
            // The second value must be a boxed int whose thousands give the mode and whose
            // remainder gives the detail, so 3015 gives mode 3 and detail 15.
            int temp = (int)values[1] / 1000;
            int msg0 = (int)values[1] % 1000;
            var k = dA;

            switch (temp)
            {
                case 0://无
                    if (parameter.ToString() == "scaleX" || parameter.ToString() == "scaleY")
                    {
                        return 1d;
                    }
                    else if (parameter.ToString() == "translateX" || parameter.ToString() == "translateY")
                    {
                        return 0d;
                    }
                    else if (parameter.ToString() == "skew")
                    {
                        return 0d;
                    }
                    break;
                case 1://强
                    if (parameter.ToString() == "scaleX" || parameter.ToString() == "scaleY" || parameter.ToString() == "scaleXD" || parameter.ToString() == "scaleYD")
                    {
                        // Scales grow with k, so k = 20 gives 1 + 0.005 × 20 = 1.1.
                        return 1d + 0.005 * k;
                    }
                    else if (parameter.ToString() == "translateX" || parameter.ToString() == "translateY")
                    {
                        return 0d;
                    }
                    else if (parameter.ToString() == "skew")
                    {
                        return 0d;
                    }
                    break;
                case 2://中
                    if (parameter.ToString() == "scaleX" || parameter.ToString() == "scaleY" || parameter.ToString() == "scaleXD" || parameter.ToString() == "scaleYD")
                    {
                        return 1d;
                    }
                    else if (parameter.ToString() == "translateX" || parameter.ToString() == "translateY")
                    {
                        // Mode 2 shifts the shadow by k along the requested axis without scaling
                        // it.
                        return k;
                    }
                    else if (parameter.ToString() == "scaleXD")
                    {
                        return 1d + 0.0005 * k;
                    }
                    else if (parameter.ToString() == "skew")
                    {
                        return 0d;
                    }
                    break;
                case 3://弱
                    // Mode 3 keeps the horizontal scale, flattens the vertical scale to half and
                    // takes its skew from the detail number.
                    if (parameter.ToString() == "scaleX")
                    {
                        return 1d;
                    }
                    else if (parameter.ToString() == "scaleXD")
                    {
                        // k = 40 gives 1 + 0.0005 × 40 = 1.02.
                        return 1d + 0.0005 * k;
                    }
                    else if (parameter.ToString() == "scaleY" || parameter.ToString() == "scaleYD")
                    {
                        return 0.5;
                    }
                    else if (parameter.ToString() == "translateY")
                    {
                        var height = (double)values[2];
                        return 0d;

                    }
                    else if (parameter.ToString() == "translateX")
                    {
                        var width = (double)values[2];
                        return 0d;

                    }
                    else if (parameter.ToString() == "skewX")
                    {
                        // Only mode 3 answers "skewX", and other modes return 0 for it through the
                        // final fallback.
                        return (double)msg0;
                    }
                    break;
            }
            // Reached for mode values outside 0–3 and for parameters a mode does not handle, such
            // as "scaleXD" in mode 0.
            return 0d;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
    }
}
