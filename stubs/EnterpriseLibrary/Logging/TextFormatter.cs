// Stand-in for Microsoft Enterprise Library, written for this project from its callers only.
using System;
using System.Globalization;
using System.Text;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// Formats an entry by filling a template. The tokens {message}, {category}, {priority},
    /// {eventid}, {severity}, {timestamp} (local time) and {newline} are replaced; other text is
    /// kept. A CustomTraceListener sets Template from its "template" configuration attribute.
    /// </summary>
    public class TextFormatter : ILogFormatter
    {
        private string template = "{message}";

        /// <summary>
        /// The template to fill. "{message}" unless set.
        /// </summary>
        public string Template
        {
            get { return template; }
            set { template = value ?? string.Empty; }
        }

        /// <summary>
        /// Fills the template from the entry.
        /// </summary>
        /// <param name="log">The entry to format.</param>
        /// <returns>The filled template.</returns>
        public string Format(LogEntry log)
        {
            if (log == null)
            {
                throw new ArgumentNullException("log");
            }
            string categories = log.Categories == null ? string.Empty : string.Join(", ", log.Categories);
            StringBuilder text = new StringBuilder(template);
            text.Replace("{message}", log.Message);
            text.Replace("{category}", categories);
            text.Replace("{priority}", log.Priority.ToString(CultureInfo.InvariantCulture));
            text.Replace("{eventid}", log.EventId.ToString(CultureInfo.InvariantCulture));
            text.Replace("{severity}", log.Severity.ToString());
            text.Replace("{timestamp}", log.TimeStamp.ToLocalTime().ToString(CultureInfo.CurrentCulture));
            text.Replace("{newline}", Environment.NewLine);
            return text.ToString();
        }
    }
}
