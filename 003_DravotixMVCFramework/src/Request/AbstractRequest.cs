using System;
using System.Collections.Generic;

namespace Dravotix.MVCFramework.Request
{
    /// <summary>
    /// Abstract IRequest implementation that keeps its parameters in a dictionary
    /// </summary>
    [Serializable]
    public abstract class AbstractStandardRequest : IRequest
    {
        /// <summary>
        /// Dictionary of all the parameters in this request.
        /// </summary>
        protected Dictionary<string, IRequestParameter> parameters;

        /// <summary>
        /// The id for this request
        /// </summary>
        protected string requestID;

        /// <summary>
        /// The id of the requester of this request. Used to be able to determine which
        /// requester made this request if the request is garunteed to be processed synchronomously.
        /// </summary>
        protected string requesterID;

        /// <summary>
        /// Initializes the standard request
        /// </summary>
        public AbstractStandardRequest()
        {
            // A fresh GUID per instance, so two requests never share a RequestID even when built
            // with the same parameter values.
            this.requestID = Guid.NewGuid().ToString();
            parameters = new Dictionary<string, IRequestParameter>();
            // Added before initParameters runs, so every request carries a progress-bar parameter
            // that subclasses need not declare.
            parameters.Add(ShowProgressBarRequestParameter.NAME, new ShowProgressBarRequestParameter(""));
            // Virtual call from the base constructor: derived field initializers have already run,
            // but the derived constructor body has not.
            initParameters();
        }

        /// <summary>
        /// Initialize all the parameters in the parameters collection.  This must be implemented by
        /// classes that extend this abstract class.
        /// </summary>
        protected abstract void initParameters();

        /// <summary>
        /// Get the request parameter associated with the given parameter name.
        /// 
        /// To set parameter data in the request, use the pattern:  request['parameter']='data'
        /// 
        /// To access a parameter's values, cast it to the request parameter implementation that is
        /// appropriate or write a new class that extends this one and provide access to your specific
        /// parameters through that interface.
        /// </summary>
        public IRequestParameter this[string parameterName] {
            get {
                // An unknown name throws KeyNotFoundException.
                return parameters[parameterName];
            }

            //set the actual value of the parameter to be we want
            set {
                // Only names already present can be set, so the constructor and initParameters fix
                // the set of parameters; an unknown name is logged and the value dropped.
                if (parameters.ContainsKey(parameterName))
                {
                    parameters[parameterName] = value;
                }
                else
                {
                    Common.LoggingTools.SendToLog(
                        "Invalid parameter name for this implementation of IRequestParameter",
                        Dravotix.MVCFramework.Common.LoggingCategories.ERROR,
                        100);
                }
            }


        }

        /// <summary>
        /// Get the dictionary of all the parameters.  This is the request's own dictionary,
        /// so changes to it are reflected in the request.
        /// </summary>
        public Dictionary<string, IRequestParameter> Parameters {
            get {
                // Adding keys through this dictionary bypasses the name check in the indexer
                // setter.
                return parameters;
            }
        }


        /// <summary>
        /// Returns a unique id for this request.
        /// </summary>
        public string RequestID {
            get
            {
                return requestID;
            }
        }


        /// <summary>
        /// The id for the requester of this request. The requester id is used 
        /// when the request processor provides the same results to all interested parties.
        /// </summary>
        public string RequesterID {
            get
            {
                return requesterID;
            }
            set
            {
                this.requesterID = value;
            }
        }
    }

    /// <summary>
    /// Request containing two parameters
    /// </summary>
    /// <typeparam name="T">type of parameter1</typeparam>
    /// <typeparam name="R">type of parameter2</typeparam>
    [Serializable]
    public class TwoParameterRequest<T, R> : AbstractStandardRequest
    {

        /// <summary>
        /// Field initializers run before the base constructor, so these names are already set when
        /// initParameters is called from it.
        /// </summary>
        private string p1Name = "p1";
        private string p2Name = "p2";

        /// <summary>
        /// Initialize the request with the parameters specified
        /// </summary>
        /// <param name="p1"></param>
        /// <param name="p2"></param>
        public TwoParameterRequest(T p1, R p2)
        {
            // Replaces the null placeholders left by initParameters.
            parameters[p1Name] = new ObjectParameter<T>(p1);
            parameters[p2Name] = new ObjectParameter<R>(p2);
        }

        /// <summary>
        /// The value of the first parameter.
        /// This property will throw a InvalidCastException if you do not cast the object correctly.
        /// </summary>
        protected T Param1
        {
            get
            {
                return ((T)parameters[p1Name].Data);
            }
            set
            {
                // Stores a new parameter object rather than changing the existing one, so
                // references obtained earlier keep the old value.
                parameters[p1Name] = new ObjectParameter<T>(value);
            }
        }

        /// <summary>
        /// The value of the second parameter.
        /// This property will throw a InvalidCastException if you do not cast the object correctly.
        /// </summary>
        protected R Param2
        {
            get
            {
                return ((R)parameters[p2Name].Data);
            }
            set 
            {
                parameters[p2Name] = new ObjectParameter<R>(value);
            }
        }

        /// <summary>
        /// Initialize all the parameters to empty parameters
        /// </summary>
        protected override void initParameters()
        {
            // Null placeholders reserve the keys so the indexer setter accepts "p1" and "p2"; they
            // stay null until the constructor body runs.
            parameters[p1Name] = null;
            parameters[p2Name] = null;
        }
    }
}
