using System;

using NUnit.Framework;

using Dravotix.MVCFramework.TestPlugin;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.ExportTools;
using Dravotix.MVCFramework.Request;


namespace Dravotix.MVCFramework.Test
{
    [TestFixture]
    public class ExportToolsTests
    {
        /// <summary>
        /// A AbstractFileImport used to test AbstractFileImport.
        /// </summary>
        public class TestFileImporter : AbstractFileImporter
        {
            /// <summary>
            /// Stores the Publisher passed to InitDataPacketProducer.
            /// </summary>
            public IPublisher Publisher
            {
                get { return publisher; }
            }


            /// <summary>
            /// Stores the data returned by ProcessRequest.
            /// </summary>
            public IData Data
            {
                get { return data; }
            }


            /// <summary>
            /// The data to be returned by ProcessRequest.
            /// </summary>
            private TestData data = new TestData();  


            /// <summary>
            /// Returns some data :).
            /// </summary>
            /// <param name="filename">The filename.</param>
            /// <returns>some data</returns>
            protected override IData processRequest(String filename)
            {
                return data;
            }

        }
        // TestFileImporter


        //
        // An IPublisher used for testing.  Stores the last
        // published DataPacket.
        //
        public class TestPublisher : IPublisher
        {
            private DataPacket lastPublishedData;


            #region IPublisher Members

            public void Subscribe(ISubscriber subscriber, Type dataType)
            {
                throw new Exception("The method or operation is not implemented.");
            }


            public void RemoveSubscription(ISubscriber subscriber, Type dataType)
            {
                throw new Exception("The method or operation is not implemented.");
            }


            /// <summary>
            /// The last published DataPacket.
            /// </summary>
            public DataPacket LastPublishedData
            {
                get { return lastPublishedData; }
            }


            /// <summary>
            /// Stores the passed DataPacket in the LastPublishedData.
            /// </summary>
            /// <param name="dataPacket">The data to be published.</param>
            public void PublishData(DataPacket dataPacket)
            {
                lastPublishedData = dataPacket;
            }

            #endregion
        }
        // TestPublisher


        /// <summary>
        /// Tests the Container constructors and member accesses.
        /// </summary>
        [Test]
        public void ContainerTest()
        {
            TestData data = new TestData();

            Container container = new Container( data );

            Assert.AreEqual( data, container.Payload );
        }


        /// <summary>
        /// Tests the ExportContainer constructor and member accesses.
        /// </summary>
        [Test]
        public void ExportContainerTest()
        {
            TestData data = new TestData();
            String filename = "filename";
            String filemask = "filemask";

            ExportContainer exportContainer = new ExportContainer( data, filename, filemask );

            Assert.AreEqual( filename, exportContainer.Filename );
            Assert.AreEqual( filemask, exportContainer.FileMask );
        }


        /// <summary>
        /// Tests the ImportContainer constructor and member accesses.
        /// </summary>
        [Test]
        public void ImportContainerTest()
        {
            TestData data = new TestData();

            ImportContainer importContainer = new ImportContainer( data );

            Assert.AreEqual( data, importContainer.Payload );
        }


        /// <summary>
        /// Tests the AbstractFileImporter.
        /// </summary>
        [Test]
        public void AbstractFileImporterTest()
        {
            TestFileImporter fileImporter = new TestFileImporter();

            // The base importer must ask for exactly one request type, ImportRequest.
            Assert.AreEqual(1, fileImporter.DesiredRequests.Count);
            Assert.IsTrue(fileImporter.DesiredRequests.Contains(typeof(ImportRequest)));

            TestPublisher publisher = new TestPublisher();
            fileImporter.InitDataPacketProducer(publisher);

            Assert.AreEqual(publisher, fileImporter.Publisher);

            ImportRequest request = new ImportRequest();
            // The filename parameter is stored under its NAME key, which the importer presumably
            // reads before calling processRequest.
            request[ImportFilenameRequestParameter.NAME] = new ImportFilenameRequestParameter( "filename" );

            fileImporter.ProcessRequest(request);

            // Checks that ProcessRequest wrapped the returned data in a DataPacket and passed it
            // to the publisher given to InitDataPacketProducer.
            Assert.AreEqual(fileImporter.Data, publisher.LastPublishedData.Data);

            Assert.IsFalse(fileImporter.IsDisposed);
            // Subscribes before Dispose so the Disposed event can be seen; the field below records
            // that it fired.
            fileImporter.Disposed += new EventHandler( fileImporter_Disposed );
            fileImporter.Dispose();
            Assert.IsTrue(fileImporter.IsDisposed);
            Assert.IsTrue(fileImporterDisposed);
        }


        private bool fileImporterDisposed = false;

        private void fileImporter_Disposed(object sender, EventArgs e)
        {
            fileImporterDisposed = true;
        }
    }
}
