/*
 * File-system helpers: unique folder creation, create and delete calls that report failure as
 * false, mapping an extension to a ToolType through Config's extension lists, and opening a copy
 * of a file. OpenCopy copies the file into a fresh GUID-named folder under Config.TempDir and
 * hands that copy to explorer.exe, so the shell opens the copy rather than the original.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using NLog;

namespace Cynebex.Data
{
    public class FileHelper
    {
        /// <summary>
        /// Tries "name", then "name (2)", "name (3)" and so on, creating the first free one; e.g.
        /// if "X" and "X (2)" exist, "X (3)" is created and its full path returned. Throws
        /// DirectoryNotFoundException if the parent is missing.
        /// </summary>
        public static string CreateNewFolder(string directory, string name = "新建文件夹")
        {
            if (!Directory.Exists(directory))
            {
                throw new DirectoryNotFoundException();
            }
            string newDirName = Path.Combine(directory, name);
            if (Directory.Exists(newDirName))
            {
                int index = 2;
                do
                {
                    newDirName = Path.Combine(directory, string.Format("{0} ({1})", name, index++));
                } while (Directory.Exists(newDirName));
            }
            Directory.CreateDirectory(newDirName);
            return newDirName;
        }

        public static bool CreateDirectoryIfNotExists(string dir)
        {
            // Any exception, such as an invalid path or denied access, yields false instead of
            // propagating.
            try
            {
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return true;
            }
            catch (Exception)
            {
                //ignore
            }
            return false;
        }

        public static bool DeleteDirectoryIfExists(string dir)
		{
		    try
		    {
		        // Recursive delete; a directory that does not exist counts as success.
		        if (Directory.Exists(dir))
		        {
		            Directory.Delete(dir, true);
		        }
		        return true;
		    }
		    catch (Exception)
		    {
		        return false;
		    }
		}

        public static ToolType GetMultiMediaToolType(string extension)
        {
            // Checks run in the order video, image, audio, so an extension listed twice takes the
            // first match; anything unlisted falls back to ToolOffice.
            if (Config.VideoExtensions.Contains(extension))
            {
                return ToolType.ToolVideo;
            }
            else if (Config.ImageExtensions.Contains(extension))
            {
                return ToolType.ToolImage;
            }
            else if (Config.AudioExtensions.Contains(extension))
            {
                return ToolType.ToolAudio;
            }
            return ToolType.ToolOffice;
        }

        private static readonly Logger _logger = LogManager.GetLogger("FileHelper");
        /// <summary>
        /// 拷贝副本之后打开
        /// </summary>
        /// <param name="file"></param>
        /// <param name="newFileName"></param>
        /// <returns></returns>
        public static bool OpenCopy(FileInfo file, string newFileName = null)
        {
            try
            {
                string fileName = file.Name;
                if (!string.IsNullOrEmpty(newFileName))
                {
                    fileName = newFileName;
                }
                // A new GUID folder per call keeps copies from colliding, even when newFileName
                // repeats a name.
                var dir = Path.Combine(Config.TempDir, Guid.NewGuid().ToString());
                var path = Path.Combine(dir, fileName);
                _logger.Debug("打开文件：" + path);
                // A failed copy is only logged; the existence check below then returns false
                // because nothing is at path.
                try
                {
                    Directory.CreateDirectory(dir);
                    File.Copy(file.FullName, path, true);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "拷贝文件副本出错");
                }
                if (File.Exists(path))
                {
                    // Quoting keeps a path with spaces as one explorer argument.
                    Process.Start(new ProcessStartInfo()
                    {
                        FileName = "explorer.exe",
                        Arguments = "\"" + path + "\""
                    });
                    return true;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "打开文件出错");
            }
            return false;
        }
    }
}
