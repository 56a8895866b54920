namespace Cynebex
{
    /// <summary>
    /// 工具类型: the board's drawing, text, shape, ruler and media tools in one list.
    /// None (0) is the default. Only append new members at the end, so that stored values keep
    /// their meaning.
    /// </summary>
    public enum ToolType
    {
        None,
        Unknown,
        Base,
        Pen,
        Cursor,
        Magic,

        // 文本
        TextHU,
        TextHD,
        TextVL,
        TextVR,

        // 平面图形 (each with its outlined twin where one exists)
        Bubble,
        OutlinedBubble,
        UpTriangle,
        DownTriangle,
        RightTriangle,
        RTriangle,
        Square,
        OutlinedSquare,
        Cube,
        OutlinedCube,
        Rhombus,
        OutlinedRhombus,
        Trapezoid,
        OutlinedTrapezoid,
        InvertedTrapezoid,
        OutlinedInvertedTrapezoid,
        Star,
        OutlinedStar,
        Diamond,
        OutlinedDiamond,
        Pentagon,
        OutlinedPentagon,
        Hexagon,
        OutlinedHexagon,

        // 立体图形
        Ball,
        HalfBall,
        Cylinder,
        RoundTable,
        Cone,
        Cubic,
        TriangularPyramid,
        RectangularPyramid,
        Twosides,

        // 学科工具
        TriRuler,
        TriRuler2,
        StrangeRuler,
        Protrator,

        // 多媒体
        ToolVideo,
        ToolImage,
        ToolAudio,
        ToolOffice,
        PhVideo,
        PhImage,
        PhText,
        Audio,
    }
}
