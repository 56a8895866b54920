namespace Ralnebex.Data.Model
{
    /// <summary>
    /// 3D形状类型
    /// </summary>
    public enum ShapeType3D
    {
        /// <summary>
        /// 球
        /// </summary>
        Ball = 0,
        /// <summary>
        /// 半球
        /// </summary>
        HaflBall,
        /// <summary>
        /// 圆柱
        /// </summary>
        Cylinder,
        /// <summary>
        /// 圆桌
        /// </summary>
        RoundTable,
        /// <summary>
        /// 圆锥
        /// </summary>
        Cone,
        /// <summary>
        /// 正方体
        /// </summary>
        Cubic,
        /// <summary>
        /// 三棱锥
        /// </summary>
        TriangularPyramid,
        /// <summary>
        /// 四棱锥
        /// </summary>
        RectangularPyramid,
        /// <summary>
        /// 双面体
        /// </summary>
        Twosides,
    }
}
