namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// Names of the logging categories; App.config routes each to its listeners.
    /// </summary>
    public static class LoggingCategories
    {
        public const string ERROR = "Error";
        public const string GENERAL = "General";
        public const string DATA_PUBLISH = "DataPublish";
        public const string REQUEST_ROUTING = "RequestRouting";
        public const string Exception = "Exception";
    }
}
