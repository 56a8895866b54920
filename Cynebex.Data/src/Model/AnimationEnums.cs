/*
 * Enumerations naming animation effects by part (appearance, in-place action and disappearance),
 * plus one flat list that holds all of them.
 */
namespace Cynebex.Data.Model
{
    public enum AnimationAction
    {
        None,
        Curve,
        Line,
        Blip,
        Shake,
        HeartBeat,
        Bounce,
        Wave,
        RotateIn,
        Scale,
        Flip,
        Opacity,
    }

    public enum AnimationApperance
    {
        None,
        FadeIn,
        CeaseIn,
        MoveIn,
        FloatIn,
        ZoomIn,
        LineIn,
        DisolveIn,
        Window,
        Swirl,
        RotateIn,
        Drop,
        PointIn,
        JumpIn,
        Fly,
        HelexIn,
    }

    public enum AnimationDisapperance
    {
        None,
        FadeOut,
        CeaseOut,
        MoveOut,
        FloatOut,
        ZoomOut,
        LineOut,
        DisolveOut,
        WaveOut,
        JumpOut,
        FlyOut,
        HelexOut,
    }

    /// <summary>
    /// Chooses which of the three part enums an effect value belongs to.
    /// </summary>
    public enum AnimationPartEnum
    {
        Apperance,
        Action,
        Disapperance,
    }

    /// <summary>
    /// Every name in the three part enums also appears here, but in a different order, so numeric
    /// casts do not map by name. For example, AnimationApperance.Window is 8, and 8 here is Drop.
    /// RotateIn occurs in both the appearance and action enums, so this value alone does not tell
    /// the part.
    /// </summary>
    public enum AnimationTypes
    {
        None,
        FadeIn,
        CeaseIn,
        MoveIn,
        FloatIn,
        ZoomIn,
        LineIn,
        DisolveIn,
        Drop,
        Window,
        Swirl,
        PointIn,
        JumpIn,
        Fly,
        FloatOut,
        ZoomOut,
        HelexIn,
        Curve,
        Line,
        Blip,
        Shake,
        HeartBeat,
        Bounce,
        Wave,
        RotateIn,
        Scale,
        Flip,
        Opacity,
        FadeOut,
        DisolveOut,
        CeaseOut,
        MoveOut,
        WaveOut,
        FlyOut,
        JumpOut,
        HelexOut,
        LineOut,
    }
}
