/*
 * Turns import requests into published data. Each ImportRequest's filename parameter is handed to
 * the subclass's processRequest, and a non-null result is published as a DataPacket carrying the
 * request's RequesterID. InitDataPacketProducer must be called before requests arrive, because
 * publishing goes through the stored publisher. Dispose flags the instance and raises Disposed.
 */
namespace Dravotix.MVCFramework.ExportTools {
    using System;
    using System.Collections.Generic;
    using Common;
    using Data;
    using Request;

    public abstract class AbstractFileImporter : IImporter {
        protected IPublisher publisher;

        #region IImporter Members

        protected abstract IData processRequest(string filename);

        /// <summary>
        ///     You need to specify what types of requests you want to
        /// receive in this method.
        /// </summary>
        public IList<Type> DesiredRequests {
            // A new list is built on each read, so a caller that changes the returned list does
            // not affect later reads.
            get {
                List<Type> returnList = new List<Type>();
                returnList.Add(typeof(ImportRequest));

                return returnList;
            }
        }

        public void ProcessRequest(IRequest request) {
            try {
                if (request is ImportRequest) {
                    ImportRequest importRequest = (ImportRequest)request;
                    // The filename parameter's Data is cast to string, so any other type throws
                    // here and is logged by the catch below.
                    IData data = processRequest((string) importRequest[ImportFilenameRequestParameter.NAME].Data);
                    // A null result from the subclass means nothing is published.
                    if (data != null) {
                        publisher.PublishData(new DataPacket(data, request.RequesterID));
                    }
                }
            } catch (Exception e) {
                // Exceptions from the subclass or the publisher are logged at priority 100 and not
                // rethrown.
                LoggingTools.SendToLog("Unable to import\n " + e.Message, LoggingCategories.ERROR, 100);
            }
        }
        #endregion


        public bool IsDisposed {
            get {
                return isDisposed;
            }
        }

        private bool isDisposed = false;

        public event EventHandler Disposed;

        public void InitDataPacketProducer(IPublisher publisher) {
            this.publisher = publisher;
        }

        public virtual void Dispose() {
            this.isDisposed = true;
            if (Disposed != null) Disposed(this, new EventArgs());
        }
    }
}
