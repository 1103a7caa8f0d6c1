/*
 * Runs SQL against a Symfoware database with the same steps as the Firebird variant: a connection
 * reused across calls, local handling of BEGIN TRAN, COMMIT and ROLLBACK, and cell-by-cell output
 * to a list or a file. The connection string names database I_ plus the system name and restore
 * name, with a fixed port and no character set. Provider errors are turned into db_c-prefixed
 * numeric codes, which are then mapped to EXIST, NOT_EXIST or DUPLICATE_KEY. close_v commits or
 * rolls back and closes the connection.
 */
using System;
using System.Collections;
using System.Data;
using Fujitsu.Symfoware.Client;
public class ii_sql2f_l
{
/// <summary>
/// Whether Connection_n is open; only close_v sets it back to OFF.
/// </summary>
private int sql2_sw_sql = 0;		//  0:NOT_OPEN
/// <summary>
/// 1 while a transaction begun by BEGIN TRAN is active.
/// </summary>
private int sql2_sw_transaction = 0;		//  0:NOT
private int SQL2_OFF = 0;
private int SQL2_ON = 1;
private string sql2_user_id_s = "";
private string sql2_restore_db_s = "";
private string sql2_connection1_s = "";
private string sql2_connection2_s = "";
private int sql2_column;
private int sql2_sw_file;
/// <summary>
/// The file-mode output line for the current row.
/// </summary>
private string sql2_out_s;
private IDbConnection Connection_n;
private IDbCommand Command_n;
private IDbTransaction Transaction_n;
private IDataReader DataReader_n;
private ii_z_l sql2_z_n;
private ii_z_mt_l sql2_z_mt_n;
private ii_write_l sql2_write_n;
/// <summary>
/// Provider type names whose cells are formatted as date and time.
/// </summary>
private string[] dbtype_sx = {"date","date_time","timestamp","timestamp with time zone","timestamptz",
              "DATE","DATETIME","TIMESTAMP",
              "DBTYPE_DATE","DBTYPE_DBDATE","DBTYPE_DBTIME","DBTYPE_DBTIMESTAMP","DBTYPE_FILETIME"};
private int sql2_rc = 0;
private string exception_s = "";
/// <summary>
/// Trace and error text: add_si after a "???" marker instead of the password value.
/// </summary>
private string sql_trace_s = "";
public ii_sql2f_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
{
sql2_z_n      = z_ni;
sql2_z_mt_n   = z_mt_ni;
sql2_write_n  = new ii_write_l(sql2_z_n);
this.Connection_n = new SymfowareConnection();
//**************************************************************
if (SQL2_OFF != sql2_sw_sql                         )  close_v(sql2_z_n.COMMIT);
//**************************************************************
sql2_connection1_s = "Server=" + sql2_z_n.server_name_s + ";";
sql2_connection1_s = sql2_connection1_s + "Database=I_" + sql2_z_n.system_s;
// The restore name sits between "I_" plus system and this part, so it extends the database name.
sql2_connection2_s = ";connect timeout=" + sql2_z_n.timeout_connect + ";Port=26551;";
sql2_sw_sql        = SQL2_OFF;
}
//**********************  ExecuteCommand(...)  ********************************
public int ExecuteCommand(ArrayList data_ai, string command_si, string user_id_si, string passwd_si, string sql_si, string file_si, string add_si, string encode_si, string login_si)
{
sql2_rc = 0;
sql2_z_n.db_cancel = -1;
sql2_z_n.db_error_s   = "";
sql2_z_n.db_i_error_s = "";
try
{
// data_ai is emptied only for the "SQL" command.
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
	// The restore name is moved out of the session, so a request applies to one connection only.
	// Later calls see an empty session value and reopen the connection without the name.
	sql2_restore_db_s          = sql2_z_mt_n.restore_db_s;
	sql2_z_mt_n.restore_db_s   = "";
}
sql2_z_mt_n.trace_v(0, ":sql(" + (sql2_z_n.equal_b(sql2_restore_db_s, "") ? ""
   : "[RESTORE_DB=" + sql2_restore_db_s + "]") + sql2_user_id_s + ")" + sql_trace_s);
//login_si
//++++++++++++++  command(...) from SYCOMAND  ++++++++++++++++++++
if (!sql2_z_n.equal_b(login_si, "")     &&        sql2_z_n.equal_b(sql2_z_n.db_c,      'I')) {
	// A login name with db_c 'I' runs an OS command through command or command2 instead of SQL and
	// returns its result at once.
	if ('W' == sql2_z_n.os_c) {
		return sql2_z_n.command(            sql_si + sql2_z_mt_n.password_s(login_si) + add_si);
	} else {
		sql2_z_n.command(            sql_si                                                );
		return sql2_z_n.command2(                   add_si, sql2_z_mt_n.password_s(login_si));
	}
}
//User.Name、Pass.Word（ログイン用）
string connection2_s = sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s;
//sql
if (SQL2_OFF == sql2_sw_sql) {
	// The password matters only when the connection is opened.
	connection2_s = connection2_s + "User ID=" + sql2_user_id_s + ";Password=" + passwd_si
     + ";";
	exception_s = "ConnectionString";
	Connection_n.ConnectionString =     connection2_s;
	exception_s = "Open()";
	Connection_n.Open();
	// Set right after Open, so close_v closes the connection even if CreateCommand then throws.
	sql2_sw_sql = SQL2_ON;
	exception_s = "CreateComand()";
	Command_n = Connection_n.CreateCommand();
	Command_n.CommandTimeout = sql2_z_n.timeout_sql;
}
//command_si
if (sql2_z_n.starts_with_b(command_si, "FILE")) {
	sql2_sw_file =                   SQL2_ON;
	// A writer that cannot be opened stops the call before any SQL runs.
	if (!sql2_write_n.open_b(file_si, add_si, encode_si)) return  error(sql_si);
} else
	sql2_sw_file =                   SQL2_OFF;
//sql_si
string s_s = sql2_z_n.upper_s(sql_si);
// Spaces after "BEGIN " are skipped before looking for TRAN; a repeated BEGIN TRAN while a
// transaction is active is ignored.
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
				 Command_n.Transaction = Transaction_n;
			sql2_sw_transaction = 1;
		}
		return    fin();
	}
}
// Only COMMIT or ROLLBACK followed by a space is handled here.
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
// The password text reaches CommandText but not sql_s.
Command_n.CommandText = sql_si + (sql2_z_n.equal_b(login_si, "") ? "" :
                 sql2_z_mt_n.password_s(login_si) + add_si);
