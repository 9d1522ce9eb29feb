using System.Collections.Generic;
using Dravotix.MVCFramework.Plugin;

namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// Helpers for loading plug-ins.
    /// </summary>
    public static class PluginTools
    {
        /// <summary>
        /// Orders the plug-ins named in loadOrder (top of the stack first) so that each comes after
        /// the plug-ins it depends on. Dependencies missing from pluginList are skipped.
        /// </summary>
        public static Queue<IPlugin> ScheduleDependencyLoading(Dictionary<string, IPlugin> pluginList, Stack<string> loadOrder)
        {
            Queue<IPlugin> result = new Queue<IPlugin>();
            List<string> scheduled = new List<string>();
            foreach (string pluginId in loadOrder)
            {
                schedule(pluginId, pluginList, scheduled, result);
            }
            return result;
        }

        private static void schedule(string pluginId, Dictionary<string, IPlugin> pluginList, List<string> scheduled, Queue<IPlugin> result)
        {
            if (scheduled.Contains(pluginId) || !pluginList.ContainsKey(pluginId))
            {
                return;
            }
            // Marked before its dependencies, so a dependency cycle cannot recurse forever.
            scheduled.Add(pluginId);
            IPlugin plugin = pluginList[pluginId];
            foreach (string dependency in plugin.Dependencies)
            {
                schedule(dependency, pluginList, scheduled, result);
            }
            result.Enqueue(plugin);
        }
    }
}
