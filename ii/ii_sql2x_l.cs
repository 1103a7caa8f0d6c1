/*
 * Runs SQL text over one ODBC connection that stays open between calls and returns rows as a flat
 * list of column strings or as CSV lines written through ii_write_l. ExecuteSql opens the
 * connection on first use, reopens it when the user or the restore database changes, handles BEGIN
 * TRAN, COMMIT and ROLLBACK itself, and sends everything else to ExecuteReader. Every exit after
 * the try begins goes through fin, directly or via error. fin closes the output file and the
 * reader, resets the row limit and returns the stored result code. Status and error text go back
 * through fields of the shared ii_z_l object.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.Odbc;

public class ii_sql2x_l {
  public ii_sql2x_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
    sql2_z_n = z_ni;
    sql2_z_mt_n = z_mt_ni;
    sql2_write_n = new ii_write_l(sql2_z_n);

    Connection_n = new OdbcConnection();

    if (SQL2_OFF != sql2_sw_sql) close_v(sql2_z_n.COMMIT);

    // The connection string is built in pieces so that each call can place the restore database
    // name right after the system database name. With no restore database this gives
    // "DSN=DEFAULT;Server=S1;Database=SYS;UID=u;PWD=p;".
    sql2_connection1_s  = "DSN=DEFAULT;Server=" + sql2_z_n.server_name_s + ";";
    sql2_connection1_s += "Database=" + sql2_z_n.system_s;

    sql2_connection2_s      += ";";
    sql2_sw_sql              = SQL2_OFF;
  }
  private IDbConnection  Connection_n;
  private IDbCommand Command_n;
  private IDbTransaction Transaction_n;
  private IDataReader DataReader_n;
  private ii_z_l  sql2_z_n;
  private ii_z_mt_l  sql2_z_mt_n;
  private int sql2_column, sql2_sw_file;
  private string sql2_out_s;

  private ii_write_l sql2_write_n;

  private int sql2_sw_sql = 0, sql2_sw_transaction = 0;
  private int SQL2_OFF    = 0,      SQL2_ON      = 1;

  private string sql2_user_id_s = "", sql2_restore_db_s = "";
  private string sql2_connection1_s = "", sql2_connection2_s = "";

  /// <summary>
  /// Column type names whose values are read with GetDateTime and formatted by date_time_s; the
  /// reader's type name is upper-cased before it is looked up here.
  /// </summary>
  private string[] dbtype_sx = new string[]
   {"date","date_time","timestamp","timestamp with time zone","timestamptz",
    "DATE","DATETIME","TIMESTAMP",
    "DBTYPE_DATE","DBTYPE_DBDATE","DBTYPE_DBTIME","DBTYPE_DBTIMESTAMP","DBTYPE_FILETIME"};

  private int sql2_rc = 0;
  private string exception_s = "";
  private string sql_trace_s = "";

  public int ExecuteSql(ArrayList data_ai,string command_si,string user_id_si,string passwd_si,string sql_si,
                 string file_si,string add_si,string encode_si,string login_si) {
    // The result code, cancel column index and error texts are reset first so nothing from the
    // previous call carries into this one.
    sql2_rc = 0;
    sql2_z_n.db_cancel    = -1;
    sql2_z_n.db_error_s   = "";
    sql2_z_n.db_i_error_s = "";

    try {
      // Only the SQL command empties data_ai; other commands append their values after whatever
      // the list already holds.
      if (sql2_z_n.equal_b(command_si,"SQL" )) sql2_z_n.clear_v(data_ai);

      // An open connection is closed, committing any open transaction, when the user id differs
      // from the one it was opened for. When db_c is 'I' or 'D' it is also closed when the
      // requested restore database differs. The code below then reopens it.
      if (SQL2_OFF != sql2_sw_sql &&
         (!sql2_z_n.equal_b(user_id_si,sql2_user_id_s) ||
           sql2_z_n.equal_b(sql2_z_n.db_c,'I','D') &&
          !sql2_z_n.equal_b(sql2_z_mt_n.restore_db_s,sql2_restore_db_s))) {
        close_v(sql2_z_n.COMMIT, "(CHANGE USER)");
      }

      // The trace and error text carry ??? where the password goes; the password itself is
      // appended only to the command text at the ExecuteReader step.
      sql_trace_s = sql_si+((sql2_z_n.equal_b(login_si,""))? "":"???"+add_si);
      sql2_user_id_s = user_id_si;
      // The restore database is taken from the shared object and cleared there, so it applies to
      // this call's connection and must be set again for the next call.
      if (sql2_z_n.equal_b(sql2_z_n.db_c,'I','D')) {
        sql2_restore_db_s = sql2_z_mt_n.restore_db_s;
        sql2_z_mt_n.restore_db_s = "";
      }

      sql2_z_mt_n.trace_v(0,":sql("+((sql2_z_n.equal_b(sql2_restore_db_s,""))? "":"[RESTORE_DB="+sql2_restore_db_s+"]")+
                           sql2_user_id_s+")"+sql_trace_s);

      // With a login value and db_c 'I', the statement never reaches ODBC. It is passed to the z
      // object's command methods, as one string when os_c is 'W' and in two calls otherwise, and
      // their result is returned unchanged.
      if (!sql2_z_n.equal_b(login_si,"") &&  sql2_z_n.equal_b(sql2_z_n.db_c,'I')) {
        if ('W' == sql2_z_n.os_c)
             return sql2_z_n.command(sql_si+sql2_z_mt_n.password_s(login_si)+add_si);
        else {
          sql2_z_n.command(sql_si);
          return sql2_z_n.command2(add_si,sql2_z_mt_n.password_s(login_si));
        }
      }

      string   connection2_s = sql2_connection1_s+sql2_restore_db_s+sql2_connection2_s;
      // The connection is opened only when none is live; later calls reuse both the connection and
      // the command, whose timeout comes from timeout_sql.
      if (SQL2_OFF == sql2_sw_sql) {
        string connection_s = connection2_s+
                                    "UID="+sql2_user_id_s+
                                   ";PWD="+passwd_si+";";
        // exception_s names the step in progress, so a general exception is reported as that step
        // followed by its message.
        exception_s               = "ConnectionString";
        Connection_n.ConnectionString = connection_s;

        exception_s               = "Open()";
        Connection_n.Open();

        exception_s               = "CreateComand()";
        Command_n                 = Connection_n.CreateCommand();
        Command_n.CommandTimeout  = sql2_z_n.timeout_sql;
        sql2_sw_sql   = SQL2_ON;
      }

      // Commands starting with FILE send rows to the file named by file_si instead of data_ai,
      // with add_si as the open mode and encode_si as the encoding.
      if (sql2_z_n.starts_with_b(command_si,"FILE")) {
        sql2_sw_file = SQL2_ON;
        if (!sql2_write_n.open_b(file_si,add_si,encode_si)) return error(sql_si);
      }
      else                                                  sql2_sw_file = SQL2_OFF;

      string upper_s         = sql2_z_n.upper_s(sql_si);

      // Spaces after "BEGIN " are skipped from index 6, so "BEGIN   TRAN" and "BEGIN TRANSACTION"
      // both match. A BEGIN while a transaction is open is ignored. The command is bound to the
      // transaction so later statements run inside it. A BEGIN without TRAN falls through and runs
      // as ordinary SQL.
      if (sql2_z_n.starts_with_b(upper_s,"BEGIN ")) {
        int i                = 6;
        for (;sql2_z_n.length(sql_si)>i;i++) if (' ' !=sql2_z_n.get_c(sql_si,i)) break;
        if (sql2_z_n.starts_with_b(sql2_z_n.substring_s(upper_s,i),"TRAN")) {
            if (0 == sql2_sw_transaction) {
            sql2_z_mt_n.trace_v(0,":#####(BEGIN TRANSACTION)#####:");
            exception_s            = "BeginTransaction()";
            Transaction_n          = Connection_n.BeginTransaction();
            Command_n.Transaction  = Transaction_n;
            sql2_sw_transaction    = 1;
          }
          return fin();
        }
      }

      // COMMIT and ROLLBACK are handled here only when followed by a space; a failure to end the
      // open transaction becomes an error for this call.
      if (sql2_z_n.starts_with_b(upper_s,"COMMIT ")) {
        if (0 != transaction(sql2_z_n.COMMIT,"")) return error(sql_si);
        return fin();
      }

      if (sql2_z_n.starts_with_b(upper_s,"ROLLBACK ")) {
        if (0 != transaction(sql2_z_n.ROLLBACK,"")) return error(sql_si);
        return fin();
      }

      sql2_z_n.sql_old_s             = sql2_z_n.sql_s;
      sql2_z_n.sql_s                 = sql_si;
      Command_n.CommandText          = sql_si
                                      +((sql2_z_n.equal_b(login_si,""))? "":sql2_z_mt_n.password_s(login_si)+add_si);
      Command_n.Connection           = Connection_n;

      exception_s                    = "ExecuteReader()";
      DataReader_n                   = Command_n.ExecuteReader();

      sql2_z_n.db_record_cnt = sql2_z_n.db_affected_cnt = sql2_z_n.db_column_cnt = 0;
      sql2_z_n.db_error_s    = "";
      sql2_z_n.db_i_error_s  = "";

      // sw drives the loop below. sw_read reads the current result set's column names before
      // fetching a row, sw_column_begin fetches the next row, and sw_column_end converts the next
      // column. Each pass converts at most one column.
      int
      sw               = 0,
      sw_read          = 0,
      sw_column_begin  = 1,
      sw_column_end    = 2,
      db_column_cnt_old= 0;

      sql2_z_n.db_column_cnt = 0;
      do {
        if (sw == sw_read) {
          sql2_z_n.db_column_cnt = DataReader_n.FieldCount;
          // Every later result set must have as many columns as the first, because rows from all
          // sets go into the same output; otherwise the call fails.
          if (0 == db_column_cnt_old) db_column_cnt_old = sql2_z_n.db_column_cnt;
          else
            if (db_column_cnt_old != sql2_z_n.db_column_cnt) {
            sql2_z_n.err_s = "column count error ("+db_column_cnt_old+"!="+sql2_z_n.db_column_cnt+")";
            return error(sql_si);
          }

          exception_s              ="getGetName(...)";
          sql2_z_n.db_cancel = -1;
          // db_cancel ends as the index of the last column named Z_CANCEL in any letter case, or
          // -1 if there is none.
          for (int i=0;i<sql2_z_n.db_column_cnt;i++)
           if (sql2_z_n.equal_b(sql2_z_n.upper_s(DataReader_n.GetName(i)),"Z_CANCEL")) sql2_z_n.db_cancel = i;

          // Affected counts from all result sets are summed; a negative value, meaning no count
          // was reported, adds nothing.
          sql2_z_n.db_affected_cnt += ( 0 > DataReader_n.RecordsAffected)? 0:DataReader_n.RecordsAffected;
        }

        exception_s                  ="Read()";
        if (sw <= sw_column_begin) {
          // The limit is checked before each Read, so with sql_limit 100 at most 100 rows are
          // read. fin sets the limit back to 0, so it holds for one call only.
          if (0 != sql2_z_n.sql_limit && sql2_z_n.sql_limit <= sql2_z_n.db_record_cnt) return fin();

          bool read        = DataReader_n.Read();
          if (!read) {
            exception_s                =  "NextResult()";
            // When a set is exhausted, the loop moves to the next result set and reads its column
            // names again; after the last set the call ends normally.
            if (DataReader_n.NextResult()) {
              sw               = sw_read;
              continue;
            }

            return fin();
          }

          sql2_z_n.db_record_cnt++;
          sql2_column      = 0;
          sql2_out_s       = "";
        }

        // All columns of the row are done, so the next pass fetches the next row.
        if (sql2_column >= sql2_z_n.db_column_cnt) {
          sw = sw_column_begin;
          continue;
        }

        string get_s;
        // NULL becomes an empty string. For a type named DATE only the first 8 characters of the
        // date_time_s text are kept.
        if (DataReader_n.IsDBNull(sql2_column)) get_s = "";
        else
          if (-1 != sql2_z_n.index(dbtype_sx,sql2_z_n.upper_s(DataReader_n.GetDataTypeName(sql2_column)))) {
          get_s    = sql2_z_n.date_time_s(DataReader_n.GetDateTime(sql2_column),0);
          if (sql2_z_n.equal_b(sql2_z_n.upper_s(DataReader_n.GetDataTypeName(sql2_column)),"DATE")) get_s = sql2_z_n.substring_s(get_s,0,8);
        }
        else {
          get_s    = sql2_z_n.trim_end_s(DataReader_n.GetValue(sql2_column).ToString());
          // Binary values are recognised by their ToString text. Each byte is written as its
          // decimal number with no separator, so bytes 1 and 255 give "1255".
          if (sql2_z_n.equal_b(get_s,"System.Byte[]")) {
            get_s      = "";
            Byte[] get_xbyte = (Byte[])DataReader_n.GetValue(sql2_column);
            for(int i=0;i<sql2_z_n.length(get_xbyte);i++){
              get_s   += sql2_z_n.to_string_s((int)get_xbyte[i]);
            }
          }
        }

        sql2_column++;
        // In list mode each value is one entry of data_ai in row order, so 2 rows of 3 columns
        // give 6 entries; db_column_cnt tells the caller where each row starts.
        if (SQL2_OFF == sql2_sw_file) {
          sql2_z_n.add_v(data_ai,get_s);
          sw        = sw_column_end;
          continue;
        }

        // In file mode the row is built as CSV text with zz.s between fields and is written as one
        // record when its last column is added. A write failure ends the call with an error.
        ii_zz_l zz       = new ii_zz_l();
        sql2_out_s      += sql2_z_n.csv_out_s(zz,get_s,file_si);
        if (sql2_column != sql2_z_n.db_column_cnt) sql2_out_s += zz.s;
        else {
          if (!sql2_write_n.write_b(sql2_out_s)) return error(sql_si);
        }

        sw = sw_column_end;
      } while(true);
    }
    catch(System.Data.Odbc.OdbcException odbcex) {
      sql_error(odbcex);
      return error(sql_trace_s);
    }
    catch(System.Exception ex) {
      sql2_z_n.err_s = exception_s+":"+sql2_z_n.message_s(ex);
      return error(sql_trace_s);
    }
  }
  /// <summary>
  /// Sets a generic database error code, db_c followed by ?, before taking the usual error path.
  /// </summary>
  private int error_set(string sql_si) {
    sql2_z_n.db_error_s   = sql2_z_n.db_c+"?";
    sql2_z_n.db_i_error_s = "ERROR";
    return error(sql_si);
  }
  /// <summary>
  /// err3_s keeps the statement text only when sw_cgi is 0. Ending through fin closes the file and
  /// the reader on every error.
  /// </summary>
  private int error(string sql_si) {
    sql2_rc = sql2_z_n.SW_ERROR;
    if (0 == sql2_z_n.sw_cgi) sql2_z_n.err3_s = sql_si;
    else                      sql2_z_n.err3_s = "";
    return fin();
  }
  private int fin() {
    sql2_write_n.write_close_v();
    sql2_z_n.sql_limit = 0;
    // The reader may be null or already closed, so any error from Close is ignored.
    try { DataReader_n.Close(); } catch (Exception) { }
    return (sql2_rc);
  }
  /// <summary>
  /// db_error_s becomes db_c plus the native code of the first ODBC error. When that code is 0 and
  /// the message starts with ORA-, the number comes from the message instead. For "ORA-00942: ..."
  /// the zeros at index 4 and 5 are skipped and the colon is found at index 9, so the code becomes
  /// db_c plus 942.
  /// </summary>
  private void sql_error(OdbcException e_ni) {
    sql2_z_n.err_s = "";
    sql2_z_n.db_i_error_s = "ERROR";
    sql2_z_n.err_s                   = e_ni.Message;
    if (0 < e_ni.Errors.Count) sql2_z_n.db_error_s = sql2_z_n.db_c+e_ni.Errors[0].NativeError.ToString();
    if (!sql2_z_n.equal_b(sql2_z_n.db_c+"0",sql2_z_n.db_error_s) || !sql2_z_n.starts_with_b(e_ni.Message,"ORA-")) return;

    int i = 4;
    for(;e_ni.Message.Length>i;i++) if ('0' != e_ni.Message[i]) break;
    if (e_ni.Message.Length <= i) return;

    int i2;
    if (-1 == (i2 = sql2_z_n.index(e_ni.Message,':',i))) return;
    sql2_z_n.db_error_s = sql2_z_n.db_c+sql2_z_n.substring_s(e_ni.Message,i,i2-i);
  }
 /// <summary>
 /// Does nothing if no transaction is open. A commit or rollback failure sets err_s and returns
 /// SW_ERROR, and the flag is cleared either way.
 /// </summary>
 public int transaction(int commit_ii,string s_i) {
    int rc = 0;
    if (sql2_z_n.NOT_TRANSACTION == commit_ii) return rc;

    if (1 == sql2_sw_transaction) {
      try {
        if (sql2_z_n.COMMIT == commit_ii) {
          sql2_z_mt_n.trace_v(0,":#####(COMMIT TRANSACTION)"+s_i+"#####:");
          Transaction_n.Commit();
        }
        else {
          sql2_z_mt_n.trace_v(0,":#####(ROLLBACK TRANSACTION)"+s_i+"#####:");

          Transaction_n.Rollback();
        }
      } catch(Exception ex) {
        sql2_z_n.err_s = sql2_z_n.message_s(ex);
        rc = sql2_z_n.SW_ERROR;
      }

      // The flag is cleared even after a failed commit or rollback, so the next BEGIN TRAN starts
      // a new transaction.
      sql2_sw_transaction = 0;
    }

    return rc;
  }
  public void close_v(int commit_ii) {
    close_v(commit_ii,"");
  }
  /// <summary>
  /// Ends any transaction as commit_ii says, then closes the connection, ignoring close errors. It
  /// is marked closed so the next ExecuteSql opens a fresh one.
  /// </summary>
  public void close_v(int commit_ii,string s_i) {
    transaction(commit_ii,s_i);

    if (SQL2_OFF != sql2_sw_sql) {
      try { Connection_n.Close(); } catch (Exception) { }
    }

    sql2_sw_sql = SQL2_OFF;
  }
}
