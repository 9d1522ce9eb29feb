using System;

namespace Dravotix.MVCFramework.Data
{
    /// <summary>
    /// A class for passing exceptions.
    /// </summary>
    public class ExceptionData : GenericIData<Exception>
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="e"></param>
        public ExceptionData(Exception e) : base(e) {}

        /// <summary>
        /// Property to get the name of the exception.
        /// </summary>
        public Exception Exception
        {
            // Returns the wrapped exception itself, not its name.
            get { return Obj; }
        }
    }
}
