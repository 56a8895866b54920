namespace Ralnebex.GroupDiscussion.Contracts.ScreenShare
{
    /// <summary>
    /// 鼠标在黑板界面和在黑板窗口外面的按钮情况
    /// </summary>
    public class MouseEto : EventData
    {
        /// <summary>
        /// 按键
        /// </summary>
        public string Key { get; set; }

        /// <summary>
        /// X轴
        /// </summary>
        public int X { get; set; }

        /// <summary>
        /// Y轴
        /// </summary>
        public int Y { get; set; }

        /// <summary>
        /// 按键状态
        /// 0点击 1按下 2 放开 3 移动
        /// </summary>
        public string State { get; set; }
    }
}
