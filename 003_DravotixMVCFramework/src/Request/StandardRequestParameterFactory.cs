namespace Dravotix.MVCFramework.Request {
    using Common;
    using System;
    using System.Reflection;

    /// <summary>
    /// This class attempts to build requests according to
    /// the needs of the Dravotix.MVCFramework.
    /// </summary>
    public class StandardRequestParameterFactory : IRequestParameterFactory {

        /// <summary>
        ///     Attempts to create a request parameter with the specified
        /// parameter type. This method uses reflection to find the 
        /// parameter of the type youve passed in, and it uses one
        /// and only one data object to feed to the constructor.
        /// </summary>
        public IRequestParameter CreateRequestParameter(Type parameterType, object data) {
            // Returns null after logging on a wrong type, null data or a missing constructor. The
            // request factory then adds nothing.
            if (!typeof(IRequestParameter).IsAssignableFrom(parameterType)) {
                LoggingTools.SendToLog(parameterType.ToString() + " does not inherit from IRequestParameter.", LoggingCategories.ERROR, 100);
                return null;
            }

            if (data == null) {
                LoggingTools.SendToLog("The data for " + parameterType.FullName + " is null.", LoggingCategories.ERROR, 100);
                return null;
            }

            // The constructor is looked up by the runtime type of data, so the parameter class
            // needs a public constructor whose single argument accepts that type.
            Type[] types = new Type[] { data.GetType()} ;

            ConstructorInfo c = parameterType.GetConstructor(types);

            if (c == null) {
                LoggingTools.SendToLog("Type " + parameterType.FullName + " does not have a single parameter constructor with type " + data.GetType().FullName + ".", LoggingCategories.ERROR, 100);
                return null;
            }

            return (IRequestParameter) c.Invoke(new object[] {data});
        }
    }
}
