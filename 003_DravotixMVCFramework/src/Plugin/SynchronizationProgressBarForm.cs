/*
 * Shows a small dialog with a per-file progress bar and a total progress bar that worker threads
 * can drive. Each public member checks InvokeRequired: from another thread it stores the value in
 * a field and queues a private update method on the UI thread with BeginInvoke, otherwise it
 * updates the controls directly. The three fields are the state shared between the calling thread
 * and the UI thread. Exceptions are passed to the Enterprise Library "Default Policy" and are
 * rethrown only when that policy asks for it.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling ;

namespace Dravotix.MVCFramework.Plugin
{
	public partial class SynchronizationProgressBarForm : Form
    {
        /// <summary>
        /// Carries the latest file name from the setter to setFileSynchronizeName, which puts
        /// "Synchronizing File: " in front of it.
        /// </summary>
        private string fileSynchronizeName = "";
        /// <summary>
        /// setTotalProgress reads this when it runs on the UI thread, so it shows the value current
        /// at that moment, not the value at queueing time.
        /// </summary>
        private int totalProgress = 0;
        private int fileSyncProgress = 0;

        public SynchronizationProgressBarForm()
        {
            InitializeComponent();
            // The handle belongs to the creating thread from the start, so calls from other
            // threads are marshalled to it even before the form is first shown.
            CreateHandle();
        }

        /// <summary>
        /// Off the UI thread this only re-posts itself and returns before the form appears; the
        /// queued pass then takes the else branch.
        /// </summary>
        public void ShowWithInvokeCheck()
        {
            try
            {
                // If the control is on a different thread, marshal this call
                if (InvokeRequired)
                {
                    this.BeginInvoke(new MethodInvoker(ShowWithInvokeCheck));
                }
                else
                {
                    this.Show();
                }
            }
            catch (Exception e)
            {
                // HandleException applies the named policy and returns true when the policy says
                // to rethrow; otherwise the exception ends here.
                if (ExceptionPolicy.HandleException(e, "Default Policy"))
                {
                    throw;
                }
            }
        }

        public void HideWithInvokeCheck()
        {
            try
            {
                // If the control is on a different thread, marshal this call
                if (InvokeRequired)
                {
                    this.BeginInvoke(new MethodInvoker(HideWithInvokeCheck));
                }
                else
                {
                    this.Hide();
                }
            }
            catch (Exception e)
            {
                if (ExceptionPolicy.HandleException(e, "Default Policy"))
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Write-only: there is no getter, so callers cannot read the name back.
        /// </summary>
        public string FileSynchronizeName
        {
            set
            {
                // If the control is on a different thread, marshal this call
                if (InvokeRequired)
                {
                    try
                    {
                        // Storing before queueing means quick sets collapse: if "a.txt" then
                        // "b.txt" are set before the UI thread runs, both queued calls show
                        // "b.txt".
                        fileSynchronizeName = value;
                        this.BeginInvoke(new MethodInvoker(setFileSynchronizeName));
                    }
                    catch (Exception e)
                    {
                        if (ExceptionPolicy.HandleException(e, "Default Policy"))
                        {
                            throw;
                        }
                    }
                }
                else
                {
                    try
                    {
                        fileSynchronizeName = value;
                        setFileSynchronizeName();
                    }
                    catch (Exception e)
                    {
                        if (ExceptionPolicy.HandleException(e, "Default Policy"))
                        {
                            throw;
                        }
                    }
                }
            }
        }

        private void setFileSynchronizeName()
        {
            fileSyncLabel.Text = "Synchronizing File: " + fileSynchronizeName;
        }

        public int TotalSynchronizeProgress
        {
            set
            {
                // If the control is on a different thread, marshal this call
                if (InvokeRequired)
                {
                    try
                    {
                        totalProgress = value;
                        // The try covers only the queueing; an exception thrown later inside
                        // setTotalProgress on the UI thread is not caught by this handler.
                        this.BeginInvoke(new MethodInvoker(setTotalProgress));
                    }
                    catch (Exception e)
                    {
                        if (ExceptionPolicy.HandleException(e, "Default Policy"))
                        {
                            throw;
                        }
                    }
                }
                else
                {
                    try
                    {
                        totalProgress = value;
                        setTotalProgress();
                    }
                    catch (Exception e)
                    {
                        if (ExceptionPolicy.HandleException(e, "Default Policy"))
                        {
                            throw;
                        }
                    }
                }
            }
        }

        private void setTotalProgress()
        {
            // ProgressBar.Value must lie within Minimum..Maximum, which is 0..100 because the
            // designer keeps the defaults; a value outside that throws
            // ArgumentOutOfRangeException.
            totalPB.Value = totalProgress;
            // A total of 45 gives the title "Synchronizing Files: 45%".
            this.Text = "Synchronizing Files: " + totalProgress.ToString() + "%";
        }

        public int FileSynchronizeProgress
        {
            set
            {
                // If the control is on a different thread, marshal this call
                if (InvokeRequired)
                {
                    try
                    {
                        fileSyncProgress = value;
                        // The field carries the value to setFileSyncProgress, just as in the other
                        // setters.
                        this.BeginInvoke(new MethodInvoker(setFileSyncProgress));
                    }
                    catch (Exception e)
                    {
                        if (ExceptionPolicy.HandleException(e, "Default Policy"))
                        {
                            throw;
                        }
                    }
                }
                else
                {
                    try
                    {
                        fileSyncProgress = value;
                        setFileSyncProgress();
                    }
                    catch (Exception e)
                    {
                        if (ExceptionPolicy.HandleException(e, "Default Policy"))
                        {
                            throw;
                        }
                    }
                }
            }
        }

        private void setFileSyncProgress()
        {
            // Held to the same default 0..100 range as the total bar.
            fileSyncPB.Value = fileSyncProgress;
        }
    }
}
