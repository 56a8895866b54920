/*
 * Holds the broker port and login, and reads and writes only the port, as a key=value text file
 * under the user's application data folder.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Ralnebex.GroupDiscussion.Common.Mqtt
{
    /// <summary>
    /// MQTT配置
    /// </summary>
    internal class MqttConfiguration
    {
        // 文件路径
        private static readonly string configurationPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData,
                                                   Environment.SpecialFolderOption.Create), @"Ralnebex\GroupDiscussion\Data\Cache\MqttConfigs.ini");

        /// <summary>
        /// Stays at this default when the file is missing or its Port entry is absent or not an
        /// integer.
        /// </summary>
        public int Port { get; set; } = 2000;

        public string Username { get; set; } = "admin";

        public string Password { get; set; } = "admin";


        public void Load()
        {
            if (!File.Exists(configurationPath))
            {
                return;
            }
            string[] lines = System.IO.File.ReadAllLines(configurationPath, System.Text.Encoding.UTF8);
            Dictionary<string, string> map = new Dictionary<string, string>();
            foreach (var line in lines)
            {
                // A line such as 'Port = 2001' splits at the first '=' into 'Port' and '2001'.
                // Lines without '=', or starting with it, are skipped, and a later duplicate key
                // overwrites an earlier one.
                var index = line.IndexOf('=');
                if (index > 0)
                {
                    var name = line.Substring(0, index).Trim();
                    var value = line.Substring(index + 1).Trim();
                    map[name] = value;
                }
            }
            string value1;
            if (map.TryGetValue($"Port", out value1) && int.TryParse(value1, out int num))
            {
                Port = num;
            }

        }
        public void Save()
        {
            if (!Directory.Exists(Path.GetDirectoryName(configurationPath)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(configurationPath));
            }
            // Writes only Port and replaces the whole file, so Username and Password are neither
            // saved nor loaded.
            File.WriteAllLines(configurationPath, new string[] { $"Port={Port}" }
            , System.Text.Encoding.UTF8);
        }
    }
}
