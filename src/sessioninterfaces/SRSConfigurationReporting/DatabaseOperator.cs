/*
 * Wraps one provider connection and one reusable command, and exposes them as typed calls to
 * stored procedures and a few text statements for sessions, objects, properties, security names,
 * computer names and helper tables. Nearly every call follows the same path: OpenConnection, set
 * CommandText and CommandType, add parameters built from the session, object or property values,
 * execute, read any output parameter and clear the parameter collection. Output values come back
 * as text, and an empty text becomes 0, DateTime.MinValue or -1. Because the command and its
 * parameters are shared instance state, calls on one instance must not overlap, and most methods
 * expect the collection to be empty when they start. BulkSave is the exception: it opens its own
 * SqlConnection from the stored connection string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Common;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Data;
using sessioninterfaces.SRSConfigurationReporting.TemeoutManagement;


namespace sessioninterfaces.SRSConfigurationReporting
{
    /// <summary>
    /// Class work with data base by SQL queries
    /// </summary>
    public class DatabaseOperator
    {
        /// <summary>
        /// Provider factory resolved from the invariant name given to the constructor; every
        /// parameter and data adapter in this class is created through it, so their concrete types
        /// match the provider behind dbConnection.
        /// </summary>
        DbProviderFactory factory;
        /// <summary>
        /// The single connection used by every stored-procedure and text call; OpenConnection opens
        /// it on demand and it stays open between calls until CloseConnection is called.
        /// </summary>
        DbConnection dbConnection;
        /// <summary>
        /// The one command reused by every method: CommandText, CommandType and Parameters are
        /// overwritten on each call, which is why methods clear Parameters after executing and why
        /// two calls on the same instance must never run at the same time.
        /// </summary>
        DbCommand dbCommand;
        /// <summary>
        /// Kept so BulkSave can build a separate SqlConnection that does not share dbConnection or
        /// dbCommand.
        /// </summary>
        string connectionString;

        System.Globalization.CultureInfo my_culture_info = System.Globalization.CultureInfo.InvariantCulture;
        System.Globalization.DateTimeFormatInfo my_dtfi = System.Globalization.DateTimeFormatInfo.CurrentInfo;

        #region Stored procedures names contsants

        /// <summary>
        /// Spore for get datetime for zero session
        /// </summary>
        readonly string spGetZeroSessionDate = "dbo.GetZeroSessionDate";

        /// <summary>
        /// Sp for insert new object into SerializedObjects
        /// </summary>
        readonly string spAddObjectReturnId = "AddObjectReturnGuid";

        /// <summary>
        /// Sp for add session
        /// </summary>
        readonly string spAddSessionWithoutInserted = "AddSessionWithoutInserted";

        /// <summary>
        /// These names are assigned to CommandText with CommandType.StoredProcedure; the ones
        /// without a schema prefix are resolved by SQL Server against the caller's default schema,
        /// unlike the dbo-qualified names further down.
        /// </summary>
        readonly string spAddZeroSession = "AddZeroSession";

        readonly string spAddUpdateProperty = "AddUpdateProperty";

        readonly string spAddProperty = "AddProperty";

        readonly string spAddObject = "AddObject";

        readonly string spRemoveObject = "RemoveObject";

        readonly string spDeleteZeroSession = "DeleteZeroSession";

        readonly string spDeleteSession = "DeleteSession";

        readonly string spGetAvailableSessions = "GetAvailableSessions";

        readonly string spUpdateOrganizationUnitsPaths = "UpdateOrganizationUnitsPaths";

        readonly string spUpdateOrganizationMembersPaths = "UpdateMembersPaths";

        readonly string spAddZeroSessionReturnId = "AddZeroSessionReturnId";

        readonly string spAddSessionReturnId = "AddSessionReturnId";

        protected readonly string spAddObjectPropertyReturnId = "AddObjectPropertyReturnId";
        protected readonly string spAddObjectTypeReturnId = "AddObjectTypeReturnId";
        protected readonly string spGetZeroSessionId = "GetZeroSessionId";
        protected readonly string spDeleteMembersOfLists = "DeleteMembersOfLists";
        protected readonly string spSafeAddObjectReturnId = "AddObjectSafeReturnId";
        protected readonly string spAddUpdateSinglePropertyValue = "AddUpdateSinglePropertyValue";
        protected readonly string spRemoveMultiPropertyValues = "RemoveMultiPropertyValues";
        protected readonly string spAddMultiPropertyValue = "AddMultiPropertyValue";
        protected readonly string spGetObjectsMaxIds = "GetObjectsMaxIds";
        protected readonly string spGetPropertyValuesMaxIds = "GetPropertyValuesMaxIds";
        protected readonly string spSetSessionFullDateTime = "SetSessionFullDateTime";
        protected readonly string spGetZeroSessionFullDateTime = "GetZeroSessionFullDateTime";
        #region SP Multiple Products

        protected readonly string spGetZeroSessionIdByProductCode = "dbo.GetZeroSessionIdByProductCode";
        protected readonly string spDeleteSessionByProductCode = "dbo.DeleteSessionByProductCode";
        protected readonly string spGetZeroSessionDateTimeByProductCode = "dbo.GetZeroSessionDateTimeByProductCode";
        protected readonly string spGetZeroSessionFullDateTimeByProductCode = "dbo.GetZeroSessionFullDateTimeByProductCode";
        protected readonly string spDeleteZeroSessionByProductCode = "dbo.DeleteZeroSessionByProductCode";
        protected readonly string spAddZeroSessionReturnIdByProductCode = "dbo.AddZeroSessionReturnIdByProductCode";
        protected readonly string spAddSessionReturnIdByProductCode = "dbo.AddSessionReturnIdByProductCode";
        readonly string spGetAvailableSessionsByProductCode = "dbo.GetAvailableSessionsByProductCode";
        #endregion

        #region GP Objects
        protected readonly string spGetGPOObjectsMaxIds = "GetGPOObjectsMaxIds";
        protected readonly string spGetGPOFoldersMaxIds = "GetGPOFoldersMaxIds";
        protected readonly string spGetGPOPropertiesMaxIds = "GetGPOPropertiesMaxIds";
        protected readonly string spDeleteGPOObjectByGuidAndSessionId = "DeleteGPOObjectByGuidAndSessionId";
        #endregion

        protected readonly string spAddSecurityNameReturnId = "AddSecurityNameReturnId";

        /// <summary>
        /// InitBulkOperation and EndBulkOperation run these two procedures without adding any
        /// parameters.
        /// </summary>
        protected readonly string spInitBulkOperation = "InitBulkOperation";
        protected readonly string spEndBulkOperation = "EndBulkOperation";
        protected readonly string spAddObjectComputerReturnId = "AddObjectComputerReturnId";

        #endregion

        /// <summary>
        /// Constructor whith will create instance of new connection 
        /// </summary>
        /// <param name="sProvider">newConnectionProvider name</param>
        /// <param name="sConnectionString">newConnection string</param>
        public DatabaseOperator(string sProvider, string sConnectionString)
        {
            // GetFactory throws ArgumentException when the invariant name is not registered, so a
            // bad provider name fails here rather than at the first query; the connection is only
            // created, not opened.
            factory = DbProviderFactories.GetFactory(sProvider);
            dbConnection = factory.CreateConnection();

            dbConnection.ConnectionString = sConnectionString;
            dbCommand = factory.CreateCommand();
            // CommandTimeout is in seconds, so 1800 gives each command up to 30 minutes instead of
            // the ADO.NET default of 30 seconds; it covers every call through dbCommand, including
            // data adapter fills, but not BulkSave, which has its own connection.
            dbCommand.CommandTimeout = 1800;
            // The command is bound to the connection once here; later methods only change its
            // text, type and parameters.
            dbCommand.Connection = dbConnection;
            connectionString = sConnectionString;
        }

        /// <summary>
        /// Reads and writes the timeout of the shared command in seconds, so a change applies to
        /// every later call on this instance; the null checks return 0 or ignore the value if the
        /// command is absent.
        /// </summary>
        public int OperationTimeout
        {
            get
            {
                return (dbCommand != null) ? dbCommand.CommandTimeout : 0;
            }

            set
            {
                if (dbCommand != null)
                {
                    dbCommand.CommandTimeout = value;
                }
            }
        }

        /// <summary>
        /// Function to take control on opening database connections
        /// </summary>
        /// <returns>True if database connection wasn't broken of there is no connections. In all ather cases False</returns>
        public bool OpenConnection()
        {
            // A connection in the Broken state cannot be reopened directly, so it is closed first;
            // Open is then called only when the state is not Open, which makes repeated calls from
            // every method cheap once connected. On any exception the error is traced and false is
            // returned; the callers in this class do not check the result, so a failed open shows
            // up as an exception when the command is executed on the closed connection.
            try
            {
                if (dbConnection.State == ConnectionState.Broken) dbConnection.Close();
                if (dbConnection.State != ConnectionState.Open) dbConnection.Open();
                return true;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error of connecting \"{0}, {1}\"", ex.Message, ex.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// Function close all database connections
        /// </summary>
        public void CloseConnection()
        {
            // Closes only when the connection is not already Closed and traces instead of
            // rethrowing any failure; because every method calls OpenConnection again, closing is
            // not terminal and the next call reopens the same connection.
            try
            {
                if (dbConnection.State != ConnectionState.Closed) dbConnection.Close();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error of disconnecting \"{0}, {1}\"", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Bulk writes go through a fresh SqlConnection built from the stored connection string, so
        /// they neither use nor disturb dbConnection or the shared command; the using block
        /// disposes the connection even when opening or writing throws, and any exception reaches
        /// the caller without being traced here.
        /// </summary>
        public void BulkSave(DataTable[] tables, string[] destinations)
        {
            // SQL uses its own timeout settings (so we should override default adonet timeout 30 sec)
            using (SqlConnection conn = new SqlConnection(connectionString))
            {
                TimeoutOpenSqlConnection connectionWrapper = new TimeoutOpenSqlConnection(conn);
                // The connection is opened through the TimeoutOpenSqlConnection wrapper rather
                // than by calling conn.Open directly.
                connectionWrapper.Open();

                // The manager is obtained from DatabaseToolsFactory with the already open
                // connection and a TimeoutRegistryReader; tables and destinations are handed to it
                // unchanged.
                SQLBulkCopyManager manager = DatabaseToolsFactory.GetBulkCopyManager(conn, new TimeoutRegistryReader());
                manager.WriteToDatabase(tables, destinations);

                conn.Close();
            }
        }

        /// <summary>
        /// Add session to data base
        /// </summary>
        /// <param name="Session">Session item</param>
        /// <param name="bIfZeroSession">Is it session is insert</param>
        /// <param name="sManagedObject">Managed object name</param>
        public void AddSession(IConfRepSession Session, bool bIfZeroSession, string sManagedObject)
        {
            // No try block: an exception from building parameters or executing propagates
            // untraced. The procedure is chosen by bIfZeroSession, and both variants receive the
            // same two parameters.
            OpenConnection();
            if (bIfZeroSession)
                dbCommand.CommandText = spAddZeroSession;
            else dbCommand.CommandText = spAddSessionWithoutInserted;

            dbCommand.CommandType = CommandType.StoredProcedure;

            DbParameter param = factory.CreateParameter();
            param.ParameterName = "@ManagedObject";
            param.DbType = System.Data.DbType.String;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = sManagedObject;
            dbCommand.Parameters.Add(param);

            param = factory.CreateParameter();
            param.ParameterName = "@SessionDate";
            param.DbType = System.Data.DbType.DateTime;
            param.Direction = System.Data.ParameterDirection.Input;
            // The date is sent as text from DateTime.ToString(), which uses the current culture's
            // general format, and the provider has to turn that text back into a value for the
            // DateTime-typed parameter, so the result depends on the culture the process runs
            // under.
            param.Value = Session.SessionDate.ToString();

            dbCommand.Parameters.Add(param);
            // Parameters.Clear runs only after a successful execution; if ExecuteNonQuery throws,
            // the two parameters added above stay on the shared command.
            dbCommand.ExecuteNonQuery();
            dbCommand.Parameters.Clear();

        }

        /// <summary>
        /// Add session to data base
        /// </summary>
        /// <param name="Session">Session item</param>
        /// <param name="bIfZeroSession">Is it session is insert</param>
        /// <param name="sManagedObject">Managed object name</param>
        public int AddSessionReturnId(IConfRepSession Session, bool bIfZeroSession, string sManagedObject)
        {
            // Same procedure choice as AddSession but with the ReturnId variants, which also fill
            // an output @SessionId; errors are traced and rethrown, so the caller still sees the
            // failure.
            try
            {
                OpenConnection();
                if (bIfZeroSession)
                    dbCommand.CommandText = spAddZeroSessionReturnId;
                else dbCommand.CommandText = spAddSessionReturnId;

                dbCommand.CommandType = CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@ManagedObject";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sManagedObject;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SessionDate";
                param.DbType = System.Data.DbType.DateTime;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = Session.SessionDate.ToString();
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Output;
                // The output parameter is added without a value; the provider fills it once
                // ExecuteNonQuery returns.
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                int Id = 0;
                // DBNull.Value.ToString() is an empty string, so a procedure that leaves
                // @SessionId NULL makes this method return 0; text that is not an integer makes
                // Convert.ToInt32 throw FormatException, which the catch traces and rethrows.
                string sResult = dbCommand.Parameters["@SessionId"].Value.ToString();
                if (!String.IsNullOrEmpty(sResult)) Id = Convert.ToInt32(sResult);
                // Clearing happens only on the success path; on failure the catch rethrows with
                // the parameters still attached.
                dbCommand.Parameters.Clear();
                return Id;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while AddSessionReturnId \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Add session to data base
        /// </summary>
        /// <param name="Session">Session item</param>
        /// <param name="bIfZeroSession">Is it session is insert</param>
        /// <param name="sManagedObject">Managed object name</param>
        public int AddSessionReturnId(IConfRepSession Session, bool bIfZeroSession, string sManagedObject, int productCode)
        {
            try
            {
                OpenConnection();
                if (bIfZeroSession)
                    dbCommand.CommandText = spAddZeroSessionReturnIdByProductCode;
                else dbCommand.CommandText = spAddSessionReturnIdByProductCode;

                dbCommand.CommandType = CommandType.StoredProcedure;
                // This overload clears any parameters left on the shared command before adding its
                // own, so leftovers from an earlier failed call cannot reach the by-product-code
                // procedure.
                if (dbCommand.Parameters != null && dbCommand.Parameters.Count > 0)
                {
                    dbCommand.Parameters.Clear();
                }

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@ManagedObject";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sManagedObject;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SessionDate";
                param.DbType = System.Data.DbType.DateTime;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = Session.SessionDate.ToString();
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ProductCode";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                // productCode is sent as its decimal text, for example 7 becomes "7", and the
                // provider converts it back to an integer for the Int32 parameter.
                param.Value = productCode.ToString();
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Output;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                int Id = 0;
                string sResult = dbCommand.Parameters["@SessionId"].Value.ToString();
                if (!String.IsNullOrEmpty(sResult)) Id = Convert.ToInt32(sResult);
                dbCommand.Parameters.Clear();
                return Id;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while AddSessionReturnId \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Function delete session from data base
        /// </summary>
        /// <param name="Session">Session item</param>
        /// <param name="bIfZeroSession">Is it zero session</param>
        /// <param name="sManagedObject">Managed object nane</param>
        public void DeleteSession(IConfRepSession Session, bool bIfZeroSession, string sManagedObject)
        {
            // Unlike most methods here, the catch only traces, so the caller cannot tell from this
            // method whether the delete ran. The session is identified by managed object name and
            // session date.
            try
            {
                OpenConnection();
                dbCommand.CommandText = spDeleteSession;
                dbCommand.CommandType = CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@ManagedObject";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sManagedObject;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SessionDate";
                param.DbType = System.Data.DbType.DateTime;
                param.Direction = System.Data.ParameterDirection.Input;
                // GetStringDateTime returns the same text as DateTime.ToString(), so the date sent
                // here matches the text AddSession sends for the same DateTime value.
                param.Value = GetStringDateTime(Session.SessionDate);
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                dbCommand.Parameters.Clear();

            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while onDeleteSession \"{0}\"", ex.ToString());
            }
        }

        /// <summary>
        /// Function delete session from data base
        /// </summary>
        /// <param name="Session">Session item</param>
        /// <param name="bIfZeroSession">Is it zero session</param>
        /// <param name="sManagedObject">Managed object nane</param>
        public void DeleteSession(IConfRepSession Session, bool bIfZeroSession, string sManagedObject, int productCode)
        {
            try
            {
                OpenConnection();
                dbCommand.CommandText = spDeleteSessionByProductCode;
                dbCommand.CommandType = CommandType.StoredProcedure;
                // Cleared before adding, which keeps stale parameters from an earlier failure out
                // of this call.
                dbCommand.Parameters.Clear();

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@ManagedObject";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sManagedObject;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SessionDate";
                param.DbType = System.Data.DbType.DateTime;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = GetStringDateTime(Session.SessionDate);
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ProductCode";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                // Here productCode is boxed as an int, whereas AddSessionReturnId with a product
                // code sends it as text; both end up in an Int32 parameter.
                param.Value = productCode;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                dbCommand.Parameters.Clear();

            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while onDeleteSession \"{0}\"", ex.ToString());
            }
        }

        /// <summary>
        /// Function delete null session from data Base
        /// </summary>
        /// <param name="sManagedObject">Managed object name</param>
        public void DeleteZeroSession(string sManagedObject)
        {
            // The zero session is identified only by the managed object name; unlike
            // DeleteSession, failures are traced and rethrown.
            try
            {
                OpenConnection();
                dbCommand.CommandText = spDeleteZeroSession;
                dbCommand.CommandType = CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@ManagedObject";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sManagedObject;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();

                dbCommand.Parameters.Clear();

            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while OnDeleteZeroSession \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Function delete null session from data Base
        /// </summary>
        /// <param name="sManagedObject">Managed object name</param>
        public void DeleteZeroSession(string sManagedObject, int productCode)
        {
            try
            {
                OpenConnection();
                dbCommand.CommandText = spDeleteZeroSessionByProductCode;
                dbCommand.CommandType = CommandType.StoredProcedure;
                // Cleared first, then @ManagedObject and @ProductCode are the only inputs.
                dbCommand.Parameters.Clear();

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@ManagedObject";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sManagedObject;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ProductCode";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = productCode;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();

                dbCommand.Parameters.Clear();

            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while OnDeleteZeroSession \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Deletes by GUID text and session id; the collection is cleared first and any failure is
        /// traced and rethrown.
        /// </summary>
        public void DeleteGPOObject(int sessionId, string gpoGuid)
        {
            try
            {
                OpenConnection();
                dbCommand.CommandText = spDeleteGPOObjectByGuidAndSessionId;
                dbCommand.CommandType = CommandType.StoredProcedure;
                dbCommand.Parameters.Clear();

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@ObjectGUID";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = gpoGuid;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sessionId;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();

                dbCommand.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while OnDeleteZeroSession \"{0}\"", ex.ToString());
                throw;
            }
        }

        public DateTime GetZeroSessionFullDateTime(string managedObject)
        {
            try
            {
                OpenConnection();

                dbCommand.CommandText = spGetZeroSessionFullDateTime;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@ManagedObject";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = managedObject;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SessionDateTime";
                param.DbType = System.Data.DbType.DateTime;
                param.Direction = System.Data.ParameterDirection.Output;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                // DateTime.MinValue is the result when the procedure leaves the output NULL, so
                // callers can compare against it to detect a missing zero session.
                DateTime dt = DateTime.MinValue;
                string sResult = dbCommand.Parameters["@SessionDateTime"].Value.ToString();
                if (!String.IsNullOrEmpty(sResult)) dt = Convert.ToDateTime(sResult);
                dbCommand.Parameters.Clear();
                return dt;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while GetZeroSessionFullDateTime \"{0}\"", ex.ToString());
                throw;
            }            
        }

        public DateTime GetZeroSessionFullDateTime(string managedObject, int productCode)
        {
            try
            {
                OpenConnection();

                dbCommand.CommandText = spGetZeroSessionFullDateTimeByProductCode;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;
                dbCommand.Parameters.Clear();

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@ManagedObject";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = managedObject;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ProductCode";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = productCode;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SessionDateTime";
                param.DbType = System.Data.DbType.DateTime;
                param.Direction = System.Data.ParameterDirection.Output;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                DateTime dt = DateTime.MinValue;
                string sResult = dbCommand.Parameters["@SessionDateTime"].Value.ToString();
                if (!String.IsNullOrEmpty(sResult)) dt = Convert.ToDateTime(sResult);
                dbCommand.Parameters.Clear();
                return dt;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while GetZeroSessionFullDateTime \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Function set full session date value
        /// </summary>
        /// <param name="SessionId">Session id</param>
        /// <param name="dt">New value of property</param>
        public void SetFullSessionDateTime(int SessionId, DateTime dt)
        {
            // Sets the full date of a session identified by its id; the date is sent as
            // DateTime.ToString() text, as in AddSession, and errors are traced and rethrown.
            try
            {
                OpenConnection();
                dbCommand.CommandText = spSetSessionFullDateTime;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@sessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = SessionId;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SessionDateTime";
                param.DbType = System.Data.DbType.DateTime;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = dt.ToString();
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                dbCommand.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while GetZeroSessionFullDateTime \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Add object to data base BULK
        /// </summary>
        /// <param name="newObject">New object</param>
        /// <param name="sManagedObject">Managed object</param>
        /// <returns></returns>
        public int AddObjectReturnGuid(IConfRepObject newObject, string sManagedObject)
        {
            // Returns the integer from the @ObjectId output, 0 when it is NULL. The session is
            // passed as managed object name plus newObject.Session.SessionDate, so
            // newObject.Session must be set; a null Session throws while parameters are being
            // added, and the ones already added stay on the command after the catch rethrows.
            try
            {
                OpenConnection();
                dbCommand.CommandText = spAddObjectReturnId;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@ManagedObject";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sManagedObject;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SessionDate";
                param.DbType = System.Data.DbType.DateTime;
                param.Direction = System.Data.ParameterDirection.Input;
                // The date comes from the object's own session, in the same ToString format used
                // when the session was added.
                param.Value = GetStringDateTime(newObject.Session.SessionDate);
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectType";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectType;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectGUID";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectGUID;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectName;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPath";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectPath;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Output;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                int Id = 0;
                // Same output rule as the other ReturnId methods: empty text from DBNull gives 0,
                // anything else must parse as an integer.
                string sResult = dbCommand.Parameters["@ObjectId"].Value.ToString();
                if (!String.IsNullOrEmpty(sResult)) Id = Convert.ToInt32(sResult);
                dbCommand.Parameters.Clear();
                return Id;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while AddObjectReturnGuid \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Add object to data base
        /// </summary>
        /// <param name="newObject">New object</param>
        /// <param name="sManagedObject">Managed object</param>
        public void AddObject(IConfRepObject newObject, string sManagedObject)
        {
            // No try block: an informational trace with the object's name and GUID is written for
            // every object, and any failure propagates untraced with the six parameters left on
            // the command. Same inputs as AddObjectReturnGuid, but no id is read back.
            OpenConnection();
            Trace.TraceInformation("Object name Trace: {0} guid: {1}", newObject.ObjectName, newObject.ObjectGUID);
            dbCommand.CommandText = spAddObject;
            dbCommand.CommandType = System.Data.CommandType.StoredProcedure;
            DbParameter param = factory.CreateParameter();
            param.ParameterName = "@ManagedObject";
            param.DbType = System.Data.DbType.String;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = sManagedObject;
            dbCommand.Parameters.Add(param);

            param = factory.CreateParameter();
            param.ParameterName = "@SessionDate";
            param.DbType = System.Data.DbType.DateTime;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = GetStringDateTime(newObject.Session.SessionDate);
            dbCommand.Parameters.Add(param);

            param = factory.CreateParameter();
            param.ParameterName = "@ObjectType";
            param.DbType = System.Data.DbType.String;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = newObject.ObjectType;
            dbCommand.Parameters.Add(param);

            param = factory.CreateParameter();
            param.ParameterName = "@ObjectGUID";
            param.DbType = System.Data.DbType.String;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = newObject.ObjectGUID;
            dbCommand.Parameters.Add(param);

            param = factory.CreateParameter();
            param.ParameterName = "@ObjectName";
            param.DbType = System.Data.DbType.String;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = newObject.ObjectName;
            dbCommand.Parameters.Add(param);

            param = factory.CreateParameter();
            param.ParameterName = "@ObjectPath";
            param.DbType = System.Data.DbType.String;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = newObject.ObjectPath;
            dbCommand.Parameters.Add(param);

            dbCommand.ExecuteNonQuery();
            dbCommand.Parameters.Clear();
        }

        /// <summary>
        /// Function remove object from data base
        /// </summary>
        /// <param name="session">Session id</param>
        /// <param name="guid">GUID of removed object</param>
        public void RemoveObject(int session, string guid)
        {
            // The informational trace is written before the procedure runs, so it appears even
            // when removal fails; failures are traced but not rethrown, leaving the caller unaware
            // of them.
            try
            {
                OpenConnection();
                Trace.TraceInformation("Object \"{0}\" can be removed", guid);
                dbCommand.CommandText = spRemoveObject;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = session;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectGUID";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = guid;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                dbCommand.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while OnRemoveObject \"{0}\"", ex.ToString());
            }
        }

        /// <summary>
        /// Function update object orgAnization Pathes in data base
        /// </summary>
        /// <param name="newObject">New object</param>
        /// <param name="sessionId">Identifier of session</param>
        public void UpdateOrganizationUnitPaths(IConfRepPropertyValue newObject, int sessionId)
        {
            // Identifies the session by id and sends both the previous text (BeforeValue) and the
            // new text (Value) of the property value, along with the original and friendly
            // property names from newObject.ObjectProperty, which therefore must not be null.
            try
            {
                OpenConnection();
                dbCommand.CommandText = spUpdateOrganizationUnitsPaths;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sessionId;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropertyOriginalName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectProperty.ObjectOriginalPropertyName;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropertyName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectProperty.ObjectPropertyName;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropValueBefore";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.BeforeValue;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropValueAfter";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.Value;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                dbCommand.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while OnUpdateOrganizationUnitPaths \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Function update member of group paths of roles policy
        /// </summary>
        /// <param name="newObject">New property</param>
        /// <param name="propName">Property name</param>
        /// <param name="sessionId">Session id</param>
        public void UpdateMembersPaths(IConfRepPropertyValue newObject, string propName, int sessionId)
        {
            // Same shape as UpdateOrganizationUnitPaths, but the original property name comes from
            // propName instead of newObject.ObjectProperty, and no friendly name is sent.
            try
            {
                OpenConnection();
                dbCommand.CommandText = spUpdateOrganizationMembersPaths;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sessionId;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropertyOriginalName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = propName;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropValueBefore";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.BeforeValue;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropValueAfter";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.Value;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                dbCommand.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while OnUpdateMembersPaths \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Identifies the session by managed object name and session date rather than by id, and
        /// the object by GUID; only the current Value is sent, with no previous value. Errors are
        /// traced and rethrown.
        /// </summary>
        public void AddUpdateProperty(IConfRepPropertyValue newObject, string sManagedObject)
        {
            try
            {
                OpenConnection();
                dbCommand.CommandText = spAddUpdateProperty;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@ManagedObject";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sManagedObject;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SessionDate";
                param.DbType = System.Data.DbType.DateTime;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = GetStringDateTime(newObject.Session.SessionDate);
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectGUID";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectGUID;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropertyOriginalName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectProperty.ObjectOriginalPropertyName;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropertyName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectProperty.ObjectPropertyName;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropValue";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.Value;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                dbCommand.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while OnAddUpdateProperty \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// FUnction add new property to data base
        /// </summary>
        /// <param name="newObject">New property object</param>
        /// <param name="objectId">Object id from data base</param>
        public void AddProperty(IConfRepPropertyValue newObject, int objectId)
        {
            // Attaches a property value to an object already known by its database id; objectId is
            // sent as text into an Int32 parameter, which the provider converts back to an
            // integer.
            try
            {
                OpenConnection();
                dbCommand.CommandText = spAddProperty;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@ObjectId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = objectId.ToString();
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropertyOriginalName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectProperty.ObjectOriginalPropertyName;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropertyName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectProperty.ObjectPropertyName;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropValue";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.Value;
                dbCommand.Parameters.Add(param);

                // The inner catch clears the four parameters before rethrowing, so a failed
                // execution does not leave them on the shared command for the next call; the outer
                // catch then traces and rethrows again. Failures while building the parameters
                // skip this inner block and are not cleared.
                try
                {
                    dbCommand.ExecuteNonQuery();
                }
                catch
                {
                    dbCommand.Parameters.Clear();
                    throw;
                }
                dbCommand.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while OnAddProperty \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Function add object of name_val property
        /// </summary>
        /// <param name="session">Session id</param>
        /// <param name="newObject">New object</param>
        /// <param name="sFieldName">Field name</param>
        public void UpdateDoubledProperty(int session, IConfRepPropertyValue newObject, string sFieldName)
        {
            // Runs a text batch that executes a procedure with positional arguments (see
            // GetUpdateDoubledPropertySqlString); the named parameters added below are bound by
            // name to the placeholders in that text. The collection is cleared first.
            try
            {
                OpenConnection();
                dbCommand.CommandType = System.Data.CommandType.Text;
                dbCommand.CommandText = GetUpdateDoubledPropertySqlString();
                dbCommand.Parameters.Clear();

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@ObjectGUID";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                // Each null is replaced by an empty string so every parameter carries a value; the
                // procedure therefore receives '' rather than NULL for a missing GUID, field name
                // or value.
                param.Value = newObject.ObjectGUID ?? string.Empty;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = session;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@FieldName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sFieldName ?? string.Empty;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@FieldValue";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.Value ?? string.Empty;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                dbCommand.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while OnUpdateDoubledProperty {0}", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Gets all available session 
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.List<IConfRepSession> GetAvailableSessions(string sManagedObject)
        {
            // No try block: failures from Fill propagate untraced, and then the @ManagedObject
            // parameter is not cleared. The procedure's result set is loaded into a DataTable
            // through a data adapter that reuses the shared command.
            OpenConnection();
            dbCommand.CommandText = spGetAvailableSessions;
            dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

            DbParameter param = factory.CreateParameter();
            param.ParameterName = "@ManagedObject";
            param.DbType = System.Data.DbType.String;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = sManagedObject;
            dbCommand.Parameters.Add(param);

            // The adapter reuses dbCommand as its select command; since OpenConnection has already
            // opened the connection, Fill leaves it open afterwards.
            DbDataAdapter dataAdapter = factory.CreateDataAdapter();
            dataAdapter.SelectCommand = dbCommand;
            DataTable sessionsAvailable = new DataTable();

            dataAdapter.Fill(sessionsAvailable);
            dbCommand.Parameters.Clear();
            System.Collections.Generic.List<IConfRepSession> collectionSessions = new System.Collections.Generic.List<IConfRepSession>();
            // The result must have exactly one column; any other shape returns an empty list
            // instead of throwing. A one-column result with zero rows also yields an empty list.
            if (sessionsAvailable.Columns.Count != 1) return collectionSessions;

            foreach (DataRow rowSession in sessionsAvailable.Rows)
            {
                try
                {
                    // Each first column value is turned into text and parsed with the current
                    // culture; a DBNull becomes an empty string, Parse throws and the row is
                    // traced and skipped. ToLocalTime treats a value of unspecified kind as UTC,
                    // so 08:00 read in a process at UTC+3 becomes an 11:00 session.
                    DateTime sessionDate = DateTime.Parse(rowSession.ItemArray[0].ToString());
                    var session = new ConfRepSession(sessionDate.ToLocalTime());
                    collectionSessions.Add(session);
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Error while GetAvailableSessions {0}, {1}", ex.Message, ex.StackTrace);
                }
            }
            return collectionSessions;
        }

        /// <summary>
        /// Gets all available session 
        /// </summary>
        /// <returns></returns>
        public System.Collections.Generic.List<IConfRepSession> GetAvailableSessions(string sManagedObject, int productCode)
        {
            // Product-code overload: clears first, sends productCode as text for the Int32
            // parameter and then follows the same one-column check and per-row parsing as the
            // plain overload.
            OpenConnection();
            dbCommand.CommandText = spGetAvailableSessionsByProductCode;
            dbCommand.CommandType = System.Data.CommandType.StoredProcedure;
            dbCommand.Parameters.Clear();

            DbParameter param = factory.CreateParameter();
            param.ParameterName = "@ManagedObject";
            param.DbType = System.Data.DbType.String;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = sManagedObject;
            dbCommand.Parameters.Add(param);

            DbParameter productCodeParam = factory.CreateParameter();
            productCodeParam.ParameterName = "@ProductCode";
            productCodeParam.DbType = System.Data.DbType.Int32;
            productCodeParam.Direction = System.Data.ParameterDirection.Input;
            productCodeParam.Value = productCode.ToString();
            dbCommand.Parameters.Add(productCodeParam);

            DbDataAdapter dataAdapter = factory.CreateDataAdapter();
            dataAdapter.SelectCommand = dbCommand;
            DataTable sessionsAvailable = new DataTable();

            dataAdapter.Fill(sessionsAvailable);
            dbCommand.Parameters.Clear();
            System.Collections.Generic.List<IConfRepSession> collectionSessions = new System.Collections.Generic.List<IConfRepSession>();
            if (sessionsAvailable.Columns.Count != 1) return collectionSessions;

            foreach (DataRow rowSession in sessionsAvailable.Rows)
            {
                try
                {
                    DateTime sessionDate = DateTime.Parse(rowSession.ItemArray[0].ToString());
                    var session = new ConfRepSession(sessionDate.ToLocalTime());
                    collectionSessions.Add(session);
                }
                catch (Exception ex)
                {
                    Trace.TraceError("Error while GetAvailableSessions {0}, {1}", ex.Message, ex.StackTrace);
                }
            }
            return collectionSessions;
        }


        /// <summary>
        /// Function get zero session date time
        /// </summary>
        /// <param name="sManagedObject">Managed object name</param>
        /// <returns>Datetime object</returns>
        public DateTime GetZeroSessionDateTime(string sManagedObject)
        {
            // No try block. Reads the zero session date from the DateTime output @SessionDate
            // using the same culture round trip as GetZeroSessionFullDateTime, returning
            // DateTime.MinValue when the output is NULL.
            OpenConnection();
            dbCommand.CommandText = spGetZeroSessionDate;
            dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

            DbParameter param = factory.CreateParameter();
            param.ParameterName = "@ManagedObject";
            param.DbType = System.Data.DbType.String;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = sManagedObject;
            dbCommand.Parameters.Add(param);

            param = factory.CreateParameter();
            param.ParameterName = "@SessionDate";
            param.DbType = System.Data.DbType.DateTime;
            param.Direction = System.Data.ParameterDirection.Output;
            dbCommand.Parameters.Add(param);

            dbCommand.ExecuteNonQuery();
            DateTime dt = DateTime.MinValue;
            string sResult = dbCommand.Parameters["@SessionDate"].Value.ToString();
            if (!String.IsNullOrEmpty(sResult)) dt = Convert.ToDateTime(sResult);
            dbCommand.Parameters.Clear();
            return dt;
        }

        /// <summary>
        /// Function get zero session date time
        /// </summary>
        /// <param name="sManagedObject">Managed object name</param>
        /// <returns>Datetime object</returns>
        public DateTime GetZeroSessionDateTime(string sManagedObject, int productCode)
        {
            // Product-code overload: clears first, adds @ProductCode as an int and applies the
            // same NULL-to-MinValue rule.
            OpenConnection();
            dbCommand.CommandText = spGetZeroSessionDateTimeByProductCode;
            dbCommand.CommandType = System.Data.CommandType.StoredProcedure;
            dbCommand.Parameters.Clear();

            DbParameter param = factory.CreateParameter();
            param.ParameterName = "@ManagedObject";
            param.DbType = System.Data.DbType.String;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = sManagedObject;
            dbCommand.Parameters.Add(param);

            param = factory.CreateParameter();
            param.ParameterName = "@ProductCode";
            param.DbType = System.Data.DbType.Int32;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = productCode;
            dbCommand.Parameters.Add(param);

            param = factory.CreateParameter();
            param.ParameterName = "@SessionDate";
            param.DbType = System.Data.DbType.DateTime;
            param.Direction = System.Data.ParameterDirection.Output;
            dbCommand.Parameters.Add(param);

            dbCommand.ExecuteNonQuery();
            DateTime dt = DateTime.MinValue;
            string sResult = dbCommand.Parameters["@SessionDate"].Value.ToString();
            if (!String.IsNullOrEmpty(sResult)) dt = Convert.ToDateTime(sResult);
            dbCommand.Parameters.Clear();
            return dt;
        }

        /// <summary>
        /// Function add object property to data base
        /// </summary>
        /// <param name="original">Original name</param>
        /// <param name="friendly">Friendly name</param>
        /// <returns></returns>
        public int AddObjectPropertyReturnId(string original, string friendly)
        {
            // Registers a property name pair and returns the id the procedure writes into its
            // output parameter named @SessionId; a NULL output gives 0.
            try
            {
                OpenConnection();
                dbCommand.CommandText = spAddObjectPropertyReturnId;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropertyOriginalName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = original;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropertyName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = friendly;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Output;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                int Id = 0;
                string sResult = dbCommand.Parameters["@SessionId"].Value.ToString();
                if (!String.IsNullOrEmpty(sResult)) Id = Convert.ToInt32(sResult);
                dbCommand.Parameters.Clear();
                return Id;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while AddObjectPropertyReturnId \"{0}\"", ex.ToString());
                throw;
            }            
        }

        /// <summary>
        /// Function add object type to data base
        /// </summary>
        /// <param name="type">Type name</param>
        /// <returns></returns>
        public int AddObjectTypeReturnId(string type)
        {
            // Registers an object type name and returns the id from the output named @SessionId, 0
            // when NULL; errors are traced and rethrown.
            try
            {
                OpenConnection();
                dbCommand.CommandText = spAddObjectTypeReturnId;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@ObjectType";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = type;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Output;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                int Id = 0;
                string sResult = dbCommand.Parameters["@SessionId"].Value.ToString();
                if (!String.IsNullOrEmpty(sResult)) Id = Convert.ToInt32(sResult);
                dbCommand.Parameters.Clear();
                return Id;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while AddObjectTypeReturnId \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Returns max(ObjectId) for given session
        /// </summary>
        /// <param name="sessionId">Session identifier</param>
        /// <returns>id</returns>
        public int GetObjectsMaxIds(int sessionId)
        {
            // Returns the highest object id the procedure reports for the session. A NULL output
            // (for example no objects) and a real value of 0 both come back as 0, so the two cases
            // cannot be told apart here.
            try
            {

                OpenConnection();
                dbCommand.CommandText = spGetObjectsMaxIds;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sessionId;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Output;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                string sResult = dbCommand.Parameters["@ObjectId"].Value.ToString();
                var answ = !String.IsNullOrEmpty(sResult) ? Convert.ToInt32(sResult) : 0;
                dbCommand.Parameters.Clear();
                return answ;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while GetObjectsMaxIds \"{0}\"", ex.ToString());
                throw;
            }

        }

        /// <summary>
        /// Returns max(ObjectId) for given session
        /// </summary>
        /// <param name="sessionId">Session identifier</param>
        /// <returns>id</returns>
        public int GetGPOObjectsMaxIds(int sessionId)
        {
            // Same as GetObjectsMaxIds but against the GPO procedure, and the collection is
            // cleared before adding parameters.
            try
            {

                OpenConnection();
                dbCommand.CommandText = spGetGPOObjectsMaxIds;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;
                dbCommand.Parameters.Clear();

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sessionId;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Output;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                string sResult = dbCommand.Parameters["@ObjectId"].Value.ToString();
                var answ = !String.IsNullOrEmpty(sResult) ? Convert.ToInt32(sResult) : 0;
                dbCommand.Parameters.Clear();
                return answ;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while GetObjectsMaxIds \"{0}\"", ex.ToString());
                throw;
            }

        }

        /// <summary>
        /// Returns max(GPO_FOLDER) for given session
        /// </summary>
        /// <param name="sessionId">Session identifier</param>
        /// <returns>id</returns>
        public int GetGPOFoldersMaxIds(int sessionId)
        {
            // Same reading rule as the other MaxIds methods: the @ObjectId output is converted to
            // an int, and NULL becomes 0.
            try
            {

                OpenConnection();
                dbCommand.CommandText = spGetGPOFoldersMaxIds;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;
                dbCommand.Parameters.Clear();

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sessionId;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Output;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                string sResult = dbCommand.Parameters["@ObjectId"].Value.ToString();
                var answ = !String.IsNullOrEmpty(sResult) ? Convert.ToInt32(sResult) : 0;
                dbCommand.Parameters.Clear();
                return answ;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while GetObjectsMaxIds \"{0}\"", ex.ToString());
                throw;
            }

        }

        /// <summary>
        /// Returns max(GPO_PROPERTY) for given session
        /// </summary>
        /// <param name="sessionId">Session identifier</param>
        /// <returns>id</returns>
        public int GetGPOPropertiesMaxIds(int sessionId)
        {
            // Uses the same @SessionId input and @ObjectId output names as the other GPO MaxIds
            // calls, only the procedure differs.
            try
            {

                OpenConnection();
                dbCommand.CommandText = spGetGPOPropertiesMaxIds;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;
                dbCommand.Parameters.Clear();

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sessionId;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Output;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                string sResult = dbCommand.Parameters["@ObjectId"].Value.ToString();
                var answ = !String.IsNullOrEmpty(sResult) ? Convert.ToInt32(sResult) : 0;
                dbCommand.Parameters.Clear();
                return answ;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while GetObjectsMaxIds \"{0}\"", ex.ToString());
                throw;
            }

        }


        /// <summary>
        /// Returns max(PropValueId) for given session
        /// </summary>
        /// <param name="sessionId">Session identifier</param>
        /// <returns>id</returns>
        public int GetPropertyValuesMaxIds(int sessionId)
        {
            // Reads the highest property value id for the session from the @PropertyValueId
            // output; NULL gives 0.
            try
            {
                OpenConnection();
                dbCommand.CommandText = spGetPropertyValuesMaxIds;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sessionId;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@PropertyValueId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Output;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                string sResult = dbCommand.Parameters["@PropertyValueId"].Value.ToString();
                var answ = !String.IsNullOrEmpty(sResult) ? Convert.ToInt32(sResult) : 0;
                dbCommand.Parameters.Clear();
                return answ;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while GetPropertyValuesMaxIds \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Returns id of zero-session for selected object
        /// </summary>
        /// <param name="managedObject">Managed object name</param>
        /// <returns>Identifier</returns>
        public int GetZeroSessionId(string managedObject)
        {
            // No try block. Returns the zero session id for the managed object, or 0 when the
            // procedure leaves @SessionId NULL.
            OpenConnection();
            dbCommand.CommandText = spGetZeroSessionId;
            dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

            DbParameter param = factory.CreateParameter();
            param.ParameterName = "@ManagedObject";
            param.DbType = System.Data.DbType.String;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = managedObject;
            dbCommand.Parameters.Add(param);

            param = factory.CreateParameter();
            param.ParameterName = "@SessionId";
            param.DbType = System.Data.DbType.Int32;
            param.Direction = System.Data.ParameterDirection.Output;
            dbCommand.Parameters.Add(param);

            dbCommand.ExecuteNonQuery();
            int Id = 0;
            string sResult = dbCommand.Parameters["@SessionId"].Value.ToString();
            if (!String.IsNullOrEmpty(sResult)) Id = Convert.ToInt32(sResult);
            dbCommand.Parameters.Clear();
            return Id;
        }

        /// <summary>
        /// Returns id of zero-session for selected object
        /// </summary>
        /// <param name="managedObject">Managed object name</param>
        /// <returns>Identifier</returns>
        public int GetZeroSessionId(string managedObject, int productCode)
        {
            // Product-code overload: clears first and adds @ProductCode as an int between the
            // managed object input and the output.
            OpenConnection();
            dbCommand.CommandText = spGetZeroSessionIdByProductCode;
            dbCommand.CommandType = System.Data.CommandType.StoredProcedure;
            dbCommand.Parameters.Clear();

            DbParameter param = factory.CreateParameter();
            param.ParameterName = "@ManagedObject";
            param.DbType = System.Data.DbType.String;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = managedObject;
            dbCommand.Parameters.Add(param);

            param = factory.CreateParameter();
            param.ParameterName = "@ProductCode";
            param.DbType = System.Data.DbType.Int32;
            param.Direction = System.Data.ParameterDirection.Input;
            param.Value = productCode;
            dbCommand.Parameters.Add(param);

            param = factory.CreateParameter();
            param.ParameterName = "@SessionId";
            param.DbType = System.Data.DbType.Int32;
            param.Direction = System.Data.ParameterDirection.Output;
            dbCommand.Parameters.Add(param);

            dbCommand.ExecuteNonQuery();
            int Id = 0;
            string sResult = dbCommand.Parameters["@SessionId"].Value.ToString();
            if (!String.IsNullOrEmpty(sResult)) Id = Convert.ToInt32(sResult);
            dbCommand.Parameters.Clear();
            return Id;
        }

        /// <summary>
        /// Removes lists members (due to use URNs as membership)
        /// </summary>
        /// <param name="sessionId">Session identifier</param>
        /// <param name="propName">Property name</param>
        /// <param name="memberName">Member name</param>
        public void DeleteMembersOfLists(int sessionId, string propName, string memberName)
        {
            // memberName is sent under the name @ObjectPropValueBefore, so the procedure matches
            // the member by the stored value of the property named propName in that session.
            try
            {
                OpenConnection();
                dbCommand.CommandText = spDeleteMembersOfLists;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sessionId;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropertyOriginalName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = propName;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropValueBefore";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = memberName;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                dbCommand.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while DeleteMembersOfLists \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Safely adds an object (right after if another thread has already added this object - don't attempts to 
        /// insert another database record
        /// </summary>
        /// <param name="session">Session identifier</param>
        /// <param name="objectId">Object identifier</param>
        /// <param name="newObject">New object</param>
        /// <returns>Database Identifier</returns>
        public int SafeAddObjectReturnId(int session, int objectId, IConfRepObject newObject)
        {
            // The caller supplies the object id to use, and the procedure reports the record id
            // through the @RecId output, 0 when NULL. An informational trace is written for each
            // call, and errors are traced and rethrown.
            try
            {
                OpenConnection();

                Trace.TraceInformation("Object name Trace: {0} guid: {1}", newObject.ObjectName, newObject.ObjectGUID);
                dbCommand.CommandText = spSafeAddObjectReturnId;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = session;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = objectId;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectGUID";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectGUID;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectType";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectType;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectName;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPath";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectPath;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                // The same ObjectPath value is sent a second time under @ObjectPath1; the
                // procedure declares both parameters.
                param.ParameterName = "@ObjectPath1";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectPath;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@RecId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Output;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                int Id = 0;
                string sResult = dbCommand.Parameters["@RecId"].Value.ToString();
                if (!String.IsNullOrEmpty(sResult)) Id = Convert.ToInt32(sResult);
                dbCommand.Parameters.Clear();
                return Id;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while SafeAddObjectReturnId \"{0}\"", ex.ToString());
                throw;
            }
        }


        /// <summary>
        /// Safely adds an property (right after if another thread has already added this property
        /// - don't attempts to insert another database record
        /// </summary>
        /// <param name="session">Session identifier</param>
        /// <param name="propValueId">Property value identifier</param>
        /// <param name="newObject">New object</param>
        public void AddUpdateSinglePropertyValue(int session, int propValueId, IConfRepPropertyValue newObject)
        {
            // The caller supplies the property value id; the object is identified by GUID within
            // the session and the property by its original and friendly names from
            // newObject.ObjectProperty.
            try
            {
                OpenConnection();

                OpenConnection();
                dbCommand.CommandText = spAddUpdateSinglePropertyValue;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = session;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectGUID";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectGUID;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@PropertyValueId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = propValueId;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropertyOriginalName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectProperty.ObjectOriginalPropertyName;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropertyName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectProperty.ObjectPropertyName;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropValue";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.Value;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                dbCommand.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while AddUpdateSinglePropertyValue \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Removes property value if it exists or just calculates object/property identifiers to use them later
        /// (see AddMultiPropertyValue - InnerTask is to ensure that new multivalue for given object/property
        /// will be saved, thus calls RemoveMultiPropertyValues to ensure that every object/ property pair
        /// - has correct old values associated with it in the database
        /// </summary>
        /// <param name="session">Session identifier</param>
        /// <param name="newObject">Object</param>
        /// <param name="objectId">Property value object identifier</param>
        /// <param name="propertyId">Property identifier</param>
        public void RemoveMultiPropertyValues(int session, IConfRepPropertyValue newObject, out int objectId, out int propertyId)
        {
            // Must be called before AddMultiPropertyValue for the same object and property; its
            // two outputs, @ObjectId and @PropertyId, are meant to be passed on to that call.
            try
            {
                OpenConnection();
                dbCommand.CommandText = spRemoveMultiPropertyValues;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = session;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectGUID";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectGUID;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropertyOriginalName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = newObject.ObjectProperty.ObjectOriginalPropertyName;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Output;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@PropertyId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Output;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();


                string sResult = dbCommand.Parameters["@ObjectId"].Value.ToString();
                if (!String.IsNullOrEmpty(sResult))
                {
                    objectId = Convert.ToInt32(sResult);
                }
                else 
                {
                    // -1, not 0, marks a NULL output here; both out values are always assigned on
                    // the success path, and on failure the exception is rethrown so the out values
                    // are never read.
                    objectId = -1;
                }

                sResult = dbCommand.Parameters["@PropertyId"].Value.ToString();
                if (!String.IsNullOrEmpty(sResult)) 
                {
                    propertyId = Convert.ToInt32(sResult);
                }
                else 
                {
                    propertyId = -1;
                }

                dbCommand.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while RemoveMultiPropertyValues \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Adds new MULTI property value using given parameters (must be called only after RemoveMultiPropertyValues
        /// removeds old values)
        /// </summary>
        /// <param name="sessionId">Session identifier</param>
        /// <param name="objectId">Object identifier</param>
        /// <param name="propertyId">Property identifier</param>
        /// <param name="propValueId">Property value identifier</param>
        /// <param name="multiId">Multivalue identifier</param>
        /// <param name="original">Property name</param>
        /// <param name="friendly">Property user-friendly name</param>
        /// <param name="value">Property value</param>
        public void AddMultiPropertyValue(int sessionId, int objectId, int propertyId, int propValueId, int multiId, string original, string friendly, string value)
        {
            // Every id is supplied by the caller: objectId and propertyId from
            // RemoveMultiPropertyValues, propValueId and multiId chosen by the caller. Nothing is
            // read back.
            try
            {
                OpenConnection();
                dbCommand.CommandText = spAddMultiPropertyValue;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sessionId;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = objectId;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@PropertyId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = propertyId;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@PropertyValueId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = propValueId;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@MultiPropertyValueId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = multiId;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropertyOriginalName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = original;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropertyName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = friendly;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@ObjectPropValue";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = value;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();
                dbCommand.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while AddMultiPropertyValue \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Adds security id to database
        /// </summary>
        /// <param name="name">Security name</param>
        /// <param name="sid">Security id</param>
        /// <param name="type">Security type</param>
        /// <returns>Database Identifier</returns>
        public int AddSecurityNameReturnId(string name, string sid, int type)
        {
            // Registers a security name with its SID and numeric type and returns the id written
            // to the output named @SessionId, 0 when NULL.
            try
            {
                OpenConnection();
                dbCommand.CommandText = spAddSecurityNameReturnId;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@SecurityName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                // Both null and an empty name become an empty string, so @SecurityName always
                // carries a value; sid is passed as given.
                param.Value = string.IsNullOrEmpty(name) ? string.Empty : name; 
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SecuritySid";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = sid;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SecurityType";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = type;
                dbCommand.Parameters.Add(param);

                param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Output;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();

                int id = 0;
                string sResult = dbCommand.Parameters["@SessionId"].Value.ToString();
                if (!String.IsNullOrEmpty(sResult)) id = Convert.ToInt32(sResult);

                dbCommand.Parameters.Clear();

                return id;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while AddSecurityNameReturnId \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Adds no parameters, so it relies on the collection being empty from the previous call;
        /// failures are traced and not rethrown, so a caller cannot detect them.
        /// </summary>
        public void InitBulkOperation()
        {
            try
            {
                
                OpenConnection();
                dbCommand.CommandText = spInitBulkOperation;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;
                dbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while InitBulkOperation \"{0}\"", ex.ToString());
            }
        }

        /// <summary>
        /// Mirrors InitBulkOperation: no parameters, failures only traced.
        /// </summary>
        public void EndBulkOperation()
        {
            try
            {
                OpenConnection();
                dbCommand.CommandText = spEndBulkOperation;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;
                dbCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while EndBulkOperation \"{0}\"", ex.ToString());
            }
        }

        private void ExecuteCommand(string commandText)
        {
            OpenConnection();
            dbCommand.CommandText = commandText;
            dbCommand.CommandType = System.Data.CommandType.Text;
            dbCommand.ExecuteNonQuery().ToString();
        }
        public void DropTempTable(string tableName)
        {
            try
            {
                // The name is bracketed once for the DROP and once more with single quotes doubled
                // for the N'' literal given to OBJECT_ID, which checks for a user table (type U).
                // Example: tmp'x becomes [tmp'x] in DROP TABLE and N'[tmp''x]' in the check.
                // Failures are only traced.
                ExecuteCommand(string.Format("IF OBJECT_ID(N'{0}', N'U') IS NOT NULL DROP TABLE {1};", QuoteTableName(tableName).Replace("'", "''"), QuoteTableName(tableName)));
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while DropTempTable \"{0}\"", ex.ToString());
            }
        }

        public void CreateTableBaseACL(string tableName)
        {
            try
            {
                // CREATE TABLE fails if the table already exists; that error is traced and
                // swallowed, so a caller that needs a fresh table must call DropTempTable first.
                ExecuteCommand(sqlCreateTableBaseACL(tableName));
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while CreateTableBaseACL \"{0}\"", ex.ToString());
            }
        }

        public void CreateTableRemoveObjects(string tableName)
        {
            try
            {
                // Creates the one-column table from sqlCreateTableRemoveObject; errors, such as an
                // existing table, are only traced.
                ExecuteCommand(sqlCreateTableRemoveObject(tableName));
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while CreateTableRemoveObjects \"{0}\"", ex.ToString());
            }
        }

        public void BulkRemoveObjects(string tableName, int sessionID)
        {
            try
            {
                // The collection is cleared, then @sessionID is added with the default Input
                // direction before ExecuteCommand, which keeps it attached so the DELETE text can
                // reference it; if execution throws, the Clear below is skipped.
                dbCommand.Parameters.Clear();
                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@sessionID";
                param.DbType = System.Data.DbType.Int32;
                param.Value = sessionID;
                dbCommand.Parameters.Add(param);
                ExecuteCommand(sqlBulkRemoveObject(tableName, sessionID.ToString()));
                dbCommand.Parameters.Clear();
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while BulkRemoveObjects \"{0}\"", ex.ToString());
            }
        }

        /// <summary>
        /// Adds computer name to database
        /// </summary>
        /// <param name="computerName">Computer name</param>
        /// <returns>Database Identifier</returns>
        public int AddObjectComputerReturnId(string computerName)
        {
            // The computer name goes into a parameter named @SecurityName and the new id comes
            // back through the output named @SessionId, 0 when NULL.
            try
            {
                OpenConnection();
                dbCommand.CommandText = spAddObjectComputerReturnId;
                dbCommand.CommandType = System.Data.CommandType.StoredProcedure;

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@SecurityName";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = computerName;
                dbCommand.Parameters.Add(param);


                param = factory.CreateParameter();
                param.ParameterName = "@SessionId";
                param.DbType = System.Data.DbType.Int32;
                param.Direction = System.Data.ParameterDirection.Output;
                dbCommand.Parameters.Add(param);

                dbCommand.ExecuteNonQuery();

                int id = 0;
                string sResult = dbCommand.Parameters["@SessionId"].Value.ToString();
                if (!String.IsNullOrEmpty(sResult)) id = Convert.ToInt32(sResult);

                dbCommand.Parameters.Clear();

                return id;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while AddObjectComputerReturnId \"{0}\"", ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Does not call OpenConnection: Fill opens a closed connection itself and closes it again
        /// afterwards, while an open one is left open. Any error returns null rather than throwing,
        /// so callers must check for null; an empty lookup table yields an empty DataTable.
        /// </summary>
        public DataTable ReadConfObjectTypes()
        {
            DbDataAdapter dataAdapter = null;
            DataTable objectTypes;
            try
            {
                dataAdapter = factory.CreateDataAdapter();
                dbCommand.CommandType = CommandType.Text;
                dbCommand.CommandText = GetSelectObjectTypeData();
                dataAdapter.SelectCommand = dbCommand;
                objectTypes = new DataTable();
                dataAdapter.Fill(objectTypes);
                return objectTypes;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while ReadConfObjectsTypes \"{0}\"", ex.ToString());
                return null;
            }

        }

        /// <summary>
        /// Same fill pattern as ReadConfObjectTypes, loading the id, original name and friendly
        /// name columns of ObjectPropertyNames; null on any error.
        /// </summary>
        public DataTable ReadConfObjectProperties()
        {
            DbDataAdapter dataAdapter = null;
            DataTable objectProperties;
            var objectPropertiesFields = new Dictionary<string, string>();
            try
            {
                dataAdapter = factory.CreateDataAdapter();
                dbCommand.CommandType = CommandType.Text;
                dbCommand.CommandText = GetSelectObjectPropertiesData();
                dataAdapter.SelectCommand = dbCommand;
                objectProperties = new DataTable();
                dataAdapter.Fill(objectProperties);
                return objectProperties;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while ReadConfObjectsProperties \"{0}\"", ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Loads id, name, type id and SID of every row in ObjectSecurityNames; null on any error.
        /// </summary>
        public DataTable ReadConfObjectSecurityNames()
        {
            DbDataAdapter dataAdapter = null;
            DataTable objectSecurityNames;
            try
            {
                dataAdapter = factory.CreateDataAdapter();
                dbCommand.CommandType = CommandType.Text;
                dbCommand.CommandText = GetSelectObjectSecurityNameData();
                dataAdapter.SelectCommand = dbCommand;
                objectSecurityNames = new DataTable();
                dataAdapter.Fill(objectSecurityNames);
                return objectSecurityNames;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while ReadConfObjectsSecurityNames \"{0}\"", ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// The table name is bracketed into the SQL text while the session id travels as a string
        /// parameter; a null sessionID is sent as DBNull, and under SQL Server's default ANSI_NULLS
        /// behaviour sessionID = NULL matches no rows, giving an empty table. The collection is
        /// cleared before and after the fill.
        /// </summary>
        public DataTable ReadConfSecurityTempBaseACL(string tableName, string sessionID)
        {
            DbDataAdapter dataAdapter = null;
            DataTable baseAclRows ;
            try
            {
                dataAdapter = factory.CreateDataAdapter();
                dbCommand.CommandType = CommandType.Text;
                dbCommand.CommandText = GetSelectConfSecurityTempBaseACL(tableName);
                dbCommand.Parameters.Clear();

                DbParameter param = factory.CreateParameter();
                param.ParameterName = "@sessionID";
                param.DbType = System.Data.DbType.String;
                param.Direction = System.Data.ParameterDirection.Input;
                param.Value = (object)sessionID ?? DBNull.Value;
                dbCommand.Parameters.Add(param);

                dataAdapter.SelectCommand = dbCommand;
                baseAclRows = new DataTable();
                dataAdapter.Fill(baseAclRows);
                dbCommand.Parameters.Clear();
                return baseAclRows;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while GetSelectConfTempBaseACL \"{0}\"", ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// Loads id and name of every row in ObjectComputerNames; null on any error.
        /// </summary>
        public DataTable ReadConfObjectComputerNames()
        {
            DbDataAdapter dataAdapter = null;
            DataTable objectComputerNames = null;
            try
            {
                dataAdapter = factory.CreateDataAdapter();
                dbCommand.CommandType = CommandType.Text;
                dbCommand.CommandText = GetSelectConfObjectComputerNamesData();
                dataAdapter.SelectCommand = dbCommand;
                objectComputerNames = new DataTable();
                dataAdapter.Fill(objectComputerNames);
                return objectComputerNames;
            }
            catch (Exception ex)
            {
                Trace.TraceError("Error while ReadConfObjectComputerNames \"{0}\"", ex.ToString());
                return null;
            }
        }

        private string GetUpdateDoubledPropertySqlString()
        {
            // The four placeholders are positional, so their order here must match the parameter
            // order of AddUpdatePropertyOfName_val; the names only tie them to the parameters
            // added in UpdateDoubledProperty.
            return @"execute AddUpdatePropertyOfName_val @ObjectGUID, @SessionId, @FieldName, @FieldValue";
        }
        private string GetSelectObjectPropertiesData()
        {
            // The three columns come back in this order, id first, into the DataTable filled by
            // ReadConfObjectProperties.
            return @"select ObjectPropertyNames.[ObjectPropertyId],
                            ObjectPropertyNames.[ObjectPropertyOriginalName],
                            ObjectPropertyNames.[ObjectPropertyName]
                            from ObjectPropertyNames";
        }

        private string GetSelectObjectTypeData()
        {
            // Lookup of every object type id with its name, used by ReadConfObjectTypes.
            return @"select ObjectTypes.[ObjectTypeId], 
                             ObjectTypes.[ObjectType]
                             from ObjectTypes";
        }

        private string GetSelectObjectSecurityNameData()
        {
            // Column order is id, name, type id, SID, as returned by ReadConfObjectSecurityNames.
            return @"select ObjectSecurityNames.[ObjectSecurityNameId],
                            ObjectSecurityNames.[SecurityName], 
                            ObjectSecurityNames.[SecurityTypeId],
                            ObjectSecurityNames.[SecuritySid]
                            from ObjectSecurityNames";
        }
        
        private string GetSelectConfSecurityTempBaseACL(string tableName)
        {
            string sqlSelectConfSecurityTempBaseACL = "select * from {0} where sessionID = @sessionID";
            // Only the table name is formatted into the text; the session value stays a parameter
            // bound in ReadConfSecurityTempBaseACL.
            return string.Format(sqlSelectConfSecurityTempBaseACL, QuoteTableName(tableName));
        }

        private string sqlBulkRemoveObject(string tableName, string sessionID)
        {
            // The subquery collects the _ObjectId values of rows with the given sessionID and the
            // outer DELETE removes every row carrying one of those ids. Example: if session 5 has
            // a row with _ObjectId 12, all rows with _ObjectId 12 are deleted whatever their
            // sessionID.
            string strSqlDeleteScript = @"Delete {0} where {0}._ObjectId in (Select _ObjectId from {0} where {0}.sessionID = @sessionID);";
            return string.Format(strSqlDeleteScript, QuoteTableName(tableName), sessionID);
        }

        private string sqlCreateTableRemoveObject(string tableName)
        {
            // Single NOT NULL integer column _ObjectId; the name is bracketed through
            // QuoteTableName.
            string strSqlCreateScript = @"CREATE TABLE {0}(
			                            	[_ObjectId] [int] NOT NULL)";
            return string.Format(strSqlCreateScript, QuoteTableName(tableName));
        }

        private string sqlCreateTableBaseACL(string tableName)
        {
            // Four integer columns; only _SecurityId accepts NULL, so rows written here must
            // always carry a session, row and object id.
            return string.Format(
                @"CREATE TABLE {0}(
        			[sessionID] [int] NOT NULL,
                	[_RowId] [int] NOT NULL,
	                [_ObjectId] [int] NOT NULL,
	                [_SecurityId] [int] NULL)", QuoteTableName(tableName));
        }

        private string GetSelectConfObjectComputerNamesData()
        {
            // Loads id and name of every computer entry, used by ReadConfObjectComputerNames.
            return @"select ObjectComputerNames.[ObjectComputerNameId],
                            ObjectComputerNames.[ObjectComputerName]
                            from ObjectComputerNames";
        }


        /// <summary>
        /// Returns date time string in SQL 2005 compartable format
        /// </summary>
        /// <param name="dt">The datetime object</param>
        /// <returns>string contains datetime in special format</returns>
        private string GetStringDateTime(DateTime dt)
        {
            // Uses the current culture's general format, which includes seconds but no fractional
            // seconds, so the text produced depends on the culture of the running process.
            return dt.ToString();
        }

        /// <summary>
        /// Returns table name as a delimited SQL identifier
        /// </summary>
        /// <param name="tableName">Table name</param>
        /// <returns>Bracketed table name</returns>
        private string QuoteTableName(string tableName)
        {
            // Closing brackets are doubled so the whole name stays one bracketed identifier:
            // my]tbl becomes [my]]tbl] and null becomes []. A dotted name such as dbo.T becomes
            // the single identifier [dbo.T], not a schema and a table.
            return "[" + (tableName ?? string.Empty).Replace("]", "]]") + "]";
        }

    }
}
