/*
 * Keeps Windows shortcut (.lnk) files in step with a program's wanted auto-start state, using the
 * Windows Script Host COM library to create shortcuts and read their targets. The public entry
 * points first list the .lnk files in a folder whose target path equals a given program path. They
 * then delete extra matches or create one, so that exactly one matching shortcut remains, or they
 * delete every match to turn auto-start off. Paths come from the current user's Startup and
 * Desktop folders and from the running process's main module. Failures while creating a shortcut
 * are swallowed and reported only through a bool, which the callers here ignore.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Diagnostics;
using System.Windows;

//添加引用“COM”标签下的引用“Windows Script Host Object Model”
//添加引用“COM”标签下的引用“Windows Script Host Object Model”
//添加引用“COM”标签下的引用“Windows Script Host Object Model”
using IWshRuntimeLibrary;
using System.Security.Principal;

namespace Ralnebex.GroupDiscussion.Common
{
    public class AutoStartHelper
    {    /// <summary>
         /// 桌面路径
         /// </summary>
        private static string desktopPath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
            }
        }

        /// <summary>
        /// 系统启动路径
        /// </summary>
        private static string systemStartPath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.Startup);
            }
        }

        /// <summary>
        /// 当前应用程序路径
        /// </summary>
        private static string appAllPath
        {
            get
            {
                // Full path of the running executable. This is the string that shortcuts are
                // compared against, so a shortcut's TargetPath must match it exactly.
                return Process.GetCurrentProcess().MainModule.FileName;
            }
        }

        /// <summary>
        /// 当前应用程序快捷方式名称
        /// </summary>
        private static  string QuickName = System.Reflection.Assembly.GetCallingAssembly().GetName().Name;

        /// <summary>
        /// 设置此应用程序开机自动启动
        /// </summary>
        /// <param name="onOff">true为自动启动，false为不启动</param>
        public static void SetMeAutoStart(bool onOff = true,string description= "小组讨论教师端")
        {
            // With onOff true, the result is exactly one startup shortcut to this executable. With
            // three matches, indexes 1 and 2 are deleted and the first file returned by
            // Directory.GetFiles is kept; with one match nothing changes; with none, a new one is
            // created.
            if (onOff)
            {
                List<string> startFiles = GetQuickFromFolder(systemStartPath, appAllPath);
                if (startFiles.Count >= 2)//如果启动有两个及以上，则去掉其他，只写一个
                {
                    for (int i = 1; i < startFiles.Count; i++)
                    {
                        DeleteFile(startFiles[i]);
                    }
                }
                else if (startFiles.Count < 1)
                {
                    // GetCallingAssembly here gives the assembly of the method that called
                    // SetMeAutoStart, so the new shortcut file is named after that assembly.
                    QuickName = System.Reflection.Assembly.GetCallingAssembly().GetName().Name;
                    CreateShortcut(systemStartPath, QuickName, appAllPath, description);
                }
            }
            else//如果要取消开机启动，则将所有指向本应用程序的快捷方式去掉
            {
                // Turning auto-start off deletes every matching shortcut, whatever its file name,
                // and leaves shortcuts to other programs alone.
                List<string> startFiles = GetQuickFromFolder(systemStartPath, appAllPath);
                if (startFiles.Count > 0)
                {
                    for (int i = 0; i < startFiles.Count; i++)
                    {
                        DeleteFile(startFiles[i]);
                    }
                }
            }

        }
        /// <summary>
        /// Same keep-one-or-create logic as the true branch above, but for a program path and
        /// shortcut name supplied by the caller; this overload never removes auto-start.
        /// </summary>
        public static void SetMeAutoStart(string _appAllPath, string _quickName, string description = "小组讨论教师端")
        {
            List<string> startFiles = GetQuickFromFolder(systemStartPath, _appAllPath);
            if (startFiles.Count >= 2)//如果启动有两个及以上，则去掉其他，只写一个
            {
                for (int i = 1; i < startFiles.Count; i++)
                {
                    DeleteFile(startFiles[i]);
                }
            }
            else if (startFiles.Count < 1)
            {
                CreateShortcut(systemStartPath, _quickName, _appAllPath, description);
            }
        }

        /// <summary>
        /// 创建快捷方式(.lnk文件)
        /// </summary>
        /// <param name="directory">目录路径</param>
        /// <param name="shortcutName">快捷方式名称</param>
        /// <param name="targetPath">目标路径</param>
        /// <param name="description">描述</param>
        /// <param name="iconLocation">图标路径，格式为"可执行文件或DLL路径, 图标编号"，
        /// 若为null，则使用指向的目标程序的图标。如果找不到图标，则显示一个空白块</param>
        /// <returns></returns>
        private static bool CreateShortcut(string directory, string shortcutName, string targetPath,
                  string description = null, string iconLocation = null)
        {
            try
            {
                //如果目录不存在，则创建目录
                if (!Directory.Exists(directory))
                {
                    Directory.CreateDirectory(directory);
                }
                // 添加引用 IWshRuntimeLibrary
                string shortcutPath = Path.Combine(directory, string.Format("{0}.lnk", shortcutName));
                WshShell shell = new WshShell();

                IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(shortcutPath);

                shortcut.TargetPath = targetPath;//目标文件
                shortcut.WorkingDirectory = System.IO.Path.GetDirectoryName(targetPath);//工作目录
                // WindowStyle 1 asks for a normal window, as opposed to the Windows Script Host
                // values 3 (maximized) and 7 (minimized).
                shortcut.WindowStyle = 1;
                shortcut.Description = description;//描述
                // An empty or whitespace icon location falls back to the target itself, so the
                // shortcut shows the program's own icon.
                shortcut.IconLocation = string.IsNullOrWhiteSpace(iconLocation) ? targetPath : iconLocation;//图标路径
                shortcut.Save();//保存快捷方式
                return true;
            }
            catch (Exception ex)
            {
                string str = ex.Message;
            }
            return false;
        }

        /// <summary>
        /// 获取指定目录下的所有 指向指定目录的 快捷方式
        /// </summary>
        /// <param name="directory">指定目录</param>
        /// <param name="targetPath">指定目录</param>
        /// <returns></returns>
        private static List<string> GetQuickFromFolder(string directory, string targetPath)
        {
            List<string> quickNameList = new List<string>();
            quickNameList.Clear();

            // Only the top level of the folder is searched, and the folder must exist, because
            // Directory.GetFiles throws for a missing directory.
            string[] files = Directory.GetFiles(directory, "*.lnk");
            if (files == null || files.Length < 1)
            {
                return quickNameList;
            }
            for (int i = 0; i < files.Length; i++)
            {
                // Matching is an ordinal, case-sensitive string comparison, so the same file
                // written with different casing is not counted.
                if (GetAppPathFromQuick(files[i]) == targetPath)
                {
                    quickNameList.Add(files[i]);
                }
            }
            return quickNameList;
        }

        /// <summary>
        /// 获取快捷方式指向的应用程序路径
        /// </summary>
        /// <param name="shortcutPath">快捷方式路径</param>
        /// <returns></returns>
        private static string GetAppPathFromQuick(string shortcutPath)
        {
            // A shortcut that vanished between listing and reading yields an empty string, which
            // matches no non-empty target path.
            if (System.IO.File.Exists(shortcutPath))
            {
                WshShell shell = new WshShell();

                IWshShortcut shortcut = (IWshShortcut)shell.CreateShortcut(shortcutPath);

                return shortcut.TargetPath;
            }
            return "";
        }

        /// <summary>
        /// 删除文件或目录（包括子目录）
        /// </summary>
        /// <param name="path">文件或目录路径</param>
        private static void DeleteFile(string path)
        {
            // Callers here pass only .lnk file paths, so the file branch is the one normally
            // taken; a path whose attributes are exactly Directory is removed with all its
            // contents.
            if (File.GetAttributes(path) == FileAttributes.Directory)//如果是目录，则递归删除
            {
                Directory.Delete(path, true);
            }
            else
            {
                File.Delete(path);
            }
        }

        /// <summary>
        /// 创建当前应用程序的桌面快捷方式
        /// </summary>
        public static void CreateDesktopQuick(string desktopPath = "", string quickName = "", string appPath = "")
        {
            // The desktopPath parameter hides the static property of the same name, so the folder
            // searched is always the argument. Like quickName and appPath, it must be filled in by
            // the caller, and a shortcut is created only when no shortcut in that folder already
            // targets appPath.
            List<string> desktopFiles = GetQuickFromFolder(desktopPath, appPath);
            if (desktopFiles.Count < 1)
            {
                CreateShortcut(desktopPath, quickName, appPath, "软件描述");
            }
        }
    }
}
