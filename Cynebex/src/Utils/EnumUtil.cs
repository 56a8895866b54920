/*
 * Extension that returns an enum value's Description attribute text, or the value's name when it
 * has no such attribute.
 */
namespace Cynebex.Utils
{
    using System;
    using System.ComponentModel;
    using System.Reflection;

    public static class EnumUtil
    {
        public static string GetDescription(this Enum enumName)
        {
            var attrs = (DescriptionAttribute[])enumName.GetType().GetField(enumName.ToString()).GetCustomAttributes(typeof(DescriptionAttribute), false);
            // Without the attribute, the member name is returned, e.g. ApplicationType.Unknown
            // gives "Unknown".
            if (attrs.Length == 0)
            {
                return enumName.ToString();
            }
            return attrs[0].Description;
        }
    }
}
