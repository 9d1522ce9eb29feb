// Stand-in for Microsoft Enterprise Library, written for this project from its callers only.

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    /// <summary>
    /// Turns a log entry into text. A CustomTraceListener gets one through its "formatter"
    /// configuration attribute, which names a type with a public parameterless constructor.
    /// </summary>
    public interface ILogFormatter
    {
        /// <summary>
        /// Gives the text of an entry.
        /// </summary>
        /// <param name="log">The entry to format.</param>
        /// <returns>The entry as text.</returns>
        string Format(LogEntry log);
    }
}
