/*
 * A vertical tool strip whose buttons each reveal a panel that slides out sideways from behind the
 * strip while the pointer hovers, then slides back once the pointer has stayed off it.
 * AddFlyoutControl wraps each control in a PinnableControlWrapper keyed by its new button. The
 * hover handlers choose the current wrapper, place it behind the strip and start the 20 ms slide
 * timer, whose direction comes from the shared fade flag. A one-second leave timer decides when to
 * slide back, and wrappers reported pinned through their events are skipped by the hover and leave
 * logic. The strip needs a Parent before a button is hovered, since panels are added to the
 * parent's controls.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// Exposes a raw window handle through IWin32Window, for calls that take an owner window as
    /// that interface.
    /// </summary>
    public class WindowHandleWrapper : IWin32Window
    {
        private IntPtr handle;

        public WindowHandleWrapper(IntPtr handle){
            this.handle = handle;
        }
        public IntPtr Handle
        {
            get { return handle; }
        }
    }

    public class FlyoutToolStrip : ToolStrip
    {
        private IContainer components = null;
        private Timer panelTimer = new Timer();
        private Timer mouseLeaveTimer = new Timer();
        /// <summary>
        /// Direction for panelTimer: true slides the current panel back behind the strip, false
        /// slides it out; a finished slide-out sets it to true.
        /// </summary>
        private bool fade = false;
        /// <summary>
        /// Maps each button to the wrapper it reveals, not to the raw control; the hover handlers
        /// index it directly with the sending button.
        /// </summary>
        private Dictionary<ToolStripButton, Control> controls = new Dictionary<ToolStripButton, Control>();
        private List<Control> pinnedControls = new List<Control>();
        private PinnableControlWrapper currentControlWrapper;
        /// <summary>
        /// Working position of the sliding panel, offset 15 pixels per tick and written back to the
        /// wrapper; it is reloaded from the wrapper's Location before each new slide.
        /// </summary>
        private Point cachedPoint;

        public event OnControlPinnedChanged ControlPinned;
        public event OnControlPinnedChanged ControlUnpinned;

        public FlyoutToolStrip()
        {
            InitializeComponent();
            panelTimer.Interval = 20;
            // At 20 ms per tick and 15 pixels per step a slide moves about 750 pixels per second;
            // the leave timer gives the pointer one second to reach the panel.
            mouseLeaveTimer.Interval = 1000;
            panelTimer.Tick += new EventHandler(panelTimer_Tick);
            mouseLeaveTimer.Tick += new EventHandler(mouseLeaveTimer_Tick);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            // The timers are not held in components, so they are disposed here directly.
            if (disposing)
            {
                panelTimer.Dispose();
                mouseLeaveTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

        public void AddFlyoutControl(string controlName, Control control)
        {
            ToolStripButton bt = new ToolStripButton(controlName);
            bt.Name = controlName;
            bt.TextDirection = ToolStripTextDirection.Vertical90;
            bt.MouseEnter += new EventHandler(flyOutBtn_MouseEnter);
            bt.MouseLeave += new EventHandler(flyOutBtn_MouseLeave);

            PinnableControlWrapper wrapper = new PinnableControlWrapper(controlName, control);
            wrapper.ControlPinned += new OnControlPinnedChanged(controlWrapper_ControlPinned);
            wrapper.ControlUnpinned += new OnControlPinnedChanged(controlWrapper_ControlUnpinned);

            // Each call makes a new button, so this always adds an entry, even when a name is
            // reused.
            controls[bt] = wrapper;
            this.Items.Add(bt);
        }

        //This is a method we subscribe to so children can notify us they are unpinned
        private void controlWrapper_ControlUnpinned(Control wrapper, Control control)
        {
            pinnedControls.Remove(wrapper);
            if (ControlUnpinned != null)
                ControlUnpinned(wrapper, control);

            //Hide the control's wrapper
            currentControlWrapper = (PinnableControlWrapper)wrapper;
            // Starts the slide-in from where the panel sits now, so it retracts behind the strip.
            fade = true;
            cachedPoint = currentControlWrapper.Location;
            panelTimer.Start();
        }

        //This is a method we subscribe to so children can notify us they are pinned
        private void controlWrapper_ControlPinned(Control wrapper, Control control)
        {
            pinnedControls.Add(wrapper);
            if (ControlPinned != null)
                ControlPinned(wrapper, control);
        }

        private void flyOutBtn_MouseLeave(object sender, EventArgs e)
        {
            // Pinned panels stay where they are, so leaving their button starts no countdown.
            if (!pinnedControls.Contains(controls[(ToolStripButton)sender]))
            {
                mouseLeaveTimer.Start();
            }
        }

        private void flyOutBtn_MouseEnter(object sender, EventArgs e)
        {
            if (!pinnedControls.Contains(controls[(ToolStripButton)sender]))
            {
                panelTimer.Stop();
                mouseLeaveTimer.Stop();
                fade = false;

                // Another unpinned panel is still out: snap it straight back behind the strip
                // rather than animating both.
                if (currentControlWrapper != null && currentControlWrapper != controls[(ToolStripButton)sender] && !pinnedControls.Contains(currentControlWrapper))
                    currentControlWrapper.Location = new Point(Location.X + Width - currentControlWrapper.Width, Location.Y);

                if (currentControlWrapper != controls[(ToolStripButton)sender]){ 
                    currentControlWrapper = (PinnableControlWrapper)controls[(ToolStripButton)sender];
                    // Starting position has right edges aligned, hiding the panel behind the
                    // strip; for a strip at X=0, width 25, and a panel of width 200, X = -175.
                    currentControlWrapper.Location = new Point(Location.X + Width - currentControlWrapper.Width, Location.Y);
                }
                
                currentControlWrapper.Height = Height;
                cachedPoint = currentControlWrapper.Location;
                Parent.Controls.Add(currentControlWrapper);
                // The strip is brought to the front and the panel put right behind it, so it stays
                // on top while the panel slides out from behind it. Under Mono a panel raised above
                // the strip, even for a moment, takes the pointer off the button, and the leave and
                // enter events that follow restart the slide without end.
                BringToFront();
                Parent.Controls.SetChildIndex(currentControlWrapper, 1);
                panelTimer.Start();
            }
        }

        private void panelTimer_Tick(object sender, EventArgs e)
        {
            if (fade)
            {
                // Slide-in ends once the panel's right edge is at or left of the strip's right
                // edge, and the panel then goes to the back.
                if (cachedPoint.X + currentControlWrapper.Size.Width > Location.X + Width)
                {
                    cachedPoint.Offset(-15, 0);
                    currentControlWrapper.Location = cachedPoint;
                }
                else
                {
                    fade = false;
                    currentControlWrapper.SendToBack();
                    panelTimer.Stop();
                }
            }
            else
            {
                // Slide-out ends once the panel's left edge reaches the strip's right edge: from
                // X=-175 with that edge at 25, 14 steps give X=35 and the next tick stops.
                if (cachedPoint.X < Location.X + Width)
                {
                    cachedPoint.Offset(15, 0);
                    currentControlWrapper.Location = cachedPoint;
                }
                else
                {
                    fade = true;
                    panelTimer.Stop();
                }
            }
        }

        private void mouseLeaveTimer_Tick(object sender, EventArgs e)
        {
            if (!pinnedControls.Contains(currentControlWrapper))
            {
                // Takes the parent's direct child under the pointer and walks up parent links,
                // stopping at the strip, at null, or on the current wrapper.
                Control mouseAt = Parent.GetChildAtPoint(Parent.PointToClient(Cursor.Position));
                bool parents = false;

                while (mouseAt != this)
                {
                    if (mouseAt == null)
                        break;

                    if (mouseAt == currentControlWrapper)
                    {
                        parents = true;
                        break;
                    }
                    else
                        mouseAt = mouseAt.Parent;
                }

                // The pointer is off the panel (being over the strip itself counts as off), so
                // panelTimer runs in the direction fade holds, which a finished slide-out set to
                // true. While the pointer stays on the panel, this timer keeps running and checks
                // again each second.
                if (!parents)
                {
                    mouseLeaveTimer.Stop();
                    panelTimer.Start();
                }
            }
        }
    }
}
