using System;
using System.Collections.Generic;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.DataAnalyzer;
using Dravotix.MVCFramework.DataStore;
using Dravotix.MVCFramework.ViewManager;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.ExportTools;
using System.Windows.Forms;
using System.ComponentModel;
using Dravotix.MVCFramework.DataAccessor;

namespace Dravotix.MVCFramework.Plugin
{
    /// <summary>
    /// This plug-in implements the functions that could be put in standard plug-ins. Every plug-in should extend from this class.
    /// </summary>
    public abstract class AbstractStandardPlugin : IPlugin, IStartable, IRequestProcessor, IDisposable, IDataPacketProducer
    {
        protected IRequestRouter requestRouter;

        protected IPublisher publisher;

        private List<Type> desiredRequests = new List<Type>();

        private bool disposed = false;

        protected AbstractStandardPlugin()
        {
            // Every plug-in asks for AddNewViewManagerRequest by default. ProcessRequest handles
            // it itself, so subclasses never see it.
            desiredRequests.Add(typeof(AddNewViewManagerRequest));
        }

        #region IPlugin Members

        /// <summary>
        /// Stores the objects that the main application passes to the plug-in during load.
        /// </summary>
        /// <param name="requestRouter">Request router used by the main application.</param>
        /// <param name="publisher">Data packet publisher used by the main application.</param>
        public abstract void init(IRequestRouter requestRouter, IPublisher publisher);

        /// <summary>
        /// Method to calls the class specific init function. This is used to enforce the correct arguments are stored.
        /// </summary>
        /// <param name="requestRouter">Request router used by the main application.</param>
        /// <param name="publisher">Data packet publisher used by the main application.</param>
        public void Init(IRequestRouter requestRouter, IPublisher publisher)
        {
            //Set the request router to use
            this.requestRouter = requestRouter;
            // Both fields are stored before the subclass init runs, so subclass code can already
            // route requests or publish from init.
            this.publisher = publisher;

            init(requestRouter, publisher);
        }

        /// <summary>
        /// Call to get a unique id for the plug-in.
        /// </summary>
        public abstract String ID { get;}

        /// <summary>
        /// Display name.
        /// </summary>
        public abstract String DisplayName { get;}

        /// <summary>
        /// Returns the version of the loader the plug-in will work with. If the version is not matched the plug-in will not be loaded.
        /// </summary>
        public abstract long LoaderVersionToUse { get;}

        /// <summary>
        /// Returns a list of id's for other plug-ins needed by this plug-in.
        /// </summary>
        public abstract List<string> Dependencies { get;}

        #endregion

        #region IRequestRouter

        /// <summary>
        /// Creates the routing map for the plug-in. This include subscribers/producers directly in this plug-in and those in modules.
        /// </summary>
        public Dictionary<Type, List<IRequestProcessor>> RequestRoutings
        {
            get
            {
                // A new map is built on each read, and every abstract list is read again, so
                // subclasses must never return null for these lists.
                Dictionary<Type, List<IRequestProcessor>> requestRoutings = new Dictionary<Type, List<IRequestProcessor>>();

                //****
                //Data accessors
                //****
                foreach (IDataAccessor dataAccessor in DataAccessors)
                {
                    addRequestRoutings(dataAccessor, requestRoutings);
                }

                //****
                //Data analyzers
                //****
                foreach (IDataAnalyzer dataAnalyzer in DataAnalyzers)
                {
                    addRequestRoutings(dataAnalyzer, requestRoutings);
                }

                //****
                //Data stores
                //****
                foreach (IDataStore dataStore in DataStores)
                {
                    addRequestRoutings(dataStore, requestRoutings);
                }

                //****
                //Importers
                //****
                foreach (IImporter importer in Importers)
                {
                    addRequestRoutings(importer, requestRoutings);
                }

                //****
                //This plug-in itself
                //****
                addRequestRoutings(this, requestRoutings);

                // Order within each list follows accessors, analyzers, stores, importers and then
                // the plug-in itself. Exporters and view managers take no requests here.
                return requestRoutings;
            }
        }

        private void addRequestRoutings(IRequestProcessor requestProcessor, Dictionary<Type, List<IRequestProcessor>> requestRoutings)
        {
            foreach (Type desiredRequest in requestProcessor.DesiredRequests)
            {
                if (!requestRoutings.ContainsKey(desiredRequest))
                {
                    requestRoutings[desiredRequest] = new List<IRequestProcessor>();
                }
                // A processor that lists the same type twice is added twice and receives that
                // request twice.
                requestRoutings[desiredRequest].Add(requestProcessor);
            }
        }

        #endregion

        #region ISubscriber

        /// <summary>
        /// Creates the subscription map for the plug-in. This include subscribers/producers directly in this plug-in and those in modules.
        /// </summary>
        public Dictionary<Type, List<ISubscriber>> Subscriptions
        {
            get
            {
                // Only analyzers, stores, view managers and exporters subscribe. Accessors and
                // importers are left out of this map.
                Dictionary<Type, List<ISubscriber>> subscriptions = new Dictionary<Type, List<ISubscriber>>();

                //****
                //Data analyzers
                //****
                foreach (IDataAnalyzer dataAnalyzer in DataAnalyzers)
                {
                    addSubscriptions(dataAnalyzer, subscriptions);
                }

                //****
                //Data stores
                //****
                foreach (IDataStore dataStore in DataStores)
                {
                    addSubscriptions(dataStore, subscriptions);
                }

                //****
                //View managers
                //****
                foreach (IViewManager viewManager in ViewManagers)
                {
                    addSubscriptions(viewManager, subscriptions);
                }

                //****
                //Exporters
                //****
                foreach (IExporter exporter in Exporters)
                {
                    addSubscriptions(exporter, subscriptions);
                }

                return subscriptions;
            }
        }

