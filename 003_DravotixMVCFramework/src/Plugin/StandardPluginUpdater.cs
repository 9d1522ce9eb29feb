using System;

using System.IO;
using Microsoft.Synchronization.Files;
using Microsoft.Synchronization;

using Dravotix.MVCFramework.Common;

namespace Dravotix.MVCFramework.Plugin
{
    /// <summary>
    /// Keeps a plugin directory in step with a source directory through Sync Framework file
    /// providers. The sync ids and metadata files for both sides are kept inside the plugin
    /// directory.
    /// </summary>
    public class StandardPluginUpdater : IPluginUpdater
    {
        private DirectoryInfo sourceDirectory;
        private DirectoryInfo pluginDirectory;

        /// <summary>
        /// Counted during Update and divided by numChanges to get the progress percentage.
        /// </summary>
        private int appliedChanges = 0;
        /// <summary>
        /// Set only by UpdateRequired, so progress in Update is measured against the count from the
        /// last check.
        /// </summary>
        private int numChanges = 0;

        #region Events

        public event EventHandler<ApplyingChangeEventArgs> ApplyingChange;
        public event EventHandler<CopyingFileEventArgs> CopyingFile;
        public event EventHandler<AppliedChangeEventArgs> AppliedChange;
        public event OnUpdateProgressChanged UpdateProgessChanged;

        #endregion

        public StandardPluginUpdater(String sourceDirectory, String pluginDirectory)
        {
            //======================================
            //Set the source directory
            //======================================
            this.sourceDirectory = new DirectoryInfo(sourceDirectory);
            //======================================
            //Set the plugin directory
            //======================================
            this.pluginDirectory = new DirectoryInfo(pluginDirectory);
            //======================================

            //======================================
            //Just to be safe, make sure all directories exist:
            //======================================
            if (!this.sourceDirectory.Exists)
            {
                // When the source is missing, the plugin directory is not created either.
                LoggingTools.SendToLog("StandardPluginUpdater: sourceDirectory does not exist.", LoggingCategories.ERROR);
            }
            else if (!this.pluginDirectory.Exists)
            {
                this.pluginDirectory.Create();
            }
        }

        private void destinationReplica_CopyingFile(object sender, CopyingFileEventArgs e)
        {
            if (CopyingFile != null)
            {
                CopyingFile(this, e);
            }
        }

        private void destinationReplica_AppliedChange(object sender, AppliedChangeEventArgs e)
        {
            if (AppliedChange != null)
            {
                AppliedChange(this, e);
            }

            // appliedChanges only advances while a progress listener is attached.
            if (UpdateProgessChanged != null)
            {
                this.appliedChanges++;
                // Percentage of the previewed count. For example, 3 applied of 12 previewed gives
                // (3 / 12) * 100 = 25.
                // With no previewed count, each applied change reports 100.
                int progress = numChanges == 0 ? 100 : (int)(((double)appliedChanges / (double)numChanges) * 100.0);

                UpdateProgessChanged(this, progress);
            }
        }

        private void destinationReplica_ApplyingChange(object sender, ApplyingChangeEventArgs e)
        {
            if (ApplyingChange != null)
            {
                ApplyingChange(this, e);
            }
        }

        /// <summary>
        /// Counts the changes found while previewing an update.
        /// 
        /// This is used for the UpdateRequired check, so we don't expect to write to the file.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void applyingChange(object sender, ApplyingChangeEventArgs e)
        {
            // Attached only to the plugin-side provider, so only changes that would land in the
            // plugin directory are counted.
            this.numChanges++;
        }

        /// <summary>
        /// Gets the Synchronization ID for syncing two directories, creates one if needed
        /// </summary>
        /// <param name="syncDirInfo">DirectoryInfo for the directory to sync with</param>
        /// <returns></returns>
        private Guid getSyncID(DirectoryInfo syncDirInfo, DirectoryInfo idDirInfo)
        {
            //======================================
            //The syncID entries are stored in a txt file:
            //Format:
            //source_dir1/sub_dir1/SubSub_sir1 ,
            //Each line is a different entry
            //======================================
            FileInfo idFileInfo = new FileInfo(Path.Combine(idDirInfo.FullName, "Synchronization.ID"));
            
            //Make sure it exists:
            if (!idFileInfo.Exists)
            {
                // File.Create returns an open stream. Closing it at once frees the file for the
                // reader below.
                File.Create(idFileInfo.FullName).Close();
            }

            //This will store the retrieved ID
            String foundID = null;
            StreamReader sr = new StreamReader(idFileInfo.FullName);

            // Every line is scanned, and a later matching line overrides an earlier one. Paths are
            // compared as exact, case-sensitive strings, so the same folder written another way
            // gets a separate id.
            while (!sr.EndOfStream)
            {
                String line = sr.ReadLine();
                String[] tokens = line.Split(',');
                
                if (tokens[0] == syncDirInfo.FullName)
                {
                    foundID = tokens[1];
                }
            }

            sr.Close();

            if (foundID != null)
            {
                return new Guid(foundID);
            }
            else
            {
                Guid id = Guid.NewGuid();

                //we just didn't find it, create a new one and add an entry
                StreamWriter sw = new StreamWriter(idFileInfo.FullName, true);

                // Appended as "fullpath,guid", the format read back above. Ids stay the same
                // across runs only while this file is kept.
                sw.WriteLine(syncDirInfo.FullName + "," + id.ToString());

                sw.Close();

                return id;
            }
        }

