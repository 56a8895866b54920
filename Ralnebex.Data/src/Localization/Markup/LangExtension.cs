/*
 * XAML markup extension that returns the localized text for its ReferencedLang key via Lang.Get.
 * It yields a plain string once, when the markup is evaluated, so later changes don't reach the
 * target; no reference yields an empty string.
 */
using System;
using System.Windows.Markup;

namespace Ralnebex.Data.Localization.Markup
{
    public class LangExtension : MarkupExtension
    {
        public LangExtension()
        {
            
        }
        public LangExtension(ReferencedLang key)
        {
            Reference = key;
        }
        [ConstructorArgument("key")]
        public ReferencedLang Reference { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            if (Reference == null)
            {
                return string.Empty;
            }

            return Lang.Get(Reference.Key);
        }
    }
}
