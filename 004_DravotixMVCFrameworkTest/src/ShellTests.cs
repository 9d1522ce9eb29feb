/*
 * Tests drive the shell's MainForm and the Application Information plug-in from the outside,
 * reaching private fields and handlers by name through reflection. A set-up fixture adds an
 * AssemblyResolve handler that finds MVCShell.exe and ApplicationInfoPlugin.dll in the base
 * directory or one of its parents. ShellTests builds a temporary plug-in folder holding a copy of
 * the test plug-in once per fixture, points the shell's settings at it before each test and
 * disposes every open form after each. Shell work that is queued on the message loop is awaited
 * with Pump, which runs DoEvents until a condition holds or ten seconds pass. The static helpers
 * Settings, Field, Pump and List are shared with ShellToolsTests.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using ApplicationInfoPlugin;
using ApplicationInfoPlugin.Views;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Controller;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.Plugin;
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.TestPlugin.ViewManager;
using Dravotix.MVCFramework.ViewManager;
using Dravotix.MVCShell;
using MVCPluginLib.Data;

namespace Dravotix.MVCFramework.Test
{
    /// <summary>
    /// run-tests.sh keeps MVCShell.exe and ApplicationInfoPlugin.dll out of the test folder (the
    /// plug-in tests count plug-ins there): they load from the build output above it, through a
    /// handler added before any fixture, so before those of the plug-in sources.
    /// </summary>
    [SetUpFixture]
    public class ShellAssemblies
    {
        /// <summary>
        /// In a SetUpFixture this SetUp runs once, before any fixture in the namespace, so the
        /// handler is in place before a test first touches MainForm or the plug-in types.
        /// </summary>
        [SetUp]
        public void AddResolver()
        {
            // The runtime raises AssemblyResolve only after its normal probing fails; returning
            // null from the handler leaves that failure to stand.
            AppDomain.CurrentDomain.AssemblyResolve += delegate(object sender, ResolveEventArgs e)
            {
                // AssemblyName drops version, culture and key from the requested display name,
                // leaving the simple name, such as "MVCShell".
                string name = new AssemblyName(e.Name).Name;
                // The shell is an executable, so its file is MVCShell.exe; any other name maps to
                // name plus ".dll", such as ApplicationInfoPlugin.dll.
                string file = name == "MVCShell" ? "MVCShell.exe" : name + ".dll";
                // Walks up from the base directory one parent at a time until Parent is null at
                // the root, so the nearest folder holding the file wins.
                for (DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); dir != null; dir = dir.Parent)
                    if ((name == "MVCShell" || name == "ApplicationInfoPlugin") && File.Exists(Path.Combine(dir.FullName, file)))
                        return Assembly.LoadFrom(Path.Combine(dir.FullName, file));
                // Reached for any other assembly name, and for the two names when no folder up to
                // the root holds the file.
                return null;
            };
        }
    }

    /// <summary>
    /// The shell's jobs S1-S6 through MainForm and the Application Information plug-in, on a
    /// plug-in folder holding a copy of the test plug-in.
    /// </summary>
    [TestFixture]
    public class ShellTests : FailOnErrorLoggingTestFixture
    {
        /// <summary>
        /// The test plug-in's ID, which is the form the shell stores in the LoadedPlugins setting.
        /// </summary>
        private const string TEST_PLUGIN = "Dravotix.MVCFramework.TestPlugin";
        /// <summary>
        /// A unique temporary folder per fixture run; the GUID in "N" format keeps runs from
        /// colliding.
        /// </summary>
        private string workDirectory;

        /// <summary>
        /// Runs once before the fixture's tests. The plug-in is copied into "My Plugins/Test", one
        /// level below the folder the shell is pointed at.
        /// </summary>
        [TestFixtureSetUp]
        public void PreparePluginFolder()
        {
            workDirectory = Path.Combine(Path.GetTempPath(), "ShellTests" + Guid.NewGuid().ToString("N"));
            string pluginFolder = Path.Combine(workDirectory, "My Plugins", "Test");
            Directory.CreateDirectory(pluginFolder);
            // The location of the assembly that defines DummyViewManager, which is the test
            // plug-in.
            string plugin = typeof(DummyViewManager).Assembly.Location;
            File.Copy(plugin, Path.Combine(pluginFolder, Path.GetFileName(plugin)));
            // Fonts are set up here, not by the shell's two UI threads at once.
            new Form().Dispose();
        }

        /// <summary>
        /// Recursive delete of the whole work folder, run once after the last test.
        /// </summary>
        [TestFixtureTearDown]
        public void RemovePluginFolder() { Directory.Delete(workDirectory, true); }

        /// <summary>
        /// Every test starts from the temporary plug-in folder with no stored selection, so a
        /// selection saved by S3 does not carry over into a later test.
        /// </summary>
        [SetUp]
        public void ResetSettings()
        {
            Settings["PluginDirectory"] = Path.Combine(workDirectory, "My Plugins");
            Settings["LoadedPlugins"] = null;
        }

        [TearDown]
        public void CloseShells()
        {
            // The shells, and the windows their views opened.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                form.Dispose();
        }

        /// <summary>
        /// The shell's settings class is looked up by name in MainForm's assembly, and its static
        /// Default property is read with a null target. Writes through the indexer change the same
        /// instance the shell reads.
        /// </summary>
        internal static ApplicationSettingsBase Settings
        {
            get { return (ApplicationSettingsBase)typeof(MainForm).Assembly.GetType("Dravotix.MVCShell.Properties.Settings").GetProperty("Default").GetValue(null); }
        }

        /// <summary>
        /// Reads a non-public instance field declared on the object's runtime type. An unknown name
        /// makes GetValue throw NullReferenceException; a wrong T throws InvalidCastException.
        /// </summary>
        internal static T Field<T>(object o, string name)
        {
            return (T)o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        /// <summary>
        /// Checks done(), runs DoEvents and sleeps 10 ms, and repeats for up to ten seconds. The
        /// assert calls done() once more, so a condition met on the final pass still succeeds.
        /// </summary>
        internal static void Pump(Func<bool> done)
        {
            for (DateTime end = DateTime.Now.AddSeconds(10); !done() && DateTime.Now < end; Thread.Sleep(10))
                Application.DoEvents();
            Assert.IsTrue(done(), "timed out");
        }

        /// <summary>Shows a new shell and waits for the built-in plug-in's menu entries.</summary>
        private Form StartShell()
        {
            // The constructor's argument becomes the window title, as S1 checks.
            MainForm shell = new MainForm("MVC Shell");
            shell.Show();
            // Two entries under View mark the built-in plug-in as started; S5 finds "Log Window"
            // and "IData and IRequest Table" there.
            Pump(delegate { return Menu(shell, "View") != null && Menu(shell, "View").DropDownItems.Count == 2; });
            return shell;
        }

        private static ToolStripMenuItem Menu(Form shell, string name)
        {
            // Searches only the top-level items; a match that is not a ToolStripMenuItem also
            // gives null.
            return Find(shell.MainMenuStrip.Items, name) as ToolStripMenuItem;
        }

        private static ToolStripItem Find(ToolStripItemCollection items, string text)
        {
            // The first item whose text matches exactly is returned, or null if none matches.
            foreach (ToolStripItem item in items)
                if (item.Text == text)
                    return item;
            return null;
        }

        internal static CheckedListBox List(Form shell, string control)
        {
            // The named PluginControl field, "flyoutPluginControl" or "windowPluginControl", holds
            // the checked list as its first child.
            return (CheckedListBox)Field<PluginControl>(shell, control).Controls[0];
        }

        private static TabControl Tabs(Form shell)
        {
            // The search is recursive, and indexing [0] throws if no control has that name.
            return (TabControl)shell.Controls.Find("tabControl", true)[0];
        }

        [Test]
        public void S1StartTest()
        {
            // An empty PluginDirectory makes the shell fill in "My Plugins" under the current
            // directory, so the current directory is pointed at the work folder first.
            string current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = workDirectory;
            Settings["PluginDirectory"] = "";
            try
            {
                Form shell = StartShell();
                Assert.AreEqual(Path.Combine(workDirectory, "My Plugins"), Settings["PluginDirectory"]);
                Assert.AreEqual("MVC Shell", shell.Text);
                Assert.IsNotNull(Menu(shell, "File"));
                Assert.IsNotNull(Menu(shell, "Tools"));
                Assert.IsTrue(Menu(shell, "Help").Visible);
            }
            finally
            {
                // Restored in finally, so a failed assert cannot leave later tests running in the
                // work folder.
                Environment.CurrentDirectory = current;
            }
        }

        [Test]
        public void S2PluginListTest()
        {
            Form shell = StartShell();
            // The flyout list already shows the plug-in that was copied in set-up.
            Assert.AreEqual("Test Plug-in", List(shell, "flyoutPluginControl").Items[0].ToString());
            // Clicking the Plugins menu item shows the separate window form with its own list.
            Field<ToolStripMenuItem>(shell, "pluginsToolStripMenuItem").PerformClick();
            Form window = Field<Form>(shell, "windowPluginControlForm");
            Assert.IsTrue(window.Visible);
            Assert.AreEqual("Available Plugins", window.Text);
            Assert.AreEqual("Test Plug-in", List(shell, "windowPluginControl").Items[0].ToString());
        }

        [Test]
        public void S3SelectPluginTest()
        {
            Form shell = StartShell();
            // Checking the plug-in in the window list opens its tab and also checks it in the
            // flyout list, so the two lists stay in step.
            List(shell, "windowPluginControl").SetItemChecked(0, true);
            Assert.AreEqual(1, Tabs(shell).TabPages.Count);
            Assert.AreEqual("Test Plug-in", Tabs(shell).TabPages[0].Text);
            Assert.IsTrue(List(shell, "flyoutPluginControl").GetItemChecked(0));
            // Closing at exit stores the selection; the next shell selects it again.
            shell.GetType().GetMethod("MainForm_FormClosing", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(shell, new object[] { shell, new FormClosingEventArgs(CloseReason.ApplicationExitCall, false) });
            // The setting holds plug-in IDs as an ArrayList.
            Assert.Contains(TEST_PLUGIN, (System.Collections.ArrayList)Settings["LoadedPlugins"]);
            // A new shell reads the stored selection at start and opens the tab again.
            Form next = StartShell();
            Assert.AreEqual(1, Tabs(next).TabPages.Count);
            Assert.IsTrue(List(next, "windowPluginControl").GetItemChecked(0));
            // The restored selection is stored once again, not twice.
            next.GetType().GetMethod("MainForm_FormClosing", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(next, new object[] { next, new FormClosingEventArgs(CloseReason.ApplicationExitCall, false) });
            // Exactly one entry: the restored selection is not added to the list it came from.
            Assert.AreEqual(new object[] { TEST_PLUGIN }, ((System.Collections.ArrayList)Settings["LoadedPlugins"]).ToArray());

            // A list finds the plug-in by ID, not the first one whose name starts with its name.
            PluginControl control = new PluginControl();
            // "Plug-in" is a prefix of "Plug-in Two", which is listed first, so a prefix match
            // would check index 0 rather than 1.
            NamedPlugin plugin = new NamedPlugin("Plug-in");
            control.SetPluginSource(new PluginList { new NamedPlugin("Plug-in Two"), plugin });
            control.SelectPlugin(plugin, false);
            Assert.AreEqual(new object[] { 1 }, ((CheckedListBox)control.Controls[0]).CheckedIndices.Cast<int>().ToArray());
        }

        /// <summary>
        /// ID and DisplayName return the same given string, so two instances differ only by that
        /// name.
        /// </summary>
        private class NamedPlugin : PluginImplementation
        {
            private string name;
            public NamedPlugin(string name) { this.name = name; }
            public override string ID { get { return name; } }
            public override string DisplayName { get { return name; } }
        }

        /// <summary>
        /// The list serves as its own plug-in source: AvailablePlugins returns the list itself.
        /// </summary>
        private class PluginList : List<IPlugin>, IPluginSource
        {
            public IList<IPlugin> AvailablePlugins { get { return this; } }
        }

        [Test]
        public void S4DeselectPluginTest()
        {
            Form shell = StartShell();
            CheckedListBox flyout = List(shell, "flyoutPluginControl");
            // Checking and then unchecking in the flyout closes the tab and clears the window
            // list's check.
            flyout.SetItemChecked(0, true);
            flyout.SetItemChecked(0, false);
            Assert.AreEqual(0, Tabs(shell).TabPages.Count);
            Assert.IsFalse(List(shell, "windowPluginControl").GetItemChecked(0));
            // Checked again so that a tab exists for the close-button path.
            flyout.SetItemChecked(0, true);
            // The tab's close button, on the strip above the view manager.
            ((ToolStrip)Tabs(shell).TabPages[0].Controls[1]).Items[0].PerformClick();
            // Closing the tab with its button also unchecks the plug-in in the flyout.
            Assert.AreEqual(0, Tabs(shell).TabPages.Count);
            Assert.IsFalse(flyout.GetItemChecked(0));
        }

        [Test]
        public void S5ApplicationInformationTest()
        {
            // The router records each routed request in order, and the asserts read them by index.
            TestRouter router = new TestRouter();
            ApplicationInfoPluginImplementation plugin = new ApplicationInfoPluginImplementation();
            plugin.Init(router, new StandardPublisher());
            plugin.Start();
            // Request 0 is the About accessor, tagged "Help"; request 2 is the persistent view
            // placed under "View".
            AddApplicationLevelFeatureAccessorRequest about = (AddApplicationLevelFeatureAccessorRequest)router.Requests[0];
            Assert.AreEqual("Help", about.Tag);
            Assert.AreEqual("View", ((AddPersistentViewRequest)router.Requests[2]).CategoryName);
            // Calling the About accessor's delegate is expected to route a fourth request, an
            // AddViewRequest whose constructor builds an AboutBoxView.
            about.AccessFeatureDelegate();
            Assert.IsInstanceOf<AboutBoxView>(((AddViewRequest)router.Requests[3]).ViewConstructor());
            // In the shell: one log window, showing published log messages.
            Form shell = StartShell();
            ToolStripItem logWindow = Find(Menu(shell, "View").DropDownItems, "Log Window");
            // The persistent view forms sit in a list sorted by key; the first one is taken before
            // the menu item is clicked.
            Form form = Field<SortedList<string, Form>>(shell, "persistentViewForms").Values[0];
            // Two clicks still leave the window visible: a second click does not hide it.
            logWindow.PerformClick();
            logWindow.PerformClick();
            Assert.IsTrue(form.Visible);
            LogViewer viewer = (LogViewer)form.Controls[0];
            // The message is published through the shell's own controller, and the viewer's text
            // is then polled with Pump rather than checked at once.
            Field<StandardController>(shell, "controller").PublishData(new DataPacket(new LogMessageData("hello log"), null));
            Pump(delegate { return viewer.Controls[0].Text.Contains("hello log"); });
            Find(Menu(shell, "Help").DropDownItems, "About").PerformClick();
            Pump(delegate { return FindView<AboutBoxView>() != null; });
            Find(Menu(shell, "View").DropDownItems, "IData and IRequest Table").PerformClick();
            Pump(delegate { return FindView<DataAndRequestViewer>() != null; });
        }

        private static T FindView<T>() where T : Control
        {
            // The first open form whose first child is a T, or null when no form has one.
            foreach (Form form in Application.OpenForms)
                if (form.Controls.Count > 0 && form.Controls[0] is T)
                    return (T)form.Controls[0];
            return null;
        }

        [Test]
        public void S6RequestsTest()
        {
            MainForm shell = (MainForm)StartShell();
            int clicks = 0;
            // A ToolStrip-type accessor becomes the last top-level item of the main menu strip,
            // which is clicked next.
            shell.ProcessRequest(new AddApplicationLevelFeatureAccessorRequest("Tool", null, null, null, delegate { clicks++; }, FeatureAccessorType.ToolStrip));
            shell.MainMenuStrip.Items[shell.MainMenuStrip.Items.Count - 1].PerformClick();
            // A drop-down accessor with the category "Extras" gets an "Extras" menu, and "Item" is
            // its first entry.
            shell.ProcessRequest(new AddApplicationLevelFeatureAccessorRequest("Item", "Extras", null, null, delegate { clicks++; }, FeatureAccessorType.ToolStripDropDownButton));
            Menu(shell, "Extras").DropDownItems[0].PerformClick();
            Assert.AreEqual(2, clicks);
            LogViewer view = null;
            // The lambda stores the view it builds, so the test can check that the request showed
            // it in a visible form.
            shell.ProcessRequest(new AddViewRequest(delegate { return view = new LogViewer(); }));
            Assert.IsTrue(view.FindForm().Visible);
            LogViewer persistent = null;
            shell.ProcessRequest(new AddPersistentViewRequest(delegate { return persistent = new LogViewer(); }, "Persistent", "Extras"));
            // Entry 1 of "Extras" follows "Item"; the second click leaves the window shown.
            Menu(shell, "Extras").DropDownItems[1].PerformClick();
            Menu(shell, "Extras").DropDownItems[1].PerformClick();
            Assert.IsTrue(persistent.FindForm().Visible);
            // Closed by the user, it comes back on the next click.
            persistent.FindForm().Close();
            Menu(shell, "Extras").DropDownItems[1].PerformClick();
            Assert.IsTrue(persistent.FindForm().Visible);
            // Checking the plug-in gives the first tab, and the AddViewManagerRequest carrying the
            // plug-in's ID adds a second.
            List(shell, "windowPluginControl").SetItemChecked(0, true);
            AddViewManagerRequest addViewManager = new AddViewManagerRequest();
            addViewManager[ViewManagerFactoryRequestParameter.NAME] = new ViewManagerFactoryRequestParameter(new DummyFactory());
            addViewManager[PluginIdRequestParameter.NAME] = new PluginIdRequestParameter(TEST_PLUGIN);
            shell.ProcessRequest(addViewManager);
            Assert.AreEqual(2, Tabs(shell).TabPages.Count);
            Thread ranOn = null;
            GUIThreadExecutionRequest onGuiThread = new GUIThreadExecutionRequest(delegate { ranOn = Thread.CurrentThread; });
            // The request is made from a pool thread; Pump lets the queued call run, and the
            // assert requires that it ran on the test thread, which owns the forms.
            ThreadPool.QueueUserWorkItem(delegate { shell.ProcessRequest(onGuiThread); });
            Pump(delegate { return ranOn != null; });
            Assert.AreSame(Thread.CurrentThread, ranOn);
        }

        private class DummyFactory : IViewManagerFactory
        {
            /// <summary>
            /// A DummyViewManager built with both arguments null.
            /// </summary>
            public IViewManager CreateViewManager() { return new DummyViewManager(null, null); }
        }

        private class TestRouter : TestRequestRouter
        {
            /// <summary>
            /// Exposes the base class's recorded requests.
            /// </summary>
            public List<IRequest> Requests { get { return AllRoutedRequests; } }
        }
    }
}
