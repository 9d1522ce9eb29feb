// Stand-in for Microsoft Enterprise Library, written for this project from its callers only.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// One message to log. Logger.Write hands it, as the data object, to the trace listeners of
    /// each of its categories.
    /// </summary>
    public class LogEntry
    {
        private string message = string.Empty;
        private int priority = -1;
        private int eventId;
        private TraceEventType severity = TraceEventType.Information;
        private ICollection<string> categories = new List<string>();
        private DateTime timeStamp = DateTime.UtcNow;

        /// <summary>
        /// The text of the entry. Empty, never null, unless set to null.
        /// </summary>
        public string Message
        {
            get { return message; }
            set { message = value; }
        }

        /// <summary>
        /// How important the entry is; listeners may compare it with a threshold. -1 when not set.
        /// </summary>
        public int Priority
        {
            get { return priority; }
            set { priority = value; }
        }

        /// <summary>
        /// The event id passed on to the trace listeners. 0 when not set.
        /// </summary>
        public int EventId
        {
            get { return eventId; }
            set { eventId = value; }
        }

        /// <summary>
        /// The event type passed on to the trace listeners, which the source's switchValue filters.
        /// Information when not set.
        /// </summary>
        public TraceEventType Severity
        {
            get { return severity; }
            set { severity = value; }
        }

        /// <summary>
        /// The categories the entry goes to. Each names a trace source of the application's
        /// configuration. Empty when created, so an entry with no category added goes nowhere.
        /// </summary>
        public ICollection<string> Categories
        {
            get { return categories; }
            set { categories = value; }
        }

        /// <summary>
        /// When the entry was created, in UTC.
        /// </summary>
        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }

        /// <summary>
        /// The message alone, which is what listeners with no formatter show.
        /// </summary>
        /// <returns>The Message, or an empty string when it is null.</returns>
        public override string ToString()
        {
            return message ?? string.Empty;
        }
    }
}
