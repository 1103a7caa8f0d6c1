/*
 * Runs SQL text against a PostgreSQL database through Npgsql and returns each result as a flat
 * list of column strings or as CSV lines written to a file. ExecuteSql opens the connection on its
 * first use, keeps it and its command across calls, and closes it through close_v when the user or
 * restore database changes. BEGIN TRAN, COMMIT and ROLLBACK are caught and drive one
 * IDbTransaction, tracked by sql2_sw_transaction. Apart from the login path, every exit goes
 * through fin, either directly or through error. Counts and error codes are published on sql2_z_n.
 */
using System;
using System.Data;
using System.Collections;
using Npgsql;

public class ii_sql2p_l
{
 private ii_z_l             sql2_z_n    ;
 private ii_z_mt_l          sql2_z_mt_n ;

 /// <summary>
 /// SQL2_ON while Connection_n is open and Command_n exists. close_v sets it back to SQL2_OFF.
 /// </summary>
 private int sql2_sw_sql = 0;
 /// <summary>
 /// This is 1 from a BEGIN TRAN until the next COMMIT, ROLLBACK or close_v.
 /// </summary>
 private int sql2_sw_transaction = 0;
 private int sql2_column;
 private int sql2_sw_file;
 private string sql2_out_s;
 private int SQL2_OFF = 0;
 private int SQL2_ON  = 1;

 private string sql2_user_id_s = "";
 private string sql2_restore_db_s = "";
 private string sql2_connection1_s = "";
 private string sql2_connection2_s = "";
 /// <summary>
 /// Provider type names whose values are read with GetDateTime and formatted by date_time_s.
 /// </summary>
 private string []dbtype_sx = { "date", "date_time", "timestamp", "timestamp with time zone", "timestamptz", "DATE", "DATETIME", "TIMESTAMP", "DBTYPE_DATE", "DBTYPE_DBDATE", "DBTYPE_DBTIME", "DBTYPE_DBTIMESTAMP", "DBTYPE_FILETIME" };
 private int sql2_rc = 0;
 /// <summary>
 /// Names the step in progress and is put in front of err_s for exceptions other than
 /// NpgsqlException.
 /// </summary>
 private string exception_s = "";
 private string sql_trace_s = "" ;

 private IDbConnection      Connection_n;
 private IDbCommand         Command_n;
 private IDbTransaction     Transaction_n;
 private IDataReader        DataReader_n;
 private ii_write_l         sql2_write_n;

 public ii_sql2p_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
 {
  sql2_z_n    = z_ni     ;
  sql2_z_mt_n = z_mt_ni  ;

  sql2_write_n = new ii_write_l(sql2_z_n);

  Connection_n = new NpgsqlConnection();

  if (SQL2_OFF != sql2_sw_sql)
   close_v(sql2_z_n.COMMIT);
  sql2_connection1_s = "Server="+sql2_z_n.server_name_s+";";
  // The restore database text is appended directly after the database name. For system_s "abc" and
  // restore text "_x", this gives "Database=i_abc_x;Timeout=...".
  sql2_connection1_s = "Server="+sql2_z_n.server_name_s+";Database=i_"+sql2_z_n.lower_s(sql2_z_n.system_s);
  sql2_connection2_s = ";Timeout="+sql2_z_n.timeout_connect+";";
  sql2_sw_sql = SQL2_OFF;
 }