        #region IPluginUpdater Members

        public bool UpdateRequired
        {
            get 
            {
                // Reset on every read, because the count is the answer.
                this.numChanges = 0;

                //================================
                //Get the Ids for both directories
                //================================
                Guid sourceID = getSyncID(sourceDirectory, pluginDirectory);
                // Both ids come from the one file in the plugin directory, keyed by each
                // directory's full path.
                Guid pluginID = getSyncID(pluginDirectory, pluginDirectory);

                // The metadata file name includes the replica id, so each replica keeps its own
                // metadata in the plugin directory. That directory also holds the temporary files.
                FileSyncProvider bobProvider = new FileSyncProvider(sourceID, sourceDirectory.FullName, null, FileSyncOptions.None, pluginDirectory.FullName, "filesync" + sourceID.ToString() + ".metadata", pluginDirectory.FullName, null);
                // Preview mode on both providers reports changes without writing any files.
                bobProvider.PreviewMode = true;
                //The sourceDirectory will be the source directory. This way there, the outcome is what the source directory looks like.
                FileSyncProvider suzieProvider = new FileSyncProvider(pluginID, pluginDirectory.FullName, null, FileSyncOptions.None, pluginDirectory.FullName, "filesync" + pluginID.ToString() + ".metadata", pluginDirectory.FullName, null);
                suzieProvider.PreviewMode = true;

                // A new provider is built on every read, so this handler never piles up across
                // calls.
                suzieProvider.ApplyingChange += new EventHandler<ApplyingChangeEventArgs>(this.applyingChange);

                SyncOrchestrator bobToSuzieSync = new SyncOrchestrator();

                bobToSuzieSync.RemoteProvider = bobProvider;
                bobToSuzieSync.LocalProvider = suzieProvider;
                // The download step runs first, from the source replica into the plugin replica.
                // The upload step then goes the other way.
                bobToSuzieSync.Direction = SyncDirectionOrder.DownloadAndUpload;
                
                //This preview will fire an event, if there is a sync to be done
                bobToSuzieSync.Synchronize();
                bobProvider.Dispose();
                suzieProvider.Dispose();

                // True when the preview found at least one change for the plugin directory.
                return (numChanges > 0);
            }
        }

        /// <summary>
        /// Does an update of the plugin directory to match the source directory
        /// </summary>
        /// <returns></returns>
        public void Update()
        {
            // numChanges is not reset here, so progress uses the count from the last
            // UpdateRequired read.
            this.appliedChanges = 0;

            //================================
            //Get the Ids for both directories
            //================================
            Guid sourceID = getSyncID(sourceDirectory, pluginDirectory);
            Guid pluginID = getSyncID(pluginDirectory, pluginDirectory);
            
            //Because we will be syncing both ways, we can use the same metadata directory for both
            FileSyncProvider bobProvider = new FileSyncProvider(sourceID, sourceDirectory.FullName, null, FileSyncOptions.None, pluginDirectory.FullName, "filesync" + sourceID.ToString() + ".metadata", pluginDirectory.FullName, null);
            //The sourceDirectory will be the source directory. This way there, the outcome is what the source directory looks like.
            FileSyncProvider suzieProvider = new FileSyncProvider(pluginID, pluginDirectory.FullName, null, FileSyncOptions.None, pluginDirectory.FullName, "filesync" + pluginID.ToString() + ".metadata", pluginDirectory.FullName, null);

            // These handlers forward the events with this updater as the sender.
            suzieProvider.ApplyingChange += new EventHandler<ApplyingChangeEventArgs>(this.destinationReplica_ApplyingChange);
            suzieProvider.CopyingFile += new EventHandler<CopyingFileEventArgs>(this.destinationReplica_CopyingFile);
            suzieProvider.AppliedChange += new EventHandler<AppliedChangeEventArgs>(this.destinationReplica_AppliedChange);

            SyncOrchestrator bobToSuzieSync = new SyncOrchestrator();

            bobToSuzieSync.RemoteProvider = bobProvider;
            bobToSuzieSync.LocalProvider = suzieProvider;
            // Not in preview mode, so files are written. Download only, so the source directory
            // is never changed.
            bobToSuzieSync.Direction = SyncDirectionOrder.Download;

            //Make the sync
            bobToSuzieSync.Synchronize();
            bobProvider.Dispose();
            suzieProvider.Dispose();
        }

        #endregion
    }
}
