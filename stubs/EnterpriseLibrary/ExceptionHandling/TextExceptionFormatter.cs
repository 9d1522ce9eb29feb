// Stand-in for Microsoft Enterprise Library, written for this project from its callers only.
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Threading;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    /// <summary>
    /// Writes an exception, with its inner exceptions, as text. Format calls the protected Write
    /// methods in this order: WriteDescription, WriteDateTime, WriteException for the exception
    /// (which calls WriteExceptionType, WriteMessage, WriteSource, WriteHelpLink,
    /// WritePropertyInfo and WriteFieldInfo for each public member the exception type adds, and
    /// WriteStackTrace), WriteAdditionalInfo, then WriteException for each inner exception, one
    /// level deeper each. Subclasses override the Write methods to change or drop parts.
    /// </summary>
    public class TextExceptionFormatter
    {
        private readonly TextWriter writer;
        private readonly Exception exception;
        private int depth;

        /// <summary>
        /// Creates a formatter of an exception.
        /// </summary>
        /// <param name="writer">Where the text goes.</param>
        /// <param name="exception">The exception to format.</param>
        /// <exception cref="ArgumentNullException">writer or exception is null.</exception>
        public TextExceptionFormatter(TextWriter writer, Exception exception)
        {
            if (writer == null)
            {
                throw new ArgumentNullException("writer");
            }
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }
            this.writer = writer;
            this.exception = exception;
        }

        /// <summary>
        /// Where the text goes.
        /// </summary>
        public TextWriter Writer
        {
            get { return writer; }
        }

        /// <summary>
        /// The exception to format.
        /// </summary>
        public Exception Exception
        {
            get { return exception; }
        }

        /// <summary>
        /// Writes the whole text to Writer.
        /// </summary>
        public virtual void Format()
        {
            depth = 0;
            WriteDescription();
            WriteDateTime(DateTime.UtcNow);
            WriteException(exception, null);
            WriteAdditionalInfo(CollectAdditionalInfo());

            Exception outer = exception;
            for (Exception inner = exception.InnerException; inner != null; inner = inner.InnerException)
            {
                depth++;
                WriteException(inner, outer);
                outer = inner;
            }
            depth = 0;
        }

        /// <summary>
        /// Writes the indentation of the current nesting level: one tab per inner level.
        /// </summary>
        protected virtual void Indent()
        {
            for (int i = 0; i < depth; i++)
            {
                writer.Write('\t');
            }
        }

        /// <summary>
        /// Writes the opening line, naming the exception type.
        /// </summary>
        protected virtual void WriteDescription()
        {
            writer.WriteLine("An exception of type '{0}' occurred and was caught.", exception.GetType().FullName);
            writer.WriteLine(new string('-', 60));
        }

        /// <summary>
        /// Writes the time of formatting.
        /// </summary>
        /// <param name="utcNow">The time, in UTC; written as local time.</param>
        protected virtual void WriteDateTime(DateTime utcNow)
        {
            writer.WriteLine("Date/Time : {0}", utcNow.ToLocalTime().ToString(CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// Writes one exception of the chain.
        /// </summary>
        /// <param name="exceptionToFormat">The exception to write.</param>
        /// <param name="outerException">The exception that holds it as InnerException, or null for
        /// the outermost one.</param>
        protected virtual void WriteException(Exception exceptionToFormat, Exception outerException)
        {
            if (outerException != null)
            {
                Indent();
                writer.WriteLine("Inner Exception");
                Indent();
                writer.WriteLine("---------------");
            }
            WriteExceptionType(exceptionToFormat.GetType());
            WriteMessage(exceptionToFormat.Message);
            WriteSource(exceptionToFormat.Source);
            WriteHelpLink(exceptionToFormat.HelpLink);
            WriteMembers(exceptionToFormat);
            WriteStackTrace(exceptionToFormat.StackTrace);
        }

        /// <summary>
        /// Writes the exception's type.
        /// </summary>
        /// <param name="exceptionType">The type.</param>
        protected virtual void WriteExceptionType(Type exceptionType)
        {
            Indent();
            writer.WriteLine("Type : {0}", exceptionType.AssemblyQualifiedName);
        }

        /// <summary>
        /// Writes the exception's message.
        /// </summary>
        /// <param name="message">The message.</param>
        protected virtual void WriteMessage(string message)
        {
            Indent();
            writer.WriteLine("Message : {0}", message);
        }

        /// <summary>
        /// Writes the exception's source.
        /// </summary>
        /// <param name="source">The source, possibly null.</param>
        protected virtual void WriteSource(string source)
        {
            Indent();
            writer.WriteLine("Source : {0}", source);
        }

        /// <summary>
        /// Writes the exception's help link.
        /// </summary>
        /// <param name="helpLink">The help link, possibly null.</param>
        protected virtual void WriteHelpLink(string helpLink)
        {
            Indent();
            writer.WriteLine("Help link : {0}", helpLink);
        }

        /// <summary>
        /// Writes one public property that the exception type adds to System.Exception.
        /// </summary>
        /// <param name="propertyInfo">The property.</param>
        /// <param name="value">Its value, or the text of the error met reading it.</param>
        protected virtual void WritePropertyInfo(PropertyInfo propertyInfo, object value)
        {
            Indent();
            writer.WriteLine("{0} : {1}", propertyInfo.Name, value);
        }

        /// <summary>
        /// Writes one public field of the exception type.
        /// </summary>
        /// <param name="fieldInfo">The field.</param>
        /// <param name="value">Its value.</param>
        protected virtual void WriteFieldInfo(FieldInfo fieldInfo, object value)
        {
            Indent();
            writer.WriteLine("{0} : {1}", fieldInfo.Name, value);
        }

        /// <summary>
        /// Writes the exception's stack trace, each line indented.
        /// </summary>
        /// <param name="stackTrace">The stack trace, null when the exception was never thrown.</param>
        protected virtual void WriteStackTrace(string stackTrace)
        {
            Indent();
            writer.WriteLine("Stack Trace :");
            if (string.IsNullOrEmpty(stackTrace))
            {
                Indent();
                writer.WriteLine("The stack trace is unavailable.");
                return;
            }
            foreach (string line in stackTrace.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None))
            {
                Indent();
                writer.WriteLine(line);
            }
        }

        /// <summary>
        /// Writes facts about the process the exception happened in.
        /// </summary>
        /// <param name="additionalInformation">Names and values: MachineName, AppDomainName,
        /// ProcessId, ThreadId and ThreadName.</param>
        protected virtual void WriteAdditionalInfo(NameValueCollection additionalInformation)
        {
            writer.WriteLine("Additional Info :");
            foreach (string name in additionalInformation.AllKeys)
            {
                writer.WriteLine("{0} : {1}", name, additionalInformation[name]);
            }
        }

        /// <summary>
        /// Writes, through WritePropertyInfo and WriteFieldInfo, the public members the exception
        /// type adds to System.Exception.
        /// </summary>
        private void WriteMembers(Exception exceptionToFormat)
        {
            Type type = exceptionToFormat.GetType();
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.DeclaringType == typeof(Exception) || !property.CanRead
                    || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                // Only the base property counts: an override of e.g. Message is written by WriteMessage.
                MethodInfo getter = property.GetGetMethod();
                if (getter == null || getter.GetBaseDefinition().DeclaringType == typeof(Exception))
                {
                    continue;
                }
                object value;
                try
                {
                    value = property.GetValue(exceptionToFormat, null);
                }
                catch (Exception e)
                {
                    value = "<" + e.GetType().Name + " reading the value>";
                }
                WritePropertyInfo(property, value);
            }
            foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                WriteFieldInfo(field, field.GetValue(exceptionToFormat));
            }
        }

        private static NameValueCollection CollectAdditionalInfo()
        {
            NameValueCollection info = new NameValueCollection();
            info.Add("MachineName", Environment.MachineName);
            info.Add("AppDomainName", AppDomain.CurrentDomain.FriendlyName);
            info.Add("ProcessId", Process.GetCurrentProcess().Id.ToString(CultureInfo.InvariantCulture));
            info.Add("ThreadId", Thread.CurrentThread.ManagedThreadId.ToString(CultureInfo.InvariantCulture));
            info.Add("ThreadName", Thread.CurrentThread.Name);
            return info;
        }
    }
}
