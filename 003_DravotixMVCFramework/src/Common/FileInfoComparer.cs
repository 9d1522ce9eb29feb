using System.Collections.Generic;
using System.IO;

namespace Dravotix.MVCFramework.Common
{
    /// <summary>
    /// Compares files by name.
    /// </summary>
    public class FileInfoComparer : IComparer<FileInfo>
    {
        public int Compare(FileInfo x, FileInfo y)
        {
            return string.Compare(x.Name, y.Name);
        }
    }

    /// <summary>
    /// Compares files and directories by name.
    /// </summary>
    public class FileSystemInfoComparer : IComparer<FileSystemInfo>
    {
        public int Compare(FileSystemInfo x, FileSystemInfo y)
        {
            return string.Compare(x.Name, y.Name);
        }
    }
}
