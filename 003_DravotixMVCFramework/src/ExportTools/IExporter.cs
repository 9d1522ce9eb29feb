using Dravotix.MVCFramework.Common;

namespace Dravotix.MVCFramework.ExportTools
{
    /// <summary>
    /// Exports the data published to it.
    /// </summary>
    public interface IExporter : ISubscriber
    {
    }

    /// <summary>
    /// Imports data on request and publishes it.
    /// </summary>
    public interface IImporter : IRequestProcessor, IDataPacketProducer
    {
    }
}
