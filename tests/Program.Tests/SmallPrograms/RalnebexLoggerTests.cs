/*
 * Redirects Console.Out into a StringWriter, calls each level of RalnebexLogger.Logger once, and
 * checks that every message appears followed by a line break.
 */
using System;
using System.IO;
using Xunit;

namespace Program.Tests.SmallPrograms
{
    public class RalnebexLoggerTests
    {
        [Fact]
        public void EveryLevelWritesItsLine()
        {
            var original = Console.Out;
            var output = new StringWriter();
            // Console output is process-wide; the finally restores the real writer even if a call
            // throws.
            Console.SetOut(output);
            try
            {
                var logger = RalnebexLogger.Logger.Instance();
                logger.Log("log line");
                logger.Error("error line");
                logger.Debug("debug line");
                logger.Info("info line");
            }
            finally
            {
                Console.SetOut(original);
            }
            var text = output.ToString();
            foreach (var line in new[] { "log line", "error line", "debug line", "info line" })
                Assert.Contains(line + Environment.NewLine, text);
        }
    }
}
