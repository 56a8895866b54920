/*
 * Central names and paths: the root namespace, the blackboard executable name, and per-user
 * folders under the roaming application data directory. Each path is built once, when its static
 * class is first used.
 */
using System;
using System.IO;
using Microsoft.Win32;
using System.Security.Principal;

namespace Ralnebex.GroupDiscussion
{
    public static class RalnebexGroupDiscussionConsts
    {
        public const string RootNamespace = "Ralnebex.GroupDiscussion";

        public const string BlackboardExeName = "Blackboard.exe";

        public static class ApplicationData
        {
            /// <summary>
            /// SpecialFolderOption.Create makes the roaming folder exist if it is missing; the
            /// Ralnebex\GroupDiscussion subfolder is only combined into the path, not created here.
            /// </summary>
            private static readonly string RootPath = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create),
                @"Ralnebex\GroupDiscussion");

            public static readonly string ConfigurationsPath = $@"{RootPath}\Configurations";

            public static readonly string LogPath = $@"{RootPath}\Logs";

            public static readonly string UpdateDir = $@"{RootPath}\Update";

            public static class Dependencies
            {
                public static readonly string FFmpegPath = $@"{ApplicationData.RootPath}\Dependencies\FFmpeg";


                #region 屏幕共享可执行程序路径
                /// <summary>
                /// Screen share files are taken from the application's base directory, not from
                /// application data.
                /// </summary>
                private static string _screenSharePath = AppDomain.CurrentDomain.BaseDirectory;
                public static string ScreenSharePath { get { return _screenSharePath; } }

                #endregion
            }
        }
    }

}
