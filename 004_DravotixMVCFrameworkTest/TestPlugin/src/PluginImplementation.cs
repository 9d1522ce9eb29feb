/*
 * Gives the framework a minimal plug-in to load: a fixed ID, a display name, loader version 1, no
 * dependencies, and one dummy component of each kind, while exporters and importers stay empty.
 * The component lists are filled by init, not by the constructor, so they are empty until the
 * plug-in is initialized. The data store and view manager receive the router and publisher passed
 * to init; the accessor and analyzer are built without them.
 */
using System;
using System.Collections.Generic;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.DataAccessor;
using Dravotix.MVCFramework.DataAnalyzer;
using Dravotix.MVCFramework.DataStore;
using Dravotix.MVCFramework.ExportTools;
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.TestPlugin.DataAccessor;
using Dravotix.MVCFramework.TestPlugin.DataAnalyzer;
using Dravotix.MVCFramework.TestPlugin.DataStore;
using Dravotix.MVCFramework.TestPlugin.ViewManager;
using Dravotix.MVCFramework.ViewManager;

namespace Dravotix.MVCFramework.Plugin
{
    /// <summary>
    /// The test plug-in: one dummy data accessor, data analyzer, data store and view manager,
    /// created by Init. It sits in the framework's Plugin namespace, where the tests name it.
    /// </summary>
    public class PluginImplementation : AbstractStandardPlugin
    {
        private List<IDataAccessor> dataAccessors = new List<IDataAccessor>();
        private List<IDataAnalyzer> dataAnalyzers = new List<IDataAnalyzer>();
        private List<IDataStore> dataStores = new List<IDataStore>();
        private List<IViewManager> viewManagers = new List<IViewManager>();
        private List<IExporter> exporters = new List<IExporter>();
        private List<IImporter> importers = new List<IImporter>();

        public override void init(IRequestRouter requestRouter, IPublisher publisher)
        {
            // Clearing first means a repeated init replaces the contents of these four lists
            // instead of adding a second set.
            dataAccessors.Clear();
            dataAnalyzers.Clear();
            dataStores.Clear();
            viewManagers.Clear();
            dataAccessors.Add(new DummyDataAccessor());
            dataAnalyzers.Add(new DummyDataAnalyzer());
            dataStores.Add(new DummyDataStore(requestRouter, publisher));
            viewManagers.Add(new DummyViewManager(requestRouter, publisher));
        }

        public override string ID
        {
            // AddNewViewManagerRequestTest compares this ID with the one carried by the
            // AddViewManagerRequest that the plug-in routes.
            get { return "Dravotix.MVCFramework.TestPlugin"; }
        }

        public override string DisplayName
        {
            get { return "Test Plug-in"; }
        }

        public override long LoaderVersionToUse
        {
            get { return 1; }
        }

        public override List<string> Dependencies
        {
            // Returns a new empty list on each read: the plug-in needs no other plug-ins.
            get { return new List<string>(); }
        }

        /// <summary>
        /// These properties return the fields themselves, so callers see exactly what init added.
        /// </summary>
        public override List<IDataAccessor> DataAccessors { get { return dataAccessors; } }
        public override List<IDataAnalyzer> DataAnalyzers { get { return dataAnalyzers; } }
        public override List<IDataStore> DataStores { get { return dataStores; } }
        public override List<IViewManager> ViewManagers { get { return viewManagers; } }
        public override List<IExporter> Exporters { get { return exporters; } }
        public override List<IImporter> Importers { get { return importers; } }

        public override void Start() { }

        protected override void processRequest(IRequest request) { }
    }
}
