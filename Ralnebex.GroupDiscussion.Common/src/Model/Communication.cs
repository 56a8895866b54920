namespace Ralnebex.GroupDiscussion.Model
{
    /// <summary>
    /// 通讯类型
    /// </summary>
    internal enum ClientTypeEnum
    {
        /// <summary>
        /// 教师端
        /// </summary>
        RALNEBEX_TEACHER = 0x0,

        /// <summary>
        /// 学生端
        /// </summary>
        RALNEBEX_GROUP = 0x1
    }

    /// <summary>
    /// 操作类型
    /// </summary>
    internal enum OperateEnum
    {
        /// <summary>
        /// 初始化
        /// </summary>
        TOUPING = 0x0,

        /// <summary>
        /// 同屏处理
        /// </summary>
        TONGPING = 0x1,

        /// <summary>
        /// 组绑定
        /// </summary>
        GROUPBIND = 0x2,

        /// <summary>
        /// 组同步
        /// </summary>
        SYNCGROUP = 0x3,

        /// <summary>
        /// 专注开始
        /// </summary>
        STARTTIME = 0x4,

        /// <summary>
        /// 专注同步
        /// </summary>
        SYNCTIME = 0x5,

        /// <summary>
        /// 专注暂停
        /// </summary>
        PAUSETIME = 0x6,

        /// <summary>
        /// 专注结束
        /// </summary>
        ENDTIME = 0x7,

        /// <summary>
        /// 离线通知（接收方为被通知的学生端）
        /// </summary>
        OFFLINE = 0x8,

        /// <summary>
        /// 鼠标控制
        /// </summary>
        MOUSE = 0x9,

        /// <summary>
        /// 键盘控制
        /// </summary>
        KEY = 0xa //10
    }
}
