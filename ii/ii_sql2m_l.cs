/*
 * Runs SQL text against SQL Server for a caller and returns the result as a flat list of column
 * strings, or writes it to a file as delimited lines. ExecuteQuery opens one connection lazily and
 * keeps it across calls, reopening it when the user or restore database changes, and handles BEGIN
 * TRAN, COMMIT and ROLLBACK itself on that connection. Results, counters and error codes are
 * reported through fields of the shared sql2_z_n object. Every exit from a query goes through fin,
 * or through error and then fin, which closes the output file and the reader and resets the row
 * limit.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;

public class ii_sql2m_l{
 IDbConnection           Connection_n ;
 IDbCommand              Command_n ;
 IDbTransaction          Transaction_n;
 IDataReader             DataReader_n ;
 ii_write_l              sql2_write_n ;
 ii_z_l              sql2_z_n ;
 ii_z_mt_l          sql2_z_mt_n ;
 int                     sql2_column ;
 int                     sql2_sw_sql = 0 ;
 int                     sql2_sw_transaction = 0 ;
 int                     sql2_sw_file ;
 string                  sql2_out_s ;
 /// <summary>
 /// Flags are ints compared with these two values; sql2_sw_sql says a connection is open and
 /// sql2_sw_transaction says Transaction_n is live.
 /// </summary>
 int                     SQL2_OFF = 0 ;           int SQL2_ON = 1 ;
 string                  sql2_user_id_s = "" ;    string sql2_restore_db_s = "" ;
 string                  sql2_connection1_s = "" ;
 string                  sql2_connection2_s = "" ;
 /// <summary>
 /// Type names treated as date/time; a column is read with GetDateTime only if its name is here and
 /// its field type is DateTime.
 /// </summary>
 String [] dbtype_sx = {"date","date_time","timestamp","timestamp with time zone","timestamptz","DATE","DATETIME","TIMESTAMP","DBTYPE_DATE","DBTYPE_DBDATE","DBTYPE_DBTIME","DBTYPE_DBTIMESTAMP","DBTYPE_FILETIME"};
 int                 sql2_rc = 0;
 /// <summary>
 /// Names the step in progress, so the generic catch can prefix the failing step to the message.
 /// </summary>
 String              exception_s = "";
 string              sql_trace_s = "" ;
public ii_sql2m_l(ii_z_l z_ni,ii_z_mt_l z_mt_ni){
 sql2_z_n    = z_ni ;
 sql2_z_mt_n = z_mt_ni ;
 sql2_write_n = new ii_write_l(sql2_z_n);

 Connection_n       = new System.Data.SqlClient.SqlConnection() ;         // SQL Server          declara i variabili per connessione SQL Server.
 if ( SQL2_OFF != sql2_sw_sql ) close_v ( sql2_z_n.COMMIT );
 sql2_connection1_s = "Server="+sql2_z_n .server_name_s+";" ;   
 // An instance name, if set, is appended after a backslash; the database part is added later from
 // sql2_restore_db_s.
 sql2_connection1_s = "Data Source="+sql2_z_n.server_name_s+(sql2_z_n.equal_b(sql2_z_n.instance_s,"")?"":"\\"+sql2_z_n.instance_s)+";Connect Timeout="+sql2_z_n.timeout_connect+";"; // sqlserver
 sql2_sw_sql        = SQL2_OFF ;
}

			 public int ExecuteQuery(ArrayList data_ai,String command_si,String user_id_si,String passwd_si,String sql_si,String file_si,String add_si,String encode_si,String login_si){    // Se cambia l'utente, o con Insert/Delete cambia il database di restore, viene reistanziata la connessione e committata la transazione precedente
  sql2_rc = 0 ;
  sql2_z_n.db_cancel = -1 ;
  sql2_z_n.db_error_s = "" ;
  sql2_z_n.db_i_error_s = "" ;
  int i ;                    int j ;                    int o = 1 ;                   int s = 2 ;
 bool hasNextRows;
	 int colNum ;
String temp;
  byte[] buffer;

 try {
  if ( sql2_z_n.equal_b(command_si,"SQL"))
     sql2_z_n.clear_v(data_ai);
  // Before the new user or restore database is stored, the old connection is closed and any open
  // transaction is committed, so the lazy open below reconnects with the new values.
  if ( SQL2_OFF!=sql2_sw_sql && ( !sql2_z_n.equal_b(user_id_si,sql2_user_id_s) || ( sql2_z_n.equal_b(sql2_z_n.db_c,'I','D') && !sql2_z_n.equal_b(sql2_z_mt_n.restore_db_s,sql2_restore_db_s) ) ) ){       // 20190305  cambiato il login/password o il database di restore rifaccio il connect al DB
   close_v ( sql2_z_n.COMMIT ,"(CHANGE USER)") ;
  }
  // The trace and error text show "???" where the password from password_s would go, so the
  // password is kept out of logs.
  sql_trace_s = sql_si + ( sql2_z_n.equal_b(login_si,"") ? "" : "???"+add_si ) ;
  sql2_user_id_s = user_id_si ;
// se Insert o Delete devo modificare il database di riferimento per il back_restore
  if ( sql2_z_n.equal_b(sql2_z_n.db_c,'I','D') ){                          // 20190305
   sql2_restore_db_s       = sql2_z_mt_n.restore_db_s ;                    // 20190305  
   // Clearing the shared value makes each restore database apply to a single Insert/Delete call.
   sql2_z_mt_n.restore_db_s =  "" ;                                        // 20190305  Viene resettata la restore_db_s globale
  }                                                                       // 20190305
  sql2_z_mt_n.trace_v(0,":sql("+( sql2_z_n.equal_b(sql2_restore_db_s,"")?"":"[RESTORE_DB="+sql2_restore_db_s+"]")+sql2_user_id_s+")"+sql_trace_s );
  // With a login and db_c 'I', the statement is handed to command/command2 instead of being run
  // here, and its result is returned without calling fin.
  if (!sql2_z_n.equal_b(login_si,"") && sql2_z_n.equal_b(sql2_z_n.db_c,'I')){                   // aggiungo il comando in coda
   if ( 'W'==sql2_z_n.os_c ) 
    return sql2_z_n.command(sql_si+sql2_z_mt_n.password_s(login_si)+add_si) ;
   else { sql2_z_n.command(sql_si) ;
    return  sql2_z_n.command2(add_si,sql2_z_mt_n.password_s(login_si)) ;
   }
  }
  // sql2_restore_db_s is inserted as is between the fixed part and sql2_connection2_s.
  String connection_s = sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s ;
  if ( SQL2_OFF==sql2_sw_sql ){                                                       // Se non è stata iniziata la connessione al database
   System.Data.SqlClient.SqlConnectionStringBuilder csb_n = new System.Data.SqlClient.SqlConnectionStringBuilder(connection_s);
   csb_n.UserID = sql2_user_id_s;
   // The password goes through sql_char_s before the builder quotes the connection string.
   csb_n.Password = sql2_z_mt_n.sql_char_s(passwd_si);
   connection_s = csb_n.ConnectionString;
   exception_s = "ConnectionString";
   Connection_n.ConnectionString=connection_s;                                              // open              conn.
   exception_s = "Open()";                                        
   Connection_n.Open();                                                                     
   exception_s = "CreateComand()";
   Command_n=Connection_n.CreateCommand();                                                   // set command. 
   Command_n.CommandTimeout=sql2_z_n.timeout_sql;
   // The flag is set only after Open and CreateCommand succeed, so a failed connect is tried again
   // on the next call.
   sql2_sw_sql = SQL2_ON;
  }
  if ( sql2_z_n.starts_with_b(command_si,"FILE") ){
    sql2_sw_file=SQL2_ON;
    if (!sql2_write_n.open_b(file_si,add_si,encode_si)){
     return error(sql_si);
    }
  }                                                                                         // if FILE
  else sql2_sw_file=SQL2_OFF;
  String sql_upps=sql2_z_n.upper_s(sql_si);
  if ( sql2_z_n.starts_with_b(sql_upps,"BEGIN ") ){                                          // begin trasaction begin
   // Spaces after "BEGIN " are skipped from index 6; for "BEGIN   TRAN" i stops at 8 and the rest
   // starts with "TRAN". Other BEGIN statements fall through and run on the server.
   for (i=6;sql2_z_n.length(sql_si)>i;i++)
    if ( ' '!=sql2_z_n.get_c(sql_si,i) ) 
     break;
   if ( sql2_z_n.starts_with_b(sql2_z_n.substring_s(sql_upps,i),"TRAN") )	{		// la transazione la faccio iniziare qui, la commit chiude la transazione.
    // A second BEGIN TRAN while one is open is ignored and still returns success.
    if ( SQL2_OFF==sql2_sw_transaction ) {
     sql2_z_mt_n.trace_v(0,":#####(BEGIN TRANSACTION)#####:");
     exception_s = "BeginTransaction()";
     Transaction_n=Connection_n.BeginTransaction();
     Command_n.Transaction=Transaction_n;
     sql2_sw_transaction=SQL2_ON;
    }
    return fin() ;
   }
  }
  // The trailing space is part of the match, so a bare "COMMIT" is not caught here and is sent to
  // the server.
  if ( sql2_z_n.starts_with_b(sql_upps,"COMMIT ") ){                                         // commit transaction
   if ( SQL2_OFF!=transaction(sql2_z_n.COMMIT,"")) 
    return error(sql_si);
   return fin() ;
  }
  if ( sql2_z_n.starts_with_b(sql_upps,"ROLLBACK ") ){                                       // rollback transaction
   if ( SQL2_OFF!=transaction(sql2_z_n.ROLLBACK,"")) 
    return error(sql_si);
   return fin() ;
  }
  sql2_z_n.sql_old_s=sql2_z_n.sql_s;
  sql2_z_n.sql_s=sql_si;
  Command_n.CommandText = sql_si+( sql2_z_n.equal_b(login_si,"") ? "" : sql2_z_mt_n.password_s(login_si)+add_si ) ;      // set command text 
  // The connection is assigned again on each call, since close_v may have closed and reopened it.
  Command_n.Connection=Connection_n;                                                        // Passa la connessione per il Command  // 20220829
  exception_s = "ExecuteReader()" ;  
  DataReader_n=Command_n.ExecuteReader();	                                          // reader            sql command
  sql2_z_n.db_affected_cnt=0;                                                               // rm 20121115
  sql2_z_n.db_column_cnt=0;
  sql2_z_n.db_record_cnt=0;                                                                 // reset records processed
  sql2_z_n.db_error_s="" ;
  sql2_z_n.db_i_error_s="" ;
  // The loop is a small state machine: i=j(0) reads the result set's columns, i=o(1) reads the
  // next row, i=s(2) emits the next column. A fresh set goes 0, then one step per column at 2,
  // then 1 at row end.
  i=0;
  j=0;
  o=1;
  s=2;
  sql2_z_n.db_column_cnt=0;
  int tot_columns=0;
		while(true) {                                                                 	// 20140214
			if ( j>=i ){                                                                 	// loop across descriptors
			 sql2_z_n.db_column_cnt=DataReader_n.FieldCount;                     						// update number of columns
			 if ( 0==tot_columns ) 
			   tot_columns=sql2_z_n.db_column_cnt ;
			 else if ( tot_columns!=sql2_z_n.db_column_cnt) {
			   sql2_z_n.err_s = "column count error ("+tot_columns+"!="+sql2_z_n.db_column_cnt+")" ;
			   return error(sql_si)  ;                          	                // Descriptor error
			 }
			 exception_s = "getGetName(...)";
			 // db_cancel ends as the index of the last column named Z_CANCEL in any letter case,
			 // or -1.
			 sql2_z_n.db_cancel=-1;
			 for (colNum=0;colNum<sql2_z_n.db_column_cnt;colNum++)                              	// loop across columns
			  if ( sql2_z_n.equal_b(sql2_z_n.upper_s(DataReader_n.GetName(colNum)),"Z_CANCEL") )
			    sql2_z_n.db_cancel = colNum;                                  	// numero della colonna
			 // RecordsAffected is added only when non-negative, so statements reporting -1 do not
			 // lower the total.
			 if ( 0<=DataReader_n.RecordsAffected )
			  sql2_z_n.db_affected_cnt += DataReader_n.RecordsAffected;       	// add num rows affected so far
			}
			exception_s = "Read()";
			if ( o>=i ) {																// LEGGO LA RIGA SUCCESSIVA FINCHE CE N'E'
					// The limit is checked before each Read: with sql_limit 5, five rows are
					// counted and the sixth is never read. fin resets the limit to 0, so it holds
					// for one call.
					if ( sql2_z_n.sql_limit!=0 && sql2_z_n.sql_limit<=sql2_z_n.db_record_cnt )   // break if limit reached
						return fin() ;
					hasNextRows = DataReader_n.Read();
					if ( !hasNextRows ) {
						exception_s = "NextResult()";
						// A further result set resets i to j so its column names and count are
						// read again.
						if ( DataReader_n.NextResult() ) {
							i=j;
							continue;
						}
						return fin() ;
					}
					sql2_z_n.db_record_cnt++;                        // one more record created
					sql2_column=0;                                   // reset cursore
					sql2_out_s="";
			}
			// With zero columns each row is counted but nothing is emitted, and the next row is
			// read.
			if ( sql2_column>=sql2_z_n.db_column_cnt ) {															// fine colonne della riga corrente
					i=o;
			} else {
					if ( DataReader_n.IsDBNull(sql2_column) )
					temp="";                                                                                              // 20180327 se il campo é null la variabile temp deve valere blank
						else if ( -1!=sql2_z_n.index(dbtype_sx,DataReader_n.GetDataTypeName(sql2_column)) && typeof(DateTime)==DataReader_n.GetFieldType(sql2_column) ){  // 20140214 per i tipi datetime bypassa la conversione di GetValue
						temp = sql2_z_n.date_time_s(DataReader_n.GetDateTime(sql2_column),0);  // 20140214
						if ( sql2_z_n.equal_b(DataReader_n.GetDataTypeName(sql2_column),"DATE") )  
						  temp = sql2_z_n.substring_s(temp,0,8) ;                                // 20180327 se il campo é date la variabile temp deve valere yyyymmgg
					} else {
						// GetValue's ToString gives the type name for byte arrays; that text is
						// used to detect BLOB columns.
						temp = sql2_z_n.trim_end_s(DataReader_n.GetValue(sql2_column).ToString()); 			// 20140211 GetValue per intercettare i campi BLOB
						if ( sql2_z_n.equal_b(temp,"System.Byte[]") ) {
							temp="";
							buffer = (byte[])DataReader_n.GetValue(sql2_column);
							int i_x;
							// Each byte is turned to text with to_string_s of its integer value
							// and appended with no separator.
							for (i_x=0; i_x < sql2_z_n.length(buffer) ;i_x++ )
								temp += sql2_z_n.to_string_s((int) buffer[i_x]);
						}
					}
					sql2_column++;
					
					
					if ( SQL2_OFF==sql2_sw_file ){
					  sql2_z_n.add_v(data_ai,temp);
					  // Values of all rows go into data_ai one after another; callers split rows
					  // using db_column_cnt.
					  i=s;
					} else {
					 // csv_zz.s is appended after every column but the last; the whole line is
					 // written when the last column is reached.
					 ii_zz_l csv_zz = new ii_zz_l(); 
					 sql2_out_s += sql2_z_n.csv_out_s(csv_zz,temp,file_si) ;
					 if ( sql2_column!=sql2_z_n.db_column_cnt )
						sql2_out_s += csv_zz.s ;
					 else if ( !sql2_write_n.write_b(sql2_out_s) ) {															// last column
							return error(sql_si);
					 }
					 i=s ;
					}																												// if FILE
			}
		}
 }
 catch ( System.Data.SqlClient.SqlException e ){
  sql_error(e);
  // The trace text, not the raw SQL, is reported, so a password appended from login_si is not
  // shown.
  return error(sql_trace_s) ;
 }
 catch ( Exception e ){ 
  sql2_z_n.err_s = exception_s+":"+sql2_z_n.message_s(e) ;
  return error(sql_trace_s);
 }
}


private int error_set(string sql_si){
 // db_error_s becomes db_c followed by "?", marking an error with no server number.
 sql2_z_n.db_error_s=sql2_z_n.db_c+"?";
 sql2_z_n.db_i_error_s="ERROR" ;
 return error(sql_si);                                                                 
}


private int error(string sql_si){
 sql2_rc=sql2_z_n.SW_ERROR; 
 // The failing SQL is kept in err3_s only when sw_cgi is 0; otherwise err3_s is cleared.
 if ( 0==sql2_z_n.sw_cgi ) sql2_z_n.err3_s = sql_si ;
 else                      sql2_z_n.err3_s = "" ;
 return fin();                                                                           
}


private int fin(){
 sql2_write_n.write_close_v();
 sql2_z_n.sql_limit = 0 ;       
 // Closing the reader may throw, for example before any query has run; that is ignored so fin
 // still returns sql2_rc.
 try { DataReader_n.Close(); } catch ( Exception ) {}          
 return sql2_rc;
}


private void sql_error(System.Data.SqlClient.SqlException e_ni){ 
 sql2_z_n.err_s = "" ;
 sql2_z_n.db_i_error_s="ERROR" ;
 // Every server error is joined in err_s with its line number in parentheses, but only the last
 // error's number is used as the code.
 for ( int i = 0 ; i<e_ni.Errors.Count ; i++ ) sql2_z_n.err_s = sql2_z_n.err_s+"("+e_ni.Errors[i].LineNumber+")"+e_ni.Errors[i].Message ;  // all error show
 sql2_z_n.db_error_s = sql2_z_n.db_c+e_ni.Errors[e_ni.Errors.Count-1].Number.ToString();
 // Codes are db_c plus the number; listed codes map to EXIST, NOT_EXIST or DUPLICATE_KEY, and any
 // other stays ERROR.
 if ( sql2_z_n.equal_b(sql2_z_n.db_error_s,"M2714","M1801","M15023","M15025","M15026","M15061")) sql2_z_n.db_i_error_s = "EXIST" ;//   object exist status sqlserver
 else if ( sql2_z_n.equal_b(sql2_z_n.db_error_s,"M208","M3701","M3727") || sql2_z_n.equal_b(sql2_z_n.db_error_s,"M15001","M15007","M15008","M15009","M15010","M15012","M15015"))  sql2_z_n.db_i_error_s = "NOT_EXIST" ; // object not exist status sqlserver
 else if ( sql2_z_n.equal_b(sql2_z_n.db_error_s,"M2627","M3621"))  sql2_z_n.db_i_error_s = "DUPLICATE_KEY" ;     // if sqlserver DUPLICATE_KEY
}


public int transaction(int commit_ii,string s_i){                                        // if commit_ii != NOT_TRANSACTION commit or rollback the open transaction
 int rc = 0 ;
 // With no transaction open nothing happens and 0 is returned.
 if ( sql2_z_n.NOT_TRANSACTION == commit_ii ) return 0 ;
 if ( SQL2_ON == sql2_sw_transaction ) {               // iniziata la transazione
  try {  
   if ( sql2_z_n.COMMIT == commit_ii ) {
    sql2_z_mt_n.trace_v(0,":#####(COMMIT TRANSACTION)"+s_i+"#####:");
    Transaction_n.Commit();                                      
   } else {
    sql2_z_mt_n.trace_v(0,":#####(ROLLBACK TRANSACTION)"+s_i+"#####:");
    Transaction_n.Rollback();                                    
   }
  }  
  catch ( Exception e ){ 
   sql2_z_n.err_s = "Commit/Rollback:"+sql2_z_n.message_s(e) ;
   rc = sql2_z_n.SW_ERROR ;
  }
  // The flag is cleared even if Commit or Rollback throws, so a later BEGIN TRAN starts a new
  // transaction.
  sql2_sw_transaction = SQL2_OFF ;
 }
 return rc ;
}


 public void close_v(int commit_ii){
  close_v(commit_ii,"");
 }

public void close_v(int commit_ii,string s_i){
 // The transaction is ended before the connection closes; its return code is not checked here.
 transaction(commit_ii,s_i);                                 // commit or rollback transaction
 if ( SQL2_OFF != sql2_sw_sql ){
  try { Connection_n.Close(); }  catch ( Exception ) {} ;
 }        
 // Clearing the flag makes the next ExecuteQuery reopen the connection.
 sql2_sw_sql=SQL2_OFF;
}

} // sql2m
