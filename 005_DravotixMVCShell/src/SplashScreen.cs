using System.ComponentModel;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Dravotix.MVCShell {
    /// <summary>
    /// Shown while the shell loads. MainForm shows it as a dialog on a thread of its own and ends
    /// it by aborting that thread once the main window has loaded its plug-ins.
    /// </summary>
    public class SplashScreen : Form {
        /// <summary>
        /// Creates the splash screen
        /// </summary>
        public SplashScreen() {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the splash screen until its thread is aborted, then removes the window: under
        /// Mono an aborted thread leaves its windows on screen.
        /// </summary>
        public new DialogResult ShowDialog() {
            try {
                return base.ShowDialog();
            }
            catch (ThreadAbortException) {
                Thread.ResetAbort();
                return DialogResult.Cancel;
            }
            finally {
                Dispose();
            }
        }

        /// <summary>
        /// An abort that arrives while a message is handled ends the dialog here. Mono's message
        /// dispatch would otherwise treat it as an unhandled error and exit the application.
        /// </summary>
        protected override void WndProc(ref Message m) {
            try {
                base.WndProc(ref m);
            }
            catch (ThreadAbortException) {
                Thread.ResetAbort();
                Close();
            }
        }

        /// <summary>
        /// The text is drawn rather than held in labels, so every message of the splash screen
        /// passes through its own WndProc.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e) {
            base.OnPaint(e);
            using (Font titleFont = new Font(FontFamily.GenericSansSerif, 18F, FontStyle.Bold)) {
                TextRenderer.DrawText(e.Graphics, "MVC Shell", titleFont, new Rectangle(0, 20, ClientSize.Width, 40), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
            TextRenderer.DrawText(e.Graphics, "Loading plug-ins...", Font, new Rectangle(0, 70, ClientSize.Width, 20), ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }

        #region designer

        private IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // SplashScreen
            // 
            this.BackColor = SystemColors.Window;
            this.ClientSize = new Size(320, 110);
            this.ControlBox = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SplashScreen";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "MVC Shell";
            this.ResumeLayout(false);
        }

        #endregion
    }
}
