/*
 * Records a rectangle shape so it can be cloned, compared by type and rebuilt as a
 * RectangleElement. Clone carries over every field as is, including size, clip, pen color,
 * thickness, fill and geometry string.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Ralnebex.Data.Model;
using WriteBoard.Controls.PaintControls.PenVisual;

namespace WriteBoard.Common
{
   [Serializable]
   public class PropertyVisualRectangle : PropertyVisualBase
    {
       public override IPropertyVisualBase Clone()
       {
           var p = new PropertyVisualRectangle
           {
               ID = ID,
               IsLocked = IsLocked,
               Selected = Selected,
               Angle = Angle,
               MoveX = MoveX,
               MoveY = MoveY,
               Width = Width,
               Height = Height,
               TopMost = TopMost,
               drawGeomotry = drawGeomotry,
               DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
               Clip = Clip,
               penColor = penColor,
               penThickness = penThickness,
               IsFill = IsFill

           };
           return p;
       }

       /// <summary>
       /// Equality rests on type only, so two rectangles with different sizes or colors still
       /// compare equal.
       /// </summary>
       public override bool Compare(IPropertyVisualBase ph)
       {
           if (ph.GetType() != this.GetType())
               return false;

           return true;
       }

       public override object CreateBaseElement()
       {
           // penColor is stored as text and converted to a color by MyMath.String2color here.
           // Size, pen and geometry go to the constructor, identity and position go through the
           // initializer, and Draw then runs with the stored transform applied.
           var t = new RectangleElement(Width, Height, penThickness, Utility.MyMath.String2color(penColor), IsFill, Clip, drawGeomotry) { Id = ID, IsLocked = IsLocked, MoveX = MoveX, TopMost = TopMost, MoveY = MoveY };
           t.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
           t.Draw();
           return t;
       }

       public string penColor;
      
       public double penThickness;

       public bool IsFill;
       public string drawGeomotry;

       protected override void Dispose(bool disposing)
       {
           if (disposing)
           {
              
           }
           else
           {
            
           }
       }

        /// <summary>
        /// Close calls the overridden Dispose with disposing set to true.
        /// </summary>
        public void Close()
       {
           Dispose(true);
       }
    

       
   }
}
