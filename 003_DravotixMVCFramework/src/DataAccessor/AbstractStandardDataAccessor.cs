/*
 * Base for data accessors that leaves the request work to subclasses. A subclass supplies
 * DesiredRequests, Start and processRequest, and the public ProcessRequest calls processRequest
 * inside a catch-all that logs failures. The publisher and plugin are not set by the constructor;
 * they are assigned later through InitDataPacketProducer and InitPluginComponent, so they stay
 * null until those are called. The base Dispose sets IsDisposed and raises Disposed.
 */
using System;
using System.Collections.Generic;

using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.Plugin;

namespace Dravotix.MVCFramework.DataAccessor
{
    public abstract class AbstractStandardDataAccessor : IDataAccessor
    {
        private bool isDisposed = false;

        /*
         * Holds the list of data publisher for publishing data
         * */
        protected IPublisher publisher;
        /*
         * Holds the interface for the data store's plugin manager
         * */
        protected IPlugin plugin;

        #region Properties

        /// <summary>
        /// Subclasses return the request types this accessor wants to receive.
        /// </summary>
        public abstract IList<Type> DesiredRequests { get; }

        #endregion

        protected AbstractStandardDataAccessor()
        {

        }

        #region Data Access & Processing

        /// <summary>
        /// Exceptions thrown here are caught by ProcessRequest, so implementations may throw to
        /// report failure.
        /// </summary>
        protected abstract void processRequest(IRequest request);

        public abstract void Start();

        /// <summary>
        /// Processes the request, logging any failure
        /// </summary>
        /// <param name="request"></param>
        public void ProcessRequest(IRequest request)
        {
            // Any exception is logged at ERROR with its message and not rethrown, so the caller
            // never sees the failure.
            try
            {
                this.processRequest(request);
            }
            catch (Exception e) { LoggingTools.SendToLog("AbstractStandardDataAccessor.ProcessRequest: Unable to process request\n " + e.Message, LoggingCategories.ERROR); }
        }

        #endregion

        #region Disposable

        public bool IsDisposed
        {
            get
            {
                return isDisposed;
            }
        }
        EventHandler disposedHandler;
        public event EventHandler Disposed
        {
            // Synchronized locks the instance, so concurrent subscribers cannot lose each other's
            // handler while the delegate is combined or removed.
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


        #region IDataPacketProducer Members

        public void InitDataPacketProducer(IPublisher publisher)
        {
            this.publisher = publisher;
        }

        #endregion

        public virtual void Dispose()
        {
            isDisposed = true;
            
            // With no subscribers the delegate is null, and invoking it would throw.
            if (disposedHandler != null)
                disposedHandler(this, new EventArgs());
        }

        #region IPluginComponent Members

        public void InitPluginComponent(IPlugin plugin)
        {
            this.plugin = plugin;
        }

        #endregion
    }
}
