// Stand-in for Microsoft Enterprise Library, written for this project from its callers only.
using System;
using System.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Common
{
    /// <summary>
    /// Creates the objects that configuration names by type, such as log formatters and exception
    /// formatters.
    /// </summary>
    internal static class TypeLoader
    {
        /// <summary>
        /// Loads a type by its assembly-qualified name and checks that it derives from, or
        /// implements, the expected type.
        /// </summary>
        /// <param name="typeName">An assembly-qualified type name, e.g. "Ns.Type, Assembly".</param>
        /// <param name="expected">The base class or interface the type must have.</param>
        /// <returns>The loaded type.</returns>
        /// <exception cref="ConfigurationErrorsException">The type cannot be loaded or does not fit.</exception>
        public static Type Load(string typeName, Type expected)
        {
            Type type;
            try
            {
                type = Type.GetType(typeName, true);
            }
            catch (Exception e)
            {
                throw new ConfigurationErrorsException("Cannot load the configured type '" + typeName + "'.", e);
            }
            if (!expected.IsAssignableFrom(type))
            {
                throw new ConfigurationErrorsException("The configured type '" + typeName + "' is not a " + expected.FullName + ".");
            }
            return type;
        }
    }
}
