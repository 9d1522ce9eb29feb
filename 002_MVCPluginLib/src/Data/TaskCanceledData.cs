/*
 * Carries the ID of a cancelled task as data, read through TaskID.
 */
using Dravotix.MVCFramework.Data;

namespace MVCPluginLib.Data
{
    public class TaskCanceledData : GenericIData<string>
    {
        public TaskCanceledData(string taskID) : base(taskID) { }

        public string TaskID { get { return Obj; } }
    }
}
