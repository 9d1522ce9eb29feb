using Dravotix.MVCFramework.Common;

namespace Dravotix.MVCFramework.DataStore
{
    /// <summary>
    /// Keeps published data and answers requests for it.
    /// </summary>
    public interface IDataStore : ISubscriber, IRequestProcessor, IDataPacketProducer, IRequestGenerator, IStartable
    {
    }
}
