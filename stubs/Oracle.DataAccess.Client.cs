// Stand-in for Oracle.DataAccess.Client (ODP.NET): the members ii_sql2o_l calls, handing on to PostgreSQL through
// Npgsql. HOST and SERVICE_NAME of the Oracle descriptor give the PostgreSQL host and database; errors come back as
// "ORA-nnnnn: text" with the ORA number of the same case, so the provider's own error reading runs.
using System;
using System.Data;
using Npgsql;

namespace Oracle.DataAccess.Client
{
    public class OracleConnection : ii_stubs.pg_connection_l
    {
        protected override string pg_connection_s(string si)
        {
            return pg_s(value_s(si, "HOST"), value_s(si, "SERVICE_NAME"), value_s(si, "User ID"), value_s(si, "Password"), si);
        }

        internal override Exception error_n(NpgsqlException e_ni)
        {
            int ora_i;
            switch (sqlstate_s(e_ni))
            {
                case "42P01": ora_i = 942; break;      // table or view does not exist
                case "42P07": ora_i = 955; break;      // name is already used by an existing object
                case "23505": ora_i = 1; break;        // unique constraint violated
                case "42704": ora_i = 4043; break;     // object does not exist
                default: ora_i = 20000; break;
            }
            return new OracleException("ORA-" + ora_i.ToString("00000") + ": " + e_ni.Message, e_ni);
        }

        public new OracleCommand CreateCommand()
        {
            OracleCommand c = new OracleCommand();
            c.Connection = this;
            return c;
        }

        public new OracleTransaction BeginTransaction()
        {
            return new OracleTransaction(pg_n.BeginTransaction());
        }
    }

    public class OracleCommand : IDisposable
    {
        private NpgsqlCommand pg_n = new NpgsqlCommand();
        private OracleConnection connection_n;
        private OracleTransaction transaction_n;

        public string CommandText { get { return pg_n.CommandText; } set { pg_n.CommandText = value; } }
        public int CommandTimeout { get { return pg_n.CommandTimeout; } set { pg_n.CommandTimeout = value; } }
        // LONG columns do not exist on PostgreSQL: kept only so the provider can set it
        public int InitialLONGFetchSize { get; set; }
        public OracleConnection Connection
        {
            get { return connection_n; }
            set { connection_n = value; pg_n.Connection = value == null ? null : value.pg_n; }
        }
        public OracleTransaction Transaction
        {
            get { return transaction_n; }
            set { transaction_n = value; pg_n.Transaction = value == null ? null : value.pg_n; }
        }

        public IDataReader ExecuteReader()
        {
            try { return pg_n.ExecuteReader(); } catch (NpgsqlException e) { throw connection_n.error_n(e); }
        }

        public void Dispose() { pg_n.Dispose(); }
    }

    public class OracleTransaction
    {
        internal NpgsqlTransaction pg_n;
        internal OracleTransaction(NpgsqlTransaction pg_ni) { pg_n = pg_ni; }
        public void Commit() { pg_n.Commit(); }
        public void Rollback() { pg_n.Rollback(); }
    }

    public class OracleException : Exception
    {
        public OracleException(string message_si, Exception inner_ni) : base(message_si, inner_ni) { }
    }
}
