/*
 * Exercises StandardController through a subclass that exposes its protected registries, checking
 * request routing and the adding, starting and removing of data accessors, analyzers, stores and
 * view managers. One controller and one pair of each component are built once for the whole
 * fixture, so the numbered tests form a sequence. Routes added in Test01 are used in Test02,
 * components added in Tests 03 to 06 are started in Test07 and removed in Tests 08 to 11, and
 * Test12 removes one route. Run alone or in another order, a test sees different state. Through
 * the base fixture, each test also fails if anything reached NUnitTraceListener during it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using NUnit.Framework;


using Dravotix.MVCFramework.TestPlugin;
using Dravotix.MVCFramework.TestPlugin.Request;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.Controller;
using Dravotix.MVCFramework.TestPlugin.DataAccessor;
using Dravotix.MVCFramework.DataAccessor;
using Dravotix.MVCFramework.TestPlugin.DataAnalyzer;
using Dravotix.MVCFramework.DataAnalyzer;
using Dravotix.MVCFramework.TestPlugin.DataStore;
using Dravotix.MVCFramework.DataStore;
using Dravotix.MVCFramework.TestPlugin.ViewManager;
using Dravotix.MVCFramework.ViewManager;

namespace Dravotix.MVCFramework.Test
{
    [TestFixture]
    public class ControllerTests : FailOnErrorLoggingTestFixture
    {
        //
        // StandardController child with "exposed" protected members.
        //
        public class DummyStandardController : StandardController
        {
            /// <summary>
            /// Maps each request type to a list of processors, so one type can have several
            /// processors. The field itself is returned, so tests see the controller's live
            /// dictionary as later calls change it.
            /// </summary>
            public Dictionary<Type, List<IRequestProcessor>> RequestRoutings
            {
                get
                {
                    return requestRoutings;
                }
            }


            /// <summary>
            /// The controller's own accessor list; Test03 checks its count after adding and Test08
            /// after removing.
            /// </summary>
            public List<IDataAccessor> DataAccessors
            {
                get
                {
                    return dataAccessors;
                }
            }


            /// <summary>
            /// The controller's own analyzer list, read for count and membership by Test04 and
            /// Test09.
            /// </summary>
            public List<IDataAnalyzer> DataAnalyzers
            {
                get
                {
                    return dataAnalyzers;
                }
            }


            /// <summary>
            /// The controller's own store list, read by Test05 and Test10.
            /// </summary>
            public List<IDataStore> DataStores
            {
                get
                {
                    return dataStores;
                }
            }


            /// <summary>
            /// The controller's own view manager list, read by Test06 and Test11.
            /// </summary>
            public List<IViewManager> ViewManagers
            {
                get
                {
                    return viewManagers;
                }
            }
        }


        /// <summary>
        /// Request processor that only remembers the last request handed to it and records
        /// disposal, so a test can see which processor the controller routed a request to.
        /// </summary>
        public class DummyRequestProcessor : IRequestProcessor, IDisposable
        {
            /// <summary>
            /// Stays null until ProcessRequest is first called; Test02 relies on this to show that
            /// processor2 received nothing while an ARequest was routed.
            /// </summary>
            private IRequest lastProcessedRequest = null;

            private Boolean isDisposed = false;

            public IRequest LastProcessedRequest
            {
                get { return lastProcessedRequest; }
            }


            #region IRequestProcessor Members

            public IList<Type> DesiredRequests
            {
                get { throw new Exception("The method or operation is not implemented."); }
            }

            /// <summary>
            /// Overwrites rather than collects, so only the most recent request routed here is
            /// visible.
            /// </summary>
            public void ProcessRequest(IRequest request)
            {
                lastProcessedRequest = request;
            }

            #endregion

            #region IDisposable Members

            public Boolean IsDisposed
            {
                get
                {
                    return isDisposed;
                }
            }


            public event EventHandler Disposed;


            /// <summary>
            /// The flag is set before Disposed is raised, so a handler already sees IsDisposed as
            /// true; the event is raised only when a handler is attached.
            /// </summary>
            public void Dispose()
            {
                isDisposed = true;

                if ( Disposed != null )
                    Disposed(this, new EventArgs());
            }

            #endregion
        }


        // test members
        private DummyStandardController controller;

        /// <summary>
        /// Test01 routes ARequest to processor 1 and BRequest to processor 2.
        /// </summary>
        private DummyRequestProcessor requestProcessor1;
        private DummyRequestProcessor requestProcessor2;

        /// <summary>
        /// Two of each component, so the add tests can check for a count of 2 and the remove tests
        /// can check that removing one leaves the other in place.
        /// </summary>
        private DummyDataAccessor dataAccessor1;
        private DummyDataAccessor dataAccessor2;

        private DummyDataAnalyzer dataAnalyzer1;
        private DummyDataAnalyzer dataAnalyzer2;

        private DummyDataStore dataStore1;
        private DummyDataStore dataStore2;

        private DummyViewManager viewManager1;
        private DummyViewManager viewManager2;


        /// <summary>
        /// Runs once for the fixture rather than before each test, which is why state carries over
        /// from one numbered test to the next.
        /// </summary>
        [TestFixtureSetUp]
        public void ControllerTestsSetUp()
        {
            controller = new DummyStandardController();

            requestProcessor1 = new DummyRequestProcessor();
            requestProcessor2 = new DummyRequestProcessor();

            dataAccessor1 = new DummyDataAccessor();
            dataAccessor2 = new DummyDataAccessor();

            dataAnalyzer1 = new DummyDataAnalyzer();
            dataAnalyzer2 = new DummyDataAnalyzer();

            dataStore1 = new DummyDataStore( null, null );
            dataStore2 = new DummyDataStore( null, null );

            viewManager1 = new DummyViewManager( null, null );
            viewManager2 = new DummyViewManager( null, null );
        }


        [Test]
        public void Test01AddRequestRouting()
        {
            // Two distinct request types, each with its own processor, so Test02 can show that a
            // request reaches only the processor routed for its type.
            controller.AddRequestRouting( typeof( ARequest ), requestProcessor1 );
            controller.AddRequestRouting( typeof( BRequest ), requestProcessor2 );

            // Both the key and the processor inside its list are checked, because a key alone
            // could map to a list without this processor.
            Assert.IsTrue( controller.RequestRoutings.ContainsKey( typeof( ARequest ) ), "Request routing not added correctly.");
            Assert.IsTrue( controller.RequestRoutings[typeof( ARequest )].Contains( requestProcessor1 ), "RequestProcessor not added correctly.");

            Assert.IsTrue(controller.RequestRoutings.ContainsKey(typeof(BRequest)), "Request routing not added correctly.");
            Assert.IsTrue(controller.RequestRoutings[typeof(BRequest)].Contains(requestProcessor2), "RequestProcessor not added correctly.");
        }


        [Test]
        public void Test02RouteRequestSynchronously()
        {
            ARequest aRequest = new ARequest();
            // The assertions follow this call directly, so they rely on the processor having run
            // before RouteRequestSynchronously returns.
            controller.RouteRequestSynchronously( aRequest );
            Assert.AreEqual( aRequest, requestProcessor1.LastProcessedRequest, "Request not routed correctly.");
            // processor2 still holding null shows that the ARequest did not reach the BRequest
            // processor.
            Assert.AreEqual( null, requestProcessor2.LastProcessedRequest, "Request not routed correctly.");

            BRequest bRequest = new BRequest();
            controller.RouteRequestSynchronously( bRequest );
            // processor1 still holding aRequest shows the BRequest was not delivered to it, since
            // ProcessRequest would have overwritten the field.
            Assert.AreEqual( aRequest, requestProcessor1.LastProcessedRequest, "Request not routed correctly.");
            Assert.AreEqual( bRequest, requestProcessor2.LastProcessedRequest, "Request not routed correctly.");
        }


        [Test]
        public void Test03AddDataAccessor()
        {
            controller.AddDataAccessor(dataAccessor1);
            controller.AddDataAccessor(dataAccessor2);

            // A count of exactly 2 also shows that the list held no accessor before these two
            // additions.
            Assert.AreEqual(controller.DataAccessors.Count, 2, "Incorrect number of DataAccessors were added.");
            Assert.IsTrue(controller.DataAccessors.Contains(dataAccessor1), "DataAccessor was not added correctly.");
            Assert.IsTrue(controller.DataAccessors.Contains(dataAccessor2), "DataAccessor was not added correctly.");
        }


        [Test]
        public void Test04AddDataAnalyzer()
        {
            controller.AddDataAnalyzer(dataAnalyzer1);
            controller.AddDataAnalyzer(dataAnalyzer2);

            // As with accessors, a count of 2 shows both analyzers were kept and nothing else was
            // registered.
            Assert.AreEqual(controller.DataAnalyzers.Count, 2, "Incorrect number of DataAnalyzers were added.");
            Assert.IsTrue(controller.DataAnalyzers.Contains(dataAnalyzer1), "DataAnalyzer was not added correctly.");
            Assert.IsTrue(controller.DataAnalyzers.Contains(dataAnalyzer2), "DataAnalyzer was not added correctly.");
        }


        [Test]
        public void Test05AddDataStore()
        {
            controller.AddDataStore(dataStore1);
            controller.AddDataStore(dataStore2);

            Assert.AreEqual(controller.DataStores.Count, 2, "Incorrect number of DataStores were added.");
            Assert.IsTrue(controller.DataStores.Contains(dataStore1), "DataStore was not added correctly.");
            Assert.IsTrue(controller.DataStores.Contains(dataStore2), "DataStore was not added correctly.");
        }


        [Test]
        public void Test06AddViewManager()
        {
            controller.AddViewManager(viewManager1);
            controller.AddViewManager(viewManager2);

            Assert.AreEqual(controller.ViewManagers.Count, 2, "Incorrect number of ViewManagers were added.");
            Assert.IsTrue(controller.ViewManagers.Contains(viewManager1), "ViewManager was not added correctly.");
            Assert.IsTrue(controller.ViewManagers.Contains(viewManager2), "ViewManager was not added correctly.");
        }


        [Test]
        public void Test07Start()
        {
            // Meaningful only after Tests 03 to 06 have registered the components checked below;
            // with empty registries their Started flags would stay false.
            controller.Start();

            Assert.IsTrue( dataAccessor1.Started, "DataAccessor was not started." );
            Assert.IsTrue( dataAccessor2.Started, "DataAccessor was not started." );

            Assert.IsTrue( dataAnalyzer1.Started, "DataAnalyzer was not started." );
            Assert.IsTrue( dataAnalyzer2.Started, "DataAnalyzer was not started." );

            Assert.IsTrue( dataStore1.Started, "DataStore was not started." );
            Assert.IsTrue( dataStore2.Started, "DataStore was not started." );

            Assert.IsTrue( viewManager1.Started, "ViewManager was not started." );
            Assert.IsTrue( viewManager2.Started, "ViewManager was not started." );
        }

        [Test]
        public void Test08RemoveDataAccessor()
        {
            // Starts from the two accessors added in Test03, so the count goes from 2 to 1 and
            // only the named instance disappears.
            controller.RemoveDataAccessor(dataAccessor1);

            Assert.AreEqual(controller.DataAccessors.Count, 1, "DataAccessor not removed correctly.");
            Assert.IsFalse(controller.DataAccessors.Contains(dataAccessor1), "DataAccessor not removed correctly.");
            Assert.IsTrue(controller.DataAccessors.Contains(dataAccessor2), "DataAccessor not removed correctly.");
        }


        [Test]
        public void Test09RemoveDataAnalyzer()
        {
            // Same check as Test08, applied to the two analyzers added in Test04.
            controller.RemoveDataAnalyzer(dataAnalyzer1);

            Assert.AreEqual(controller.DataAnalyzers.Count, 1, "DataAnalyzer not removed correctly.");
            Assert.IsFalse(controller.DataAnalyzers.Contains(dataAnalyzer1), "DataAnalyzer not removed correctly.");
            Assert.IsTrue(controller.DataAnalyzers.Contains(dataAnalyzer2), "DataAnalyzer not removed correctly.");
        }


        [Test]
        public void Test10RemoveDataStore()
        {
            controller.RemoveDataStore(dataStore1);

            Assert.AreEqual(controller.DataStores.Count, 1, "DataStore not removed correctly.");
            Assert.IsFalse(controller.DataStores.Contains(dataStore1), "DataStore not removed correctly.");
            Assert.IsTrue(controller.DataStores.Contains(dataStore2), "DataStore not removed correctly.");
        }


        [Test]
        public void Test11RemoveViewManager()
        {
            controller.RemoveViewManager(viewManager1);

            Assert.AreEqual(controller.ViewManagers.Count, 1, "ViewManager not removed correctly.");
            Assert.IsFalse(controller.ViewManagers.Contains(viewManager1), "ViewManager not removed correctly.");
            Assert.IsTrue(controller.ViewManagers.Contains(viewManager2), "ViewManager not removed correctly.");
        }


        [Test]
        public void Test12RemoveRequestRouting()
        {
            // Removes one processor from the ARequest list. The next line indexes the dictionary
            // by ARequest directly, so the test expects the key to remain with a list lacking
            // processor1; a removed key would make that indexer throw KeyNotFoundException.
            controller.RemoveRequestRouting( typeof( ARequest ), requestProcessor1 );

            Assert.IsFalse(controller.RequestRoutings[typeof( ARequest )].Contains(requestProcessor1), "RequestProcessor not removed correctly.");
            // Removing an ARequest route must leave the BRequest routing and its processor
            // untouched.
            Assert.IsTrue(controller.RequestRoutings.ContainsKey(typeof(BRequest)), "Request routing not removed correctly.");
            Assert.IsTrue(controller.RequestRoutings[typeof(BRequest)].Contains(requestProcessor2), "RequestProcessor not removed correctly.");
        }
    }
}
