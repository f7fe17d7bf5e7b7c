// Stand-in for System.Data.OleDb (Mono's throws NotImplementedException): the OracleClient stand-in
// under OleDb names, over SQLite. Compiled into the web project; Provider=... in the connection string is ignored.
using System.Data.Common;
using System.Data.OracleClient;

namespace System.Data.OleDb
{
    internal class OleDbConnection : OracleConnection
    {
        public OleDbConnection(string connectionString) : base(connectionString) { }

        public new OleDbTransaction BeginTransaction() { return (OleDbTransaction)BeginDbTransaction(IsolationLevel.Unspecified); }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) { return new OleDbTransaction(this); }

        public new OleDbCommand CreateCommand() { return (OleDbCommand)CreateDbCommand(); }

        protected override DbCommand CreateDbCommand() { return new OleDbCommand(null, this); }
    }

    internal class OleDbTransaction : OracleTransaction
    {
        public OleDbTransaction(OleDbConnection connection) : base(connection) { }
    }

    internal class OleDbCommand : OracleCommand
    {
        public OleDbCommand(string sql, OleDbConnection conn) : base(sql, conn) { }

        public OleDbCommand(string sql, OleDbConnection conn, OleDbTransaction tran) : base(sql, conn, tran) { }
    }
}
