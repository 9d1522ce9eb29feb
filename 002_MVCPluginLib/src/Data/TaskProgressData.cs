/*
 * Publishes one TaskProgressInfo snapshot as data, returned as is by ProgressInfo.
 */
using Dravotix.MVCFramework.Data;

namespace MVCPluginLib.Data
{
    public class TaskProgressData : GenericIData<TaskProgressInfo>
    {
        public TaskProgressData(TaskProgressInfo info) : base(info) { }

        public TaskProgressInfo ProgressInfo { get { return Obj; } }
    }
}
