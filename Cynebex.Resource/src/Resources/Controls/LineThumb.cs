/*
 * Declares a Thumb subclass whose only member is a private Adorner field.
 */
using System.Windows.Controls.Primitives;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using Cynebex.Data.Model;

using System.Windows.Documents;
using Cynebex.Resource.Resources;

namespace Cynebex.Resource.Resources.Controls
{
    public class LineThumb : Thumb
    {
        private Adorner adorner;
    }
}
