/*
 * Dispatches each request to every processor registered for its exact runtime type, and records
 * the parts that plug-ins add. The routing table, requestRoutings, is shared by all routing
 * methods and guarded by locking the dictionary itself. RouteRequest only queues work.
 * RouteRequestSynchronously copies the processor list under the lock, then runs each processor
 * outside it with its own exception handling. The part Add and Remove methods just forward to the
 * inherited collections.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.DataAccessor;
using Dravotix.MVCFramework.DataAnalyzer;
using Dravotix.MVCFramework.DataStore;
using Dravotix.MVCFramework.ExportTools;
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.ViewManager;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace Dravotix.MVCFramework.Controller
{
    /// <summary>
    /// Controller that routes each request to every processor registered for its type.
    /// </summary>
    public class StandardController : AbstractStandardController, IController
    {
        /// <summary>
        /// Processors registered for each request type, in registration order.
        /// </summary>
        protected Dictionary<Type, List<IRequestProcessor>> requestRoutings = new Dictionary<Type, List<IRequestProcessor>>();

        #region IRequestRouter Members

        /// <summary>
        /// Routes the request on a pool thread, so the caller does not wait for the processors.
        /// </summary>
        public void RouteRequest(IRequest request)
        {
            // The caller returns at once and the processors run later on a pool thread, so two
            // routed requests may be processed in either order or at the same time.
            ThreadPool.QueueUserWorkItem(delegate { RouteRequestSynchronously(request); });
        }

        /// <summary>
        /// Routes the request and returns after every processor for its type has run.
        /// </summary>
        public void RouteRequestSynchronously(IRequest request)
        {
            // A null request is logged at priority 100 and dropped, not thrown.
            if (request == null)
            {
                LoggingTools.SendToLog("RouteRequest: request is null", LoggingCategories.REQUEST_ROUTING, 100);
                return;
            }
            List<IRequestProcessor> processors;
            lock (requestRoutings)
            {
                // Lookup uses the exact runtime type, so a processor registered for a base request
                // class never receives its subclasses; for example, one registered for
                // AbstractStandardRequest does not get an ImportRequest.
                if (!requestRoutings.ContainsKey(request.GetType()))
                {
                    LoggingTools.SendToLog("No routing for request of type " + request.GetType(), LoggingCategories.REQUEST_ROUTING, 0);
                    return;
                }
                // Copied under the lock so processors run without holding it: a processor may
                // change routings without deadlock, and such changes apply only to later requests.
                // A type whose processors were all removed still has an empty list, so it reaches
                // this point and runs nothing, with no log.
                processors = new List<IRequestProcessor>(requestRoutings[request.GetType()]);
            }
            foreach (IRequestProcessor processor in processors)
            {
                try
                {
                    LoggingTools.SendToLog("Request of type " + request.GetType() + " routed to " + processor.GetType(), LoggingCategories.REQUEST_ROUTING, 0);
                    processor.ProcessRequest(request);
                }
                catch (Exception ex)
                {
                    // HandleException returns true when the "Default Policy" configuration
                    // recommends rethrowing; the exception then leaves this method and the
                    // remaining processors are skipped. Otherwise the loop goes on with the next
                    // processor.
                    if (ExceptionPolicy.HandleException(ex, "Default Policy"))
                    {
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// There is no duplicate check: registering the same processor twice for a type makes it
        /// run twice per request.
        /// </summary>
        public void AddRequestRouting(Type requestType, IRequestProcessor requestProcessor)
        {
            lock (requestRoutings)
            {
                if (!requestRoutings.ContainsKey(requestType))
                {
                    requestRoutings[requestType] = new List<IRequestProcessor>();
                }
                requestRoutings[requestType].Add(requestProcessor);
            }
        }

        /// <summary>
        /// Removes the processor; the request type keeps its (possibly empty) list.
        /// </summary>
        public void RemoveRequestRouting(Type requestType, IRequestProcessor requestProcessor)
        {
            lock (requestRoutings)
            {
                if (requestRoutings.ContainsKey(requestType))
                {
                    // List.Remove drops only the first match, so a twice-registered processor
                    // needs two removals.
                    requestRoutings[requestType].Remove(requestProcessor);
                }
            }
        }

        #endregion

        #region Components

        /// <summary>
        /// Only records the part; its request routings and subscriptions are not registered here.
        /// </summary>
        public void AddDataAccessor(IDataAccessor dataAccessor)
        {
            dataAccessors.Add(dataAccessor);
        }

        public void RemoveDataAccessor(IDataAccessor dataAccessor)
        {
            dataAccessors.Remove(dataAccessor);
        }

        public void AddDataAnalyzer(IDataAnalyzer dataAnalyzer)
        {
            dataAnalyzers.Add(dataAnalyzer);
        }

        public void RemoveDataAnalyzer(IDataAnalyzer dataAnalyzer)
        {
            dataAnalyzers.Remove(dataAnalyzer);
        }

        public void AddDataStore(IDataStore dataStore)
        {
            dataStores.Add(dataStore);
        }

        public void RemoveDataStore(IDataStore dataStore)
        {
            dataStores.Remove(dataStore);
        }

        public void AddViewManager(IViewManager viewManager)
        {
            viewManagers.Add(viewManager);
        }

        public void RemoveViewManager(IViewManager viewManager)
        {
            viewManagers.Remove(viewManager);
        }

        public void AddExporter(IExporter exporter)
        {
            exporters.Add(exporter);
        }

        public void RemoveExporter(IExporter exporter)
        {
            exporters.Remove(exporter);
        }

        public void AddImporter(IImporter importer)
        {
            importers.Add(importer);
        }

        public void RemoveImporter(IImporter importer)
        {
            importers.Remove(importer);
        }

        #endregion
    }
}
