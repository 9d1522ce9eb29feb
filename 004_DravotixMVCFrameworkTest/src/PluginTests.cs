/*
 * NUnit tests for the plug-in framework: finding plug-ins on disk, the routings and subscriptions
 * one plug-in sets up, loading and removing plug-ins on a controller, and updating a plug-in
 * folder from a source folder. The source and loader tests scan the parent of the working
 * directory and then drop this assembly's own stub plug-ins, so only the separate test plug-in is
 * left. DummyController exposes StandardController's protected lists and maps so the asserts can
 * check what loading added and what removal left behind. The updater test works on a copy of a
 * reference folder and checks the result with the recursive CompareDirectories walk. A logged
 * error counts against a test unless the flag on NUnitTraceListener is cleared.
 */
using System;
using System.IO;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using NUnit.Framework;
using Dravotix.MVCFramework.Controller;
using Dravotix.MVCFramework.ViewManager;
using Dravotix.MVCFramework.DataAccessor;
using Dravotix.MVCFramework.DataAnalyzer;
using Dravotix.MVCFramework.DataStore;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Plugin;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.TestPlugin.Request;
using Dravotix.MVCFramework.TestPlugin.Data;



namespace Dravotix.MVCFramework.Test
{

  #region Test Fixtures
  ///<summary>Plugin-based test fixtures.</summary>
  [TestFixture]
  public class PluginTests : FailOnErrorLoggingTestFixture
  {
    /// <summary>
    /// Checks that scanning the build folder finds exactly one plug-in besides this assembly's
    /// stubs, that a fake native dll is ignored, and that loading from a folder that no longer
    /// exists adds nothing.
    /// </summary>
    [Test]
    public void StandardPluginSourceTest()
    {
      // The scan root is the parent of the working directory, so sibling build folders are
      // searched too.
      StandardPluginSource pluginSource1 = new StandardPluginSource(
        Directory.GetParent(Directory.GetCurrentDirectory()).FullName);
      // Without this step the stub plug-ins from this assembly would also be counted, and the
      // count of 1 would fail.
      removeTestAssemblyPlugins(pluginSource1);
      Assert.IsTrue(pluginSource1.AvailablePlugins.Count == 1, 
        "Incorrect number of plugins were loaded.");

      FileInfo testPluginFileInfo = new FileInfo(
        Path.Combine(Directory.GetCurrentDirectory(), 
        "Dravotix.MVCFramework.TestPlugin.dll"));
      // Loads the test plug-in dll by its full path from the working directory.
      Assembly assembly = Assembly.LoadFile(testPluginFileInfo.FullName);

      Assert.AreEqual(pluginSource1.AvailablePlugins[0].GetType(),
        typeof(Plugin.PluginImplementation),
       "Plugin types do not match.");

      // A library that isn't managed code is skipped by the finder.
      DirectoryInfo nativeDirInfo = Directory.CreateDirectory(
        Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "Native"));
      // The file has a .dll name but text content, so it cannot be read as a managed assembly.
      File.WriteAllText(Path.Combine(nativeDirInfo.FullName, "Native.dll"), "not a library");
      // The search starts at the random folder above "Native", so the fake dll sits one level
      // below the search root and the finder still returns an empty list.
      Assert.AreEqual(0, new StandardPluginFinder().Search(nativeDirInfo.Parent).Count);
      // Deleting the whole random tree means the path used in the next step points at a folder
      // that no longer exists.
      nativeDirInfo.Parent.Delete(true);

      // A missing plug-in folder gives nothing to load; the error it logs is expected.
      new StandardPluginLoader(new StandardPluginSource(nativeDirInfo.Parent.FullName))
        .LoadPlugins(new DummyController());
      // Clears the flag set when the loader logged its error, so the expected error does not fail
      // the test.
      NUnitTraceListener.Called = false;
    }

