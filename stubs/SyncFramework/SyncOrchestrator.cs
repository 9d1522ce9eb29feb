// Stand-in for Microsoft Sync Framework's SyncOrchestrator and SyncDirectionOrder
// (Microsoft.Synchronization). A small replacement written for this project from its callers
// only: it runs a one- or two-way file sync between two FileSyncProvider replicas.
using System;
using Microsoft.Synchronization.Files;

namespace Microsoft.Synchronization
{
    /// <summary>
    /// The order in which changes move between the local and the remote provider.
    /// </summary>
    public enum SyncDirectionOrder
    {
        /// <summary>
        /// Remote changes are applied to the local replica first (download), then local changes
        /// are applied to the remote replica (upload).
        /// </summary>
        DownloadAndUpload = 0,

        /// <summary>
        /// Remote changes are applied to the local replica only.
        /// </summary>
        Download = 1
    }

    /// <summary>
    /// Runs one synchronization session between a local and a remote provider.
    /// </summary>
    public class SyncOrchestrator
    {
        /// <summary>
        /// The local replica: it receives the download and is the source of the upload.
        /// </summary>
        public FileSyncProvider LocalProvider { get; set; }

        /// <summary>
        /// The remote replica: it is the source of the download and receives the upload.
        /// </summary>
        public FileSyncProvider RemoteProvider { get; set; }

        /// <summary>
        /// The order of the download and upload steps.
        /// </summary>
        public SyncDirectionOrder Direction { get; set; }

        /// <summary>
        /// Copies new and changed files from the remote replica to the local one, then, for
        /// DownloadAndUpload, from the local replica to the remote one. Each receiving provider
        /// raises its own events, and a receiving provider in preview mode writes nothing.
        /// </summary>
        /// <exception cref="InvalidOperationException">A provider is not set.</exception>
        public void Synchronize()
        {
            if (LocalProvider == null || RemoteProvider == null)
            {
                throw new InvalidOperationException("LocalProvider and RemoteProvider must both be set before Synchronize.");
            }

            // On a tie (same write time, different size) the remote copy wins, so the upload step
            // does not send the same file back.
            LocalProvider.ReceiveChanges(RemoteProvider, true);
            if (Direction == SyncDirectionOrder.DownloadAndUpload)
            {
                RemoteProvider.ReceiveChanges(LocalProvider, false);
            }
        }
    }
}
