/*
 * NLog calls Write on the thread that logs. Lines from a thread whose name is in the set collect
 * in a buffer keyed by that name, until WriteAndClearLogs is called with that thread. That call
 * removes the buffer and writes it out. The lock guards the dictionary because several named
 * threads can log at once.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using NLog;
using NLog.Targets;

namespace taldario.PDFCreator.Core.Services.Logging
{
    /// <summary>
    /// Gathers the log lines of the threads named at construction and writes each thread's lines
    /// as one event log entry, so a run shows up as a single entry.
    /// </summary>
    public class PerThreadLogCollector : TargetWithLayout
    {
        /// <summary>
        /// LoggingHelper's file target uses the same layout, so file and event log lines share one
        /// format.
        /// </summary>
        internal const string LineLayout = "${longdate} [${level}] ${logger}: ${message}";
        private readonly HashSet<string> _threadNames;
        private readonly Dictionary<string, StringBuilder> _logs = new Dictionary<string, StringBuilder>();

        public PerThreadLogCollector(IEnumerable<string> threadNames)
        {
            _threadNames = new HashSet<string>(threadNames);
            Layout = LineLayout;
        }

        internal string EventLogSource { get; set; }

        protected override void Write(LogEventInfo logEvent)
        {
            var threadName = Thread.CurrentThread.Name;
            // Unnamed threads and names not passed to the constructor are dropped silently.
            if (threadName == null || !_threadNames.Contains(threadName))
                return;

            lock (_logs)
            {
                if (!_logs.TryGetValue(threadName, out var lines))
                    _logs[threadName] = lines = new StringBuilder();
                lines.AppendLine(Layout.Render(logEvent));
            }
        }

        public void WriteAndClearLogs(Thread thread)
        {
            string entry;
            lock (_logs)
            {
                if (thread.Name == null || !_logs.TryGetValue(thread.Name, out var lines))
                    return;
                // The buffer is removed under the lock, so the thread's next run starts a fresh
                // entry.
                _logs.Remove(thread.Name);
                entry = lines.ToString();
            }

            // EventLogSource is set by InitEventLogLogger. Until then the collected lines are
            // discarded, and an empty buffer writes no entry.
            if (EventLogSource != null && entry.Length > 0)
                EventLog.WriteEntry(EventLogSource, entry, EventLogEntryType.Information);
        }
    }
}
