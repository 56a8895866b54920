/*
 * Renders nothing, and its GetProperty records only Id, so storing it keeps no geometry, position
 * or size.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using System.Windows.Ink;
using Cynebex.Drawing.Common;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
  public class NoneElement:BaseElement
  {
    #region overrided methods
    public override void Draw(DrawingContext dc)
    {
    }

    public override PropertyVisualBase GetProperty()
    {
      PropertyVisualNone pvn = new PropertyVisualNone();
      pvn.ID=this.Id;
      return pvn;
    }
    #endregion
  }
}
