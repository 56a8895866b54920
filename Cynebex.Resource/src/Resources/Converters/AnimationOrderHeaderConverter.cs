/*
 * Builds header content for a multi-binding from an object with animation properties (values[0])
 * and a second bound value (values[1]), choosing the output by the converter parameter. The output
 * is a description string, a part resource, or a button resource keyed by the Type of one of three
 * animation properties. The four properties are found by reflection on the runtime type of
 * values[0], and any exception along the way yields null.
 */
using System;
using System.Linq;
using System.Windows.Data;
using Cynebex.Data.Model;
using System.Reflection;
using System.Windows;

namespace Cynebex.Resource.Resources.Converters
{
    public class AnimationOrderHeaderConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // Array order matters: entries 0 to 2 are the animation properties that the "type"
                // branch picks with values[1], and entry 3 is read by "description"; a property
                // that is not found leaves a null entry. This runs before the null check, so a
                // null values[0] throws here and the catch returns null.
                var properties = new[] { values[0].GetType().GetProperties().FirstOrDefault(p => p.Name == "AppearanceAnimation"),
                                              values[0].GetType().GetProperties().FirstOrDefault(p => p.Name == "ActionAnimation"),
                                              values[0].GetType().GetProperties().FirstOrDefault(p => p.Name == "DisAppearanceAnimation"),
                                              values[0].GetType().GetProperties().FirstOrDefault(p => p.Name == "DisplayName")};

                if (values.Length < 2 || values[0] == null || values[1] == null)
                {
                    return null;
                }
                else
                {
                    if (parameter?.ToString() == "description") //描述
                    {
                        return string.Format("{0}{1}", properties[3].GetValue(values[0]), values[1]);
                    }
                    else if (parameter?.ToString() == "part") //编号
                    {
                        // The key is built from values[0].ToString(); FindResource throws when the
                        // key is absent, and the catch turns that into null.
                        return Application.Current.FindResource("AnimationPart" + values[0].ToString());
                    }
                    else if (parameter?.ToString() == "type") //形状
                    {
                        // values[1] must be a boxed int from 0 to 2; for example 1 reads
                        // ActionAnimation, and any other type or index throws and yields null.
                        var index = (int)values[1];
                        var item = properties[index].GetValue(values[0]);
                        var animationPart = item as AnimationPart;
                        var type = animationPart?.Type;
                        // A part whose Type is X gives the key "AnimationButtonX1";
                        // TryFindResource returns null when no such resource exists.
                        return Application.Current.TryFindResource(string.Format("AnimationButton{0}1", type));
                    }
                    return null;
                }

            }
            catch (Exception)
            {

                return null;
            }
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
