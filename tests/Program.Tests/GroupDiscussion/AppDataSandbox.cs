using System;
using System.IO;
using System.Runtime.CompilerServices;
using Ralnebex.GroupDiscussion;
using Ralnebex.GroupDiscussion.Common.Mqtt;

namespace Program.Tests.GroupDiscussion
{
    /// <summary>
    /// The library keeps its paths under %AppData% (XDG_CONFIG_HOME on Linux) in static fields.
    /// They are fixed here while XDG_CONFIG_HOME points at a temp folder, so the tests leave the
    /// user's real MqttConfigs.ini and logs alone.
    /// </summary>
    internal static class AppDataSandbox
    {
        public static readonly string MqttConfigPath;

        static AppDataSandbox()
        {
            string root = Path.Combine(Path.GetTempPath(), "gd-appdata-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(root);
            string old = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", root);
            try
            {
                RuntimeHelpers.RunClassConstructor(typeof(MqttConfiguration).TypeHandle);
                RuntimeHelpers.RunClassConstructor(typeof(RalnebexGroupDiscussionConsts.ApplicationData).TypeHandle);
                MqttConfigPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                    @"Ralnebex\GroupDiscussion\Data\Cache\MqttConfigs.ini");
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", old);
            }
        }
    }
}
