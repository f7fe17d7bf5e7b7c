// Stand-in for System.Data.OracleClient: connection and transaction over SQLite (Mono.Data.Sqlite).
using System.Data.Common;
using Mono.Data.Sqlite;

namespace System.Data.OracleClient
{
    /// <summary>Opens the SQLite file named by "Data Source" (other keys such as Provider are ignored).</summary>
    public class OracleConnection : DbConnection
    {
        private string connectionString;

        internal SqliteConnection Inner { get; } = new SqliteConnection();

        public OracleConnection() { }

        public OracleConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString
        {
            get { return connectionString; }
            set
            {
                connectionString = value;
                var cs = new DbConnectionStringBuilder { ConnectionString = value ?? "" };
                object arquivo;
                cs.TryGetValue("Data Source", out arquivo);
                Inner.ConnectionString = "Data Source=" + arquivo + ";Version=3";
            }
        }

        public override string Database { get { return Inner.Database; } }
        public override string DataSource { get { return Inner.DataSource; } }
        public override string ServerVersion { get { return Inner.ServerVersion; } }
        public override ConnectionState State { get { return Inner.State; } }

        public override void ChangeDatabase(string databaseName) { throw new NotSupportedException(); }

        public override void Open()
        {
            Inner.Open();
            using (var cmd = Inner.CreateCommand())
            {
                cmd.CommandText = "PRAGMA foreign_keys = ON";
                cmd.ExecuteNonQuery();
            }
        }

        public override void Close() { Inner.Close(); }

        public new OracleTransaction BeginTransaction() { return (OracleTransaction)BeginDbTransaction(IsolationLevel.Unspecified); }

        /// <summary>
        /// isolationLevel is ignored, so every transaction starts with SQLite's default, where
        /// OracleClient applies the requested ReadCommitted or Serializable level.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return new OracleTransaction(this); }

        public new OracleCommand CreateCommand() { return (OracleCommand)CreateDbCommand(); }

        protected override DbCommand CreateDbCommand() { return new OracleCommand { Connection = this }; }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public class OracleTransaction : DbTransaction
    {
        private readonly DbConnection connection;

        internal SqliteTransaction Inner { get; }

        protected internal OracleTransaction(OracleConnection connection)
        {
            this.connection = connection;
            Inner = connection.Inner.BeginTransaction();
        }

        // Null once the transaction is committed or rolled back.
        protected override DbConnection DbConnection { get { return Inner.Connection == null ? null : connection; } }
        public override IsolationLevel IsolationLevel { get { return Inner.IsolationLevel; } }
        public override void Commit() { Inner.Commit(); }
        public override void Rollback() { Inner.Rollback(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