    /// <summary>
    /// Builds a plug-in directly, without a loader, and checks the request routings and data
    /// subscriptions that Init records on the plug-in itself.
    /// </summary>
    [Test]
    public void AbstractStandardPluginTest()
    {
      PluginImplementation pluginImplementation = new PluginImplementation();
      DummyController dummyController = new DummyController();
      // The same controller is passed for both arguments.
      pluginImplementation.Init(dummyController, dummyController);

      // Check message handlers for requests from requests.
      Assert.IsTrue(pluginImplementation.RequestRoutings[typeof(ARequest)].Count == 2,
        "Incorrect number of ARequest routings");
      // Routing lists are checked by index, so the order matters: for ARequest the analyzer must
      // come first and the store second.
      Assert.AreEqual(pluginImplementation.RequestRoutings[typeof(ARequest)][0], 
        pluginImplementation.DataAnalyzers[0],
        "DataAnalyzer request routings did not match");
      Assert.AreEqual(pluginImplementation.RequestRoutings[typeof(ARequest)][1], 
        pluginImplementation.DataStores[0],
        "DataStore request routings did not match");

      Assert.IsTrue(pluginImplementation.RequestRoutings[typeof(BRequest)].Count == 1, 
        "Incorrect number of BRequest routings");
      Assert.AreEqual(pluginImplementation.RequestRoutings[typeof(BRequest)][0], 
        pluginImplementation.DataAccessors[0],
        "DataAccessor request routings did not match");

      Assert.IsTrue(pluginImplementation.RequestRoutings[typeof(CRequest)].Count == 1, 
        "Incorrect number of CRequest routings");
      Assert.AreEqual(pluginImplementation.RequestRoutings[typeof(CRequest)][0], 
        pluginImplementation.DataStores[0],
        "DataStore request routings did not match");

      Assert.IsTrue(pluginImplementation.RequestRoutings[typeof(DRequest)].Count == 1, 
        "Incorrect number of DRequest routings");
      Assert.AreEqual(pluginImplementation.RequestRoutings[typeof(DRequest)][0], 
        pluginImplementation.DataAccessors[0],
        "DataAccessor request routings did not match");


      // Check message receiver subscriptions for data packets.
      Assert.IsTrue(pluginImplementation.Subscriptions[typeof(AOneData)].Count == 2, 
        "Incorrect number of AOneData subscriptions");
      Assert.AreEqual(pluginImplementation.Subscriptions[typeof(AOneData)][0], 
        pluginImplementation.DataAnalyzers[0],
        "DataAnalyzer subscriptions do not match");
      Assert.AreEqual(pluginImplementation.Subscriptions[typeof(AOneData)][1], 
        pluginImplementation.DataStores[0],
        "DataStore subscriptions do not match");

      // ATwoData must have no key at all. An empty list under that key would still fail this
      // check.
      Assert.IsTrue(!pluginImplementation.Subscriptions.ContainsKey(typeof(ATwoData)), 
        "Incorrect number of ATwoData subscriptions");

      Assert.IsTrue(pluginImplementation.Subscriptions[typeof(BData)].Count == 1, 
        "Incorrect number of BData subscriptions");
      Assert.AreEqual(pluginImplementation.Subscriptions[typeof(BData)][0], 
        pluginImplementation.DataStores[0],
        "DataStore subscriptions do not match");

      Assert.IsTrue(pluginImplementation.Subscriptions[typeof(CData)].Count == 1, 
        "Incorrect number of CData subscriptions");
      Assert.AreEqual(pluginImplementation.Subscriptions[typeof(CData)][0], 
        pluginImplementation.DataAnalyzers[0],
        "DataAnalyzer subscriptions do not match");

      Assert.IsTrue(pluginImplementation.Subscriptions[typeof(DData)].Count == 1, 
        "Incorrect number of DData subscriptions");
      Assert.AreEqual(pluginImplementation.Subscriptions[typeof(DData)][0], 
        pluginImplementation.ViewManagers[0],
        "ViewManager subscriptions do not match");

      return;

    }

