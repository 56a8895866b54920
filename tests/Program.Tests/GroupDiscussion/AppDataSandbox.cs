using System;
using System.IO;
using System.Runtime.CompilerServices;
using Ralnebex.GroupDiscussion;
using Ralnebex.GroupDiscussion.Common.Mqtt;

namespace Program.Tests.GroupDiscussion
{
    /// <summary>
    /// The libraries keep their paths under %AppData% (XDG_CONFIG_HOME on Linux) in static fields.
    /// They are fixed here while XDG_CONFIG_HOME points at a temp folder, so the tests leave the
    /// user's real MqttConfigs.ini and logs alone.
    /// </summary>
    internal static class AppDataSandbox
    {
        private static readonly object Swap = new object();

        public static readonly string MqttConfigPath = Path.Combine(
            Fix("gd-appdata", typeof(MqttConfiguration), typeof(RalnebexGroupDiscussionConsts.ApplicationData)),
            @"Ralnebex\GroupDiscussion\Data\Cache\MqttConfigs.ini");

        /// <summary>
        /// Runs the types' static constructors while XDG_CONFIG_HOME points at a new temp folder, one
        /// swap at a time, and puts the variable back; returns the folder.
        /// </summary>
        public static string Fix(string name, params Type[] types)
        {
            string root = Path.Combine(Path.GetTempPath(), name + "-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            lock (Swap)
            {
                string old = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", root);
                try
                {
                    foreach (Type type in types)
                        RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                }
                finally
                {
                    Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", old);
                }
            }
            return root;
        }
    }
}
