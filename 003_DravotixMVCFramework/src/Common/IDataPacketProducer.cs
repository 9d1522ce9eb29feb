namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// A part that publishes data packets.
    /// </summary>
    public interface IDataPacketProducer
    {
        /// <summary>
        /// Gives the part the publisher to publish with.
        /// </summary>
        void InitDataPacketProducer(IPublisher publisher);
    }
}
