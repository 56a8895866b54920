/*
 * Names the extra refresh a recorded property change may request; None is the default.
 */
namespace Cynebex.Whiteboard.RedoUndo
{
    public enum RedoUndoRefreshItem
    {
        None,
        AnimationStage,
        PageBackground,
    }
}
