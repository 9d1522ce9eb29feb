using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.View;
using MVCPluginLib.Data;

namespace ApplicationInfoPlugin.Views
{
    /// <summary>
    /// Shows each LogMessageData it receives, one line per message.
    /// </summary>
    public class LogViewer : AbstractStandardView
    {
        private TextBox logText;

        /// <summary>
        /// Creates the log window. It sends no requests, and its owner subscribes it.
        /// </summary>
        public LogViewer()
            : base(null, null)
        {
        }

        public override IList<Type> DesiredSubscriptions
        {
            get { return new List<Type>(new Type[] { typeof(LogMessageData) }); }
        }

        protected override void setupView()
        {
            this.name = "Log Window";
            this.Size = new Size(500, 300);

            logText = new TextBox();
            logText.Multiline = true;
            logText.ReadOnly = true;
            logText.ScrollBars = ScrollBars.Both;
            logText.Dock = DockStyle.Fill;
            this.Controls.Add(logText);
        }

        /// <summary>
        /// Messages are shown as they arrive; there is nothing to start.
        /// </summary>
        public override void Start()
        {
        }

        /// <summary>
        /// Appends the message. Messages may be published from any thread.
        /// </summary>
        public override void HandlePublishedData(DataPacket dataPacket)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<DataPacket>(HandlePublishedData), dataPacket);
                return;
            }
            LogMessageData message = dataPacket.Data as LogMessageData;
            if (message != null)
            {
                logText.AppendText(message.LogMessage + Environment.NewLine);
            }
        }
    }
}
