/*
 * Plain data classes describing a stroke as simple values: its drawing attributes, mostly as
 * strings, and its stylus points with position, pressure and a property count.
 */
using System.Collections.Generic;

namespace Cynebex.Drawing.Recognization
{
    /// <summary>
    /// Shares its name with System.Windows.Ink.DrawingAttributes, so files importing both
    /// namespaces must qualify it.
    /// </summary>
    public class DrawingAttributes
    {
        public string Color { get; set; }
        public string StylusTip { get; set; }
        public string StylusTipTransform { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public string FitToCurve { get; set; }
        public string IgnorePressure { get; set; }
        public string IsHighlighter { get; set; }
    }

    public class Description
    {
        public int PropertyCount { get; set; }
    }

    public class StylusPointsItem
    {
        public double X { get; set; }
        public double Y { get; set; }
        public double PressureFactor { get; set; }
        public Description Description { get; set; }
    }

    public class Strokes
    {
        public DrawingAttributes DrawingAttributes { get; set; }
        public List<StylusPointsItem> StylusPoints { get; set; }
    }
}
