using System;
using System.Collections.Generic;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.TestPlugin.Data;

namespace Dravotix.MVCFramework.View
{
    /// <summary>
    /// An empty view that subscribes to DData. It sits in the framework's View namespace, where
    /// the view manager tests look for it.
    /// </summary>
    public class DummyView : AbstractStandardView
    {
        public DummyView(IRequestRouter requestRouter, IPublisher publisher)
            : base(requestRouter, publisher)
        {
        }

        public override IList<Type> DesiredSubscriptions
        {
            get { return new List<Type>(new Type[] { typeof(DData) }); }
        }

        public override void HandlePublishedData(DataPacket dataPacket) { }

        protected override void setupView()
        {
            name = "Dummy View";
        }

        public override void Start() { }
    }
}
