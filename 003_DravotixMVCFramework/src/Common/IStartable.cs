namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// A part that begins its work when started.
    /// </summary>
    public interface IStartable
    {
        /// <summary>
        /// Starts the part.
        /// </summary>
        void Start();
    }
}
