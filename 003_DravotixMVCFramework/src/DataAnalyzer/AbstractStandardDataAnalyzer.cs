namespace Dravotix.MVCFramework.DataAnalyzer {
    using System;
    using System.Collections.Generic;
    using Common;
    using Data;
    using Request;
    using Plugin;

    /// <summary>
    /// An abstract implementation for making 
    /// the coding of DataAnalyzers much easier.
    /// </summary>
    public abstract class AbstractStandardDataAnalyzer : IDataAnalyzer {
        /// <summary>
        /// These are set by InitDataPacketProducer, InitRequestGenerator and InitPluginComponent,
        /// so subclasses should use them only after those calls.
        /// </summary>
        protected IPublisher publisher;
        protected IRequestRouter requestRouter;
        protected IPlugin plugin;

        #region IDataAnalyzer Members
            
        /// <summary>
        /// You need to specify what data types you want to subscribe 
        /// to in this method.
        /// </summary>
        public abstract IList<Type> DesiredSubscriptions { get; }

        /// <summary>
        /// In this method, you will probably do something with the
        /// data that you get off of the list.
        /// </summary>
        /// <param name="dataPacket"></param>
        public abstract void HandlePublishedData(DataPacket dataPacket);

        /// <summary>
        ///     You will also want to specify what kind of requests
        /// you want to listen for.
        /// </summary>
        public abstract IList<Type> DesiredRequests { get; }

        /// <summary>
        /// Wraps processRequest so a failing subclass never throws to the caller. Only the
        /// exception message is logged, not its stack trace.
        /// </summary>
        public void ProcessRequest(IRequest request) {
            try {
                processRequest(request);
            } catch (Exception e) {
                LoggingTools.SendToLog("AbstractStandardDataAccessor.ProcessRequest: Unable to process request\n " + e.Message, LoggingCategories.ERROR, 100);
            }
        }

        protected abstract void processRequest(IRequest request);


        #endregion

        #region IDataPacketProducer Members

        public void InitDataPacketProducer(IPublisher publisher) {
            this.publisher = publisher;
        }

        #endregion

        #region IRequestGenerator Members

        public void InitRequestGenerator(IRequestRouter requestRouter) {
            this.requestRouter = requestRouter;
        }
        #endregion

        #region IStartable Members
        /// <summary>
        /// Start is left to subclasses, and nothing in this class calls it.
        /// </summary>
        public abstract void Start();
        #endregion

        private bool disposed = false;
        public bool IsDisposed {
            get {
                return disposed;
            }
        }

        public event EventHandler Disposed;

        /// <summary>
        /// Overrides should call the base so IsDisposed turns true and Disposed is raised. Calling
        /// Dispose twice raises the event twice.
        /// </summary>
        public virtual void Dispose() {
            this.disposed = true;
            if (Disposed != null) Disposed(this, new EventArgs());
        }

        #region IPluginComponent Members

        public void InitPluginComponent(IPlugin plugin) {
            this.plugin = plugin;
        }

        #endregion
    }
}
