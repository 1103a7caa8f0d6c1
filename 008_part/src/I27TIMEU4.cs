/*
 * Declares three internal delegate types: two take a single int named commit_ii, and one takes an
 * ArrayList plus eight strings and returns an int.
 */
using System.Collections;
using Oracle.DataAccess.Client;

internal delegate void close_v(int commit_ii);
internal delegate int SqlExecuteHandler(ArrayList data_ai
    , string command_si
    , string user_id_si
    , string passwd_si
    , string sql_si
    , string file_si
    , string add_si
    , string encode_si
    , string login_si);
internal delegate void transaction_v(int commit_ii);
