using Dravotix.MVCFramework.Common;

namespace Dravotix.MVCFramework.DataAnalyzer
{
    /// <summary>
    /// Analyzes published data and publishes its results.
    /// </summary>
    public interface IDataAnalyzer : ISubscriber, IRequestProcessor, IDataPacketProducer, IRequestGenerator, IStartable
    {
    }
}
