using System;
using Dravotix.MVCFramework.Request;

namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// Routes requests to the request processors registered for their type.
    /// </summary>
    public interface IRequestRouter
    {
        /// <summary>
        /// Routes a request without blocking the caller.
        /// </summary>
        void RouteRequest(IRequest request);

        /// <summary>
        /// Routes a request and returns after the processors ran.
        /// </summary>
        void RouteRequestSynchronously(IRequest request);

        /// <summary>
        /// Registers a processor for a request type.
        /// </summary>
        void AddRequestRouting(Type requestType, IRequestProcessor requestProcessor);

        /// <summary>
        /// Removes a processor from a request type.
        /// </summary>
        void RemoveRequestRouting(Type requestType, IRequestProcessor requestProcessor);
    }
}
