/*
 * Each test builds the framework parts it needs by hand, drives them through their public calls
 * and checks the results with NUnit asserts. The nested classes stand in for a processor, a
 * factory, views, a view manager with a fixed layout, an exporter and an ODBC accessor, and expose
 * what the tests inspect. The threading tests run calls on a worker with onWorker, then pump this
 * thread's messages with pumpUntil until the marshalled effects appear.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using NUnit.Framework;

using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Controller;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.DataAccessor;
using Dravotix.MVCFramework.ExportTools;
using Dravotix.MVCFramework.Plugin;
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.View;
using Dravotix.MVCFramework.ViewManager;
using Dravotix.MVCFramework.TestPlugin.Data;
using Dravotix.MVCFramework.TestPlugin.Request;

namespace Dravotix.MVCFramework.Test
{
    /// <summary>
    /// The framework's jobs as a plug-in uses them: routing, the plug-in base, the view manager
    /// base, exporter and ODBC accessor bases, options and the progress forms.
    /// </summary>
    [TestFixture]
    public class LibraryTests : FailOnErrorLoggingTestFixture
    {
        /// <summary>
        /// Exposes the last request routed through this router, so a test can check what a
        /// component sent.
        /// </summary>
        public class RecordingRouter : TestRequestRouter
        {
            public IRequest Last { get { return LastRequest; } }
        }


        // Holds each request until Gate is set.
        public class BlockingProcessor : IRequestProcessor
        {
            /// <summary>
            /// Gate holds ProcessRequest for up to 5000 ms. Done is set once the request is stored
            /// in Received, so a test can wait for that.
            /// </summary>
            public ManualResetEvent Gate = new ManualResetEvent(false);
            public ManualResetEvent Done = new ManualResetEvent(false);
            public IRequest Received;

            public IList<Type> DesiredRequests { get { return new List<Type>(); } }
            public bool IsDisposed { get { return false; } }

            public void ProcessRequest(IRequest request)
            {
                // Received is written only after the wait, so it stays null while Gate is unset.
                // If the 5000 ms run out, the request is stored anyway.
                Gate.WaitOne(5000);
                Received = request;
                Done.Set();
            }
        }


        public class Factory : IViewManagerFactory
        {
            /// <summary>
            /// Returns null: the test only checks that this same factory object is passed along and
            /// never calls it.
            /// </summary>
            public IViewManager CreateViewManager() { return null; }
        }


        // A DummyView that keeps the packets it is given.
        public class LibView : DummyView
        {
            public List<DataPacket> Received = new List<DataPacket>();

            public LibView(IRequestRouter requestRouter, IPublisher publisher) : base(requestRouter, publisher) { }

            /// <summary>
            /// Keeps each packet instead of dropping it, so the test can see which packets reached
            /// this view.
            /// </summary>
            public override void HandlePublishedData(DataPacket dataPacket) { Received.Add(dataPacket); }
        }


        // Main views A and B split side by side; tool views C and D in a list below them.
        public class LayoutViewManager : AbstractStandardViewManager
        {
            public LibView A, B, C, D;

            public LayoutViewManager(IRequestRouter requestRouter) : base(requestRouter, new StandardPublisher()) { }

            public ToolStrip MinimizeStrip { get { return minimizeStrip; } }
            public ToolStrip ToolViewStrip { get { return toolViewStrip; } }

            protected override void setupViewManager()
            {
                A = new LibView(this, this);
                B = new LibView(this, this);
                C = new LibView(this, this);
                D = new LibView(this, this);
                StandardViewManagerState state = new StandardViewManagerState();
                // A gets 30 percent of the width. The test later moves this splitter to half the
                // width and expects 50 here.
                state.MainLayout = new SplitLayoutNode(new ViewLayoutNode(A), new ViewLayoutNode(B), Orientation.Vertical, 30);
                // C takes 40 percent of the tool panel. D is built first, so C's constructor can
                // set D's Parent.
                state.ToolLayout = new LinkedListLayoutNode(C, new LinkedListLayoutNode(D, null, 50), 40);
                state.MainHeight = 60;
                state.Views.AddRange(new IView[] { A, B, C, D });
                SetViewManagerState(state);
            }

            protected override void viewSizeChanged(IView view, int splitPercentage) { }
            protected override void mainPanelHeightChanged(int height) { }
            protected override bool handledPublishedData(DataPacket dataPacket) { return false; }
            public override void Start() { }
        }


        public class Exporter : AbstractFileExporter
        {
            public string Filename;
            public IData Data;

            /// <summary>
            /// Stores its arguments and reports success, so the test can compare them with what it
            /// published.
            /// </summary>
            protected override bool exportData(string filename, IData data)
            {
                Filename = filename;
                Data = data;
                return true;
            }
        }


        public class SqlAccessor : AbstractODBCDataAccessor
        {
            public SqlAccessor(string connectionString) : base(connectionString) { }

            /// <summary>
            /// Exposes the protected executeCommand. The caller owns the returned reader and must
            /// close it.
            /// </summary>
            public OdbcDataReader Run(string sql) { return executeCommand(sql); }

            public override IList<Type> DesiredRequests { get { return new List<Type>(); } }
            protected override void processRequest(IRequest request) { }
            public override void Start() { }
        }


        [Test]
        public void RouteRequestTest()
        {
            StandardController controller = new StandardController();
            BlockingProcessor processor = new BlockingProcessor();
            controller.AddRequestRouting(typeof(ARequest), processor);
            ARequest request = new ARequest();

            // If RouteRequest ran the processor on this thread, it would block at the gate for
            // 5000 ms and then store the request, failing the IsNull check.
            controller.RouteRequest(request);

            // RouteRequest has returned while the processor still waits at its gate.
            Assert.IsNull(processor.Received, "RouteRequest waited for the processor.");
            // Opening the gate lets the processor finish, and Done waits up to 5000 ms for it to
            // store the request.
            processor.Gate.Set();
            Assert.IsTrue(processor.Done.WaitOne(5000), "The request never reached the processor.");
            Assert.AreSame(request, processor.Received);
        }


        [Test]
        public void AddNewViewManagerRequestTest()
        {
            PluginImplementation plugin = new PluginImplementation();
            RecordingRouter router = new RecordingRouter();
            // Init hands this router to the plug-in, so whatever the plug-in routes becomes
            // router.Last.
            plugin.Init(router, new StandardPublisher());
            Factory factory = new Factory();
            AddNewViewManagerRequest request = new AddNewViewManagerRequest();
            request[ViewManagerFactoryRequestParameter.NAME] = new ViewManagerFactoryRequestParameter(factory);

            plugin.ProcessRequest(request);

            // The plug-in should answer by routing an AddViewManagerRequest that carries its own
            // ID and this same factory.
            AddViewManagerRequest sent = router.Last as AddViewManagerRequest;
            Assert.IsNotNull(sent, "No AddViewManagerRequest was routed.");
            Assert.AreEqual(plugin.ID, sent[PluginIdRequestParameter.NAME].Data);
            Assert.AreSame(factory, sent[ViewManagerFactoryRequestParameter.NAME].Data);
        }


        private static ViewWrapper wrapperOf(IView view)
        {
            // Each view control sits two parents below its ViewWrapper, whose Controls[1] is the
            // ToolStrip the test clicks to minimize the view.
            return (ViewWrapper)((Control)view).Parent.Parent;
        }

        private static SplitContainer splitOf(IView view)
        {
            // Null when the wrapper is not in a SplitContainer, as when the view's sibling is
            // minimized and the view fills the panel alone.
            return wrapperOf(view).Parent.Parent as SplitContainer;
        }


        [Test]
        public void StandardViewManagerTest()
        {
            RecordingRouter router = new RecordingRouter();
            LayoutViewManager manager = new LayoutViewManager(router);
            manager.Size = new Size(400, 257);
            IViewManagerState state = manager.GetViewManagerState();

            SplitContainer mainSplit = splitOf(manager.A);
            Assert.IsNotNull(mainSplit, "A and B are not split.");
            Assert.AreSame(mainSplit, splitOf(manager.B));
            Assert.AreEqual(Orientation.Vertical, mainSplit.Orientation);
            SplitContainer toolSplit = splitOf(manager.C);
            Assert.IsNotNull(toolSplit, "C and D are not split.");
            Assert.AreSame(toolSplit, splitOf(manager.D));
            Assert.AreEqual(2, manager.ToolViewStrip.Items.Count);

            // Moved splitters are kept as percentages.
            mainSplit.SplitterDistance = mainSplit.Width / 2;
            // Half of the width is 50 percent, which replaces the 30 set in setupViewManager.
            Assert.AreEqual(50, ((SplitLayoutNode)state.MainLayout).SplitterDistance);
            toolSplit.SplitterDistance = toolSplit.Width / 4;
            // A quarter of the width is 25 percent, which replaces C's 40.
            Assert.AreEqual(25, ((LinkedListLayoutNode)state.ToolLayout).Width);
            // Three parents up from the tool split is the split between the main and tool panels.
            // Moving it to half its height turns MainHeight from 60 into 50.
            SplitContainer outerSplit = (SplitContainer)toolSplit.Parent.Parent.Parent;
            outerSplit.SplitterDistance = outerSplit.Height / 2;
            Assert.AreEqual(50, state.MainHeight);

            // A main view minimizes to the minimize strip, and its button restores it.
            ((ToolStrip)wrapperOf(manager.A).Controls[1]).Items[0].PerformClick();
            Assert.IsTrue(manager.A.Minimized, "A not minimized.");
            // The strip holds one button per minimized main view, and restoring a view removes its
            // button again.
            Assert.AreEqual(1, manager.MinimizeStrip.Items.Count);
            Assert.IsNull(splitOf(manager.B), "B does not fill the view panel.");
            manager.MinimizeStrip.Items[0].PerformClick();
            Assert.IsFalse(manager.A.Minimized);
            Assert.AreEqual(0, manager.MinimizeStrip.Items.Count);
            Assert.AreSame(splitOf(manager.A), splitOf(manager.B));
            // With both minimized, restoring one leaves one button.
            ((ToolStrip)wrapperOf(manager.A).Controls[1]).Items[0].PerformClick();
            ((ToolStrip)wrapperOf(manager.B).Controls[1]).Items[0].PerformClick();
            // The first click restores one of the two views and leaves the other view's button.
            // The second click restores that view, and A and B share a split again.
            manager.MinimizeStrip.Items[0].PerformClick();
            Assert.AreEqual(1, manager.MinimizeStrip.Items.Count);
            manager.MinimizeStrip.Items[0].PerformClick();
            Assert.AreSame(splitOf(manager.A), splitOf(manager.B));

            // A tool view's strip button minimizes it and restores it.
            manager.ToolViewStrip.Items[0].PerformClick();
            // The first strip item belongs to C, the head of the tool list, so C is the view that
            // minimizes.
            Assert.IsTrue(manager.C.Minimized, "C not minimized.");
            Assert.IsNull(splitOf(manager.D), "D does not fill the tool panel.");
            manager.ToolViewStrip.Items[0].PerformClick();
            Assert.IsFalse(manager.C.Minimized);
            Assert.IsNotNull(splitOf(manager.C));

            // Views get only the data that answers their own manager's requests, on the UI
            // thread, though it is published on another as the controller routes requests.
            manager.RouteRequest(new ARequest());
            // router.Last is the request as the manager passed it on. A packet carrying its
            // RequesterID answers that request, while the packet with a fresh GUID does not.
            DataPacket packet = new DataPacket(new DData(), router.Last.RequesterID);
            // Reading Handle creates the window handle on this thread, so the worker's calls have
            // a thread to be marshalled to.
            Assert.AreNotEqual(IntPtr.Zero, manager.Handle);
            // onWorker joins the worker, but any delivery it posted runs only when pumpUntil pumps
            // messages here.
            onWorker(delegate()
            {
                manager.HandlePublishedData(new DataPacket(new DData(), Guid.NewGuid().ToString()));
                manager.HandlePublishedData(packet);
            });
            Assert.IsTrue(pumpUntil(delegate() { return manager.A.Received.Count > 0; }), "No data reached A.");
            // Exactly one packet arrived: the matching one, not the stray.
            Assert.AreEqual(new DataPacket[] { packet }, manager.A.Received.ToArray());
        }


        [Test]
        public void AbstractFileExporterTest()
        {
            StandardPublisher publisher = new StandardPublisher();
            Exporter exporter = new Exporter();
            // Subscribing to each type the exporter asks for lets the publisher hand it the
            // container.
            foreach (Type type in exporter.DesiredSubscriptions)
            {
                publisher.Subscribe(exporter, type);
            }
            DData payload = new DData();

            publisher.PublishData(new DataPacket(new ExportContainer(payload, "out.txt", "*.txt"), null));

            Assert.AreEqual("out.txt", exporter.Filename);
            // exportData receives the container's file name and its payload, not the container
            // itself.
            Assert.AreSame(payload, exporter.Data);
        }


        [Test]
        public void AbstractODBCDataAccessorTest()
        {
            // A GUID file name in the temp folder keeps test runs apart, and the finally block
            // deletes the file even when an assert fails.
            string database = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            try
            {
                // Needs an ODBC driver registered under the name SQLite3 on the test machine.
                using (SqlAccessor accessor = new SqlAccessor("Driver={SQLite3};Database=" + database))
                {
                    Assert.AreEqual(ConnectionState.Open, accessor.GetDBConnectionStatus());
                    // Statements that return no rows have their readers closed at once.
                    accessor.Run("CREATE TABLE t (n INTEGER, s TEXT)").Close();
                    accessor.Run("INSERT INTO t VALUES (1, 'one')").Close();
                    accessor.Run("INSERT INTO t VALUES (2, 'two')").Close();

                    List<string> rows = new List<string>();
                    using (OdbcDataReader reader = accessor.Run("SELECT n, s FROM t ORDER BY n"))
                    {
                        while (reader.Read())
                        {
                            rows.Add(reader.GetInt32(0) + " " + reader.GetString(1));
                        }
                    }
                    // ORDER BY n fixes the row order, so the result compares as "1 one" and then
                    // "2 two".
                    Assert.AreEqual(new string[] { "1 one", "2 two" }, rows.ToArray());
                    accessor.Dispose();
                    Assert.IsTrue(accessor.IsDisposed);
                }
            }
            finally
            {
                File.Delete(database);
            }
        }


        [Test]
        public void StandardAppOptionsCommandLineTest()
        {
            StandardAppOptions options = new StandardAppOptions();
            options.EnableLoggingView = false;

            // Only the flag's command-line name is given, and that turns the option from false to
            // true.
            options.ProcessArgs(new string[] { "--enableLoggingView" });

            Assert.IsTrue(options.EnableLoggingView);
            options.EnableLoggingView = false;
        }


        private static bool pumpUntil(Func<bool> condition)
        {
            // Runs at most 500 rounds of 10 ms, about five seconds. Each round handles queued
            // messages, including calls marshalled from a worker, before the condition is checked
            // again.
            for (int i = 0; i < 500 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return condition();
        }

        private static void onWorker(ThreadStart work)
        {
            // Join waits for the work itself, while anything the work posted to this thread waits
            // for pumpUntil.
            Thread worker = new Thread(work);
            worker.Start();
            worker.Join();
        }


        [Test]
        public void ProgressFormsFromWorkerThreadTest()
        {
            ProgressBarForm progress = new ProgressBarForm();
            SynchronizationProgressBarForm sync = new SynchronizationProgressBarForm();
            // The forms make their handles on this thread, so the worker's calls must be
            // marshalled here.
            Assert.IsTrue(progress.IsHandleCreated);
            Assert.IsTrue(sync.IsHandleCreated);

            // Visibility is checked only after pumping, because the worker's calls take effect on
            // this thread.
            onWorker(delegate() { progress.ShowWithInvokeCheck(); sync.ShowWithInvokeCheck(); });
            Assert.IsTrue(pumpUntil(delegate() { return progress.Visible && sync.Visible; }), "Not shown.");

            onWorker(delegate() { progress.HideWithInvokeCheck(); sync.HideWithInvokeCheck(); });
            Assert.IsTrue(pumpUntil(delegate() { return !progress.Visible && !sync.Visible; }), "Not hidden.");

            progress.Dispose();
            sync.Dispose();
        }
    }
}
