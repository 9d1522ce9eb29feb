/*
 * Wraps one log message string as data, read back through LogMessage.
 */
using Dravotix.MVCFramework.Data;

namespace MVCPluginLib.Data
{
    public class LogMessageData : GenericIData<string>
    {
        public LogMessageData(string message) : base(message) {}
        public string LogMessage { get { return Obj; } }
    }
}
