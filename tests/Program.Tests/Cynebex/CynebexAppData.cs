using System;
using System.IO;
using System.Runtime.CompilerServices;
using Cynebex.Data;
using Cynebex.Mqtt;

namespace Program.Tests.Cynebex
{
    /// <summary>
    /// Config (Configs.db), MqttConfiguration (MqttConfigs.ini) and Log fix their folders under
    /// %AppData% (XDG_CONFIG_HOME on Linux) in static fields: they are fixed here while
    /// XDG_CONFIG_HOME points at a temp folder, so the tests leave the user's files alone. The
    /// shared library's sandbox swaps that variable too: it is done first, so the two swaps never
    /// overlap and the variable is put back as it was.
    /// </summary>
    internal static class CynebexAppData
    {
        public static readonly string Root = Path.Combine(Path.GetTempPath(), "cynebex-appdata-" + Guid.NewGuid().ToString("N"));

        static CynebexAppData()
        {
            _ = Program.Tests.GroupDiscussion.AppDataSandbox.MqttConfigPath;
            Directory.CreateDirectory(Root);
            string old = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Root);
            try
            {
                RuntimeHelpers.RunClassConstructor(typeof(Config).TypeHandle);
                RuntimeHelpers.RunClassConstructor(typeof(MqttConfiguration).TypeHandle);
                RuntimeHelpers.RunClassConstructor(typeof(global::Cynebex.Log).TypeHandle);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", old);
            }
        }
    }
}
