/*
 * Provides an Enterprise Library custom trace listener that echoes everything it receives to
 * Console.Error and raises a static Called flag. It also provides a test that logs an
 * Error-category entry and checks that the flag was raised. FailOnErrorLoggingTestFixture clears
 * and checks the same flag around each test, so any logging that reaches this listener fails those
 * tests.
 */
using System;
using System.Diagnostics;

using NUnit.Framework;
using NUnit.Extensions.Forms;

using Microsoft.Practices.EnterpriseLibrary.Common;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;


namespace Dravotix.MVCFramework.Test
{
    [ConfigurationElementType(typeof(CustomTraceListenerData))]
    public class NUnitTraceListener : CustomTraceListener
    {
        /// <summary>
        /// Static, so every listener instance and every fixture read and write the same flag.
        /// </summary>
        public static bool Called = false;

        public override void TraceData(TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data)
        {
            Called = true;
            // Uses the configured formatter only when the data is a LogEntry and a formatter is
            // set; otherwise it falls back to the object's ToString.
            if ( ( data is LogEntry ) && ( this.Formatter != null ) )
            {
                Console.Error.WriteLine( this.Formatter.Format(data as LogEntry) );
                Console.Error.WriteLine( "\n " );
            }
            else
            {
                Console.Error.WriteLine( data.ToString() );
                Console.Error.WriteLine( "\n " );
            }
        }

        public override void Write( string message )
        {
            Called = true;
            Console.Error.Write( message );
        }

        public override void WriteLine( string message )
        {
            Called = true;
            Console.Error.WriteLine( message );
            Console.Error.WriteLine( "\n " );
        }
    }

    /// <summary>
    /// Does not derive from FailOnErrorLoggingTestFixture, whose TearDown would fail here because
    /// this test raises Called on purpose.
    /// </summary>
    [TestFixture]
    public class NUnitTraceListenerTests
    {
        [Test]
        public void NUnitTraceListenerTest()
        {
            LogEntry log = new LogEntry();
            log.Message = "Not really an error - just testing NUnitTestListener";
            log.Priority = 100;
            log.Categories.Add( "Error" );

            Logger.Write( log );

            Assert.IsTrue( NUnitTraceListener.Called );
        }

        [SetUp]
        public void SetupTestFixture()
        {
            NUnitTraceListener.Called = false;
        }

        [TearDown]
        public void TeardownTestFixture()
        {
            // Don't need to do anything - we give it it's own test fixture.
        }
    }
}
