using Dravotix.MVCFramework.Common;

namespace Dravotix.MVCFramework.Request
{
    /// <summary>
    /// A request that stores one parameter of type T.
    /// </summary>
    /// <typeparam name="T">The type of parameter 1.</typeparam>
    public class OneParameterRequest<T> : AbstractStandardRequest
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="parameterData">Parameter 1.</param>
        public OneParameterRequest(T parameterData)
        {
            // The key is the full name of T, so a request holds only one parameter for each type.
            // Two requests with the same T use the same key.
            parameters[typeof(T).FullName] = new ObjectParameter<T>(parameterData);
        }

        /// <summary>
        /// Property to get or set parameter 1 in the request.
        /// </summary>
        protected T Param1
        {
            get
            {
                // This fails if initParameters has left the entry null.
                return (T)parameters[typeof(T).FullName].Data;
            }
            set
            {
                parameters[typeof(T).FullName] = new ObjectParameter<T>(value);
            }
        }

        /// <summary>
        /// Initializes the parameter to null.
        /// </summary>
        protected override void initParameters()
        {
            parameters[typeof(T).FullName] = null;
        }
    }
}
