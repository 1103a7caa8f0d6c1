/*
 * Declares three delegate types: two void callbacks taking one int, and an int-returning handler
 * taking an ArrayList and eight strings.
 */
using System.Collections;
using System.Data.OleDb;

internal delegate void transaction_v(int commit_ii);
internal delegate void close_v(int commit_ii);
internal delegate int SqlCommandHandler(ArrayList data_ai,
  string command_si, string user_id_si, string passwd_si,
  string sql_si, string file_si, string add_si, string encode_si,
  string login_si);
