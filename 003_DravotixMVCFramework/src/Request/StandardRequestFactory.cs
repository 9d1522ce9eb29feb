/*
 * Builds one request at a time through a set call order. CreateRequest makes an instance by
 * reflection and holds it in a shared field. SetParameter adds parameters built by
 * StandardRequestParameterFactory. GetRequest stamps the requester ID and returns the instance. A
 * new CreateRequest call replaces the held request.
 */
namespace Dravotix.MVCFramework.Request {
    using Common;
    using System;
    using System.Reflection;

    public class StandardRequestFactory : IRequestFactory {

        private IRequest request;
        private StandardRequestParameterFactory parameterFactory;

        public StandardRequestFactory() {
            parameterFactory = new StandardRequestParameterFactory();
        }

        public void CreateRequest(Type requestType) {

            // On either failure the error is logged and no request is kept, so later SetParameter
            // and GetRequest calls find none.
            request = null;
            if (!typeof(IRequest).IsAssignableFrom(requestType)) {
                LoggingTools.SendToLog(requestType.ToString() + " does not inherit from IRequest.", LoggingCategories.ERROR, 100);
                return;
            }

            // Type.EmptyTypes selects only a public parameterless constructor.
            ConstructorInfo c = requestType.GetConstructor(Type.EmptyTypes);
            if (c == null) {
                LoggingTools.SendToLog("Type " + requestType.FullName + " does not have an empty (default) constructor.", LoggingCategories.ERROR, 100);
                return;
            }

            request = (IRequest)c.Invoke(new object[] { });
        }

        public void SetParameter(Type parameterType, object data) {
            if (request == null) {
                LoggingTools.SendToLog("The request has not yet been created - cannot add a parameter.", LoggingCategories.ERROR, 100);
                return;
            }

            IRequestParameter parameter = parameterFactory.CreateRequestParameter(parameterType, data);
            if (parameter == null) {
                // The parameter factory has already logged why it returned null, so nothing more
                // is logged here.
                return;
            }

            // Parameters are keyed by their Name, so two parameters with the same Name go to the
            // same key.
            request[parameter.Name] = parameter;
        }

        public IRequest GetRequest(string requesterID) {
            if (request == null) {
                LoggingTools.SendToLog("The request has not yet been created - cannot return it.", LoggingCategories.ERROR, 100);
                return null;
            }
            // The field is not cleared, so calling again returns the same instance with its
            // RequesterID overwritten.
            request.RequesterID = requesterID;
            return request;
        }
    }
}
