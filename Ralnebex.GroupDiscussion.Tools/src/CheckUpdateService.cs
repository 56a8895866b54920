using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using Ralnebex.GroupDiscussion.Views;

namespace Ralnebex.GroupDiscussion
{
    /// <summary>
    /// Update checks go through the updater program, Update.exe, one folder above the program.
    /// </summary>
    public static class CheckUpdateService
    {
        /// <summary>
        /// Starts the updater for this program; when it is missing, isShowTip says so to the user.
        /// </summary>
        public static void CheckUpdate(bool isShowTip, Window owner)
        {
            try
            {
                var updatePath = Path.Combine(Directory.GetParent(AppDomain.CurrentDomain.BaseDirectory).Parent.FullName, "Update.exe");
                if (File.Exists(updatePath))
                {
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = updatePath,
                        WorkingDirectory = Path.GetDirectoryName(updatePath),
                        Arguments = Process.GetCurrentProcess().ProcessName,
                        UseShellExecute = true,
                        Verb = "runas"
                    });
                }
                else if (isShowTip)
                {
                    new MessageBoxWarn("未找到更新程序", owner).ShowDialog();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
