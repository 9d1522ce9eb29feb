using System;
using System.Collections.Generic;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.DataAccessor;
using Dravotix.MVCFramework.DataAnalyzer;
using Dravotix.MVCFramework.DataStore;
using Dravotix.MVCFramework.ExportTools;
using Dravotix.MVCFramework.ViewManager;

namespace Dravotix.MVCFramework.Plugin
{
    /// <summary>
    /// A plug-in: the parts it adds to the controller, their routings and subscriptions.
    /// </summary>
    public interface IPlugin : IStartable
    {
        /// <summary>
        /// Gives the plug-in the application's request router and publisher.
        /// </summary>
        void Init(IRequestRouter requestRouter, IPublisher publisher);

        /// <summary>
        /// Unique id of the plug-in.
        /// </summary>
        string ID { get; }

        /// <summary>
        /// Name shown to the user.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Version of the loader the plug-in works with.
        /// </summary>
        long LoaderVersionToUse { get; }

        /// <summary>
        /// Ids of the plug-ins this plug-in needs.
        /// </summary>
        List<string> Dependencies { get; }

        List<IDataAccessor> DataAccessors { get; }
        List<IDataAnalyzer> DataAnalyzers { get; }
        List<IDataStore> DataStores { get; }
        Dictionary<Type, List<IRequestProcessor>> RequestRoutings { get; }
        Dictionary<Type, List<ISubscriber>> Subscriptions { get; }
        List<IViewManager> ViewManagers { get; }
        List<IExporter> Exporters { get; }
        List<IImporter> Importers { get; }
    }
}
