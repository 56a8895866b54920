/*
 * Serializable records that each hold the saved state of one kind of drawing element and can
 * rebuild a live element from it. Each class adds its own shape fields to the shared base state
 * (ID, lock, selection, angle, move offsets, size, clip, transform matrix, TopMost), and Clone
 * copies both into a new instance of the same class by plain assignment. CreateBaseElement passes
 * the shape fields to the matching element's constructor, converting any color string with
 * Utility.MyMath.String2color. It then sets the shared state in an object initializer and, in all
 * but the last class, calls Draw before returning the element as object. Compare matches on
 * runtime type alone.
 */
using Cynebex.Data.Model;
using Cynebex.Drawing.Controls.PaintControls.PenVisual;
using System;
using System.Windows;
using System.Windows.Media;
 
namespace Cynebex.Drawing.Common
{
    /// <summary>
    /// Record for a text element: Text, FontSize, TxtFontFamily and the color go to the TextElement
    /// constructor together with Clip and the current size.
    /// </summary>
    [Serializable]
    public class PropertyVisualText:PropertyVisualBase
    {
        /// <summary>
        /// Kept as text and turned into a color by Utility.MyMath.String2color only when
        /// CreateBaseElement runs; every record class with a penColor field does the same.
        /// </summary>
        public string penColor;
        public double penThickness;
        public string Text;
        public string TxtFontFamily;
        public double FontSize;
        /// <summary>
        /// Field-by-field copy; the string fields of the clone refer to the same immutable strings
        /// as the source.
        /// </summary>
        public override IPropertyVisualBase Clone() {
            return new PropertyVisualText { ID = ID, IsLocked = IsLocked, Selected = Selected, Angle = Angle, MoveX = MoveX, MoveY = MoveY, Width = Width, Height = Height, DrawingvisualTransformMatrix = DrawingvisualTransformMatrix, Clip = Clip,TopMost = TopMost,
             penColor = penColor, penThickness = penThickness, Text = Text, TxtFontFamily = TxtFontFamily, FontSize = FontSize };
            
        }
     
        #region IDisposable Members
        /// <summary>
        /// Returns true for any record of exactly this class, whatever its field values, and false
        /// for any other class, subclasses included; a null argument throws NullReferenceException
        /// at the GetType call.
        /// </summary>
        public override bool Compare(IPropertyVisualBase ph)
        {
            if (ph.GetType() != this.GetType())
            {
                return false;
            }
            return true; 
        }
        public override object CreateBaseElement()
        {
            // The constructor runs first, then the initializer assigns Id, lock, size and moves,
            // so Width and Height reach the element twice and the initializer's value is the last
            // one set. DrawingVisualTranForm = { Matrix = ... } is a nested initializer: it sets
            // Matrix on the transform object the element already holds rather than assigning a new
            // one.
            TextElement ice = new TextElement(Utility.MyMath.String2color(this.penColor),Text,FontSize,TxtFontFamily,Clip,Width,Height)
            {
                Id = this.ID,
                IsLocked = IsLocked,
                Width = Width,
                Height = Height,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY,
                DrawingVisualTranForm = { Matrix = this.DrawingvisualTransformMatrix }
            };
            // Draw is called only after every initializer assignment, so any of the restored
            // values it reads are already in place.
            ice.Draw();
            
            return ice;
        }

        /// <summary>
        /// Nothing to release, so Close has no effect beyond calling this empty override.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
        }

