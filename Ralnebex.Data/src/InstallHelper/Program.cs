using System;

namespace InstallHelper
{
    internal static class Program
    {
        /// <summary>
        /// "InstallHelper install" or "InstallHelper uninstall": closes PowerPoint, WPS and the
        /// programs in this folder, then registers or unregisters the WelvaraOffice add-in.
        /// </summary>
        static void Main(string[] args)
        {
            var command = args.Length > 0 ? args[0] : "";
            if (command.Equals("install", StringComparison.OrdinalIgnoreCase))
            {
                InstallCommand.CloseAllProcesses();
                InstallCommand.Install();
            }
            else if (command.Equals("uninstall", StringComparison.OrdinalIgnoreCase))
            {
                InstallCommand.CloseAllProcesses();
                InstallCommand.Uninstall();
            }
            else
            {
                InstallCommand.RegisterIfNotExists();
            }
        }
    }
}
