using System;
using System.Collections.Generic;
using System.IO;
using Dravotix.MVCFramework.Controller;

namespace Dravotix.MVCFramework.Plugin
{
    /// <summary>
    /// Supplies the plug-ins that can be loaded.
    /// </summary>
    public interface IPluginSource
    {
        IList<IPlugin> AvailablePlugins { get; }
    }

    /// <summary>
    /// Loads plug-ins into a controller and removes them again.
    /// </summary>
    public interface IPluginLoader
    {
        void LoadPlugins(IController controller);
        void LoadPlugin(IPlugin plugin, IController controller);
        void RemovePlugins(IController controller);
        void RemovePlugin(IPlugin plugin, IController controller);
    }

    /// <summary>
    /// Finds plug-in types in the assemblies of a directory.
    /// </summary>
    public interface IPluginFinder
    {
        IDictionary<Type, FileInfo> Search(DirectoryInfo dirInfo);
    }

    /// <summary>
    /// Brings the plug-in directory up to date with an update source.
    /// </summary>
    public interface IPluginUpdater
    {
        bool UpdateRequired { get; }
        void Update();
    }

    /// <summary>
    /// Reports the progress of a plug-in update in percent.
    /// </summary>
    public delegate void OnUpdateProgressChanged(object sender, int percentComplete);
}