 /// <summary>
 /// Runs one statement and returns 0 or SW_ERROR, or the command result on the login path. With
 /// "SQL", data_ai is cleared and gets one entry per column in row order. "FILE..." commands write
 /// CSV to file_si instead.
 /// </summary>
 public int ExecuteSql(ArrayList data_ai, string command_si, string user_id_si, string passwd_si,
                                 string sql_si, string file_si, string add_si, string encode_si,
                                 string login_si)
 {
  int rc;
  string connection_s;
  string sql_s;
  string column_s;
  int i;
  int j;
  int PREPARE  = 0;
  int FETCH    = 1;
  int COLCOUNT = 2;
  int move_i;
  int column_cnt2 = 0;

  sql2_rc = 0;
  sql2_z_n.db_cancel = -1;
  sql2_z_n.db_error_s = "";
  sql2_z_n.db_i_error_s = "";
  try
  {
   if (sql2_z_n.equal_b(command_si,"SQL"))
    sql2_z_n.clear_v(data_ai);

   //-----------------------------------------------------User Change------------------------------
   if ((SQL2_OFF != sql2_sw_sql) && (!sql2_z_n.equal_b(user_id_si,sql2_user_id_s) || ( sql2_z_n.equal_b(sql2_z_n.db_c,'I','D') && !sql2_z_n.equal_b(sql2_z_mt_n.restore_db_s,sql2_restore_db_s))))
    close_v(sql2_z_n.COMMIT,"(CHANGE USER)");
   //-----------------------------------------------------------------------------------------------
   sql_trace_s = sql_si+(sql2_z_n.equal_b(login_si,"") ? "" : "???"+add_si);
   // The reconnect test above compares with the previous user before this line overwrites it. A
   // change in user, or in restore database when db_c is 'I' or 'D', commits and closes the
   // connection.
   sql2_user_id_s = user_id_si;
   //get restore_db-----------------
   if (sql2_z_n.equal_b(sql2_z_n.db_c,'I','D'))
   {
    // Used once and cleared in sql2_z_mt_n. A later call without a new value compares "" and
    // reconnects.
    sql2_restore_db_s    = sql2_z_mt_n.restore_db_s;
    sql2_z_mt_n.restore_db_s = "";
   }
   //-------------------------------
   sql2_z_mt_n.trace_v(0,":sql(" +
                        (sql2_z_n.equal_b(sql2_restore_db_s,"") ? "" : "[RESTORE_DB="+sql2_restore_db_s+"]") + sql2_user_id_s + ")"+
                        sql_trace_s);

   //------login is not connected---------------
   if (!sql2_z_n.equal_b(login_si,"") && sql2_z_n.equal_b(sql2_z_n.db_c,'I'))
   {
    // When db_c is 'I' and a login is given, the text goes to sql2_z_n.command instead of the
    // connection, and the result is returned without fin.
    if ('W' == sql2_z_n.os_c)
    {
     rc = sql2_z_n.command(sql_si + sql2_z_mt_n.password_s(login_si) + add_si);
     return rc;
    }
    else
    {
     sql2_z_n.command(sql_si);
     rc = sql2_z_n.command2(add_si,sql2_z_mt_n.password_s(login_si));
     return rc;
    }
   }
   //-------------------------------------
   connection_s = sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s;
   if (SQL2_OFF == sql2_sw_sql)
   {
    // Credentials apply only when the connection opens, so passwd_si is not used while it stays
    // open.
    connection_s = connection_s + "User ID="+sql2_user_id_s+";"+"Password="+passwd_si+";";
    exception_s = "ConnectionString";
    Connection_n.ConnectionString = connection_s;
    exception_s = "Open()";
    Connection_n.Open();
    sql2_sw_sql = SQL2_ON;
    exception_s = "CreateComand()";
    Command_n = Connection_n.CreateCommand();
    Command_n.CommandTimeout = sql2_z_n.timeout_sql;
   }

   //--file open----------------------------------
   if (sql2_z_n.starts_with_b(command_si,"FILE"))
   {
    sql2_sw_file = SQL2_ON;
    if (!sql2_write_n.open_b(file_si,add_si,encode_si))
    {
     rc = error(sql_si);
     return rc;
    }
   }
   else
    sql2_sw_file = SQL2_OFF;

   //--sql separate-------------------------------
   sql_s = sql2_z_n.upper_s(sql_si);

   //--begin transaction---------------------------
   if (sql2_z_n.starts_with_b(sql_s,"BEGIN "))
   {
    // For "begin  tran", i becomes 7 and the upper-cased text from there starts with "TRAN".
    for (i = 6; sql2_z_n.length(sql_si) > i; i = i + 1)
     if (' ' != sql2_z_n.get_c(sql_si,i))
      break;
    if (sql2_z_n.starts_with_b(sql2_z_n.substring_s(sql_s,i),"TRAN"))
    {
     // A BEGIN TRAN inside an open transaction starts nothing new.
     if (0 == sql2_sw_transaction)
     {
      sql2_z_mt_n.trace_v(0,":#####(BEGIN TRANSACTION)#####:");
      exception_s = "BeginTransaction()";
      Transaction_n = Connection_n.BeginTransaction();
      Command_n.Transaction = Transaction_n;
      sql2_sw_transaction = 1;
     }
     rc = fin();
     return rc;
    }
   }
   //--commit--------------------------------------
   if (sql2_z_n.starts_with_b(sql_s,"COMMIT "))
   {
    // Matches only "COMMIT " with a trailing space. A bare "COMMIT" runs as ordinary SQL.
    if (0 != transaction(sql2_z_n.COMMIT,""))
    {
     rc = error(sql_si);
     return rc;
    }
    rc = fin();
    return rc;
   }
   //--rollback------------------------------------
   if (sql2_z_n.starts_with_b(sql_s,"ROLLBACK "))
   {
    if (0 != transaction(sql2_z_n.ROLLBACK,""))
    {
     rc = error(sql_si);
     return rc;
    }
    rc = fin();
    return rc;
   }

   sql2_z_n.sql_old_s = sql2_z_n.sql_s;
   sql2_z_n.sql_s     = sql_si;

   //--sql-----------------------------------------
   Command_n.CommandText = sql_si + (sql2_z_n.equal_b(login_si,"") ? "" : (sql2_z_mt_n.password_s(login_si) + add_si));
   Command_n.Connection  = Connection_n;
   exception_s = "ExecuteReader()";
   // CommandText includes password_s(login_si), while error text uses sql_trace_s with a fixed
   // marker instead.
   DataReader_n = Command_n.ExecuteReader();
   sql2_z_n.db_record_cnt = sql2_z_n.db_affected_cnt = sql2_z_n.db_column_cnt = 0;
   sql2_z_n.db_error_s = "";
   sql2_z_n.db_i_error_s = "";
   //----move---------------------
   for (i = PREPARE; ; )
   {
    // PREPARE reads the column count, the Z_CANCEL index and the affected rows of each new result
    // set.
    if (i == PREPARE)
    {
     sql2_z_n.db_column_cnt = DataReader_n.FieldCount ;
     // Later result sets must match the first set's column count, or the call fails with "column
     // count error".
     if (0 == column_cnt2)
      column_cnt2 = sql2_z_n.db_column_cnt;
     else
      if (column_cnt2 != sql2_z_n.db_column_cnt)
      {
       sql2_z_n.err_s = "column count error (" + column_cnt2 + "!=" + sql2_z_n.db_column_cnt + ")";
       rc = error(sql_si);
       return rc;
      }
     exception_s = "getGetName(...)";
     //------------------------------------
     sql2_z_n.db_cancel = -1;
     for (j = 0; j < sql2_z_n.db_column_cnt; j = j + 1)
      if (sql2_z_n.equal_b(sql2_z_n.upper_s(DataReader_n.GetName(j)),"Z_CANCEL"))
       sql2_z_n.db_cancel = j;
     // A negative RecordsAffected adds 0.
     sql2_z_n.db_affected_cnt += ((0>DataReader_n.RecordsAffected) ? 0 : DataReader_n.RecordsAffected);

    }

    //----read----------------------------------
    exception_s = "Read()";
    if (i <= FETCH)
    {
     // sql_limit 0 means no limit. Rows are counted across result sets, and fin resets the limit.
     if (0 != sql2_z_n.sql_limit && sql2_z_n.sql_limit <= sql2_z_n.db_record_cnt)
     {
      rc = fin();
      return rc;
     }
     if (!DataReader_n.Read())
     {
      exception_s = "NextResult()";
      // The next result set, if there is one, restarts at PREPARE.
      if (DataReader_n.NextResult())
      {
        i = PREPARE;
        continue;
      }
      else
      {
       rc = fin();
       return rc;
      }
     }
     sql2_z_n.db_record_cnt++;
     sql2_column = 0;
     sql2_out_s = "";
    }
    //----get & write--------------------------
    if (sql2_column >= sql2_z_n.db_column_cnt)
    {
     // Reached after the last column of a row, or at once when a result set has no columns.
     i = FETCH;
     continue;
    }

    // NULL becomes "", and in list mode it still takes an entry.
    if (DataReader_n.IsDBNull(sql2_column))
    {
     column_s = "";
    }
    else if (-1 != sql2_z_n.index(dbtype_sx,DataReader_n.GetDataTypeName(sql2_column)))
    {
     column_s = sql2_z_n.date_time_s(DataReader_n.GetDateTime(sql2_column),0);
     // Values whose type name is "DATE" (Npgsql gives "date") are cut to their first 8 characters.
     if (sql2_z_n.equal_b(sql2_z_n.upper_s(DataReader_n.GetDataTypeName(sql2_column)), "DATE"))
      column_s = sql2_z_n.substring_s(column_s,0,8);
    }
    else
    {
     column_s = sql2_z_n.trim_end_s(DataReader_n.GetValue(sql2_column).ToString());
     if (sql2_z_n.equal_b(column_s,"System.Byte[]"))
     {
      column_s = "";
      // A byte[] is rebuilt as each byte's to_string_s text joined with no separator.
      byte []byte_ax = (byte [])DataReader_n.GetValue(sql2_column);
      for (move_i = 0; move_i < sql2_z_n.length(byte_ax); move_i = move_i + 1)
      {
       column_s = column_s + sql2_z_n.to_string_s((Int32)byte_ax[move_i]);
      }
     }
    }

    sql2_column++;
    if (SQL2_OFF == sql2_sw_file)
    {
     sql2_z_n.add_v(data_ai,column_s);
     i = COLCOUNT;
    }
    else
    {
     ii_zz_l wbuf = new ii_zz_l();
     // wbuf.s is added between columns, and the line is written after the last column.
     sql2_out_s += sql2_z_n.csv_out_s(wbuf,column_s,file_si);
     if (sql2_column != sql2_z_n.db_column_cnt)
      sql2_out_s += wbuf.s;
     else
     {
      if (!sql2_write_n.write_b(sql2_out_s))
      {
       rc = error(sql_si);
       return rc;
      }
     }
     i = COLCOUNT;
    }
   }
  }
  catch(NpgsqlException e)
  {
      sql_error(e);
      // The recorded statement is sql_trace_s, not the executed text.
      rc = error(sql_trace_s);
  }
  catch(Exception e)
  {
   sql2_z_n.err_s = exception_s + ":" + sql2_z_n.message_s(e);
   rc = error(sql_trace_s);
  }

  return rc;

 }

