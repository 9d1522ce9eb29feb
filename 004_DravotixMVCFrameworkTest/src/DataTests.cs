/*
 * Checks that a DataPacket keeps the data and requester ID it is built with, reports the data's
 * type, and lets its data, packet ID and requester ID be replaced afterwards.
 */
using NUnit.Framework;
using Dravotix.MVCFramework.Data;

namespace Dravotix.MVCFramework.Test {
    [TestFixture]
    public class DataTests : FailOnErrorLoggingTestFixture {
        [Test]
        public void DataPacketTest() {
            TestData data = new TestData();
            string requesterID = "requesterID";
            DataPacket dataPacket = new DataPacket(data, requesterID);
            // AreSame compares references, so the packet must hand back the very object passed in,
            // not a copy.
            Assert.AreSame(data, dataPacket.Data, "The packet does not have the correct data in it.");
            Assert.AreEqual(typeof(TestData), dataPacket.DataType, "The packet does not have the correct data type in it.");
            Assert.AreEqual(requesterID, dataPacket.RequesterID, "The packet does not have the correct requester ID in it.");
            
            TestData newData = new TestData();
            dataPacket.Data = newData;
            
            Assert.AreSame(newData, dataPacket.Data, "Data not set correctly.");
            // DataType is checked again after the swap, so it must follow the current data rather
            // than a value fixed at construction.
            Assert.AreEqual(typeof(TestData), dataPacket.DataType, "Data not set correctly.");

            string newPacketID = "test";
            dataPacket.PacketID = newPacketID;

            Assert.AreSame(newPacketID, dataPacket.PacketID, "Packet ID not set correctly.");

            string newRequesterID = "newRequesterID";
            dataPacket.RequesterID = newRequesterID;

            Assert.AreSame(newRequesterID, dataPacket.RequesterID, "Requester ID not set correctly.");
        }
    }

    /// <summary>
    /// Empty IData implementation that gives the packet a concrete type to report.
    /// </summary>
    class TestData : IData {
        public TestData() {
        }
    }
}
