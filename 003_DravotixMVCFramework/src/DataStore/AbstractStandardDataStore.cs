using System;
using System.Collections.Generic;

using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.Plugin;

namespace Dravotix.MVCFramework.DataStore
{
    /// <summary>
    /// This is a standard abstract of a data store.  It should fleh out the standard aspects of a data store that 
    /// utilizes all of the main traits of a basic data store.  Specifically, standard IData, DataPacket and RequestioGeneration protocols
    /// </summary>
    public abstract class AbstractStandardDataStore : IDataStore
    {
        /// <summary>
        /// Holds only this class's dispose state. Dispose sets it.
        /// </summary>
        private bool disposed = false;

        /*
         * Holds the list of data publisher for publishing data
         * */
        protected IPublisher publisher;
        /*
         * Holds the interface for the data store to request data
         * */
        protected IRequestRouter requestRouter;
        /*
         * Holds the interface for the data store's plugin manager
         * */
        protected IPlugin plugin;

        #region Abstract Methods

        /// <summary>
        /// Derived stores list the data types they want. HandlePublishedData then receives those
        /// packets.
        /// </summary>
        public abstract IList<Type> DesiredSubscriptions { get; }
        public abstract void HandlePublishedData(DataPacket dataPacket);

        public abstract IList<Type> DesiredRequests { get; }

        #region Data Access & Processing

        /*
         * This method is where all processed requests are handled
         */
        protected abstract void processRequest(IRequest request);

        public abstract void Start();

        #endregion

        #endregion

        #region Constructor

        /*
         * Constructor:  Data stores should request the necessary resources upon instantion.  
         * Currently it is the data stores responsibility to handle the existance of these resources.
         * This may be changed in the future so that data stores ask, and it is expected they should 
         * be given the information it asks for.  The data store can set the property to null if it 
         * does not want or require such resources.
         * */
        public AbstractStandardDataStore(IRequestRouter requestRouter,
            IPublisher publisher)
        {
            //==========================================================
            //Initialize the request generator and dataPacketPublisher
            //==========================================================
            InitRequestGenerator(requestRouter);
            // Both Init calls run before the derived constructor body, so derived constructors can
            // already use requestRouter and publisher. Either may be null, and nothing here checks
            // for it.
            InitDataPacketProducer(publisher);
        }

        #endregion

        #region Disposable

        public bool IsDisposed
        {
            get
            {
                return disposed;
            }
        }
        EventHandler disposedHandler;
        public event EventHandler Disposed
        {
            // Synchronized locks on this instance while the handler list changes.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                disposedHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                disposedHandler -= value;
            }
        }

        #endregion

        #region ISubscriber and IRequestProcess Members

        /// <summary>
        /// Exceptions from processRequest are logged with only their message and then swallowed, so
        /// the requester gets no sign of the failure.
        /// </summary>
        public void ProcessRequest(IRequest request)
        {
            try
            {
                this.processRequest(request);
            }
            catch (Exception e) { LoggingTools.SendToLog("AbstractStandardDataStore.ProcessRequest: Unable to process request\n " + e.Message, LoggingCategories.ERROR); }
        }

        #endregion

        #region IDataPacketProducer Members

        /// <summary>
        /// Public and not virtual. A later call replaces the publisher set by the constructor.
        /// </summary>
        public void InitDataPacketProducer(IPublisher publisher)
        {
            this.publisher = publisher;
        }

        #endregion

        #region IRequestGenerator Members

        /// <summary>
        /// A later call replaces the router set by the constructor.
        /// </summary>
        public void InitRequestGenerator(IRequestRouter requestRouter)
        {
            this.requestRouter = requestRouter;
        }

        #endregion

        /// <summary>
        /// Each call raises Disposed again. Overrides should call base so that IsDisposed turns
        /// true and subscribers are told.
        /// </summary>
        public virtual void Dispose()
        {
            disposed = true;
            if (disposedHandler != null)
                disposedHandler(this, new EventArgs());
        }

        #region IPluginComponent Members

        /// <summary>
        /// The constructor does not set plugin, so it stays null until this is called.
        /// </summary>
        public void InitPluginComponent(IPlugin plugin)
        {
            this.plugin = plugin;
        }

        #endregion
    }
}
