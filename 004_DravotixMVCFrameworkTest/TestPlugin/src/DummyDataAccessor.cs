using System;
using System.Collections.Generic;
using Dravotix.MVCFramework.DataAccessor;
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.TestPlugin.Request;

namespace Dravotix.MVCFramework.TestPlugin.DataAccessor
{
    /// <summary>
    /// Takes BRequest and DRequest and does nothing with them.
    /// </summary>
    public class DummyDataAccessor : AbstractStandardDataAccessor
    {
        /// <summary>
        /// True once Start has been called.
        /// </summary>
        public bool Started = false;

        public override IList<Type> DesiredRequests
        {
            get { return new List<Type>(new Type[] { typeof(BRequest), typeof(DRequest) }); }
        }

        protected override void processRequest(IRequest request) { }

        public override void Start()
        {
            Started = true;
        }
    }
}
