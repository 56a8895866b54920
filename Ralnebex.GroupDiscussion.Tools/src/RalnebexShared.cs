/*
 * Holds shared recording settings: timestamped file names for videos and snapshots, and a save
 * folder taken from configuration or derived from the fixed drives. It also passes load and unload
 * calls through to RalnebexRecord's DXGI support.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ralnebex.GroupDiscussion.Utils;

namespace Ralnebex.GroupDiscussion
{
    public class RalnebexShared
    {
        /// <summary>
        /// A new name is built on every read from the current time as yyyyMMdd_HHmmss, so two reads
        /// within the same second give the same name.
        /// </summary>
        public static string RecordName => DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".mp4";
        public static string SnipName => DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".jpg";

        public static void LoadDXGI()
        {
            RalnebexRecord.LoadDXGI();
        }

        public static void UnLoadDXGI()
        {
            RalnebexRecord.UnLoadDXGI();
        }
        /// <summary>
        /// This field must stay above RecordPath, because static initializers run in textual order
        /// and RecordPath's initializer reads it.
        /// </summary>
        static readonly List<DriveInfo> DirverList = DriveInfo.GetDrives().Where(r => r.DriveType == DriveType.Fixed).ToList();
        /// <summary>
        /// When the SavePath setting is empty, the second fixed drive is used if there is more than
        /// one, otherwise the first. For example, with fixed drives C: and D:, this gives
        /// D:\Users\OdingroupDownloads.
        /// </summary>
        public static string RecordPath { get; set; } = string.IsNullOrEmpty(RegisterHelper.GetConfig("SavePath")) ? Path.Combine(DirverList.Count > 1 ? Path.Combine(DirverList[1].Name, "Users") : Path.Combine(DirverList[0].Name, "Users"), "OdingroupDownloads") : RegisterHelper.GetConfig("SavePath");
    }
}
