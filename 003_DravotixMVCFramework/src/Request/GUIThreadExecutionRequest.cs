using System.Windows.Forms;

namespace Dravotix.MVCFramework.Request
{    
    /// <summary>
    /// This is a request meant to be used internally by the framework. The data for the request can be obtained through the ThreadDelegate property.
    /// 
    /// By default a plug-in can't read this request. If you need to read this request you will need to change the data plug-in to route this request to the plug-in.
    /// 
    /// basicDAPlugin.DataRouterDelegates[typeof(GUIThreadExecutionRequest)] = threadDelegate;
    /// </summary>
    public class GUIThreadExecutionRequest : OneParameterRequest<GUIThreadDelegate>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="guiThreadDelegate">Function pointer to a method to be executed in the GUI thread.</param>
        public GUIThreadExecutionRequest(GUIThreadDelegate guiThreadDelegate): base(guiThreadDelegate)
        {
        }

        /// <summary>
        /// Property to access function pointer for operation that should be run in the GUI thread.
        /// </summary>
        public GUIThreadDelegate ThreadDelegate
        {
            get
            {
                // Read-only on purpose. The delegate can be set only through the constructor.
                return Param1;
            }
        }
    }
}
