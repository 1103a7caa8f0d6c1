/*
 * Runs SQL against a Firebird database and returns each cell either as a string added to a
 * caller's list or as delimited lines written through ii_write_l. One connection, command, reader
 * and at most one transaction are kept across calls. ExecuteCommand opens the connection on first
 * use, reconnects when the user or restore name changes, handles BEGIN TRAN, COMMIT and ROLLBACK
 * itself, and otherwise walks every result set cell by cell. Apart from the login command path,
 * each return passes through fin, directly or via error. close_v ends the transaction and the
 * connection.
 */
using System;
using System.Collections;
using System.Data;
using FirebirdSql.Data.FirebirdClient;
public class ii_sql2d_l
{
/// <summary>
/// Set ON once Connection_n has been opened and a command created, and set back to OFF only by
/// close_v.
/// </summary>
private int sql2_sw_sql = 0;		//  0:NOT_OPEN
/// <summary>
/// Becomes 1 when BEGIN TRAN starts Transaction_n and returns to 0 in transaction.
/// </summary>
private int sql2_sw_transaction = 0;		//  0:NOT
private int SQL2_OFF = 0;
private int SQL2_ON = 1;
private string sql2_user_id_s = "";
/// <summary>
/// Holds the line being built in file mode; it is emptied at the start of each row.
/// </summary>
private string sql2_out_s;
private string sql2_restore_db_s = "";
private string sql2_connection1_s = "";
private string sql2_connection2_s = "";
private int sql2_column;
private int sql2_sw_file;		//  (0は非出力)
private IDbConnection Connection_n;
private IDbCommand Command_n;
private IDbTransaction Transaction_n;
private IDataReader DataReader_n;
private ii_z_l sql2_z_n;
private ii_z_mt_l sql2_z_mt_n;
private ii_write_l sql2_write_n;
/// <summary>
/// Cells whose provider type name is in this list are read with GetDateTime and formatted by
/// date_time_s rather than by ToString.
/// </summary>
private string[] dbtype_sx = {"date","date_time","timestamp","timestamp with time zone","timestamptz",
              "DATE","DATETIME","TIMESTAMP",
              "DBTYPE_DATE","DBTYPE_DBDATE","DBTYPE_DBTIME","DBTYPE_DBTIMESTAMP","DBTYPE_FILETIME"};
/// <summary>
/// Result of the current call: reset to 0 on entry, set to SW_ERROR by error, and returned by fin.
/// </summary>
private int sql2_rc = 0;
/// <summary>
/// Labels the step in progress, so a non-provider exception message says where it failed.
/// </summary>
private string exception_s = "";
/// <summary>
/// SQL text used for tracing and error reports; after a "???" marker it carries add_si but not the
/// value of password_s.
/// </summary>
private string sql_trace_s = "";
public ii_sql2d_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
{
sql2_z_n      = z_ni;
sql2_z_mt_n   = z_mt_ni;
sql2_write_n  = new ii_write_l(sql2_z_n);
this.Connection_n = new FbConnection();
//**************************************************************
if (SQL2_OFF != sql2_sw_sql                         )  close_v(sql2_z_n.COMMIT);
//**************************************************************
sql2_connection1_s = "Server=" + sql2_z_n.server_name_s + ";";
// Slash if the instance starts with one, else backslash: instance "/data" and system "AB" give
// Database=/data/I/DATABASE_DAT_D/I_AB, to which ExecuteCommand appends the restore name and
// ".FDB".
string debug_folder  = "\\";
if (sql2_z_n.equal_b(sql2_z_n.substring_s(sql2_z_n.instance_s, 0, 1), "/")) debug_folder = "/";
sql2_connection1_s = sql2_connection1_s + "Database=" + sql2_z_n.instance_s + debug_folder + "I" + debug_folder + "DATABASE_DAT_D" + debug_folder + "I_" + sql2_z_n.system_s;
// Appended after the restore name, so that name becomes part of the file name just before .FDB.
sql2_connection2_s = ".FDB;connect timeout=" + sql2_z_n.timeout_connect + ";Charset=UTF8;";
sql2_sw_sql        = SQL2_OFF;
}
//**************************  ExecuteCommand(...)  **********************************
public int ExecuteCommand(ArrayList data_ai, string command_si, string user_id_si, string passwd_si, string sql_si, string file_si, string add_si, string encode_si, string login_si)
{
sql2_rc = 0;
sql2_z_n.db_cancel    = -1;
sql2_z_n.db_error_s   = "";
sql2_z_n.db_i_error_s = "";
try
{
// Only the "SQL" command empties data_ai; other commands append to whatever the caller passed in.
if (sql2_z_n.equal_b(command_si, "SQL"))
	sql2_z_n.clear_v(data_ai);
//user_id_si
if (SQL2_OFF != sql2_sw_sql && (!sql2_z_n.equal_b(user_id_si, sql2_user_id_s)
   || (sql2_z_n.equal_b(sql2_z_n.db_c, 'I', 'D') && !sql2_z_n.equal_b(sql2_z_mt_n.restore_db_s, sql2_restore_db_s)))) {
	close_v(sql2_z_n.COMMIT, "(CHANGE USER)");
}
sql_trace_s = sql_si + (sql2_z_n.equal_b(login_si, "") ? "" : "???" + add_si);
sql2_user_id_s = user_id_si;
//【RESTORE DB】
if (sql2_z_n.equal_b(sql2_z_n.db_c, 'I','D')) {
	// The session value is taken over and emptied, so a restore name applies to one call; the next
	// call sees an empty value, which differs and forces another reconnect.
	sql2_restore_db_s          = sql2_z_mt_n.restore_db_s;
	sql2_z_mt_n.restore_db_s   = "";
}
sql2_z_mt_n.trace_v(0, ":sql(" + (sql2_z_n.equal_b(sql2_restore_db_s, "") ? ""
   : "[RESTORE_DB=" + sql2_restore_db_s + "]") + sql2_user_id_s + ")" + sql_trace_s);
//login_si
//++++++++++++++  sycomand(...)  ++++++++++++++++++++
if (!sql2_z_n.equal_b(login_si, "")     &&        sql2_z_n.equal_b(sql2_z_n.db_c,      'I')) {
	// With a login name and db_c 'I', the text is run through command rather than as SQL: on os_c
	// 'W' as one line with the password inserted, otherwise as sql_si followed by command2 with
	// the password passed separately; the result is returned without fin.
	if ('W' == sql2_z_n.os_c) {
		return sql2_z_n.command(            sql_si + sql2_z_mt_n.password_s(login_si) + add_si);
	} else {
		sql2_z_n.command(            sql_si                                                );
		return sql2_z_n.command2(                   add_si, sql2_z_mt_n.password_s(login_si));
	}
}
string connection2_s = sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s;
//sql
if (SQL2_OFF == sql2_sw_sql) {
	// passwd_si is read only here; while the connection stays open, later passwords are ignored.
	connection2_s = connection2_s + "User ID=" + sql2_user_id_s + ";Password=" + passwd_si
     + ";";
	exception_s = "ConnectionString";
	Connection_n.ConnectionString =     connection2_s;
	exception_s = "Open()";
	Connection_n.Open();
	exception_s = "CreateComand()";
	Command_n = Connection_n.CreateCommand();
	Command_n.CommandTimeout = sql2_z_n.timeout_sql;
	sql2_sw_sql = SQL2_ON;
}
//command_si
if (sql2_z_n.starts_with_b(command_si, "FILE")) {
	sql2_sw_file =                   SQL2_ON;
	// The writer is opened on every file-mode call; if opening fails the SQL is not run.
	if (!sql2_write_n.open_b(file_si, add_si, encode_si)) return  error(sql_si);
} else
	sql2_sw_file =                   SQL2_OFF;
//sql_si
string s_s = sql2_z_n.upper_s(sql_si);
// "begin   tran" is upper-cased, the scan from index 6 stops at index 8, and the rest starts with
// TRAN. Other BEGIN text is executed as normal SQL, and a BEGIN TRAN inside an active transaction
// only returns.
if (sql2_z_n.starts_with_b(s_s, "BEGIN ")) {
	int index2;
	for (index2 = 6                    ; sql2_z_n.length(sql_si) > index2; index2++) {
		if (' ' != sql2_z_n.get_c(sql_si, index2))                     break;
	}
	if (sql2_z_n.starts_with_b(    sql2_z_n.substring_s(s_s,index2),"TRAN")) {
		if (0 == sql2_sw_transaction) {
			sql2_z_mt_n.trace_v(0, ":#####(BEGIN TRANSACTION)#####:");
			exception_s = "BeginTransaction()";
			Transaction_n = Connection_n.BeginTransaction();
				 // Enlisting the command makes later statements on it run inside this transaction.
				 Command_n.Transaction = Transaction_n;
			sql2_sw_transaction = 1;
		}
		return    fin();
	}
}
// The keyword needs a following space; a bare "COMMIT" goes to the database as ordinary SQL.
if (sql2_z_n.starts_with_b(s_s, "COMMIT ")) {
	if (0 != transaction(sql2_z_n.COMMIT, "")) return error(sql_si);
	return    fin();
} else if (sql2_z_n.starts_with_b(    s_s, "ROLLBACK ")) {
	if (0 != transaction(sql2_z_n.ROLLBACK, "")) return error(sql_si);
	return    fin();
}
//============  sql execute  ==========
sql2_z_n.sql_old_s = sql2_z_n.sql_s;
sql2_z_n.sql_s     =     sql_si;
// The executed text includes the password_s value, while sql_s keeps only sql_si.
Command_n.CommandText =     sql_si + (sql2_z_n.equal_b(login_si, "") ? ""
             : sql2_z_mt_n.password_s(login_si) + add_si);
Command_n.Connection = Connection_n;
exception_s = "ExecuteReader()";
DataReader_n = Command_n.ExecuteReader();
sql2_z_n.db_record_cnt =     sql2_z_n.db_column_cnt = sql2_z_n.db_affected_cnt = 0;
sql2_z_n.db_error_s = "";
sql2_z_n.db_i_error_s = "";
// One loop pass handles one cell: FIELD_COUNT reads result-set metadata, READ fetches a row, SETX
// skips both. Two columns and one row take four passes: metadata and row with cell 0, cell 1, back
// to READ, then Read fails and NextResult ends.
const int FIELD_COUNT = 0;
const int READ = 1;
const int SETX = 2;
int sw_run =     FIELD_COUNT;
sql2_z_n.db_column_cnt =     0;
int data_column_cnt = 0;
bool sw;
for ( ; ; ) {
	if (sw_run <= FIELD_COUNT) {//sw_run
		sql2_z_n.db_column_cnt =     DataReader_n.FieldCount;
		// The first result set fixes the column count, so a later set with a different count ends
		// the call with an error.
		if (0 == data_column_cnt) data_column_cnt = sql2_z_n.db_column_cnt;
		else if (data_column_cnt != sql2_z_n.db_column_cnt) {
			sql2_z_n.err_s = "column count error (" + data_column_cnt + "!=" + sql2_z_n.db_column_cnt
			               + ")";
			return error(sql_si);
		}
		exception_s = "getGetName(...)";
		sql2_z_n.db_cancel  = -1;
		// db_cancel ends as the index of the last column named Z_CANCEL in any letter case, or -1.
		for (int ii = 0; ii<sql2_z_n.db_column_cnt; ii++) if (sql2_z_n.equal_b(sql2_z_n.upper_s(DataReader_n.GetName(ii)), "Z_CANCEL")) sql2_z_n.db_cancel = ii;
		// Negative RecordsAffected counts as 0; the total is summed over all result sets.
		sql2_z_n.db_affected_cnt += (0 > DataReader_n.RecordsAffected)? 0 : DataReader_n.RecordsAffected;
	}
	exception_s = "Read()";
	if (sw_run <= READ) {
		// Checked before each Read against rows counted over all result sets: with sql_limit 2 the
		// call returns after the second row without reading a third.
		if (0 != sql2_z_n.sql_limit && sql2_z_n.sql_limit <= sql2_z_n.db_record_cnt) return fin();
		sw = DataReader_n.Read();
		if (!sw) {
			exception_s = "NextResult()";
			if (DataReader_n.NextResult()) {
				sw_run      =     FIELD_COUNT;
				continue;
			} else
				return fin();
		}
		sql2_z_n.db_record_cnt += 1;
		sql2_column                 =     0;
		sql2_out_s = "";
	}

	if (sql2_column >= sql2_z_n.db_column_cnt) {
		sw_run = READ;
		continue;
	}
	string cell_s;
	if (DataReader_n.IsDBNull(sql2_column)) {
		cell_s = "";
	} else {
		// A type named DATE keeps only the first eight characters of the formatted value.
		if (-1 != sql2_z_n.index(dbtype_sx, DataReader_n.GetDataTypeName(sql2_column))) {
			cell_s     =     sql2_z_n.date_time_s(DataReader_n.GetDateTime(sql2_column), 0);
			if (sql2_z_n.equal_b(DataReader_n.GetDataTypeName(sql2_column), "DATE")) cell_s = sql2_z_n.substring_s(cell_s, 0, 8);
		}
		else {
			cell_s     =     sql2_z_n.trim_end_s(DataReader_n.GetValue(sql2_column).ToString());
			// ToString of a byte array yields its type name, which is how binary values are
			// detected; each byte's text is then appended with no separator.
			if (sql2_z_n.equal_b(cell_s, "System.Byte[]")) {
				cell_s              =     "";
				byte[] byte_ax      =     (byte[]) DataReader_n.GetValue(sql2_column);
				for (int ii = 0; ii<sql2_z_n.length(byte_ax); ii++) {
					cell_s              =     cell_s + sql2_z_n.to_string_s(    byte_ax[ii]);
				}
			}
		}
	}//cell_s
	++sql2_column;
	//++++++++++++++++++++++++++write_file(...)++++++++++++++++++++
	if (SQL2_OFF == sql2_sw_file) {
		sql2_z_n.add_v(data_ai,     cell_s);
		sw_run = SETX;
	} else {
		ii_zz_l zz      =     new ii_zz_l();
		// csv_out_s formats the cell and sets zz.s, which is added between columns; at the last
		// column the whole line is written and a write failure ends in error.
		sql2_out_s                           += sql2_z_n.csv_out_s(zz, cell_s, file_si);
		if (sql2_column != sql2_z_n.db_column_cnt)
			sql2_out_s = sql2_out_s + zz.s;
		else {
			if (!sql2_write_n.write_b(sql2_out_s)) return error(sql_si);
		}
		sw_run = SETX;
	}
}//for

}//try
catch (FbException e) {
	// Provider errors are parsed into codes; any other exception is reported with the step label
	// from exception_s.
	sql_error(e);
	return error(sql_trace_s);
}
catch (System.Exception e) {
	sql2_z_n.err_s = exception_s + ":" + sql2_z_n.message_s(e);
	return error(sql_trace_s);
}
}
private int error_set(string sql_si)
{
// Marks a generic failure: db_c followed by "?" and ERROR, then finishes as error.
sql2_z_n.db_error_s = sql2_z_n.db_c + "?";
sql2_z_n.db_i_error_s = "ERROR";
return error(sql_si);
}
//***************************  rc = error(sql_si)  *************************
private int error(string sql_si)
{
sql2_rc               = sql2_z_n.SW_ERROR;
// The SQL text goes to err3_s only when sw_cgi is 0.
if (0    == sql2_z_n.sw_cgi)
	sql2_z_n.err3_s   = sql_si;
else
	sql2_z_n.err3_s   = "";
return fin();
}
//*********************  rc = fin()  ************************
private int fin() {
// Clearing sql_limit makes a limit last one call. Closing a reader that was never assigned throws,
// and the empty catch keeps that from changing the result.
sql2_write_n.write_close_v();
sql2_z_n.sql_limit  = 0;
try {
	DataReader_n.Close();
}
catch (Exception dummy) {
}
return sql2_rc;
}
//************************  sql_error(...)  *******************************
private void sql_error(FbException e_ni)
{
sql2_z_n.err_s = "";		//.err_s
sql2_z_n.db_i_error_s = "ERROR";
sql2_z_n.db_error_s   = "D-?";
sql2_z_n.err_s        = e_ni.Message;
// Line breaks become spaces so the message stays on one line and splits into words.
sql2_z_n.err_s = sql2_z_n.replace_s(sql2_z_n.replace_s(sql2_z_n.err_s, "\r\n", " "), "\n", " ");
int index0;
// 18 is the length of "Dynamic SQL Error ", so the text from "SQL error code" onward is kept.
if (-1 != (index0 = sql2_z_n.index(sql2_z_n.err_s, "Dynamic SQL Error "))) sql2_z_n.err_s = sql2_z_n.substring_s(sql2_z_n.err_s, index0 + 18);
if (-1 != sql2_z_n.index(sql2_z_n.err_s, "SQL error code = ")) {
	// When the text begins "SQL error code = -204 ...", the words are SQL, error, code, =, -204,
	// so item 4 gives D-204.
	string[] arr_ax       =     sql2_z_n.split_sx(sql2_z_n.err_s, ' ');
	sql2_z_n.db_error_s         =     "D" + arr_ax[4];
}
if (-1 != sql2_z_n.index(sql2_z_n.err_s, " already exists"))             sql2_z_n.db_i_error_s = "EXIST";
else if (-1 != sql2_z_n.index(sql2_z_n.err_s, " does not exist") || -1 != sql2_z_n.index(sql2_z_n.err_s, " not found"))
	sql2_z_n.db_i_error_s = "NOT_EXIST";
else if (-1 != sql2_z_n.index(sql2_z_n.err_s, "violation of PRIMARY or UNIQUE KEY constrain") || -1 != sql2_z_n.index(sql2_z_n.err_s, "attempt to store duplicate value"))
	sql2_z_n.db_i_error_s = "DUPLICATE_KEY";
// These codes override the message-based classes above.
if (sql2_z_n.equal_b(sql2_z_n.db_error_s, "D-204", "D-607"))
	sql2_z_n.db_i_error_s = "NOT_EXIST";
}
//***************************  transaction(..)  ******************************
public int transaction(int commit_ii, string s_i)
{
int rc = 0;
// NOT_TRANSACTION, or no active transaction, leaves everything as it is and returns 0.
if (sql2_z_n.NOT_TRANSACTION == commit_ii) return 0;
if (1 == sql2_sw_transaction) {
	try {
		if (sql2_z_n.COMMIT == commit_ii) {
			sql2_z_mt_n.trace_v(0, ":#####(COMMIT TRANSACTION)" + s_i + "#####:");
			Transaction_n.Commit();
		} else {
			sql2_z_mt_n.trace_v(0, ":#####(ROLLBACK TRANSACTION)" + s_i + "#####:");
			Transaction_n.Rollback();
		}
	}
	catch (System.Exception dummy) {
		sql2_z_n.err_s = sql2_z_n.message_s(dummy);
		rc = sql2_z_n.SW_ERROR;
	}
	// The flag is cleared even if Commit or Rollback throws, and that case returns an error.
	sql2_sw_transaction = 0;
}
return rc;
}
//************************  close_v(commit_ii)  *******************************
public void close_v(int commit_ii)
{
close_v(commit_ii, "");
}
//*****************************  close_v(..)  *********************************
public void close_v(int commit_ii, string s_i)
{
// The transaction result is not checked here, and errors from Close are discarded; the state is
// OFF afterwards either way.
transaction(commit_ii, s_i);
if (SQL2_OFF != sql2_sw_sql) {
	try {
		Connection_n.Close();
	}
	catch (System.Exception dummy) {
	}
}
sql2_sw_sql =     SQL2_OFF;
}
}