        private void addSubscriptions(ISubscriber subscriber, Dictionary<Type, List<ISubscriber>> subscriptions)
        {
            foreach (Type desiredSubscription in subscriber.DesiredSubscriptions)
            {
                if (!subscriptions.ContainsKey(desiredSubscription))
                {
                    subscriptions[desiredSubscription] = new List<ISubscriber>();
                }
                // A duplicate entry in DesiredSubscriptions adds the subscriber twice under that
                // type.
                subscriptions[desiredSubscription].Add(subscriber);
            }
        }

        #endregion

        #region IRequestProcessor

        /// <summary>
        /// Call to find out what requests this plug-in will handle.
        /// </summary>
        public IList<Type> DesiredRequests
        {
            get
            {
                // The live list is returned, so callers can add to it, and those additions change
                // the routing built later.
                return desiredRequests;
            }
        }

        /// <summary>
        /// This method handles requests for classes in the main application who want to add View Managers.
        /// The main app sent a AddNewViewManagerRequest with a ViewManagerFactory. The plug-in needs to take the Factory
        /// and use the properties of the plug-in to create a new AddViewManagerRequest. The AddViewManagerReuqest needs the
        /// view manager name (that was stored in the AddNewViewManagerRequest), the ID of this plug-in and the factory stored in the
        /// AddNewViewManagerRequest. The resulting AddViewManagerRequest is re-routed from AbstractPlugin.
        /// </summary>
        /// <param name="request"></param>
        public void ProcessRequest(IRequest request)
        {
            AddNewViewManagerRequest req;
            if ((req = request as AddNewViewManagerRequest) != null)
            {
                try
                {
                    AddViewManagerRequest addGridViewManagerRequest = new AddViewManagerRequest();

                    // The factory parameter is copied unchanged. The plug-in ID is added so the
                    // receiver knows which plug-in owns the view manager.
                    addGridViewManagerRequest[ViewManagerFactoryRequestParameter.NAME] = req[ViewManagerFactoryRequestParameter.NAME];
                    addGridViewManagerRequest[PluginIdRequestParameter.NAME] = new PluginIdRequestParameter(ID);

                    // This routes through the router given in Init. Before Init, requestRouter is
                    // null and the resulting exception is only logged.
                    requestRouter.RouteRequest(addGridViewManagerRequest);
                }
                catch (Exception e)
                {
                    sendErrorToLog("Error in AbstractStandardPlugin.ProcessRequest: " + e.Message);
                }
            }
            else
            {
                // Every other request goes to the subclass handler.
                processRequest(request);
            }
        }

        /// <summary>
        /// Process a request from application.
        /// </summary>
        /// <param name="request">Request.</param>
        protected abstract void processRequest(IRequest request);

        #endregion

        #region IDisposable

        /// <summary>
        /// Gets the disposed flag.
        /// </summary>
        public bool IsDisposed
        {
            get { return disposed; }
        }

        /// <summary>
        /// Used to tell the Main Application that the plug-in is disposing.
        /// </summary>
        public event EventHandler Disposed;

        /// <summary>
        /// The custom dispose methods that should be overridden by each plug-in.
        /// </summary>
        public virtual void Dispose()
        {
            // The flag is set before the event is raised, so handlers see IsDisposed as true.
            // Overrides should call this base method, or the event never fires.
            disposed = true;
            if(Disposed != null)
                Disposed(this, new EventArgs());
        }
        #endregion


        #region abstract methods

        /// <summary>
        /// Returns a list of Data Accessors.
        /// </summary>
        public abstract List<IDataAccessor> DataAccessors {get;}

        /// <summary>
        /// Returns a list of Data Analyzers.
        /// </summary>
        public abstract List<IDataAnalyzer> DataAnalyzers { get;}

        /// <summary>
        /// Returns a list of Data Stores.
        /// </summary>
        public abstract List<IDataStore> DataStores {get;}

        /// <summary>
        /// Returns a list of View Managers.
        /// </summary>
        /// <returns></returns>
        public abstract List<IViewManager> ViewManagers { get;}

        /// <summary>
        /// Returns a list of Exporters.
        /// </summary>
        /// <returns></returns>
        public abstract List<IExporter> Exporters { get; }

        /// <summary>
        /// Returns a list of Importers.
        /// </summary>
        /// <returns></returns>
        public abstract List<IImporter> Importers { get; }

        /// <summary>
        /// This is effectively a main method for plug-ins. This is where they should start doing there work.
        /// </summary>
        public abstract void Start();

        #endregion

        #region IDataPacketProducer Members

        /// <summary>
        /// Inits the produce with the data packet publisher.
        /// </summary>
        /// <param name="publisher">Data packet publisher.</param>
        public void InitDataPacketProducer(IPublisher publisher)
        {
            // This replaces the publisher set in Init.
            this.publisher = publisher;
        }
        #endregion

        /// <summary>
        /// Sends an error string to the logging system.
        /// </summary>
        /// <param name="message"></param>
        private void sendErrorToLog(String message)
        {
            LoggingTools.SendToLog(message, LoggingCategories.ERROR, 100);
        }
    }
}
