using System;
using System.Collections;
using System.Windows.Forms;
using System.Data;

/// <summary>
/// Runs SQL on MySQL under the caller's login, keeping one connection and at most one transaction
/// open across calls. Each row's values are returned as a flat list or written as CSV lines.
/// </summary>
public class ii_sql2l_l{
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
 /// The sw_ flags hold SQL2_OFF or SQL2_ON. sql2_sw_sql records whether Connection_n is open and
 /// Command_n exists.
 /// </summary>
 int                     SQL2_OFF = 0 ;           int SQL2_ON = 1 ;
 string                  sql2_user_id_s = "" ;    string sql2_restore_db_s = "" ;
 string                  sql2_connection1_s = "" ;
 string                  sql2_connection2_s = "" ;
 /// <summary>
 /// Type names GetDataTypeName may report for date/time columns. A match is read through
 /// GetDateTime instead of GetValue().ToString().
 /// </summary>
 String [] dbtype_sx = {"date","date_time","timestamp","timestamp with time zone","timestamptz","DATE","DATETIME","TIMESTAMP","DBTYPE_DATE","DBTYPE_DBDATE","DBTYPE_DBTIME","DBTYPE_DBTIMESTAMP","DBTYPE_FILETIME"};
 int                 sql2_rc = 0;
 String              exception_s = "";
 string              sql_trace_s = "" ;

public ii_sql2l_l(ii_z_l z_ni,ii_z_mt_l z_mt_ni){
 sql2_z_n    = z_ni ;
 sql2_z_mt_n = z_mt_ni ;
 sql2_write_n = new ii_write_l(sql2_z_n);

 Connection_n       = new MySql.Data.MySqlClient.MySqlConnection() ;         // MySQL               declara i variabili per connessione MySql.
 if ( SQL2_OFF != sql2_sw_sql ) close_v ( sql2_z_n.COMMIT );
 sql2_connection1_s = "Server="+sql2_z_n .server_name_s+";" ;   
 // The restore database fragment and the credentials are appended after this at first connect.
 // Each part must end with ';' so the keys stay separated.
 sql2_connection1_s = "Server="+sql2_z_n .lower_s(sql2_z_n .server_name_s)+";Database=mysql;Connect Timeout="+sql2_z_n.timeout_connect+";Charset=utf8mb4;" ;  // radice connessione MySql.
 sql2_sw_sql        = SQL2_OFF ;
}

