using System;
using System.Windows.Forms;

namespace Dravotix.MVCFramework.View
{
    /// <summary>
    /// Shows log entries as they are written; entries may be added from any thread.
    /// </summary>
    public class LoggingView : UserControl
    {
        private TextBox logTextBox;

        public LoggingView()
        {
            logTextBox = new TextBox();
            logTextBox.Multiline = true;
            logTextBox.ReadOnly = true;
            logTextBox.ScrollBars = ScrollBars.Both;
            logTextBox.Dock = DockStyle.Fill;
            Controls.Add(logTextBox);
        }

        /// <summary>
        /// Appends an entry to the view.
        /// </summary>
        public void AddLogEntry(string entry)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(AddLogEntry), entry);
                return;
            }
            logTextBox.AppendText(entry + Environment.NewLine);
        }
    }
}
