// Stand-in for Fujitsu.Symfoware.Client: the members ii_sql2f_l calls, handing on to PostgreSQL through Npgsql.
// "Server" and "Database=I_<system>" give the host and database; errors carry the Symfoware number of the same case
// (-3101 not found, -3003 exists).
using System;
using System.Collections.Generic;
using Npgsql;

namespace Fujitsu.Symfoware.Client
{
    public class SymfowareConnection : ii_stubs.pg_connection_l
    {
        protected override string pg_connection_s(string si)
        {
            return pg_s(value_s(si, "Server"), value_s(si, "Database"), value_s(si, "User ID"), value_s(si, "Password"), si);
        }

        internal override Exception error_n(NpgsqlException e_ni)
        {
            int code_i = sqlcode_i(e_ni);
            return new SymfowareException(e_ni.Message, code_i == -204 ? -3101 : code_i == -601 ? -3003 : code_i, e_ni);
        }
    }

    public class SymfowareError
    {
        public string Message { get; private set; }
        public int Number { get; private set; }
        internal SymfowareError(string message_si, int number_ii) { Message = message_si; Number = number_ii; }
    }

    public class SymfowareErrorCollection
    {
        private List<SymfowareError> error_a = new List<SymfowareError>();
        internal void add_v(SymfowareError e_ni) { error_a.Add(e_ni); }
        public int Count { get { return error_a.Count; } }
        public SymfowareError this[int i] { get { return error_a[i]; } }
    }

    public class SymfowareException : Exception
    {
        public SymfowareErrorCollection Errors { get; private set; }
        internal SymfowareException(string message_si, int number_ii, Exception inner_ni) : base(message_si, inner_ni)
        {
            Errors = new SymfowareErrorCollection();
            Errors.add_v(new SymfowareError(message_si, number_ii));
        }
    }
}
