using System;

namespace Dravotix.MVCFramework.Data
{
    /// <summary>
    /// Wrapper class for data store and data accessor producers
    /// </summary>
    public class DataPacket
    {
        /// <summary>
        /// This holds the IData object
        /// </summary>
        private IData data;
        /// <summary>
        /// This holds the packetID. This is a GUID created when instantated.
        /// </summary>
        private String packetID;
        /// <summary>
        /// This holds the RequesterID. Because a DataStore or a DataAccessor may be bassed a Wild Card request, this may be 
        /// necessary so the producer does not create endless cycles
        /// </summary>
        private String requesterID;

        /// <summary>
        /// Constructor. This argument requires the IData packet and the ID of who requested it. 
        /// </summary>
        /// <param name="data"></param>
        /// <param name="requesterID"></param>
        public DataPacket(IData data, String requesterID)
        {
            this.data = data;
            // May be null; nothing here checks it.
            this.requesterID = requesterID;
            // Each packet gets a new id at construction, in the 36-character hyphenated Guid form.
            this.packetID = System.Guid.NewGuid().ToString();
        }
        /// <summary>
        /// Gets or Sets the IData object in the Data Packet
        /// </summary>
        public IData Data
        {
            get
            {
                return data;
            }
            set
            {
                // Replacing the data keeps the same PacketID, so the id follows the packet, not
                // its contents.
                data = value;
            }
        }
        /// <summary>
        /// Gets or Sets the PacketID for the Data Packet
        /// </summary>
        public String PacketID
        {
            get
            {
                return packetID;
            }
            set
            {
                packetID = value;
            }
        }
        /// <summary>
        /// Gets the Type of the Data. This should be used when handling data.
        /// 
        /// NOTE: Because this is a property and based upon the IData object, there is no setter.
        /// </summary>
        public Type DataType
        {
            get
            {
                // Null when Data is null.
                return data == null ? null : data.GetType();
            }
        }
        /// <summary>
        /// Gets or Sets the Reqeusters ID for anyone looking to put things in the system
        /// In reality, they should not be setting this, because all requested should be processed through RequestGenerators
        /// </summary>
        public String RequesterID
        {
            get
            {
                return requesterID;
            }
            set
            {
                requesterID = value;
            }
        }
    }
}
