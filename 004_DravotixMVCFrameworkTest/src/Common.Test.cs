/*
 * NUnit tests for the framework's shared helpers: the type-keyed publisher, the application
 * options that hand out logging views, two Windows Forms controls driven through NUnitForms
 * testers, a window handle wrapper, directory and array set tools, a directory comparer and
 * plug-in dependency scheduling. Most file-system tests resolve fixed sample directories two
 * levels above the working directory, and several write scratch directories next to them, so those
 * tests depend on that tree's prepared contents and on each other's cleanup. TestDirectory5 is
 * shared scratch space: CopyTest and ClearDirectoryTest delete it first if present, while
 * SynchronizeDirectoriesTest copies into it as it finds it. The UI test records raised events in
 * fields of the fixture, and the five nested plug-in classes are used only by the scheduling test,
 * for their IDs and dependency lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using NUnit.Extensions.Forms;
using Dravotix.MVCFramework.Common;
using Dravotix.MVCFramework.Data;
using Dravotix.MVCFramework.Plugin;
using Dravotix.MVCFramework.Request;
using Dravotix.MVCFramework.Test;
using Dravotix.MVCFramework.View;

namespace Dravotix.MVCFramework.Test
{
    /// <summary>
    /// The tests here that provoke a logged error on purpose set NUnitTraceListener.Called back to
    /// false right after it, so that the expected entry is not left recorded when the test ends.
    /// </summary>
    [TestFixture]
    public class CommonTests : FailOnErrorLoggingTestFixture
    {
        /// <summary>
        /// Written only by controlWrapper_ControlUnpinned; it stays null until that event fires and
        /// is never reset, so PinnableControlWrapperTest compares it against objects it has just
        /// created.
        /// </summary>
        private Control unpinnedWrapper;
        private Control unpinnedControl;
        /// <summary>
        /// Written only by controlWrapper_ControlPinned, with the same lifetime as the unpinned
        /// pair above.
        /// </summary>
        private Control pinnedWrapper;
        private Control pinnedControl;

        /// <summary>
        /// The assertions expect delivery by the runtime type of the packet's data: a SomeType
        /// payload must reach the subscribers of SomeInterface, ParentType, SomeType and IData,
        /// while a ParentType payload must reach only the ParentType and IData subscribers.
        /// </summary>
        [Test]
        public void StandardPublisherTest()
        {
            // One publisher and four subscribers, each later registered under a different type
            // key, so every inner collection checked below should hold exactly one subscriber.
            StandardPublisher publisher = new StandardPublisher();
            TestSubscriber tSubscriberOne = new TestSubscriber();
            TestSubscriber tSubscriberTwo = new TestSubscriber();
            TestSubscriber tSubscriberThree = new TestSubscriber();
            TestSubscriber tSubscriberFour = new TestSubscriber();
            
            publisher.Subscribe(tSubscriberOne, typeof(SomeInterface));
            publisher.Subscribe(tSubscriberTwo, typeof(ParentType));
            publisher.Subscribe(tSubscriberThree, typeof(SomeType));
            publisher.Subscribe(tSubscriberFour, typeof(IData));

            // DataSubscriptions is read as a map from subscribed type to a keyed collection of
            // subscribers, so Count and ContainsKey check the registration itself before any
            // delivery is tried.
            Assert.IsTrue(publisher.DataSubscriptions.ContainsKey(typeof(SomeInterface)));
            Assert.AreEqual(1, publisher.DataSubscriptions[typeof(SomeInterface)].Count);
            Assert.IsTrue(publisher.DataSubscriptions[typeof(SomeInterface)].ContainsKey(tSubscriberOne));

            Assert.IsTrue(publisher.DataSubscriptions.ContainsKey(typeof(ParentType)));
            Assert.AreEqual(1, publisher.DataSubscriptions[typeof(ParentType)].Count);
            Assert.IsTrue(publisher.DataSubscriptions[typeof(ParentType)].ContainsKey(tSubscriberTwo));

            Assert.IsTrue(publisher.DataSubscriptions.ContainsKey(typeof(SomeType)));
            Assert.AreEqual(1, publisher.DataSubscriptions[typeof(SomeType)].Count);
            Assert.IsTrue(publisher.DataSubscriptions[typeof(SomeType)].ContainsKey(tSubscriberThree));

            Assert.IsTrue(publisher.DataSubscriptions.ContainsKey(typeof(IData)));
            Assert.AreEqual(1, publisher.DataSubscriptions[typeof(IData)].Count);
            Assert.IsTrue(publisher.DataSubscriptions[typeof(IData)].ContainsKey(tSubscriberFour));

            // The first publish uses a SomeType payload; all four flags must come back true.
            publisher.PublishData(new DataPacket(new SomeType(), ""));

            Assert.IsTrue(tSubscriberOne.GotTheData);
            Assert.IsTrue(tSubscriberTwo.GotTheData);
            Assert.IsTrue(tSubscriberThree.GotTheData);
            Assert.IsTrue(tSubscriberFour.GotTheData);

            // The flags are cleared so that the next publish is judged only by what it delivers.
            tSubscriberOne.GotTheData = false;
            tSubscriberTwo.GotTheData = false;
            tSubscriberThree.GotTheData = false;
            tSubscriberFour.GotTheData = false;

            // With a ParentType payload, the SomeInterface and SomeType subscribers must stay
            // untouched while the ParentType and IData ones are reached.
            publisher.PublishData(new DataPacket(new ParentType(), ""));

            Assert.IsFalse(tSubscriberOne.GotTheData);
            Assert.IsTrue(tSubscriberTwo.GotTheData);
            Assert.IsFalse(tSubscriberThree.GotTheData);
            Assert.IsTrue(tSubscriberFour.GotTheData);

            tSubscriberOne.GotTheData = false;
            tSubscriberTwo.GotTheData = false;
            tSubscriberThree.GotTheData = false;
            tSubscriberFour.GotTheData = false;

            // Disposing a subscriber is expected to take it out of the publisher, yet the
            // SomeInterface key must remain with an empty collection, which is what the Count of 0
            // checks.
            tSubscriberOne.Dispose();

            Assert.IsTrue(publisher.DataSubscriptions.ContainsKey(typeof(SomeInterface)));
            Assert.AreEqual(0, publisher.DataSubscriptions[typeof(SomeInterface)].Count);
            Assert.IsFalse(publisher.DataSubscriptions[typeof(SomeInterface)].ContainsKey(tSubscriberOne));            

            // A subscriber may dispose itself while it handles data.
            TestSubscriber tSubscriberFive = new TestSubscriber();
            // With DisposeOnData set, the subscriber disposes itself from inside its own data
            // handler, so removal happens while the publisher is still delivering.
            tSubscriberFive.DisposeOnData = true;
            publisher.Subscribe(tSubscriberFive, typeof(SomeType));
            // Publishing runs on its own thread so that, if removal during delivery blocks or
            // loops, Join gives up after 5000 ms and the test fails with "Publishing hung."
            // instead of stalling the whole run.
            Thread tPublisher = new Thread(delegate() { publisher.PublishData(new DataPacket(new SomeType(), "")); });
            // A background thread cannot keep the test process alive if it never finishes.
            tPublisher.IsBackground = true;
            tPublisher.Start();
            Assert.IsTrue(tPublisher.Join(5000), "Publishing hung.");
            // After the join both sides must agree: the subscriber reports itself disposed and the
            // SomeType collection no longer holds it.
            Assert.IsTrue(tSubscriberFive.IsDisposed);
            Assert.IsFalse(publisher.DataSubscriptions[typeof(SomeType)].ContainsKey(tSubscriberFive));

            // A packet without data is logged, not thrown at the publisher.
            publisher.PublishData(new DataPacket(null, ""));
            // The null-data publish above logs on purpose, so the listener flag is cleared to
            // leave that expected entry behind.
            NUnitTraceListener.Called = false;
        }

        /// <summary>
        /// Both static getters must return null until logging views are enabled through an
        /// instance; after that, the single view from GetALoggingView must be one of those in
        /// GetLoggingViews.
        /// </summary>
        [Test]
        public void StandardAppOptionsTest()
        {
            // EnableLoggingView is set on an instance but read back through static getters, so the
            // first three asserts rely on no earlier test in the same run having enabled it.
            StandardAppOptions tAppOptions = new StandardAppOptions();

            Assert.IsFalse(tAppOptions.EnableLoggingView);
            Assert.IsNull(StandardAppOptions.GetALoggingView());
            Assert.IsNull(StandardAppOptions.GetLoggingViews());

            // From here on the static getters are expected to hand out views rather than null.
            tAppOptions.EnableLoggingView = true;

            LoggingView tLoggingView = StandardAppOptions.GetALoggingView();
            Assert.IsNotNull(tLoggingView);

            List<LoggingView> tLoggingViewList = StandardAppOptions.GetLoggingViews();
            Assert.IsNotNull(tLoggingViewList);

            // Contains checks that the single-view getter and the list getter draw from the same
            // set of views.
            Assert.IsTrue(tLoggingViewList.Contains(tLoggingView));
        }

        /// <summary>
        /// One pushpin button toggles the wrapper: the first click must raise ControlPinned and the
        /// second ControlUnpinned, each passing the wrapper and the wrapped control.
        /// </summary>
        [Test]
        public void PinnableControlWrapperTest()
        {
            // The inner control is what the events must report as their second argument.
            Control tControl = new Control();
            tControl.Name = "control";
            // The first argument is a display string; the control's Name property is set on its
            // own line.
            PinnableControlWrapper tWrapper = new PinnableControlWrapper("control name", tControl);
            
            tWrapper.Name = "controlWrapper";

            // Both handlers store their arguments in fixture fields, which the asserts below read.
            tWrapper.ControlPinned += new OnControlPinnedChanged(controlWrapper_ControlPinned);
            tWrapper.ControlUnpinned += new OnControlPinnedChanged(controlWrapper_ControlUnpinned);

            // The wrapper is put on a shown form because ToolStripButtonTester looks the button up
            // by name on that form.
            Form tForm = new Form();
            tForm.Controls.Add(tWrapper);
            tForm.Show();
            
            // Simulate a clicking of the pushpin until it is pinned.
            ToolStripButtonTester tToolStripBtn = new ToolStripButtonTester("pushpinBtn", tForm);
            // First click: the pinned fields must now hold this wrapper and this control.
            tToolStripBtn.Click();

            // AreEqual on controls here compares the stored references with the ones created
            // above.
            Assert.AreEqual(pinnedWrapper, tWrapper);
            Assert.AreEqual(pinnedControl, tControl);

            // Second click on the same button flips the state back, so the unpinned pair must be
            // filled in.
            tToolStripBtn.Click();

            Assert.AreEqual(unpinnedWrapper, tWrapper);
            Assert.AreEqual(unpinnedControl, tControl);
        }

        /// <summary>
        /// Stores the arguments of ControlUnpinned so the test can check which wrapper and control
        /// were reported.
        /// </summary>
        private void controlWrapper_ControlUnpinned(Control wrapper, Control control)
        {
            unpinnedWrapper = wrapper;
            unpinnedControl = control;
        }

        /// <summary>
        /// Stores the arguments of ControlPinned for the same check.
        /// </summary>
        private void controlWrapper_ControlPinned(Control wrapper, Control control)
        {
            pinnedWrapper = wrapper;
            pinnedControl = control;
        }

        /// <summary>
        /// Any IntPtr given to the constructor must come back unchanged from Handle; the value 1 is
        /// only compared, never turned into a window.
        /// </summary>
        [Test]
        public void WindowHandleWrapperTest()
        {
            IntPtr tWindowHandle = new IntPtr(1);
            WindowHandleWrapper tHandleWrapper = new WindowHandleWrapper(tWindowHandle);
            Assert.AreEqual(tWindowHandle, tHandleWrapper.Handle);
        }

        /// <summary>
        /// Each AddFlyoutControl call is expected to produce a tool strip button whose name and
        /// text both equal the string given, so the testers find "control1" and "control2" by name
        /// and then check their Text.
        /// </summary>
        [Test]
        public void FlyoutToolStripTest()
        {
            FlyoutToolStrip tFlyoutStrip = new FlyoutToolStrip();
            Control tControl1 = new Control();
            tControl1.Name = "control1";
            Control tControl2 = new Control();
            tControl2.Name = "control2";
            tFlyoutStrip.AddFlyoutControl("control1", tControl1);
            tFlyoutStrip.AddFlyoutControl("control2", tControl2);

            // The strip goes onto a shown form so the button testers can search it by name.
            Form tForm = new Form();
            tForm.Controls.Add(tFlyoutStrip);
            tForm.Show();

            ToolStripButtonTester tToolStripBtn1 = new ToolStripButtonTester("control1", tForm);
            Assert.AreEqual("control1", tToolStripBtn1.Text);

            ToolStripButtonTester tToolStripBtn2 = new ToolStripButtonTester("control2", tForm);
            Assert.AreEqual("control2", tToolStripBtn2.Text);
        }

        /// <summary>
        /// TestDirectory1 and TestDirectory2 must have matching contents, TestDirectory1 and
        /// TestDirectory3 must not, and a directory that does not exist must compare as different.
        /// </summary>
        [Test]
        public void CompareDirectoryInfosTest()
        {
            // The sample directories are found relative to the working directory: with a working
            // directory of Project/bin/Debug, tRoot is Project and tDirectoryInfo1 is
            // Project/TestDirectory1.
            DirectoryInfo tCurrentDirectoryInfo = new DirectoryInfo(Directory.GetCurrentDirectory());
            // Parent.Parent assumes at least two levels above the working directory; at a drive
            // root Parent is null and this line throws.
            DirectoryInfo tRoot = tCurrentDirectoryInfo.Parent.Parent;
            DirectoryInfo tDirectoryInfo1 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory1"));
            DirectoryInfo tDirectoryInfo2 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory2"));
            DirectoryInfo tDirectoryInfo3 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory3"));

            Assert.IsTrue(FileSystemTools.CompareDirectoryInfos(tDirectoryInfo1, tDirectoryInfo2),
                "The contents of the first directory and the second directory don't match.");
            Assert.IsFalse(FileSystemTools.CompareDirectoryInfos(tDirectoryInfo1, tDirectoryInfo3),
                "The contents of the first directory and the third directory match, but shouldn't.");
            // A directory that does not exist matches nothing; the error it logs is expected.
            Assert.IsFalse(FileSystemTools.CompareDirectoryInfos(tDirectoryInfo1, new DirectoryInfo(Path.Combine(tRoot.FullName, "NoDirectory"))));
            // The missing-directory comparison logs on purpose, so the listener flag is cleared
            // afterwards.
            NUnitTraceListener.Called = false;
        }

        /// <summary>
        /// The sample pair must give true one way and the mismatched pair false; then two scratch
        /// directories show that extra subfolders in the superset don't stop a match.
        /// </summary>
        [Test]
        public void IsSubsetTest()
        {
            DirectoryInfo tCurrentDirectoryInfo = new DirectoryInfo(Directory.GetCurrentDirectory());
            DirectoryInfo tRoot = tCurrentDirectoryInfo.Parent.Parent;
            DirectoryInfo tDirectoryInfo1 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory1"));
            DirectoryInfo tDirectoryInfo2 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory2"));
            DirectoryInfo tDirectoryInfo3 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory3"));

            Assert.IsTrue(FileSystemTools.IsSubset(tDirectoryInfo1, tDirectoryInfo2),
                "TestDirectory1 is not a subset of TestDirectory2.");
            Assert.IsFalse(FileSystemTools.IsSubset(tDirectoryInfo1, tDirectoryInfo3),
                "TestDirectory1 is a subset of TestDirectory3.");

            // Extra folders in the superset, listed in any order, don't hide the matching one.
            DirectoryInfo tSubset = Directory.CreateDirectory(Path.Combine(tRoot.FullName, "Subset"));
            DirectoryInfo tSuperset = Directory.CreateDirectory(Path.Combine(tRoot.FullName, "Superset"));
            FileSystemTools.Copy(tDirectoryInfo1, tSubset, true);
            FileSystemTools.Copy(tDirectoryInfo1, tSuperset, true);
            // Five extra empty subfolders are added only to the superset, placing entries that
            // have nothing to match next to the copied ones.
            foreach (string tName in new string[] { "a", "b", "c", "d", "e" })
                tSuperset.CreateSubdirectory(tName);
            Assert.IsTrue(FileSystemTools.IsSubset(tSubset, tSuperset), "Extra folders broke the subset.");
            // Both scratch directories are deleted recursively, but only if the assert above
            // passed; a failed run leaves them on disk for the next one.
            tSubset.Delete(true);
            tSuperset.Delete(true);
        }

        /// <summary>
        /// Walks two directory listings in lockstep and asserts they match entry for entry, by name
        /// and by file-versus-directory kind, skipping "CVS" on either side and recursing into each
        /// matching pair of subdirectories. It matches by position, so both listings must come back
        /// in the same order. Example: A lists CVS, a.txt, sub and B lists a.txt, CVS, sub; A's CVS
        /// is skipped, a.txt matches a.txt, then B's CVS is skipped and sub matches sub and is
        /// compared recursively, after which B has nothing left.
        /// </summary>
        private void CompareDirectories(string dirA, string dirB)
        {
            DirectoryInfo tDirectoryInfoA = new DirectoryInfo(dirA);
            DirectoryInfo tDirectoryInfoB = new DirectoryInfo(dirB);
            FileSystemInfo[] tEntriesA = tDirectoryInfoA.GetFileSystemInfos();
            FileSystemInfo[] tEntriesB = tDirectoryInfoB.GetFileSystemInfos();
            // One enumerator over B is kept across the whole outer loop, so each A entry takes the
            // next unused entry of B rather than searching it.
            IEnumerator tEntriesBEnumerator = tEntriesB.GetEnumerator();

            foreach (FileSystemInfo tFileSystemInfoA in tEntriesA)
            {
                // Ignore any CVS directories.
                if (tFileSystemInfoA.Name.CompareTo("CVS") == 0)
                    continue;

                // Holds whether B still had an entry when the A side needed one.
                bool tMoreEntry;

                // Loops only to skip "CVS" entries in B; any other entry ends the loop in the
                // break below or in a failed assert.
                while (true)
                {
                    tMoreEntry = tEntriesBEnumerator.MoveNext();
                    // If B runs out while A still has a non-CVS entry, B is missing something and
                    // the assert fails.
                    Assert.IsTrue(tMoreEntry, "Inconsistent entries in both source and target.");

                    FileSystemInfo tFileSystemInfoB = (FileSystemInfo)tEntriesBEnumerator.Current;

                    // Ignore any CVS directories.
                    if (tFileSystemInfoB.Name.CompareTo("CVS") == 0)
                        continue;

                    Assert.AreEqual(tFileSystemInfoA.Name, tFileSystemInfoB.Name, "Directory entries don't match exactly.");
                    // Masking with FileAttributes.Directory keeps only the directory bit, so
                    // differences such as read-only or archive flags don't fail the match.
                    Assert.AreEqual(tFileSystemInfoA.Attributes & FileAttributes.Directory, tFileSystemInfoB.Attributes & FileAttributes.Directory,
                        "A file and a directory share a name.");

                    // Recursion happens when both entries are directories.
                    if ((tFileSystemInfoA.Attributes & FileAttributes.Directory) == FileAttributes.Directory)
                    {
                        // Path.Combine returns its second argument unchanged when that is rooted,
                        // so this finds the right pair whether ToString gives a full path or just
                        // the entry name.
                        CompareDirectories(Path.Combine(dirA, tFileSystemInfoA.ToString()),
                                           Path.Combine(dirB, tFileSystemInfoB.ToString()));
                    }

                    // After one match the inner loop stops, leaving B's enumerator just past the
                    // matched entry for the next A entry.
                    break;
                }
            }
            // B may hold nothing more than CVS entries.
            while (tEntriesBEnumerator.MoveNext())
                Assert.AreEqual("CVS", ((FileSystemInfo)tEntriesBEnumerator.Current).Name, "Extra entry in the target.");
        }

        /// <summary>
        /// TestDirectory5 is seeded from TestDirectory4 and then synchronized to TestDirectory1,
        /// after which it must match TestDirectory1 exactly; a second pass checks that a deleted
        /// file is restored even with extra destination folders present.
        /// </summary>
        [Test]
        public void SynchronizeDirectoriesTest()
        {
            DirectoryInfo tCurrentDirectoryInfo = new DirectoryInfo(Directory.GetCurrentDirectory());
            DirectoryInfo tRoot = tCurrentDirectoryInfo.Parent.Parent;
            DirectoryInfo tDirectoryInfo1 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory1"));
            DirectoryInfo tDirectoryInfo4 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory4"));
            DirectoryInfo tDirectoryInfo5 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory5"));

            // Make a copy just in case the SynchronizeDirectories() method decides to delete the directories
            // it shouldn't.
            FileSystemTools.Copy(tDirectoryInfo4, tDirectoryInfo5, true);

            // For the comparison below to pass, anything TestDirectory4 brought that
            // TestDirectory1 lacks must be gone and anything missing must have been added, apart
            // from CVS entries.
            FileSystemTools.SynchronizeDirectories(tDirectoryInfo1, tDirectoryInfo5);
            // The comparison uses ToString as the path of each directory, which for these objects
            // is the combined path they were built from.
            CompareDirectories(tDirectoryInfo1.ToString(), tDirectoryInfo5.ToString());

            // With extra destination folders, listed in any order, each source folder still
            // synchronizes into its namesake.
            File.Delete(Path.Combine(tDirectoryInfo5.FullName, "sub", "a.txt"));
            foreach (string tName in new string[] { "a", "b", "c", "d", "e" })
                tDirectoryInfo5.CreateSubdirectory(tName);
            // The only thing asserted after this pass is that sub/a.txt is back; the extra folders
            // a to e are not checked.
            FileSystemTools.SynchronizeDirectories(tDirectoryInfo1, tDirectoryInfo5);
            Assert.IsTrue(File.Exists(Path.Combine(tDirectoryInfo5.FullName, "sub", "a.txt")), "sub was not synchronized.");

            // Clean up.
            tDirectoryInfo5.Delete(true);
        }

        /// <summary>
        /// A fresh TestDirectory5 filled by Copy from TestDirectory1 must match its source entry
        /// for entry, ignoring CVS.
        /// </summary>
        [Test]
        public void CopyTest()
        {
            DirectoryInfo tCurrentDirectoryInfo = new DirectoryInfo(Directory.GetCurrentDirectory());
            DirectoryInfo tRoot = tCurrentDirectoryInfo.Parent.Parent;
            DirectoryInfo tDirectoryInfo1 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory1"));
            DirectoryInfo tDirectoryInfo5 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory5"));

            // Any leftover TestDirectory5 from an earlier test is removed so old entries cannot
            // make the comparison fail or pass by accident.
            if (Directory.Exists(tDirectoryInfo5.ToString()))
            {
                tDirectoryInfo5.Delete(true);
            }

            // Test.
            FileSystemTools.Copy(tDirectoryInfo1, tDirectoryInfo5, true);
            // CompareDirectories fails on the first name or kind mismatch and on any extra entry
            // in the copy.
            CompareDirectories(tDirectoryInfo1.ToString(), tDirectoryInfo5.ToString());

            // Clean up.
            tDirectoryInfo5.Delete(true);
        }

        /// <summary>
        /// After a copy fills TestDirectory5, ClearDirectory must leave it with no entries while
        /// keeping the directory itself, which stays on disk when this test ends.
        /// </summary>
        [Test]
        public void ClearDirectoryTest()
        {
            DirectoryInfo tCurrentDirectoryInfo = new DirectoryInfo(Directory.GetCurrentDirectory());
            DirectoryInfo tRoot = tCurrentDirectoryInfo.Parent.Parent;
            DirectoryInfo tDirectoryInfo1 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory1"));
            DirectoryInfo tDirectoryInfo5 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory5"));

            // Old contents are removed first so the copy starts from a fresh directory.
            if (Directory.Exists(tDirectoryInfo5.ToString()))
            {
                tDirectoryInfo5.Delete(true);
            }

            // Test.
            FileSystemTools.Copy(tDirectoryInfo1, tDirectoryInfo5, true);

            // A new DirectoryInfo for the same path is passed, so the later check on
            // tDirectoryInfo5 reads the directory again rather than anything held by the object
            // given to ClearDirectory.
            FileSystemTools.ClearDirectory(new DirectoryInfo(tDirectoryInfo5.FullName));

            // GetFileSystemInfos throws DirectoryNotFoundException if the directory is gone, so a
            // 0 here means it is both present and empty.
            Assert.AreEqual(0, tDirectoryInfo5.GetFileSystemInfos().Length);
        }

        /// <summary>
        /// Arrays of different lengths must compare unequal, arrays with different directories at
        /// each position must too, and arrays holding the same directories in the same order must
        /// compare equal.
        /// </summary>
        [Test]
        public void CompareArraysTest()
        {
            // Both arrays hold only nulls here; only the lengths, 1 and 2, differ.
            DirectoryInfo[] tArray1 = new DirectoryInfo[1];
            DirectoryInfo[] tArray2 = new DirectoryInfo[2];
            // DirectoryInfoComparer does the per-element comparison, which
            // DirectoryInfoComparerTest ties to String.Compare of the Name.
            Assert.IsFalse(ArrayTools<DirectoryInfo>.CompareArrays(tArray1, tArray2, new DirectoryInfoComparer()));

            // From here both arrays have length 2, so only their contents decide the result.
            tArray1 = new DirectoryInfo[2];
            DirectoryInfo tCurrentDirectoryInfo = new DirectoryInfo(Directory.GetCurrentDirectory());
            DirectoryInfo tRoot = tCurrentDirectoryInfo.Parent.Parent;
            DirectoryInfo tDirectoryInfo1 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory1"));
            DirectoryInfo tDirectoryInfo2 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory2"));
            DirectoryInfo tDirectoryInfo3 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory3"));
            DirectoryInfo tDirectoryInfo4 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory4"));

            tArray1[0] = tDirectoryInfo1;
            tArray1[1] = tDirectoryInfo2;
            tArray2[0] = tDirectoryInfo3;
            tArray2[1] = tDirectoryInfo4;

            // Directories 1 and 2 against 3 and 4: same length, different items, so false.
            Assert.IsFalse(ArrayTools<DirectoryInfo>.CompareArrays(tArray1, tArray2, new DirectoryInfoComparer()));
            
            // tArray2 now holds the same two objects, in the same order, as tArray1.
            tArray2[0] = tDirectoryInfo1;
            tArray2[1] = tDirectoryInfo2;
            Assert.IsTrue(ArrayTools<DirectoryInfo>.CompareArrays(tArray1, tArray2, new DirectoryInfoComparer()));
        }

        /// <summary>
        /// Checks whether each item of the first array is found in the second, under
        /// DirectoryInfoComparer, for four cases: same size with other items, same items, a smaller
        /// first array and a larger first array.
        /// </summary>
        [Test]
        public void ArrayIsSubsetTest()
        {
            // Sub-array is the same size, but has different items.
            DirectoryInfo[] tArray1 = new DirectoryInfo[2];
            // Both arrays hold two slots, filled below.
            DirectoryInfo[] tArray2 = new DirectoryInfo[2];
            DirectoryInfo tCurrentDirectoryInfo = new DirectoryInfo(Directory.GetCurrentDirectory());
            DirectoryInfo tRoot = tCurrentDirectoryInfo.Parent.Parent;
            DirectoryInfo tDirectoryInfo1 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory1"));
            DirectoryInfo tDirectoryInfo2 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory2"));
            DirectoryInfo tDirectoryInfo3 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory3"));
            DirectoryInfo tDirectoryInfo4 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory4"));

            tArray1[0] = tDirectoryInfo1;
            tArray1[1] = tDirectoryInfo2;
            tArray2[0] = tDirectoryInfo3;
            tArray2[1] = tDirectoryInfo4;

            // Neither TestDirectory1 nor TestDirectory2 appears in {TestDirectory3,
            // TestDirectory4}, so the first array is not a subset.
            Assert.IsFalse(ArrayTools<DirectoryInfo>.IsSubset(tArray1, tArray2, new DirectoryInfoComparer()),
                "The first array is a subset of the second, but it shouldn't be.");

            // Sub-array is the same size.
            tArray2[0] = tDirectoryInfo1;
            tArray2[1] = tDirectoryInfo2;
            // With identical contents each item of the first array is found in the second, so it
            // is a subset.
            Assert.IsTrue(ArrayTools<DirectoryInfo>.IsSubset(tArray1, tArray2, new DirectoryInfoComparer()),
                "The first array is not a subset of the second.");

            // Sub-array is smaller.
            tArray1 = new DirectoryInfo[1];
            tArray1[0] = tDirectoryInfo1;
            // {TestDirectory1} against {TestDirectory1, TestDirectory2}: the single item is
            // present, so true.
            Assert.IsTrue(ArrayTools<DirectoryInfo>.IsSubset(tArray1, tArray2, new DirectoryInfoComparer()),
                "The first array is not a subset of the second.");

            // Sub-array is larger, but contains an item from the larger array.
            tArray1 = new DirectoryInfo[3];
            tArray1[0] = tDirectoryInfo1;
            tArray1[1] = tDirectoryInfo2;
            tArray1[2] = tDirectoryInfo3;
            // {TestDirectory1, TestDirectory2, TestDirectory3} against {TestDirectory1,
            // TestDirectory2}: TestDirectory3 has no match, so the result is false even though the
            // first two items are found.
            Assert.IsFalse(ArrayTools<DirectoryInfo>.IsSubset(tArray1, tArray2, new DirectoryInfoComparer()),
                "The first array is a subset of the second, but it shouldn't be.");
        }

        /// <summary>
        /// GetSubsetDifferences is expected to return the items of the first array that have no
        /// match in the second, in the first array's order.
        /// </summary>
        [Test]
        public void GetSubsetDifferencesTest()
        {            
            DirectoryInfo[] tArray1 = new DirectoryInfo[2];
            DirectoryInfo[] tArray2 = new DirectoryInfo[2];
            // This comparer instance is used only to check the returned items; the calls
            // themselves get their own new comparers.
            DirectoryInfoComparer tComparer = new DirectoryInfoComparer();
            DirectoryInfo tCurrentDirectoryInfo = new DirectoryInfo(Directory.GetCurrentDirectory());
            DirectoryInfo tRoot = tCurrentDirectoryInfo.Parent.Parent;
            DirectoryInfo tDirectoryInfo1 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory1"));
            DirectoryInfo tDirectoryInfo2 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory2"));
            DirectoryInfo tDirectoryInfo3 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory3"));
            DirectoryInfo tDirectoryInfo4 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory4"));

            tArray1[0] = tDirectoryInfo1;
            tArray1[1] = tDirectoryInfo2;
            tArray2[0] = tDirectoryInfo3;
            tArray2[1] = tDirectoryInfo4;

            // {TestDirectory1, TestDirectory2} against {TestDirectory3, TestDirectory4}: no item
            // matches, so both come back, TestDirectory1 first.
            List<DirectoryInfo> tDifferencesList = ArrayTools<DirectoryInfo>.GetSubsetDifferences(tArray1, tArray2, new DirectoryInfoComparer());

            // Ensure that the differences are in this here set.
            Assert.AreEqual(2, tDifferencesList.Count);            
            // Compare returning 0 means the returned item has the expected name, whether or not it
            // is the same object.
            Assert.AreEqual(0, tComparer.Compare(tDifferencesList[0], tDirectoryInfo1));
            Assert.AreEqual(0, tComparer.Compare(tDifferencesList[1], tDirectoryInfo2));

            tArray2[0] = tDirectoryInfo1;
            tArray2[1] = tDirectoryInfo2;

            // With both arrays holding the same two directories, nothing in the first lacks a
            // match.
            tDifferencesList = ArrayTools<DirectoryInfo>.GetSubsetDifferences(tArray1, tArray2, new DirectoryInfoComparer());

            Assert.AreEqual(0, tDifferencesList.Count, "There shouldn't be any differences, but there are.");
        }

        /// <summary>
        /// The comparer's result must equal String.Compare on the Name of the two directories: two
        /// objects for the same path give 0, and "TestDirectory1" against "TestDirectory2" gives
        /// whatever negative value String.Compare returns.
        /// </summary>
        [Test]
        public void DirectoryInfoComparerTest()
        {
            DirectoryInfoComparer tComparer = new DirectoryInfoComparer();
            DirectoryInfo tCurrentDirectoryInfo = new DirectoryInfo(Directory.GetCurrentDirectory());
            DirectoryInfo tRoot = tCurrentDirectoryInfo.Parent.Parent;
            DirectoryInfo tDirectoryInfo1 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory1"));
            // A second object for the same path, so the first assert compares two distinct
            // instances.
            DirectoryInfo tDirectoryInfo1Copy = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory1"));
            DirectoryInfo tDirectoryInfo2 = new DirectoryInfo(Path.Combine(tRoot.FullName, "TestDirectory2"));

            Assert.AreEqual(String.Compare(tDirectoryInfo1.Name, tDirectoryInfo1Copy.Name), tComparer.Compare(tDirectoryInfo1, tDirectoryInfo1Copy),
                "The directory names (1&2) don't match.");
            Assert.AreEqual(String.Compare(tDirectoryInfo1.Name, tDirectoryInfo2.Name), tComparer.Compare(tDirectoryInfo1, tDirectoryInfo2),
                "The directory names (1&3) don't match.");
        }

        /// <summary>
        /// ScheduleDependencyLoading takes plug-ins keyed by ID and a stack of IDs and returns a
        /// queue in which each plug-in follows the ones it depends on. With A needing B, C and D, B
        /// needing D and E, D needing C and E needing C and D, the constraints C before D, D before
        /// E, E before B and B before A allow only one order, C, D, E, B, A, which is why each push
        /// order below expects the same result.
        /// </summary>
        [Test]
        public void ScheduleDependencyLoadingTest()
        {
            // Make sure that if neither the plug-in or the load order lists
            // has anything, that the result won't have anything, either.
            Dictionary<string, IPlugin> tPluginList = new Dictionary<string,IPlugin>();
            // An empty stack with an empty map must give an empty queue.
            Stack<string> tLoadOrder = new Stack<string>();
            Queue<IPlugin> tResult = PluginTools.ScheduleDependencyLoading(tPluginList, tLoadOrder);

            Assert.IsEmpty(tResult, "The resultant plug-in list should have been empty, but wasn't.");

            // Create a handful of plug-ins to go into the plug-in list.
            APlugin tPluginA = new APlugin();
            BPlugin tPluginB = new BPlugin();
            CPlugin tPluginC = new CPlugin();
            DPlugin tPluginD = new DPlugin();
            EPlugin tPluginE = new EPlugin();
            // The map is keyed by each plug-in's ID, the same strings the Dependencies lists use.
            tPluginList[tPluginA.ID] = tPluginA;
            tPluginList[tPluginB.ID] = tPluginB;
            tPluginList[tPluginC.ID] = tPluginC;
            tPluginList[tPluginD.ID] = tPluginD;
            tPluginList[tPluginE.ID] = tPluginE;            

            // Push the actual order onto the stack and set up the load order stack
            tLoadOrder.Push(tPluginA.ID);
            tLoadOrder.Push(tPluginB.ID);
            tLoadOrder.Push(tPluginC.ID);
            tLoadOrder.Push(tPluginD.ID);
            tLoadOrder.Push(tPluginE.ID);

            // Pushed A to E, so the stack pops E first; the result must still be C, D, E, B, A.
            tResult = PluginTools.ScheduleDependencyLoading(tPluginList, tLoadOrder);

            // Dequeue hands back the scheduled plug-ins in order, and AreEqual compares them with
            // the instances placed in tPluginList.
            Assert.AreEqual(tPluginC, tResult.Dequeue());
            Assert.AreEqual(tPluginD, tResult.Dequeue());
            Assert.AreEqual(tPluginE, tResult.Dequeue());
            Assert.AreEqual(tPluginB, tResult.Dequeue());
            Assert.AreEqual(tPluginA, tResult.Dequeue());

            // Try again with with a few things put into the stack out of order.
            tLoadOrder.Clear();
            tLoadOrder.Push(tPluginA.ID);  // Depends on B, C and D
            tLoadOrder.Push(tPluginE.ID);  // Depends on C and D
            tLoadOrder.Push(tPluginC.ID);  // No dependencies
            tLoadOrder.Push(tPluginD.ID);  // Depends on C
            tLoadOrder.Push(tPluginB.ID);  // Depends on D and E
            tResult = PluginTools.ScheduleDependencyLoading(tPluginList, tLoadOrder);
            // The results should get scheduled as such:
            // C, D, E, B, A

            Assert.AreEqual(tPluginC, tResult.Dequeue());
            Assert.AreEqual(tPluginD, tResult.Dequeue());
            Assert.AreEqual(tPluginE, tResult.Dequeue());
            Assert.AreEqual(tPluginB, tResult.Dequeue());
            Assert.AreEqual(tPluginA, tResult.Dequeue());

            // Try again with some new entries.
            tLoadOrder.Clear();
            tLoadOrder.Push(tPluginD.ID);  // Depends on C
            tLoadOrder.Push(tPluginE.ID);  // Depends on C and D
            tLoadOrder.Push(tPluginB.ID);  // Depends on D and E
            tLoadOrder.Push(tPluginA.ID);  // Depends on B, C and D
            tResult = PluginTools.ScheduleDependencyLoading(tPluginList, tLoadOrder);
            // The results should get scheduled as such:
            // C, D, E, B, A

            Assert.AreEqual(tPluginC, tResult.Dequeue());
            Assert.AreEqual(tPluginD, tResult.Dequeue());
            Assert.AreEqual(tPluginE, tResult.Dequeue());
            Assert.AreEqual(tPluginB, tResult.Dequeue());
            Assert.AreEqual(tPluginA, tResult.Dequeue());

            /* Now let's test the edge cases. 
             * Edge case 1 -> if one of the plug-ins a plug-in depends on 
             * is missing from the plug-in list completely.
             */
            tLoadOrder.Clear();
            tLoadOrder.Push(tPluginA.ID);  // Depends on B, C and D
            tLoadOrder.Push(tPluginE.ID);  // Depends on C and D
            tLoadOrder.Push(tPluginC.ID);  // No dependencies
            tLoadOrder.Push(tPluginD.ID);  // Depends on C
            tLoadOrder.Push(tPluginB.ID);  // Depends on D and E
            // C is removed from the map while its ID stays on the stack and in the other plug-ins'
            // Dependencies.
            tPluginList.Remove(tPluginC.ID);
            // With C gone, the remaining constraints D before E, E before B and B before A again
            // allow one order, and the plug-ins that depend on C are still scheduled rather than
            // dropped.
            tResult = PluginTools.ScheduleDependencyLoading(tPluginList, tLoadOrder);
            // The results should get scheduled as such:
            // D, E, B, A

            Assert.AreEqual(tPluginD, tResult.Dequeue());
            Assert.AreEqual(tPluginE, tResult.Dequeue());
            Assert.AreEqual(tPluginB, tResult.Dequeue());
            Assert.AreEqual(tPluginA, tResult.Dequeue());
        }

        #region one-use plugins

        /// <summary>
        /// Supplies the ID "APlugin" and dependencies on B, C and D to the scheduling test. Its
        /// list and map properties return fields that stay null until Init builds empty collections
        /// for them.
        /// </summary>
        private class APlugin : IPlugin, IRequestProcessor, IDataPacketProducer
        {
            #region IPlugin Members

            /// <summary>
            /// The scheduling test keys tPluginList by this value, and the other plug-ins'
            /// Dependencies lists use the same spelling.
            /// </summary>
            public const string PLUGIN_ID = "APlugin";

            /// <summary>
            /// These six fields are null until Init runs; their properties return them as they are.
            /// </summary>
            private List<DataAccessor.IDataAccessor> dataAccessors;
            private List<DataAnalyzer.IDataAnalyzer> dataAnalyzers;
            private List<DataStore.IDataStore> dataStores;
            private List<ViewManager.IViewManager> viewManagers;
            private Dictionary<Type, List<IRequestProcessor>> requestRoutings;
            private Dictionary<Type, List<ISubscriber>> subscriptions;

            /// <summary>
            /// Neither argument is kept; the call only replaces the six collections with new empty
            /// ones, so calling it again discards anything added before.
            /// </summary>
            public void Init(IRequestRouter requestRouter, IPublisher publisher)
            {
                dataAccessors = new List<Dravotix.MVCFramework.DataAccessor.IDataAccessor>();
                dataAnalyzers = new List<Dravotix.MVCFramework.DataAnalyzer.IDataAnalyzer>();
                dataStores = new List<Dravotix.MVCFramework.DataStore.IDataStore>();
                viewManagers = new List<Dravotix.MVCFramework.ViewManager.IViewManager>();
                requestRoutings = new Dictionary<Type, List<IRequestProcessor>>();
                subscriptions = new Dictionary<Type, List<ISubscriber>>();
            }

            /// <summary>
            /// Returns the constant, so the ID stays the same on every call and for every instance.
            /// </summary>
            public string ID
            {
                get 
                {
                    return PLUGIN_ID;
                }
            }

            public string DisplayName
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public long LoaderVersionToUse
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            /// <summary>
            /// A new list is built on each read, so a caller that changes the returned list does
            /// not affect later reads.
            /// </summary>
            public List<string> Dependencies
            {
                get
                {
                    List<string> tRetVal = new List<string>();
                    tRetVal.Add("BPlugin");
                    tRetVal.Add("CPlugin");
                    tRetVal.Add("DPlugin");

                    return tRetVal;
                }
            }

            public List<DataAccessor.IDataAccessor> DataAccessors
            {
                get
                {
                    return dataAccessors;
                }
            }

            public List<DataAnalyzer.IDataAnalyzer> DataAnalyzers
            {
                get
                {
                    return dataAnalyzers;
                }
            }

            public List<DataStore.IDataStore> DataStores
            {
                get
                {
                    return dataStores;
                }
            }

            public Dictionary<Type, List<IRequestProcessor>> RequestRoutings
            {
                get
                {
                    return requestRoutings;
                }
            }

            public Dictionary<Type, List<ISubscriber>> Subscriptions
            {
                get
                {
                    return subscriptions;
                }
            }

            public List<ViewManager.IViewManager> ViewManagers
            {
                get
                {
                    return viewManagers;
                }
            }

            public List<ExportTools.IExporter> Exporters
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }


            public List<ExportTools.IImporter> Importers
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }


            public void Start()
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            #region IRequestProcessor Members

            public IList<Type> DesiredRequests
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public void ProcessRequest(IRequest request)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            #region IDisposable Members

            public bool IsDisposed
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public event EventHandler Disposed;

            public void Dispose()
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            #region IDataPacketProducer Members

            public void InitDataPacketProducer(IPublisher publisher)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion
        }

        /// <summary>
        /// Supplies the ID "BPlugin" and dependencies on D and E, which place it after E and before
        /// A in the only valid order.
        /// </summary>
        private class BPlugin : IPlugin, IRequestProcessor, IDataPacketProducer
        {
            #region IPlugin Members

            /// <summary>
            /// Must match the "BPlugin" entry in APlugin's Dependencies for the scheduling test's
            /// graph to hold together.
            /// </summary>
            public const string PLUGIN_ID = "BPlugin";

            public void Init(IRequestRouter requestRouter, IPublisher publisher)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public string ID
            {
                get { return PLUGIN_ID; }
            }

            public string DisplayName
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public long LoaderVersionToUse
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            /// <summary>
            /// Both D and E must be scheduled before B; since E itself follows D, B comes fourth of
            /// five.
            /// </summary>
            public List<string> Dependencies
            {
                get
                {
                    List<string> tRetVal = new List<string>();
                    tRetVal.Add("DPlugin");
                    tRetVal.Add("EPlugin");

                    return tRetVal;
                }
            }

            public List<Dravotix.MVCFramework.DataAccessor.IDataAccessor> DataAccessors
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.DataAnalyzer.IDataAnalyzer> DataAnalyzers
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.DataStore.IDataStore> DataStores
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public Dictionary<Type, List<IRequestProcessor>> RequestRoutings
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public Dictionary<Type, List<ISubscriber>> Subscriptions
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.ViewManager.IViewManager> ViewManagers
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.ExportTools.IExporter> Exporters
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.ExportTools.IImporter> Importers
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public void Start()
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            #region IRequestProcessor Members

            public IList<Type> DesiredRequests
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public void ProcessRequest(IRequest request)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            #region IDisposable Members

            public bool IsDisposed
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public event EventHandler Disposed;

            public void Dispose()
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            #region IDataPacketProducer Members

            public void InitDataPacketProducer(IPublisher publisher)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion
        }

        /// <summary>
        /// Supplies the ID "CPlugin" with no dependencies, making it the one plug-in that can be
        /// scheduled first.
        /// </summary>
        private class CPlugin : IPlugin, IRequestProcessor, IDataPacketProducer
        {
            #region IPlugin Members

            /// <summary>
            /// Removed from tPluginList by ID in the scheduling test's last case.
            /// </summary>
            public const string PLUGIN_ID = "CPlugin";

            public void Init(IRequestRouter requestRouter, IPublisher publisher)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public string ID
            {
                get { return PLUGIN_ID; }
            }

            public string DisplayName
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public long LoaderVersionToUse
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            /// <summary>
            /// Returns an empty list rather than null, so a caller can iterate it without a null
            /// check.
            /// </summary>
            public List<string> Dependencies
            {
                get
                {
                    List<string> tRetVal = new List<string>();

                    return tRetVal;
                }
            }

            public List<Dravotix.MVCFramework.DataAccessor.IDataAccessor> DataAccessors
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.DataAnalyzer.IDataAnalyzer> DataAnalyzers
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.DataStore.IDataStore> DataStores
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public Dictionary<Type, List<IRequestProcessor>> RequestRoutings
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public Dictionary<Type, List<ISubscriber>> Subscriptions
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.ViewManager.IViewManager> ViewManagers
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.ExportTools.IExporter> Exporters
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.ExportTools.IImporter> Importers
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public void Start()
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            #region IRequestProcessor Members

            public IList<Type> DesiredRequests
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public void ProcessRequest(IRequest request)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            #region IDisposable Members

            public bool IsDisposed
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public event EventHandler Disposed;

            public void Dispose()
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            #region IDataPacketProducer Members

            public void InitDataPacketProducer(IPublisher publisher)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion
        }

        /// <summary>
        /// Supplies the ID "DPlugin" with a single dependency on C, so it follows C in the
        /// schedule.
        /// </summary>
        private class DPlugin : IPlugin, IRequestProcessor, IDataPacketProducer
        {
            #region IPlugin Members

            /// <summary>
            /// Named in the Dependencies of APlugin, BPlugin and EPlugin, more than any other ID
            /// here.
            /// </summary>
            public const string PLUGIN_ID = "DPlugin";

            public void Init(IRequestRouter requestRouter, IPublisher publisher)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public string ID
            {
                get { return PLUGIN_ID; }
            }

            public string DisplayName
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public long LoaderVersionToUse
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            /// <summary>
            /// With C present D comes second; in the scheduling test's last case C is gone and D is
            /// expected first.
            /// </summary>
            public List<string> Dependencies
            {
                get
                {
                    List<string> tRetVal = new List<string>();
                    tRetVal.Add("CPlugin");

                    return tRetVal;
                }
            }

            public List<Dravotix.MVCFramework.DataAccessor.IDataAccessor> DataAccessors
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.DataAnalyzer.IDataAnalyzer> DataAnalyzers
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.DataStore.IDataStore> DataStores
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public Dictionary<Type, List<IRequestProcessor>> RequestRoutings
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public Dictionary<Type, List<ISubscriber>> Subscriptions
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.ViewManager.IViewManager> ViewManagers
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.ExportTools.IExporter> Exporters
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.ExportTools.IImporter> Importers
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public void Start()
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            #region IRequestProcessor Members

            public IList<Type> DesiredRequests
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public void ProcessRequest(IRequest request)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            #region IDisposable Members

            public bool IsDisposed
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public event EventHandler Disposed;

            public void Dispose()
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            #region IDataPacketProducer Members

            public void InitDataPacketProducer(IPublisher publisher)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion
        }

        /// <summary>
        /// Supplies the ID "EPlugin" with dependencies on C and D, which put it third and ahead of
        /// B, which depends on it.
        /// </summary>
        private class EPlugin : IPlugin, IRequestProcessor, IDataPacketProducer
        {
            #region IPlugin Members

            /// <summary>
            /// Named only in BPlugin's Dependencies.
            /// </summary>
            public const string PLUGIN_ID = "EPlugin";

            public void Init(IRequestRouter requestRouter, IPublisher publisher)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            public string ID
            {
                get { return PLUGIN_ID; }
            }

            public string DisplayName
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public long LoaderVersionToUse
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            /// <summary>
            /// C and D must both be scheduled first; D's own dependency on C already places C ahead
            /// of D.
            /// </summary>
            public List<string> Dependencies
            {
                get
                {
                    List<string> tRetVal = new List<string>();
                    tRetVal.Add("CPlugin");
                    tRetVal.Add("DPlugin");

                    return tRetVal;
                }
            }

            public List<Dravotix.MVCFramework.DataAccessor.IDataAccessor> DataAccessors
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.DataAnalyzer.IDataAnalyzer> DataAnalyzers
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.DataStore.IDataStore> DataStores
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public Dictionary<Type, List<IRequestProcessor>> RequestRoutings
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public Dictionary<Type, List<ISubscriber>> Subscriptions
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.ViewManager.IViewManager> ViewManagers
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.ExportTools.IExporter> Exporters
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public List<Dravotix.MVCFramework.ExportTools.IImporter> Importers
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public void Start()
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            #region IRequestProcessor Members

            public IList<Type> DesiredRequests
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public void ProcessRequest(IRequest request)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            #region IDisposable Members

            public bool IsDisposed
            {
                get
                {
                    throw new Exception("The method or operation is not implemented.");
                }
            }

            public event EventHandler Disposed;

            public void Dispose()
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion

            #region IDataPacketProducer Members

            public void InitDataPacketProducer(IPublisher publisher)
            {
                throw new Exception("The method or operation is not implemented.");
            }

            #endregion
        }

        #endregion
    }
}
