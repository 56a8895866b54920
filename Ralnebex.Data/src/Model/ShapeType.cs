namespace Ralnebex.Data.Model
{
    /// <summary>
    /// 形状类型
    /// </summary>
    public enum ShapeType
    {
        /// <summary>
        /// 圆
        /// </summary>
        Circle = 8,
        /// <summary>
        /// 带背景的圆
        /// </summary>
        FilledCircle = 9,
        /// <summary>
        /// 三角形
        /// </summary>
        Triangle = 10,
        /// <summary>
        /// 带背景的三角形
        /// </summary>
        FilledTriangle = 11,
        /// <summary>
        /// 三角形2
        /// </summary>
        Triangle2 = 12,
        /// <summary>
        /// 带背景的三角形2
        /// </summary>
        FilledTriangle2 = 13,
        /// <summary>
        /// 方块1
        /// </summary>
        Cube = 14,
        /// <summary>
        /// 带背景的方块1
        /// </summary>
        FilledCube = 15,
        /// <summary>
        /// 方块2
        /// </summary>
        Cube2 = 16,
        /// <summary>
        /// 带背景的方块2
        /// </summary>
        FilledCube2 = 17,
        /// <summary>
        /// 梯形
        /// </summary>
        Trapezoid = 18,
        /// <summary>
        /// 带背景的梯形
        /// </summary>
        FilledTrapezoid = 19,
        /// <summary>
        /// 梯形2
        /// </summary>
        Trapezoid2 = 20,
        /// <summary>
        /// 带背景的梯形2
        /// </summary>
        FilledTrapezoid2 = 21,
        /// <summary>
        /// 平行四边形
        /// </summary>
        Parallelogram = 22,
        /// <summary>
        /// 带背景的平行四边形
        /// </summary>
        FilledParallelogram = 23,
        /// <summary>
        /// 星星
        /// </summary>
        Star = 24,
        /// <summary>
        /// 带背景的星星
        /// </summary>
        FilledStar = 25,
        /// <summary>
        /// 方块3
        /// </summary>
        Cube3 = 26,
        /// <summary>
        /// 带背景的方块3
        /// </summary>
        FilledCube3 = 27,
        /// <summary>
        /// 五边形
        /// </summary>
        Pentagon = 28,
        /// <summary>
        /// 带背景的五边形
        /// </summary>
        FilledPentagon = 29,
        /// <summary>
        /// 六边形
        /// </summary>
        Hexagon = 30,
        /// <summary>
        /// 带背景的六边形
        /// </summary>
        FilledHexagon = 31
    }
}
