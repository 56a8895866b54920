using System;

namespace Ralnebex.GroupDiscussion.Blackboard
{
    /// <summary>
    /// 消息类型
    /// </summary>
    [Flags]
    public enum MemoryShareMessageTypes
    {
        /// <summary>
        /// Flags enum: bit values 1,2,4,8,16 combine, for example ShowBlackboard = 2|4 = 6 and
        /// HideAnnotation = 1|8 = 9.
        /// </summary>
        None = 0,
        /// <summary>
        /// 批注
        /// </summary>
        Annotation = 1,
        /// <summary>
        /// 黑板
        /// </summary>
        Blackboard = 2,
        /// <summary>
        /// 显示
        /// </summary>
        Show = 4,
        /// <summary>
        /// 隐藏
        /// </summary>
        Hide = 8,
        /// <summary>
        /// 退出
        /// </summary>
        Exit = 16,
        /// <summary>
        /// 显示批注
        /// </summary>
        ShowAnnotation = Annotation | Show,
        /// <summary>
        /// 隐藏批注
        /// </summary>
        HideAnnotation = Annotation | Hide,
        /// <summary>
        /// 显示黑板
        /// </summary>
        ShowBlackboard = Blackboard | Show,
        /// <summary>
        /// 隐藏黑板
        /// </summary>
        HideBlackboard = Blackboard | Hide
    }
}
