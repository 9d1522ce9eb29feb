/*
 * Request to cancel a task; its single parameter is the task ID.
 */
using Dravotix.MVCFramework.Request;

namespace MVCPluginLib.Requests
{
    public class CancelTaskRequest : OneParameterRequest<string>
    {
        public CancelTaskRequest(string taskid) : base(taskid) { }

        public string TaskID { get { return Param1; } }
    }
}
