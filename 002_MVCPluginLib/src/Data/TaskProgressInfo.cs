/*
 * Holds a read-only snapshot of a task's progress: ID, name, message, extra info, percentage and
 * whether the task can be cancelled. No setters exist, so progress is updated by building a new
 * instance from an old one. The new instance keeps the old identity and cancel flag.
 */
namespace MVCPluginLib.Data
{
    public class TaskProgressInfo
    {
        string taskID;
        string taskName;
        string progressMessage;
        string additionalInfo;
        int percentDone;
        bool canCancel;

        public TaskProgressInfo(string TaskID, string TaskName, string ProgressMessage, string AdditionalInfo, int PercentDone, bool CanCancel)
        {
            taskID = TaskID;
            taskName = TaskName;
            progressMessage = ProgressMessage;
            additionalInfo = AdditionalInfo;
            percentDone = PercentDone;
            canCancel = CanCancel;
        }

        /// <summary>
        /// Copies the ID, name and cancel flag from oldInfo and replaces the other three values.
        /// For example, an old snapshot at 10% becomes a new object at 40% with the same TaskID,
        /// and oldInfo itself stays unchanged. A null oldInfo throws NullReferenceException.
        /// </summary>
        public TaskProgressInfo(TaskProgressInfo oldInfo, string ProgressMessage, string AdditionalInfo, int PercentDone)
        {
            taskID = oldInfo.TaskID;
            taskName = oldInfo.TaskName;
            progressMessage = ProgressMessage;
            additionalInfo = AdditionalInfo;
            percentDone = PercentDone;
            canCancel = oldInfo.canCancel;
        }

        public string TaskID { get { return taskID; } }
        public string TaskName { get { return taskName; } }
        public string ProgressMessage { get { return progressMessage; } }
        public string AdditionalInfo { get { return additionalInfo; } }
        public int PercentDone { get { return percentDone; } }
        public bool CanCancel { get { return canCancel; } }

    }
}
