using System;
using System.Collections.Generic;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.DataAnalyzer;
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.TestPlugin.Data;
using Dravotix.MVCFramework.TestPlugin.Request;

namespace Dravotix.MVCFramework.TestPlugin.DataAnalyzer
{
    /// <summary>
    /// Takes ARequest and subscribes to AOneData and CData; does nothing with either.
    /// </summary>
    public class DummyDataAnalyzer : AbstractStandardDataAnalyzer
    {
        /// <summary>
        /// True once Start has been called.
        /// </summary>
        public bool Started = false;

        public override IList<Type> DesiredSubscriptions
        {
            get { return new List<Type>(new Type[] { typeof(AOneData), typeof(CData) }); }
        }

        public override IList<Type> DesiredRequests
        {
            get { return new List<Type>(new Type[] { typeof(ARequest) }); }
        }

        public override void HandlePublishedData(DataPacket dataPacket) { }

        protected override void processRequest(IRequest request) { }

        public override void Start()
        {
            Started = true;
        }
    }
}
