using Microsoft.Practices.EnterpriseLibrary.Logging;

namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// Writes messages to the logging system.
    /// </summary>
    public static class LoggingTools
    {
        /// <summary>
        /// Writes a message to a category with priority 0.
        /// </summary>
        public static void SendToLog(string message, string category)
        {
            SendToLog(message, category, 0);
        }

        /// <summary>
        /// Writes a message to a category with the given priority.
        /// </summary>
        public static void SendToLog(string message, string category, int priority)
        {
            LogEntry entry = new LogEntry();
            entry.Message = message;
            entry.Priority = priority;
            entry.Categories.Add(category);
            Logger.Write(entry);
        }
    }
}
