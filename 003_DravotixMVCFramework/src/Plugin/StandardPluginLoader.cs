/*
 * Wires plugins into a controller and unwires them again. A plugin source supplies the plugins,
 * and LoadPlugins and RemovePlugins hand each one to LoadPlugin or RemovePlugin. Those forward
 * every contributed accessor, analyzer, store, routing, subscription, view manager, exporter and
 * importer to the matching Add or Remove call on the controller. The source is the only state kept
 * between calls.
 */
using System;
using Dravotix.MVCFramework.DataStore;
using Dravotix.MVCFramework.DataAccessor;
using Dravotix.MVCFramework.DataAnalyzer;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.ExportTools;
using Dravotix.MVCFramework.ViewManager;
using Dravotix.MVCFramework.Controller;

namespace Dravotix.MVCFramework.Plugin
{
    public class StandardPluginLoader : IPluginLoader
    {
        /// <summary>
        /// Set by the constructor and read by both bulk methods, so loading and removal consult the
        /// same source object.
        /// </summary>
        private IPluginSource pluginSource = null;

        public StandardPluginLoader(IPluginSource pluginSource)
        {
            this.pluginSource = pluginSource;
        }

        /// <summary>
        /// Plugins load in the source's enumeration order. An exception from one plugin leaves the
        /// loop, so later plugins are not loaded and earlier ones stay registered.
        /// </summary>
        public void LoadPlugins(IController controller)
        {
            foreach (IPlugin aPlugin in pluginSource.AvailablePlugins)
            {
                LoadPlugin(aPlugin, controller);
            }
        }

        /// <summary>
        /// Init runs before any of the plugin's collections is read, so what gets registered is
        /// what the plugin exposes after initialization.
        /// </summary>
        public void LoadPlugin(IPlugin plugin, IController controller)
        {

            //Init the plugin with the controller, which also serves as DatastoreProvider
            plugin.Init(controller, controller);

            //load any Data Accessors
            foreach (IDataAccessor accessor in plugin.DataAccessors)
            {
                controller.AddDataAccessor(accessor);
            }

            // load any Analyzers
            foreach (IDataAnalyzer analyzer in plugin.DataAnalyzers)
            {
                controller.AddDataAnalyzer(analyzer);
            }
            
            // load any Datastores
            foreach (IDataStore store in plugin.DataStores)
            {
                controller.AddDataStore(store);
            }

            //load any Request Routings
            foreach (Type reqType in plugin.RequestRoutings.Keys)
            {
                // Each request type maps to several processors, and every pair is registered on
                // its own, so a type with two processors yields two AddRequestRouting calls.
                foreach (IRequestProcessor reqProcessor in plugin.RequestRoutings[reqType])
                {
                    controller.AddRequestRouting(reqType, reqProcessor);
                }
            }

            //load any Subscriptions
            foreach (Type subType in plugin.Subscriptions.Keys)
            {
                // Subscribe takes the subscriber first and the type second, the reverse of the
                // routing call's order.
                foreach (ISubscriber sub in plugin.Subscriptions[subType])
                {
                    controller.Subscribe(sub, subType);
                }
            }

            //load any ViewManagers
            foreach (IViewManager manager in plugin.ViewManagers)
            {
                controller.AddViewManager(manager);
            }

            //load any Exporters
            foreach (IExporter export in plugin.Exporters)
            {
                controller.AddExporter(export);
            }

            //load any Importers
            foreach (IImporter import in plugin.Importers)
            {
                controller.AddImporter(import);
            }
        }

        /// <summary>
        /// Enumerates the source afresh rather than a record of what was loaded, so changes to the
        /// source since LoadPlugins change what is removed.
        /// </summary>
        public void RemovePlugins(IController controller)
        {
            foreach (IPlugin availablePlugin in pluginSource.AvailablePlugins)
            {
                RemovePlugin(availablePlugin, controller);
            }
        }

        /// <summary>
        /// Follows LoadPlugin category by category in the same order, but makes no call on the
        /// plugin itself and only reads its collections.
        /// </summary>
        public void RemovePlugin(IPlugin plugin, IController controller)
        {

            //remove any Data Accessors
            foreach (IDataAccessor accessor in plugin.DataAccessors)
            {
                controller.RemoveDataAccessor(accessor);
            }

            // remove any Analyzers
            foreach (IDataAnalyzer analyzer in plugin.DataAnalyzers)
            {
                controller.RemoveDataAnalyzer(analyzer);
            }

            // remove any Datastores
            foreach (IDataStore store in plugin.DataStores)
            {
                controller.RemoveDataStore(store);
            }

            //remove any Request Routings
            foreach (Type reqType in plugin.RequestRoutings.Keys)
            {
                // Removal is per request type and processor pair, matching how the routings were
                // added.
                foreach (IRequestProcessor reqProcessor in plugin.RequestRoutings[reqType])
                {
                    controller.RemoveRequestRouting(reqType, reqProcessor);
                }
            }

            //remove any Subscriptions
            foreach (Type subType in plugin.Subscriptions.Keys)
            {
                foreach (ISubscriber sub in plugin.Subscriptions[subType])
                {
                    controller.RemoveSubscription(sub, subType);
                }
            }

            //remove any ViewManagers
            foreach (IViewManager manager in plugin.ViewManagers)
            {
                controller.RemoveViewManager(manager);
            }

            //remove any Exporters
            foreach (IExporter export in plugin.Exporters)
            {
                controller.RemoveExporter(export);
            }

            //remove any Importers
            foreach (IImporter import in plugin.Importers)
            {
                controller.RemoveImporter(import);
            }
        }
    }
}
