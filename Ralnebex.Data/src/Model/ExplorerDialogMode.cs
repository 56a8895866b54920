namespace Ralnebex.Data.Model
{
    /// <summary>
    /// Selects what the file explorer dialog is opened for.
    /// </summary>
    public enum ExplorerDialogMode
    {
        None,
        /// <summary>
        /// //课件打开
        /// </summary>
        CoursewareOpen,
        /// <summary>
        /// 课件另存为
        /// </summary>
        CoursewareSave,
        /// <summary>
        /// 多媒体打开
        /// </summary>
        Multimedia
    }
}
