using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace sessioninterfaces.Tests
{
    /// <summary>
    /// A data provider, registered in App.config as "Recording", that stands in for the server:
    /// each executed command is recorded with its parameters, and each output parameter gets
    /// the next number. Like the server, it refuses a parameter given twice, and the command
    /// named in FailOn.
    /// </summary>
    public class RecordingDbFactory : DbProviderFactory
    {
        public static readonly RecordingDbFactory Instance = new RecordingDbFactory();
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> Calls = new List<KeyValuePair<string, Dictionary<string, object>>>();
        public static string FailOn;
        static int lastId;

        public override DbConnection CreateConnection() { return new Connection(); }
        public override DbCommand CreateCommand() { return new Command(); }
        public override DbParameter CreateParameter() { return new SqlParameter(); }
        public override DbDataAdapter CreateDataAdapter() { return new Adapter(); }

        class Adapter : DbDataAdapter { }

        class Connection : DbConnection
        {
            ConnectionState state = ConnectionState.Closed;
            public override string ConnectionString { get; set; }
            public override string Database { get { return string.Empty; } }
            public override string DataSource { get { return string.Empty; } }
            public override string ServerVersion { get { return string.Empty; } }
            public override ConnectionState State { get { return state; } }
            public override void Open() { state = ConnectionState.Open; }
            public override void Close() { state = ConnectionState.Closed; }
            public override void ChangeDatabase(string databaseName) { }
            protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { throw new NotSupportedException(); }
            protected override DbCommand CreateDbCommand() { return new Command(); }
        }

        class Command : DbCommand
        {
            // SqlCommand's collection holds the parameters, which are SqlParameters.
            readonly SqlCommand parameters = new SqlCommand();
            public override string CommandText { get; set; }
            public override int CommandTimeout { get; set; }
            public override CommandType CommandType { get; set; }
            public override bool DesignTimeVisible { get; set; }
            public override UpdateRowSource UpdatedRowSource { get; set; }
            protected override DbConnection DbConnection { get; set; }
            protected override DbTransaction DbTransaction { get; set; }
            protected override DbParameterCollection DbParameterCollection { get { return parameters.Parameters; } }
            public override void Cancel() { }
            public override void Prepare() { }
            protected override DbParameter CreateDbParameter() { return new SqlParameter(); }
            protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { ExecuteNonQuery(); return new DataTable().CreateDataReader(); }
            public override object ExecuteScalar() { ExecuteNonQuery(); return null; }

            public override int ExecuteNonQuery()
            {
                if (DbConnection.State != ConnectionState.Open) throw new InvalidOperationException("The connection is closed.");
                if (CommandText == FailOn) throw new InvalidOperationException("The command failed.");
                Dictionary<string, object> values = new Dictionary<string, object>();
                foreach (DbParameter p in Parameters)
                {
                    if (values.ContainsKey(p.ParameterName)) throw new InvalidOperationException(p.ParameterName + " is given twice.");
                    if (p.Direction == ParameterDirection.Output) p.Value = ++lastId;
                    values[p.ParameterName] = p.Value;
                }
                Calls.Add(new KeyValuePair<string, Dictionary<string, object>>(CommandText, values));
                return 1;
            }
        }
    }
}
