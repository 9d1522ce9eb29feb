using System;
using System.Collections.Generic;
using Dravotix.MVCFramework.Request;

namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// Processes the requests routed to it.
    /// </summary>
    public interface IRequestProcessor
    {
        /// <summary>
        /// The request types this processor handles.
        /// </summary>
        IList<Type> DesiredRequests { get; }

        /// <summary>
        /// Processes a request.
        /// </summary>
        void ProcessRequest(IRequest request);

        /// <summary>
        /// True once the processor has been disposed.
        /// </summary>
        bool IsDisposed { get; }
    }
}
