/*
 * Wires one plugin into a controller. The plugin is initialised first, then every accessor,
 * analyzer, store, request routing and view manager it exposes is added to the controller in that
 * order.
 */
using System;
using Dravotix.MVCFramework.Controller;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.DataAccessor;
using Dravotix.MVCFramework.Plugin;
using Dravotix.MVCFramework.DataAnalyzer;
using Dravotix.MVCFramework.DataStore;
using Dravotix.MVCFramework.ViewManager;

namespace MVCPluginLib
{
    public class ControllerHelper
    {
        /// <summary>
        /// RequestRoutings maps each request type to a list of processors. Each processor is
        /// registered separately under its key, so a type with two processors leads to two
        /// AddRequestRouting calls.
        /// </summary>
        public static void RegisterPlugin(IController controller, IPlugin plugin)
        {
            // The controller is passed as both Init arguments. Init runs before any plugin
            // collection is read, so those collections reflect whatever Init set up.
            plugin.Init(controller, controller);

            /* Get all the data accessors */
            foreach (IDataAccessor accessor in plugin.DataAccessors)
                controller.AddDataAccessor(accessor);

            /* Get all the data analyzers  */
            foreach (IDataAnalyzer analyzer in plugin.DataAnalyzers)
                controller.AddDataAnalyzer(analyzer);

            /* Get all the data stores */
            foreach (IDataStore store in plugin.DataStores)
                controller.AddDataStore(store);

            /* Get all the request routings */
            foreach (Type type in plugin.RequestRoutings.Keys)
                foreach (IRequestProcessor processor in plugin.RequestRoutings[type])
                    controller.AddRequestRouting(type, processor);

            /* Get the view managers */
            foreach (IViewManager viewManager in plugin.ViewManagers)
                controller.AddViewManager(viewManager);                
        }
    }
}
