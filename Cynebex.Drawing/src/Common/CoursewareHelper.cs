/*
 * Returns path unchanged if it contains a backslash; otherwise it prefixes docpath, or the cache's
 * Document folder when docpath is empty, so "a.png" becomes cache\Document\a.png.
 */
using System;
using System.Linq;
using Cynebex.Data;
using System.Runtime.Serialization.Formatters.Binary;
using Cynebex.Drawing.Common.Utility;

namespace Cynebex.Drawing.Common
{
    public class CoursewareHelper
    {
        public static string GetFilePath(string path,string docpath)
        {
            if (path.Contains('\\'))
            {
                return path;
            }
            else
            {
                return (docpath==""?WinBoardPara.myCoursewareCache + "\\Document\\":docpath) + path;
            }
        }
    }
}
