/*
 * Fills a geometry parsed from path markup with a solid color, while keeping a separate clip
 * geometry so SetClip can cut away the visible area without changing the shape being filled.
 * GetProperty writes both back to strings together with position, size, transform, angle and color
 * so the element's state can be stored.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Win32;
using System.Windows.Ink;
using Cynebex.Drawing.Common;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Controls.PaintControls.PenVisual
{
  public class GraphicalElement:BaseElement
  {
    private PathGeometry drawGeometry;
    /// <summary>
    /// An empty dg makes the filled shape a second parse of the clip markup; otherwise dg supplies
    /// it. Combining with an empty RectangleGeometry turns the parsed StreamGeometry into an
    /// editable PathGeometry, and the size comes from the clip bounds' width and height only.
    /// </summary>
    public GraphicalElement(string str,Color color,String dg="")
    {
      this.PathGeometryClip=Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(str),new RectangleGeometry(),GeometryCombineMode.Union,null);
      if (dg == "")
        this.drawGeometry = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(str), new RectangleGeometry(), GeometryCombineMode.Union, null);
        else
        this.drawGeometry = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(dg), new RectangleGeometry(), GeometryCombineMode.Union, null);

      
      this.Width=PathGeometryClip.Bounds.Width;
      this.Height=PathGeometryClip.Bounds.Height;

      mybrush=new SolidColorBrush(color);

      PenColor = color;
    }

    public override void Draw(DrawingContext dc)
    {
      // A null pen means fill only, so PenThickness has no effect here.
      dc.DrawGeometry(mybrush,null,drawGeometry);
    }
    public override PropertyVisualBase GetProperty()
    {
      PrpertyVisualGraphical pg = new PrpertyVisualGraphical();

      pg.ID = this.Id;
      pg.IsLocked = this.IsLocked;
      pg.Selected = this.IsSelected;
      pg.Angle = this.angle;
      pg.MoveX = this.MoveX;
      pg.MoveY = this.MoveY;
      pg.Width = this.Width;
      pg.Height = this.Height;
      pg.ZIndex = this.Zindex;
      pg.DrawingvisualTransformMatrix = this.DrawingVisualTranForm.Matrix;
      // A fixed culture keeps the number format of the stored geometry the same whatever the
      // user's locale is.
      pg.Clip=this.PathGeometryClip.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-GB"));
      pg.drawGeomotry = this.drawGeometry.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-GB"));
      pg.TopMost = this.TopMost;
      pg.penColor = MyMath.Color2string(PenColor);

      return pg;
    }
  }
}
