/*
 * Tests the shell's flyout pinning, options dialog, plug-in update, plug-in reset, logging, help
 * and tray behaviour, mostly by calling MainForm's private handlers through reflection. Each test
 * gets a fresh temporary work folder whose "My Plugins" subfolder is set as PluginDirectory with
 * no stored selection; teardown disposes every open form, turns SyncPlugins off and deletes the
 * work folder. ShellTests' Settings, Field, Pump and List helpers are used through the alias S.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using NUnit.Framework;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Plugin;
using Dravotix.MVCFramework.TestPlugin.ViewManager;
using Dravotix.MVCFramework.View;
using Dravotix.MVCShell;
using Dravotix.Obnotro.AMR;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using S = Dravotix.MVCFramework.Test.ShellTests;

namespace Dravotix.MVCFramework.Test
{
    /// <summary>
    /// The shell's jobs S7-S13, without the update and reset questions (message boxes).
    /// </summary>
    [TestFixture]
    public class ShellToolsTests
    {
        /// <summary>
        /// The plugins folder is not created here; CopyTestPlugin creates it, along with its Test
        /// subfolder, only for the tests that need it.
        /// </summary>
        private string work, plugins;

        [SetUp]
        public void MakeFolders()
        {
            work = Path.Combine(Path.GetTempPath(), "Tools" + Guid.NewGuid());
            plugins = Path.Combine(work, "My Plugins");
            Directory.CreateDirectory(work);
            S.Settings["PluginDirectory"] = plugins;
            S.Settings["LoadedPlugins"] = null;
        }

        [TearDown]
        public void CloseShells()
        {
            foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                form.Dispose();
            // S8 turns sync on.
            S.Settings["SyncPlugins"] = false;
            Directory.Delete(work, true);
        }

        /// <summary>
        /// Shows a new shell and waits until its plug-in list control exists, which Loaded takes as
        /// the sign that start-up is done.
        /// </summary>
        private static Form Start()
        {
            MainForm shell = new MainForm("MVC Shell");
            shell.Show();
            return Loaded(shell);
        }

        private static Form Loaded(Form shell)
        {
            // Pump fails the test if the field is still null after ten seconds.
            S.Pump(delegate { return S.Field<PluginControl>(shell, "flyoutPluginControl") != null; });
            return shell;
        }

        private static void Call(object o, string method, params object[] args)
        {
            // Invokes a non-public instance method by name with the arguments as given; event
            // handlers therefore get null senders and event data. An exception thrown inside
            // arrives wrapped in TargetInvocationException.
            o.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        private static void Pin(Control wrapper)
        {
            // Runs the wrapper's pushpin click handler; pinning and unpinning alternate with each
            // call, as S7 shows.
            Call(wrapper, "pushpinBtn_Click", null, null);
        }

        /// <summary>
        /// Binds the shell's non-public handler, found by name, to a public event of source; the
        /// two signatures must match or CreateDelegate throws.
        /// </summary>
        private static void Hook(object source, string name, object shell, string method)
        {
            EventInfo e = source.GetType().GetEvent(name);
            e.AddEventHandler(source, Delegate.CreateDelegate(e.EventHandlerType, shell, method));
        }

        private static void CopyTestPlugin(string folder)
        {
            string plugin = typeof(DummyViewManager).Assembly.Location;
            // CreateDirectory also creates any missing parents, such as "My Plugins" itself.
            Directory.CreateDirectory(folder = Path.Combine(folder, "Test"));
            File.Copy(plugin, Path.Combine(folder, Path.GetFileName(plugin)));
        }

        [Test]
        public void S7FlyoutTest()
        {
            Form shell = Start();
            FlyoutToolStrip strip = S.Field<FlyoutToolStrip>(shell, "flyoutToolStrip1");
            strip.AddFlyoutControl("Second", new Panel());
            // The shell's own flyout control comes first and "Second" comes second.
            Control[] wrappers = S.Field<Dictionary<ToolStripButton, Control>>(strip, "controls").Values.ToArray();
            Control first = wrappers[0], second = wrappers[1];
            // Hovering the first button slides its wrapper out; Pump waits until its left edge has
            // passed the strip's right edge.
            Call(strip, "flyOutBtn_MouseEnter", strip.Items[0], null);
            S.Pump(delegate { return first.Left >= strip.Right; });
            Panel main = S.Field<Panel>(shell, "mainPanel");
            TabControl tabs = S.Field<TabControl>(shell, "tabControl");
            // Pinning the first wrapper puts it in a SplitContainer in the main panel, with the
            // tabs in Panel2.
            Pin(first);
            SplitContainer split = (SplitContainer)main.Controls[0];
            Assert.AreSame(first, split.Panel1.Controls[0]);
            Assert.AreSame(tabs, split.Panel2.Controls[0]);
            // A second pinned wrapper nests another split inside Panel1, placing itself in the
            // nested Panel2.
            Pin(second);
            SplitContainer nested = (SplitContainer)split.Panel1.Controls[0];
            Assert.AreSame(second, nested.Panel2.Controls[0]);
            // Unpinning in reverse order undoes each split, so the tabs end up directly in the
            // main panel again.
            Pin(second);
            Assert.AreSame(first, split.Panel1.Controls[0]);
            Pin(first);
            Assert.AreSame(tabs, main.Controls[0]);
        }

        [Test]
        public void S8OptionsTest()
        {
            OptionsDialog dialog = new OptionsDialog();
            dialog.Show();
            // Both passes enter the same values: Cancel leaves SyncPlugins false, while OK stores
            // true and the update folder.
            foreach (string button in new string[] { "cancelButton", "okButton" })
            {
                dialog.Controls["pluginUpdateDirectoryTextBox"].Text = work;
                ((CheckBox)dialog.Controls["syncPluginsCheckBox"]).Checked = true;
                ((Button)dialog.Controls[button]).PerformClick();
                Assert.AreEqual(button == "okButton", S.Settings["SyncPlugins"]);
            }
            Assert.AreEqual(work, S.Settings["PluginUpdateDirectory"]);
        }

        [Test]
        public void S9UpdateTest()
        {
            string source = Path.Combine(work, "Updates");
            CopyTestPlugin(source);
            // Not shown (Shown would ask first), so the splash is ended here.
            MainForm shell = new MainForm("MVC Shell");
            // Without Show the splash thread would keep running, so it is aborted here.
            S.Field<Thread>(shell, "splashThread").Abort();
            StandardPluginUpdater updater = new StandardPluginUpdater(source, plugins);
            // The plug-in is present in the source but not in the plugins folder, so an update is
            // needed.
            Assert.IsTrue(updater.UpdateRequired);
            // Each public event of the updater is wired to the shell handler named "updater_" plus
            // the event name, as the shell would wire it.
            foreach (EventInfo e in updater.GetType().GetEvents())
                Hook(updater, e.Name, shell, "updater_" + e.Name);
            BackgroundWorker worker = new BackgroundWorker();
            Hook(worker, "DoWork", shell, "updateWorker_DoWork");
            Hook(worker, "RunWorkerCompleted", shell, "updateWorker_RunWorkerCompleted");
            // The worker receives the updater as its argument; Loaded then waits for the plug-in
            // list, after which the copied plug-in must be listed and the progress title must read
            // 100%.
            worker.RunWorkerAsync(updater);
            Loaded(shell);
            Assert.AreEqual("Test Plug-in", S.List(shell, "flyoutPluginControl").Items[0].ToString());
            Assert.AreEqual("Synchronizing Files: 100%", S.Field<Form>(shell, "syncProgressForm").Text);
        }

        [Test]
        public void S10ResetPluginsTest()
        {
            CopyTestPlugin(plugins);
            // With the flag set, start-up empties the plugins folder and clears the flag.
            S.Settings["ClearPlugins"] = true;
            Start();
            Assert.IsEmpty(Directory.GetFileSystemEntries(plugins));
            Assert.IsFalse((bool)S.Settings["ClearPlugins"]);
        }

        [Test]
        public void S11LoggingTest()
        {
            // The argument turns on the logging view, which adds a "Logging View" flyout button.
            new StandardAppOptions().ProcessArgs(new string[] { "--enableLoggingView" });
            try
            {
                Assert.IsNotNull(S.Field<ToolStrip>(Start(), "flyoutToolStrip1").Items["Logging View"]);
                new LoggingViewTraceListener().TraceData(null, "General", TraceEventType.Information, 0, "hello");
                // The traced text must reach the newest logging view.
                S.Pump(delegate { return StandardAppOptions.GetLoggingViews().Last().Controls[0].Text.Contains("hello"); });
            }
            finally
            {
                // Turned off again in finally, so later shells start without the logging view.
                new StandardAppOptions().EnableLoggingView = false;
            }
            // Priority 75 and up: a dialog, here on a pool thread.
            ErrorDialogTraceListener listener = new ErrorDialogTraceListener();
            listener.Formatter = new TextFormatter();
            LogEntry entry = new LogEntry { Priority = 75 };
            // The task is waited on only after the dialog has been found and closed.
            Task shown = Task.Run(() => listener.TraceData(null, "Error", TraceEventType.Error, 0, entry));
            Form dialog = null;
            S.Pump(delegate { return (dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "Error Encountered")) != null; });
            // Close is invoked on the dialog's own thread.
            dialog.Invoke(new MethodInvoker(dialog.Close));
            shown.Wait();
            // "Default Policy" shows plain messages.
            StringWriter text = new StringWriter();
            new UserFriendlyExceptionFormatter(text, new Exception("outer", new Exception("inner"))).Format();
            // Each message is followed by a newline, the outer one first.
            Assert.AreEqual(string.Format("outer{0}inner{0}", Environment.NewLine), text.ToString());
        }

        [Test]
        public void S12HelpTest()
        {
            // Mono hands the file to MONO_HELP_VIEWER.
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", "touch");
            // The touch viewer creates MVCShell.chm in the current directory, and Pump waits for
            // that file.
            S.Field<ToolStripMenuItem>(Start(), "helpTopicsToolStripMenuItem2").PerformClick();
            S.Pump(delegate { return File.Exists("MVCShell.chm"); });
            // The file and the variable are removed so that later tests see neither.
            File.Delete("MVCShell.chm");
            Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", null);
        }

        [Test]
        public void S13TrayTest()
        {
            CopyTestPlugin(plugins);
            // The saved size and state come back at start.
            S.Settings["WindowSize"] = new Size(500, 400);
            S.Settings["WindowState"] = FormWindowState.Maximized;
            MainForm shell = new MainForm("MVC Shell");
            // Read before Show: under Mono without a window manager the shown state is Normal.
            Size size = shell.Size;
            FormWindowState state = shell.WindowState;
            shell.Show();
            Loaded(shell);
            Assert.AreEqual(new Size(500, 400), size);
            Assert.AreEqual(FormWindowState.Maximized, state);
            S.List(shell, "flyoutPluginControl").SetItemChecked(0, true);
            // Closing only minimizes (needs a window manager: not checked).
            shell.Close();
            // A double-click on the tray icon shows the window again.
            Call(shell, "notifyIcon1_MouseDoubleClick", null, null);
            Assert.IsTrue(shell.Visible);
            // Closing at exit stores the loaded plug-in and the current window state, which is
            // Normal here.
            Call(shell, "MainForm_FormClosing", shell, new FormClosingEventArgs(CloseReason.ApplicationExitCall, false));
            Assert.Contains("Dravotix.MVCFramework.TestPlugin", (System.Collections.ArrayList)S.Settings["LoadedPlugins"]);
            Assert.AreEqual(FormWindowState.Normal, S.Settings["WindowState"]);
        }
    }
}
