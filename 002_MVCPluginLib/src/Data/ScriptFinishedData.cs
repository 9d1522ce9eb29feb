/*
 * Reports the end of a script. IsError holds the error flag and ErrorMessage holds the text, and
 * both can be changed after construction.
 */
using Dravotix.MVCFramework.Data;

namespace MVCPluginLib.Data
{    
    public class ScriptFinishedData : GenericIData<bool, string>
    {
        public ScriptFinishedData(bool wasError, string message) : base(wasError, message) { }

        public bool IsError { get { return Obj; } set { Obj = value; } }
        public string ErrorMessage { get { return Obj2; } set { Obj2 = value; } }
    }
}
