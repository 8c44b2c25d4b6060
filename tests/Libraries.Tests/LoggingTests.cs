using System;
using System.IO;
using Pelrevan.Common.Logging;
using Xunit;

namespace Pelrevan.Tests
{
    public class LoggingTests
    {
        /// <summary>
        /// Sets the base properties as AppletBaseForm.InitializeLog and the applets do, then logs at
        /// several levels around the log's level and once through AlwaysLog.
        /// </summary>
        [Fact]
        public void SingleFileLogHoldsLinesAtOrAboveLevelAndAlwaysLog()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            LogManager manager = LogManager.Instance;
            manager.SetBaseProperty("loggingMechanism", typeof(SingleFileLoggingMethod).FullName);
            manager.SetBaseProperty("applicationName", "Libraries.Tests");
            manager.SetBaseProperty("applicationVersion", "1.0.0.0");
            manager.SetBaseProperty("instanceName", "LoggingTests");
            manager.SetBaseProperty("logFileExtension", "log");
            manager.SetBaseProperty("logFilePath", folder);
            Log log = manager.GetLog("LibrariesTestLog");
            manager.SetBaseProperty(log, "loggingLevel", Log.LOG_LEVEL_WARNING.ToString());

            log.Trace("Test", "trace line");
            log.Info("Test", "info line");
            log.Warning("Test", "warning line");
            log.CriticalError("Test", "critical line");
            log.AlwaysLog("Test", "always line");
            log.Shutdown();

            string text = File.ReadAllText(folder + "LoggingTests.log");
            Directory.Delete(folder, true);
            Assert.DoesNotContain("trace line", text);
            Assert.DoesNotContain("info line", text);
            Assert.Contains("severity=\"Warning\"><![CDATA[warning line]]>", text);
            Assert.Contains("critical line", text);
            Assert.Contains("always line", text);
        }

        /// <summary>
        /// A log folder that cannot be created (its parent is a file), as in a configured LogPath
        /// that cannot be made: the log is still handed out and every entry goes to stderr.
        /// </summary>
        [Fact]
        public void LogWhoseFileCannotBeOpenedWritesEveryEntryToStderr()
        {
            string file = Path.GetTempFileName();
            LogManager manager = LogManager.Instance;
            manager.SetBaseProperty("loggingMechanism", typeof(SingleFileLoggingMethod).FullName);
            manager.SetBaseProperty("instanceName", "LoggingTests");
            manager.SetBaseProperty("logFilePath", file + "/Logs/");
            TextWriter stderr = Console.Error;
            StringWriter captured = new StringWriter();
            Console.SetError(captured);
            try
            {
                Log log = manager.GetLog("LibrariesTestLog");
                log.Info("Test", "first line");
                log.Info("Test", "second line");
                log.Shutdown();
            }
            finally
            {
                Console.SetError(stderr);
                File.Delete(file);
            }

            string text = captured.ToString();
            Assert.Contains("<![CDATA[first line]]></LogMessage>", text);
            Assert.Contains("<![CDATA[second line]]></LogMessage>", text);
        }
    }
}
