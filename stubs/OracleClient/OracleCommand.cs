// Stand-in for System.Data.OracleClient: command, parameters and data adapter over SQLite (Mono.Data.Sqlite).
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using Mono.Data.Sqlite;

namespace System.Data.OracleClient
{
    /// <summary>SQL uses ":NAME" placeholders; parameters are copied to the SQLite command on execution.</summary>
    public class OracleCommand : DbCommand
    {
        private readonly SqliteCommand inner = new SqliteCommand();
        private readonly OracleParameterCollection parameters = new OracleParameterCollection();
        private DbConnection connection;
        private DbTransaction transaction;

        public OracleCommand() { }

        public OracleCommand(string sql, OracleConnection conn) : this(sql, conn, null) { }

        public OracleCommand(string sql, OracleConnection conn, OracleTransaction tran)
        {
            CommandText = sql;
            Connection = conn;
            Transaction = tran;
        }

        public override string CommandText { get { return inner.CommandText; } set { inner.CommandText = value; } }
        public override int CommandTimeout { get { return inner.CommandTimeout; } set { inner.CommandTimeout = value; } }
        /// <summary>
        /// The setter drops its value and the getter always gives Text, so StoredProcedure, which
        /// OracleClient supports, has no effect.
        /// </summary>
        public override CommandType CommandType { get { return CommandType.Text; } set { } }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }

        public new OracleParameterCollection Parameters { get { return parameters; } }
        protected override DbParameterCollection DbParameterCollection { get { return parameters; } }

        protected override DbConnection DbConnection
        {
            get { return connection; }
            set
            {
                connection = value;
                inner.Connection = value is OracleConnection ? ((OracleConnection)value).Inner : value as SqliteConnection;
            }
        }

        // Accepts an OracleTransaction also when set through DbCommand.Transaction.
        protected override DbTransaction DbTransaction
        {
            get { return transaction; }
            set
            {
                transaction = value;
                inner.Transaction = value is OracleTransaction ? ((OracleTransaction)value).Inner : value as SqliteTransaction;
            }
        }

        protected override DbParameter CreateDbParameter() { return new OracleParameter(); }

        public override int ExecuteNonQuery() { return Preparar().ExecuteNonQuery(); }
        public override object ExecuteScalar() { return Preparar().ExecuteScalar(); }
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) { return Preparar().ExecuteReader(behavior); }

        public override void Prepare() { }
        public override void Cancel() { inner.Cancel(); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) inner.Dispose();
            base.Dispose(disposing);
        }

        private SqliteCommand Preparar()
        {
            inner.Parameters.Clear();
            // Only the name and Value reach SQLite; DbType, Size and Direction are ignored, so
            // Output and ReturnValue parameters are never filled back as OracleClient fills them.
            foreach (DbParameter p in parameters)
            {
                string nome = p.ParameterName ?? "";
                if (!nome.StartsWith(":")) nome = ":" + nome;
                inner.Parameters.Add(new SqliteParameter(nome, ValorSqlite(p.Value)));
            }
            return inner;
        }

        // null -> DBNull; whole decimals -> Int64, other decimals -> double; dates -> text 'yyyy-MM-dd HH:mm:ss'.
        private static object ValorSqlite(object valor)
        {
            if (valor == null) return DBNull.Value;
            if (valor is decimal)
            {
                decimal d = (decimal)valor;
                return d == decimal.Truncate(d) ? (object)decimal.ToInt64(d) : (double)d;
            }
            if (valor is DateTime) return ((DateTime)valor).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            return valor;
        }
    }

    public class OracleParameter : DbParameter
    {
        public OracleParameter() { }

        public OracleParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
        }

        public override DbType DbType { get; set; }
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; }
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }
        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;
        public override object Value { get; set; }
        public override void ResetDbType() { }
    }

    public class OracleParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> itens = new List<DbParameter>();

        public OracleParameter Add(OracleParameter parameter)
        {
            itens.Add(parameter);
            return parameter;
        }

        public OracleParameter AddWithValue(string name, object value) { return Add(new OracleParameter(name, value)); }

        public override int Add(object value)
        {
            itens.Add((DbParameter)value);
            return itens.Count - 1;
        }

        public override void AddRange(Array values)
        {
            foreach (object v in values) Add(v);
        }

        public override int Count { get { return itens.Count; } }
        public override object SyncRoot { get { return ((ICollection)itens).SyncRoot; } }
        public override bool IsFixedSize { get { return false; } }
        public override bool IsReadOnly { get { return false; } }
        public override bool IsSynchronized { get { return false; } }

        public override void Clear() { itens.Clear(); }
        public override bool Contains(object value) { return itens.Contains((DbParameter)value); }
        public override bool Contains(string value) { return IndexOf(value) >= 0; }
        public override void CopyTo(Array array, int index) { ((ICollection)itens).CopyTo(array, index); }
        public override IEnumerator GetEnumerator() { return itens.GetEnumerator(); }
        public override int IndexOf(object value) { return itens.IndexOf((DbParameter)value); }
        public override int IndexOf(string parameterName) { return itens.FindIndex(p => Nome(p) == Nome(parameterName)); }
        public override void Insert(int index, object value) { itens.Insert(index, (DbParameter)value); }
        public override void Remove(object value) { itens.Remove((DbParameter)value); }
        public override void RemoveAt(int index) { itens.RemoveAt(index); }
        public override void RemoveAt(string parameterName) { itens.RemoveAt(IndexOf(parameterName)); }

        protected override DbParameter GetParameter(int index) { return itens[index]; }
        protected override DbParameter GetParameter(string parameterName) { return itens[IndexOf(parameterName)]; }
        protected override void SetParameter(int index, DbParameter value) { itens[index] = value; }
        protected override void SetParameter(string parameterName, DbParameter value) { itens[IndexOf(parameterName)] = value; }

        private static string Nome(DbParameter p) { return Nome(p.ParameterName); }
        private static string Nome(string nome) { return (nome ?? "").TrimStart(':').ToUpperInvariant(); }
    }

    /// <summary>Fill(DataTable)/Fill(DataSet) through the select command (typed tables convert the SQLite values).</summary>
    public class OracleDataAdapter : DbDataAdapter
    {
        /// <summary>
        /// Only this constructor exists, where OracleClient also offers a parameterless one and
        /// ones taking SQL with a connection or a connection string.
        /// </summary>
        public OracleDataAdapter(OracleCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }
    }
}
