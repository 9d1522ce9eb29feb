using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// This wrapper puts a title bar around the specified control.  We then
    /// have the option of pinning or not pinning the control.
    /// </summary>
    public partial class PinnableControlWrapper : UserControl
    {
        private bool pinned = false;

        /// <summary>
        /// Raised only from a pushpin click, with the wrapper as sender and the wrapped control as
        /// argument; the wrapper starts unpinned and raises nothing on construction.
        /// </summary>
        public event OnControlPinnedChanged ControlPinned;
        public event OnControlPinnedChanged ControlUnpinned;

        /// <summary>
        /// Constructor for ControlWrapper.
        /// </summary>
        /// <param name="controlName">The name of the control</param>
        /// <param name="control">The control to wrap</param>
        public PinnableControlWrapper(string controlName, Control control)
        {
            InitializeComponent();
            this.controlNameLabel.Name = "controlNameLabel";
            this.control = control;
            // The wrapper takes the control's current width before Dock.Fill makes the control
            // follow the panel's size instead.
            this.Width = this.control.Width;
            this.controlNameLabel.Text = controlName;
            this.control.Dock = DockStyle.Fill;
            panel1.Controls.Add(this.control);

            Assembly a = Assembly.GetExecutingAssembly();
            Stream s;
            Bitmap t;

            // The name must match the embedded resource exactly; an unmatched name gives a null
            // stream and FromStream then throws.
            s = a.GetManifestResourceStream("Dravotix.MVCFramework.Common.PushpinNormal.bmp");
            t = (Bitmap)Bitmap.FromStream(s);
            // With no argument MakeTransparent treats the lower-left pixel's color as the
            // transparent color.
            t.MakeTransparent();
            this.pushPinNormal = t;

            s = a.GetManifestResourceStream("Dravotix.MVCFramework.Common.PushpinPushed.bmp");
            t = (Bitmap)Bitmap.FromStream(s);
            t.MakeTransparent();
            this.pushPinPushed = t;

            this.pushpinBtn.Image = this.pushPinNormal;
        }

        /// <summary>
        /// The control has received focus.  Highlight the controlWrapper.
        /// </summary>
        private void ControlWrapper_Enter(object sender, EventArgs e)
        {
            this.toolStrip1.BackColor = SystemColors.ActiveCaption;
            this.toolStrip1.ForeColor = SystemColors.ActiveCaptionText;
        }

        /// <summary>
        /// The control no longer has focus.  Turn off the highlight on the wrapper.
        /// </summary>
        private void ControlWrapper_Leave(object sender, EventArgs e)
        {
            this.toolStrip1.BackColor = SystemColors.InactiveBorder;
            this.toolStrip1.ForeColor = SystemColors.InactiveCaptionText;
        }

        /// <summary>
        /// Pin the control to the parent.
        /// </summary>
        private void pushpinBtn_Click(object sender, EventArgs e)
        {
            // The image and flag change before the event is raised, so the button already shows
            // the new state while handlers run.
            if (this.pinned)
            {
                this.pushpinBtn.Image = pushPinNormal;
                this.pinned = false;
                if (this.ControlUnpinned != null)
                {
                    this.ControlUnpinned(this, this.control);
                }
            }
            else
            {
                this.pushpinBtn.Image = pushPinPushed;
                this.pinned = true;
                if (this.ControlPinned != null)
                {
                    this.ControlPinned(this, this.control);
                }
            }
        }
    }
}
