/*
 * Carries the ID of a task being cancelled, read through TaskID.
 */
using Dravotix.MVCFramework.Data;

namespace MVCPluginLib.Data
{
    public class TaskCancelingData : GenericIData<string>
    {
        public TaskCancelingData(string taskid) : base(taskid) { }

        public string TaskID { get { return Obj; } }
    }
}
