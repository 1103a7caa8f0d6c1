// Shared part of the stand-ins in stubs/: a connection and command that hand every call on to PostgreSQL through
// Npgsql, each library's file giving its connection-string reading and its own exception.
using System;
using System.Data;
using System.Text.RegularExpressions;
using Npgsql;

namespace ii_stubs
{
    public abstract class pg_connection_l : IDbConnection
    {
        internal NpgsqlConnection pg_n = new NpgsqlConnection();
        private string connection_s = "";

        // The library's connection string as Npgsql's: host, database and user (lower case, as PostgreSQL folds
        // names), password, timeout; the library's own port is not PostgreSQL's, so Npgsql's default is kept.
        protected abstract string pg_connection_s(string si);
        // An error of PostgreSQL as the library's exception, its code taken from the SQLSTATE.
        internal abstract Exception error_n(NpgsqlException e_ni);

        public string ConnectionString
        {
            get { return connection_s; }
            set { connection_s = value; pg_n.ConnectionString = pg_connection_s(value); }
        }
        public int ConnectionTimeout { get { return pg_n.ConnectionTimeout; } }
        public string Database { get { return pg_n.Database; } }
        public ConnectionState State { get { return pg_n.State; } }
        public void Open() { try { pg_n.Open(); } catch (NpgsqlException e) { throw error_n(e); } }
        public void Close() { pg_n.Close(); }
        public void ChangeDatabase(string si) { pg_n.ChangeDatabase(si); }
        public IDbTransaction BeginTransaction() { return pg_n.BeginTransaction(); }
        public IDbTransaction BeginTransaction(IsolationLevel il) { return pg_n.BeginTransaction(il); }
        public IDbCommand CreateCommand() { return new pg_command_l(this); }
        public void Dispose() { pg_n.Dispose(); }

        // A value of the connection string; one in '..' or ".." (DB2, HiRDB) comes without its quotes.
        internal static string value_s(string connection_si, string key_si)
        {
            Match m = Regex.Match(connection_si, @"(^|[;(\s])" + Regex.Escape(key_si) + @"\s*=\s*('(?:[^']|'')*'|""[^""]*""|[^;)]*)", RegexOptions.IgnoreCase);
            string v = m.Success ? m.Groups[2].Value.Trim() : "";
            if (v.Length > 1 && v[0] == '\'' && v[v.Length - 1] == '\'') return v.Substring(1, v.Length - 2).Replace("''", "'");
            if (v.Length > 1 && v[0] == '"' && v[v.Length - 1] == '"') return v.Substring(1, v.Length - 2);
            return v;
        }

        internal static string pg_s(string host_si, string database_si, string user_si, string password_si, string connection_si)
        {
            NpgsqlConnectionStringBuilder b = new NpgsqlConnectionStringBuilder();
            b.Host = host_si == "" ? "localhost" : host_si;
            if (database_si != "") b.Database = database_si.ToLower();
            b.Username = user_si.ToLower();
            b.Password = password_si;
            int timeout;
            if (int.TryParse(value_s(connection_si, "Connect Timeout"), out timeout) && timeout > 0) b.Timeout = Math.Min(timeout, 1024);
            return b.ConnectionString;
        }

        internal static string sqlstate_s(NpgsqlException e_ni)
        {
            PostgresException p = e_ni as PostgresException;
            return p == null ? "" : p.SqlState;
        }

        // The SQLCODE that DB2 and HiRDB give for the same case: -204 not found, -601 exists, -803 duplicate key.
        internal static int sqlcode_i(NpgsqlException e_ni)
        {
            switch (sqlstate_s(e_ni))
            {
                case "42P01": case "42704": case "42883": case "3F000": return -204;
                case "42P07": case "42710": case "42P06": return -601;
                case "23505": return -803;
                default: return -1;
            }
        }
    }

    public class pg_command_l : IDbCommand
    {
        private NpgsqlCommand pg_n = new NpgsqlCommand();
        private pg_connection_l connection_n;

        public pg_command_l(pg_connection_l connection_ni) { Connection = connection_ni; }

        public string CommandText { get { return pg_n.CommandText; } set { pg_n.CommandText = value; } }
        public int CommandTimeout { get { return pg_n.CommandTimeout; } set { pg_n.CommandTimeout = value; } }
        public CommandType CommandType { get { return pg_n.CommandType; } set { pg_n.CommandType = value; } }
        public IDbConnection Connection
        {
            get { return connection_n; }
            set { connection_n = (pg_connection_l)value; pg_n.Connection = connection_n == null ? null : connection_n.pg_n; }
        }
        public IDataParameterCollection Parameters { get { return pg_n.Parameters; } }
        public IDbTransaction Transaction { get { return pg_n.Transaction; } set { pg_n.Transaction = (NpgsqlTransaction)value; } }
        public UpdateRowSource UpdatedRowSource { get { return pg_n.UpdatedRowSource; } set { pg_n.UpdatedRowSource = value; } }
        public void Cancel() { pg_n.Cancel(); }
        public IDbDataParameter CreateParameter() { return pg_n.CreateParameter(); }
        public void Prepare() { pg_n.Prepare(); }
        public void Dispose() { pg_n.Dispose(); }
        public int ExecuteNonQuery() { try { return pg_n.ExecuteNonQuery(); } catch (NpgsqlException e) { throw connection_n.error_n(e); } }
        public object ExecuteScalar() { try { return pg_n.ExecuteScalar(); } catch (NpgsqlException e) { throw connection_n.error_n(e); } }
        public IDataReader ExecuteReader() { return ExecuteReader(CommandBehavior.Default); }
        public IDataReader ExecuteReader(CommandBehavior behavior)
        {
            try { return pg_n.ExecuteReader(behavior); } catch (NpgsqlException e) { throw connection_n.error_n(e); }
        }
    }
}
