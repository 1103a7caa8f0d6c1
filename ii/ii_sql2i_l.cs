/*
 * Runs SQL text against a DB2 database through IBM.Data.DB2 and keeps one connection open between
 * calls. The connection is committed and reopened when the user or the restore database changes.
 * ExecuteSql opens the connection on first use and handles BEGIN TRAN, COMMIT and ROLLBACK itself.
 * Other statements go through a state machine that reads each result set and either fills the
 * caller's list or writes CSV rows through ii_write_l. Counts and error codes are set on sql2_z_n,
 * and apart from the login path every exit passes through fin(). close_v finishes any transaction
 * and then closes the connection.
 */
using System;
using System.Data;
using IBM.Data.DB2;
using System.Collections;

public class ii_sql2i_l {
	private ii_z_l sql2_z_n; private ii_z_mt_l sql2_z_mt_n;
	/// <summary>
	/// SQL2_ON after a successful Open, until close_v or a change of user or restore database
	/// resets it.
	/// </summary>
	private int sql2_sw_sql			= 0;
	/// <summary>
	/// Set to 1 while a BEGIN TRAN transaction is open. transaction() clears it, and a repeated
	/// BEGIN TRAN is ignored meanwhile.
	/// </summary>
	private int sql2_sw_transaction = 0;
	/// <summary>
	/// Next column to format in the current row. It is kept across loop passes because each pass
	/// formats one column.
	/// </summary>
	private int sql2_column			= 0;
	private int sql2_sw_file		= 0;
	private int SQL2_OFF			= 0;
	private int SQL2_ON				= 1;
	private string sql2_user_id_s		= "";
	/// <summary>
	/// CSV line being built for the current row. It is cleared after each Read.
	/// </summary>
	private string sql2_out_s			= "";
	private string sql2_restore_db_s	= "";
	private string sql2_connection1_s	= "";
	private string sql2_connection2_s	= "";
	private IDbConnection		Connection_n	= null;
	private IDbCommand			Command_n		= null;
	private IDbTransaction		Transaction_n	= null;
	private IDataReader			DataReader_n	= null;
	private ii_write_l			sql2_write_n	= null;
	/// <summary>
	/// Provider type names whose values are read with GetDateTime and formatted by date_time_s.
	/// </summary>
	private string[]			dbtype_sx={"date","date_time","timestamp","timestamp with time zone","timestamptz","DATE","DATETIME","TIMESTAMP","DBTYPE_DATE","DBTYPE_DBDATE","DBTYPE_DBTIME","DBTYPE_DBTIMESTAMP","DBTYPE_FILETIME"};
	private int sql2_rc			= 0;
	/// <summary>
	/// Step name put in front of the message of non-DB2 exceptions so the error shows where the
	/// call stopped.
	/// </summary>
	private string exception_s	= "";
	private string sql_trace_s	= "";
	//==========================================================
	public ii_sql2i_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
		sql2_z_n	= z_ni;
		sql2_z_mt_n	= z_mt_ni;
		sql2_write_n	= new ii_write_l(sql2_z_n);
		Connection_n	= new DB2Connection();
		if (SQL2_OFF != sql2_sw_sql) close_v(sql2_z_n.COMMIT);
		sql2_connection1_s	= "Server="+ sql2_z_n.server_name_s +";";
		// With server_name_s "db1", an empty instance_s and system_s "ABC", this gives
		// "Server=db1:50000;Database=I_ABC". The restore database name is appended right after it
		// and extends the database name.
		sql2_connection1_s	= "Server="+ sql2_z_n.server_name_s +":"+ (sql2_z_n.equal_b(sql2_z_n.instance_s,"") ? "50000" : sql2_z_n.instance_s) +";Database=I_" + sql2_z_n.system_s;
		// Ends the Database value and adds timeout_connect as the connect timeout.
		sql2_connection2_s	= ";Connect Timeout="+ sql2_z_n.timeout_connect +";";
		sql2_sw_sql			= SQL2_OFF;
	}
	//==========================================================
	public int ExecuteSql(ArrayList data_ai,
					string command_si,
					string user_id_si,
					string passwd_si,
					string sql_si,
					string file_si,
					string add_si,
					string encode_si,
					string login_si) {	// H-B35228
		// Each call starts with return code 0, cleared error fields and no Z_CANCEL column.
		sql2_rc			= 0;
		sql2_z_n.db_cancel		= -1;
		sql2_z_n.db_error_s		= "";
		sql2_z_n.db_i_error_s	= "";
		try {
			// Only the SQL command empties the list first. Other non-FILE commands add to what it
			// already holds.
			if (sql2_z_n.equal_b(command_si,"SQL")) sql2_z_n.clear_v(data_ai);
			if (SQL2_OFF != sql2_sw_sql &&
				(!sql2_z_n.equal_b(user_id_si,sql2_user_id_s) ||
				 sql2_z_n.equal_b(sql2_z_n.db_c,'I','D') &&
				 !sql2_z_n.equal_b(sql2_z_mt_n.restore_db_s,sql2_restore_db_s))) {
				close_v(sql2_z_n.COMMIT,"(CHANGE USER)");
			}
			sql_trace_s			= sql_si +(sql2_z_n.equal_b(login_si,"") ? "" : "???"+ add_si);
			sql2_user_id_s		= user_id_si;
			// The restore database is copied here and the shared value cleared, so each call must
			// set it again.
			if (sql2_z_n.equal_b(sql2_z_n.db_c,'I','D')) {           // H-A40710
				sql2_restore_db_s	= sql2_z_mt_n.restore_db_s;
				sql2_z_mt_n.restore_db_s	= "";
			}
			sql2_z_mt_n.trace_v(0,":sql("+ (sql2_z_n.equal_b(sql2_restore_db_s,"") ? "" : "[RESTORE_DB="+ sql2_restore_db_s +"]") + sql2_user_id_s +")"+ sql_trace_s); // H-B35701
			if (!sql2_z_n.equal_b(login_si,"") && sql2_z_n.equal_b(sql2_z_n.db_c,'I')) {
				if ('W' == sql2_z_n.os_c) return sql2_z_n.command(sql_si + sql2_z_mt_n.password_s(login_si) + add_si);
				sql2_z_n.command(sql_si);
				return sql2_z_n.command2(add_si,sql2_z_mt_n.password_s(login_si));
			}
			string s = sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s;
			if (SQL2_OFF == sql2_sw_sql) {
				// The flag is set only after Open() succeeds, so a failed Open() is retried on the
				// next call.
				s				= s + "User ID=" + sql2_user_id_s + ";Password=" + sql2_z_mt_n.sql_char_s(passwd_si) +";";
				exception_s		= "ConnectionString";
				Connection_n.ConnectionString	= s;
				exception_s		= "Open()";
				Connection_n.Open();
				sql2_sw_sql		= SQL2_ON;
				exception_s		= "CreateComand()";
				Command_n		= Connection_n.CreateCommand();
				Command_n.CommandTimeout = sql2_z_n.timeout_sql;
			}
			// The output file is opened before the statement runs. If opening fails, the call
			// returns SW_ERROR.
			if (sql2_z_n.starts_with_b(command_si,"FILE")) {
				sql2_sw_file	= SQL2_ON;
				if (!sql2_write_n.open_b(file_si,add_si,encode_si)) return error(sql_si);
			} else { sql2_sw_file = SQL2_OFF;
			}
			s	= sql2_z_n.upper_s(sql_si);
			#region BEGIN...
			// Spaces after BEGIN are skipped from index 6. For "BEGIN  TRAN" the scan stops at 7
			// and TRAN matches. Other BEGIN statements are executed normally.
			if (sql2_z_n.starts_with_b(s,"BEGIN ")) {
				int i;
				for (i = 6; sql2_z_n.length(sql_si) > i; i++) {
					if (' ' != sql2_z_n.get_c(sql_si,i)) break;
				}
				if (sql2_z_n.starts_with_b(sql2_z_n.substring_s(s,i),"TRAN")) {
					if (0 == sql2_sw_transaction) {
						sql2_z_mt_n.trace_v(0,":#####(BEGIN TRANSACTION)#####:");
						exception_s			= "BeginTransaction()";
						Transaction_n		= Connection_n.BeginTransaction();
						Command_n.Transaction	= Transaction_n;
						sql2_sw_transaction		= 1;
					}
					return fin();
				}
			}
			#endregion
			#region COMMIT...
			// Only text starting "COMMIT " with a space is handled here. Without an open
			// transaction it returns 0 and does nothing.
			if (sql2_z_n.starts_with_b(s,"COMMIT ")) {
				if (0 != transaction(sql2_z_n.COMMIT,"")) return error(sql_si);
				return fin();
			}
			#endregion
			#region ROLLBACK...
			if (sql2_z_n.starts_with_b(s,"ROLLBACK ")) {
				if (0 != transaction(sql2_z_n.ROLLBACK,"")) return error(sql_si);
				return fin();
			}
			#endregion
			sql2_z_n.sql_old_s		= sql2_z_n.sql_s;		// H-A71121
			sql2_z_n.sql_s			= sql_si;
			// Unlike the trace text, the executed text includes the login-derived password text.
			Command_n.CommandText	= sql_si + (sql2_z_n.equal_b(login_si,"") ? "" : sql2_z_mt_n.password_s(login_si) + add_si);
			Command_n.Connection	= Connection_n;
			exception_s				= "ExecuteReader()";
			// Every statement uses ExecuteReader, so row data and affected counts come from one
			// reader.
			DataReader_n			= Command_n.ExecuteReader(); // H-AA080321
			sql2_z_n.db_affected_cnt	= sql2_z_n.db_column_cnt = sql2_z_n.db_record_cnt = 0;
			sql2_z_n.db_error_s		= "";
			sql2_z_n.db_i_error_s	= "";
			bool b;
			// i_disp picks where a pass starts: 0 reads the result-set header, 1 reads a row, 2
			// formats the next column. A row of two columns takes passes at 0, 2 and 2, then a
			// pass at 1 for the next Read.
			int i_disp				= 0;
			int disp_result			= 0;
			int disp_read			= 1;
			int disp_column			= 2;
			sql2_z_n.db_column_cnt = 0;
			for (int i_column_cnt=0;;) {
				if (disp_result >= i_disp) {
					// Every result set after the first one with columns must have the same field
					// count. Otherwise the call fails and err_s names both counts.
					sql2_z_n.db_column_cnt	= DataReader_n.FieldCount;
					if (0 == i_column_cnt) { i_column_cnt		= sql2_z_n.db_column_cnt;
					} else if (i_column_cnt != sql2_z_n.db_column_cnt) {
						sql2_z_n.err_s	= "column count error (" + i_column_cnt + "!=" + sql2_z_n.db_column_cnt + ")"; // H-A71130
						return error(sql_si);
					}
					exception_s		= "getGetName(...)";
					sql2_z_n.db_cancel	= -1;
					// The last column named Z_CANCEL in any letter case sets db_cancel. If there
					// is none, it stays -1.
					for (int i=0; i<sql2_z_n.db_column_cnt; i++) { // H-A51112 Z_CANCEL
						if (sql2_z_n.equal_b(sql2_z_n.upper_s(DataReader_n.GetName(i)),"Z_CANCEL")) sql2_z_n.db_cancel = i;
					}
					// Negative counts, as readers report for queries, add 0.
					sql2_z_n.db_affected_cnt	+= (0 > DataReader_n.RecordsAffected) ? 0 : DataReader_n.RecordsAffected;
				}
				exception_s		= "Read()";
				if (disp_read >= i_disp) {
					// A non-zero sql_limit stops reading once db_record_cnt reaches it. A limit of
					// 10 returns at most 10 rows.
					if (0 != sql2_z_n.sql_limit && sql2_z_n.sql_limit <= sql2_z_n.db_record_cnt) return fin(); // 識別1121:I-058
					b = DataReader_n.Read();
					if (!b) {
						exception_s	= "NextResult()"; // H-A38715
						// The next result set restarts at the header step. When no set remains,
						// the call ends through fin().
						if (DataReader_n.NextResult()) {
							i_disp = disp_result;
							continue;
						}
						return fin();
					}
					sql2_z_n.db_record_cnt ++;
					sql2_column	= 0;
					sql2_out_s	= "";
				}
				if (sql2_column >= sql2_z_n.db_column_cnt) { i_disp = disp_read;
					continue;
				}
				string s1;
				// NULL gives an empty string, and a DATE column keeps the first eight characters
				// of its formatted value.
				if (DataReader_n.IsDBNull(sql2_column)) {     //識別1109:I-043
					s1	= "";
				} else if (-1 != sql2_z_n.index(dbtype_sx, DataReader_n.GetDataTypeName(sql2_column))) {
					s1	= sql2_z_n.date_time_s(DataReader_n.GetDateTime(sql2_column),0);
					if (sql2_z_n.equal_b(DataReader_n.GetDataTypeName(sql2_column),"DATE")) s1 = sql2_z_n.substring_s(s1,0,8);
				} else { s1		= sql2_z_n.trim_end_s(DataReader_n.GetValue(sql2_column).ToString());
					// A byte array prints as its type name, so its bytes are converted one by one
					// and joined.
					if (sql2_z_n.equal_b(s1,"System.Byte[]")) {
						s1					= "";
						byte[] bytes		= (byte[]) DataReader_n.GetValue(sql2_column);
						for (int i=0; i<sql2_z_n.length(bytes); i++) { s1 += sql2_z_n.to_string_s((int)bytes[i]);
						}
					}
				}
				sql2_column ++;
				// Without a file, each field goes into data_ai, and a row takes db_column_cnt
				// consecutive entries.
				if (SQL2_OFF == sql2_sw_file) { sql2_z_n.add_v(data_ai, s1);
					i_disp = disp_column;
					continue;
				}
				ii_zz_l	zz_ni = new ii_zz_l();
				// The separator returned in zz_ni.s goes between columns, and the line is written
				// after the last one.
				sql2_out_s = sql2_out_s + sql2_z_n.csv_out_s(zz_ni,s1,file_si);
				if (sql2_column == sql2_z_n.db_column_cnt) {
					if (!sql2_write_n.write_b(sql2_out_s)) return error(sql_si);
				} else {
					sql2_out_s = sql2_out_s + zz_ni.s;
				}
				i_disp = disp_column;
				continue;
			}
		} catch(DB2Exception e_ki) { // H-B72024
			// sql_trace_s is passed so that error output leaves out the login-derived text.
			sql_error(e_ki);
			return error(sql_trace_s);
		} catch(System.Exception e_ki) { // H-B88088
			sql2_z_n.err_s = exception_s +":"+ sql2_z_n.message_s(e_ki); // H-A71130
			return error(sql_trace_s);
		}
	}
	//==========================================================
	private int error_set(string sql_si) {	// H-B66226
		sql2_z_n.db_error_s		= sql2_z_n.db_c + "?";
		sql2_z_n.db_i_error_s	= "ERROR";
		return error(sql_si);
	}
	//==========================================================
	private int error(string sql_si) {	// H-B66226
		// fin() returns this code. err3_s receives the SQL text only when sw_cgi is 0.
		sql2_rc 	= sql2_z_n.SW_ERROR;
		if (0 == sql2_z_n.sw_cgi) sql2_z_n.err3_s = sql_si; else sql2_z_n.err3_s = "";
		return fin();
	}
	//==========================================================
	private int fin() {
		// Resetting sql_limit limits only the current call, and exceptions from closing the reader
		// are ignored.
		sql2_write_n.write_close_v();
		sql2_z_n.sql_limit = 0;
		try {
			DataReader_n.Close();
		} catch(System.Exception) { }
		return sql2_rc;
	}
	//==========================================================
	private void sql_error(DB2Exception e_ni) {
		sql2_z_n.err_s = "";
		sql2_z_n.db_i_error_s = "ERROR";
		sql2_z_n.err_s = e_ni.Message;
		// Only the first error's NativeError is used. With db_c 'I' and NativeError -803 the code
		// is "I-803", giving DUPLICATE_KEY. If Errors is empty, db_error_s keeps its earlier value
		// and the category stays ERROR.
		if (0 < e_ni.Errors.Count) sql2_z_n.db_error_s = sql2_z_n.db_c + e_ni.Errors[0].NativeError.ToString(); // H-A81322;	H-A90619
		if (		sql2_z_n.equal_b(sql2_z_n.db_error_s,"I-454","I-601")) sql2_z_n.db_i_error_s = "EXIST";			// H-A71130
		else if (	sql2_z_n.equal_b(sql2_z_n.db_error_s,"I-204")) sql2_z_n.db_i_error_s = "NOT_EXIST";				// H-A71130
		else if (	sql2_z_n.equal_b(sql2_z_n.db_error_s,"I-803")) sql2_z_n.db_i_error_s = "DUPLICATE_KEY";			// H-A71130
	}
	//==========================================================
	public int transaction(int commit_ii, string s_i) { // H-A132125 BEGIN TRANSACTION
		// NOT_TRANSACTION, or no open transaction, returns 0. Any value other than COMMIT rolls
		// back.
		if (sql2_z_n.NOT_TRANSACTION == commit_ii) return 0;
		int rc = 0;
		if (1 == sql2_sw_transaction) {
			try {
				if (sql2_z_n.COMMIT == commit_ii) {
					sql2_z_mt_n.trace_v(0,":#####(COMMIT TRANSACTION)" + s_i + "#####:");
					Transaction_n.Commit();
				} else {
					sql2_z_mt_n.trace_v(0,":#####(ROLLBACK TRANSACTION)" + s_i + "#####:");
					Transaction_n.Rollback();
				}
			} catch(DB2Exception e_ki) {
				sql_error(e_ki);
				rc = sql2_z_n.SW_ERROR;
			} catch(System.Exception e_ki) {
				sql2_z_n.err_s = sql2_z_n.message_s(e_ki);
				rc = sql2_z_n.SW_ERROR;
			}
			// The flag is cleared even if Commit or Rollback throws; a failure is returned as
			// SW_ERROR.
			sql2_sw_transaction = 0;
		}
		return rc;
	}
	//==========================================================
	public void close_v(int commit_ii) {
		close_v(commit_ii, "");
	}
	//==========================================================
	public void close_v(int commit_ii, string s_i) {
		// The transaction ends first. The connection is then closed, ignoring errors, and the
		// instance is marked closed so the next call reconnects.
		transaction(commit_ii, s_i);
		if (SQL2_OFF != sql2_sw_sql) {
			try { Connection_n.Close();
			} catch(System.Exception) { }
		}
		sql2_sw_sql = SQL2_OFF;
	}
}
