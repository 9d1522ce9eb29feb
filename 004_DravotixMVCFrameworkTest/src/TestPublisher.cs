using System;
using System.Collections.Generic;
using System.Linq;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.Common;

namespace Dravotix.MVCFramework.Test
{
    /// <summary>
    /// Records what would have been published or subscribed instead of delivering it, so tests can
    /// inspect the traffic. The constructor is protected, so tests use it through a subclass.
    /// </summary>
    public class TestPublisher : IPublisher
    {
        /// <summary>
        /// Overwritten on every PublishData call and stays null until the first one. Clearing the
        /// packet list does not reset it.
        /// </summary>
        private DataPacket lastDataPacket; // Holds the last packet that was send via PublishData()
        private List<DataPacket> allDataPackets; // Holds all packets send via PublishData
        /// <summary>
        /// Keyed by subscriber, so each subscriber holds one entry here until the dictionary is
        /// cleared.
        /// </summary>
        private Dictionary<ISubscriber, Type> addedSubscriptions; // Holds the subscriptions that were sent via Subscribe()
        private Dictionary<ISubscriber, Type> removedSubscriptions; // Holds the subscriptions that were sent via RemoveSubscriptions()

        #region Property Accessors
        protected DataPacket LastDataPacket
        {
            get { return lastDataPacket; }
        }

        protected List<DataPacket> AllDataPackets
        {
            get { return allDataPackets; }
        }

        protected Dictionary<ISubscriber, Type> AddedSubscriptions
        {
            get { return addedSubscriptions; }
        }

        protected Dictionary<ISubscriber, Type> RemovedSubscriptions
        {
            get { return removedSubscriptions; }
        }
        #endregion

        /// <summary>
        /// Constructor, initializes container variables
        /// </summary>
        protected TestPublisher()
        {
            // Initializes the list
            allDataPackets = new List<DataPacket>();
            addedSubscriptions = new Dictionary<ISubscriber, Type>();
            removedSubscriptions = new Dictionary<ISubscriber, Type>();
        }

        /// <summary>
        /// Subscribes an instance of ISubscriber to this Publisher to receive data packets after being publish.
        /// This method stores the subscription, to be used by tests, but does not actually do anything.
        /// </summary>
        /// <param name="subscriber">The subscriber interface that is subscribing</param>
        public void Subscribe( ISubscriber subscriber, Type dataType )
        {
            // Dictionary.Add throws ArgumentException when the same subscriber subscribes twice,
            // even for a different data type, and ArgumentNullException for a null subscriber.
            addedSubscriptions.Add( subscriber, dataType );
        }

        /// <summary>
        /// Removes a subscriber from recieving data packets.
        /// This method stores the subscription removal, to be used in tests, but does not actually do anything.
        /// </summary>
        /// <param name="subscriber">The subscriber interface for the subscriber you want to unsubscribe</param>
        public void RemoveSubscription( ISubscriber subscriber, Type dataType )
        {
            // Like Subscribe, removing the same subscriber twice without a clear throws. Removals
            // are kept apart from additions and never take entries out of the added dictionary.
            removedSubscriptions.Add( subscriber, dataType );
        }

        /// <summary>
        /// Publishes a data packet immediatley to all the subscribers.
        /// This method simply stores the data packets, but does not do anything with it.
        /// </summary>
        /// <param name="dataPacket">Data packet to publish to subscribers</param>
        public void PublishData( DataPacket dataPacket )
        {
            lastDataPacket = dataPacket;
            // Packets are kept in publish order, and duplicates and nulls are kept too.
            allDataPackets.Add( dataPacket );
        }

        /// <summary>
        /// Clears the added subscription list.
        /// </summary>
        public void clearAddedSubscriptions()
        {
            addedSubscriptions.Clear();
        }

        /// <summary>
        /// Clears the removed subscription list.
        /// </summary>
        public void clearRemovedSubscriptions()
        {
            removedSubscriptions.Clear();
        }

        /// <summary>
        /// Only empties the list; LastDataPacket still returns the last packet published.
        /// </summary>
        public void clearDataPackets()
        {
            allDataPackets.Clear();
        }
    }
}
