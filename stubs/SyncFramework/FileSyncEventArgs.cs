// Stand-in for the Microsoft Sync Framework file sync event data (Microsoft.Synchronization.Files):
// FileData, ApplyingChangeEventArgs, CopyingFileEventArgs and AppliedChangeEventArgs.
// A small replacement written for this project from its callers only.
using System;

namespace Microsoft.Synchronization.Files
{
    /// <summary>
    /// Describes one file taking part in a change.
    /// </summary>
    public class FileData
    {
        internal FileData(string name)
        {
            Name = name;
        }

        /// <summary>
        /// The file name, without its folder.
        /// </summary>
        public string Name { get; private set; }
    }

    /// <summary>
    /// Raised by the receiving provider before it applies a change to one file.
    /// </summary>
    public class ApplyingChangeEventArgs : EventArgs
    {
        internal ApplyingChangeEventArgs(FileData newFileData, FileData currentFileData)
        {
            NewFileData = newFileData;
            CurrentFileData = currentFileData;
        }

        /// <summary>
        /// The incoming file from the sending replica.
        /// </summary>
        public FileData NewFileData { get; private set; }

        /// <summary>
        /// The file the change replaces in the receiving replica, or null when the file is new.
        /// </summary>
        public FileData CurrentFileData { get; private set; }
    }

    /// <summary>
    /// Raised by the receiving provider while it copies a file's contents.
    /// </summary>
    public class CopyingFileEventArgs : EventArgs
    {
        internal CopyingFileEventArgs(int percentCopied)
        {
            PercentCopied = percentCopied;
        }

        /// <summary>
        /// How much of the file has been copied so far, from 0 to 100.
        /// </summary>
        public int PercentCopied { get; private set; }
    }

    /// <summary>
    /// Raised by the receiving provider after it has applied a change to one file.
    /// </summary>
    public class AppliedChangeEventArgs : EventArgs
    {
        internal AppliedChangeEventArgs()
        {
        }
    }
}
