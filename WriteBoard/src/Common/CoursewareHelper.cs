/*
 * Turns a courseware file name into a full path; any path that already contains a backslash is
 * returned unchanged.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WriteBoard.Common.Utility;

namespace WriteBoard.Common
{
    /// <summary>
    /// 课件操作帮助类
    /// </summary>
    public class CoursewareHelper
    {
        /// <summary>
        /// 获取的操作路径
        /// </summary>
        /// <param name="path">文件名或全路径</param>
        /// <param name="docpath">文档路径</param>
        /// <returns></returns>
        public static string GetFilePath(string path, string docpath)
        {
            //如果本身已经包含全路径的则直接返回
            if (path.Contains("\\"))
                return path;
            else
            {
                // An empty docpath falls back to the cache's Document folder. Otherwise docpath is
                // prepended unchanged, so it needs a trailing backslash, e.g. "x\" + "a.ppt" gives
                // "x\a.ppt".
                return (docpath == "" ? WinBoardPara.myCoursewareCache + "\\Document\\" : docpath) + path;
            }
        }
    }
}
