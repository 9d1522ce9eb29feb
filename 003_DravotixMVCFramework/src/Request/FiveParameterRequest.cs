using Dravotix.MVCFramework.Common;

namespace Dravotix.MVCFramework.Request
{
    /// <summary>
    /// A request that stores five parameters of type T, R, S, U and V.
    /// </summary>
    /// <typeparam name="T">The type of parameter 1.</typeparam>
    /// <typeparam name="R">he type of parameter 2.</typeparam>
    /// <typeparam name="S">The type of parameter 3.</typeparam>
    /// <typeparam name="U">The type of parameter 4.</typeparam>
    /// <typeparam name="V">The type of parameter 5.</typeparam>
    public class FiveParameterRequest<T, R, S, U, V> : AbstractStandardRequest
    {
        /// <summary>
        /// Default keys "p1" to "p5". The named constructor overwrites them so that the accessors
        /// below read the caller's keys.
        /// </summary>
        private string[] paramNames = new string[]{ "p1", "p2", "p3", "p4", "p5" };

        /// <summary>
        /// Constructor.
        /// 
        /// Note: If you are using this for a new request make your constructor arguments much more user friendly.
        /// I.e. Make this a base class and go
        /// StartTransferRequest : FiveParamtereRequest<SensorItem, ITransferManager, ITarget, IInformationView, IObjectView>
        /// {
        ///     public StartTransferRequest(SensorItem s, ITransferManager tM, ITarget t, IInformationView iV, IObjectView oV) : base(s, tM, t, iV, oV)
        ///     {
        ///     }
        ///     .....
        /// }
        /// </summary>
        /// <param name="p1">Parameter 1.</param>
        /// <param name="p2">Parameter 2.</param>
        /// <param name="p3">Parameter 3.</param>
        /// <param name="p4">Parameter 4.</param>
        /// <param name="p5">Parameter 5.</param>
        public FiveParameterRequest(T p1, R p2, S p3, U p4, V p5)
        {
            // Each value is wrapped in an ObjectParameter of its own type parameter, so the
            // getters can cast Data back.
            parameters[paramNames[0]] = new ObjectParameter<T>(p1);
            parameters[paramNames[1]] = new ObjectParameter<R>(p2);
            parameters[paramNames[2]] = new ObjectParameter<S>(p3);
            parameters[paramNames[3]] = new ObjectParameter<U>(p4);
            parameters[paramNames[4]] = new ObjectParameter<V>(p5);
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="p1">Parameter 1.</param>
        /// <param name="p1Name">Key for parameter 1 data in the request.</param>
        /// <param name="p2">Parameter 2.</param>
        /// <param name="p2Name">Key for parameter 2 data in the request.</param>
        /// <param name="p3">Parameter 3.</param>
        /// <param name="p3Name">Key for parameter 3 data in the request.</param>
        /// <param name="p4">Parameter 4.</param>
        /// <param name="p4Name">Key for parameter 4 data in the request.</param>
        /// <param name="p5">Parameter 5.</param>
        /// <param name="p5Name">Key for parameter 5 data in the request.</param>
        public FiveParameterRequest(T p1, string p1Name, R p2, string p2Name, 
            S p3, string p3Name, U p4, string p4Name, V p5, string p5Name)
        {
            // The names must be set before the parameters are stored, because the storage and
            // every accessor look up through paramNames.
            paramNames[0] = p1Name;
            paramNames[1] = p2Name;
            paramNames[2] = p3Name;
            paramNames[3] = p4Name;
            paramNames[4] = p5Name;

            // If two names are equal, the later parameter overwrites the earlier one, and both
            // accessors then read the same value.
            parameters[paramNames[0]] = new ObjectParameter<T>(p1);
            parameters[paramNames[1]] = new ObjectParameter<R>(p2);
            parameters[paramNames[2]] = new ObjectParameter<S>(p3);
            parameters[paramNames[3]] = new ObjectParameter<U>(p4);
            parameters[paramNames[4]] = new ObjectParameter<V>(p5);
        }

        /// <summary>
        /// Property to get or set parameter 1 in the request.
        /// </summary>
        protected T Param1
        {
            get
            {
                // The getter casts the stored Data back to T. It fails if the slot holds a null
                // entry, as it does after initParameters.
                return (T)parameters[paramNames[0]].Data;
            }
            set
            {
                // The setter replaces the whole entry with a new wrapper instead of changing the
                // existing one.
                parameters[paramNames[0]] = new ObjectParameter<T>(value);
            }
        }

        /// <summary>
        /// Property to get or set parameter 2 in the request.
        /// </summary>
        protected R Param2
        {
            get
            {
                return (R)parameters[paramNames[1]].Data;
            }
            set
            {
                parameters[paramNames[1]] = new ObjectParameter<R>(value);
            }
        }

        /// <summary>
        /// Property to get or set parameter 3 in the request.
        /// </summary>
        protected S Param3
        {
            get
            {
                return (S)parameters[paramNames[2]].Data;
            }
            set
            {
                parameters[paramNames[2]] = new ObjectParameter<S>(value);
            }
        }

        /// <summary>
        /// Property to get or set parameter 4 in the request.
        /// </summary>
        protected U Param4
        {
            get
            {
                return (U)parameters[paramNames[3]].Data;
            }
            set
            {
                parameters[paramNames[3]] = new ObjectParameter<U>(value);
            }
        }

        /// <summary>
        /// Property to get or set parameter 5 in the request.
        /// </summary>
        protected V Param5
        {
            get
            {
                return (V)parameters[paramNames[4]].Data;
            }
            set
            {
                parameters[paramNames[4]] = new ObjectParameter<V>(value);
            }
        }

        /// <summary>
        /// Initializes all five parameters to null.
        /// </summary>
        protected override void initParameters()
        {
            // The keys stay present with null values, so a getter called afterwards fails on .Data
            // until a setter runs.
            parameters[paramNames[0]] = null;
            parameters[paramNames[1]] = null;
            parameters[paramNames[2]] = null;
            parameters[paramNames[3]] = null;
            parameters[paramNames[4]] = null;
        }
    }
}