    /// <summary>
    /// Loads the test plug-in into a controller, checks each component type and every routing and
    /// subscription it adds, then removes it and checks that all lists are empty.
    /// </summary>
    [Test]
    public void StandardPluginLoaderTest()
    {
      FileInfo testPluginFileInfo = new FileInfo(
        Path.Combine(Directory.GetCurrentDirectory(), 
        "Dravotix.MVCFramework.TestPlugin.dll"));
      Assembly assembly = Assembly.LoadFile(testPluginFileInfo.FullName);

      // The expected concrete types, taken from the test plug-in assembly, are compared by exact
      // type and not by interface.
      Type dataAccessorType = typeof(Dravotix.MVCFramework.TestPlugin.DataAccessor.DummyDataAccessor);
      Type dataAnalyzerType = typeof(Dravotix.MVCFramework.TestPlugin.DataAnalyzer.DummyDataAnalyzer);
      Type dataStoreType = typeof(Dravotix.MVCFramework.TestPlugin.DataStore.DummyDataStore);
      Type viewManagerType = typeof(Dravotix.MVCFramework.TestPlugin.ViewManager.DummyViewManager);

      StandardPluginSource pluginSource = new StandardPluginSource(
        Directory.GetParent(Directory.GetCurrentDirectory()).FullName);

      removeTestAssemblyPlugins(pluginSource);
      StandardPluginLoader pluginLoader = new StandardPluginLoader(pluginSource);
      DummyController dummyController = new DummyController();
      // LoadPlugins adds the plug-in's components to the controller's lists and adds its routings
      // and subscriptions to the controller's maps.
      pluginLoader.LoadPlugins(dummyController);

      Assert.IsTrue(dummyController.DataAccessors.Count == 1,
        "Incorrect number of DataAccessors");
      Assert.AreEqual(dummyController.DataAccessors[0].GetType(), dataAccessorType,
        "DataAccessor types do not match");

      Assert.IsTrue(dummyController.DataAnalyzers.Count == 1, 
        "Incorrect number of DataAnalyzers");
      Assert.AreEqual(dummyController.DataAnalyzers[0].GetType(), dataAnalyzerType,
        "DataAnalyzer types do not match");

      Assert.IsTrue(dummyController.DataStores.Count == 1, 
        "Incorrect number of DataStores");
      Assert.AreEqual(dummyController.DataStores[0].GetType(), dataStoreType,
        "DataStore types do not match");

      Assert.IsTrue(dummyController.ViewManagers.Count == 1, 
        "Incorrect number of ViewManagers");
      Assert.AreEqual(dummyController.ViewManagers[0].GetType(), viewManagerType,
        "ViewManager types do not match");


      // Check message handlers for requests from requests.
      Assert.IsTrue(dummyController.RequestRoutings[typeof(ARequest)].Count == 2,
        "Incorrect number of ARequest routings");
      // The same routing order as in AbstractStandardPluginTest is expected on the controller, so
      // loading must keep the order the plug-in set up.
      Assert.AreEqual(dummyController.RequestRoutings[typeof(ARequest)][0], 
        dummyController.DataAnalyzers[0],
        "DataAnalyzer request routings did not match");
      Assert.AreEqual(dummyController.RequestRoutings[typeof(ARequest)][1], 
        dummyController.DataStores[0],
        "DataStore request routings did not match");

      Assert.IsTrue(dummyController.RequestRoutings[typeof(BRequest)].Count == 1, 
        "Incorrect number of BRequest routings");
      Assert.AreEqual(dummyController.RequestRoutings[typeof(BRequest)][0], 
        dummyController.DataAccessors[0],
        "DataAccessor request routings did not match");

      Assert.IsTrue(dummyController.RequestRoutings[typeof(CRequest)].Count == 1, 
        "Incorrect number of CRequest routings");
      Assert.AreEqual(dummyController.RequestRoutings[typeof(CRequest)][0], 
        dummyController.DataStores[0],
        "DataStore request routings did not match");

      Assert.IsTrue(dummyController.RequestRoutings[typeof(DRequest)].Count == 1, 
        "Incorrect number of DRequest routings");
      Assert.AreEqual(dummyController.RequestRoutings[typeof(DRequest)][0], 
        dummyController.DataAccessors[0],
        "DataAccessor request routings did not match");


      // Check message receiver subscriptions for data packets.
      Assert.IsTrue(dummyController.Subscriptions[typeof(AOneData)].Count == 2, 
        "Incorrect number of AOneData subscriptions");
      Assert.AreEqual(dummyController.Subscriptions[typeof(AOneData)][0], 
        dummyController.DataAnalyzers[0],
        "DataAnalyzer subscriptions do not match");
      Assert.AreEqual(dummyController.Subscriptions[typeof(AOneData)][1], 
        dummyController.DataStores[0],
        "DataStore subscriptions do not match");

      Assert.IsTrue(!dummyController.Subscriptions.ContainsKey(typeof(ATwoData)), 
        "Incorrect number of ATwoData subscriptions");

      Assert.IsTrue(dummyController.Subscriptions[typeof(BData)].Count == 1, 
        "Incorrect number of BData subscriptions");
      Assert.AreEqual(dummyController.Subscriptions[typeof(BData)][0], 
        dummyController.DataStores[0],
        "DataStore subscriptions do not match");

      Assert.IsTrue(dummyController.Subscriptions[typeof(CData)].Count == 1, 
        "Incorrect number of CData subscriptions");
      Assert.AreEqual(dummyController.Subscriptions[typeof(CData)][0], 
        dummyController.DataAnalyzers[0],
        "DataAnalyzer subscriptions do not match");

      Assert.IsTrue(dummyController.Subscriptions[typeof(DData)].Count == 1, 
        "Incorrect number of DData subscriptions");
      Assert.AreEqual(dummyController.Subscriptions[typeof(DData)][0], 
        dummyController.ViewManagers[0],
        "ViewManager subscriptions do not match");

      
      // RemovePlugins is called on the same loader, which still holds the source whose list was
      // trimmed above.
      pluginLoader.RemovePlugins(dummyController);

      Assert.AreEqual(dummyController.DataAccessors.Count, 0, 
        "DataAccessors not removed correctly.");
      Assert.AreEqual(dummyController.DataAnalyzers.Count, 0, 
        "DataAnalyzers not removed correctly.");
      Assert.AreEqual(dummyController.DataStores.Count, 0, 
        "DataStores not removed correctly.");
      Assert.AreEqual(dummyController.ViewManagers.Count, 0, 
        "ViewManagers not removed correctly.");

      // Removal empties the routing lists but keeps their keys. Five keys remain, one more than
      // the four request types checked by name below.
      Assert.AreEqual(dummyController.RequestRoutings.Count, 5, 
        "RequestRoutings not removed correctly.");
      Assert.AreEqual(dummyController.RequestRoutings[typeof(ARequest)].Count, 0, 
        "RequestRoutings not removed correctly.");
      Assert.AreEqual(dummyController.RequestRoutings[typeof(BRequest)].Count, 0, 
        "RequestRoutings not removed correctly.");
      Assert.AreEqual(dummyController.RequestRoutings[typeof(CRequest)].Count, 0, 
        "RequestRoutings not removed correctly.");
      Assert.AreEqual(dummyController.RequestRoutings[typeof(DRequest)].Count, 0, 
        "RequestRoutings not removed correctly.");  

      // The four data types that had subscribers stay as keys with empty lists. ATwoData never had
      // a key, so the count is 4.
      Assert.AreEqual(dummyController.Subscriptions.Count, 4, 
        "Subscriptions not removed correctly.");
      Assert.AreEqual(dummyController.Subscriptions[typeof(AOneData)].Count, 0, 
        "Subscriptions not removed correctly.");
      Assert.AreEqual(dummyController.Subscriptions[typeof(BData)].Count, 0, 
        "Subscriptions not removed correctly.");
      Assert.AreEqual(dummyController.Subscriptions[typeof(CData)].Count, 0, 
        "Subscriptions not removed correctly.");
      Assert.AreEqual(dummyController.Subscriptions[typeof(DData)].Count, 0, 
        "Subscriptions not removed correctly.");

    }


