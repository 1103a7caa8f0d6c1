/*
 * Resolves select expressions, builds INSERT and UPDATE column text, reads '+' or '-' signs from
 * the program text, looks up data names in enclosing programs, checks login and menu permissions
 * against security tables, works out one-operator integer expressions, runs sections with the
 * current context saved, and checks version settings. ii_program_list_l keeps a stack of program
 * objects and keeps z_mt_n.program_n pointing at the last one. ii_read_l reads a file one line at
 * a time. Errors are reported by setting z_n.err_s and returning false or a nonzero code.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Security.Cryptography;
using System.Net.Sockets;
using I24PROTU4;
using Microsoft.Win32;
using System.Management;

#pragma warning disable 414, 219, 168

public partial class ii_program_l {
 /// <summary>
 /// Stores the item in now_n. If its trimmed select text is not empty, that text goes to edit_s;
 /// otherwise the item's name goes to set_alias_column_name_s.
 /// </summary>
 private string select_s(ii_data_l i_n){now_n=i_n;return(!z_n.equal_b((z_n.trim_s(i_n.select_s)),"")?z_mt_n.edit_s((z_n.trim_s(i_n.select_s))):z_mt_n.set_alias_column_name_s(i_n.name_s));}
 /// <summary>
 /// Builds "(cols) VALUES(vals)" when si starts with "_O_INSERT", otherwise "SET col=val,...". A
 /// "W." or "F." prefix, in any case, is cut from the entry and written back into the array, and it
 /// picks o_ws_s or o_fs_s as the value prefix. Example: {"F.A","B"} with "_O_INSERT" gives
 /// "(A,B,names) VALUES(" + o_fs_s + "A," + o_ws_s + "B,values)". Only an exact "_O_UPDATE_ADD",
 /// "_O_UPDATE_CHANGE" or "_O_INSERT" appends the extra update or insert text.
 /// </summary>
 private string o_insert_update_s(string si){string s="";string w="";string v="";for(int i=0;i<z_n.count(o_insert_update_sx);i++){s=z_mt_n.db_n.o_ws_s;if(z_n.starts_with_b((z_n.upper_s(o_insert_update_sx[i])),"W.")){o_insert_update_sx[i]=z_n.substring_s(o_insert_update_sx[i],2);}else if(z_n.starts_with_b((z_n.upper_s(o_insert_update_sx[i])),"F.")){o_insert_update_sx[i]=z_n.substring_s(o_insert_update_sx[i],2);s=z_mt_n.db_n.o_fs_s;}if(z_n.starts_with_b(si,"_O_INSERT")){w=w+((!z_n.equal_b(w,""))?",":"(")+o_insert_update_sx[i];v=v+((!z_n.equal_b(v,""))?",":" VALUES(")+s+o_insert_update_sx[i];}else{w=w+((!z_n.equal_b(w,""))?",":"SET ")+o_insert_update_sx[i]+"="+s+o_insert_update_sx[i];}}if(z_n.equal_b(si,"_O_UPDATE_ADD")){w=w+","+z_mt_n.z_update_s("ADD","","");}else if(z_n.equal_b(si,"_O_UPDATE_CHANGE")){w=w+","+z_mt_n.z_update_s("CHANGE","","");}else if(z_n.equal_b(si,"_O_INSERT")){w=w+","+z_mt_n.z_insert_name_s();v=v+","+z_mt_n.z_insert_value_s();}return (w+((!z_n.starts_with_b(si,"_O_INSERT"))?"":")"+v+")"));}
 /// <summary>
 /// Both error helpers set err_s and return false, so a caller can fail with a single return
 /// statement.
 /// </summary>
 private bool set_data_err_b(string s_si){z_n.err_s="not found (data name) ("+s_si+") ";return(false);}
 private bool set_data_err2_b(string property_s){z_n.err_s="not found (property name) ("+property_s+") ";return(false);}
 /// <summary>
 /// Returns 0 if any of the next i_ii characters at cursor prog_n.i is past the end or is '='.
 /// Spaces after them are skipped, and only a '+' or '-' counts as a match. If prog_left_b accepts
 /// s1_si, or a non-empty s2_si, the cursor moves 1+spaces, and '+' gives 2 and '-' gives 1.
 /// Otherwise the cursor also skips the i_ii characters, and '+' gives 1 and '-' gives 2. Example:
 /// i_ii=2, text "ab +", no left match: the cursor moves 4 and the result is 1.
 /// </summary>
 private int sw_check_b(int i_ii,string s1_si,string s2_si){int i=0;for(i=0;i<i_ii;i++){if(z_n.length(z_n.prog_s_n.s)<=z_n.prog_n.i+i||z_n.get_c(z_n.prog_s_n.s,z_n.prog_n.i+i)=='='){return(0);}}char c=' ';for(i=0;z_n.prog_n.i+i_ii+i<z_n.length(z_n.prog_s_n.s);i++){ if(z_n.equal_b(z_n.get_c(z_n.prog_s_n.s,z_n.prog_n.i+i_ii+i),' ')){continue;}if(z_n.equal_b(c=z_n.get_c(z_n.prog_s_n.s,z_n.prog_n.i+i_ii+i),'+','-')){if(z_n.prog_left_b(s1_si) || (!z_n.equal_b(s2_si,"") && z_n.prog_left_b(s2_si))){z_n.prog_n.i+=1+i;return((c!='+')?1:2);}z_n.prog_n.i+=1+i+i_ii;return((c!='-')?1:2);} break;}return(0);}
 /// <summary>
 /// Clears the set_data_* results first, so a failed search leaves them empty. The search runs from
 /// the second-to-last program back to the first, which skips the current program. In each program
 /// it checks data_a, set_a, work_a and then table_a, and the first match wins. A name starting
 /// "&amp;." is rebuilt for each program with that program's alias: "&amp;.X" with alias "T"
 /// becomes "&amp;T.X". With only one program, it returns false.
 /// </summary>
 private bool set_old_data_data_b(string name_si){set_data_data_n=null;set_data_data_s="";set_data_type_c=' ';if(z_n.length(name_si)>0){if(z_n.count(z_mt_n.program_list_n.a)==1){return(false);}for(int i=z_n.count(z_mt_n.program_list_n.a)-2;0<=i;--i){string table_alias_s=!z_n.starts_with_b(name_si,"&.")?name_si:"&"+((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,i)).table_alias_s+z_n.substring_s(name_si,1);if(set_data_data_b(table_alias_s,((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,i)).data_a)){return(true);}if(set_data_data_b(table_alias_s,((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,i)).set_a)){return(true);}if(set_data_data_b(table_alias_s,((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,i)).work_a)){return(true);}if(set_data_data_b(table_alias_s,((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,i)).table_a)){return(true);}}}return(false);}
 /// <summary>
 /// The person and password come from security_a, or from the uppercased CGI fields when sw_cgi is
 /// not 0. When sw_ii is not 1, there must be exactly one active PERSON, ADMIN or GUEST row. Its
 /// CASE column must be blank: it holds the begin date if that is in the future, the end date if
 /// that has passed, or 'LIMIT' when the password has expired. The stored password is padded to 16
 /// characters and must equal the value from pwd_s. When sw_ii is 1, the stored person values are
 /// used as they are. If security_check_b refuses, a job row or else a group row must have a blank
 /// status, and that row gets the date and computer stamp. The person row is stamped last.
 /// </summary>
 public bool password_b(int sw_ii){string person_s="";string password_s="";if(z_n.sw_cgi==0){person_s=((ii_data_l)z_n.get_n(z_n.security_a,PERSON)).data_s;password_s=((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).data_s;}else{person_s=z_n.upper_s(z_n.person_cgi_s);password_s=z_n.upper_s(z_n.password_cgi_s);}string new_password_s="";string update_s="USE_DATE17="+z_mt_n.db_n.now17_s+",USE_COMPUTER="+z_mt_n.sql_char_s(z_n.computer_s);if(sw_ii!=1){if(z_mt_n.sql_n.sql_dbo_zzzz("SELECT "+(z_n.db_c!='D'?"":"CAST(")+"SYSTEM_PASSWORD"+(z_n.db_c!='D'?"":" AS VARCHAR(16))")+",SYSTEM_SECURITY_MARK,SYSTEM_PERSON_NAME,"+(z_n.db_c!='D'?"":"CAST(")+"SYSTEM_PERMISSION"+(z_n.db_c!='D'?"":" AS VARCHAR(4))")+",CASE WHEN SYSTEM_BEGIN_DATE>"+z_mt_n.db_n.now8_s+" THEN SYSTEM_BEGIN_DATE  WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<"+z_mt_n.db_n.now8_s+" THEN SYSTEM_END_DATE WHEN SYSTEM_PASSWORD_LIMIT_DATE!=' ' AND SYSTEM_PASSWORD_LIMIT_DATE<"+z_mt_n.db_n.now8_s+" THEN 'LIMIT' ELSE ' ' END,SYSTEM_ERROR_COUNT FROM "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_I_SECURITY_TABLE WHERE SYSTEM_PERSON="+z_mt_n.sql_char_s(person_s)+" AND SYSTEM_SECURITY_MARK IN('PERSON','ADMIN','GUEST') AND Z_CANCEL=' '") != 0){return(false);}if(z_n.db_record_cnt!=1){return(false);}if(!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,4),"")){return(false);}new_password_s=ii_password_l.pwd_s(person_s,z_n.setup_s,password_s,z_n);string myassword_s=(string)z_n.get_n(z_mt_n.sql_n.sql_a,0);while(z_n.length(myassword_s)<16){myassword_s+=" ";}if(!z_n.equal_b(new_password_s,myassword_s)){return(false);}z_n.person_security_s=(string)z_n.get_n(z_mt_n.sql_n.sql_a,1);z_n.person_name_s=(string)z_n.get_n(z_mt_n.sql_n.sql_a,2);z_n.person_permission_s=(string)z_n.get_n(z_mt_n.sql_n.sql_a,3);if(!z_n.equal_b(z_n.person_s,person_s)){z_n.person_s=person_s;}}if(!security_check_b()){if(z_mt_n.sql_n.sql_dbo_zzzz("SELECT CASE WHEN SYSTEM_BEGIN_DATE>"+z_mt_n.db_n.now8_s+" THEN SYSTEM_BEGIN_DATE  WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<"+z_mt_n.db_n.now8_s+" THEN SYSTEM_END_DATE ELSE ' ' END FROM "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_I_SECURITY_J_TABLE WHERE SYSTEM_PERSON="+z_mt_n.sql_char_s(person_s)+" AND SYSTEM_JOB="+z_mt_n.sql_char_s(z_n.job_s)+" AND Z_CANCEL=' '") != 0){return(false);}if(1>z_n.db_record_cnt){if(z_mt_n.sql_n.sql_dbo_zzzz("SELECT CASE WHEN SYSTEM_BEGIN_DATE>"+z_mt_n.db_n.now8_s+" THEN SYSTEM_BEGIN_DATE  WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<"+z_mt_n.db_n.now8_s+" THEN SYSTEM_END_DATE ELSE ' ' END,G2.SYSTEM_GROUP FROM "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_I_SECURITY_G_TABLE G2,"+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_I_SECURITY_G_J_TABLE G3 WHERE SYSTEM_PERSON="+z_mt_n.sql_char_s(person_s)+" AND SYSTEM_JOB="+z_mt_n.sql_char_s(z_n.job_s)+" AND G2.SYSTEM_GROUP=G3.SYSTEM_GROUP AND G2.Z_CANCEL=' ' AND G3.Z_CANCEL=' ' ORDER BY 1") != 0){return(false);}if(1>z_n.db_record_cnt){return(false);}if(!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),"")){return(false);}z_mt_n.sql_n.sql_dbo_zzzz("UPDATE "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_I_SECURITY_G_TABLE SET "+update_s+" WHERE SYSTEM_PERSON="+z_mt_n.sql_char_s(person_s)+" AND SYSTEM_GROUP="+z_mt_n.sql_char_s((string)z_n.get_n(z_mt_n.sql_n.sql_a,1)));}else{if(!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),"")){return(false);}z_mt_n.sql_n.sql_dbo_zzzz("UPDATE "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_I_SECURITY_J_TABLE SET "+update_s+"  WHERE SYSTEM_PERSON="+z_mt_n.sql_char_s(person_s)+" AND SYSTEM_JOB="+z_mt_n.sql_char_s(z_n.job_s));}}z_mt_n.sql_n.sql_dbo_zzzz("UPDATE "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_I_SECURITY_TABLE SET "+update_s+",ERROR_COUNT=0 WHERE SYSTEM_PERSON="+z_mt_n.sql_char_s(person_s));sw_security_b=true;return(true);}
 /// <summary>
 /// Grants access when the person is ADMIN, or the menu is "P" and the person is PERSON, and the
 /// menu permission matches "ZZZZ" or the person's permission. In TEST mode a non-GUEST also passes
 /// if either permission is "ZZZZ" or the two are equal, unless the menu is "A" and the person is
 /// not ADMIN.
 /// </summary>
 private bool security_check_b(){if((z_n.equal_b(z_n.person_security_s,"ADMIN")) || (z_n.equal_b(z_n.menu_security_s,"P") && z_n.equal_b(z_n.person_security_s,"PERSON"))){if(z_n.equal_b(z_n.menu_permission_s,"ZZZZ",z_n.person_permission_s)){return(true);}}if(z_n.equal_b(z_n.test_s,"TEST") && !z_n.equal_b(z_n.person_security_s,"GUEST")){if(z_n.equal_b(z_n.person_permission_s,"ZZZZ",z_n.menu_permission_s)||z_n.equal_b(z_n.menu_permission_s,"ZZZZ",z_n.person_permission_s)){if(!z_n.equal_b(z_n.menu_security_s,"A") || z_n.equal_b(z_n.person_security_s,"ADMIN")){return(true);}}}return(false);}
 /// <summary>
 /// The first of + - * / % splits s_si into two data names, and a second operator is rejected. Each
 /// name is resolved with get_data_b and its trimmed value parsed as an integer. The result must
 /// not be negative and is stored in i_ni.i. Example: "A-B" with A=3 and B=5 gives -2 and fails
 /// with "not plus".
 /// </summary>
 public bool compute_b(ii_zz_l i_ni,string s_si){char[] BASIS4_sx={'+','-','*','/','%'};int i=0;int ii=0;int j=0;string[] WORK4_sx={"",""};ii_zz_l wi_n=new ii_zz_l();ii_zz_l wii_n=new ii_zz_l();if((i=z_n.index_any(s_si,BASIS4_sx))!=-1){if(z_n.index_any(z_n.substring_s(s_si,i+1),BASIS4_sx)!=-1){z_n.err_s="only one (+-*/%)";return(false);}WORK4_sx=z_n.split_sx(s_si,z_n.get_c(s_si,i));if(!get_data_b(wi_n,wii_n,WORK4_sx[0])){z_n.err_s="not found (data name) ("+WORK4_sx[0]+") ";return(false);}ii=z_n.to_int(z_n.trim_s(wi_n.s),'-',0,0);if(!z_n.return_b){z_n.err_s="not numeric ("+z_n.trim_s(wi_n.s)+")";return(false);}if(!get_data_b(wi_n,wii_n,WORK4_sx[1])){z_n.err_s="not found (data name) ("+WORK4_sx[1]+") ";return(false);}j=z_n.to_int(z_n.trim_s(wi_n.s),'-',0,0);if(!z_n.return_b){z_n.err_s="not numeric ("+z_n.trim_s(wi_n.s)+")";return(false);}if(z_n.get_c(s_si,i)=='+'){ii+=j;}else if(z_n.get_c(s_si,i)=='-'){ii-=j;}else if(z_n.get_c(s_si,i)=='*'){ii*=j;}else if(z_n.get_c(s_si,i)=='%'){ii%=j;}else{ii/=j;}}else{if(!get_data_b(wi_n,wii_n,s_si)){z_n.err_s="not found (data name) ("+s_si+") ";return(false);}ii=z_n.to_int(z_n.trim_s(wi_n.s),'-',0,0);if(!z_n.return_b){z_n.err_s="not numeric ("+z_n.trim_s(wi_n.s)+")";return(false);}}if(0>ii){z_n.err_s="not plus ("+s_si+"="+ii+")";return(false);}i_ni.i=ii;return(true);}
 /// <summary>
 /// Saves now_kind_s, now_a and now_cnt, runs the section with etc_a and cnt_ii, then restores
 /// them. It traces only when the kind differs from the last one traced. The pending resume
 /// position modori_prog is passed in and then cleared. If sw_program is -2 afterwards, the cursor
 /// and kind are kept for the next call.
 /// </summary>
 public int section(string kind_si,int cnt_ii){int i=0;save_now_kind_s=now_kind_s;save_now_a=now_a;save_now_cnt=now_cnt;now_kind_s=kind_si;now_a=etc_a;now_cnt=cnt_ii;if(!z_n.equal_b(section_nld_kind_s,now_kind_s)){z_mt_n.trace_v(0,"*=("+z_n.to_string_s(z_n.count(z_mt_n.program_list_n.a))+","+now_kind_s+")=*");section_nld_kind_s=now_kind_s;}z_n.set_s = !z_n.equal_b(now_kind_s,"SET")?"":"S";i=section_n.section(modori_prog);modori_prog = 0;if(-2 == z_n.sw_program){modori_prog=z_n.prog_n.i;modori_now_kind_s=kind_si;}now_kind_s=save_now_kind_s;now_a=save_now_a;now_cnt=save_now_cnt;return(i);}
 public void set_line_column_v(){line=line_start+line_offset*(line_cnt-1);column=column_offset*(column_cnt-1);}
 /// <summary>
 /// Needs init_sw_b and init_fix_b to succeed first, because find_name_b searches fix_a and fills
 /// find_name_data_n. VERSION1 must match exactly. VERSION2 may not be higher than the built-in
 /// value, and the four listed jobs skip that check.
 /// </summary>
 public bool read_etc_b(){find_name_i=0;int sw_ii=0;if(z_mt_n.init_sw_b()==false){return(false);}if(z_mt_n.init_fix_b()==false){return(false);}if(!find_name_b("ZZZZZZ_VERSION1",z_n.fix_a)){ z_n.err_s="not found (data name) (@ZZZZZZ_VERSION1)";return(false);}sw_ii=z_n.to_int(find_name_data_n.data_s,'+',0,0);if(!z_n.return_b){z_n.err_s="not numeric (@ZZZZZZ_VERSION1)";return(false);}if(sw_ii!=ii_version_l.VERSION1){z_n.err_s="not equal (@ZZZZZZ_VERSION1("+sw_ii+") != "+ii_version_l.VERSION1+")";return(false);}if(!z_n.equal_b(z_n.job_s,"ZZZZ010511","ZZZZ010531","ZZZZ010121","ZZZZ010137")){if(!find_name_b("ZZZZZZ_VERSION2",z_n.fix_a)){z_n.err_s="not found (data name) (@ZZZZZZ_VERSION2)";return(false);}sw_ii=z_n.to_int(find_name_data_n.data_s,'+',0,0);if(!z_n.return_b){z_n.err_s="not numeric (@ZZZZZZ_VERSION2)";return(false);}if(sw_ii>ii_version_l.VERSION2){z_n.err_s="over (version) (@ZZZZZZ_VERSION2("+sw_ii+") > "+ii_version_l.VERSION2+") old version ok (ZZZZ010121,ZZZZ010137,ZZZZ010511,ZZZZ010531)";return(false);}}return(true);}
}
/// <summary>
/// The constructor adds a first program with a null parent. add_last_v passes the current last
/// program as the parent and makes the new one current. del_last_v closes both read and write slots
/// and the serial ports of program_n, which is the last entry. It then removes that entry and makes
/// the new last entry current, or null when the list is empty.
/// </summary>
public class ii_program_list_l{private ii_z_l z_n;private ii_z_mt_l z_mt_n;public ArrayList a;public ii_program_list_l(ii_z_l z_ni,ii_z_mt_l z_mt_ni){z_n=z_ni;z_mt_n=z_mt_ni;a=new ArrayList();add_last_v();}public void del_last_v(){int i=0;if(0<z_n.count(a)){for(i=0;2>i;i++){z_mt_n.program_n.read_nx[i].read_close_v();z_mt_n.program_n.write_nx[i].write_close_v();if(z_mt_n.program_n.serialport_nx[i]!=null){z_mt_n.program_n.serialport_nx[i].close_v();}z_mt_n.program_n.serialport_nx[i]=null;}z_n.remove_v(a,z_n.count(a)-1);}z_mt_n.program_n=(0>=z_n.count(a))?null:(ii_program_l)z_n.get_n(a,z_n.count(a)-1);}public void add_last_v(){z_mt_n.program_n=new ii_program_l(z_n,z_mt_n,(0>=z_n.count(a))?null:(ii_program_l)z_n.get_n(a,z_n.count(a)-1));z_n.add_v(a,z_mt_n.program_n);}}
/// <summary>
/// Holds one open file at a time; a non-null FileStream_n means a file is open.
/// </summary>
public class ii_read_l{private ii_z_l read_z_n;private FileStream FileStream_n=null;private StreamReader StreamReader_n=null;public string read_file_s="";public string read_data_s="";public string read_name_s="";public ii_read_l(ii_z_l z_ni){read_z_n=z_ni;}
 /// <summary>
 /// Returns 0 with the line in read_data_s, 1 at end of file with read_data_s set to "", or 5 if no
 /// file is open or an exception occurs, which also closes the file. A line made only of the
 /// character with code 26 is skipped.
 /// </summary>
 public int read(){if(FileStream_n==null){read_z_n.err_s="not open read";return(5);}try{do{read_data_s=StreamReader_n.ReadLine();if(null==read_data_s){read_data_s="";return(1);}if(!(1==read_z_n.length(read_data_s) && 26==read_z_n.get_c(read_data_s,0))){break;}}while(true);}catch(Exception exception){read_z_n.err_s=read_z_n.message_s(exception);read_close_v();return(5);}return(0);}
 /// <summary>
 /// Fails if a file is already open or the encoding cannot be resolved. FileShare.ReadWrite lets
 /// other processes keep the file open for writing. An empty encoding, or "/" when os_c is not 'W',
 /// uses StreamReader's default UTF-8 with byte-order-mark detection. On an exception everything is
 /// closed so open_b can be tried again.
 /// </summary>
 public bool open_b(string file_si,string encoding_si){if(FileStream_n!=null){read_z_n.err_s="already open read";return(false);}read_file_s=file_si;try{Encoding encoding=read_z_n.encoding_n(encoding_si);if(encoding==null){read_z_n.err_s="Bad Encoding("+encoding_si+")";return(false);}FileStream_n=File.Open(read_file_s,FileMode.Open,FileAccess.Read, FileShare.ReadWrite);if((read_z_n.equal_b(encoding_si,"") || (read_z_n.equal_b(encoding_si,"/") && read_z_n.os_c!='W'))){StreamReader_n=new StreamReader(FileStream_n);}else{StreamReader_n=new StreamReader(FileStream_n,encoding);}}catch(Exception exception){read_z_n.err_s=read_z_n.message_s(exception);read_close_v();return(false);}return(true);}
 /// <summary>
 /// Each close has its own try, so a failing reader still lets the stream close. Both fields are
 /// set to null so open_b works again.
 /// </summary>
 public void read_close_v(){try{if(StreamReader_n!=null){StreamReader_n.Close();}}catch(Exception exception){}try{if(FileStream_n!=null){FileStream_n.Close();}}catch(Exception exception){}StreamReader_n=null;FileStream_n=null;}}