        public void Close()
        {
            this.Dispose(true);
        }
        #endregion
    }
    /// <summary>
    /// Record for a circle element built from a start, end and center point plus Cirecleangle.
    /// </summary>
    [Serializable]
    public class PropertyVisualCirecle : PropertyVisualBase
    {
        public string penColor;
        public double penThickness;
        public Point StartPoint;
        public Point EndPoint;
        public Point CenterPoint;
        public double Cirecleangle;
        /// <summary>
        /// Point is a struct, so the clone gets its own copies of StartPoint, EndPoint and
        /// CenterPoint.
        /// </summary>
        public override IPropertyVisualBase Clone() {
            return new PropertyVisualCirecle { ID = ID, IsLocked = IsLocked, Selected = Selected, Angle = Angle, MoveX = MoveX, MoveY = MoveY, DrawingvisualTransformMatrix = DrawingvisualTransformMatrix, TopMost = TopMost, Clip = Clip,
                Width = Width, Height = Height, penColor = penColor, penThickness = penThickness, StartPoint = StartPoint, EndPoint = EndPoint, CenterPoint = CenterPoint, Cirecleangle = Cirecleangle};
        }
        #region IDisposable Members
        public override bool Compare(IPropertyVisualBase ph)
        {
            if (ph.GetType() != this.GetType())
            {
                return false;
            }
            return true;
        }
        public override object CreateBaseElement()
        {
            // CenterPoint goes both to the constructor and to the initializer; the initializer
            // runs after the constructor, so its assignment is the final one.
            CircleElement ice = new CircleElement(penThickness, Utility.MyMath.String2color(this.penColor), StartPoint, EndPoint,CenterPoint,Cirecleangle,Clip)//circle
            {
                Id = this.ID,
                IsLocked = IsLocked,
                Width = this.Width,
                Height = this.Height,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                TopMost = this.TopMost, 
                CenterPoint=CenterPoint,
                DrawingVisualTranForm = { Matrix = this.DrawingvisualTransformMatrix }
            };
            ice.Draw();
            return ice;
        }

        protected override void Dispose(bool disposing)
        {
        }

        public void Close()
        {
            this.Dispose(true);
        }
        #endregion
    }
    /// <summary>
    /// Record for a file icon: it has no pen or color fields, only the path, IconType and IconName,
    /// which go with the size to FileIconElement.
    /// </summary>
    [Serializable]
    public class PropertyVisualFileIcon : PropertyVisualBase
    {
        public string FilePath;
        public GraphicalObj IconType ;
        public string IconName;
        public override IPropertyVisualBase Clone()
        {
            return new PropertyVisualFileIcon { ID = ID, IsLocked = IsLocked, Selected = Selected, Angle = Angle, MoveX = MoveX, MoveY = MoveY,TopMost = TopMost, DrawingvisualTransformMatrix = DrawingvisualTransformMatrix, Clip = Clip,
                Width = Width, Height = Height, FilePath = FilePath, IconType = IconType, IconName = IconName };
        }

        #region IDisposable Members
        public override bool Compare(IPropertyVisualBase ph)
        {
            if (ph.GetType() != this.GetType())
            {
                return false;
            }
            return true;
        }
        public override object CreateBaseElement()
        {
            // Width and Height reach the element only through the constructor here; the
            // initializer sets Id, lock, moves, TopMost and the transform.
            FileIconElement ice = new FileIconElement(Width,Height, FilePath, IconType, IconName)
            {
                Id = this.ID,
                IsLocked = IsLocked,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY,
                DrawingVisualTranForm = { Matrix = this.DrawingvisualTransformMatrix }
            };
            ice.Draw();
            return ice;
        }

        protected override void Dispose(bool disposing)
        {
        }

        public void Close()
        {
            this.Dispose(true);
        }
        #endregion
    }
    /// <summary>
    /// Record for a straight segment between StartPoint and EndPoint.
    /// </summary>
    [Serializable]
    public class PropertyVisualLineSegment : PropertyVisualBase
    {
        public double CicleAngle;
        public Point StartPoint;
        public Point EndPoint;
        public double penThickness;
        public string penColor;
        public override IPropertyVisualBase Clone()
        {
            return new PropertyVisualLineSegment { ID = ID, IsLocked = IsLocked,Selected = Selected,Angle = Angle,MoveX = MoveX,MoveY = MoveY,Width = Width,Height = Height,TopMost = TopMost,Clip = Clip,
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix,penColor = penColor,penThickness = penThickness,StartPoint = StartPoint,EndPoint = EndPoint };
        }

        #region IDisposable Members
        public override bool Compare(IPropertyVisualBase ph)
        {
            if (ph.GetType() != this.GetType())
            {
                return false;
            }
            return true;
        }
        public override object CreateBaseElement()
        {
            // IsSelected is set to false whatever the stored Selected value is, so a rebuilt
            // segment starts unselected.
            LineSegmentElement ice = new LineSegmentElement(penThickness, Utility.MyMath.String2color(this.penColor), StartPoint, EndPoint,Clip)//LineSegment
            {
                Id = this.ID,
                IsLocked = IsLocked,
                IsSelected = false,
                Width = this.Width,
                Height = this.Height,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY,
                DrawingVisualTranForm = { Matrix = this.DrawingvisualTransformMatrix }
            };
            ice.Draw();
            return ice;
        }

        protected override void Dispose(bool disposing)
        {
        }

        public void Close()
        {
            this.Dispose(true);
        }
        #endregion
    }
    /// <summary>
    /// Record for an angle element built from three points, with CenterPoint passed between the
    /// other two.
    /// </summary>
    [Serializable]
    public class PropertyVisualAngle : PropertyVisualBase
    {
        public Point StartPoint;
        public Point CenterPoint;
        public Point EndPoint;
        public double penThickness;
        public string penColor;

        public override IPropertyVisualBase Clone()
        {
            return new PropertyVisualAngle{ ID = ID, IsLocked = IsLocked, Selected = Selected, Angle = Angle, MoveX = MoveX, MoveY = MoveY,
                Width = Width, Height = Height, TopMost = TopMost, Clip = Clip, DrawingvisualTransformMatrix = DrawingvisualTransformMatrix, penColor = penColor, penThickness = penThickness, StartPoint = StartPoint, EndPoint = EndPoint,
                CenterPoint = CenterPoint};
            
        }

        #region IDisposable Members
        public override bool Compare(IPropertyVisualBase ph)
        {
            if (ph.GetType() != this.GetType())
            {
                return false;
            }
            return true;
        }
        public override object CreateBaseElement()
        {
            // Argument order is StartPoint, CenterPoint, EndPoint here, whereas CircleElement
            // receives CenterPoint after EndPoint.
            AngleElement ice = new AngleElement(penThickness, Utility.MyMath.String2color(this.penColor), StartPoint, CenterPoint ,EndPoint,Clip )
            {
                Id = this.ID,
                IsLocked = IsLocked,
                Width = this.Width,
                Height = this.Height,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY,
                DrawingVisualTranForm = { Matrix = this.DrawingvisualTransformMatrix }
            };
            ice.Draw();
            return ice;
        }

        protected override void Dispose(bool disposing)
        {
        }

        public void Close()
        {
            this.Dispose(true);
        }
        #endregion
    }
    /// <summary>
    /// Record for an image read from FileStr; FirstWidth and FirstHeight are kept beside the
    /// current Width and Height, and both pairs go to ImageElement.
    /// </summary>
    [Serializable]
    public class PropertyVisualImage : PropertyVisualBase
    {
        public string FileStr;
        public double FirstWidth;
        public double FirstHeight;
        public override IPropertyVisualBase Clone()
        {
            return new PropertyVisualImage { ID = ID, IsLocked = IsLocked, Selected = Selected, Angle = Angle, MoveX = MoveX, MoveY = MoveY, Width = Width, Height = Height, TopMost = TopMost,
                DrawingvisualTransformMatrix = DrawingvisualTransformMatrix, Clip = Clip, FirstWidth = FirstWidth,FirstHeight = FirstHeight,FileStr = FileStr};
        }

        #region IDisposable Members
        public override bool Compare(IPropertyVisualBase ph)
        {
            if (ph.GetType() != this.GetType())
            {
                return false;
            }
            return true;
        }
        public override object CreateBaseElement()
        {
            // The current size comes first in the call and the first-size pair comes last, after
            // Clip.
            ImageElement ice = new ImageElement(Width, Height,FileStr,Clip,FirstWidth,FirstHeight)
            {
                Id = this.ID,
                IsLocked = IsLocked,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY,
                DrawingVisualTranForm = { Matrix = this.DrawingvisualTransformMatrix }
            };
            ice.Draw();
            return ice;
        }

        protected override void Dispose(bool disposing)
        {
        }

        public void Close()
        {
            this.Dispose(true);
        }
        #endregion
    }
    /// <summary>
    /// Record for a formula element that holds FomuleStr, its color and FontSize.
    /// </summary>
    [Serializable]
    public class PropertyVisualFomule : PropertyVisualBase
    {
        public string FomuleStr;
        public string penColor;
        public double FontSize;
        public override IPropertyVisualBase Clone()
        {
            return new  PropertyVisualFomule { ID = ID, IsLocked = IsLocked, Selected = Selected, Angle = Angle, MoveX = MoveX, MoveY = MoveY, Width = Width, Height = Height, TopMost = TopMost,
                 DrawingvisualTransformMatrix = DrawingvisualTransformMatrix, penColor = penColor, Clip = Clip, FontSize = FontSize, FomuleStr = FomuleStr};
        }

        #region IDisposable Members
        public override bool Compare(IPropertyVisualBase ph)
        {
            if (ph.GetType() != this.GetType())
            {
                return false;
            }
            return true;
        }
        public override object CreateBaseElement()
        {
            // Width and Height reach the element through the constructor only; the initializer
            // does not set them again.
            FomuleElement ice = new FomuleElement(Width, Height,Utility.MyMath.String2color(penColor),FomuleStr,Clip,FontSize)
            {
                Id = this.ID,
                IsLocked = IsLocked,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY,
                DrawingVisualTranForm = { Matrix = this.DrawingvisualTransformMatrix }
            };
            ice.Draw();
            return ice;
        }

        protected override void Dispose(bool disposing)
        {
        }

        public void Close()
        {
            this.Dispose(true);
        }
        #endregion
    }
    /// <summary>
    /// Record for an ellipse; OriWidth and OriHeight travel alongside the current Width and Height.
    /// </summary>
    [Serializable]
    public class PropertyVisualEllipse : PropertyVisualBase
    {
        public double RadiusX;
        public double RadiusY;
        public Point CenterPoint;
        public string penColor;
        public double penThickness;
        public bool IsFill;
        public double OriWidth;
        public  double OriHeight;
        public override IPropertyVisualBase Clone()
        {
            return new PropertyVisualEllipse { ID = ID, IsLocked = IsLocked, Selected = Selected, Angle = Angle, MoveX = MoveX, MoveY = MoveY, Width = Width, Height = Height,
                TopMost = TopMost, Clip = Clip, penThickness = penThickness, penColor = penColor, CenterPoint = CenterPoint, RadiusX = RadiusX, RadiusY = RadiusY, DrawingvisualTransformMatrix = DrawingvisualTransformMatrix, IsFill = IsFill, 
                OriHeight = OriHeight, OriWidth = OriWidth};
        }

        #region IDisposable Members
        public override bool Compare(IPropertyVisualBase ph)
        {
            if (ph.GetType() != this.GetType())
            {
                return false;
            }
            return true;
        }
        public override object CreateBaseElement()
        {
            // Arguments run original size, current size, pen thickness, converted color, IsFill
            // and Clip.
            EllipseElement ice = new EllipseElement(OriWidth,OriHeight,Width, Height, penThickness, Utility.MyMath.String2color(this.penColor),IsFill,Clip)//Ellipse
            {
                Id = this.ID,
                IsLocked = IsLocked,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY,
                DrawingVisualTranForm = { Matrix = this.DrawingvisualTransformMatrix }
            };
            ice.Draw();
            return ice;
        }

        protected override void Dispose(bool disposing)
        {
        }

        public void Close()
        {
            this.Dispose(true);
        }
        #endregion
    }
    /// <summary>
    /// Record for a rectangle; drawGeomotry is a string handed unchanged to RectangleElement.
    /// </summary>
    [Serializable]
    public class PropertyVisualRectangle : PropertyVisualBase
    {
        public string penColor;
        public double penThickness;
        public bool IsFill;
        public string drawGeomotry;
        public override IPropertyVisualBase Clone()
        {
            return new PropertyVisualRectangle { ID = ID, IsLocked = IsLocked, Selected = Selected, Angle = Angle, MoveX = MoveX, MoveY = MoveY, Width = Width, Height = Height,
                TopMost = TopMost, drawGeomotry = drawGeomotry, DrawingvisualTransformMatrix = DrawingvisualTransformMatrix, Clip = Clip, penColor = penColor, penThickness = penThickness, IsFill = IsFill };
        }

        #region IDisposable Members
        public override bool Compare(IPropertyVisualBase ph)
        {
            if (ph.GetType() != this.GetType())
            {
                return false;
            }
            return true;
        }
        public override object CreateBaseElement()
        {
            RectangleElement ice = new RectangleElement(Width, Height, penThickness, Utility.MyMath.String2color(this.penColor), IsFill, Clip,drawGeomotry)
            {
                Id = this.ID,
                IsLocked = IsLocked,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY,
                DrawingVisualTranForm = { Matrix = this.DrawingvisualTransformMatrix }
            };
            ice.Draw();
            return ice;
        }

        protected override void Dispose(bool disposing)
        {
        }

        public void Close()
        {
            this.Dispose(true);
        }
        #endregion
    }
    /// <summary>
    /// Record for a math board element that carries image bytes, Url and Tittle; it does not
    /// override Dispose or define Close.
    /// </summary>
    [Serializable]
    public class PropertyVisualMathBoard : PropertyVisualBase
    {
        public byte[] Img;
        public string Url;
        public string Tittle;
        public override IPropertyVisualBase Clone() {
            // The clone does not keep the source size or clip: Width and Height are fixed at 190
            // and 240 and Clip is null, so a 300 by 400 source yields a 190 by 240 copy. Img is an
            // array, so the source and the clone share one byte buffer.
            return new PropertyVisualMathBoard { ID = ID, IsLocked = IsLocked, Selected = Selected, Angle = Angle, MoveX = MoveX, MoveY = MoveY, Width = 190, Height = 240, Img = Img, Clip = null,Url = Url,
                TopMost = TopMost, DrawingvisualTransformMatrix = DrawingvisualTransformMatrix ,Tittle = Tittle};
        }


        /// <summary>
        /// Reports a match only against a record of the same type.
        /// </summary>
        public override bool Compare(IPropertyVisualBase ph) {
           return ph.GetType() == this.GetType();
        }

        public override object CreateBaseElement() {
            // No size, clip or lock state is passed; only Id, image, moves, Url, TopMost, Tittle
            // and the matrix are set before Draw.
            MathBoardElement mathBoard = new MathBoardElement()
            {
                Id = this.ID,                
                Img = Img,
                MoveX = this.MoveX,
                MoveY = this.MoveY,
                Url = Url,
                TopMost = this.TopMost,
                Tittle = Tittle,
                DrawingVisualTranForm = { Matrix = this.DrawingvisualTransformMatrix }
            };
            mathBoard.Draw();

            return mathBoard;
        }


      
    }
    /// <summary>
    /// Record for an element identified by Url alone, besides the shared base state.
    /// </summary>
    [Serializable]
    public class PropertyVisualNoBook : PropertyVisualBase {
        public string Url;

        public override IPropertyVisualBase Clone() {
            // Uses the same fixed 190 by 240 size and null Clip as PropertyVisualMathBoard.Clone.
            return new PropertyVisualNoBook {
                ID = ID, IsLocked = IsLocked, Selected = Selected, Angle = Angle, MoveX = MoveX, MoveY = MoveY, Width = 190,
                Height = 240, TopMost = TopMost, DrawingvisualTransformMatrix  = DrawingvisualTransformMatrix, Url = Url,Clip = null };
        }


        /// <summary>
        /// Same type-only match as the other records, written as a single expression.
        /// </summary>
        public override bool Compare(IPropertyVisualBase ph) {
            return ph.GetType() == this.GetType();
        }

        /// <summary>
        /// Draw is not called on this element, unlike the other records. The
        /// caller gets an element that has not been drawn.
        /// </summary>
        public override object CreateBaseElement() {
            // Only Id, Url, moves, TopMost and the matrix are set; size and clip are not passed.
            NoBookElement PPTScreenShot = new NoBookElement() {
                Id = this.ID,
                Url  = Url,
                MoveX = this.MoveX,
                TopMost = this.TopMost,
                MoveY = this.MoveY,
                DrawingVisualTranForm = { Matrix = this.DrawingvisualTransformMatrix }
            };

            return PPTScreenShot;
        }
    }
}
