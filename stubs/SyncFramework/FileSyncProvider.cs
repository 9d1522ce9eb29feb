// Stand-in for Microsoft Sync Framework's FileSyncProvider, FileSyncOptions and
// FileSyncScopeFilter (Microsoft.Synchronization.Files). A small replacement written for this
// project from its callers only: it keeps no change metadata and decides what to copy by
// comparing last write times and sizes.
using System;
using System.IO;

namespace Microsoft.Synchronization.Files
{
    /// <summary>
    /// Options for a file sync provider.
    /// </summary>
    [Flags]
    public enum FileSyncOptions
    {
        /// <summary>
        /// No options.
        /// </summary>
        None = 0
    }

    /// <summary>
    /// Limits which files a provider synchronizes. This replacement has no filter settings;
    /// callers pass null, and every file under the replica root is synchronized.
    /// </summary>
    public class FileSyncScopeFilter
    {
    }

    /// <summary>
    /// A file system replica: a root folder whose files and subfolders are synchronized with
    /// another replica by a <see cref="Microsoft.Synchronization.SyncOrchestrator"/>.
    /// </summary>
    public class FileSyncProvider : IDisposable
    {
        /// <summary>
        /// Write times closer than this count as equal, because file systems store them with
        /// less precision than <see cref="DateTime"/> (Mono on Linux keeps microseconds).
        /// </summary>
        private static readonly TimeSpan WriteTimeTolerance = TimeSpan.FromMilliseconds(1);

        private const int BufferSize = 64 * 1024;

        /// <summary>
        /// Start of the names of partly copied files; such files are never synchronized.
        /// </summary>
        private const string TempFilePrefix = "~filesync-";

        private readonly string rootPath;
        private readonly string metadataFilePath;
        private readonly string tempDirectoryPath;

        /// <summary>
        /// Creates a provider for the folder <paramref name="replicaRootPath"/>.
        /// </summary>
        /// <param name="replicaId">Identifies the replica. Accepted for compatibility; this
        /// replacement keeps no per-replica metadata.</param>
        /// <param name="replicaRootPath">The folder to synchronize.</param>
        /// <param name="filter">Accepted for compatibility; may be null.</param>
        /// <param name="fileSyncOptions">Accepted for compatibility.</param>
        /// <param name="metadataDirectoryPath">Folder of the metadata file; null means the
        /// replica root.</param>
        /// <param name="metadataFileName">Name of the metadata file. That file is never
        /// synchronized; null means there is none.</param>
        /// <param name="tempDirectoryPath">Folder for partly copied files; null means the folder
        /// of the file being written.</param>
        /// <param name="pathToSaveConflictLoserFiles">Accepted for compatibility; no loser files
        /// are kept, as the newer file always wins.</param>
        public FileSyncProvider(Guid replicaId, string replicaRootPath, FileSyncScopeFilter filter,
            FileSyncOptions fileSyncOptions, string metadataDirectoryPath, string metadataFileName,
            string tempDirectoryPath, string pathToSaveConflictLoserFiles)
        {
            if (replicaRootPath == null)
            {
                throw new ArgumentNullException("replicaRootPath");
            }

            rootPath = Path.GetFullPath(replicaRootPath);
            if (metadataFileName != null)
            {
                metadataFilePath = Path.GetFullPath(Path.Combine(metadataDirectoryPath ?? rootPath, metadataFileName));
            }
            this.tempDirectoryPath = tempDirectoryPath;
        }

        /// <summary>
        /// When true, this provider raises its events for the changes it would receive but
        /// writes nothing.
        /// </summary>
        public bool PreviewMode { get; set; }

        /// <summary>
        /// Raised before this provider applies a change to one of its files.
        /// </summary>
        public event EventHandler<ApplyingChangeEventArgs> ApplyingChange;

        /// <summary>
        /// Raised while this provider copies an incoming file, with the percentage copied.
        /// Not raised in preview mode.
        /// </summary>
        public event EventHandler<CopyingFileEventArgs> CopyingFile;

        /// <summary>
        /// Raised after this provider has applied a change to one of its files.
        /// </summary>
        public event EventHandler<AppliedChangeEventArgs> AppliedChange;

        /// <summary>
        /// Ends the use of the replica. This replacement keeps no metadata store or other file
        /// open between calls, so there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        /// <summary>
        /// Copies every file under <paramref name="source"/>'s root that is missing here or newer
        /// than the copy here, recreating subfolders. Either provider's metadata file and partly
        /// copied files are skipped.
        /// </summary>
        /// <param name="source">The sending replica.</param>
        /// <param name="sourceWinsTies">Whether a file with the same write time but a different
        /// size is copied.</param>
        internal void ReceiveChanges(FileSyncProvider source, bool sourceWinsTies)
        {
            if (Directory.Exists(source.rootPath))
            {
                ReceiveFolder(source, new DirectoryInfo(source.rootPath), rootPath, sourceWinsTies);
            }
        }

