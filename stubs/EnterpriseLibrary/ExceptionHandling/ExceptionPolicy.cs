// Stand-in for Microsoft Enterprise Library, written for this project from its callers only.
using System;
using System.Configuration;
using System.IO;
using Microsoft.Practices.EnterpriseLibrary.Common;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    /// <summary>
    /// Handles exceptions by the policies of the application configuration's exceptionHandling
    /// section (see ExceptionHandlingSettings).
    /// </summary>
    public static class ExceptionPolicy
    {
        /// <summary>
        /// Formats the exception with the policy's formatter type and writes the text as a
        /// LogEntry (Severity Error, and the policy's category, priority and eventId) through
        /// Logger.Write.
        /// </summary>
        /// <param name="exceptionToHandle">The exception caught.</param>
        /// <param name="policyName">The name of a policy of the exceptionHandling section.</param>
        /// <returns>The policy's rethrow flag: whether the caller should rethrow the exception.</returns>
        /// <exception cref="ArgumentNullException">exceptionToHandle or policyName is null.</exception>
        /// <exception cref="ConfigurationErrorsException">The section is missing, has no policy of
        /// that name, or names a formatter type that cannot be used.</exception>
        public static bool HandleException(Exception exceptionToHandle, string policyName)
        {
            if (exceptionToHandle == null)
            {
                throw new ArgumentNullException("exceptionToHandle");
            }
            if (policyName == null)
            {
                throw new ArgumentNullException("policyName");
            }

            ExceptionHandlingSettings settings =
                ConfigurationManager.GetSection(ExceptionHandlingSettings.SectionName) as ExceptionHandlingSettings;
            if (settings == null)
            {
                throw new ConfigurationErrorsException("The configuration has no '" + ExceptionHandlingSettings.SectionName + "' section.");
            }
            PolicyElement policy = settings.Policies[policyName];
            if (policy == null)
            {
                throw new ConfigurationErrorsException("The exception handling policy '" + policyName + "' is not configured.");
            }

            Type formatterType = TypeLoader.Load(policy.FormatterType, typeof(TextExceptionFormatter));
            StringWriter text = new StringWriter();
            TextExceptionFormatter formatter =
                (TextExceptionFormatter)Activator.CreateInstance(formatterType, text, exceptionToHandle);
            formatter.Format();

            LogEntry entry = new LogEntry();
            entry.Message = text.ToString();
            entry.Priority = policy.Priority;
            entry.EventId = policy.EventId;
            entry.Severity = System.Diagnostics.TraceEventType.Error;
            entry.Categories.Add(policy.Category);
            Logger.Write(entry);

            return policy.Rethrow;
        }
    }
}
