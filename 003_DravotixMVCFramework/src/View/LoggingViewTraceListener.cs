/*
 * Forwards log output to every logging view registered in StandardAppOptions, and does nothing
 * while that registry returns null because views are disabled. TraceData sends one entry per call.
 * Write only buffers text, and WriteLine sends the whole buffer as one entry to each view.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using Dravotix.MVCFramework.Common;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;

namespace Dravotix.MVCFramework.View
{
    /// <summary>
    /// Lets Enterprise Library logging configuration reference this class as a custom trace
    /// listener.
    /// </summary>
    [ConfigurationElementType(typeof(CustomTraceListenerData))]
    public class LoggingViewTraceListener : CustomTraceListener
    {
        /// <summary>
        /// Collects fragments from Write until WriteLine closes the entry.
        /// </summary>
        private StringBuilder message = new StringBuilder();

        public override void TraceData(System.Diagnostics.TraceEventCache eventCache, string source, System.Diagnostics.TraceEventType eventType, int id, object data)
        {
            List<LoggingView> loggingViews = StandardAppOptions.GetLoggingViews();
            if (loggingViews != null)
            {
                LogEntry logEntry = data as LogEntry;
                foreach (LoggingView loggingView in loggingViews)
                {
                    // A LogEntry is rendered through the configured Formatter; any other data, or
                    // a missing formatter, falls back to ToString.
                    if (logEntry != null && Formatter != null)
                    {
                        loggingView.AddLogEntry(Formatter.Format(logEntry));
                    }
                    else
                    {
                        loggingView.AddLogEntry(data.ToString());
                    }
                }
            }
        }

        public override void Write(string message)
        {
            this.message.Append(message);
        }

        public override void WriteLine(string message)
        {
            this.message.Append(message);
            List<LoggingView> loggingViews = StandardAppOptions.GetLoggingViews();
            if (loggingViews != null)
            {
                foreach (LoggingView loggingView in loggingViews)
                {
                    // The whole entry is sent: text buffered by earlier Write calls, then this line.
                    loggingView.AddLogEntry(this.message.ToString());
                }
            }
            // Starts a fresh buffer so the next entry does not repeat this one's text.
            this.message = new StringBuilder();
        }
    }
}
