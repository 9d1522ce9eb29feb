using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Dravotix.MVCFramework.Plugin;

namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// User control to display a set of plugins with checkboxes for integration
    /// </summary>
    /// <design_document version="4.0.0">
    ///   <section_ref name="PluginFramework"/> 
    /// </design_document>
    public partial class PluginControl : UserControl
    {
        /// <summary>
        /// Lets other components know a plugin was selected in the control
        /// </summary>
        public event OnPluginSelectedChanged PluginSelected;

        /// <summary>
        /// Lets other components know a plugin was unselected in the control
        /// </summary>
        public event OnPluginSelectedChanged PluginRemoved;

        /// <summary>
        /// Plugins by ID, rebuilt on each SetPluginSource call and used to resolve dependencies.
        /// </summary>
        private Dictionary<string, IPlugin> availablePlugins = new Dictionary<string, IPlugin>();
        /// <summary>
        /// Maps each plugin ID to its index in checkedListBox1, so dependencies can be checked by
        /// ID without a text search.
        /// </summary>
        private Dictionary<string, int> positions = new Dictionary<string, int>();

        /// <summary>
        /// Constructor
        /// </summary>
        public PluginControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the plugin source
        /// </summary>
        /// <param name="pluginSource">New plugin source</param>
        public void SetPluginSource(IPluginSource pluginSource)
        {
            checkedListBox1.Items.Clear();
            availablePlugins.Clear();

            // Add the new plugins
            foreach (IPlugin plugin in pluginSource.AvailablePlugins)
            {
                // Items.Add returns the new item's index. The list shows PluginWrapper.ToString,
                // which is DisplayName.
                positions[plugin.ID] = checkedListBox1.Items.Add(new PluginWrapper(plugin));
                // A repeated ID overwrites both dictionary entries, yet each copy stays a separate
                // list item.
                availablePlugins[plugin.ID] = plugin;
            }
        }

        /// <summary>
        /// Selects the plugins by ID.
        /// </summary>
        /// <param name="selectedPlugins">Plugin IDs to select</param>
        /// <param name="fireSelected">if true, this method fires a PluginSeleced event.</param>
        public void SelectPlugins(IList<string> selectedPlugins, bool fireSelected)
        {
            // The stack built from the list has the last ID on top. Plugins are then checked in
            // the order of the returned queue.
            Queue<IPlugin> pluginLoadQueue = PluginTools.ScheduleDependencyLoading(availablePlugins, new Stack<string>(selectedPlugins));

            // Queue plugins
            while (pluginLoadQueue.Count != 0)
            {
                SelectPlugin(pluginLoadQueue.Dequeue(), fireSelected);
            }
        }

        /// <summary>
        /// Selects the plugin.
        /// </summary>
        /// <param name="plugin">Plugin to select</param>
        /// <param name="fireSelected">if true, this method fires a PluginSeleced event.</param>
        public void SelectPlugin(IPlugin plugin, bool fireSelected)
        {
            // Temporarily remove the item checked event handler
            if (!fireSelected)
            {
                // While the handler is detached, checking raises no PluginSelected and pulls in no
                // dependencies.
                checkedListBox1.ItemCheck -= checkedListBox1_ItemCheck;
            }

            // The item is found by the plugin's ID, so plugins whose names share a prefix are
            // never mixed up.
            checkedListBox1.SetItemCheckState(positions[plugin.ID], CheckState.Checked);

            // Put the item checked event handler back if it was removed
            if (!fireSelected)
            {
                checkedListBox1.ItemCheck += checkedListBox1_ItemCheck;
            }
        }

        /// <summary>
        /// Removes the plugin.
        /// </summary>
        /// <param name="plugin">The plugin to remove</param>
        /// <param name="fireRemoved">if false, this method does not fire a PluginRemoved event</param>
        public void RemovePlugin(IPlugin plugin, bool fireRemoved)
        {
            // Temporarily remove the item checked event handler
            if (!fireRemoved)
            {
                checkedListBox1.ItemCheck -= checkedListBox1_ItemCheck;
            }

            PluginWrapper removalItem = new PluginWrapper(plugin);
            checkedListBox1.SetItemCheckState(positions[plugin.ID], CheckState.Unchecked);

            // Put the item checked event handler back if it was removed
            if (!fireRemoved)
            {
                checkedListBox1.ItemCheck += checkedListBox1_ItemCheck;
            }
        }

        /// <summary>
        /// Handler for the item checked event for the control
        /// </summary>
        /// <param name="sender">The source of the event</param>
        /// <param name="e">The event's arguments</param>
        private void checkedListBox1_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the state changes, so this item still reports its old check
            // state.
            PluginWrapper pw = (PluginWrapper)checkedListBox1.Items[e.Index];

            // Dependencies are checked automatically only while PluginSelected has a subscriber.
            if (e.NewValue == CheckState.Checked && this.PluginSelected != null)
            {
                // Add all plugin dependencies to list
                Stack<string> ids = new Stack<string>();
                ids.Push(pw.Plugin.ID);
                Queue<IPlugin> orderedDependencies = PluginTools.ScheduleDependencyLoading(availablePlugins, ids);

                while (orderedDependencies.Count > 0)
                {
                    IPlugin plugin = orderedDependencies.Dequeue();

                    // The plugin itself is already being checked by this event.
                    if (plugin.ID != pw.Plugin.ID)
                    {
                        // Each SetItemChecked raises ItemCheck again. That recurses into the
                        // dependency's own dependencies and fires its PluginSelected before this
                        // plugin's.
                        if (!checkedListBox1.GetItemChecked(positions[plugin.ID]))
                        {
                            checkedListBox1.SetItemChecked(positions[plugin.ID], true);
                        }
                    }
                }

                // This is raised last, so listeners receive newly checked dependencies before the
                // plugin that needs them.
                PluginSelected.Invoke(this, pw.Plugin);
            }
            else if (e.NewValue == CheckState.Unchecked && this.PluginRemoved != null)
            {
                // Unchecking drops only this plugin. Plugins that depend on it stay checked.
                PluginRemoved.Invoke(this, pw.Plugin);
            }
        }

        /// <summary>
        /// Wrapper for showing and tracking the check state of plugins
        /// </summary>
        private class PluginWrapper
        {
            private IPlugin plugin;

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="plugin">Plugin to wrap</param>
            public PluginWrapper(IPlugin plugin)
            {
                this.plugin = plugin;
            }

            /// <summary>
            /// Gets the plugin this object is wrapping
            /// </summary>
            public IPlugin Plugin
            {
                get { return plugin; }
            }

            /// <summary>
            /// Gets the plugin name
            /// </summary>
            /// <returns>Plugin name</returns>
            public override string ToString()
            {
                return plugin.DisplayName;
            }
        }
    }
}