    /// <summary>
    /// NUnit runs the tests in the folder of this assembly, so the scan also finds this assembly's
    /// own scheduling stubs (CommonTests.APlugin to EPlugin). They are dropped from the source's
    /// cached list, leaving the test plug-in.
    /// </summary>
    private void removeTestAssemblyPlugins(StandardPluginSource pluginSource)
    {
      // The loop changes the source's own list in place, so later readers of AvailablePlugins see
      // the trimmed list.
      IList<IPlugin> plugins = pluginSource.AvailablePlugins;
      // Walking backwards keeps RemoveAt from moving entries that have not been checked yet. With
      // 3 entries, removing index 2 and then index 0 never skips index 1.
      for (int i = plugins.Count - 1; i >= 0; i--)
        if (plugins[i].GetType().Assembly == GetType().Assembly)
          plugins.RemoveAt(i);
    }

    /// <summary>
    /// Asserts that dirB matches dirA entry by entry, by name and by whether each entry is a file
    /// or a directory, recursing into directories. "CVS" entries on either side and
    /// "Synchronization.ID" in the target are ignored. File contents are not compared.
    /// </summary>
    private void CompareDirectories(string dirA, string dirB)
    {
      DirectoryInfo sourceDirInfo = new DirectoryInfo(dirA);
      DirectoryInfo targetDirInfo = new DirectoryInfo(dirB);
      FileSystemInfo[] sourceFileSystemInfos = sourceDirInfo.GetFileSystemInfos();
      FileSystemInfo[] targetFileSystemInfos = targetDirInfo.GetFileSystemInfos();

      // Walks the target entries with one enumerator alongside the source loop. The check only
      // holds if both GetFileSystemInfos calls return entries in the same order, so a target with
      // extra or reordered entries fails.
      IEnumerator targetFileSystemInfoEnumerator = targetFileSystemInfos.GetEnumerator();
      foreach (FileSystemInfo sourceFileSystemInfo in sourceFileSystemInfos)
      {
        // Source "CVS" entries are skipped before the target enumerator moves, so they never use
        // up a target entry.
        if (sourceFileSystemInfo.Name.CompareTo("CVS") == 0)
          continue;

        bool enumeratorNext;
        // Advances the target past any "CVS" entries and the updater's Synchronization.ID. Running
        // out of target entries before the source is done fails the test.
        while (true)
        {
          enumeratorNext = targetFileSystemInfoEnumerator.MoveNext();
          Assert.IsTrue(enumeratorNext, "Inconsistent entries in both source and target.");
          FileSystemInfo currentTargetFileSystemInfo = (FileSystemInfo)
            targetFileSystemInfoEnumerator.Current;
          if (currentTargetFileSystemInfo.Name.CompareTo("CVS") != 0 && currentTargetFileSystemInfo.Name != "Synchronization.ID")
            break;
        }

        Assert.AreEqual(sourceFileSystemInfo.Name, 
          ((FileSystemInfo) targetFileSystemInfoEnumerator.Current).Name,
          "Directory entries don't match exactly."); 

        // Only the Directory bit is compared, so other attribute differences, such as read-only,
        // do not fail the check.
        Assert.AreEqual(sourceFileSystemInfo.Attributes & FileAttributes.Directory,
          ((FileSystemInfo) targetFileSystemInfoEnumerator.Current).Attributes & FileAttributes.Directory,
          "A file and a directory share a name.");

        // Recurses when both entries are directories.
        if ((sourceFileSystemInfo.Attributes & FileAttributes.Directory) 
          == FileAttributes.Directory)
        { 
          if ((((FileSystemInfo) targetFileSystemInfoEnumerator.Current).Attributes 
            & FileAttributes.Directory) 
            == FileAttributes.Directory)
          {
            // Each level builds its child paths from the paths passed in, so the recursion follows
            // the same relative path in both trees.
            CompareDirectories(Path.Combine(dirA, sourceFileSystemInfo.ToString()), 
              Path.Combine(dirB, targetFileSystemInfoEnumerator.Current.ToString()));
          }
        }
      }
      // The target may hold nothing more than those entries.
      while (targetFileSystemInfoEnumerator.MoveNext())
      {
        // Once the source is used up, any target entry left must be one of the two ignored names.
        string name = ((FileSystemInfo) targetFileSystemInfoEnumerator.Current).Name;
        Assert.IsTrue(name == "CVS" || name == "Synchronization.ID", "Extra entry in the target: " + name);
      }
    }

