/*
 * Adds three application features: an About button under Help, an IData and IRequest table button
 * under View, and a persistent log window under View. It contributes no accessors, analyzers,
 * stores, view managers, exporters, importers or dependencies. Start routes one request per
 * feature through the inherited requestRouter. When a button is pressed, its handler routes an
 * AddViewRequest carrying a factory delegate, and that factory builds the view from the inherited
 * requestRouter and publisher.
 */
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.Plugin;

using System.Collections.Generic;
using System;
using Dravotix.MVCFramework.DataAccessor;
using Dravotix.MVCFramework.DataAnalyzer;
using Dravotix.MVCFramework.DataStore;
using Dravotix.MVCFramework.ViewManager;
using Dravotix.MVCFramework.Data;
using System.ComponentModel;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.View;
using ApplicationInfoPlugin.Views;
using Dravotix.MVCFramework.Controller;
using Dravotix.MVCFramework.ExportTools;

namespace ApplicationInfoPlugin
{
    public class ApplicationInfoPluginImplementation : AbstractStandardPlugin
	{
        /// <summary>
        /// Returned by ID as this plug-in's identifier.
        /// </summary>
        public const string PLUGIN_ID = "16275084-DCD1-4b8d-A694-AC4A1EF12A36";

        private bool isDisposed;

        private Dictionary<Type,IRequestProcessor> requestRoutings = new Dictionary<Type,IRequestProcessor>();

        /// <summary>
        /// Each getter here builds a new empty list on every call, so callers can change the result
        /// without touching shared state.
        /// </summary>
        public override List<IDataAccessor> DataAccessors
        {
            get { return new List<IDataAccessor>(); }
        }

        public override List<IDataAnalyzer> DataAnalyzers
        {
            get { return new List<IDataAnalyzer>(); }
        }

        public override List<IDataStore> DataStores
        {
            get { return new List<IDataStore>(); }
        }
        public override List<string> Dependencies
        {
            get { return new List<string>(); }
        }

        /// <summary>
        /// Reports loader version 1 to the loading framework.
        /// </summary>
        public override long LoaderVersionToUse
        {
            get { return 1 ; }
        }

        public override List<IViewManager> ViewManagers
        {
            get { return new List<IViewManager>(); }
        }
        public override List<IExporter> Exporters
        {
            get { return new List<IExporter>(); }
        }
        public override List<IImporter> Importers
        {
            get { return new List<IImporter>(); }
        }

        /// <summary>
        /// Routes a factory delegate rather than a finished view, so the AboutBoxView is built only
        /// when the request is handled.
        /// </summary>
        private void RequestAboutWindowView()
        {
            this.requestRouter.RouteRequest(new AddViewRequest(CreateAboutWindowView));
        }
        private IView CreateAboutWindowView()
        {
            AboutBoxView view = new AboutBoxView(this.requestRouter,this.publisher);
            return view;

        }
        private void RequestDataAndRequestView()
        {
            this.requestRouter.RouteRequest(new AddViewRequest(this.CreateDataAndRequestView));
        }
        private IView CreateDataAndRequestView()
        {
            DataAndRequestViewer viewer = new DataAndRequestViewer(this.requestRouter,this.publisher);
            return viewer;
        }
        /// <summary>
        /// Subscribes each new LogViewer to LogMessageData, so the publisher delivers log messages
        /// to it. Every call adds one more subscription for its own viewer.
        /// </summary>
        private IView CreateLogWindowView()
        {
            LogViewer viewer = new LogViewer();
            this.publisher.Subscribe(viewer, typeof(MVCPluginLib.Data.LogMessageData));
            return viewer;
        }
        public override string DisplayName
        {
            get { return "Application Information"; }
        }

        public override void Start()
        {
            // Registered as push buttons whose handlers create a new view through an
            // AddViewRequest each time they are pressed.
            this.requestRouter.RouteRequest( new AddApplicationLevelFeatureAccessorRequest(
                "About",
                "Help",
				null,
                "Dispay information about this information and its plugins",
                this.RequestAboutWindowView,
                FeatureAccessorType.PUSH_BUTTON));
            this.requestRouter.RouteRequest(new AddApplicationLevelFeatureAccessorRequest(
                "IData and IRequest Table",
                "View",
				null,
                "View the IData objects passed through the system",
                this.RequestDataAndRequestView,
                FeatureAccessorType.PUSH_BUTTON));
            // Unlike the two buttons, the log window is registered once as a persistent view, with
            // a factory and the "View" category.
            this.requestRouter.RouteRequest(new AddPersistentViewRequest(
                CreateLogWindowView,
                "Log Window",
                "View"));
        }

        public override string ID
        {
            get { return PLUGIN_ID; }
        }
        public override void init(IRequestRouter requestRouter, IPublisher publisher)
        {
            // The built-in plug-in has no view managers and is not among the shell's active
            // plug-ins, so it must not answer the AddNewViewManagerRequests of other plug-ins.
            DesiredRequests.Remove(typeof(AddNewViewManagerRequest));
        }

        /// <summary>
        /// Empty, so any request routed to this plug-in is accepted and then ignored.
        /// </summary>
        protected override void processRequest(IRequest request)
        {
            
        }
	}
}
