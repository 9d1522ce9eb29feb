/*
 * Pushes two exceptions through Enterprise Library exception policies picked by name, then reads
 * the resulting log file back line by line to check its layout. A plain Exception goes to the
 * "Global Policy" and is expected to be swallowed. An ApplicationException goes to the "Notify
 * Policy", and the outer catch expects a NotSupportedException with a support-identifier message
 * to come out instead. The file is checked as two records, each framed by header and footer lines,
 * in the order the exceptions were handled. The log is deleted first and read through a temporary
 * copy that is removed at the end.
 */
using System;
using System.IO;
using NUnit.Framework;
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;

namespace Dravotix.MVCFramework.Test {
    [TestFixture]
    public class ExceptionHandlingTests : FailOnErrorLoggingTestFixture {
        /// <summary>
        /// Relative path, so it resolves against the test's working directory; the logging
        /// configuration must write to this same file name for the reads below to find the entries.
        /// </summary>
        private const string LOG_FILE = "exceptiontest.log";

        [Test]
        public void ExceptionHandlingTest() {
            // These locals are shared across both handling steps and the log parsing; line is
            // overwritten by each ReadLine, so the file is walked strictly in order.
            Exception exception;
            bool rethrow;
            StreamReader streamReader;
            string line;
        
            // Unfortunately, there isn't a good way to clear the contents of a log file,
            // so we have to delete the file instead.
            if (File.Exists(LOG_FILE)) {
                // Without this, entries from earlier runs would sit at the top of the file and the
                // first header check would read stale records.
                File.Delete(LOG_FILE);
            }

            try {
                throw new Exception("This is a test");
            }
            catch (Exception e) {
                exception = e;
                
                // HandleException applies the named policy from configuration and returns whether
                // the caller should rethrow; false means the policy fully dealt with the
                // exception.
                rethrow = ExceptionPolicy.HandleException(exception, "Global Policy");
                
                if (rethrow) {
                    // A bare throw rethrows the caught exception with its original stack trace.
                    throw;
                }

                // The policy should handle the exception without rethrowing it
                Assert.IsFalse(rethrow);
            }
            
            // The outer try catches whatever the inner handler lets escape, so its type and
            // message can be asserted.
            try {
                try {
                    throw new ApplicationException("Application exception test");
                }
                catch(Exception e) {
                    exception = e;
                    
                    rethrow = ExceptionPolicy.HandleException(exception, "Notify Policy");
                    
                    if(rethrow) {
                        throw;
                    }

                    // The policy should handle the exception without rethrowing it
                    Assert.IsFalse(rethrow);
                }
            }
            catch(Exception e) {
                exception = e;
                
                // The escaping exception must be a NotSupportedException, not the original
                // ApplicationException, so the policy has to have replaced it.
                Assert.IsTrue(exception is NotSupportedException);
                // Only the prefix is checked because the identifier that follows is generated for
                // each handling instance.
                Assert.IsTrue(exception.Message.StartsWith("An error occurred while processing your request. Please contact technical support using the following identifier: "));
            }

            // Copy the log file first in case it's locked, then read the temp file
            File.Copy(LOG_FILE, "exceptiontest.log.tmp", true);
            
            // Reads the copy, leaving the live log file untouched.
            streamReader = new StreamReader("exceptiontest.log.tmp");

            line = streamReader.ReadLine();
            
            Assert.AreEqual(line, "----------------header------------------------");
            
            line = streamReader.ReadLine();
            
            // Timestamps change on every run, so only the label is matched.
            Assert.IsTrue(line.StartsWith("Timestamp: "));
            
            line = streamReader.ReadLine();
            
            // The handling instance ID is generated as well, so only its prefix is fixed.
            Assert.IsTrue(line.StartsWith("Message: HandlingInstanceID: "));
            
            line = streamReader.ReadLine();
            
            // The summary line names the exception's full type, here System.Exception from the
            // first step.
            Assert.AreEqual(line, "An exception of type 'System.Exception' occurred and was caught.");
            
            line = streamReader.ReadLine();
            
            // Exact match, so the dash count of this separator must stay as written.
            Assert.AreEqual(line, "----------------------------------------------------------------");
            // This line is read only to step past it; its content is not checked.
            line = streamReader.ReadLine();
            
            line = streamReader.ReadLine();
            
            // The version and the rest of the assembly name vary with the runtime, so the check
            // stops at "Version=".
            Assert.IsTrue(line.StartsWith("Type : System.Exception, mscorlib, Version="));
            
            line = streamReader.ReadLine();
            
            Assert.AreEqual(line, "Message : This is a test");
            
            line = streamReader.ReadLine();
            
            // Source is the name of the assembly whose code threw, which is this test assembly.
            Assert.AreEqual(line, "Source : Dravotix.MVCFramework.Test");
            
            line = streamReader.ReadLine();
            
            Assert.AreEqual(line, "Help link : ");
            
            line = streamReader.ReadLine();
            
            // The Data entry is expected to show only the dictionary's type name.
            Assert.AreEqual(line, "Data : System.Collections.ListDictionaryInternal");
            
            line = streamReader.ReadLine();
            
            // TargetSite is the method that threw, which is this test method because the exception
            // is thrown directly inside it.
            Assert.AreEqual(line, "TargetSite : Void ExceptionHandlingTest()");
            
            line = streamReader.ReadLine();
            
            // The file path and line number after " in " depend on where the code was built, so
            // only the leading frame is checked.
            Assert.IsTrue(line.StartsWith("Stack Trace :    at Dravotix.MVCFramework.Test.ExceptionHandlingTests.ExceptionHandlingTest() in "));
            
            // Two reads step past unchecked lines before the Additional Info block.
            line = streamReader.ReadLine();
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Additional Info:"));
            
            // Two more lines are skipped the same way before the environment values.
            line = streamReader.ReadLine();
            
            line = streamReader.ReadLine();
            
            // Machine, time, app domain and identity values differ between hosts and runs, so each
            // is matched by its label alone.
            Assert.IsTrue(line.StartsWith("MachineName : "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("TimeStamp : "));
            
            line = streamReader.ReadLine();
            
            // FullName here is the exception handling assembly, cut off at its version.
            Assert.IsTrue(line.StartsWith("FullName : Microsoft.Practices.EnterpriseLibrary.ExceptionHandling, Version="));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("AppDomainName : "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("ThreadIdentity : "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("WindowsIdentity : "));
            
            // Two more unchecked lines separate the exception details from the log entry fields.
            line = streamReader.ReadLine();
            
            line = streamReader.ReadLine();
            
            // Category, priority, event ID and severity come from the logging setup and must match
            // exactly.
            Assert.AreEqual(line, "Category: Debug");
            
            line = streamReader.ReadLine();
            
            Assert.AreEqual(line, "Priority: 0");
            
            line = streamReader.ReadLine();
            
            Assert.AreEqual(line, "EventId: 100");
            
            line = streamReader.ReadLine();
            
            Assert.AreEqual(line, "Severity: Error");
            
            line = streamReader.ReadLine();
            
            // The title marks the first record; the second record carries a different one.
            Assert.AreEqual(line, "Title:Quick Start Application Exception");
            
            line = streamReader.ReadLine();
            
            // Process and thread details vary between runs, so only their labels are checked.
            Assert.IsTrue(line.StartsWith("Machine: "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Application Domain: "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Process Id: "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Process Name: "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Win32 Thread Id: "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Thread Name: "));

            line = streamReader.ReadLine();
            
            // Exact match, including the trailing space after the colon.
            Assert.AreEqual(line, "Extended Properties: ");

            line = streamReader.ReadLine();
            
            // The footer closes the first record.
            Assert.AreEqual(line, "----------------footer------------------------");
            
            line = streamReader.ReadLine();
            
            // The second record's header must come on the very next line, with nothing between the
            // two records.
            Assert.AreEqual(line, "----------------header------------------------");
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Timestamp: "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Message: HandlingInstanceID: "));
            
            line = streamReader.ReadLine();
            
            // The second record belongs to the ApplicationException, so records must appear in
            // handling order.
            Assert.AreEqual(line, "An exception of type 'System.ApplicationException' occurred and was caught.");
            
            line = streamReader.ReadLine();
            
            // This separator is longer than the first record's, and each is matched exactly, so
            // the two are not interchangeable.
            Assert.AreEqual(line, "---------------------------------------------------------------------------");
            
            // Again, two lines are stepped over unchecked.
            line = streamReader.ReadLine();
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Type : System.ApplicationException, mscorlib, Version="));
            
            line = streamReader.ReadLine();
            
            Assert.AreEqual(line, "Message : Application exception test");
            
            line = streamReader.ReadLine();
            
            Assert.AreEqual(line, "Source : Dravotix.MVCFramework.Test");
            
            line = streamReader.ReadLine();
            
            Assert.AreEqual(line, "Help link : ");
            
            line = streamReader.ReadLine();
            
            Assert.AreEqual(line, "Data : System.Collections.ListDictionaryInternal");
            
            line = streamReader.ReadLine();
            
            // The ApplicationException was also thrown directly inside this method, so TargetSite
            // and the stack frame match the first record.
            Assert.AreEqual(line, "TargetSite : Void ExceptionHandlingTest()");
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Stack Trace :    at Dravotix.MVCFramework.Test.ExceptionHandlingTests.ExceptionHandlingTest() in "));
            
            line = streamReader.ReadLine();
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Additional Info:"));
            
            line = streamReader.ReadLine();
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("MachineName : "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("TimeStamp : "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("FullName : Microsoft.Practices.EnterpriseLibrary.ExceptionHandling, Version="));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("AppDomainName : "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("ThreadIdentity : "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("WindowsIdentity : "));
            
            line = streamReader.ReadLine();
            
            line = streamReader.ReadLine();
            
            Assert.AreEqual(line, "Category: Debug");
            
            line = streamReader.ReadLine();
            
            Assert.AreEqual(line, "Priority: 0");
            
            line = streamReader.ReadLine();
            
            Assert.AreEqual(line, "EventId: 100");
            
            line = streamReader.ReadLine();
            
            Assert.AreEqual(line, "Severity: Error");
            
            line = streamReader.ReadLine();
            
            // This title differs from the first record's title.
            Assert.AreEqual(line, "Title:Enterprise Library Exception Handling");
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Machine: "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Application Domain: "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Process Id: "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Process Name: "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Win32 Thread Id: "));
            
            line = streamReader.ReadLine();
            
            Assert.IsTrue(line.StartsWith("Thread Name: "));
            
            line = streamReader.ReadLine();
            
            Assert.AreEqual(line, "Extended Properties: ");
            
            line = streamReader.ReadLine();
            
            // Reading stops at this footer, so any lines after it are not checked.
            Assert.AreEqual(line, "----------------footer------------------------");
        
            // Closing releases the handle on the copy so that File.Delete below can remove it.
            streamReader.Close();
            
            // Clean everything up
            if (File.Exists("exceptiontest.log.tmp")) {
                // Only the temporary copy is removed; the log file stays until the next run
                // deletes it at the start.
                File.Delete("exceptiontest.log.tmp");
            }
        }
    }
}
