// Stand-in for Microsoft Enterprise Library, written for this project from its callers only.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// Writes log entries to the trace listeners that the application configuration names for
    /// their categories. Each category is a trace source of the system.diagnostics section, e.g.
    /// &lt;source name="Error" switchValue="All"&gt;&lt;listeners&gt;...&lt;/listeners&gt;&lt;/source&gt;.
    /// </summary>
    public static class Logger
    {
        private static readonly object sourcesLock = new object();
        private static readonly Dictionary<string, TraceSource> sources = new Dictionary<string, TraceSource>();

        /// <summary>
        /// Sends the entry to the listeners of each of its categories, once per distinct category,
        /// as TraceData(entry.Severity, entry.EventId, entry). A category with no configured
        /// source gets nothing. Safe to call from several threads.
        /// </summary>
        /// <param name="log">The entry to write.</param>
        /// <exception cref="ArgumentNullException">log is null.</exception>
        public static void Write(LogEntry log)
        {
            if (log == null)
            {
                throw new ArgumentNullException("log");
            }
            if (log.Categories == null)
            {
                return;
            }

            // Copied first so a caller changing the collection does not break the loop.
            List<string> categories = new List<string>();
            foreach (string category in log.Categories)
            {
                if (!string.IsNullOrEmpty(category) && !categories.Contains(category))
                {
                    categories.Add(category);
                }
            }

            foreach (string category in categories)
            {
                // TraceSource locks each listener that is not IsThreadSafe while calling it.
                GetSource(category).TraceData(log.Severity, log.EventId, log);
            }
        }

        /// <summary>
        /// The trace source of a category, created from configuration on first use and kept.
        /// </summary>
        private static TraceSource GetSource(string category)
        {
            lock (sourcesLock)
            {
                TraceSource source;
                if (!sources.TryGetValue(category, out source))
                {
                    source = new TraceSource(category);
                    sources.Add(category, source);
                }
                return source;
            }
        }
    }
}
