/*
 * Extracts an archive by running the 7z.exe in the Tools folder under the application's base
 * directory. UnRarFile creates the target folder if it is absent, builds an extract command with
 * overwrite-all (-aoa) and the output folder, and returns the result of
 * ProcessHelper.Start7zProcess.
 */
using System;
using System.IO;

namespace Cynebex.Data.Model
{
    public static class UnRarService
    {
        private static string pathExe = AppDomain.CurrentDomain.BaseDirectory + "Tools\\7z.exe";

        /// <summary>
        /// 7z解压
        /// </summary>
        /// <param name="zipfilename">解压文件名,eg：/pic/123.rar</param>
        /// <param name="unzipfilePath">解压到的文件路径eg：/pic/new</param>
        public static bool UnRarFile(string zipfilename, string unzipfilePath)
        {
            bool flag = false;
            if (!Directory.Exists(unzipfilePath))
            {
                Directory.CreateDirectory(unzipfilePath);
            }
            // Trailing backslashes are trimmed because a backslash right before the closing quote
            // would escape it on the command line; e.g. "C:\pic\new\" becomes -o"C:\pic\new".
            var argument = string.Format(" x \"{0}\" -o\"{1}\" -aoa", zipfilename, unzipfilePath.TrimEnd('\\'));
            flag = ProcessHelper.Start7zProcess(pathExe, argument);
            return flag;
        }

    }
}
