using System.Collections.Generic;
using System.Text;
using System.Diagnostics;
using System.Windows.Forms;

using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;

namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// Registered through CustomTraceListenerData so the logging configuration can attach this
    /// listener by type name.
    /// </summary>
    [ConfigurationElementType(typeof(CustomTraceListenerData))]
    public class ErrorDialogTraceListener : CustomTraceListener
    {

        #region Public Methods
        /// <summary>
        /// When overridden in a derived class, writes the specified 
        /// data object to the output stream of the listener.
        /// </summary>
        /// <param name="eventCache">The event information.</param>
        /// <param name="source">The source of the event.</param>
        /// <param name="eventType">The event type.</param>
        /// <param name="id">The id of the event.</param>
        /// <param name="data">The data object to write.</param>
        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            LogEntry log = data as LogEntry;

            // A LogEntry with no formatter, or any other payload, falls back to WriteLine, which
            // always shows a dialog whatever its priority.
            if (log != null && Formatter != null)
            {
                // Entries below the configured threshold are dropped without any output.
                if (log.Priority >= Properties.Settings.Default.ErrorDialogPriorityThreshold)
                {
                    // The dialog is owned by the process main window so it stays in front of it.
                    // Under Mono that handle is zero, and a dialog owned by it throws, so it gets
                    // no owner then.
                    WindowHandleWrapper owner = new WindowHandleWrapper(Process.GetCurrentProcess().MainWindowHandle);
                    MessageBox.Show(owner.Handle == System.IntPtr.Zero ? null : owner, Formatter.Format(log), "Error Encountered", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
            else
            {
                WriteLine(data.ToString());
            }
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Internal StringBuilder for key value enties.
        /// </summary>
        StringBuilder message = new StringBuilder();

        #endregion

        /// <summary>
        /// Writes the specified message to the Dialog based
        /// on the implemented formatter.
        /// </summary>
        /// <param name="message">Informational text to write.</param>
        public override void Write(string message)
        {
            // Text is only buffered here; nothing is shown until WriteLine flushes it.
            this.message.Append(message);
        }
        /// <summary>
        /// Writes the specified message with the specified
        /// formatting to the Dialog based on the implemented formatter.
        /// </summary>
        /// <param name="message">Informational text to write.</param>
        public override void WriteLine(string message)
        {
            this.message.Append(message);

            WindowHandleWrapper owner = new WindowHandleWrapper(Process.GetCurrentProcess().MainWindowHandle);
            MessageBox.Show(owner.Handle == System.IntPtr.Zero ? null : owner, this.message.ToString(), "Error Encountered", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);

            // The buffer is replaced after each dialog so the next message starts empty.
            this.message = new StringBuilder();
        }
    }

    public class DirectoryInfoComparer : IComparer<System.IO.DirectoryInfo>
    {
        public int Compare(System.IO.DirectoryInfo x, System.IO.DirectoryInfo y)
        {
            // Plain culture-sensitive name comparison.
            return string.Compare(x.Name, y.Name);
        }
    }
}
