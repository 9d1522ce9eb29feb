using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;
using Dravotix.MVCFramework.Common;

namespace Dravotix.MVCFramework.Plugin
{
    /// <summary>
    /// This is a source for plug-ins that loads plug-ins from the file system. The primary Main appliction uses this as the standard plug-in source.
    /// </summary>
    public class StandardPluginSource : IPluginSource
    {
        private string pluginDirectory;
        /// <summary>
        /// This is the directory to search for plug-in dll's to load.
        /// </summary>
        public string PluginDirectory
        {
            get { return pluginDirectory; }
            set { pluginDirectory = value; }
        }

        /// <summary>
        /// Stays null until the first read of AvailablePlugins, which then fills it.
        /// </summary>
        private List<IPlugin> availablePlugins = null;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="pluginDirectory">Directory to search for plug-in dll's to load.</param>
        public StandardPluginSource(string pluginDirectory)
        {
            this.pluginDirectory = pluginDirectory;
        }

        /// <summary>
        /// Gets the classes that implement the IPlugin interface in loaded assemblies.
        /// </summary>
        /// <returns></returns>
        private List<IPlugin> getPlugins(string pluginDirectory)
        {
            // A missing directory gives an empty list.
            if (Directory.Exists(pluginDirectory))
            {
                AppDomain currentDomain = AppDomain.CurrentDomain;
                // The resolver lets plug-in dependencies load from any plug-in sub-folder. It is
                // added again on each successful scan, so repeated scans would stack handlers.
                currentDomain.AssemblyResolve += new ResolveEventHandler(appDomain_AssemblyResolve);


                List<IPlugin> plugins = new List<IPlugin>();
                try
                {
                    //each directory in the base plugin directory represents a potential plug-in. We will search each one for
                    //plugins. You know in case people want to break them up there.
                    DirectoryInfo dikeln = new DirectoryInfo(pluginDirectory);
                    // Only sub-folders are searched. Dlls placed directly in the plug-in directory
                    // are ignored.
                    foreach (System.IO.DirectoryInfo candidatePluginSubDirectory in dikeln.GetDirectories())
                    {
                        //loop through the files in the directory looking for dlls. We assume the dll's correspond to a plug-in.
                        foreach (FileInfo pluginFile in candidatePluginSubDirectory.GetFiles("*.dll"))
                        {
                            try
                            {
                                Assembly newPluginAssembly = Assembly.LoadFrom(pluginFile.FullName);
                                //We find all the classes in this dll.
                                foreach (Type type in newPluginAssembly.GetTypes())
                                {
                                    //if the class is a plugin we will instantiate it and add it to the list.
                                    if (typeof(IPlugin).IsAssignableFrom(type))
                                    {
                                        // Only types with a public parameterless constructor are
                                        // created. Others that match IPlugin are skipped without a
                                        // log message.
                                        ConstructorInfo constructorInfo = type.GetConstructor(Type.EmptyTypes);
                                        if (constructorInfo != null)
                                        {
                                            IPlugin plugin = (IPlugin)constructorInfo.Invoke(new object[] { });
                                            plugins.Add(plugin);
                                        }
                                    }
                                }
                            }
                            catch (System.Reflection.ReflectionTypeLoadException rtle)
                            {
                                // The loader exceptions are appended because the outer message
                                // alone does not say which types failed.
                                String message = rtle.Message;
                                foreach (Exception e in rtle.LoaderExceptions)
                                    message += "\n" + e.Message;
                                LoggingTools.SendToLog("getPlugins: ReflectionTypeLoadException - " + message + " thrown for " + pluginFile.FullName, LoggingCategories.GENERAL, 50);
                            }
                            catch (System.BadImageFormatException)
                            {
                                LoggingTools.SendToLog("getPlugins: BadImageFormatException thrown for " + pluginFile.FullName, LoggingCategories.GENERAL, 50);
                            }
                        }
                    }
                }
                catch (System.Security.SecurityException se)
                {
                    LoggingTools.SendToLog("getPlugins: User does not have access priviliges for the plug-in source directory. \n" + se.Message, LoggingCategories.ERROR, 100);
                }
                // A security failure in the middle of a scan still returns the plug-ins found
                // before it, so the list may be partial.
                return plugins;
            }
            else
            {
                LoggingTools.SendToLog("Plug-in source directory not found!", LoggingCategories.ERROR, 100);
                return new List<IPlugin>();
            }
        }

        private Assembly appDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Assembly names look like "Foo, Version=..."; the text before the first comma gives
            // the file name, "Foo.dll".
            int indexOfComma = args.Name.IndexOf(",");
            if (indexOfComma == -1)
                indexOfComma = args.Name.Length;
            String fileName = args.Name.Substring(0, indexOfComma) + ".dll";


            // This uses the property, not the scan argument, so a change to PluginDirectory after
            // loading affects dependency lookup.
            DirectoryInfo dikeln = new DirectoryInfo(PluginDirectory);
            foreach (System.IO.DirectoryInfo candidatePluginSubDirectory in dikeln.GetDirectories())
            {
                String fileFullPath = Path.Combine(candidatePluginSubDirectory.FullName, args.Name.Substring(0,indexOfComma)) + ".dll";
                if (File.Exists(fileFullPath))
                {
                    // LoadFile, unlike LoadFrom, loads into no context, and the first sub-folder
                    // that contains the file wins.
                    Assembly newPluginAssembly = Assembly.LoadFile(fileFullPath);
                    return newPluginAssembly;
                }
            }

            LoggingTools.SendToLog("appDomain_AssemblyResolve: Unable to load a dependant assembly: " + args.Name, LoggingCategories.ERROR, 50);
            // Returning null lets the runtime raise its normal load failure.
            return null;
        }

        /// <summary>
        /// Returns a list of plug-ins in the source. This can be cached.
        /// </summary>
        public IList<IPlugin> AvailablePlugins
        {
            get 
            {
                // The result is cached after the first successful scan. Changing PluginDirectory
                // later does not rescan.
                if (availablePlugins == null)
                {
                    availablePlugins = getPlugins(pluginDirectory);
                }
                return availablePlugins; 
            }
        }
    }
}
