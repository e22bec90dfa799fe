/*
 * Builds database helpers whose operation timeout comes from the given timeout source, so plain
 * operations and bulk copies share one timeout value.
 */
using sessioninterfaces.SRSConfigurationReporting.TemeoutManagement;
using System.Data.SqlClient;

namespace sessioninterfaces.SRSConfigurationReporting
{
    public class DatabaseToolsFactory
    {
        public static DatabaseOperator GetDatabaseOperator(string provider,string connectionString, IDatabaseTimeout dbTimeout)
        {
            return new DatabaseOperator(provider, connectionString) { OperationTimeout = dbTimeout.OperationTimeout };
        }

        /// <summary>
        /// The connection is stored as given; opening it is left to
        /// SQLBulkCopyManager.WriteToDatabase.
        /// </summary>
        public static SQLBulkCopyManager GetBulkCopyManager(SqlConnection connection, IDatabaseTimeout dbTimeout)
        {
            return new SQLBulkCopyManager(connection) { OperationTimeout = dbTimeout.OperationTimeout };
        }
    }
}
