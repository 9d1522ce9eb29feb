using System;

namespace Dravotix.MVCFramework.Request
{
    /// <summary>
    /// Builds a request step by step.
    /// </summary>
    public interface IRequestFactory
    {
        /// <summary>
        /// Creates a request of the given type.
        /// </summary>
        void CreateRequest(Type requestType);

        /// <summary>
        /// Sets a parameter of the created request.
        /// </summary>
        void SetParameter(Type parameterType, object data);

        /// <summary>
        /// Returns the created request stamped with the requester id.
        /// </summary>
        IRequest GetRequest(string requesterID);
    }

    /// <summary>
    /// Creates request parameters by type.
    /// </summary>
    public interface IRequestParameterFactory
    {
        /// <summary>
        /// Creates a parameter of the given type holding data.
        /// </summary>
        IRequestParameter CreateRequestParameter(Type parameterType, object data);
    }
}