Command_n.Connection = Connection_n;
exception_s = "ExecuteReader()";
DataReader_n = Command_n.ExecuteReader();
sql2_z_n.db_record_cnt =     sql2_z_n.db_column_cnt = sql2_z_n.db_affected_cnt = 0;
sql2_z_n.db_error_s = "";
sql2_z_n.db_i_error_s = "";
const int FIELD_COUNT = 0;
const int READ = 1;
const int SETX = 2;
// A state machine of one cell per pass: FIELD_COUNT for a new result set, READ for a new row, SETX
// for the next column.
int sw_run =     FIELD_COUNT;
sql2_z_n.db_column_cnt = 0;
int data_column_cnt = 0;
bool sw;
for ( ; ; ) {
	if (sw_run <= FIELD_COUNT) {//sw_run
		sql2_z_n.db_column_cnt = DataReader_n.FieldCount;
		// Every result set must have as many columns as the first.
		if (0 == data_column_cnt) data_column_cnt = sql2_z_n.db_column_cnt;
		else if (data_column_cnt != sql2_z_n.db_column_cnt) {
			sql2_z_n.err_s = "column count error (" + data_column_cnt + "!=" + sql2_z_n.db_column_cnt
			               + ")";
			return error(sql_si);
		}
		exception_s = "getGetName(...)";
		sql2_z_n.db_cancel       =     -1;
		// Index of the last column named Z_CANCEL in any case, else -1.
		for (int ii = 0; ii<sql2_z_n.db_column_cnt; ii++) if (sql2_z_n.equal_b(sql2_z_n.upper_s(DataReader_n.GetName(ii)), "Z_CANCEL")) sql2_z_n.db_cancel = ii;
		sql2_z_n.db_affected_cnt += (0 > DataReader_n.RecordsAffected)? 0 : DataReader_n.RecordsAffected;
	}
	exception_s = "Read()";
	if (sw_run <= READ) {        //sw_run
		// The row limit is checked before fetching, across all result sets.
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
		if (-1 != sql2_z_n.index(dbtype_sx, DataReader_n.GetDataTypeName(sql2_column))) {
			// Values of type DATE are cut to eight characters.
			cell_s = sql2_z_n.date_time_s(DataReader_n.GetDateTime(sql2_column), 0);
			if (sql2_z_n.equal_b(DataReader_n.GetDataTypeName(sql2_column), "DATE")) cell_s = sql2_z_n.substring_s(cell_s, 0, 8);
		}
		else {
			cell_s     =     sql2_z_n.trim_end_s(DataReader_n.GetValue(sql2_column).ToString());
			// The type name produced by ToString marks byte arrays, whose bytes are then joined
			// without separators.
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
		// Columns are joined with zz.s, and the line is written after the last column.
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
catch (SymfowareException e) {
	// Provider errors get codes from sql_error; others get the step label.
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
sql2_z_n.db_error_s = sql2_z_n.db_c + "?";
sql2_z_n.db_i_error_s = "ERROR";
return error(sql_si);
}
private int error(string sql_si)
{
sql2_rc               = sql2_z_n.SW_ERROR;
// err3_s receives the SQL text only when sw_cgi is 0.
if (0    == sql2_z_n.sw_cgi)
	sql2_z_n.err3_s   = sql_si;
else
	sql2_z_n.err3_s   = "";
return fin();
}
private int fin() {
// Closes the writer and reader and clears sql_limit; a failed reader close is ignored.
sql2_write_n.write_close_v();
sql2_z_n.sql_limit  = 0;
try {
	DataReader_n.Close();
}
catch (Exception dummy) {
}
return sql2_rc;
}
private void sql_error(SymfowareException e_ni)
{
sql2_z_n.err_s = "";		//.err_s
sql2_z_n.db_i_error_s = "ERROR";
int ii;
// Messages of all errors are joined in order without a separator; the code comes from the last
// one, so with db_c 'F' and Number -3003 it is F-3003, which maps to EXIST.
for (ii = 0; ii<e_ni.Errors.Count; ii++) sql2_z_n.err_s += e_ni.Errors[ii].Message;
sql2_z_n.db_error_s   = sql2_z_n.db_c + e_ni.Errors[ii - 1].Number.ToString();
if (sql2_z_n.equal_b(sql2_z_n.db_error_s, "F-3003","F-3100","F-3505","F-4061","F-4675"))                    sql2_z_n.db_i_error_s = "EXIST";						//already exists
else if (sql2_z_n.equal_b(sql2_z_n.db_error_s, "F-3101","F-3600"))     sql2_z_n.db_i_error_s = "NOT_EXIST";					//doesn't exist
else if (sql2_z_n.equal_b(sql2_z_n.db_error_s, "F-???"))                    sql2_z_n.db_i_error_s = "DUPLICATE_KEY";
}
//***************************  transaction(..)  ******************************
public int transaction(int commit_ii, string s_i)
{
int rc = 0;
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
		// The prefix tells which of Commit or Rollback failed.
		sql2_z_n.err_s = (sql2_z_n.COMMIT == commit_ii ? "Commit():" : "Rollback():") + sql2_z_n.message_s(dummy);
		rc = sql2_z_n.SW_ERROR;
	}
	// The flag is cleared even when Commit or Rollback throws, and that failure is returned as an error.
	sql2_sw_transaction = 0;
}
return rc;
}
public void close_v(int commit_ii)
{
close_v(commit_ii, "");
}
public void close_v(int commit_ii, string s_i)
{
// Any error from transaction is left in err_s but not returned, and a failing Close is discarded.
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