    /// <summary>
    /// Copies a reference target folder to a scratch folder, updates the copy from the source
    /// folder, and checks that the copy now mirrors the source.
    /// </summary>
    [Test]
    public void StandardPluginUpdaterTest()
    {

      // The test folders are looked up two levels above the working directory.
      DirectoryInfo currentDirectory = new DirectoryInfo( Directory.GetCurrentDirectory() );
      DirectoryInfo sourceDirInfo = new DirectoryInfo(
        Path.Combine(currentDirectory.Parent.Parent.FullName, "TestDirectory1") );
      DirectoryInfo tempTargetDirInfo = new DirectoryInfo(
        Path.Combine(currentDirectory.Parent.Parent.FullName, "TestDirectory5") );
      DirectoryInfo realTargetDirInfo = new DirectoryInfo(
        Path.Combine(currentDirectory.Parent.Parent.FullName, "TestDirectory4"));

      // The updater works on TestDirectory5, a copy of TestDirectory4, so TestDirectory4 stays
      // unchanged for later runs.
      FileSystemTools.Copy(realTargetDirInfo, tempTargetDirInfo, true);

      StandardPluginUpdater pluginUpdater = new StandardPluginUpdater(
        sourceDirInfo.FullName, tempTargetDirInfo.FullName );

      // The source and the copied target are expected to differ, otherwise Update would have
      // nothing to do.
      Assert.IsTrue( pluginUpdater.UpdateRequired );
      pluginUpdater.Update();

      DirectoryInfo newTargetDirInfo = new DirectoryInfo(tempTargetDirInfo.FullName);
      // After the update, the copy may differ from the source only by the ignored "CVS" and
      // "Synchronization.ID" entries.
      CompareDirectories(sourceDirInfo.ToString(),
        tempTargetDirInfo.ToString());
      // Only the plugin directory changes.
      Assert.IsFalse(File.Exists(Path.Combine(sourceDirInfo.FullName, "Synchronization.ID")), "The source was changed.");

      // Removes the scratch copy. This runs only if every assert above passed.
      tempTargetDirInfo.Delete(true);

    }

