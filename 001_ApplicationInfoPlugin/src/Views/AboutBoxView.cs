using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.View;
using MVCPluginLib.Data;
using MVCPluginLib.Requests;

namespace ApplicationInfoPlugin.Views
{
    /// <summary>
    /// About box: the application's name and version, and one row for each plug-in that answers
    /// a PluginInfoRequest with PluginInfoData.
    /// </summary>
    public class AboutBoxView : AbstractStandardView
    {
        private Label applicationLabel;
        private ListView pluginList;

        /// <summary>
        /// Creates the About box.
        /// </summary>
        /// <param name="requestRouter">Router the PluginInfoRequest is sent through.</param>
        /// <param name="publisher">The application's publisher.</param>
        public AboutBoxView(IRequestRouter requestRouter, IPublisher publisher)
            : base(requestRouter, publisher)
        {
        }

        /// <summary>
        /// Plug-ins answer with PluginInfoData.
        /// </summary>
        public override IList<Type> DesiredSubscriptions
        {
            get { return new List<Type>(new Type[] { typeof(PluginInfoData) }); }
        }

        protected override void setupView()
        {
            this.name = "About";
            this.Size = new Size(420, 260);

            applicationLabel = new Label();
            applicationLabel.Dock = DockStyle.Top;
            applicationLabel.Height = 40;
            applicationLabel.TextAlign = ContentAlignment.MiddleLeft;
            applicationLabel.Text = Application.ProductName + " " + Application.ProductVersion;

            pluginList = new ListView();
            pluginList.Dock = DockStyle.Fill;
            pluginList.View = System.Windows.Forms.View.Details;
            pluginList.Columns.Add("Plug-in", 150);
            pluginList.Columns.Add("Version", 80);
            pluginList.Columns.Add("Description", 180);

            // The list is added first so the docked label keeps the top edge.
            this.Controls.Add(pluginList);
            this.Controls.Add(applicationLabel);
        }

        /// <summary>
        /// Asks every plug-in for its information; the answers arrive in HandlePublishedData.
        /// </summary>
        public override void Start()
        {
            this.requestRouter.RouteRequest(new PluginInfoRequest());
        }

        /// <summary>
        /// Adds a row for the plug-in. Answers may come from any thread.
        /// </summary>
        public override void HandlePublishedData(DataPacket dataPacket)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<DataPacket>(HandlePublishedData), dataPacket);
                return;
            }
            PluginInfoData info = dataPacket.Data as PluginInfoData;
            if (info != null)
            {
                pluginList.Items.Add(new ListViewItem(new string[] { info.Name, info.Version, info.Description }));
            }
        }
    }
}
