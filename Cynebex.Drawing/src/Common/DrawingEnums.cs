namespace Cynebex.Drawing.Common
{
    /// <summary>
    /// What the board does with pointer input. Draw is the name the Blackboard toolbar uses for pen input.
    /// </summary>
    public enum EditMode
    {
        Select,
        Pen,
        Eraser,
        Roam,
        Grahpical,
        Draw = Pen
    }

    /// <summary>
    /// Pen kinds of the board (Line..Brush; the Blackboard's pen list picks Line, Dash, Wave by index) and the
    /// toolbar pen kinds that Cynebex.Resource shows.
    /// </summary>
    public enum PenType
    {
        Line,
        Dash,
        Wave,
        Light,
        Texture,
        Img,
        Brush,
        Eraser,
        Ink,
        Polyline,
        HighLine,
        Rectangle,
        Selector,
        Text
    }

    /// <summary>
    /// Point, Area, Obj and All are the erasers RenderCanvas starts; POINT, OBJECT and STROKE are the
    /// names RalnebexInkCanvas.NomalEraser takes (Normal, the Blackboard's eraser, is the point eraser);
    /// Pixel, Count and Span are the toolbar choices of Cynebex.Resource.
    /// </summary>
    public enum EraserType
    {
        Point,
        Area,
        Obj,
        All,
        POINT,
        OBJECT,
        STROKE,
        Pixel,
        Count,
        Span,
        Normal = POINT
    }

    /// <summary>
    /// The shapes and objects a board element can be.
    /// </summary>
    public enum GraphicalObj
    {
        Ellipse, EllipseIsFill, Rectangle, RectangleIsFill, Rectangle2, Rectangle2IsFill,
        Triangle, TriangleIsFill, RightAngleTriangle, RightAngleTriangleIsFill,
        Trapezoid, TrapezoidIsFill, IsoscelesTrapezoid, IsoscelesTrapezoidIsFill,
        Parallelogram, ParallelogramIsFill, Rhombus, RhombusIsFill, Pentagon, PentagonIsFill,
        Hexagon, HexagonIsFill, FiveStar, FiveStarIsFill,
        ArrowLeft, ArrowRight, ArrowDouble, DashLine, PointLine,
        Cube, Cone, Cylinder, Ball, HalfBall, RoundTable, RectangularPyramid, Triangularpyramid, Twosides,
        Circle, Angle, LineSegment, Straightedge, Triangular, CustomGraphical, Text, Formula,
        Image, Gif, Flash, Movie, Office
    }

    /// <summary>
    /// The maths tools: straight ruler, 45° set square, 30/60° set square, protractor.
    /// </summary>
    public enum ToolType
    {
        StrangeRuler,
        TriRuler,
        TriRuler2,
        Protrator
    }

    public enum SizeChangeMode
    {
        Move
    }

    public enum UIEType
    {
        None
    }
}

namespace Cynebex.Drawing
{
    /// <summary>
    /// What a drag on a maths tool does: move it, rotate it (Right/Remote), stretch it by a handle
    /// (RedPoint/BluePoint) or draw along its edge.
    /// </summary>
    public enum MouseOpration
    {
        None,
        Draw,
        Move,
        Remote,
        Right,
        RedPoint,
        BluePoint
    }
}
