using Cynebex.Data;
using Cynebex.Mqtt;
using Program.Tests.GroupDiscussion;

namespace Program.Tests.Cynebex
{
    /// <summary>
    /// Config (Configs.db), MqttConfiguration (MqttConfigs.ini) and Log fix their folders under
    /// %AppData% in static fields: they are fixed in a temp folder, so the tests leave the user's
    /// files alone.
    /// </summary>
    internal static class CynebexAppData
    {
        public static readonly string Root = AppDataSandbox.Fix("cynebex-appdata", typeof(Config), typeof(MqttConfiguration), typeof(global::Cynebex.Log));
    }
}
