using System;

using NUnit.Framework;

namespace Dravotix.MVCFramework.Test
{
    // Equivalent to a TestFixture that uses a global start and end method to 
    // check if the NUnitTraceListener was called.  Has the added benefit that
    // it only requires a small change to existing TestFixtures if they also
    // need these methods.
    public class FailOnErrorLoggingTestFixture
    {
        [SetUp]
        public void SetupTestFixture()
        {
            // Cleared before each test so an entry logged by an earlier test cannot fail this one.
            NUnitTraceListener.Called = false;
        }


        [TearDown]
        public void TeardownTestFixture()
        {
            // Runs after every test in a derived fixture; any entry reaching NUnitTraceListener
            // during the test fails it here.
            Assert.IsFalse( NUnitTraceListener.Called, "Error was caught during test - check Console.Error output for details" );       
        }
    }
}
