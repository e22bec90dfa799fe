/*
 * Opens a shared SqlConnection with retries. A broken connection is closed and reopened, a
 * connection in any other non-closed state is left as is, and failures are retried after a pause
 * read from TimeoutSqlConnectionRegistryReader.
 */
using System;
using System.Data.SqlClient;
using System.Threading;
using System.Diagnostics;


namespace sessioninterfaces.SRSConfigurationReporting
{
    public class TimeoutOpenSqlConnection:IOpenConnectionOperation
    {
        SqlConnection connection;
        TimeoutSqlConnectionRegistryReader timeoutReader = new TimeoutSqlConnectionRegistryReader();
       


        public TimeoutOpenSqlConnection(SqlConnection connection)
        {
            this.connection = connection;
        }

 
        public void Open()
        {
            // Allows three attempts: with the default pause of 10000 ms, attempts 1 and 2 fail and
            // wait 10 seconds each, and a third failure is rethrown.
            int ConnectionErrorCount = 3;

            int connectionTimeout=timeoutReader.ConnectionTimeout;


            do
            {
                try
                {

                    // Closing a Broken connection moves it to Closed, so the next check can open
                    // it in the same pass.
                    if (connection.State == System.Data.ConnectionState.Broken)
                        connection.Close();
                    if (connection.State == System.Data.ConnectionState.Closed)
                        connection.Open();

                    break;
                }
                catch (Exception err)
                {
                    //normally should not be here
                    ConnectionErrorCount--;

                    Trace.TraceError("Open connection error. err={0} error message ={1}. current error count {2}", err.GetType(), err.Message,ConnectionErrorCount);
                    if (err is SqlException)
                        Trace.TraceError("error number is {0}",((SqlException)err).Number);
                    if (ConnectionErrorCount <=0)
                        throw (err);
                    else
                    {
                        // The value goes to Thread.Sleep, so it is in milliseconds; zero or a
                        // negative value skips the pause.
                        if (connectionTimeout > 0)
                            Thread.Sleep(connectionTimeout);
                    }
                }

            } while (true);

        }
    }
}
