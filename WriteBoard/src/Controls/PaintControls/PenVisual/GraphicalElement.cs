/*
 * An element whose shape comes from path-markup strings and is filled with one solid colour and no
 * outline. The clip outline and the drawn geometry are parsed separately, so an optional second
 * string can draw different content inside the outline. GetProperty writes both geometries back to
 * markup together with the position, matrix, size and colour.
 */
using System.Globalization;
using System.Windows.Media;
using WriteBoard.Common;
using WriteBoard.Common.Utility;

namespace WriteBoard.Controls.PaintControls.PenVisual
{
    public class GraphicalElement : BaseElement
    {
        PathGeometry drawGeometry;
        public GraphicalElement(string str, Color color,string dg = "")
        {
            // Union with an empty RectangleGeometry turns the parsed StreamGeometry into an
            // editable PathGeometry. The size comes from the clip bounds alone.
            PathGeometryClip = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(str),
                           new RectangleGeometry(), GeometryCombineMode.Union, null);
            // With no second string, the drawn geometry is a separate copy of the outline.
            if(dg == "")
            drawGeometry = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(str),
                           new RectangleGeometry(), GeometryCombineMode.Union, null);
            else
                drawGeometry = Geometry.Combine((StreamGeometry)StaticClass.geometryConverter.ConvertFromString(dg),
                                           new RectangleGeometry(), GeometryCombineMode.Union, null);
            Width = PathGeometryClip.Bounds.Width;
            Height = PathGeometryClip.Bounds.Height;
            mybrush = new SolidColorBrush(color);
            PenColor = color;
        }
        public override void Draw(DrawingContext dc)
        {
            dc.DrawGeometry(mybrush, null, drawGeometry);
        }
        public override PropertyVisualBase GetProperty()
        {
            // Both geometries are written with en-GB formatting, which uses '.' as the decimal
            // separator whatever the current culture is.
            PrpertyVisualGraphical returnob = new PrpertyVisualGraphical
            {
                ID = this.Id,
                IsLocked = this.IsLocked,
                Selected = this.IsSelected,
                Angle = this.angle,
                MoveX =this.MoveX ,
                MoveY= this.MoveY,
                Width= this.Width,
                Height= this.Height,
                ZIndex = this.Zindex,
                DrawingvisualTransformMatrix= this.DrawingVisualTranForm.Matrix,
                Clip = this.PathGeometryClip.ToString(CultureInfo.CreateSpecificCulture("en-GB"))     ,
                 drawGeomotry = this.drawGeometry.ToString(CultureInfo.CreateSpecificCulture("en-GB")),
                TopMost = this.TopMost,
                penColor = MyMath.Color2string(this.PenColor)
            };

            return returnob;
        }

        
    }
}
