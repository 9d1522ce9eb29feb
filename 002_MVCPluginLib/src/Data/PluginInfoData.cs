/*
 * Carries a plugin's name and version as data. Both are fixed at construction, while Description
 * can be changed later.
 */
using System;
using Dravotix.MVCFramework.Data;

namespace MVCPluginLib.Data
{
    public class PluginInfoData : IData
    {
        private string pluginName;
        private string pluginVersion;
        private string pluginDescription;

        public PluginInfoData(string name, string version)
        {
            pluginName = name;
            pluginVersion = version;
            // Description starts as an empty string rather than null until a caller sets it.
            pluginDescription = "";
        }

        public string Name { get { return pluginName; } }
        public string Version { get { return pluginVersion; } }
        public string Description
        {
            get { return pluginDescription; }
            set { pluginDescription = value; }
        }
    }
}
