/*
 * Holds the component lists a concrete controller fills, and starts them as a group. The
 * constructor gives every list an empty instance, so subclasses only add to them. Start then
 * starts each accessor, then each analyzer, store and view manager, in list order within each
 * group.
 */
namespace Dravotix.MVCFramework.Controller
{
	using System.Collections.Generic;
    using Dravotix.MVCFramework.DataAccessor;
    using Dravotix.MVCFramework.DataAnalyzer;
    using Dravotix.MVCFramework.DataStore;
    using Dravotix.MVCFramework.ViewManager;
    using Dravotix.MVCFramework.Common;
    using Dravotix.MVCFramework.ExportTools;

    public abstract class AbstractStandardController : StandardPublisher, IStartable
	{
		protected List<IDataAccessor> dataAccessors;
		protected List<IDataAnalyzer> dataAnalyzers;
        protected List<IDataStore> dataStores;
        protected List<IViewManager> viewManagers;
        /// <summary>
        /// Start does not touch importers or exporters.
        /// </summary>
        protected List<IImporter> importers;
        protected List<IExporter> exporters;

		/// <summary>
		/// With all six lists created here, Start on a controller with nothing added does no work
		/// instead of failing on a null list.
		/// </summary>
		protected AbstractStandardController()
		{
			this.dataAccessors = new List<IDataAccessor>();
			this.dataAnalyzers = new List<IDataAnalyzer>();
			this.dataStores = new List<IDataStore>();
			this.viewManagers = new List<IViewManager>();
            this.importers = new List<IImporter>();
            this.exporters = new List<IExporter>();
        }

        public void Start()
        {
			foreach (IDataAccessor da in this.dataAccessors)
			{
				da.Start();
			}

			foreach (IDataAnalyzer da in this.dataAnalyzers)
			{
				da.Start();
			}

			foreach(IDataStore ds in this.dataStores)
			{
				ds.Start();
			}

			foreach(IViewManager vm in this.viewManagers)
			{
				vm.Start();
			}
        }
	}
}
