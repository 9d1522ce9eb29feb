// Stand-in for Microsoft Enterprise Library, written for this project from its callers only.

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Configuration
{
    /// <summary>
    /// Names, through ConfigurationElementTypeAttribute, a listener that configuration attaches
    /// by type name. This stand-in reads no data through it: the listener's own entry in the
    /// system.diagnostics section carries its settings.
    /// </summary>
    public class CustomTraceListenerData
    {
    }
}
