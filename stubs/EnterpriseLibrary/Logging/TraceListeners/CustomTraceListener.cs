// Stand-in for Microsoft Enterprise Library, written for this project from its callers only.
using System;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    /// <summary>
    /// Base of the application's own trace listeners. Logger.Write calls TraceData with the
    /// LogEntry as the data object. Configuration may add to the listener's entry the attributes
    /// "formatter" (the assembly-qualified name of an ILogFormatter type) and "template" (set on
    /// the formatter when it is a TextFormatter).
    /// </summary>
    public abstract class CustomTraceListener : TraceListener
    {
        private readonly object formatterLock = new object();
        private ILogFormatter formatter;
        private bool formatterLoaded;

        /// <summary>
        /// The formatter for LogEntry data: the one set here, else the one named by the
        /// "formatter" configuration attribute, else null.
        /// </summary>
        public ILogFormatter Formatter
        {
            get
            {
                lock (formatterLock)
                {
                    if (!formatterLoaded)
                    {
                        // Attributes are filled in after construction, so they are read on first use.
                        formatterLoaded = true;
                        formatter = CreateConfiguredFormatter();
                    }
                    return formatter;
                }
            }
            set
            {
                lock (formatterLock)
                {
                    formatterLoaded = true;
                    formatter = value;
                }
            }
        }

        /// <summary>
        /// Writes a LogEntry as its formatted text when there is a formatter, and any other data,
        /// or an entry with no formatter, as its ToString, each through WriteLine.
        /// </summary>
        /// <param name="eventCache">The event information.</param>
        /// <param name="source">The source of the event, i.e. the category.</param>
        /// <param name="eventType">The event type.</param>
        /// <param name="id">The id of the event.</param>
        /// <param name="data">The data object to write, normally a LogEntry.</param>
        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            LogEntry log = data as LogEntry;
            ILogFormatter logFormatter = Formatter;
            if (log != null && logFormatter != null)
            {
                WriteLine(logFormatter.Format(log));
            }
            else
            {
                WriteLine(data == null ? string.Empty : data.ToString());
            }
        }

        /// <summary>
        /// The extra attributes allowed on the listener's configuration entry.
        /// </summary>
        /// <returns>"formatter" and "template".</returns>
        protected override string[] GetSupportedAttributes()
        {
            return new string[] { "formatter", "template" };
        }

        private ILogFormatter CreateConfiguredFormatter()
        {
            string typeName = Attributes["formatter"];
            if (string.IsNullOrEmpty(typeName))
            {
                return null;
            }
            Type type = TypeLoader.Load(typeName, typeof(ILogFormatter));
            ILogFormatter created = (ILogFormatter)Activator.CreateInstance(type);
            TextFormatter textFormatter = created as TextFormatter;
            string template = Attributes["template"];
            if (textFormatter != null && template != null)
            {
                textFormatter.Template = template;
            }
            return created;
        }
    }
}