 private int error_set(string sql_si)
 {
  sql2_z_n.db_error_s = ""+sql2_z_n.db_c+"?";
  sql2_z_n.db_i_error_s = "ERROR";
  return error(sql_si);
 }

 /// <summary>
 /// Sets sql2_rc to SW_ERROR and fills err3_s only when sw_cgi is 0, then exits through fin.
 /// </summary>
 private int error(string sql_si)
 {
  sql2_rc = sql2_z_n.SW_ERROR;
  if (0 == sql2_z_n.sw_cgi)
   sql2_z_n.err3_s = sql_si;
  else
   sql2_z_n.err3_s = "";
  return fin();
 }

 /// <summary>
 /// Closes the file, resets sql_limit and closes the reader while ignoring errors, then returns
 /// sql2_rc.
 /// </summary>
 private int fin()
 {
  sql2_write_n.write_close_v();
  sql2_z_n.sql_limit = 0;
  try{ DataReader_n.Close(); } catch(Exception){}

  return sql2_rc;
 }

 /// <summary>
 /// For a message "23505: duplicate key ...", err_s drops the first 7 characters, and db_error_s
 /// with db_c 'P' becomes "P23505", which is DUPLICATE_KEY. Unlisted codes keep "ERROR". The full
 /// message is also written to the console.
 /// </summary>
 private void sql_error(NpgsqlException e_ni)
 {
  sql2_z_n.err_s = "";
  sql2_z_n.db_i_error_s = "ERROR";

  sql2_z_n.err_s = sql2_z_n.substring_s(e_ni.Message,7);
  sql2_z_n.db_error_s = ""+sql2_z_n.db_c+sql2_z_n.substring_s(e_ni.Message,0,5);

  sql2_z_n.console_write_v(e_ni.Message);

  if (sql2_z_n.equal_b(sql2_z_n.db_error_s, "P42710","P42P06","P42P07"))
   sql2_z_n.db_i_error_s = "EXIST" ; else
  if (sql2_z_n.equal_b(sql2_z_n.db_error_s, "P3F000","P42704","P42883","P42P01"))
   sql2_z_n.db_i_error_s = "NOT_EXIST"; else
  if (sql2_z_n.equal_b(sql2_z_n.db_error_s, "P23505"))
   sql2_z_n.db_i_error_s = "DUPLICATE_KEY";

 }

