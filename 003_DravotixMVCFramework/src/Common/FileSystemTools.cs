using System;
using System.IO;
using System.Runtime;
using System.Collections.Generic;
using Microsoft.Synchronization;
using Microsoft.Synchronization.Files;


namespace Dravotix.MVCFramework.Common
{	
	/// <summary>
	/// Methods for doing common tasks with System.IO
	/// </summary>
	public class FileSystemTools
	{
		
		/// <summary>
		/// Returns true if the two given <see cref="DirectoryInfo"/> objects are the same.
		/// </summary>
		/// <param name="dirInfo1">The candidate <see cref="DirectoryInfo"/> object to test against <c>dirInfo2</c>.</param>
		/// <param name="dirInfo2">The other <see cref="DirectoryInfo"/> object.</param>
		public static bool CompareDirectoryInfos(DirectoryInfo dirInfo1, DirectoryInfo dirInfo2)
		{
			// in this case we don't highlight the inconclusive nature of the results by throwing exceptions:
			//          basically this means that either at least one directory was null
			//          or didn't exist, OR
			//          The user didn't have access permissions for one or both dirs
			if (!dirInfo1.Exists)
			{
				LoggingTools.SendToLog("CompareDirectoryInfos: dirInfo1 does not exist.", LoggingCategories.ERROR, 100);
				// A missing or unreadable directory is not reported as equal to anything.
				return false;
			}
			if (!dirInfo2.Exists)
			{
				LoggingTools.SendToLog("CompareDirectoryInfos: dirInfo2 does not exist.", LoggingCategories.ERROR, 100);
				return false;
			}
			
			DirectoryInfo[] dirArray1;
			try
			{
				dirArray1 = dirInfo1.GetDirectories();
			}
			catch (System.Security.SecurityException e)
			{
				LoggingTools.SendToLog("CompareDirectoryInfos: User does not have access priviliges for the directory. \n" + e.Message, 
					LoggingCategories.ERROR, 100);
				return false;
			}
			
			DirectoryInfo[] dirArray2;
			try
			{
				dirArray2 = dirInfo2.GetDirectories();
			}
			catch (System.Security.SecurityException e)
			{
				LoggingTools.SendToLog("CompareDirectoryInfos: User does not have access priviliges for the directory. \n" + e.Message, 
					LoggingCategories.ERROR, 100);
				return false;
			}
			
			List<DirectoryInfo> dirUnion = ArrayTools<DirectoryInfo>.GetSubsetDifferences(dirArray1, dirArray2, new DirectoryInfoComparer());
			
			// GetFileSystemInfos returns subdirectories as well as files, so folder names are
			// checked again here. A SecurityException from these calls is not caught and reaches
			// the caller.
			FileSystemInfo[] fileArray1 = dirInfo1.GetFileSystemInfos();
			FileSystemInfo[] fileArray2 = dirInfo2.GetFileSystemInfos();
			
			List<FileSystemInfo> fileUnion = ArrayTools<FileSystemInfo>.GetSubsetDifferences(fileArray1, fileArray2, new FileSystemInfoComparer());
			
			// Any unmatched folder or entry, or an extra one in dirInfo2, ends the comparison before
			// recursing.
			if ((dirUnion.Count > 0) || (fileUnion.Count > 0) || (fileArray1.Length != fileArray2.Length))
			{
				return false;
			}
			
			// Children are paired by name. Recursion stops at the first unequal pair.
			for (int i = 0; i < dirArray1.Length; ++i)
			{
				if (! CompareDirectoryInfos(dirArray1[i], Array.Find(dirArray2, d => d.Name == dirArray1[i].Name)))
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Returns true if the directory passed is a subset of the other, comparing directories
		/// and files.
		/// </summary>
		/// <param name="dirInfo1">Candidate subset directory.</param>
		/// <param name="dirInfo2">Superset directory.</param>
		/// <returns></returns>				
		public static bool IsSubset(DirectoryInfo dirInfo1, DirectoryInfo dirInfo2)
		{
			if (!dirInfo1.Exists)
			{
				LoggingTools.SendToLog("IsSubset: dirInfo1 does not exist.", LoggingCategories.ERROR, 100);
				// As in CompareDirectoryInfos, a missing or unreadable directory makes the answer
				// false.
				return false;
			}
			if (!dirInfo2.Exists)
			{
				LoggingTools.SendToLog("IsSubset: dirInfo2 does not exist.", LoggingCategories.ERROR, 100);
				return false;
			}
			
			DirectoryInfo[] dirArray1;
			try
			{
				dirArray1 = dirInfo1.GetDirectories();
			}
			catch (System.Security.SecurityException e)
			{
				LoggingTools.SendToLog("IsSubset: User does not have access priviliges for the directory. \n" + e.Message,
					LoggingCategories.ERROR, 100);
				return false;
			}
			
			DirectoryInfo[] dirArray2;
			try
			{			
				dirArray2 = dirInfo2.GetDirectories();
			}
			catch (System.Security.SecurityException e)
			{
				LoggingTools.SendToLog("IsSubset: User does not have access priviliges for the directory. \n" + e.Message,
					LoggingCategories.ERROR, 100);
				return false;
			}
			
			// Only top-level files are compared at this level. Deeper files are covered by the
			// recursion below.
			if (! ArrayTools<DirectoryInfo>.IsSubset(dirArray1, dirArray2, new DirectoryInfoComparer())
				|| ! ArrayTools<FileInfo>.IsSubset(dirInfo1.GetFiles(), dirInfo2.GetFiles(), new FileInfoComparer()) )
			{
				return false;
			}
			
			// Each candidate subdirectory is paired with the superset's folder of the same name.
			for (int i = 0; i < dirArray1.Length; ++i)
			{
				if (! IsSubset(dirArray1[i], Array.Find(dirArray2, d => d.Name == dirArray1[i].Name)))
				{
					return false;
				}
			}
			return true;
		}
		
		/// <summary>
		/// Makes the files in the destination match the source directory. Also copies the sourceDir to
		/// the destinationDir if the destinationDir does not already exist.
		/// </summary>
		public static void SynchronizeDirectories(DirectoryInfo sourceDirInfo, DirectoryInfo destinationDirInfo)
		{
			#region Sanity Check
			if (!sourceDirInfo.Exists)
			{
				LoggingTools.SendToLog("SynchronizeDirectories: sourceDirInfo does not exist.", LoggingCategories.ERROR, 100);
				return; // need a place to copy from
			}
			
			if (!destinationDirInfo.Exists)
			{
				LoggingTools.SendToLog("SynchronizeDirectories: destinationDirInfo does not exist, creating it.", LoggingCategories.GENERAL, 50);
				try
				{
					// Only a newly created destination reaches the copy below. If creation is
					// refused, nothing is synchronized.
					destinationDirInfo.Create();
				}
				catch (System.Security.SecurityException e)
				{
					LoggingTools.SendToLog("SynchronizeDirectories: User does not have access priviliges to create directory. \n" + e.Message,
						LoggingCategories.ERROR, 100);
					return;
				}
				catch (System.UnauthorizedAccessException e)
				{
					LoggingTools.SendToLog("SynchronizeDirectories: User does not have access priviliges to create directory. \n" + e.Message,
						LoggingCategories.ERROR, 100);
					return;
				}
			}
			#endregion
			
			DirectoryInfo[] sourceDirArray;
			try
			{
				sourceDirArray = sourceDirInfo.GetDirectories();
			}
			catch (System.Security.SecurityException e)
			{
				LoggingTools.SendToLog("SynchronizeDirectories: User does not have access priviliges for the source directory. \n" + e.Message, 
					LoggingCategories.ERROR, 100);
				return;
			}
			
			DirectoryInfo[] destDirArray;
			try
			{
				destDirArray = destinationDirInfo.GetDirectories();
			}
			catch (System.Security.SecurityException e)
			{
				LoggingTools.SendToLog("SynchronizeDirectories: User does not have access priviliges for the destination directory. \n" + e.Message, 
					LoggingCategories.ERROR, 100);
				return;
			}
			
			
			// make the destination directory contents equal to the the source directory contents
			List<DirectoryInfo> dirUnion = ArrayTools<DirectoryInfo>.GetSubsetDifferences(sourceDirArray, destDirArray, new DirectoryInfoComparer());
			// Only the differing entries are copied. Entries already matching by the comparers are
			// left untouched.
			List<FileInfo> fileUnion = ArrayTools<FileInfo>.GetSubsetDifferences(sourceDirInfo.GetFiles(), destinationDirInfo.GetFiles(), new FileInfoComparer());
			
			// A security failure stops the remaining copies at this level, but the method still
			// goes on to the recursion step.
			try
			{
				foreach (FileInfo currentFileInfo in fileUnion)
				{
					// Overwrite is allowed so a changed source file replaces the older destination
					// copy.
					currentFileInfo.CopyTo(Path.Combine(destinationDirInfo.FullName, currentFileInfo.Name), true);

					FileInfo updatedFileInfo = new FileInfo(Path.Combine(destinationDirInfo.FullName, currentFileInfo.Name));
					// CopyTo does not carry the creation time, so it is set from the source after
					// copying.
					updatedFileInfo.CreationTime = currentFileInfo.CreationTime;
				}	
			
				foreach (DirectoryInfo currentDir in dirUnion)
				{
					// Whole missing folders are copied with their creation times preserved.
					Copy(currentDir, 
						new DirectoryInfo(Path.Combine(destinationDirInfo.FullName, currentDir.Name)), true);
				}
			}
			catch (System.Security.SecurityException e)
			{
				LoggingTools.SendToLog("SynchronizeDirectories: User does not have access priviliges to copy. \n" + e.Message, LoggingCategories.ERROR, 100);
			}
			catch (System.UnauthorizedAccessException e)
			{
				LoggingTools.SendToLog("SynchronizeDirectories: User does not have access priviliges to copy. \n" + e.Message, LoggingCategories.ERROR, 100);
			}
			
			// re-read the directory lists for the next step
			try
			{
				// Re-read after copying so newly created destination folders are in the list
				// before pairing. If a re-read fails, the earlier listing is used.
				sourceDirArray = sourceDirInfo.GetDirectories();
			}
			catch (System.Security.SecurityException e)
			{
				LoggingTools.SendToLog("SynchronizeDirectories: User does not have access priviliges for the source directory. \n" + e.Message, 
					LoggingCategories.ERROR, 100);
			}
			
			try
			{
				destDirArray = destinationDirInfo.GetDirectories();
			}
			catch (System.Security.SecurityException e)
			{
				LoggingTools.SendToLog("SynchronizeDirectories: User does not have access priviliges for the destination directory. \n" + e.Message, 
					LoggingCategories.ERROR, 100);
			}
				
				// Each non-CVS source folder is paired with the destination folder of the same name.
				for (int i = 0; i < sourceDirArray.Length; ++i)
				{
					// do not synchronize CVS directories, since we only care about the actual files and the files
					// will be the same anyway
					if (sourceDirArray[i].Name.CompareTo("CVS") == 0)
					{
						continue;
					}
					// since the two arrays are syncrhonized above, this will be safe
					SynchronizeDirectories(sourceDirArray[i], Array.Find(destDirArray, d => d.Name == sourceDirArray[i].Name));
				}
			
		}
		
		///<summary>
		/// Copies the file and directory structure in source to target
		///
		/// Warning: This method uses recursion
		///</summary>		
		public static void Copy(DirectoryInfo source, DirectoryInfo target, bool preserveAttributes)
		{	
			#region Sanity Check
			if (!source.Exists)
			{
				// A missing source is only logged. The method goes on, and GetFiles then fails on
				// the missing folder.
				LoggingTools.SendToLog("Copy: dirInfo1 does not exist.", LoggingCategories.ERROR, 100);
			}

			if (!target.Exists)
			{
				LoggingTools.SendToLog("Copy: target does not exist, creating it.", LoggingCategories.GENERAL, 50);
				// The target is created before the CVS check, so a source named CVS still leaves
				// an empty target folder.
				target.Create();
			}
			#endregion
			
			// do not synchronize CVS directories, since we only care about the actual files and the files
			// will be the same anyway
			if (source.Name.CompareTo("CVS") == 0)
			{
				return;
			}
			
			// File copies are outside the try, so a SecurityException while copying files reaches
			// the caller.
			foreach (FileInfo currentFileInfo in source.GetFiles())
			{
				// Existing target files are overwritten.
				currentFileInfo.CopyTo(Path.Combine(target.ToString(), currentFileInfo.Name), true);
					
				if (preserveAttributes)
				{
					FileInfo updatedFileInfo = new FileInfo(Path.Combine(target.ToString(), currentFileInfo.Name));
					updatedFileInfo.CreationTime = currentFileInfo.CreationTime;
				}
			}
				
			try
			{
				foreach (DirectoryInfo currentDir in source.GetDirectories())
				{
					// do not synchronize CVS directories, since we only care about the actual files and the files
					// will be the same anyway
					if (currentDir.Name.CompareTo("CVS") == 0)
					{
						continue;
					}

					// CreateSubdirectory returns the existing folder if it is already there, so
					// repeated copies into the same target work.
					DirectoryInfo nextTargetSubDir = target.CreateSubdirectory(currentDir.Name);
					Copy(currentDir, nextTargetSubDir, preserveAttributes);
				}
			}
			catch (System.Security.SecurityException e)
			{
				LoggingTools.SendToLog("Copy: User does not have access priviliges to copy. \n" + e.Message, LoggingCategories.ERROR, 100);
			}
		}
		
		/// <summary>
		/// Completely purges a directory and its subdirectories of all content, leaving an
		/// EMPTY directory (recursively) behind.
		/// </summary>
		/// <param name="dirInfo">A <see cref="System.IO.DirectoryInfo"/> for a valid directory.</param>
		public static void ClearDirectory(DirectoryInfo dirInfo)
		{		
			if (!dirInfo.Exists)
			{
				// Only logged. The GetDirectories call below then fails on the missing folder.
				LoggingTools.SendToLog("ClearDirectory: dirInfo does not exist.", LoggingCategories.ERROR, 100);
			}

			try
			{
				// Subfolders are deleted recursively, then loose files. The directory itself is
				// kept. A security failure partway leaves the remaining items in place.
				foreach (DirectoryInfo currentDir in dirInfo.GetDirectories())
				{
					currentDir.Delete(true);
				}
			
				foreach (FileInfo currentFileInfo in dirInfo.GetFiles())
				{
					currentFileInfo.Delete();
				}
			}
			catch (System.Security.SecurityException e)
			{
				LoggingTools.SendToLog("ClearDirectory: User does not have access priviliges to delete. \n" + e.Message, LoggingCategories.ERROR, 100);
			}
		}
		
	}// class
}// namespace
