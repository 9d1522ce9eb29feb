/*
 * Lets tests check routing and subscription setup against fixed type lists, and whether Start ran.
 * The router and publisher are handed to the base constructor unchanged.
 */
using System;
using System.Collections.Generic;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.DataStore;
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.TestPlugin.Data;
using Dravotix.MVCFramework.TestPlugin.Request;

namespace Dravotix.MVCFramework.TestPlugin.DataStore
{
    /// <summary>
    /// Takes ARequest and CRequest and subscribes to AOneData and BData; does nothing with them.
    /// </summary>
    public class DummyDataStore : AbstractStandardDataStore
    {
        /// <summary>
        /// True once Start has been called.
        /// </summary>
        public bool Started = false;

        public DummyDataStore(IRequestRouter requestRouter, IPublisher publisher)
            : base(requestRouter, publisher)
        {
        }

        public override IList<Type> DesiredSubscriptions
        {
            // Builds a new list on each read, so a caller that changes the returned list does not
            // affect later reads.
            get { return new List<Type>(new Type[] { typeof(AOneData), typeof(BData) }); }
        }

        public override IList<Type> DesiredRequests
        {
            // DummyDataAnalyzer also asks for ARequest.
            get { return new List<Type>(new Type[] { typeof(ARequest), typeof(CRequest) }); }
        }

        public override void HandlePublishedData(DataPacket dataPacket) { }

        protected override void processRequest(IRequest request) { }

        public override void Start()
        {
            // Set only here; nothing in the class resets it.
            Started = true;
        }
    }
}
