using Dravotix.MVCFramework.Common;

namespace Dravotix.MVCFramework.DataAccessor
{
    /// <summary>
    /// Reads data from a source on request and publishes it.
    /// </summary>
    public interface IDataAccessor : IRequestProcessor, IDataPacketProducer, IStartable, System.IDisposable
    {
    }
}
