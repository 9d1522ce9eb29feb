/*
 * Hosts a plug-in shell: a main window with a tab area, a flyout strip on the left, a menu bar and
 * a tray icon whose context menu mirrors parts of that menu bar. Startup runs in two phases. The
 * constructor restores window and plug-in settings, prepares the plug-in directory and registers
 * the form with the controller as the handler for five request types. The Shown handler then
 * optionally syncs plug-ins from an update folder and loads them. Selected plug-ins send requests
 * back through ProcessRequest, which adds menu entries, view windows and tab pages; these are
 * tracked by plug-in ID in pluginPages and activePlugins so that removal can undo them, and the
 * selected IDs are written back to the settings on exit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Synchronization.Files;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Controller;
using Dravotix.MVCFramework.Plugin;
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.View;
using Dravotix.MVCFramework.ViewManager;

namespace Dravotix.MVCShell {
	/// <summary>
	/// MVC Shell main form
	/// </summary>
	public class MainForm : Form, IRequestProcessor {
        /// <summary>
        /// Created in loadPlugins and null until then; both plug-in controls share this source, and
        /// the loader installs and uninstalls the plug-ins they report.
        /// </summary>
        StandardPluginLoader pluginLoader;
		StandardPluginSource pluginSource;
		/// <summary>
		/// Two views of the same plug-in list, one in the flyout strip and one in a separate
		/// window; a selection or removal in either is mirrored to the other by the handlers below,
		/// which pass false when mirroring.
		/// </summary>
		PluginControl flyoutPluginControl;
		PluginControl windowPluginControl;

        /// <summary>
        /// Created on the first pin and kept after it is taken out of mainPanel, so the pin code
        /// tests mainPanel membership rather than null to know whether the split is live.
        /// </summary>
        SplitContainer splitPanel;
        StandardController controller = new StandardController();
        /// <summary>
        /// Plug-in ID to the tab pages shown for it; used to drop pages when a plug-in is removed
        /// and to find which plug-in a closed tab belongs to.
        /// </summary>
        Dictionary<string, List<TabPage>> pluginPages = new Dictionary<string, List<TabPage>>();
        /// <summary>
        /// Keyed by a GUID made for each persistent view; the matching menu items carry the same
        /// GUID as their UniqueID.
        /// </summary>
        SortedList<string, Form> persistentViewForms = new SortedList<string, Form>();
        Thread splashThread;
        /// <summary>
        /// Last non-minimized state, restored by a tray double-click.
        /// </summary>
        FormWindowState shownWindowState;
        /// <summary>
        /// Selected plug-in IDs, seeded from the saved settings and copied back to them on any
        /// close that is not a user close.
        /// </summary>
        List<string> pluginsToLoad = new List<string>();
        /// <summary>
        /// Selected plug-ins by ID, needed to title tabs for view managers added later and to
        /// remove a plug-in when its last tab closes.
        /// </summary>
        Dictionary<string,IPlugin> activePlugins = new Dictionary<string, IPlugin>();
        Form windowPluginControlForm = new Form();
        SynchronizationProgressBarForm syncProgressForm = new SynchronizationProgressBarForm();

		/// <summary>
		/// Creates a new MVC shell
		/// </summary>
		/// <param name="applicationTitle">application title to use</param>
		public MainForm(string applicationTitle) {
			try {
                // show splash screen
                splashThread = new Thread(showSplashScreen);
                // The splash dialog runs on its own thread so it stays up while this constructor
                // and the Shown handler work; the Shown handler aborts that thread when it
                // finishes.
                splashThread.Start();
                
                // Taken first: Mono's font autoscaling in InitializeComponent fires MainForm_Resize,
                // which overwrites both settings with the designer's size and Normal.
                Size windowSize = Properties.Settings.Default.WindowSize;
                FormWindowState windowState = Properties.Settings.Default.WindowState;
                InitializeComponent();

                this.Size = windowSize;
                this.WindowState = windowState;
                // A window restored as minimized stays off the taskbar, as MainForm_Resize
                // arranges, and is reached through the tray icon.
                this.ShowInTaskbar = (this.WindowState != FormWindowState.Minimized);

				this.Text = applicationTitle;
                this.notifyIcon1.Text = applicationTitle;

                // A missing saved list becomes an empty ArrayList, so the closing code can Clear
                // and Add to it.
                if (Properties.Settings.Default.LoadedPlugins == null) {
                    Properties.Settings.Default.LoadedPlugins = new System.Collections.ArrayList();
                }
                foreach (string pluginId in Properties.Settings.Default.LoadedPlugins) {
                    pluginsToLoad.Add(pluginId);
                }

                // Settings are saved only from this handler, so the changes made by FormClosing
                // and Resize reach disk at exit.
                Application.ApplicationExit += Application_ApplicationExit;

                // check for plugin directory
                if (Properties.Settings.Default.PluginDirectory == "") {
                    // An empty setting defaults to a My Plugins folder under the current working
                    // directory.
                    Properties.Settings.Default.PluginDirectory = Path.Combine(Environment.CurrentDirectory,"My Plugins");
                }
                // ClearPlugins is set by the Reset Plugins menu before a restart: the whole
                // plug-in directory is deleted recursively, and the flag is cleared and saved at
                // once so the next start does not delete it again.
                if (Properties.Settings.Default.ClearPlugins) {
                    if (Directory.Exists(Properties.Settings.Default.PluginDirectory)) {
                        Directory.Delete(Properties.Settings.Default.PluginDirectory,true);
                    }
                    Properties.Settings.Default.ClearPlugins = false;
                    Properties.Settings.Default.Save();
                }
                // Runs after any reset, so the plug-in source is given an existing folder.
                if (!Directory.Exists(Properties.Settings.Default.PluginDirectory)) {
                    Directory.CreateDirectory(Properties.Settings.Default.PluginDirectory);
                }

                // add process request routes
                foreach (Type requestType in DesiredRequests) {
                    // Each type listed by DesiredRequests is routed to this form, so plug-in
                    // requests of those types arrive at ProcessRequest.
                    controller.AddRequestRouting(requestType, this);
                }
			} catch(Exception ex) {
                // The Enterprise Library policy named Default Policy decides whether the exception
                // is rethrown; when it is handled instead, the remaining setup steps are left
                // unrun.
                bool rethrow = ExceptionPolicy.HandleException(ex, "Default Policy");
                if (rethrow) throw;
			}
		}

        /// <summary>
        /// Second startup phase, run once the window is first shown: it adds the optional logging
        /// flyout, then chooses between syncing plug-ins and loading them. Each branch of that
        /// choice ends in a loadPlugins call, either here or from the update worker's completion
        /// handler.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e) {
			try { 
                // load logging view
                StandardAppOptions options = new StandardAppOptions();
                if (options.EnableLoggingView) {
                    StandardAppOptions newOptions = new StandardAppOptions();
                    newOptions.EnableLoggingView = true;
                    LoggingView loggingView = StandardAppOptions.GetALoggingView();
                    loggingView.Dock = DockStyle.Fill;
                    flyoutToolStrip1.AddFlyoutControl("Logging View", loggingView);
                }

			    // With syncing on, plug-ins are copied from PluginUpdateDirectory into
			    // PluginDirectory before they load.
			    if(Properties.Settings.Default.SyncPlugins) {
                    if(Directory.Exists(Properties.Settings.Default.PluginUpdateDirectory)) {
                        try {
					        StandardPluginUpdater updater = new StandardPluginUpdater(Properties.Settings.Default.PluginUpdateDirectory, Properties.Settings.Default.PluginDirectory);
					        // The update runs on a BackgroundWorker so the window stays
					        // responsive; the updater's events feed the progress form, and
					        // loadPlugins waits for RunWorkerCompleted.
					        if(updater.UpdateRequired && MessageBox.Show("A plug-in update is available, would you like to begin updating now?", "Update available...", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes) {
						        updater.ApplyingChange += updater_ApplyingChange;
						        updater.CopyingFile += updater_CopyingFile;
						        updater.AppliedChange += updater_AppliedChange;
						        updater.UpdateProgessChanged += updater_UpdateProgessChanged;
                                syncProgressForm.ShowWithInvokeCheck();
						        BackgroundWorker updateWorker = new BackgroundWorker();
						        updateWorker.DoWork += updateWorker_DoWork;
						        updateWorker.RunWorkerCompleted += updateWorker_RunWorkerCompleted;
						        updateWorker.RunWorkerAsync(updater);
					        }
					        else {
						        // no update necessary or rejected
						        loadPlugins();
					        }
                        }
						catch(Exception ex) {
							// A failure while creating, checking or starting the updater falls
							// back to the plug-ins already present locally.
							LoggingTools.SendToLog("Failed to update plugin directory, trying to load local plugins." +
								"\n\nError Details:\n" + ex.Message,
								LoggingCategories.Exception, 50);
							loadPlugins();
						}
				    }
                    else {
                        // The options dialog is modal, so loadPlugins below runs after it closes,
                        // whatever the user chose.
                        if (MessageBox.Show("The plug-in source path does not exist! Would you like to reset?", "Invalid plug-in source path...", MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) == DialogResult.Yes) {
                            optionsToolStripMenuItem_Click(sender, e);
                        }
                        loadPlugins();
                    }
                }
                else {
                    loadPlugins();
                }
			}
            catch (Exception ex) {
                bool rethrow = ExceptionPolicy.HandleException(ex, "Default Policy");
                if (rethrow) throw;
            }
            finally { 
                // Ends the splash thread as soon as this handler returns, even while a plug-in
                // update is still running in the background.
                splashThread.Abort();
            }
        }
        
        /// <summary>
        /// Runs on splashThread; ShowDialog keeps a message loop on that thread until the dialog
        /// closes or the thread is aborted.
        /// </summary>
        private void showSplashScreen() {
            SplashScreen screen = new SplashScreen();
            screen.ShowDialog();
        }

        #region plugins

        /// <summary>
        /// Builds the plug-in source, the loader and both plug-in controls from PluginDirectory,
        /// and restores the saved selection. It then installs the built-in application info plug-in
        /// and reports the count in a tray balloon.
        /// </summary>
        private void loadPlugins() {
			// add pugin sources
			pluginSource = new StandardPluginSource(Properties.Settings.Default.PluginDirectory);
			pluginLoader = new StandardPluginLoader(pluginSource);

			// add plugin controls
			flyoutPluginControl = new PluginControl();
			flyoutPluginControl.PluginSelected += pluginControl_PluginSelected;
			flyoutPluginControl.PluginRemoved += pluginControl_PluginRemoved;
			flyoutPluginControl.SetPluginSource(pluginSource);

			windowPluginControl = new PluginControl();
			windowPluginControl.PluginSelected += pluginControl_PluginSelected;
			windowPluginControl.PluginRemoved += pluginControl_PluginRemoved;
			windowPluginControl.SetPluginSource(pluginSource);
            // Only the window control receives the saved IDs; pluginControl_PluginSelected mirrors
            // the selections it reports to the flyout control.
            windowPluginControl.SelectPlugins(pluginsToLoad, true);

            // add Window control form
            windowPluginControl.Dock = DockStyle.Fill;
			windowPluginControlForm.Text = "Available Plugins";
			windowPluginControlForm.FormClosing += windowPluginControlForm_FormClosing;
			// This form lives as long as the window: its closing handler hides it, and the Plugins
			// tray item shows it again.
			windowPluginControlForm.Controls.Add(windowPluginControl);

            // since tool strip does not yet have a setready method, perform the add in the shown event
 			flyoutToolStrip1.AddFlyoutControl("Plugins", flyoutPluginControl);
            
            // add any core plugins to the manager
            ApplicationInfoPlugin.ApplicationInfoPluginImplementation installer = new ApplicationInfoPlugin.ApplicationInfoPluginImplementation();
            // A separate loader with no source installs the built-in plug-in directly, bypassing
            // the plug-in controls, so it is never added to pluginsToLoad or activePlugins.
            StandardPluginLoader pluginInstaller = new StandardPluginLoader(null);
			pluginInstaller.LoadPlugin(installer, controller);
            installer.Start();
            // Counts the plug-ins available in the source, not those selected. The singular is
            // used only for exactly one, so a count of 0 reads Loaded 0 plug-ins.
            int pluginCount = this.pluginSource.AvailablePlugins.Count;
            if (pluginCount != 1) {
                notifyIcon1.ShowBalloonTip(5000,"Plug-ins loaded...", "Loaded " + pluginCount + " plug-ins.", ToolTipIcon.Info);
            }
            else {
                notifyIcon1.ShowBalloonTip(5000,"Plug-ins loaded...", "Loaded " + pluginCount + " plug-in.", ToolTipIcon.Info);
            }
        }

        /// <summary>
        /// When the user closes a persistent view it is hidden instead, so the form stays in
        /// persistentViewForms and can be shown again; closes for any other reason go ahead.
        /// </summary>
        private void persistentViewForm_FormClosing(object sender, FormClosingEventArgs e) {
            if (e.CloseReason == CloseReason.UserClosing) {
                e.Cancel = true;
                ((Form)sender).Hide();
            }
        }

        /// <summary>
        /// Applies the same hide-on-user-close rule to the plug-in window, which is created once in
        /// its field initializer.
        /// </summary>
        private void windowPluginControlForm_FormClosing(object sender, FormClosingEventArgs e) {
            if (e.CloseReason == CloseReason.UserClosing) {
                e.Cancel = true;
                windowPluginControlForm.Hide();
            }
        }

		/// <summary>
		/// Runs when the update worker finishes, whether or not Update threw, and loads plug-ins
		/// from the updated directory.
		/// </summary>
		private void updateWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            syncProgressForm.HideWithInvokeCheck();
            loadPlugins();
        }

		/// <summary>
		/// Runs on a worker thread; the updater arrives as the RunWorkerAsync argument.
		/// </summary>
		private void updateWorker_DoWork(object sender, DoWorkEventArgs e) {
			StandardPluginUpdater updater = (StandardPluginUpdater)e.Argument;
			updater.Update();
		}

		/// <summary>
		/// Overall progress across all files, as a percentage.
		/// </summary>
		private void updater_UpdateProgessChanged(object sender, int percentComplete) {
			syncProgressForm.TotalSynchronizeProgress = percentComplete;
		}

		private void updater_AppliedChange(object sender, AppliedChangeEventArgs e) {
			syncProgressForm.FileSynchronizeProgress = 100;
		}

		private void updater_CopyingFile(object sender, CopyingFileEventArgs e) {
			syncProgressForm.FileSynchronizeProgress = e.PercentCopied;
		}

		/// <summary>
		/// Starts a new file: shows its name and resets the per-file bar to 0, after which
		/// CopyingFile raises it and AppliedChange sets it to 100. When the change carries no new
		/// file data, the current file's name is shown.
		/// </summary>
		private void updater_ApplyingChange(object sender, ApplyingChangeEventArgs e) {
            if(e.NewFileData != null) {
                syncProgressForm.FileSynchronizeName = e.NewFileData.Name;
            }
            else {
                syncProgressForm.FileSynchronizeName = e.CurrentFileData.Name;
            }
			syncProgressForm.FileSynchronizeProgress = 0;
		}

        /// <summary>
        /// A user close only minimizes, and because Resize then hides the taskbar entry, the app
        /// keeps running in the tray. Other closes, such as Application.Exit from the Exit items,
        /// copy the selected IDs into the settings, which Application_ApplicationExit then saves.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e) {
            if (e.CloseReason == CloseReason.UserClosing) {
                e.Cancel = true;
                this.WindowState = FormWindowState.Minimized;
            }
            else {
                // save loaded plugins
                Properties.Settings.Default.LoadedPlugins.Clear();
                foreach (string plugin in pluginsToLoad) {
                    Properties.Settings.Default.LoadedPlugins.Add(plugin);
                }
            }
        }

        private void Application_ApplicationExit(object sender, EventArgs e) {
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Undoes pluginControl_PluginSelected: uninstalls the plug-in, forgets its ID, drops its
        /// tab pages and its active entry, then mirrors the removal to the other control.
        /// </summary>
        private void pluginControl_PluginRemoved(PluginControl sender, IPlugin plugin) {
			// uninstall plugin
			pluginLoader.RemovePlugin(plugin, controller);
            // Rebuilding the list drops the entry with this ID.
            var newList = new List<string>();
            // Every copy of the ID is dropped, so removing a from [a, b, a] leaves [b].
            foreach (var p in pluginsToLoad) {
                if (p != plugin.ID) {
                    newList.Add(p);
                }
            }
            pluginsToLoad = newList;

            // remove associated tab pages
            if (pluginPages.ContainsKey(plugin.ID)) {
                foreach (TabPage page in pluginPages[plugin.ID]) {
                    tabControl.TabPages.Remove(page);
                }
                pluginPages.Remove(plugin.ID);
            }
            activePlugins.Remove(plugin.ID);

			// A sender that is neither control mirrors nothing.
			if(sender == flyoutPluginControl) {
				windowPluginControl.RemovePlugin(plugin, false);
			}
			else if(sender == windowPluginControl) {
				flyoutPluginControl.RemovePlugin(plugin, false);
			}
        }

		/// <summary>
		/// Installs a plug-in reported by either control and records its ID for the next start. It
		/// gives each view manager that is a Control its own tab, starts the plug-in and mirrors
		/// the selection to the other control.
		/// </summary>
		private void pluginControl_PluginSelected(PluginControl sender, IPlugin plugin) {
			// install plugin
			pluginLoader.LoadPlugin(plugin, controller);
            // A plug-in restored from the settings is already listed.
            if (!this.pluginsToLoad.Contains(plugin.ID)) {
                this.pluginsToLoad.Add(plugin.ID);
            }
            // Pages are stored under the plug-in ID so that removal and the tab close button can
            // find them; view managers that are not Controls get no page.
            if (plugin.ViewManagers.Count > 0) {
                List<TabPage> pages = new List<TabPage>();
                foreach (var vm in plugin.ViewManagers) {
                    Control c = vm as Control;
                    if (c != null) {
                        pages.Add(addTabPageControl(plugin.DisplayName, c));
                    }
                }
                pluginPages[plugin.ID] = pages;
            }

            // Start runs only when this handler is called on the form's own thread.
            if (!this.InvokeRequired) {
                plugin.Start();
            }

			activePlugins[plugin.ID] = plugin;

			if(sender == flyoutPluginControl) {
				windowPluginControl.SelectPlugin(plugin, false);
			}
			else if(sender == windowPluginControl) {
				flyoutPluginControl.SelectPlugin(plugin, false);
			}
        }
        #endregion

        /// <summary>
        /// Wraps a control in a new tab page with a top strip holding a close button, adds the page
        /// to tabControl and returns it so the caller can track it by plug-in. The close handler
        /// reaches the page through the strip's Parent, so the strip must stay a direct child of
        /// the page.
        /// </summary>
        TabPage addTabPageControl(string displayName, Control control) {
            TabPage newTabPage = new TabPage(displayName);

            control.Dock = DockStyle.Fill;
            newTabPage.Controls.Add(control);

            ToolStrip closeStrip = new ToolStrip();
            closeStrip.Dock = DockStyle.Top;

            Assembly myAssembly = Assembly.GetExecutingAssembly();
            // The close image is read from an embedded resource again for each new page.
            Stream myStream = myAssembly.GetManifestResourceStream("Dravotix.MVCShell.closer.png");
            Image closerImage = Image.FromStream(myStream);
            ToolStripButton closeButton = new ToolStripButton(closerImage);
            // Right alignment puts the close button at the right end of the strip; Mono ignores a
            // strip's right-to-left layout, which left the button under the flyout strip.
            closeButton.Alignment = ToolStripItemAlignment.Right;
            closeButton.ImageScaling = ToolStripItemImageScaling.None;
            closeButton.Click += new EventHandler(closeButton_Click);
            closeStrip.Items.Add(closeButton);

            closeStrip.RenderMode = ToolStripRenderMode.System;
            closeStrip.GripStyle = ToolStripGripStyle.Hidden;

            newTabPage.Controls.Add(closeStrip);
            tabControl.TabPages.Add(newTabPage);
            
            return newTabPage;
        }

        /// <summary>
        /// Closes a tab page and, when it was the plug-in's last page, removes the plug-in through
        /// the flyout control. For example, a plug-in with two pages keeps running after the first
        /// close; the second close empties its list and removes it.
        /// </summary>
        void closeButton_Click(object sender, EventArgs e) {
            TabPage selectedPage = (TabPage)(sender as ToolStripButton).Owner.Parent;
            tabControl.TabPages.Remove(selectedPage);
            string pluginId = null;
            foreach(var pluginPage in pluginPages) {
                if(pluginPage.Value.Contains(selectedPage)) {
                    pluginPage.Value.Remove(selectedPage);
                    if(pluginPage.Value.Count == 0) {
                        pluginId = pluginPage.Key;
                    }
                }
            }
            if (pluginId != null) {
                // Passes true here, while the mirroring in the selection handlers passes false.
                flyoutPluginControl.RemovePlugin(this.activePlugins[pluginId], true);
            }
        }


        #region flyout events
        /// <summary>
        /// Makes room for a pinned flyout control by splitting the main area, with the wrapper
        /// filling its panel.
        /// </summary>
        private void flyoutToolStrip1_ControlPinned(Control wrapper, Control control) {
            wrapper.Dock = DockStyle.Fill;
            // If splitPanel is in mainPanel, something is already pinned: the left panel's current
            // control and the new wrapper go side by side into a nested SplitContainer, which
            // takes their place in that panel.
            if (mainPanel.Controls.Contains(splitPanel)) {
                Control originalControl = splitPanel.Panel1.Controls[0];
                splitPanel.Panel1.Controls.Clear();
                
                SplitContainer temp = new SplitContainer();
                temp.Panel1.Controls.Add(originalControl);
                temp.Panel2.Controls.Add(wrapper);
                temp.Dock = DockStyle.Fill;

                splitPanel.Panel1.Controls.Add(temp);
            }
            else {
                // Nothing is pinned yet: tabControl moves to the right panel of a new split and
                // the wrapper takes the left.
                mainPanel.Controls.Remove(tabControl);
                splitPanel = new SplitContainer();
                splitPanel.Panel1.Controls.Add(wrapper);
                splitPanel.Panel2.Controls.Add(tabControl);
                splitPanel.Dock = DockStyle.Fill;
                mainPanel.Controls.Add(splitPanel); 
            }
        }
        /// <summary>
        /// Reverses the layout built by flyoutToolStrip1_ControlPinned.
        /// </summary>
        private void flyoutToolStrip1_ControlUnpinned(Control wrapper, Control control) {
            // A wrapper sitting directly in the left panel was the only pinned control, so the
            // split is taken apart and tabControl goes back into mainPanel.
            if (splitPanel.Panel1.Controls.Contains(wrapper)) { 
                splitPanel.Panel1.Controls.Remove(wrapper);
                splitPanel.Panel2.Controls.Remove(tabControl);
                mainPanel.Controls.Remove(splitPanel);

                wrapper.Dock = DockStyle.None;
                mainPanel.Controls.Add(tabControl);
            }
            else {
                // Otherwise the left panel holds a nested split; the control beside the wrapper is
                // kept and moved back into the left panel in place of that split.
                SplitContainer pluginSplit = (SplitContainer)splitPanel.Panel1.Controls[0];
                Control originalControl;
                if (pluginSplit.Panel1.Controls.Contains(wrapper)) {
                    originalControl = pluginSplit.Panel2.Controls[0];
                    pluginSplit.Panel1.Controls.Remove(wrapper);
                    pluginSplit.Panel2.Controls.Remove(originalControl);
                }
                else {
                    originalControl = pluginSplit.Panel1.Controls[0];
                    pluginSplit.Panel1.Controls.Remove(originalControl);
                    pluginSplit.Panel2.Controls.Remove(wrapper);
                }
                wrapper.Dock = DockStyle.None;
                splitPanel.Panel1.Controls.Remove(pluginSplit);
                splitPanel.Panel1.Controls.Add(originalControl);
            }
        }
        #endregion

        #region IRequestProcessor functions
        /// <summary>
        /// Built anew on each read; the constructor registers a route for each of these types, and
        /// ProcessRequest handles the same ones.
        /// </summary>
        public IList<Type> DesiredRequests {
            get {
                List<Type> types = new List<Type>();
                types.Add(typeof(AddApplicationLevelFeatureAccessorRequest));
                types.Add(typeof(AddViewRequest));
                types.Add(typeof(AddPersistentViewRequest));
                types.Add(typeof(AddViewManagerRequest));
                types.Add(typeof(GUIThreadExecutionRequest));
                return types;
            }
        }

		protected delegate void ProcessRequestDelegate(IRequest request);
		/// <summary>
		/// Handles requests routed by the controller. A call from another thread is marshalled with
		/// Invoke, which blocks the caller until the request has been handled on the form's thread.
		/// The request is then tested against each type in turn, the first match acts, and any
		/// other type is ignored.
		/// </summary>
		public void ProcessRequest(IRequest request) {
            if (this.InvokeRequired) {
                var rp = new ProcessRequestDelegate(ProcessRequest);
                this.Invoke(rp, request);
                return;
            }
            var addFeatureAccessorRequest = request as AddApplicationLevelFeatureAccessorRequest;
            var addViewRequest = request as AddViewRequest;
            var addPersistentViewRequest = request as AddPersistentViewRequest;
            var addViewManagerRequest = request as AddViewManagerRequest;
            var addGUIThreadExecutionRequest = request as GUIThreadExecutionRequest;
            if (addFeatureAccessorRequest != null) {
                switch (addFeatureAccessorRequest.FeatureAccessorType) {
                    // A plain button on the menu bar whose click calls the request's delegate.
                    case FeatureAccessorType.ToolStrip:
                        ToolStripButtonWithGUID buttonItem1 = new ToolStripButtonWithGUID(addFeatureAccessorRequest.AccessFeatureDelegate);
                        buttonItem1.Text = (string)addFeatureAccessorRequest.Name;
                        buttonItem1.ToolTipText = (string)addFeatureAccessorRequest.ToolTip;
                        if (addFeatureAccessorRequest.Image != null) {
                            buttonItem1.Image = (System.Drawing.Image)addFeatureAccessorRequest.Image;
                        }
                        this.menuStrip1.Items.Add(buttonItem1);
                        break;
                    case FeatureAccessorType.ToolStripDropDownButton:
                        // Two items share the same delegate, one for the menu bar and one for the
                        // tray menu, grouped under the menu named by the request's Tag. Other
                        // accessor types fall through the switch and add nothing.
                        ToolStripMenuItemWithGUID newItem1 = new ToolStripMenuItemWithGUID(addFeatureAccessorRequest.AccessFeatureDelegate);
                        newItem1.Text = (string)addFeatureAccessorRequest.Name;
                        newItem1.ToolTipText = (string)addFeatureAccessorRequest.ToolTip;
                        if (addFeatureAccessorRequest.Image != null) {
                            newItem1.Image = (System.Drawing.Image)addFeatureAccessorRequest.Image;
                        }
                        ToolStripMenuItemWithGUID newItem2 = new ToolStripMenuItemWithGUID(addFeatureAccessorRequest.AccessFeatureDelegate);
                        newItem2.Text = (string)addFeatureAccessorRequest.Name;
                        newItem2.ToolTipText = (string)addFeatureAccessorRequest.ToolTip;
                        if (addFeatureAccessorRequest.Image != null) {
                            newItem2.Image = (System.Drawing.Image)addFeatureAccessorRequest.Image;
                        }
                        this.createMenuItem(newItem1, newItem2, (string)addFeatureAccessorRequest.Tag);

                        break;
                }
            }
            else if (addViewRequest != null) {
                ProcessAddViewRequest(addViewRequest.ViewConstructor);
            }
            else if (addPersistentViewRequest != null) {
                // Persistent views are built at once but not shown: the form is stored under a new
                // GUID and opened from menu items that carry it. Unlike ProcessAddViewRequest, a
                // view that is not a UserControl keeps the Form's default size.
                Form formView = new Form();
                IView view = addPersistentViewRequest.ViewConstructor.Invoke();
                if (view is UserControl) {
                    formView.ClientSize = ((UserControl)view).Size;
                }
                formView.Controls.Add((Control)view);
                ((Control)view).Dock = DockStyle.Fill;
                string guid = System.Guid.NewGuid().ToString();
                persistentViewForms.Add(guid, formView);
                // Closing only hides the form, so its menu entry can show it again.
                formView.FormClosing += persistentViewForm_FormClosing;
                ToolStripMenuItemWithID nitem = new ToolStripMenuItemWithID(addPersistentViewRequest.Name, guid);
                nitem.Click += new EventHandler(menuItem_Click);
                ToolStripMenuItemWithID nitem2 = new ToolStripMenuItemWithID(addPersistentViewRequest.Name, guid);
                nitem2.Click += new EventHandler(menuItem_Click);
                createMenuItem(nitem, nitem2, addPersistentViewRequest.CategoryName);
                foreach (var type in view.DesiredSubscriptions) {
                    controller.Subscribe(view, type);
                }
                view.Start();
            }
            else if (addViewManagerRequest != null) {
                try {
                    // The factory and the plug-in ID come from named request parameters. The tab
                    // is titled with the active plug-in's display name, so an ID missing from
                    // activePlugins throws there; that failure, like any other here, is only
                    // logged.
                    var factory = (IViewManagerFactory)addViewManagerRequest[ViewManagerFactoryRequestParameter.NAME].Data;
                    var pluginId = (string)addViewManagerRequest[PluginIdRequestParameter.NAME].Data;

                    if (!pluginPages.ContainsKey(pluginId)) {
                        pluginPages[pluginId] = new List<TabPage>();
                    }
                    var vm = factory.CreateViewManager();
                    controller.AddViewManager(vm);
                    foreach (var type in vm.DesiredSubscriptions) {
                        controller.Subscribe(vm, type);
                    }
                    Control c = vm as Control;
                    if (c != null) {
                        pluginPages[pluginId].Add(addTabPageControl(this.activePlugins[pluginId].DisplayName, c));
                    }
                    vm.Start();
                }
                catch (Exception ex) {
                    sendErrorToLog("Error in MainForm.ProcessRequest: " + ex.Message);
                }
            }
            else if(addGUIThreadExecutionRequest != null) {
                // Runs the delegate on the GUI thread, since ProcessRequest has already been
                // marshalled there.
                addGUIThreadExecutionRequest.ThreadDelegate();
            }
		}

		/// <summary>
		/// Opens a plain view window, sized to the view when it is a UserControl and to 600 by 420
		/// otherwise. Subscriptions are added before the form is shown and the view is started.
		/// </summary>
		void ProcessAddViewRequest(ViewConstructor viewConstructor) {
			Form viewForm = new Form();
			IView view = viewConstructor.Invoke();
			if (view is UserControl) {
				viewForm.ClientSize = ((UserControl)view).Size;
			}
			else {
				viewForm.Size = new Size(600, 420);
			}
			viewForm.Controls.Add((Control)view);
			((Control)view).Dock = DockStyle.Fill;
			foreach (Type type in view.DesiredSubscriptions) {
				this.controller.Subscribe(view, type);
			}
			viewForm.Show();
            view.Start();
		}

        delegate void menuItem_ClickDelegate(object sender, EventArgs e);
        /// <summary>
        /// Menu bar button that calls a feature delegate when clicked; each instance gets its own
        /// GUID.
        /// </summary>
        class ToolStripButtonWithGUID : ToolStripButton {
            FeatureAccessorDelegate featureAccessor;
            string guid = System.Guid.NewGuid().ToString();
            public ToolStripButtonWithGUID(FeatureAccessorDelegate featureAccessor) {
                this.featureAccessor = featureAccessor;
                this.Click += new EventHandler(toolButtonWithGUID_Click);
            }
            public string GUID {
                get { return guid; }
            }
            private void toolButtonWithGUID_Click(object sender, EventArgs e) {
                featureAccessor();
            }
        }
        class ToolStripMenuItemWithGUID : ToolStripMenuItem {
            FeatureAccessorDelegate featureAccessor;
            string guid = System.Guid.NewGuid().ToString();
            public ToolStripMenuItemWithGUID(FeatureAccessorDelegate featureAccessor) {
                this.featureAccessor = featureAccessor;
                this.Click += new EventHandler(toolButtonWithGUID_Click);
            }
            public string GUID {
                get { return guid; }
            }
            private void toolButtonWithGUID_Click(object sender, EventArgs e) {
                featureAccessor();
            }
        }
        /// <summary>
        /// Menu item whose UniqueID is a persistentViewForms key; its Name and Text are both the
        /// view's display name.
        /// </summary>
        class ToolStripMenuItemWithID : ToolStripMenuItem {
            string id;
            public ToolStripMenuItemWithID(string name, string id)
                : base(name) {
                this.Name = name;
                this.id = id;
            }
            public string UniqueID { get { return id; } }
        }
        #endregion

        #region menu building
		/// <summary>
		/// Adds newitem1 under the menu bar entry whose text equals menuName, and newitem2 under
		/// the matching tray menu entry, creating either entry when it is missing. For example, the
		/// first of two views in category Reports creates a Reports entry in each menu, and the
		/// second reuses both.
		/// </summary>
		void createMenuItem(ToolStripMenuItem newitem1, ToolStripMenuItem newitem2, string menuName) {
            lock (this) {
                ToolStripItem featureItemFound = null;
                foreach (ToolStripItem item in menuStrip1.Items) {
                    if (item is ToolStripMenuItem && menuName.Equals(item.Text)) {
                        featureItemFound = item;
                        break;
                    }
                }
                ToolStripMenuItem foundGroup = (ToolStripMenuItem)featureItemFound;
                if (foundGroup == null) {
                    foundGroup = new ToolStripMenuItem(menuName);
                    foundGroup.Name = menuName;
                    this.menuStrip1.Items.Add(foundGroup);
                }
                foundGroup.DropDown.Items.Add(newitem1);
                // Matching by text also finds the designer's hidden View entries, so the first
                // item in category View makes them visible.
                foundGroup.Visible = true;
                featureItemFound = null;
                foreach (ToolStripItem item in contextMenuStrip1.Items) {
                    if (item is ToolStripMenuItem && menuName.Equals(item.Text)) {
                        featureItemFound = item;
                        break;
                    }
                }
                foundGroup = (ToolStripMenuItem)featureItemFound;
                if (foundGroup == null) {
                    foundGroup = new ToolStripMenuItem(menuName);
                    foundGroup.Name = menuName;
                    // Inserted at index 0 so plug-in groups sit above the designer's fixed tray
                    // items.
                    this.contextMenuStrip1.Items.Insert(0, foundGroup);
                }
                foundGroup.DropDown.Items.Add(newitem2);
                foundGroup.Visible = true;
            }
		}
        #endregion

        #region event handlers
        /// <summary>
        /// Shows and activates the persistent view form whose GUID the clicked item carries,
        /// bringing back a form its closing handler hid.
        /// </summary>
        void menuItem_Click(object sender, EventArgs e) {
            if (this.InvokeRequired) {
                menuItem_ClickDelegate rp = new menuItem_ClickDelegate(menuItem_Click);
                this.Invoke(rp, sender, e);
                return;
            }
            Form form = this.persistentViewForms[((ToolStripMenuItemWithID)sender).UniqueID];
            form.Show();
            form.Activate();
        }
        #endregion
		private void openToolStripMenuItem_Click(object sender, EventArgs e) {
			FolderBrowserDialog dialog = new FolderBrowserDialog();
			if(dialog.ShowDialog() == DialogResult.OK) {
				// Only the setting changes here; it is read by the constructor and loadPlugins, so
				// plug-ins already loaded stay as they are.
				Properties.Settings.Default.PluginDirectory = dialog.SelectedPath;
			}
        }

    /// <summary>
    /// Writes through the Enterprise Library Logger under the Error category.
    /// </summary>
    private void sendErrorToLog(string message) {
      LogEntry entry = new LogEntry();
      entry.Message = message;
      entry.Priority = 100;
      entry.Categories.Add("Error");
      Logger.Write(entry);
    }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e) {
        // Application.Exit raises FormClosing with a reason other than a user close, so the
        // plug-in list is copied to the settings before exit.
        Application.Exit();
        }

        private void optionsToolStripMenuItem_Click(object sender, EventArgs e) {
            OptionsDialog dialog = new OptionsDialog();
            dialog.ShowDialog();
        }

        private void helpTopicsToolStripMenuItem_Click(object sender, EventArgs e) {
            Help.ShowHelp(this,"MVCShell.chm");
        }

        /// <summary>
        /// Restores the last non-minimized state recorded in MainForm_Resize. The field defaults to
        /// Normal. Under Mono, leaving the taskbar on minimizing recreates the window, which then
        /// reports Normal while still minimized, so only Activate brings it back.
        /// </summary>
        void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e) {
            this.WindowState = shownWindowState;
            this.Show();
            this.Activate();
        }

        /// <summary>
        /// Records the restore size only in the Normal state, so maximizing or minimizing never
        /// overwrites it, and remembers the last visible state for the tray double-click. The state
        /// setting accepts any value, Minimized included, so the next start can open minimized and
        /// off the taskbar.
        /// </summary>
        private void MainForm_Resize(object sender, EventArgs e) {
            //save window size and state settings
            if (WindowState == FormWindowState.Normal) {
                Properties.Settings.Default.WindowSize = Size;
                shownWindowState = FormWindowState.Normal;
            }
            else if (WindowState == FormWindowState.Maximized) {
                shownWindowState = FormWindowState.Maximized;
            }
            this.ShowInTaskbar = (WindowState != FormWindowState.Minimized);

            Properties.Settings.Default.WindowState = WindowState;         
        }

        /// <summary>
        /// The flag is saved before Restart so the new process sees it and deletes the plug-in
        /// directory in its constructor.
        /// </summary>
        private void resetPluginsToolStripMenuItem_Click(object sender, EventArgs e) {
            if (MessageBox.Show("The application must restart in order to complete this operation. Would you like to continue?","Application requires restart!",MessageBoxButtons.YesNo,MessageBoxIcon.Question,MessageBoxDefaultButton.Button1) == DialogResult.Yes) {
                Properties.Settings.Default.ClearPlugins = true;
                Properties.Settings.Default.Save();
                Application.Restart(); 
            }
        }

        private void pluginsToolStripMenuItem_Click(object sender, EventArgs e) {
            // Shows the form that loadPlugins fills; before loadPlugins runs it has no plug-in
            // control.
            windowPluginControlForm.Show();
        }

        #region IRequestProcessor Members

        /// <summary>
        /// Explicit interface member that reports the control's own IsDisposed.
        /// </summary>
        bool IRequestProcessor.IsDisposed {
            get { return this.IsDisposed; }
        }

        #endregion

        #region designer

        private IContainer components;
        private TabControl tabControl;
        private Panel mainPanel;
        private MenuStrip menuStrip1;
        private FlyoutToolStrip flyoutToolStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem toolsToolStripMenuItem;
        private ToolStripMenuItem optionsToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem viewToolStripMenuItem;
        private ToolStripMenuItem helpTopicsToolStripMenuItem;
        private NotifyIcon notifyIcon1;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem exitToolStripMenuItem1;
        private ToolStripMenuItem optionsToolStripMenuItem1;
        private ToolStripMenuItem helpTopicsToolStripMenuItem1;
        private ToolStripMenuItem viewToolStripMenuItem1;
        private ToolStripMenuItem helpTopicsToolStripMenuItem2;
        private ToolStripMenuItem optionsToolStripMenuItem2;
        private ToolStripMenuItem pluginsToolStripMenuItem;
        private ToolStripMenuItem resetPluginsToolStripMenuItem;
        private ToolStripMenuItem resetPluginsToolStripMenuItem1;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                // Under Mono a tray icon that has shown a balloon keeps the process from exiting
                // unless it is hidden before it is disposed.
                notifyIcon1.Visible = false;
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the designer layout: a menu bar with File, Tools, Help and a hidden View menu, a
        /// left-docked flyout strip, a panel holding tabControl, and a tray icon. The tray icon's
        /// context menu mirrors Help, Tools and a hidden View, and adds Plugins and Exit. Shown,
        /// FormClosing and Resize are wired to the handlers above.
        /// </summary>
        private void InitializeComponent() {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            this.mainPanel = new Panel();
            this.tabControl = new TabControl();
            this.menuStrip1 = new MenuStrip();
            this.fileToolStripMenuItem = new ToolStripMenuItem();
            this.exitToolStripMenuItem = new ToolStripMenuItem();
            this.toolsToolStripMenuItem = new ToolStripMenuItem();
            this.optionsToolStripMenuItem = new ToolStripMenuItem();
            this.resetPluginsToolStripMenuItem1 = new ToolStripMenuItem();
            this.helpToolStripMenuItem = new ToolStripMenuItem();
            this.helpTopicsToolStripMenuItem = new ToolStripMenuItem();
            this.viewToolStripMenuItem = new ToolStripMenuItem();
            this.flyoutToolStrip1 = new FlyoutToolStrip();
            this.notifyIcon1 = new NotifyIcon(this.components);
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.helpTopicsToolStripMenuItem1 = new ToolStripMenuItem();
            this.helpTopicsToolStripMenuItem2 = new ToolStripMenuItem();
            this.optionsToolStripMenuItem1 = new ToolStripMenuItem();
            this.optionsToolStripMenuItem2 = new ToolStripMenuItem();
            this.resetPluginsToolStripMenuItem = new ToolStripMenuItem();
            this.pluginsToolStripMenuItem = new ToolStripMenuItem();
            this.exitToolStripMenuItem1 = new ToolStripMenuItem();
            this.viewToolStripMenuItem1 = new ToolStripMenuItem();
            this.mainPanel.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainPanel
            // 
            this.mainPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.mainPanel.Controls.Add(this.tabControl);
            this.mainPanel.Location = new Point(25, 25);
            this.mainPanel.Name = "mainPanel";
            this.mainPanel.Size = new Size(267, 242);
            this.mainPanel.TabIndex = 1;
            // 
            // tabControl
            // 
            this.tabControl.Dock = DockStyle.Fill;
            this.tabControl.Location = new Point(0, 0);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new Size(267, 242);
            this.tabControl.TabIndex = 0;
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new ToolStripItem[] {
                this.fileToolStripMenuItem,
                this.toolsToolStripMenuItem,
                this.helpToolStripMenuItem,
                this.viewToolStripMenuItem});
            this.menuStrip1.Location = new Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new Size(292, 24);
            this.menuStrip1.TabIndex = 2;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new Size(103, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // toolsToolStripMenuItem
            // 
            this.toolsToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.optionsToolStripMenuItem,
                this.resetPluginsToolStripMenuItem1});
            this.toolsToolStripMenuItem.Name = "toolsToolStripMenuItem";
            this.toolsToolStripMenuItem.Size = new Size(44, 20);
            this.toolsToolStripMenuItem.Text = "Tools";
            // 
            // optionsToolStripMenuItem
            // 
            this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
            this.optionsToolStripMenuItem.Size = new Size(149, 22);
            this.optionsToolStripMenuItem.Text = "Options";
            this.optionsToolStripMenuItem.Click += new EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // resetPluginsToolStripMenuItem1
            // 
            this.resetPluginsToolStripMenuItem1.Name = "resetPluginsToolStripMenuItem1";
            this.resetPluginsToolStripMenuItem1.Size = new Size(149, 22);
            this.resetPluginsToolStripMenuItem1.Text = "Reset Plugins";
            this.resetPluginsToolStripMenuItem1.Click += new EventHandler(this.resetPluginsToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new ToolStripItem[] {
                this.helpTopicsToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new Size(40, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // helpTopicsToolStripMenuItem
            // 
            this.helpTopicsToolStripMenuItem.Name = "helpTopicsToolStripMenuItem";
            this.helpTopicsToolStripMenuItem.Size = new Size(139, 22);
            this.helpTopicsToolStripMenuItem.Text = "Help Topics";
            this.helpTopicsToolStripMenuItem.Click += new EventHandler(this.helpTopicsToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem
            // 
            this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
            this.viewToolStripMenuItem.Size = new Size(41, 20);
            this.viewToolStripMenuItem.Text = "View";
            this.viewToolStripMenuItem.Visible = false;
            // 
            // flyoutToolStrip1
            // 
            this.flyoutToolStrip1.AutoSize = false;
            this.flyoutToolStrip1.Dock = DockStyle.Left;
            this.flyoutToolStrip1.GripStyle = ToolStripGripStyle.Hidden;
            this.flyoutToolStrip1.Location = new Point(0, 24);
            this.flyoutToolStrip1.Name = "flyoutToolStrip1";
            this.flyoutToolStrip1.RenderMode = ToolStripRenderMode.System;
            this.flyoutToolStrip1.Size = new Size(26, 242);
            this.flyoutToolStrip1.TabIndex = 3;
            this.flyoutToolStrip1.Text = "flyoutToolStrip1";
            this.flyoutToolStrip1.ControlUnpinned += new OnControlPinnedChanged(this.flyoutToolStrip1_ControlUnpinned);
            this.flyoutToolStrip1.ControlPinned += new OnControlPinnedChanged(this.flyoutToolStrip1_ControlPinned);
            // 
            // notifyIcon1
            // 
            this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
            this.notifyIcon1.Icon = (Icon)resources.GetObject("notifyIcon1.Icon");
            this.notifyIcon1.Text = "MVC Shell";
            this.notifyIcon1.Visible = true;
            this.notifyIcon1.MouseDoubleClick += new MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.helpTopicsToolStripMenuItem1,
                this.optionsToolStripMenuItem1,
                this.pluginsToolStripMenuItem,
                this.exitToolStripMenuItem1,
                this.viewToolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new Size(119, 114);
            // 
            // helpTopicsToolStripMenuItem1
            // 
            this.helpTopicsToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
                this.helpTopicsToolStripMenuItem2});
            this.helpTopicsToolStripMenuItem1.Name = "helpTopicsToolStripMenuItem1";
            this.helpTopicsToolStripMenuItem1.Size = new Size(118, 22);
            this.helpTopicsToolStripMenuItem1.Text = "Help";
            // 
            // helpTopicsToolStripMenuItem2
            // 
            this.helpTopicsToolStripMenuItem2.Name = "helpTopicsToolStripMenuItem2";
            this.helpTopicsToolStripMenuItem2.Size = new Size(139, 22);
            this.helpTopicsToolStripMenuItem2.Text = "Help Topics";
            this.helpTopicsToolStripMenuItem2.Click += new EventHandler(this.helpTopicsToolStripMenuItem_Click);
            // 
            // optionsToolStripMenuItem1
            // 
            this.optionsToolStripMenuItem1.DropDownItems.AddRange(new ToolStripItem[] {
                this.optionsToolStripMenuItem2,
                this.resetPluginsToolStripMenuItem});
            this.optionsToolStripMenuItem1.Name = "optionsToolStripMenuItem1";
            this.optionsToolStripMenuItem1.Size = new Size(118, 22);
            this.optionsToolStripMenuItem1.Text = "Tools";
            // 
            // optionsToolStripMenuItem2
            // 
            this.optionsToolStripMenuItem2.Name = "optionsToolStripMenuItem2";
            this.optionsToolStripMenuItem2.Size = new Size(149, 22);
            this.optionsToolStripMenuItem2.Text = "Options";
            this.optionsToolStripMenuItem2.Click += new EventHandler(this.optionsToolStripMenuItem_Click);
            // 
            // resetPluginsToolStripMenuItem
            // 
            this.resetPluginsToolStripMenuItem.Name = "resetPluginsToolStripMenuItem";
            this.resetPluginsToolStripMenuItem.Size = new Size(149, 22);
            this.resetPluginsToolStripMenuItem.Text = "Reset Plugins";
            this.resetPluginsToolStripMenuItem.Click += new EventHandler(this.resetPluginsToolStripMenuItem_Click);
            // 
            // pluginsToolStripMenuItem
            // 
            this.pluginsToolStripMenuItem.Name = "pluginsToolStripMenuItem";
            this.pluginsToolStripMenuItem.Size = new Size(118, 22);
            this.pluginsToolStripMenuItem.Text = "Plugins";
            this.pluginsToolStripMenuItem.Click += new EventHandler(this.pluginsToolStripMenuItem_Click);
            // 
            // exitToolStripMenuItem1
            // 
            this.exitToolStripMenuItem1.Name = "exitToolStripMenuItem1";
            this.exitToolStripMenuItem1.Size = new Size(118, 22);
            this.exitToolStripMenuItem1.Text = "Exit";
            this.exitToolStripMenuItem1.Click += new EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // viewToolStripMenuItem1
            // 
            this.viewToolStripMenuItem1.Name = "viewToolStripMenuItem1";
            this.viewToolStripMenuItem1.Size = new Size(118, 22);
            this.viewToolStripMenuItem1.Text = "View";
            this.viewToolStripMenuItem1.Visible = false;
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(292, 266);
            this.Controls.Add(this.flyoutToolStrip1);
            this.Controls.Add(this.mainPanel);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "MainForm";
            this.Text = "MVC Shell";
            this.Shown += new EventHandler(this.MainForm_Shown);
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
            this.Resize += new EventHandler(this.MainForm_Resize);
            this.mainPanel.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
