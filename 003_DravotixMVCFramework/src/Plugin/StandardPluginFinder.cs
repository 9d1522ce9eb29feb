/*
 * Scans each immediate subdirectory for DLL files, loads each one, and maps the first type in it
 * assignable to IPlugin to its file. DLLs directly in the given directory are not searched, and
 * files failing with the two caught errors are logged and skipped.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Dravotix.MVCFramework.Common;

namespace Dravotix.MVCFramework.Plugin
{
	[Serializable]
	public class StandardPluginFinder : IPluginFinder
	{
		public IDictionary<Type, FileInfo> Search(DirectoryInfo dirInfo)
		{
			Dictionary<Type, FileInfo> typePaths = new Dictionary<Type, FileInfo>();

			foreach (DirectoryInfo subDir in dirInfo.GetDirectories())
			{
				foreach (FileInfo fileInfo in subDir.GetFiles("*.dll"))
				{
					try
					{
						Assembly assembly = Assembly.LoadFrom(fileInfo.FullName);

						foreach (Type type in assembly.GetTypes())
						{
							if (typeof(IPlugin).IsAssignableFrom(type))
							{
								typePaths[type] = fileInfo;
								// Stops at the first match, so each DLL adds at most one plugin
								// type.
								break;
							}
						}
					}
					catch (ReflectionTypeLoadException e)
					{
						string msg = e.Message;
						// Appends each loader exception's message so the log names every failure.
						foreach (Exception inner in e.LoaderExceptions)
							msg += "\n" + inner.Message;
						LoggingTools.SendToLog("Search: ReflectionTypeLoadException - " + msg,
									LoggingCategories.GENERAL, 50);
					}
					catch (BadImageFormatException)
					{
						LoggingTools.SendToLog("Search: BadImageFormatException thrown for " + fileInfo.FullName,
									LoggingCategories.GENERAL, 50);
					}
				}
			}

			return typePaths;
		}
	}
}
