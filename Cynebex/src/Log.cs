/*
 * Static front for logging. Its own calls go to one NLog logger named after the application type,
 * while GetLogger makes a logger named after its caller's class. Initialize installs NLog's file
 * rules and can also hook the global exception handler. Because the static constructor reads
 * CynebexOptions, the first use of Log also parses the command line.
 */
namespace Cynebex
{
    using System;
    using System.Diagnostics;
    using System.IO;

    public static class Log
    {
        /// <summary>
        /// Sits under the user's application data folder, which is created if missing.
        /// </summary>
        private static readonly string LogDir;
        private static readonly ILogger logger;

        static Log()
        {
            LogDir = Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create),
                @"Ralnebex\WelvaraBoard7\Log");
            // The logger is named after the application type from the command line with "Ralnebex"
            // removed, e.g. RalnebexBoard becomes "Board".
            logger = new NLogLogger($"{CynebexOptions.ApplicationType.ToString().Replace("Ralnebex", "")}");
        }

        public static void Initialize(bool useGlobalExceptionHandler = true)
        {
            NLogLogger.Initialize(Log.LogDir);
            if (useGlobalExceptionHandler)
            {
                GlobalExceptionHandler.Use();
            }
        }

        public static ILogger GetLogger()
        {
            // Frame 1 is the method that called GetLogger, so the name comes from that caller's
            // declaring type; inlining can change which frame is found.
            string callerName = new StackFrame(1, false).GetMethod().DeclaringType.FullName;
            // Types under Cynebex.Tool. lose that prefix, e.g. "Cynebex.Tool.Pen" becomes "Pen".
            if (callerName.StartsWith("Cynebex.Tool."))
            {
                callerName = callerName.Substring("Cynebex.Tool.".Length);
            }
            return new NLogLogger(callerName);
        }

        /// <summary>
        /// 调试，通常用于开发调试，例如打印某个判断的结果，注意生产环境下不输出到文件
        /// </summary>
        public static void Debug(string message)
        {
            // Debug falls below the Info minimum of both NLog file rules, so these messages reach
            // neither log file.
            logger.Debug(message);
        }

        /// <summary>
        /// 信息，一般用于输出重要信息，但是日志信息却是是正常的，没有影响程序运行，例如程序正常启动成功
        /// </summary>
        public static void Info(string message)
        {
            logger.Info(message);
        }

        /// <summary>
        /// 警告，一般用于比较重要的调试信息，但是不影响程序的正常运行，例如连接超时，调用第三方结果返回不符合约定的格式，可根据配置文件降级到默认的值
        /// </summary>
        public static void Warn(string message)
        {
            logger.Warn(message);
        }

        /// <summary>
        /// 错误，可以理解为程序抛出了一个不符合预期的错误，但是不想中断用户正常操作，对应的功能没有成功
        /// </summary>
        public static void Error(string message)
        {
            logger.Error(message);
        }

        /// <summary>
        /// 错误，可以理解为程序抛出了一个不符合预期的错误，但是不想中断用户正常操作，对应的功能没有成功
        /// </summary>
        public static void Error(Exception e)
        {
            logger.Error(e);
        }

        /// <summary>
        /// 错误，可以理解为程序抛出了一个不符合预期的错误，但是不想中断用户正常操作，对应的功能没有成功
        /// </summary>
        public static void Error(System.Exception e, string message)
        {
            logger.Error(e, message);
        }

        /// <summary>
        /// 不可恢复错误，可以理解为程序抛出了一个严重的错误，可能是系统、逻辑、性能瓶颈或者明显的宕机故障，通常会导致程序崩溃或终止
        /// </summary>
        public static void Fatal(string message)
        {
            logger.Fatal(message);
        }

        /// <summary>
        /// 不可恢复错误，可以理解为程序抛出了一个严重的错误，可能是系统、逻辑、性能瓶颈或者明显的宕机故障，通常会导致程序崩溃或终止
        /// </summary>
        public static void Fatal(Exception e)
        {
            logger.Fatal(e);
        }

        /// <summary>
        /// 不可恢复错误，可以理解为程序抛出了一个严重的错误，可能是系统、逻辑、性能瓶颈或者明显的宕机故障，通常会导致程序崩溃或终止
        /// </summary>
        public static void Fatal(Exception e, string message)
        {
            logger.Fatal(e, message);
        }
    }
}
