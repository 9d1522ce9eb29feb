/*
 * Declares the application's central hub as one object that both routes requests and publishes
 * data, plus an add and remove pair for each kind of part a plug-in can supply.
 */
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.DataAccessor;
using Dravotix.MVCFramework.DataAnalyzer;
using Dravotix.MVCFramework.DataStore;
using Dravotix.MVCFramework.ExportTools;
using Dravotix.MVCFramework.ViewManager;

namespace Dravotix.MVCFramework.Controller
{
    /// <summary>
    /// Routes requests, publishes data and holds the parts that plug-ins load.
    /// </summary>
    public interface IController : IRequestRouter, IPublisher
    {
        /// <summary>
        /// The six part kinds match the lists IPlugin exposes: data accessors, analyzers, stores,
        /// view managers, exporters and importers.
        /// </summary>
        void AddDataAccessor(IDataAccessor dataAccessor);
        void RemoveDataAccessor(IDataAccessor dataAccessor);
        void AddDataAnalyzer(IDataAnalyzer dataAnalyzer);
        void RemoveDataAnalyzer(IDataAnalyzer dataAnalyzer);
        void AddDataStore(IDataStore dataStore);
        void RemoveDataStore(IDataStore dataStore);
        void AddViewManager(IViewManager viewManager);
        void RemoveViewManager(IViewManager viewManager);
        void AddExporter(IExporter exporter);
        void RemoveExporter(IExporter exporter);
        void AddImporter(IImporter importer);
        void RemoveImporter(IImporter importer);
    }
}
