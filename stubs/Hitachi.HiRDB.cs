// Stand-in for Hitachi.HiRDB: the members ii_sql2h_l calls, handing on to PostgreSQL through Npgsql. "PDHOST", "userid"
// and "password" give host, user and password; the provider names no database, so the one of the account
// I_<system>_<R|T> is used (i_<system>). Errors carry the HiRDB SQLCODE of the same case as ErrorCode.
using System;
using Npgsql;

namespace Hitachi.HiRDB
{
    public class HiRDBConnection : ii_stubs.pg_connection_l
    {
        protected override string pg_connection_s(string si)
        {
            string user_s = value_s(si, "userid");
            int i = user_s.LastIndexOf('_');
            return pg_s(value_s(si, "PDHOST"), i > 0 ? user_s.Substring(0, i) : user_s, user_s, value_s(si, "password"), si);
        }

        internal override Exception error_n(NpgsqlException e_ni)
        {
            return new HiRDBException(e_ni.Message, sqlcode_i(e_ni), e_ni);
        }
    }

    public class HiRDBException : Exception
    {
        public int ErrorCode { get; private set; }
        internal HiRDBException(string message_si, int error_code_ii, Exception inner_ni) : base(message_si, inner_ni)
        {
            ErrorCode = error_code_ii;
        }
    }
}
