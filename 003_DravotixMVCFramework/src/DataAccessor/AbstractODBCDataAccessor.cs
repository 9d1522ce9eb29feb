using System;

using System.Data;
using System.Data.Odbc;

using Dravotix.MVCFramework.Common;

namespace Dravotix.MVCFramework.DataAccessor
{
    //This class is simply a helpful interface class to give functionality to derived objections regarding ODBC connections
    public abstract class AbstractODBCDataAccessor : AbstractStandardDataAccessor
    {
        /*
         * Holds the connection to the given database:
         * */
        IDbConnection dbConn;
        /*
         * Holds the string needed to connect to the database
         * */
        private string connectionString;

        protected bool disposed = false;

        /*
         * Constructor
         * */
        public AbstractODBCDataAccessor(string ConnectionString)
        {
            connectionString = ConnectionString;

            // openDBConnection logs its own open failures, so this catch only sees errors thrown
            // while building the OdbcConnection from the string.
            try
            {
                this.openDBConnection();
            }
            catch { LoggingTools.SendToLog("AbstractODBCDataAccessor: Unable to Open Database Connection", LoggingCategories.ERROR); }

            // Gives one more open attempt if the first left the connection closed. The constructor
            // never throws on connection failure, so derived classes must check
            // GetDBConnectionStatus before relying on the connection.
            this.confirmDBConnection();
        }

        //====================================================================================
        //Helper object for executing a command
        //====================================================================================
        protected OdbcDataReader executeCommand(string sql)
        {
            IDbCommand dbcmd;
            OdbcDataReader dataReader = null;

            // Returns null instead of throwing when the connection isn't open. Callers must test
            // for null and close any reader they get back.
            if (GetDBConnectionStatus().Equals(ConnectionState.Open))
            {
                dbcmd = new OdbcCommand(sql, (OdbcConnection)dbConn);
                dataReader = (OdbcDataReader)dbcmd.ExecuteReader();
            }

            return dataReader;
        }

        //====================================================================================
        //Helpers for dictating state on the database connection
        //====================================================================================
        public ConnectionState GetDBConnectionStatus()
        {
            return dbConn.State;
        }
        public string GetDBName()
        {
            // Returns null rather than throwing when the connection isn't open.
            if (dbConn.State.Equals(ConnectionState.Open))
            {
                return dbConn.Database;
            }
            else { return null; }
        }
        protected void openDBConnection()
        {
            dbConn = new OdbcConnection(connectionString);
            try
            {
                dbConn.Open();
            }
            catch { LoggingTools.SendToLog("openDBConnection: Unable to Open Database Connection", LoggingCategories.ERROR); }
        }
        protected void confirmDBConnection() //Check the connection state on the Db
        {
            // Any state other than Open, including Broken or Connecting, leads to a close and a
            // new connection object. A failed close is logged, and the reopen still runs.
            if (dbConn == null || !dbConn.State.Equals(ConnectionState.Open))
            {
                try
                {
                    dbConn.Close();
                }
                catch { LoggingTools.SendToLog("confirmDBConnection: Unable to Close Database Connection", LoggingCategories.ERROR); }
                try
                {
                    openDBConnection();
                }
                catch { LoggingTools.SendToLog("confirmDBConnection: Unable to Open Database Connection", LoggingCategories.ERROR); }
            }
        }
        protected void CloseDBConnection()
        {
            try
            {
                dbConn.Close(); //CLOSE IT
            }
            catch { LoggingTools.SendToLog("CloseDBConnection: Unable to Close Database Connection", LoggingCategories.ERROR); }
        }

        #region Dispose Interface

        /// <summary>
        /// The connection is closed whether disposing is true or false, and the object is then
        /// marked disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            //We now include the boolean value of whether or not we are disposing Managed resources
            //If we are disposing Managed resources, we can go ahead and dispose our resources
            if (disposing)
            {
                //Managed Resources
            }

            //Dispose of unmanaged resources
            CloseDBConnection();
            //The object has been Disposed
            disposed = true;
        }

        /*
         * This method should only be called by the home of the object i.e. the owner
         * */
        public override void Dispose()
        {
            //We must check that we havn't called dispose yet because users can ask for the resource to be freed as many times as they want
            //If we have already freed the resources, theres no point in calling it all over again
            if (!disposed)
            {
                //Call the main Dispose(bool)
                Dispose(true);
                //Marks the accessor disposed and raises Disposed
                base.Dispose();
                //Call GC.SuppressFinalize(object) so that GC knows not to call the deconstructor
                GC.SuppressFinalize(this);
            }
        }

        #endregion
    }
}
