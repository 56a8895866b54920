/*
 * XAML markup extension that turns a language key into display text: the key string becomes a
 * ReferencedLang through that type's converter, and ProvideValue looks the key up with Lang.Get.
 */
using System;
using System.Windows;
using System.Windows.Markup;

namespace Cynebex.Data.Localization.Markup
{
    public class LangExtension : MarkupExtension
    {
        /// <summary>
        /// 资源引用
        /// </summary>
        [ConstructorArgument("key")]
        public ReferencedLang Reference { get; set; }

        public LangExtension()
        {
        }

        //当自定义MarkupExtension类拥有一个带参构造函数时，XAML编译器会要求该构造函数的参数接受的是一个完整的合法的属性类型，
        //如果不是此参数类型，将会编译报错，不过Visual Studio会对该种错误进行误报：XML 映射(x:键)。这可能是由于编译器无法在位置(行,列)解析类型 语言引用。
        //在我去官网看过源代码后发现不是自己构造的原因，微软提供了一个ConstructorArgument的attribute类，显式指明该构造函数的参数是资源引用的类型，
        //这样状况的发生才会停止。
        public LangExtension(ReferencedLang key)
        {
            Reference = key;
        }

        //MarkupExtension的实现类必须要实现该方法，该方法指示返回的解析结果，假设返回的是字符串则解析为字符串；假设返回的是字资源，则解析成资源等。
        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            // The text is resolved once, when the XAML loads, as a plain string rather than a
            // binding. Later dictionary changes do not reach it, and a missing reference gives an
            // empty string.
            if (Reference==null)
            {
                return string.Empty;
            }

            return Lang.Get(Reference.Key);
        }
    }
}
