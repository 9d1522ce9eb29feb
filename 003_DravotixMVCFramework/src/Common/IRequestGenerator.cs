namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// A part that sends requests.
    /// </summary>
    public interface IRequestGenerator
    {
        /// <summary>
        /// Gives the part the router to send requests through.
        /// </summary>
        void InitRequestGenerator(IRequestRouter requestRouter);
    }
}