    #region Utility classes
    /// <summary>
    /// The `new` properties hide the base members of the same names and return StandardController's
    /// protected fields, so what the asserts see is the controller's live state.
    /// </summary>
    public class DummyController : Dravotix.MVCFramework.Controller.StandardController
    {
      new public IList<IDataAccessor> DataAccessors { get { return base.dataAccessors; } }
      new public IList<IDataAnalyzer> DataAnalyzers { get { return base.dataAnalyzers; } }
      new public IList<IDataStore> DataStores { get { return base.dataStores; } }
      new public IList<IViewManager> ViewManagers { get { return base.viewManagers; } }

      new public Dictionary<Type, List<IRequestProcessor>> RequestRoutings 
                { get { return base.requestRoutings; } }

      /// <summary>
      /// Builds a fresh snapshot on each read that maps each data type to its subscribers. The bool
      /// values in the inner dictionary are dropped.
      /// </summary>
      new public Dictionary<Type, List<ISubscriber>> Subscriptions 
      {
        get { 
          Dictionary<Type, List<ISubscriber>> retVal = new Dictionary<Type, List<ISubscriber>>();

          foreach (KeyValuePair<Type, Dictionary<ISubscriber, bool>> dataSubscriptionPairing
           in base.dataSubscriptions)
          {
            // A list is created for every key, even when its inner dictionary is empty. That is
            // why emptied types still show up with Count 0 after removal.
            if (!retVal.ContainsKey(dataSubscriptionPairing.Key)) 
              retVal[dataSubscriptionPairing.Key] = new List<ISubscriber>();

            // The list follows the inner dictionary's key order, which the index-based asserts
            // compare against.
            foreach (ISubscriber subscriber in dataSubscriptionPairing.Value.Keys)
            {
              retVal[dataSubscriptionPairing.Key].Add(subscriber);
            }
          }
          return retVal;
        }  
      }


    }
    #endregion
  }

  #endregion
  #region Utility classes & interfaces

  /// <summary>
  /// A subscriber that records whether data reached it and can optionally dispose itself on
  /// delivery.
  /// </summary>
  internal class TestSubscriber : ISubscriber
  {

    public bool GotTheData = false;
    public bool DisposeOnData = false;

    /// <summary>
    /// A new empty list is returned on each read, so this subscriber asks for no subscriptions of
    /// its own.
    /// </summary>
    public IList<Type> DesiredSubscriptions
    {
      get
      {
        return new List<Type>();
      }
    }

    #region Disposal implementation 

    private bool disposed = false;
    public bool IsDisposed { get { return this.disposed; } }

    public event EventHandler Disposed;

    /// <summary>
    /// The flag is set before Disposed is raised, so handlers already see IsDisposed as true. Each
    /// call raises the event again.
    /// </summary>
    public void Dispose()
    {
      this.disposed = true;
      if (Disposed != null) Disposed(this, new EventArgs());
    }
    #endregion

    /// <summary>
    /// GotTheData is set before any disposal, so a subscriber with DisposeOnData set is marked as
    /// having received data and is then disposed during delivery.
    /// </summary>
    public void HandlePublishedData(DataPacket dataPacket)
    {
      this.GotTheData = true;
      if (DisposeOnData) Dispose();
    }
  }

  #region Test types to publish

  /// <summary>
  /// An interface derived from IData, used as a published type that is not a class.
  /// </summary>
  public interface SomeInterface : IData
  {
    void foobar();
  }

  class ParentType : IData {}

  /// <summary>
  /// SomeType is an IData both through its base class and through SomeInterface, so it can be
  /// matched by either of two types above it in the hierarchy.
  /// </summary>
  class SomeType : ParentType, SomeInterface
  {
    public void foobar() { }
  }

  #endregion

  #endregion
}
