/*
 * Collects timestamped log lines in memory and writes them to disk only when Flush is called. Info
 * and Error append lines to one shared buffer, and the Exception overload also logs each inner
 * exception in turn. Flush writes the buffer to a per-executable file under the user's application
 * data folder and then empties the buffer.
 */
using System;
using System.IO;
using System.Text;

internal static class Logger
{
    private static readonly string _logDir = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create),
        @"Ralnebex\GroupDiscussion\Logs");

    private static readonly StringBuilder _buffer = new StringBuilder();

    public static string Name { get; set; }

    public static void Info(string message)
    {
        _buffer.AppendLine($"[{DateTime.Now}][Info]{message}");
    }

    public static void Error(string message)
    {
        _buffer.AppendLine($"[{DateTime.Now}][Error]{message}");
    }

    public static void Error(Exception ex)
    {
        Error($"{ex.GetType().Name}: {ex.Message}");
        while (ex.InnerException != null)
        {
            Error($"{ex.InnerException.GetType().Name}: {ex.InnerException.Message}");
            ex = ex.InnerException;
        }
    }

    public static void Flush()
    {
        try
        {
            if (_buffer.Length == 0)
                return;

            // The file is named after the running executable without ".exe", plus "-Name" when
            // Name is set; for example, "Reset.exe" with Name "x" gives Reset-x.log.
            var fileName = (AppDomain.CurrentDomain.FriendlyName.Replace(".exe", "")) ?? "";
            if (!string.IsNullOrEmpty(Name))
            {
                fileName += "-" + Name;
            }
            Directory.CreateDirectory(_logDir);
            var file = new FileInfo(Path.Combine(_logDir, fileName + ".log"));

            // Comparing the file's last write date with today keeps each log file to a single
            // day's entries.
            if (file.Exists && file.LastWriteTime.Date != DateTime.Today) // 非当天时间，进行覆盖写
            {
                File.WriteAllText(file.FullName, _buffer.ToString(), Encoding.UTF8);
            }
            else
            {
                File.AppendAllText(file.FullName, _buffer.ToString(), Encoding.UTF8);
            }
            // The buffer is cleared only after a successful write, so if the write throws, the
            // lines stay buffered for a later Flush.
            _buffer.Clear();
        }
        catch (Exception)
        {
            // 忽略异常，可能是两个程序同时操作
        }
    }
}
