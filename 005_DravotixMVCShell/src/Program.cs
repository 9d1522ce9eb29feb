using System;
using System.Windows.Forms;
using Dravotix.MVCFramework.Common;

namespace Dravotix.MVCShell {
    /// <summary>
    /// MVC Shell entry point
    /// </summary>
    static class Program {
        /// <summary>
        /// Reads the command line (--enableLoggingView) and runs the main form.
        /// </summary>
        /// <param name="args">command line arguments</param>
        [STAThread]
        static void Main(string[] args) {
            // The options are static, so MainForm sees them through its own StandardAppOptions.
            StandardAppOptions options = new StandardAppOptions();
            options.ProcessArgs(args);

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MainForm("MVC Shell"));
            // MainForm saves the settings on Application.ApplicationExit, which Mono does not raise
            // once the splash screen's thread has been aborted; saving again here is harmless.
            Properties.Settings.Default.Save();
        }
    }
}
