namespace Dravotix.MVCFramework.Request
{
    /// <summary>
    /// Asks the application to show a new view in a window of its own.
    /// </summary>
    public class AddViewRequest : OneParameterRequest<ViewConstructor>
    {
        public AddViewRequest(ViewConstructor viewConstructor) : base(viewConstructor)
        {
        }

        /// <summary>
        /// Creates the view.
        /// </summary>
        public ViewConstructor ViewConstructor
        {
            get { return Param1; }
        }
    }
}
