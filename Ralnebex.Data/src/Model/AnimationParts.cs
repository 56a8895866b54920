namespace Ralnebex.Data.Model
{
    /// <summary>
    /// In-place emphasis effects applied while an element is shown.
    /// </summary>
    public enum AnimationAction
    {
        None = 0,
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
        Opacity
    }

    /// <summary>
    /// Entrance effects. Order defines the stored numeric values, so append only.
    /// </summary>
    public enum AnimationApperance
    {
        None, FadeIn, CeaseIn, MoveIn, FloatIn, ZoomIn, LineIn, DisolveIn,
        Window, Swirl, RotateIn, Drop, PointIn, JumpIn, Fly, HelexIn
    }

    /// <summary>
    /// Exit effects. Order defines the stored numeric values, so append only.
    /// </summary>
    public enum AnimationDisapperance
    {
        None, FadeOut, CeaseOut, MoveOut, FloatOut, ZoomOut, LineOut
        , DisolveOut, WaveOut, JumpOut, FlyOut, HelexOut
    }

    /// <summary>
    /// Which of the three animation groups an effect belongs to.
    /// </summary>
    public enum AnimationPartEnum
    {
        Apperance, Action, Disapperance
    }

    /// <summary>
    /// 动画类型集合
    /// </summary>
    public enum AnimationTypes
    {
        #region Apperance
        /// <summary>
        /// 无入场动画
        /// </summary>
        None = 0,

        /// <summary>
        /// 淡入
        /// </summary>
        FadeIn,

        /// <summary>
        /// 闪入
        /// </summary>
        CeaseIn,

        /// <summary>
        /// 移入
        /// </summary>
        MoveIn,

        /// <summary>
        /// 放大
        /// </summary>
        FloatIn,

        /// <summary>
        /// 缩小
        /// </summary>
        ZoomIn,

        /// <summary>
        /// 直线入
        /// </summary>
        LineIn,

        /// <summary>
        /// 溶解
        /// </summary>
        DisolveIn,

        /// <summary>
        /// 翻转
        /// </summary>
        Drop,

        /// <summary>
        /// 展开
        /// </summary>
        Window,

        /// <summary>
        /// 回旋
        /// </summary>
        Swirl,

        /// <summary>
        /// 扩散
        /// </summary>
        PointIn,

        /// <summary>
        /// 跳跃入
        /// </summary>
        JumpIn,

        /// <summary>
        /// 飞入
        /// </summary>
        Fly,

        /// <summary>
        /// 飘出
        /// </summary>
        FloatOut,

        /// <summary>
        /// 缩小
        /// </summary>
        ZoomOut,

        /// <summary>
        /// 螺旋
        /// </summary>
        HelexIn,
        #endregion

        #region Action

        Curve,

        Line,

        /// <summary>
        /// 闪烁
        /// </summary>
        Blip,

        /// <summary>
        /// 游动
        /// </summary>
        Shake,

        HeartBeat,

        /// <summary>
        /// 弹跳
        /// </summary>
        Bounce,

        /// <summary>
        /// 波动
        /// </summary>
        Wave,

        /// <summary>
        /// 翻入
        /// </summary>
        RotateIn,

        /// <summary>
        /// 缩放
        /// </summary>
        Scale,

        /// <summary>
        /// 翻转
        /// </summary>
        Flip,

        /// <summary>
        /// 不透明度
        /// </summary>
        Opacity,

        #endregion

        #region Disappearance

        /// <summary>
        /// 淡出
        /// </summary>
        FadeOut,

        /// <summary>
        /// 溶解
        /// </summary>
        DisolveOut,

        /// <summary>
        /// 闪出
        /// </summary>
        CeaseOut,

        /// <summary>
        /// 移出
        /// </summary>
        MoveOut,

        /// <summary>
        /// 波出
        /// </summary>
        WaveOut,

        /// <summary>
        /// 飞出
        /// </summary>
        FlyOut,

        /// <summary>
        /// 跳出
        /// </summary>
        JumpOut,

        /// <summary>
        /// 螺出
        /// </summary>
        HelexOut,

        /// <summary>
        /// 直线退出
        /// </summary>
        LineOut

        #endregion
    }
}
