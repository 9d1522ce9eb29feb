/*
 * Carries the ID of a finished task; its property is spelled TaskId.
 */
using Dravotix.MVCFramework.Data;

namespace MVCPluginLib.Data 
{
    public class TaskFinishedData : GenericIData<string>
    {
        public TaskFinishedData(string taskid) : base(taskid) { }

        public string TaskId { get { return Obj; } }
    }
}
