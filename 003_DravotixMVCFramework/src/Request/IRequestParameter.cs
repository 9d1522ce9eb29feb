namespace Dravotix.MVCFramework.Request
{
    /// <summary>
    /// A named value carried by a request.
    /// </summary>
    public interface IRequestParameter
    {
        /// <summary>
        /// Name of the parameter.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Value of the parameter.
        /// </summary>
        object Data { get; set; }
    }
}
