using System;
using System.Collections.Generic;
using Dravotix.MVCFramework.Data;

namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// Receives the data packets published for the types it subscribes to.
    /// </summary>
    public interface ISubscriber : IDisposable
    {
        /// <summary>
        /// The data types this subscriber wants to receive.
        /// </summary>
        IList<Type> DesiredSubscriptions { get; }

        /// <summary>
        /// Handles a published data packet.
        /// </summary>
        void HandlePublishedData(DataPacket dataPacket);

        /// <summary>
        /// True once the subscriber has been disposed.
        /// </summary>
        bool IsDisposed { get; }

        /// <summary>
        /// Raised when the subscriber is disposed, so publishers can drop it.
        /// </summary>
        event EventHandler Disposed;
    }
}
