/*
 * Tests the standard request-parameter and request factories. The parameter factory returns null
 * for types that are not request parameters and otherwise builds the given type around the data
 * passed in. The request factory builds a request in steps: create it, set its parameters, then
 * retrieve it with a requester ID.
 */
using System;

using NUnit.Framework;

using Dravotix.MVCFramework.TestPlugin.Request;
using Dravotix.MVCFramework.Request;


namespace Dravotix.MVCFramework.Test
{
    [TestFixture]
    public class RequestTests
    {
        [Test]
        public void StandardRequestParameterFactoryTest()
        {
            StandardRequestParameterFactory factory = new StandardRequestParameterFactory();

            // The factory logs a type that isn't an IRequestParameter and returns null.
            Assert.IsNull( factory.CreateRequestParameter( typeof( String ), null ) );

            // Requests aren't parameters either.
            Assert.IsNull( factory.CreateRequestParameter( typeof( ARequest ), null ) );

            // Test normal use
            IRequestParameter requestParameter = factory.CreateRequestParameter( typeof( ERequestParameter ), "data" );
            Assert.IsTrue( requestParameter is ERequestParameter, "CreateRequestParameter returned the wrong type." );
            Assert.AreEqual( "data", requestParameter.Data, "CreateRequestParameter did not set Data correctly." );
        }


        [Test]
        public void StandardRequestFactoryTest()
        {
            StandardRequestFactory factory = new StandardRequestFactory();

            // The test calls these in order: create, then set the parameter, then get. GetRequest
            // returns the ERequest started here, carrying the parameter and the requester ID
            // passed to it.
            factory.CreateRequest( typeof( ERequest ) );

            Guid testGuid = Guid.NewGuid();
            factory.SetParameter( typeof( ERequestParameter ), testGuid.ToString() ); 

            String requesterID = Guid.NewGuid().ToString();

            ERequest request = (ERequest)factory.GetRequest( requesterID );

            // The parameter is read back under the key typeof(ERequestParameter).Name. Because a
            // fresh Guid is made on each run, the data cannot match by chance.
            Assert.AreEqual( testGuid.ToString(), request[typeof(ERequestParameter).Name].Data.ToString(), "The data for the request parameter is not correct." );
            Assert.AreEqual( requesterID, request.RequesterID, "The requester ID's do not match." );
        }
    }
}
