/*
 * Describes a callback that takes an ArrayList and eight strings and returns an integer.
 */
using System.Collections;

internal delegate int sql(ArrayList data_ai, string command_si, string user_id_si, string passwd_si, string sql_si, string file_si, string add_si, string encode_si, string login_si);
