// Stand-in for IBM.Data.DB2: the members ii_sql2i_l calls, handing on to PostgreSQL through Npgsql. "Server=host:port"
// gives the host and "Database=I_<system>" the database; errors carry the DB2 SQLCODE of the same case as NativeError.
using System;
using System.Collections.Generic;
using Npgsql;

namespace IBM.Data.DB2
{
    public class DB2Connection : ii_stubs.pg_connection_l
    {
        protected override string pg_connection_s(string si)
        {
            return pg_s(value_s(si, "Server").Split(':')[0], value_s(si, "Database"), value_s(si, "User ID"), value_s(si, "Password"), si);
        }

        internal override Exception error_n(NpgsqlException e_ni)
        {
            return new DB2Exception(e_ni.Message, sqlcode_i(e_ni), e_ni);
        }
    }

    public class DB2Error
    {
        public int NativeError { get; private set; }
        internal DB2Error(int native_error_ii) { NativeError = native_error_ii; }
    }

    public class DB2ErrorCollection
    {
        private List<DB2Error> error_a = new List<DB2Error>();
        internal void add_v(DB2Error e_ni) { error_a.Add(e_ni); }
        public int Count { get { return error_a.Count; } }
        public DB2Error this[int i] { get { return error_a[i]; } }
    }

    public class DB2Exception : Exception
    {
        public DB2ErrorCollection Errors { get; private set; }
        internal DB2Exception(string message_si, int native_error_ii, Exception inner_ni) : base(message_si, inner_ni)
        {
            Errors = new DB2ErrorCollection();
            Errors.add_v(new DB2Error(native_error_ii));
        }
    }
}
