/*
 * Records a math board item so it can be copied, compared and turned back into a drawable element.
 * Clone copies the shared properties but fixes the size at 190 by 240 and drops any clip.
 * CreateBaseElement builds a MathBoardElement from the record, applies the stored transform and
 * draws it at once.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Ralnebex.Data.Model;
using WriteBoard.Controls.PaintControls.PenVisual;

namespace WriteBoard.Common
{
   [Serializable]
   public class PropertyVisualMathBoard : PropertyVisualBase
    {
       /// <summary>
       /// The copy shares the Img array reference rather than getting its own array, so changing
       /// its bytes affects both records.
       /// </summary>
       public override IPropertyVisualBase Clone()
       {
           var p = new PropertyVisualMathBoard
           {
               ID = ID,
               IsLocked = IsLocked,
               Selected = Selected,
               Angle = Angle,
               MoveX = MoveX,
               MoveY = MoveY,
               Width = 190,
               Height = 240,
               Img = Img,
               Clip = null,
               Url = Url,
               TopMost = TopMost,
               DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
               Tittle=Tittle
           };
           return p;
       }

       /// <summary>
       /// Only a record of the same type counts as equal.
       /// </summary>
       public override bool Compare(IPropertyVisualBase ph)
       {
           

           return ph.GetType() == GetType();
       }

       public override object CreateBaseElement()
       {
           var t = new MathBoardElement() { Id = ID, Img = Img, MoveX = MoveX, MoveY = MoveY, Url = Url, TopMost = TopMost,Tittle=Tittle};
           // The transform is set before Draw so that drawing runs with the stored matrix already
           // in place.
           t.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
           t.Draw();
           return t;
       }

       public byte[] Img;

       public string Url;
       public string Tittle;

     

      

     
   }
}
