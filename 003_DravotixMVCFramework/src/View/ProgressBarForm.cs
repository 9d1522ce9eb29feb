namespace Dravotix.MVCFramework.View {
    using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
    using System;
    using System.Windows.Forms;

    /// <summary>
    /// This is a base class for simple forms displaying progress bars.
    /// If more controls are needed, please consider making a new base
    /// form class.  Do not modify this file for project specific code.
    /// </summary>
    public class ProgressBarForm : Form {

        private System.Windows.Forms.ProgressBar progressBar1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Simple constructor calling InitializeComponent();
        /// </summary>
        public ProgressBarForm() {
            InitializeComponent();
            // The handle belongs to the creating thread from the start, so calls from other
            // threads are marshalled to it even before the form is first shown.
            CreateHandle();
        }

        /// <summary>
        /// Closes the form, marshalling the call to the UI thread if needed.
        /// </summary>
        public void CloseWithInvokeCheck() {
            // Each *WithInvokeCheck method follows this shape. From a worker thread it queues
            // itself on the UI thread with BeginInvoke and returns at once. On re-entry
            // InvokeRequired is false, so the form call runs there, and queued calls run in the
            // order made.
            if (InvokeRequired) {
                try {
                    BeginInvoke(new MethodInvoker(CloseWithInvokeCheck));
                } catch (Exception e) {
                    // HandleException returns true when the Default Policy asks for a rethrow, and
                    // the bare throw keeps the original stack trace. Otherwise the exception is
                    // swallowed.
                    if (ExceptionPolicy.HandleException(e, "Default Policy")) {
                        throw;
                    }
                }
            } else {
                try {
                    Close();
                } catch (Exception e) {
                    if (ExceptionPolicy.HandleException(e, "Default Policy")) {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the form, marshalling the call to the UI thread if needed.
        /// </summary>
        public void ShowWithInvokeCheck() {
            if (InvokeRequired) {
                try {
                    BeginInvoke(new MethodInvoker(ShowWithInvokeCheck));
                } catch (Exception e) {
                    if (ExceptionPolicy.HandleException(e, "Default Policy")) {
                        throw;
                    }
                }
            } else {
                try {
                    Show();
                } catch (Exception e) {
                    if (ExceptionPolicy.HandleException(e, "Default Policy")) {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Hides the form, marshalling the call to the UI thread if needed.
        /// </summary>
        public void HideWithInvokeCheck() {
            if (InvokeRequired) {
                try {
                    BeginInvoke(new MethodInvoker(HideWithInvokeCheck));
                } catch (Exception e) {
                    if (ExceptionPolicy.HandleException(e, "Default Policy")) {
                        throw;
                    }
                }
            } else {
                try {
                    Hide();
                } catch (Exception e) {
                    if (ExceptionPolicy.HandleException(e, "Default Policy")) {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Shows the form as a dialog, marshalling the call to the UI thread if needed.
        /// </summary>
        public void ShowDialogWithInvokeCheck() {
            // A worker thread returns as soon as the call is queued. On the UI thread ShowDialog
            // blocks until the form closes, and a close queued later still runs inside the
            // dialog's message loop.
            if (InvokeRequired) {
                try {
                    BeginInvoke(new MethodInvoker(ShowDialogWithInvokeCheck));
                } catch (Exception e) {
                    if (ExceptionPolicy.HandleException(e, "Default Policy")) {
                        throw;
                    }
                }
            } else {
                try {
                    ShowDialog();
                } catch (Exception e) {
                    if (ExceptionPolicy.HandleException(e, "Default Policy")) {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Marquee style animates without a value, so callers never report progress amounts.
        /// ControlBox is off, so the user cannot close the form and it ends only through the
        /// methods above.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressBarForm));
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // progressBar1
            // 
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Marquee;
            this.progressBar1.UseWaitCursor = true;
            // 
            // ProgressBarForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.progressBar1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ProgressBarForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.TopMost = true;
            this.UseWaitCursor = true;
            this.ResumeLayout(false);
        }
    }
}
