using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.View;

namespace ApplicationInfoPlugin.Views
{
    /// <summary>
    /// A table of the IData packets published through the system, one row per packet in the order
    /// they arrive.
    /// </summary>
    public class DataAndRequestViewer : AbstractStandardView
    {
        private ListView packetList;

        /// <summary>
        /// Creates the table.
        /// </summary>
        /// <param name="requestRouter">The application's request router.</param>
        /// <param name="publisher">The application's publisher.</param>
        public DataAndRequestViewer(IRequestRouter requestRouter, IPublisher publisher)
            : base(requestRouter, publisher)
        {
        }

        /// <summary>
        /// Every packet is published to IData, the interface all data implements.
        /// </summary>
        public override IList<Type> DesiredSubscriptions
        {
            get { return new List<Type>(new Type[] { typeof(IData) }); }
        }

        protected override void setupView()
        {
            this.name = "IData and IRequest Table";
            this.Size = new Size(600, 300);

            packetList = new ListView();
            packetList.Dock = DockStyle.Fill;
            packetList.View = System.Windows.Forms.View.Details;
            packetList.Columns.Add("Time", 80);
            packetList.Columns.Add("Data type", 200);
            packetList.Columns.Add("Packet ID", 120);
            packetList.Columns.Add("Requester ID", 120);
            packetList.Columns.Add("Data", 200);
            this.Controls.Add(packetList);
        }

        /// <summary>
        /// The table fills as data is published; there is nothing to start.
        /// </summary>
        public override void Start()
        {
        }

        /// <summary>
        /// Adds a row for the packet. Packets may be published from any thread.
        /// </summary>
        public override void HandlePublishedData(DataPacket dataPacket)
        {
            if (InvokeRequired)
            {
                BeginInvoke(new Action<DataPacket>(HandlePublishedData), dataPacket);
                return;
            }
            packetList.Items.Add(new ListViewItem(new string[] {
                DateTime.Now.ToLongTimeString(),
                dataPacket.DataType.FullName,
                dataPacket.PacketID,
                dataPacket.RequesterID,
                dataPacket.Data.ToString() }));
        }
    }
}
