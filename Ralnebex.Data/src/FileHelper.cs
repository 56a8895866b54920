/*
 * Static file-system helpers: creating uniquely named or missing folders, recursive deletion,
 * mapping extensions to a ToolType through the Config extension lists, and opening a throwaway
 * copy of a file with its default program. The directory helpers turn any exception into a false
 * return, while OpenCopy logs its failures through the class logger.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NLog;

namespace Ralnebex.Data
{
    public class FileHelper
    {
        /// <summary>
        /// 在指定目录下新建文件夹
        /// </summary>
        /// <param name="directory">目录</param>
        /// <param name="name">名称</param>
        /// <returns></returns>
        public static string CreateNewFolder(string directory, string name = "新建文件夹")
        {
            // The parent must already exist; only the new leaf folder is created.
            if (!Directory.Exists(directory)) throw new DirectoryNotFoundException();
            var full = Path.Combine(directory, name);
            // On a name clash, suffixes count up from 2: with "name" and "name (2)" both taken,
            // the loop settles on "name (3)".
            if (Directory.Exists(full))
            {
                int index = 2;
                while (true)
                {
                    full = Path.Combine(directory, $"{name} ({index++})");
                    if (!Directory.Exists(full))
                    {
                        break;
                    }
                }
            }
            Directory.CreateDirectory(full);
            return full;
        }

        public static bool CreateDirectoryIfNotExists(string dir)
        {
            try
            {
                // Returns true when the folder already exists or was created; any exception, such
                // as an invalid path or denied access, yields false.
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        public static bool DeleteDirectoryIfExists(string dir)
        {
            try
            {
                if (Directory.Exists(dir))
                {
                    // Deletes recursively; true is also returned when the folder was already
                    // absent.
                    Directory.Delete(dir, true);
                }
                return true;
            }
            catch (Exception)
            {
            }
            return false;
        }

        /// <summary>
        /// 获取指定扩展名的多媒体类型
        /// </summary>
        /// <param name="extension"></param>
        /// <returns></returns>
        public static ToolType GetMultiMediaToolType(string extension)
        {
            // Checked in this order, so an extension listed in several Config lists takes the
            // first match; anything unlisted falls back to PhText.
            if (Config.VideoExtensions.Contains(extension))
                return ToolType.PhVideo;
            if (Config.ImageExtensions.Contains(extension))
                return ToolType.PhImage;
            if (Config.AudioExtensions.Contains(extension))
                return ToolType.Audio;
            return ToolType.PhText;
        }

        /// <summary>
        /// 通过系统默认程序打开指定文件的副本
        /// </summary>
        /// <param name="file"></param>
        /// <param name="newFileName">新文件名称</param>
        public static bool OpenCopy(FileInfo file, string newFileName = null)
        {
            try
            {
                string name = file.Name;
                if (!string.IsNullOrEmpty(newFileName))
                {
                    name = newFileName;
                }
                // A fresh GUID subfolder keeps each copy's name free of clashes and leaves the
                // original file untouched.
                var folder = Path.Combine(Config.TempDir, System.Guid.NewGuid().ToString());
                var copyPath = Path.Combine(folder, name);
                _logger.Debug("打开文件：" + copyPath);
                try
                {
                    Directory.CreateDirectory(folder);
                    File.Copy(file.FullName, copyPath, true);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "拷贝文件副本出错");
                }

                // A failed copy is only logged; this existence check is what decides whether
                // anything is opened.
                if (File.Exists(copyPath))
                {
                    // Passing the quoted path to explorer.exe opens it with its associated
                    // program; the quotes keep a path with spaces as one argument.
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = "explorer.exe",
                        Arguments = "\"" + copyPath + "\""
                    });
                    return true;
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "打开文件出错");
            }
            return false;
        }

        private static readonly Logger _logger = LogManager.GetLogger(nameof(FileHelper));
    }
}
