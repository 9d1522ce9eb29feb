using System.Threading;
using System.Collections.Generic;
using System;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using Dravotix.MVCFramework.Data;

namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// Publisher implementation that will publish data to all subscribers whose
    /// subscriptions match the data being published.
    /// </summary>
    public class StandardPublisher : IPublisher
    {
        /// <summary>
        /// Held while the subscription maps are read or changed, not while handlers run, so a
        /// subscriber may publish, subscribe, unsubscribe or dispose itself from its handler.
        /// </summary>
        protected ReaderWriterLock subscriptionsReaderWriterLock;

        /// <summary>
        /// Map of Types that have a map of ISubscribers subscribing to them
        /// </summary>
        protected Dictionary<Type, Dictionary<ISubscriber, bool>> dataSubscriptions;

        /// <summary>
        /// Get the whole set of data subscriptions.  Note that the
        /// reference to the dictionary will be the same after N calls
        /// of this method.
        /// </summary>
        public Dictionary<Type, Dictionary<ISubscriber, bool>> DataSubscriptions {
            get
            {
                // The live dictionary is returned without taking the lock.
                return dataSubscriptions;
            }
        }
        /// <summary>
        /// Initializes the publisher
        /// </summary>
        public StandardPublisher()
        {
            dataSubscriptions = new Dictionary<Type, Dictionary<ISubscriber, bool>>();
            // Every acquire passes -1, so callers wait indefinitely for the lock.
            subscriptionsReaderWriterLock = new ReaderWriterLock();

        }


        /// <summary>
        /// Publish the data passed in to all of the subscribers
        /// of the given type.
        /// </summary>
        /// <param name="dataPacket"></param>
        /// <param name="type"></param>
        private void publishToType(DataPacket dataPacket, Type type)
        {
            //this may or may not be called recursively, so acquire a reader lock, not a writer lock
            subscriptionsReaderWriterLock.AcquireReaderLock(-1);
            try
            {
                // Types nobody subscribed to are skipped.
                if (dataSubscriptions.ContainsKey(type))
                {
                    // A copy, since a handler may change the subscriptions.
                    Dictionary<ISubscriber, bool> subMap = new Dictionary<ISubscriber, bool>(dataSubscriptions[type]);
                    foreach (KeyValuePair<ISubscriber, bool> sub in subMap)
                    { 
                        // Handlers run synchronously on the publishing thread with the lock
                        // released, and it is taken again when the handler returns.
                        LockCookie lockCookie = subscriptionsReaderWriterLock.ReleaseLock();
                        try
                        {
                            sub.Key.HandlePublishedData(dataPacket);
                        }
                        finally
                        {
                            subscriptionsReaderWriterLock.RestoreLock(ref lockCookie);
                        }
                        LoggingTools.SendToLog
                            (
                                "\nData of type " + dataPacket.DataType + "\n"
                                + "published to " + sub.Key.GetType().ToString() + "\n"
                                + "based on subscription to type " + type.ToString() + "\n"
                                + "by " + this.GetType().ToString() + "\n"
                                + "Data: " + dataPacket.Data,
                                Dravotix.MVCFramework.Common.LoggingCategories.DATA_PUBLISH,
                                0
                            );
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops delivery to the remaining subscribers of this type only;
                // other types are still published unless the policy asks for a rethrow.
                bool rethrow = ExceptionPolicy.HandleException(ex, "Default Policy");
                if (rethrow)
                {
                    throw;
                }
            }
            finally
            {
                // Released in finally so a failing subscriber cannot leave the lock held.
                subscriptionsReaderWriterLock.ReleaseReaderLock();
            }
        }

        /// <summary>
        /// Publish the data to all interested subscribers.
        /// </summary>
        /// <param name="dataPacket"></param>
        public virtual void PublishData(DataPacket dataPacket)
        {
            //log errors for invalid stuff
            if (dataPacket == null)
            {
                LoggingTools.SendToLog
                            (
                                "PublishData: dataPacket is null.",
                                LoggingCategories.ERROR,
                                100
                            );
                // A null packet or null DataType (as when Data is null) aborts publishing; a null
                // PacketID is only logged.
                return;
            }

            if (dataPacket.PacketID == null)
            {
                LoggingTools.SendToLog
                            (
                                "PublishData: dataPacket.PacketID is null.",
                                LoggingCategories.ERROR,
                                100
                            );
            }

            if (dataPacket.DataType == null)
            {
                LoggingTools.SendToLog
                            (
                                "PublishData: dataPacket.DataType is null.",
                                LoggingCategories.ERROR,
                                100
                            );
                return;
            }

            if (dataPacket.Data == null)
            {
                LoggingTools.SendToLog
                            (
                                "PublishData: dataPacket.Data is null.",
                                LoggingCategories.ERROR,
                                100
                            );
            }

            //publish to the type
            publishToType(dataPacket, dataPacket.DataType);

            //publish to all its interfaces
            Type[] interfaces = dataPacket.DataType.GetInterfaces();
            for (int i = 0; i < interfaces.Length; i++)
            {
                Type itype = interfaces[i];
                publishToType(dataPacket, itype);
            }
            
            //publish to all its base classes.
            Type ty = dataPacket.DataType.BaseType;
            // Ends after System.Object. Each type takes and releases the lock separately, so
            // subscriptions can change between types.
            while (ty != null)
            {
                publishToType(dataPacket, ty);
                ty = ty.BaseType;
            }
        }

        //see description in IPublisher
        public void Subscribe(ISubscriber subscriber, Type dataType)
        {
            subscriptionsReaderWriterLock.AcquireWriterLock(-1);

            try
            {
                if (!dataSubscriptions.ContainsKey(dataType))
                {
                    dataSubscriptions[dataType] = new Dictionary<ISubscriber, bool>();
                }

                // Subscribing twice to the same type has no effect. The Disposed handler is
                // attached once per type, so a subscriber to three types triggers three cleanup
                // runs, and later runs find nothing to remove.
                if (!dataSubscriptions[dataType].ContainsKey(subscriber))
                {
                    subscriber.Disposed += new EventHandler(subscriber_Disposed);
                    // The value is always true here; the inner dictionary acts as a set.
                    dataSubscriptions[dataType][subscriber] = true;
                }
            }
            finally
            {
                subscriptionsReaderWriterLock.ReleaseWriterLock();
            }
        }

        //see description in IPublisher
        public void RemoveSubscription(ISubscriber subscriber, Type dataType)
        {
            subscriptionsReaderWriterLock.AcquireWriterLock(-1);

            try
            {
                // Removing an absent subscription is a no-op. The Disposed handler attached for
                // this type is detached, and the emptied inner map is kept.
                if (dataSubscriptions.ContainsKey(dataType) && dataSubscriptions[dataType].ContainsKey(subscriber))
                {
                    dataSubscriptions[dataType].Remove(subscriber);
                    subscriber.Disposed -= new EventHandler(subscriber_Disposed);
                }
            }
            finally
            {
                subscriptionsReaderWriterLock.ReleaseWriterLock();
            }
        }

        /// <summary>
        /// Remove a disposed subscriber from all the subscription maps of this publisher.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void subscriber_Disposed(object sender, EventArgs e)
        {
            ISubscriber thisDisposedSubscriber = sender as ISubscriber;

            // Senders that are not ISubscriber are ignored.
            if (thisDisposedSubscriber == null)
            {
                return;
            }

            subscriptionsReaderWriterLock.AcquireWriterLock(-1);
            try
            {
                foreach (Dictionary<ISubscriber, bool> dict in dataSubscriptions.Values)
                {
                    //if the publisher has one of these subscribers in its map, then remove it.
                    if (dict.ContainsKey(thisDisposedSubscriber))
                        dict.Remove(thisDisposedSubscriber);
                }
            }
            finally
            {
                subscriptionsReaderWriterLock.ReleaseWriterLock();
            }
        }
    }
}
