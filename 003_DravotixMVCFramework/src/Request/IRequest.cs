using System.Collections.Generic;

namespace Dravotix.MVCFramework.Request
{
    /// <summary>
    /// A request routed to the request processors registered for its type.
    /// </summary>
    public interface IRequest
    {
        /// <summary>
        /// Gets or sets the parameter with the given name.
        /// </summary>
        IRequestParameter this[string parameterName] { get; set; }

        /// <summary>
        /// All parameters of the request by name.
        /// </summary>
        Dictionary<string, IRequestParameter> Parameters { get; }

        /// <summary>
        /// Unique id of this request.
        /// </summary>
        string RequestID { get; }

        /// <summary>
        /// Id of the part that sent the request.
        /// </summary>
        string RequesterID { get; set; }
    }
}
