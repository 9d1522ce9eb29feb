using System;
using NUnit.Framework;
using Dravotix.MVCFramework.Request;
using System.Collections.Generic;
using Dravotix.MVCFramework.Common;

namespace Dravotix.MVCFramework.Test {
    /// <summary>
    /// Records every routed request and routing change in memory so subclasses can assert on them,
    /// instead of dispatching anything.
    /// </summary>
    public class TestRequestRouter : IRequestRouter {
        private IRequest lastRequest = null;
        private IRequest lastSynchronousRequest = null;
        private List<IRequest> allRoutedRequests = new List<IRequest>();
        private List<IRequest> allSynchronousRoutedRequests = new List<IRequest>();
        /// <summary>
        /// Dictionary.Add throws on a duplicate key, so adding or removing a routing for the same
        /// request type twice without clearing fails with an ArgumentException.
        /// </summary>
        private Dictionary<Type, IRequestProcessor> addedRequestRoutings = new Dictionary<Type, IRequestProcessor>();
        private Dictionary<Type, IRequestProcessor> removedRequestRoutings = new Dictionary<Type, IRequestProcessor>();

        /// <summary>
        /// Gets the last request routed through this request router.
        /// </summary>
        protected IRequest LastRequest {
            get {
                return lastRequest;
            }
        }

        /// <summary>
        /// Gets the last synchronous request routed through this request router.
        /// </summary>
        protected IRequest LastSynchronousRequest {
            get {
                return lastSynchronousRequest;
            }
        }

        /// <summary>
        /// Gets all requests routed through this router.
        /// </summary>
        protected List<IRequest> AllRoutedRequests {
            get {
                return allRoutedRequests;
            }
        }

        /// <summary>
        /// Gets all synchronous requests routed through this router.
        /// </summary>
        protected List<IRequest> AllSynchronousRoutedRequests {
            get {
                return allSynchronousRoutedRequests;
            }
        }

        /// <summary>
        /// Gets the dictionary of all added routings.
        /// </summary>
        protected Dictionary<Type, IRequestProcessor> AddedRequestRoutings {
            get {
                return addedRequestRoutings;
            }
        }

        /// <summary>
        /// Gets the dictionary of all removed routings.
        /// </summary>
        protected Dictionary<Type, IRequestProcessor> RemovedRequestRoutings {
            get {
                return removedRequestRoutings;
            }
        }

        /// <summary>
        /// The protected constructor means this router can only be used through a subclass.
        /// </summary>
        protected TestRequestRouter() {
        }

        #region Request routing methods

        /// <summary>
        /// Records a request routed asynchronously.
        /// </summary>
        /// <param name="request">the request to be routed</param>
        public void RouteRequest(IRequest request) {
            // The last request is overwritten on every call while the list keeps all of them in
            // arrival order, including nulls.
            lastRequest = request;
            allRoutedRequests.Add(request);
        }

        /// <summary>
        /// Records a request routed synchronously.
        /// </summary>
        /// <param name="request">the request to be routed synchronously</param>
        public void RouteRequestSynchronously(IRequest request) {
            lastSynchronousRequest = request;
            allSynchronousRoutedRequests.Add(request);
        }

        /// <summary>
        /// Records a request routing from a request type to a particular request processor.
        /// </summary>
        /// <param name="requestType">the type of request being routed</param>
        /// <param name="requestProcessor">the request processor to route messages of the supplied request type to</param>
        public void AddRequestRouting(Type requestType, IRequestProcessor requestProcessor) {
            // Throws if a routing for this request type is already recorded, even with a different
            // processor; call clearAddedRoutings between cases that reuse a type.
            addedRequestRoutings.Add(requestType, requestProcessor);
        }

        /// <summary>
        /// Records the removal of a request routing between a request type and a particular request processor.
        /// </summary>
        /// <param name="requestType">the type</param>
        /// <param name="requestProcessor">the request processor</param>
        public void RemoveRequestRouting(Type requestType, IRequestProcessor requestProcessor) {
            // Removals are recorded separately from additions and never delete anything from the
            // added routings.
            removedRequestRoutings.Add(requestType, requestProcessor);
        }
    
        /// <summary>
        /// Clears the set of all added request routings.
        /// </summary>
        public void clearAddedRoutings() {
            addedRequestRoutings.Clear();
        }
        
        /// <summary>
        /// Clears the set of all removed request routings.
        /// </summary>
        public void clearRemovedRoutings() {
            removedRequestRoutings.Clear();
        }

        #endregion
    }}