			 /// <summary>
			 /// Returns 0 on success or SW_ERROR. With command "SQL" data_ai is cleared first. With
			 /// "FILE..." rows go to file_si as CSV instead of data_ai. A BEGIN TRAN, COMMIT or
			 /// ROLLBACK statement only changes transaction state and reads no rows.
			 /// </summary>
			 public int ExecuteQuery(ArrayList data_ai,String command_si,String user_id_si,String passwd_si,String sql_si,String file_si,String add_si,String encode_si,String login_si){    // Se cambia l'utente, o con Insert/Delete cambia il database di restore, viene reistanziata la connessione e committata la transazione precedente
  sql2_rc = 0 ;
  sql2_z_n.db_cancel = -1 ;
  sql2_z_n.db_error_s = "" ;
  sql2_z_n.db_i_error_s = "" ;
  int i ;                    int j ;                    int o = 1 ;                   int s = 2 ;
 bool hasNextRows;
	 int colNum ;
	string temp;
  byte[] buffer;

 try {
  if ( sql2_z_n.equal_b(command_si,"SQL"))
     sql2_z_n.clear_v(data_ai);
  // A different user, or an Insert/Delete whose restore database differs from the one in use,
  // needs a new connection string. The old connection is committed and closed so the next step
  // reconnects.
  if ( SQL2_OFF!=sql2_sw_sql && ( !sql2_z_n.equal_b(user_id_si,sql2_user_id_s) || ( sql2_z_n.equal_b(sql2_z_n.db_c,'I','D') && !sql2_z_n.equal_b(sql2_z_mt_n.restore_db_s,sql2_restore_db_s) ) ) ){       // 20190305  cambiato il login/password o il database di restore rifaccio il connect al DB
   close_v ( sql2_z_n.COMMIT ,"(CHANGE USER)") ;
  }
  // The trace shows "???" in place of the password_s(login_si) text that is appended to the
  // executed command.
  sql_trace_s = sql_si + ( sql2_z_n.equal_b(login_si,"") ? "" : "???"+add_si ) ;
  sql2_user_id_s = user_id_si ;
// se Insert o Delete devo modificare il database di riferimento per il back_restore
  if ( sql2_z_n.equal_b(sql2_z_n.db_c,'I','D') ){                          // 20190305
   sql2_restore_db_s       = sql2_z_mt_n.restore_db_s ;                    // 20190305  
   sql2_z_mt_n.restore_db_s =  "" ;                                        // 20190305  Viene resettata la restore_db_s globale
  }                                                                       // 20190305
  sql2_z_mt_n.trace_v(0,":sql("+( sql2_z_n.equal_b(sql2_restore_db_s,"")?"":"[RESTORE_DB="+sql2_restore_db_s+"]")+sql2_user_id_s+")"+sql_trace_s );
  // For an Insert with a login, the statement is handed to command/command2 instead of running on
  // this connection. No connection is opened and no rows are read.
  if (!sql2_z_n.equal_b(login_si,"") && sql2_z_n.equal_b(sql2_z_n.db_c,'I')){                   // aggiungo il comando in coda
   if ( 'W'==sql2_z_n.os_c ) 
    return sql2_z_n.command(sql_si+sql2_z_mt_n.password_s(login_si)+add_si) ;
   else { sql2_z_n.command(sql_si) ;
    return  sql2_z_n.command2(add_si,sql2_z_mt_n.password_s(login_si)) ;
   }
  }
  // restore_db_s is placed as-is between the two fixed parts, so if it is not empty it must be a
  // complete "key=value;" fragment.
  String connection_s = sql2_connection1_s + sql2_restore_db_s + sql2_connection2_s ;
  // The flag is set only after Open() and CreateCommand() succeed, so a failed connect is
  // retried on the next call.
  if ( SQL2_OFF==sql2_sw_sql ){                                                       // Se non è stata iniziata la connessione al database
   MySql.Data.MySqlClient.MySqlConnectionStringBuilder csb_n = new MySql.Data.MySqlClient.MySqlConnectionStringBuilder(connection_s);
   csb_n.UserID = sql2_user_id_s;
   csb_n.Password = passwd_si;
   connection_s = csb_n.ConnectionString;
   exception_s = "ConnectionString";
   Connection_n.ConnectionString=connection_s;                                              // open              conn.
   exception_s = "Open()";                                        
   Connection_n.Open();                                                                     
   exception_s = "CreateComand()";
   Command_n=Connection_n.CreateCommand();                                                   // set command. 
   Command_n.CommandTimeout=sql2_z_n.timeout_sql;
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
  // "BEGIN " needs the trailing space. Extra spaces before TRAN are skipped, so "BEGIN
  // TRANSACTION" matches. A second BEGIN while a transaction is open does nothing.
  if ( sql2_z_n.starts_with_b(sql_upps,"BEGIN ") ){                                          // begin trasaction begin
   for (i=6;sql2_z_n.length(sql_si)>i;i++)
    if ( ' '!=sql2_z_n.get_c(sql_si,i) ) 
     break;
   // Other BEGIN statements fall through and run as ordinary SQL.
   if ( sql2_z_n.starts_with_b(sql2_z_n.substring_s(sql_upps,i),"TRAN") )	{		// la transazione la faccio iniziare qui, la commit chiude la transazione.
    if ( SQL2_OFF==sql2_sw_transaction ) {
     sql2_z_mt_n.trace_v(0,":#####(BEGIN TRANSACTION)#####:");
     exception_s = "BeginTransaction()";
     Transaction_n=Connection_n.BeginTransaction();        // mysql
     Command_n.Transaction=Transaction_n;
     sql2_sw_transaction=SQL2_ON;
    }
    return fin() ;
   }
  }
  // Needs a trailing space: a bare "COMMIT" or "ROLLBACK" goes to ExecuteReader, not to
  // transaction().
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
  // The executed text includes password_s(login_si). sql_s keeps only sql_si.
  Command_n.CommandText = sql_si+( sql2_z_n.equal_b(login_si,"") ? "" : sql2_z_mt_n.password_s(login_si)+add_si ) ;      // set command text 
  Command_n.Connection=Connection_n;                                                        // Passa la connessione per il Command  // 20220829
  exception_s = "ExecuteReader()" ;  
  DataReader_n=Command_n.ExecuteReader();	                                                // reader            sql command
  sql2_z_n.db_affected_cnt=0;                                                               // rm 20121115
  sql2_z_n.db_column_cnt=0;
  sql2_z_n.db_record_cnt=0;                                                                 // reset records processed
  sql2_z_n.db_error_s="" ;
  sql2_z_n.db_i_error_s="" ;
  // Loop state: i chooses the step. j=0 means read column descriptors, o=1 means read the next
  // row, s=2 means emit the next column. For example, i=0 reads the descriptors, then reads row 1
  // and sets i=2 per column. After the last column i=1 reads the next row. A new result set sets
  // i=0.
  i=0;
  j=0;
  o=1;
  s=2;
  sql2_z_n.db_column_cnt=0;
  int tot_columns=0;
		while(true) {                                                                 	// 20140214
			// Every result set must have the same column count as the first, because rows go to
			// one flat list or one CSV file. A mismatch ends the call with an error.
			if ( j>=i ){                                                                 	// loop across descriptors
			 sql2_z_n.db_column_cnt=DataReader_n.FieldCount;                     		// update number of columns
			 if ( 0==tot_columns ) 
			   tot_columns=sql2_z_n.db_column_cnt ;
			 else if ( tot_columns!=sql2_z_n.db_column_cnt) {
			   sql2_z_n.err_s = "column count error ("+tot_columns+"!="+sql2_z_n.db_column_cnt+")" ;
			   return error(sql_si)  ;                          	                // Descriptor error
			 }
			 exception_s = "getGetName(...)";
			 // db_cancel is the index of the last column named Z_CANCEL (any case), or -1 if there
			 // is none.
			 sql2_z_n.db_cancel=-1;
			 for (colNum=0;colNum<sql2_z_n.db_column_cnt;colNum++)                              	// loop across columns
			  if ( sql2_z_n.equal_b(sql2_z_n.upper_s(DataReader_n.GetName(colNum)),"Z_CANCEL") )
			    sql2_z_n.db_cancel = colNum;                                    	// numero della colonna
			 // RecordsAffected is negative for pure SELECTs, so only non-negative counts are
			 // summed.
			 if ( 0<=DataReader_n.RecordsAffected )
			  sql2_z_n.db_affected_cnt += DataReader_n.RecordsAffected;       	// add num rows affected so far
			}
			exception_s = "Read()";
			if ( o>=i ) {																// LEGGO LA RIGA SUCCESSIVA FINCHE CE N'E'
					// sql_limit 0 means no limit. fin() resets it to 0, so a limit applies to one
					// call only.
					if ( sql2_z_n.sql_limit!=0 && sql2_z_n.sql_limit<=sql2_z_n.db_record_cnt )   // break if limit reached
						return fin() ;
					hasNextRows = DataReader_n.Read();
					if ( !hasNextRows ) {
						exception_s = "NextResult()";
						if ( DataReader_n.NextResult() ) {
							i=j;
							continue;
						}
						return fin() ;
					}
					sql2_z_n.db_record_cnt++;																		// one more record created
					sql2_column=0;   							// reset cursore
					sql2_out_s="";
			}
			// Past the last column, no value is read. Setting i=o makes the next pass fetch the
			// next row.
			if ( sql2_column>=sql2_z_n.db_column_cnt ) {															// fine colonne della riga corrente
					i=o;
			} else {
					// NULL becomes "", so it cannot be told apart from an empty string.
					if ( DataReader_n.IsDBNull(sql2_column) )
						temp="";																		// 20180327 se il campo è null la variabile temp deve valere blank
					else if ( -1!=sql2_z_n.index(dbtype_sx,DataReader_n.GetDataTypeName(sql2_column)) ){  // 20140214 per i tipi datetime bypassa la conversione di GetValue
					 temp = sql2_z_n.date_time_s(DataReader_n.GetDateTime(sql2_column),0);				// 20140214
						// For DATE the first 8 characters of date_time_s are kept.
						if ( sql2_z_n.equal_b(DataReader_n.GetDataTypeName(sql2_column),"DATE") )
							temp = sql2_z_n.substring_s(temp,0,8) ;							// 20180327 se il campo è date la variabile temp deve valere yyyymmgg
					}
					else {                               
					temp = sql2_z_n.trim_end_s(DataReader_n.GetValue(sql2_column).ToString()); 			// 20140211 GetValue per intercettare i campi BLOB
						// Binary values are detected by their ToString() text. Each byte is then
						// appended as its integer through to_string_s, with no separator.
						if ( sql2_z_n.equal_b(temp,"System.Byte[]") ) {
							temp="";
							buffer = (byte[])DataReader_n.GetValue(sql2_column);
							int i_x;
							for (i_x=0; i_x < sql2_z_n.length(buffer) ;i_x++ )
								temp += sql2_z_n.to_string_s((int) buffer[i_x]);
						}
					}
					sql2_column++;
					
					
					// Without FILE, every value of every row is appended to data_ai in order. A
					// caller splits rows using db_column_cnt.
					if ( SQL2_OFF==sql2_sw_file ){
					  sql2_z_n.add_v(data_ai,temp);
					  i=s;
					} else {
					 // A new CsvFieldBuffer per field. Its s is appended as the separator after
					 // every field but the last, and the full line is written only once the row's
					 // last column is done.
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
 catch ( MySql.Data.MySqlClient.MySqlException e ){
  sql_error(e);
  // The trace text is reported here so the password_s(login_si) part is not copied into err3_s.
  return error(sql_trace_s) ;
 }   
 catch ( Exception ex){ 
  sql2_z_n.err_s = exception_s+":"+sql2_z_n.message_s(ex) ;
  return error(sql_trace_s);
 }
}


/// <summary>
/// Marks a generic failure as db_c followed by "?".
/// </summary>
private int error_set(string sql_si){
 sql2_z_n.db_error_s=sql2_z_n.db_c+"?";
 sql2_z_n.db_i_error_s="ERROR" ;
 return error(sql_si);                                                                 
}


/// <summary>
/// err3_s gets the failing SQL only when sw_cgi is 0.
/// </summary>
private int error(string sql_si){
 sql2_rc=sql2_z_n.SW_ERROR; 
 if ( 0==sql2_z_n.sw_cgi ) sql2_z_n.err3_s = sql_si ;
 else                      sql2_z_n.err3_s = "" ;
 return fin();                                                                           
}


/// <summary>
/// Common exit for every return path. It closes the output file and the reader, and clears
/// sql_limit. A failing or null reader is ignored.
/// </summary>
private int fin(){
 sql2_write_n.write_close_v();
 sql2_z_n.sql_limit = 0 ;       
 try { DataReader_n.Close(); } catch ( Exception ) {}          
 return sql2_rc;
}


private void sql_error(MySql.Data.MySqlClient.MySqlException e_ni){ 
 sql2_z_n.err_s = "" ;
 sql2_z_n.db_i_error_s="ERROR" ;
 sql2_z_n.err_s = e_ni.Message;
 // The code is db_c followed by the MySQL error number, matched as whole strings below.
 sql2_z_n.db_error_s = sql2_z_n.db_c.ToString()+e_ni.Number;
 // MySQL 1396 is used for both CREATE and DROP of users, so the message text decides EXIST or
 // NOT_EXIST.
 if ( sql2_z_n.equal_b(sql2_z_n.db_error_s,"L1050") || ( sql2_z_n.equal_b(sql2_z_n.db_error_s,"L1396") && -1!=sql2_z_n.index(sql2_z_n.err_s,"Operation CREATE "))) sql2_z_n.db_i_error_s = "EXIST" ;                              // object exist status mysql5        
 else if ( sql2_z_n.equal_b(sql2_z_n.db_error_s,"L1008","L1051","L1091","L1146","L1305","L1360") || ( sql2_z_n.equal_b(sql2_z_n.db_error_s,"L1396") && -1!=sql2_z_n.index(sql2_z_n.err_s,"Operation DROP "))) sql2_z_n.db_i_error_s = "NOT_EXIST" ;   // object not exist status mysql5
 else if ( sql2_z_n.equal_b(sql2_z_n.db_error_s,"L1062")) sql2_z_n.db_i_error_s = "DUPLICATE_KEY" ;                                                                                   // if mysql DUPLICATE_KEY
}


/// <summary>
/// Commits or rolls back only if this object began a transaction. The flag is cleared even when
/// Commit/Rollback throws, so the next BEGIN TRAN starts a new one.
/// </summary>
public int transaction(int commit_ii,string s_i){                                        // if commit_ii != NOT_TRANSACTION commit or rollback the open transaction
 int rc = 0 ;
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
  catch ( Exception ex ){ 
   sql2_z_n.err_s = sql2_z_n.message_s(ex) ;
   rc = sql2_z_n.SW_ERROR ;
  }
  sql2_sw_transaction = SQL2_OFF ;
 } 
 return rc ;
}


 public void close_v(int commit_ii){
  close_v(commit_ii,"");
 }

/// <summary>
/// The transaction is ended before the connection is closed. The flag is reset even when no
/// connection was open.
/// </summary>
public void close_v(int commit_ii,string s_i){
 transaction(commit_ii,s_i);                                 // commit or rollback transaction
 if ( SQL2_OFF != sql2_sw_sql ){
  try { Connection_n.Close(); }  catch ( Exception ) {} ;
 }        
 sql2_sw_sql=SQL2_OFF;
}



} // sql2l
