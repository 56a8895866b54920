/*
 * Three button variants, Default, Primary and Text; Default is the zero value.
 */
using MaterialDesignThemes.Wpf;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Cynebex.Resource.Resources.Controls
{
    public enum PackIconButtonType
    {
        Default,
        Primary,
        Text
    }
}
