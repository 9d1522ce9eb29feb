// Stand-in for Microsoft Enterprise Library, written for this project from its callers only.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Common.Configuration
{
    /// <summary>
    /// Names the configuration data type that describes the class it marks. In this stand-in it is
    /// only a marker: listeners are found through the system.diagnostics section by type name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ConfigurationElementTypeAttribute : Attribute
    {
        private readonly Type configurationType;

        /// <summary>
        /// Marks a class with the configuration data type that describes it.
        /// </summary>
        /// <param name="configurationType">The configuration data type, e.g. CustomTraceListenerData.</param>
        public ConfigurationElementTypeAttribute(Type configurationType)
        {
            this.configurationType = configurationType;
        }

        /// <summary>
        /// The configuration data type given to the constructor.
        /// </summary>
        public Type ConfigurationType
        {
            get { return configurationType; }
        }
    }
}
