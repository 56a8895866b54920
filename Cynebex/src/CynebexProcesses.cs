/*
 * Starts CYNEBEXLauncher.exe from a base folder, passing the "--t=" argument for the wanted
 * application type followed by any extra arguments, and logs the outcome. When the launcher file
 * is absent, it logs an error and returns without starting anything.
 */
namespace Cynebex
{
    using System.Diagnostics;
    using System.IO;

    public class CynebexProcesses
    {
        /// <summary>
        /// Defaults to the running program's own folder.
        /// </summary>
        private static readonly string _baseDir = System.AppDomain.CurrentDomain.BaseDirectory;

        public static void Start(ApplicationType applicationType, string arguments = "")
        {
            Start(_baseDir, applicationType, arguments);
        }

        public static void Start(string baseDir, ApplicationType applicationType, string arguments = "")
        {
            string fileName = Path.Combine(baseDir, "CYNEBEXLauncher.exe");
            if (!File.Exists(fileName))
            {
                Log.Error($@"引导程序""{fileName}""不存在");
                return;
            }
            string typeArgument = CynebexOptions.GetApplicationArgument(applicationType);
            if (!string.IsNullOrEmpty(arguments))
            {
                // E.g. RalnebexBoard with "--login" gives "--t=board --login".
                typeArgument = $"{typeArgument} {arguments}";
            }
            Process process = new Process
            {
                StartInfo =
                {
                    FileName = fileName,
                    Arguments = typeArgument,
                }
            };
            // The method returns once the launch is requested; it does not wait for the started
            // program.
            bool result = process.Start();
            if (result)
            {
                Log.Info($"启动程序: {fileName} {typeArgument}");
            }
            else
            {
                Log.Info($"启动程序失败: {fileName} {typeArgument}");
            }
        }
    }
}
