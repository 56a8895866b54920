/*
 * Enumerations for the visual settings of elements: themes, reflection and shadow styles, aspect
 * ratios, borders, shapes and zoom levels.
 */
using System.ComponentModel;

namespace Cynebex.Data.Model
{
    public enum MindTheme
    {
        Primary,
        Success,
        Warning,
        Danger,
        Info,
        GreenSea,
    }

    public enum ReflectionType
    {
        None = 0,
        p40 = 1040,
        p60 = 1060,
        p100 = 1100,
        mp40 = 2040,
        mp60 = 2060,
        mp100 = 2200,
    }

    /// <summary>
    /// None is last, so default(ResolutionRatioType) is W16H9, not None; the Description text holds
    /// the ratio for display.
    /// </summary>
    public enum ResolutionRatioType
    {
        [Description("16:9")]
        W16H9,
        [Description("4:3")]
        W4H3,
        None,
    }

    public enum ShadowType
    {
        None = 0,
        Zoom = 1000,
        Translate = 2080,
        Skew45 = 3045,
        Skew0 = 3000,
        Skew135 = 3135,
    }

    public enum ShapeBorder
    {
        Line,
        DashDot,
        DashLine,
        DashDotLine,
        None,
    }

    /// <summary>
    /// Numbering starts at 8 and rises by one, so each outline shape is even and its filled form is
    /// the next odd value; for example, Circle is 8 and FilledCircle is 9.
    /// </summary>
    public enum ShapeType
    {
        Circle = 8,
        FilledCircle,
        Triangle,
        FilledTriangle,
        Triangle2,
        FilledTriangle2,
        Cube,
        FilledCube,
        Cube2,
        FilledCube2,
        Trapezoid,
        FilledTrapezoid,
        Trapezoid2,
        FilledTrapezoid2,
        Parallelogram,
        FilledParallelogram,
        Star,
        FilledStar,
        Cube3,
        FilledCube3,
        Pentagon,
        FilledPentagon,
        Hexagon,
        FilledHexagon,
    }

    public enum ShapeType3D
    {
        Ball,
        HaflBall,
        Cylinder,
        RoundTable,
        Cone,
        Cubic,
        TriangularPyramid,
        RectangularPyramid,
        Twosides,
    }

    /// <summary>
    /// Each value equals its percentage, so (int)Zoom150 / 100.0 gives a factor of 1.5; ZoomAuto is
    /// 0 and stands for no fixed percentage.
    /// </summary>
    public enum ZoomLevelEnum
    {
        ZoomAuto = 0,
        Zoom25 = 25,
        Zoom50 = 50,
        Zoom75 = 75,
        Zoom100 = 100,
        Zoom125 = 125,
        Zoom150 = 150,
        Zoom200 = 200,
        Zoom400 = 400,
    }
}
