using System;
using Dravotix.MVCFramework.Data;

namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// Publishes data packets to the subscribers that asked for their data type.
    /// </summary>
    public interface IPublisher
    {
        /// <summary>
        /// Subscribes a subscriber to data of the given type, its subtypes and implementors.
        /// </summary>
        void Subscribe(ISubscriber subscriber, Type dataType);

        /// <summary>
        /// Removes the subscription of a subscriber to the given type.
        /// </summary>
        void RemoveSubscription(ISubscriber subscriber, Type dataType);

        /// <summary>
        /// Publishes a data packet to all interested subscribers.
        /// </summary>
        void PublishData(DataPacket dataPacket);
    }
}
