/*
 * Checks that DummyOptions.ProcessArgs turns "--title:Foobar" into a Title of "Foobar" and turns
 * the bare "--logging" switch into Logging set to true.
 */
using System;

using NUnit.Framework;

using Dravotix.MVCFramework;

namespace Dravotix.MVCFramework.Test
{
    [TestFixture]
    public class OptionsTests : FailOnErrorLoggingTestFixture
    {
        [Test]
        public void OptionsTest()
        {
            String[] args = new String[2] { "--title:Foobar", "--logging" };

            DummyOptions options = new DummyOptions();
            options.ProcessArgs( args );

            Assert.AreEqual( options.Title, "Foobar" );
            Assert.AreEqual( options.Logging, true );
        }
    }
}