 /// <summary>
 /// Commits or rolls back according to commit_ii. NOT_TRANSACTION, or no open transaction, returns
 /// 0.
 /// </summary>
 public int transaction(int commit_ii,string s_i)
 {
  int rc = 0;

  if (sql2_z_n.NOT_TRANSACTION == commit_ii)
   return 0;
  // Errors from Commit or Rollback are reported through err_s and the return value, and the flag is still cleared.
  if (1 == sql2_sw_transaction)
  {
   try
   {
    if (sql2_z_n.COMMIT == commit_ii)
    {
     sql2_z_mt_n.trace_v(0,":#####(COMMIT TRANSACTION)"+s_i+"#####:");
     Transaction_n.Commit();
    }
    else
    {
     sql2_z_mt_n.trace_v(0,":#####(ROLLBACK TRANSACTION)"+s_i+"#####:");
     Transaction_n.Rollback();
    }
   }
   catch(Exception e)
   {
    // Every failure, including an NpgsqlException, sets only err_s, so db_error_s is left as it
    // was.
    sql2_z_n.err_s = "transaction:" + sql2_z_n.message_s(e);
    rc = sql2_z_n.SW_ERROR;
   }
   sql2_sw_transaction = 0;
  }

  return rc;
 }

 public void close_v(int commit_ii)
 {
  close_v(commit_ii,"");
 }

 /// <summary>
 /// Ends the transaction before closing the connection it belongs to. Errors from both steps are
 /// dropped.
 /// </summary>
 public void close_v(int commit_ii,string s_i)
 {
  transaction(commit_ii,s_i);

  if (SQL2_OFF != sql2_sw_sql)
  {
   try {Connection_n.Close();} catch(Exception) {}
  }
  // Set even when nothing was open, so the next ExecuteSql reopens.
  sql2_sw_sql = SQL2_OFF;
 }

}
