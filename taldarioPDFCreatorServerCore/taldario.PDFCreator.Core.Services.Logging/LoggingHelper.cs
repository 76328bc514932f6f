using System.Diagnostics;
using NLog;
using NLog.Config;
using NLog.Targets;
using taldario.PDFCreator.Conversion.Settings.Enums;

namespace taldario.PDFCreator.Core.Services.Logging
{
    public static class LoggingHelper
    {
        /// <summary>
        /// The file that file logging writes to; null while nothing logs to a file.
        /// </summary>
        public static string LogFile { get; private set; }

        /// <summary>
        /// Logs at the given level into the collector, which writes the lines to the event log
        /// under the given source, registered for the application when it is not there yet.
        /// </summary>
        public static void InitEventLogLogger(string appName, string eventLogSource, LoggingLevel loggingLevel, PerThreadLogCollector logCollector)
        {
            if (!EventLog.SourceExists(eventLogSource))
                EventLog.CreateEventSource(new EventSourceCreationData(eventLogSource, "Application"));

            logCollector.Name = appName;
            logCollector.EventLogSource = eventLogSource;

            var config = new LoggingConfiguration();
            config.AddRule(LogLevel.FromString(loggingLevel.ToString()), LogLevel.Fatal, logCollector);
            LogManager.Configuration = config;
        }

        /// <summary>
        /// Logs at the given level into the file, which LogFile then names.
        /// </summary>
        public static void InitFileLogger(string appName, LoggingLevel loggingLevel, string logFile)
        {
            var config = new LoggingConfiguration();
            var fileTarget = new FileTarget(appName) { FileName = logFile, Layout = PerThreadLogCollector.LineLayout };
            config.AddRule(LogLevel.FromString(loggingLevel.ToString()), LogLevel.Fatal, fileTarget);
            LogManager.Configuration = config;
            LogFile = logFile;
        }
    }
}
