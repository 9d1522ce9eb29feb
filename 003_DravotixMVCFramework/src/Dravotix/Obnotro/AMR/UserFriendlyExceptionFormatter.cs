/*
 * Turns an exception into a single plain message line for showing to users. It extends Enterprise
 * Library's TextExceptionFormatter and overrides its section writers. The overrides for date,
 * description, type, message, fields, properties, help link, source, stack trace, extra info and
 * indentation are all left empty, so they write nothing.
 */
using System;
using System.IO;
using System.Security.Permissions;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace Dravotix.Obnotro.AMR
{
    public class UserFriendlyExceptionFormatter : TextExceptionFormatter
    {
        public UserFriendlyExceptionFormatter(TextWriter writer, Exception exception)
            : base(writer, exception)
        {
            
        }

        /// <summary>
        /// An empty Indent keeps the message flush left.
        /// </summary>
        protected override void Indent()
        {
        }

        protected override void WriteAdditionalInfo(
            System.Collections.Specialized.NameValueCollection additionalInformation)
        {
        }

        protected override void WriteDateTime(DateTime utcNow)
        {
        }

        protected override void WriteDescription()
        {
        }

        protected override void WriteException(Exception exceptionToFormat, Exception outerException)
        {
            // The base method is not called here, so only this exception's Message is written and
            // outerException goes unused.
            Writer.WriteLine(exceptionToFormat.Message);            
        }
        protected override void WriteExceptionType(Type exceptionType)
        {
        }

        protected override void WriteFieldInfo(System.Reflection.FieldInfo fieldInfo, object value)
        {
        }

        protected override void WriteHelpLink(string helpLink)
        {
        }

        protected override void WriteMessage(string message)
        {
        }

        protected override void WritePropertyInfo(System.Reflection.PropertyInfo propertyInfo, object value)
        {
        }

        protected override void WriteSource(string source)
        {
        }

        protected override void WriteStackTrace(string stackTrace)
        {
        }
    }
}