        private void ReceiveFolder(FileSyncProvider source, DirectoryInfo sourceFolder, string targetFolder, bool sourceWinsTies)
        {
            if (!PreviewMode)
            {
                Directory.CreateDirectory(targetFolder);
            }

            foreach (FileInfo sourceFile in sourceFolder.GetFiles())
            {
                string targetPath = Path.Combine(targetFolder, sourceFile.Name);
                if (source.IsMetadataFile(sourceFile.FullName) || IsMetadataFile(sourceFile.FullName)
                    || source.IsMetadataFile(targetPath) || IsMetadataFile(targetPath)
                    || sourceFile.Name.StartsWith(TempFilePrefix, StringComparison.Ordinal)
                    || Directory.Exists(targetPath))
                {
                    continue;
                }

                FileInfo targetFile = new FileInfo(targetPath);
                if (targetFile.Exists && !IsChanged(sourceFile, targetFile, sourceWinsTies))
                {
                    continue;
                }

                FileData current = targetFile.Exists ? new FileData(targetFile.Name) : null;
                OnApplyingChange(new ApplyingChangeEventArgs(new FileData(sourceFile.Name), current));
                if (!PreviewMode)
                {
                    CopyFile(sourceFile, targetPath);
                }
                OnAppliedChange(new AppliedChangeEventArgs());
            }

            foreach (DirectoryInfo sourceSubfolder in sourceFolder.GetDirectories())
            {
                string targetSubfolder = Path.Combine(targetFolder, sourceSubfolder.Name);
                if (!File.Exists(targetSubfolder))
                {
                    ReceiveFolder(source, sourceSubfolder, targetSubfolder, sourceWinsTies);
                }
            }
        }

        private static bool IsChanged(FileInfo sourceFile, FileInfo targetFile, bool sourceWinsTies)
        {
            TimeSpan difference = sourceFile.LastWriteTimeUtc - targetFile.LastWriteTimeUtc;
            if (difference > WriteTimeTolerance)
            {
                return true;
            }
            if (difference < -WriteTimeTolerance)
            {
                return false;
            }
            return sourceWinsTies && sourceFile.Length != targetFile.Length;
        }

        private bool IsMetadataFile(string fullPath)
        {
            return metadataFilePath != null && string.Equals(metadataFilePath, fullPath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Copies into a temporary file first, then moves it over the target, so a failed copy
        /// leaves the old target in place. The target gets the source's write time.
        /// </summary>
        private void CopyFile(FileInfo sourceFile, string targetPath)
        {
            string tempFolder = tempDirectoryPath ?? Path.GetDirectoryName(targetPath);
            Directory.CreateDirectory(tempFolder);
            string tempPath = Path.Combine(tempFolder, TempFilePrefix + Guid.NewGuid().ToString("N") + ".tmp");

            try
            {
                long length = sourceFile.Length;
                long copied = 0;
                OnCopyingFile(new CopyingFileEventArgs(0));
                using (FileStream input = sourceFile.OpenRead())
                using (FileStream output = File.Create(tempPath))
                {
                    byte[] buffer = new byte[BufferSize];
                    int read;
                    while ((read = input.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        output.Write(buffer, 0, read);
                        copied += read;
                        OnCopyingFile(new CopyingFileEventArgs((int)Math.Min(100, copied * 100 / Math.Max(1, length))));
                    }
                }
                if (copied == 0)
                {
                    OnCopyingFile(new CopyingFileEventArgs(100));
                }

                if (File.Exists(targetPath))
                {
                    File.Delete(targetPath);
                }
                File.Move(tempPath, targetPath);
                File.SetLastWriteTimeUtc(targetPath, sourceFile.LastWriteTimeUtc);
            }
            finally
            {
                if (File.Exists(tempPath))
                {
                    File.Delete(tempPath);
                }
            }
        }

        private void OnApplyingChange(ApplyingChangeEventArgs e)
        {
            EventHandler<ApplyingChangeEventArgs> handler = ApplyingChange;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnCopyingFile(CopyingFileEventArgs e)
        {
            EventHandler<CopyingFileEventArgs> handler = CopyingFile;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnAppliedChange(AppliedChangeEventArgs e)
        {
            EventHandler<AppliedChangeEventArgs> handler = AppliedChange;
            if (handler != null)
            {
                handler(this, e);
            }
        }
    }
}
