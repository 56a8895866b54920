/*
 * Records a NoBookElement's state so it can be cloned, compared by type and rebuilt. Clone fixes
 * the size at 190 by 240 and drops the clip. CreateBaseElement returns a NoBookElement that
 * carries the ID, Url, position, topmost flag and transform, without calling Draw on it.
 */
using System;
using System.Windows;
using System.Windows.Media;
using Ralnebex.Data.Model;
using WriteBoard.Controls.PaintControls.PenVisual;

namespace WriteBoard.Common
{
   [Serializable]
   public class PropertyVisualNoBook : PropertyVisualBase
    {
       public override IPropertyVisualBase Clone()
       {
           var p = new PropertyVisualNoBook
           {
               ID = ID,
               IsLocked = IsLocked,
               Selected = Selected,
               Angle = Angle,
               MoveX = MoveX,
               MoveY = MoveY,
               Width = 190,
               Height = 240,
               TopMost = TopMost,
               DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,
               Url = Url,
               Clip=null
           };
           return p;
       }

       public override bool Compare(IPropertyVisualBase ph)
       {
           // Only a record of the same type counts as equal.
           return ph.GetType() == GetType();
       }

       public override object CreateBaseElement()
       {
           // IsLocked, Width, Height and Clip are not passed on to the element.
           var t = new NoBookElement() { Id = ID, Url = Url, MoveX = MoveX, TopMost = TopMost, MoveY = MoveY };
           // The element is returned as built; nothing is drawn here.
           t.DrawingVisualTranForm.Matrix = DrawingvisualTransformMatrix;
           return t;
       }

       public string Url;
   }
}
