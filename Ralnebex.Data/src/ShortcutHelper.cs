/*
 * Creates a Windows shortcut through the Windows Script Host COM object. The shortcut goes in the
 * target file's own folder, and shortcutName is joined to that folder unchanged, so any extension
 * has to be part of it.
 */
using System.IO;


namespace Cynebex.Data
{
    /// <summary>
    /// 桌面快捷方式辅助类
    /// </summary>
    public static class ShortcutHelper
    {
        /// <summary>
        /// 创建桌面快捷方式(已经存在时不会重新创建且会保留原有的参数不会更新)
        /// </summary>
        /// <param name="file">程序文件路径</param>
        /// <param name="arguments">启动参数</param>
        /// <param name="shortcutName">桌面标题，非真实名称</param>
        public static string CreateShortcutIfNotExists(FileInfo file,  string arguments, string shortcutName)
        {
            var shortcutPath = Path.Combine(file.DirectoryName, shortcutName);
            // An existing file at that path is returned untouched, and its target is never
            // refreshed.
            if (File.Exists(shortcutPath))
            {
                return shortcutPath;
            }

            IWshRuntimeLibrary.WshShell shell = new IWshRuntimeLibrary.WshShellClass();
            var shortcut = (IWshRuntimeLibrary.IWshShortcut)shell.CreateShortcut(shortcutPath);
            shortcut.TargetPath = file.FullName;
            shortcut.Arguments = arguments;
            shortcut.WorkingDirectory = file.DirectoryName;
            // Window style 1 is the normal window.
            shortcut.WindowStyle = 1;
            shortcut.Save();

            return shortcutPath;
        }
    }
}
