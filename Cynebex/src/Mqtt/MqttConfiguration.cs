/*
 * Holds the broker port and credentials. The server writes its port to an ini file under
 * application data, and clients read it back before connecting. Load reads key=value lines but
 * applies only Port, so it never changes Username or Password.
 */
namespace Cynebex.Mqtt
{
    using System.Collections.Generic;
    using System.IO;
    using System.Text;

    public class MqttConfiguration
    {

        private static readonly string configurationPath = Path.Combine(
            System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData, System.Environment.SpecialFolderOption.Create),
            @"Ralnebex\WelvaraBoard7\Data\Cache\MqttConfigs.ini");

        public int Port { get; set; } = 2000;
        public string Username { get; set; } = "admin";
        public string Password { get; set; } = "admin";

        public void Load()
        {
            if (!File.Exists(configurationPath))
            {
                return;
            }
            string[] lines = File.ReadAllLines(configurationPath, Encoding.UTF8);
            Dictionary<string, string> configurations = new Dictionary<string, string>();
            foreach (string line in lines)
            {
                int index = line.IndexOf('=');
                // index > 0 skips lines without '=' and lines that start with it. E.g. " Port =
                // 2001 " gives key "Port" and value "2001".
                if (index > 0)
                {
                    var key = line.Substring(0, index).Trim();
                    var value = line.Substring(index + 1).Trim();
                    configurations[key] = value;
                }
            }
            // A missing file, a missing key or a value that is not a number keeps the current
            // port, which is 2000 on a new object.
            if (configurations.TryGetValue("Port", out var stringPort) && int.TryParse(stringPort, out var port))
            {
                this.Port = port;
            }
        }

        public void Save()
        {
            // Overwrites the file with the port only, creating its folder on first use.
            Directory.CreateDirectory(Path.GetDirectoryName(configurationPath));
            File.WriteAllLines(configurationPath, new string[]
            {
                $"Port={this.Port}",
            }, Encoding.UTF8);
        }
    }
}
