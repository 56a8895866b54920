/*
 * Holds any object in the bindable Data dependency property; as a Freezable it can sit in
 * resources, and WPF clones it through CreateInstanceCore.
 */
using System.Windows;

namespace Cynebex.Data
{
    public class BindingProxy : Freezable
    {
        protected override Freezable CreateInstanceCore()
        {
            return new BindingProxy();
        }

        #region 依赖项属性

        public object Data
        {
            get
            {
                return GetValue(DataProperty);
            }
            set
            {
                SetValue(DataProperty, value);
            }
        }

        /// <summary>
        /// Registered with a null default, so Data reads null until it is set or bound.
        /// </summary>
        public static readonly DependencyProperty DataProperty =
                DependencyProperty.Register("Data", typeof(object), typeof(BindingProxy), new UIPropertyMetadata(null));

        #endregion
    }
}
