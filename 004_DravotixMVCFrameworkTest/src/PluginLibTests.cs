using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

using NUnit.Framework;

using Dravotix.MVCFramework.Plugin;
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.TestPlugin.Request;

using MVCPluginLib;
using MVCPluginLib.Data;
using MVCPluginLib.Plugins;
using MVCPluginLib.Shell;

namespace Dravotix.MVCFramework.Test
{
    /// <summary>
    /// MVCPluginLib as a plug-in uses it: the shell console and ControllerHelper.
    /// </summary>
    [TestFixture]
    public class PluginLibTests : FailOnErrorLoggingTestFixture
    {
        // Answers "echo: " and the command; the command "fail" ends with an error instead.
        public class EchoProcessor : IShellProcessor
        {
            private MemoryStream output = new MemoryStream();

            public event OnScriptFinishedEvent OnScriptFinished;

            public string Prompt { get { return "> "; } }
            public Stream Output { get { return output; } }
            public bool ReadyForCommand { get { return true; } }

            public void ProcessCommand(string command)
            {
                byte[] text = Encoding.UTF8.GetBytes("echo: " + command);
                output.Write(text, 0, text.Length);
                OnScriptFinished(new ScriptFinishedData(command == "fail", "failed: " + command));
            }
        }


        // Lets the test press keys through ShellUI's own key handling.
        public class KeyedShellUI : ShellUI
        {
            public KeyedShellUI(IShellProcessor processor) : base(processor) { }

            public RichTextBox Box { get { return (RichTextBox)Controls[0]; } }

            public void Press(Keys key)
            {
                Message message = Message.Create(Handle, (int)WinProc.WM_KEYDOWN, IntPtr.Zero, IntPtr.Zero);
                ProcessCmdKey(ref message, key);
            }

            public void Enter(string line)
            {
                Box.AppendText(line);
                Box.SelectionStart = Box.TextLength;
                Press(Keys.Return);
            }

            public string LastLine
            {
                get { return Box.Lines[Box.Lines.Length - 1]; }
            }
        }


        [Test]
        public void ShellUITest()
        {
            Form form = new Form();
            KeyedShellUI shell = new KeyedShellUI(new EchoProcessor());
            form.Controls.Add(shell);
            form.Show();
            Assert.AreEqual("> ", shell.Box.Text);

            // Each line shows only its own output, then a new prompt.
            shell.Enter("one");
            StringAssert.EndsWith("> one\necho: one\n\n> ", shell.Box.Text);
            shell.Enter("two");
            StringAssert.EndsWith("> two\necho: two\n\n> ", shell.Box.Text);

            // An error shows the processor's message instead of its output.
            shell.Enter("fail");
            StringAssert.EndsWith("> fail\nfailed: fail\n\n> ", shell.Box.Text);

            // Up recalls the lines entered, the newest first; Down goes forward again.
            shell.Press(Keys.Up);
            Assert.AreEqual("> fail", shell.LastLine);
            shell.Press(Keys.Up);
            Assert.AreEqual("> two", shell.LastLine);
            shell.Press(Keys.Down);
            Assert.AreEqual("> fail", shell.LastLine);

            // Right on a prompt below output that wrapped onto more lines than the text holds.
            shell.Width = 80;
            shell.Enter(new string('x', 60));
            shell.Press(Keys.Right);

            form.Dispose();
        }


        [Test]
        public void RegisterPluginTest()
        {
            PluginTests.DummyController controller = new PluginTests.DummyController();
            PluginImplementation plugin = new PluginImplementation();

            ControllerHelper.RegisterPlugin(controller, plugin);

            Assert.AreSame(plugin.DataAccessors[0], controller.DataAccessors[0]);
            Assert.AreSame(plugin.DataAnalyzers[0], controller.DataAnalyzers[0]);
            Assert.AreSame(plugin.DataStores[0], controller.DataStores[0]);
            Assert.AreSame(plugin.ViewManagers[0], controller.ViewManagers[0]);
            Assert.AreEqual(2, controller.RequestRoutings[typeof(ARequest)].Count);
            Assert.Contains(plugin, controller.RequestRoutings[typeof(AddNewViewManagerRequest)]);
        }
    }
}
