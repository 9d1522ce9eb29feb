/*
 * Base class for subscribers: subclasses name the data types they want and handle each published
 * DataPacket. Disposal is tracked by a flag and announced through the Disposed event.
 */
using System;
using System.Collections.Generic;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Data;
using System.Windows.Forms;

namespace MVCPluginLib
{
    public abstract class AbstractSubscriber : ISubscriber
    {
        protected AbstractSubscriber() {}

        private bool isDisposed = false;

        public abstract void HandlePublishedData(DataPacket dataPacket);

        public event EventHandler Disposed;

        public bool IsDisposed { get { return isDisposed; } }
        /// <summary>
        /// The flag is set before Disposed is raised, so handlers already see IsDisposed as true.
        /// Every call raises the event again.
        /// </summary>
        public virtual void Dispose ()
        {
            isDisposed = true;
            if (Disposed != null)
                Disposed(this, new EventArgs());
        }

        public abstract IList<Type> DesiredSubscriptions { get; }
    }
}
