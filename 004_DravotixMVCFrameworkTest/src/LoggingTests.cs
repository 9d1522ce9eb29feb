/*
 * Writes one LogEntry through the Enterprise Library Logger and then checks, line by line, the
 * text that lands in loggingtest.log. The test therefore depends on the logging configuration
 * sending the General category to that file with a header and footer text format. Values that
 * change from run to run, such as the timestamp, machine and process details, are checked only by
 * their prefix.
 */
using System;

using NUnit.Framework;

using Microsoft.Practices.EnterpriseLibrary.Common;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

using System.IO;

namespace Dravotix.MVCFramework.Test
{
    //
    // Tests that logging writes a correctly formatted entry to the log file.
    //
    [TestFixture]
    public class LoggingTests : FailOnErrorLoggingTestFixture
    {
        /// <summary>
        /// A relative path, so the file is resolved against the test's working directory.
        /// </summary>
        private const String LOG_FILE = "loggingtest.log";

        //
        // Tests logging by making sure a Log entry gets logged correctly.
        //
        [Test]
        public void LoggingTest()
        {
            // Deleting any earlier log makes this entry the first in the file, so the first line
            // read is its header.
            if ( File.Exists( LOG_FILE ) )
                File.Delete( LOG_FILE );

            LogEntry log = new LogEntry();

            log.Message = "Test";
            // EventId, Priority and category are given known values so that each appears verbatim
            // in an asserted line.
            log.EventId = 100;
            log.Priority = 2;
            log.Categories.Add( "General" );

            Logger.Write( log );

            // The copy is read instead of the log itself. Overwrite is true so that a .tmp left
            // behind by an earlier run whose assertions failed before cleanup does not block the
            // copy.
            File.Copy( LOG_FILE, LOG_FILE + ".tmp", true );
            StreamReader tmpLogFile = new StreamReader( LOG_FILE + ".tmp" );

            String line = tmpLogFile.ReadLine();
            Assert.AreEqual( line, "----------------header------------------------" );
            
            line = tmpLogFile.ReadLine();
            Assert.IsTrue( line.StartsWith("Timestamp: ") );

            line = tmpLogFile.ReadLine();
            Assert.AreEqual( line, "Message: Test" );

            line = tmpLogFile.ReadLine();
            Assert.AreEqual( line, "Category: General" );

            line = tmpLogFile.ReadLine();
            Assert.AreEqual( line, "Priority: 2" );

            line = tmpLogFile.ReadLine();
            Assert.AreEqual( line, "EventId: 100");

            line = tmpLogFile.ReadLine();
            // The entry sets no severity, so this line checks the default that LogEntry carries.
            Assert.AreEqual( line, "Severity: Information" );

            line = tmpLogFile.ReadLine();
            // No title was set, so the line carries only its label.
            Assert.AreEqual( line, "Title:" );

            line = tmpLogFile.ReadLine();
            Assert.IsTrue( line.StartsWith("Machine: ") );

            line = tmpLogFile.ReadLine();
            Assert.IsTrue( line.StartsWith("Application Domain: ") );

            line = tmpLogFile.ReadLine();
            Assert.IsTrue( line.StartsWith("Process Id: ") );

            line = tmpLogFile.ReadLine();
            Assert.IsTrue( line.StartsWith("Process Name: ") );

            line = tmpLogFile.ReadLine();
            Assert.IsTrue( line.StartsWith("Win32 Thread Id: ") );

            line = tmpLogFile.ReadLine();
            Assert.IsTrue( line.StartsWith("Thread Name: ") );

            line = tmpLogFile.ReadLine();
            Assert.AreEqual( line, "Extended Properties: " );

            line = tmpLogFile.ReadLine();
            Assert.AreEqual( line, "----------------footer------------------------" );

            // Reached only if every assertion passed; a failure leaves the reader open and the
            // .tmp file on disk.
            tmpLogFile.Close();

            if ( File.Exists( LOG_FILE + ".tmp" ) )
                File.Delete( LOG_FILE + ".tmp" );
        }
    }
}
