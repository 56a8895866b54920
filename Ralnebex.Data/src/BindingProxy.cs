/*
 * Exposes one bound value, Data, from a Freezable resource so that a ContextMenu outside the
 * visual tree can still reach it by binding.
 */
using System.Windows;

namespace Ralnebex.Data
{
    /// <summary>
    /// 用于支持 ContextMenu 的数据绑定
    /// </summary>
    public class BindingProxy : Freezable
    {
        /// <summary>
        /// Freezable requires this factory for clones; it returns an empty proxy.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        public static readonly DependencyProperty DataProperty = DependencyProperty.Register(
            "Data",
            typeof(object),
            typeof(BindingProxy),
            new UIPropertyMetadata(null));

        public object Data
        {
            get => GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }
    }
}
