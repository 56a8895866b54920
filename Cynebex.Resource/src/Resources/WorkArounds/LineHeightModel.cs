/*
 * Wraps a single line-height value in a settable property for data binding.
 */
namespace Cynebex.Resource.Resources.WorkArounds
{
    //为了解决 “集合已修改；可能无法执行枚举操作”问题
    //https://stackoverflow.com/questions/7016965/how-to-work-around-there-is-no-fontsoruce-property-in-wpf
    public class LineHeightModel
    {
        public double LineHeight { get; set; }
    }
}
