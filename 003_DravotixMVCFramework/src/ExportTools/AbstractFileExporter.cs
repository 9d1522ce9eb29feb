/*
 * Exporter base that takes published ExportContainer packets and hands each one's Filename and
 * Payload to the abstract exportData. A false result or any exception is logged at ERROR and not
 * thrown, so one failed export does not reach the publisher. Disposal only sets IsDisposed and
 * raises the Disposed event to its subscribers.
 */
using System;
using System.Collections.Generic;

using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Data;

namespace Dravotix.MVCFramework.ExportTools
{
    public abstract class AbstractFileExporter : IExporter
    {
        private bool disposed = false;

        protected AbstractFileExporter()
        {

        }


        /// <summary>
        /// This will be called whenever a new IData is to be publish for export
        /// </summary>
        /// <param name="filename"></param>
        /// <param name="data"></param>
        /// <returns></returns>
        protected abstract bool exportData(string filename, IData data);

        #region ISubscriber Members

        public IList<Type> DesiredSubscriptions
        {
            get
            {
                // A new list is built on each get, so a caller that edits the returned list does
                // not change what later callers see.
                List<Type> desiredSubscriptions = new List<Type>();

                //We are looking for ExportContainer
                desiredSubscriptions.Add(typeof(ExportContainer));

                return desiredSubscriptions;
            }
        }

        public void HandlePublishedData(DataPacket dataPacket)
        {
            try
            {
                // A null packet or a packet with no data is ignored without logging.
                if (dataPacket == null || dataPacket.Data == null)
                    return;

                ExportContainer exportContainer = null;

                // The is check also accepts types derived from ExportContainer; packets of any
                // other type are dropped silently.
                if (dataPacket.Data is ExportContainer)
                {
                    exportContainer = (ExportContainer)dataPacket.Data;

                    // A false return is logged with the file name; an exception is logged by the
                    // catch below with only its message.
                    if (!exportData(exportContainer.Filename, exportContainer.Payload))
                    {
                        LoggingTools.SendToLog("Unable to export to " + exportContainer.Filename, LoggingCategories.ERROR);
                    }
                }
            }
            catch (Exception e) { LoggingTools.SendToLog("Unable to export\n " + e.Message, LoggingCategories.ERROR); }
        }

        #endregion

        #region Disposable

        public bool IsDisposed
        {
            get
            {
                return disposed;
            }
        }
        EventHandler disposedHandler;
        public event EventHandler Disposed
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                disposedHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                disposedHandler -= value;
            }
        }

        public void Dispose()
        {
            disposed = true;

            // With no subscribers the delegate is null, so it is checked before being invoked.
            if (disposedHandler != null)
                disposedHandler(this, new EventArgs());
        }

        #endregion
    }
}
