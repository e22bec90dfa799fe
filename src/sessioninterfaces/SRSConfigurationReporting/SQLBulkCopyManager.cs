/*
 * Writes several in-memory tables into database tables inside one transaction using bulk copy, and
 * retries the whole set when SQL errors occur. WriteToDatabase opens the shared connection through
 * TimeoutOpenSqlConnection, copies each table to its matching destination and commits. On failure
 * it rolls back, logs, and then either loops to try again or rethrows. The timeout, batch size and
 * retry limit are properties read at call time, and DatabaseToolsFactory sets the timeout on
 * creation. SQLProvider holds a connection string format.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace sessioninterfaces.SRSConfigurationReporting
{
    public class SQLBulkCopyManager
    {
        /// <summary>
        /// Bulk copy timeout in seconds, applied to SqlBulkCopy.BulkCopyTimeout on each attempt;
        /// both OperationTimeout and BulkCopyTimeout read and write this same field.
        /// </summary>
        private int _CommandTimeout = 300;  // zero means no timout

        /// <summary>
        /// Connection supplied by the caller and shared by every attempt; it is reopened as needed,
        /// and nothing in this class closes it.
        /// </summary>
        private SqlConnection conn;

        /// <summary>
        /// Rows per batch sent to the server; because every batch runs inside the pass's
        /// transaction, a failure still rolls back all of them.
        /// </summary>
        private int _BatchSize = 4000;
        /// <summary>
        /// Number of SQL failures allowed before giving up: with 3, the first two SqlExceptions
        /// lead to a retry and the third is rethrown.
        /// </summary>
        private int deadlockErrorCount = 3;

        private bool _DeleteOldRecs;
        private int _StoreRecDays=-1;
        private int _StoreRecBlockSize=50000;

        public SQLBulkCopyManager(SqlConnection connection)
        {
            conn = connection;
        }
        
        
        
        #region General Public Methods

        public int OperationTimeout
        {
            get
            {
                return _CommandTimeout;
            }
            set
            {
                _CommandTimeout = value;
            }
        }


        /// <summary>
        /// Tables[i] is written to destinations[i]; destinations may be longer than Tables but not
        /// shorter. A successful commit sets queryError, which ends the loop; each failed pass
        /// counts toward the retry limit.
        /// </summary>
        public void WriteToDatabase(DataTable[] Tables, string[] destinations)
        {
            SqlBulkCopy sbc = null;
            int i;
            // Counts every failed attempt across loop passes and is compared with
            // deadlockErrorCount.
            int deadLockCount = 0;
            // Counts rollbacks that fail with InvalidOperationException; after the fourth such
            // failure, the original error is rethrown.
            int rollBackCount = 0;

            bool queryError = false;
            // Opened again at the top of each pass, so a connection left broken by a failed
            // attempt is reset before the retry.
            IOpenConnectionOperation openOperation = new TimeoutOpenSqlConnection(conn);
            while (!queryError)
            {
                openOperation.Open();

                // A new transaction for each attempt; leaving the using block disposes it whether
                // the pass committed or rolled back.
                using (SqlTransaction tran = conn.BeginTransaction("SQLBulkCopyConnection"))
                {
                    // The bulk copy is bound to this pass's transaction, so Rollback undoes every
                    // table already written in the pass.
                    sbc = new SqlBulkCopy(conn, SqlBulkCopyOptions.Default, tran);

                    try
                    {
                        sbc.BulkCopyTimeout = _CommandTimeout;
                        sbc.BatchSize = _BatchSize;
                        
                        // Thrown inside the try, so this error is also rolled back and then
                        // rethrown as a non-SQL error, without a retry.
                        if (Tables.GetLength(0) > destinations.GetLength(0))
                        {
                            throw new Exception("Not all rows has predefined destination tables");
                            
                        }

                        for (i = 0; i < Tables.GetLength(0); i++)
                        {


                            sbc.DestinationTableName = destinations[i];
                            sbc.WriteToServer(Tables[i]);
                        }
                        // Commit runs only after every table is written, so all tables of the call
                        // are committed together.
                        tran.Commit();
                        queryError = true;
                    }
                    catch (Exception err)
                    {
                        deadLockCount++;
                        Trace.TraceError("Error occured! Type of error is{0},Error message is {1},current error count is {2}", err.GetType(), err.Message,deadLockCount);
                        
                        try
                        {
                            // Rollback runs before the error is classified, so the next pass
                            // starts without an open transaction.
                            tran.Rollback();
                        }
                        catch (InvalidOperationException err1)
                        {
                            rollBackCount++;
                            Trace.TraceError("RollBack error occured! Type of error is {0},Error message is {1}", err1.GetType(), err1.Message);                            
                            //if higher than 3 then throw error
                            if (rollBackCount > 3)
                            {
                                throw err;
                            }
                        }
                        catch (Exception rollbackErr)
                        {
                            
                            // Any rollback failure other than InvalidOperationException is logged
                            // and rethrown, ending the retries at once.
                            Trace.TraceError("RollBack error occured! Type of error is {0},Error message is {1}", rollbackErr.GetType(), rollbackErr.Message);                            

                            if (rollbackErr.GetType().Name == "COMException")
                            {
                                Trace.TraceError("Rollback in sqlbulkcpy count"
                                    + deadLockCount.ToString()
                                    + " exception --> rollback "
                                    + ((COMException)rollbackErr).ToString());
                            }
                            else
                                Trace.TraceError("Non deadlock SQL error. Rollback in sqlbulkcpy count"
                                    + deadLockCount.ToString() + " exception --> rollback "
                                    + rollbackErr.ToString());

                            if (rollbackErr.GetType().Name == "SqlException")
                            {
                                Trace.TraceError("SQL error::  {0} n={1}, error={2}",
                                    ((SqlException)rollbackErr).Number, 
                                    deadLockCount.ToString(), 
                                    ((SqlException)rollbackErr).ToString());

                            }
                            throw rollbackErr;
                        }
                        
                        // Classifies the original error: SQL error 1205 is only logged and may be
                        // retried, while 1105 is rethrown immediately.
                        if (err.GetType().Name == "SqlException")
                        {
                            Trace.TraceError("In bulkcopy. Exception SQL=  " + deadLockCount.ToString()
                                + " exception --> rollback " + ((SqlException)err).ToString()
                                + " Error num= " + ((SqlException)err).Number);


                            if (((SqlException)err).Number == 1205)
                            {
                                Trace.TraceError("Deadlock recorded. n=" + deadLockCount.ToString());
                            }
                            if (((SqlException)err).Number == 1105)
                            {
                                Trace.TraceError("There is no enough free space on corresponding disk. SQL error " + ((SqlException)err).ToString());
                                throw err;
                            }

                        }
                        // With deadlockErrorCount 3: failures 1 and 2 are SqlExceptions, so the
                        // loop repeats; failure 3 makes deadLockCount 3, which is not below the
                        // limit, so it is rethrown. A non-SQL error is rethrown on its first
                        // occurrence.
                        if (err.GetType().Name == "SqlException")
                        {
                            //try to process again,
                          if (deadLockCount >= deadlockErrorCount)
                          throw err;
                        }
                        else
                        {
                            //some unknown exception again throw error
                            throw err;
                            
                        }
                    }
                    finally
                    {
                        // The bulk copy object is disposed after every pass; the next pass creates
                        // a new one.
                        if (sbc != null)
                            ((IDisposable)sbc).Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Second name for OperationTimeout, backed by the same field.
        /// </summary>
        public int BulkCopyTimeout
        {
            get
            {
                return _CommandTimeout;
            }
            set
            {
                _CommandTimeout = value;
            }
        }
        /// <summary>
        /// Applied to SqlBulkCopy.BatchSize on each attempt.
        /// </summary>
        public int BatchSize
        {
            get
            {
                return _BatchSize;
            }
            set
            {
                _BatchSize = value;
            }

        }

        /// <summary>
        /// Retry limit compared with the failure count in WriteToDatabase; a value of 1 or less
        /// makes the first SQL error final.
        /// </summary>
        public int DeadLockErrorCount
        {
            get {
                return deadlockErrorCount;

            }
            set
            {
                deadlockErrorCount = value;
            }
        }

        public bool DeleteOldRecs
        {
            get
            {
                return _DeleteOldRecs;
            }

            set
            {
                _DeleteOldRecs = value;
            }
        }

        public int StoreRecDays
        {
            get
            {
                return _StoreRecDays;
            }

            set
            {
                _StoreRecDays = value;
            }
        }

        public int StoreRecBlockSize
        {
            get { return _StoreRecBlockSize; }
            set { _StoreRecBlockSize = value; }
        }



       #endregion

    }

    /// <summary>
    /// Connection string format whose placeholders take, in order, the server, database, user id
    /// and password; integrated security is off, so the given credentials are used.
    /// </summary>
    public static class SQLProvider
    {
        public static string sProvider = @"Data Source={0};Initial Catalog={1};Integrated Security=False;User Id={2};Password={3}";

    }
}
