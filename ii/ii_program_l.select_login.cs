/*
 * Builds SQL fragments from this program's data items, shows status messages, and checks a
 * person's login against the security tables. The constructor puts fixed placeholder items at
 * index 0 of data_a and set_a, and the SQL builders therefore start at index 1. password_b reads
 * one security row, compares the hashed password, keeps the error count and use stamps up to date,
 * and then lets security_check_b or the job and group tables decide access. display_msg_v takes
 * its text from now_n, which select_s sets, or from z_n.err_s.
 */
using System.Web;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Security.Cryptography;

using System.Management;

public partial class ii_program_l
{
	/// <summary>
	/// Sets now_n, which display_msg_v later reads for message_s. An item with a blank select
	/// expression falls back to the alias column name built from name_s.
	/// </summary>
	private string select_s( ii_data_l i_n ){
		now_n = i_n;
		return z_n.equal_b( z_n.trim_s( i_n.select_s ), "" ) ? z_mt_n.set_alias_column_name_s( i_n.name_s ) :
			z_mt_n.edit_s( z_n.trim_s( i_n.select_s ) );
	}

	/// <summary>
	/// Builds the column part of an INSERT or UPDATE from o_insert_update_sx. With entries
	/// {"A","F.B"} and a si that starts with "_O_INSERT", the loop yields "(A,B" and "
	/// VALUES(wA,fB". Here w and f are the o_ws_s and o_fs_s prefixes. Any other si yields "SET
	/// A=wA,B=fB".
	/// </summary>
	private string o_insert_update_s( string si )
	{
		string prefix_s, data_s = "", alias_s = ""; int i;
		for( i=0; i<z_n.count( o_insert_update_sx ); i++ )
		{
			prefix_s = z_mt_n.db_n.o_ws_s;
			// The "W." or "F." marker is removed from the shared array itself, so a later call
			// sees only the bare name and uses the o_ws_s prefix.
			if     ( z_n.starts_with_b( z_n.upper_s( o_insert_update_sx[i] ), "W." ) ) o_insert_update_sx[i] = z_n.substring_s( o_insert_update_sx[i], 2 );
			else if( z_n.starts_with_b( z_n.upper_s( o_insert_update_sx[i] ), "F." ) ){ o_insert_update_sx[i] = z_n.substring_s( o_insert_update_sx[i], 2 ); prefix_s = z_mt_n.db_n.o_fs_s;}
			if( z_n.starts_with_b( si, "_O_INSERT" ) )
			{
				alias_s += ( z_n.equal_b( alias_s, "" ) ? "(" : "," ) + o_insert_update_sx[i];
				data_s  += ( z_n.equal_b( data_s, ""  ) ? " VALUES(" : "," ) + prefix_s + o_insert_update_sx[i];
			}
			else alias_s += ( z_n.equal_b( alias_s, "" ) ? "SET " : "," ) + o_insert_update_sx[i] + "=" + prefix_s + o_insert_update_sx[i];
		}
		// Only these three exact si values add the extra system columns. The extras are joined
		// with a leading comma after the listed columns.
		if(      z_n.equal_b( si, "_O_UPDATE_ADD"    ) )  alias_s += ","  + z_mt_n.z_update_s( "ADD", "", "" );
		else if( z_n.equal_b( si, "_O_UPDATE_CHANGE" ) )  alias_s += ","  + z_mt_n.z_update_s( "CHANGE", "", "" );
		else if( z_n.equal_b( si, "_O_INSERT" ) )
		{
			alias_s += ","  + z_mt_n.z_insert_name_s();
			data_s  += ","  + z_mt_n.z_insert_value_s();
		}
		// Parentheses are closed whenever si starts with "_O_INSERT", even when no extra insert
		// columns were added.
		return alias_s + ( z_n.starts_with_b( si, "_O_INSERT" ) ? ")" + data_s + ")" : "" );
	}
	/// <summary>
	/// Stores the message in z_n.err_s and returns false, so a caller can return the result
	/// directly.
	/// </summary>
	private bool set_data_err_b( string s_si ){ z_n.err_s = "not found (data name) (" + s_si + ") "; return false; }

	private bool set_data_err2_b( string property_s ){ z_n.err_s = "not found (property name) (" + property_s + ") "; return false; }

	/// <summary>
	/// Looks at the program text from position z_n.prog_n.i. It returns 0 if any of the next i_ii
	/// characters is past the end or is '='. After skipping spaces, a '+' or '-' decides the
	/// result. If s1_si or a non-empty s2_si matches through prog_left_b, the position moves by 1+i
	/// and '+' gives 2, '-' gives 1. Otherwise the position also skips the i_ii characters and the
	/// mapping is reversed. Any other character gives 0.
	/// </summary>
	private int sw_check_b( int i_ii, string s1_si, string s2_si )
	{   int i;
		for( i=0; i<i_ii; i++ ){ if(z_n.length(z_n.prog_s_n.s)<=z_n.prog_n.i+i||'='==z_n.get_c( z_n.prog_s_n.s, z_n.prog_n.i+i )) return 0; }
		char ch;
		for( i=0; z_n.prog_n.i+i_ii+i<z_n.length(z_n.prog_s_n.s); i++ ) 
		{
			if( z_n.equal_b( z_n.get_c( z_n.prog_s_n.s, z_n.prog_n.i+i_ii+i ), ' ' ) ) continue; 
			if( z_n.equal_b( ch=z_n.get_c( z_n.prog_s_n.s, z_n.prog_n.i+i_ii+i ), '+', '-' ) )
			{
                if( z_n.prog_left_b( s1_si ) || !z_n.equal_b( s2_si, "" ) && z_n.prog_left_b( s2_si ) )
				{ z_n.prog_n.i += 1+i; return '+'==ch ? 2 : 1; }
				else{ z_n.prog_n.i += 1+i+i_ii; return '-'==ch ? 2 : 1; }
			} break;
		}
		return 0;
	}

	// *********  = DATA

	private bool set_old_data_data_b( string name_si )
	{
		// Clears the result fields before the search.
		set_data_data_n = null; set_data_data_s = ""; set_data_type_c = ' ';
		if( 0<z_n.length(name_si))
		{
			// Searches only earlier programs, from the newest (count-2) back to the first. A list
			// of one has nothing to search.
			if( 1==z_n.count(z_mt_n.program_list_n.a) ) return false;
			for( int i=z_n.count(z_mt_n.program_list_n.a)-2; 0<=i; i-- )
			{
				// A name such as "&.X" becomes "&T.X", where T is each program's own
				// table_alias_s.
				string s = z_n.starts_with_b( name_si, "&." )
					     ? "&" + ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,i)).table_alias_s + z_n.substring_s(name_si,1)
					     : name_si;
				// Lists are tried in the order data_a, set_a, work_a, table_a, and the first match
				// ends the search.
				if( set_data_data_b( s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,i)).data_a ) ) return true;
				if( set_data_data_b( s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,i)).set_a ) )  return true;
				if( set_data_data_b( s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,i)).work_a ) ) return true;
				if( set_data_data_b( s, ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a,i)).table_a ) ) return true;
			}
		}
		return false;
	}

	// *********  = START

	public bool now_kind_b(){ return z_n.equal_b( now_kind_s, "DATA", "SET", "PASSWORD", "START" ); }
	/// <summary>
	/// The -1 path picks brush 'N' for empty text and 'L' otherwise.
	/// </summary>
	public void display_msg_v( string s_si ){ msg_data_n.data_s = s_si; display_msg_v( -1 ); }
	/// <summary>
	/// sw_ii 0 clears the message and -1 shows msg_data_n.data_s as it is. Any other value shows
	/// now_n.message_s, or the error in red when sw_err is on. Nothing is shown while now_kind_s is
	/// "PASSWORD".
	/// </summary>
	public void display_msg_v( int sw_ii )
	{
	    ii_zz_l a_n = new ii_zz_l();
		if( z_n.equal_b( now_kind_s, "PASSWORD" ) )  return;
		if(      0==sw_ii ) { msg_data_n.org_Brush_n = z_n.Brush_n('N');  msg_data_n.data_s = ""; }
		else if(-1==sw_ii ) msg_data_n.org_Brush_n = z_n.Brush_n( z_n.equal_b( msg_data_n.data_s, "" ) ? 'N' : 'L' );
		else if( z_n.SW_OFF==z_mt_n.sw_err )
		{
            z_mt_n.edit_b( a_n, now_n.message_s );
			msg_data_n.data_s = a_n.s;
			msg_data_n.org_Brush_n = z_n.Brush_n( z_n.equal_b( msg_data_n.data_s, "" ) ? 'N' : 'L' );
		}
		else
		{
			msg_data_n.org_Brush_n = z_n.Brush_n('R');
			msg_data_n.data_s = z_n.err_s;
			// The database error is traced before the general error so both reach the trace.
			if( !z_n.equal_b( z_n.db_error_s, "" ) ){ z_mt_n.trace_v( 1, "*?(DB_ERROR)?*" + z_n.db_error_s ); }
			z_mt_n.trace_v( 1, "*?(ERROR)?*" + z_n.err_s );
		}
		display_v( 0, msg_data_n, 2, 4 );
	}

	/// <summary>
	/// Stores the edited table name in table_edit_s as a side effect. With key items A and B the
	/// condition reads " WHERE A=... AND B=...". Lock text is inserted only when lock_ii is 1.
	/// </summary>
	private string get_sql_select_s( string s_si, int lock_ii )
	{
        ii_zz_l a_n = new ii_zz_l();
		z_mt_n.edit_b( a_n, table_s );
		table_edit_s = a_n.s;
		return "SELECT " + s_si + " FROM " + table_edit_s + ( 1==lock_ii ? z_mt_n.db_n.lock1_s : "" ) + " WHERE"
			 + sql_data_all_s( " AND ", 'K', 1, "" )
			 + ( 1==lock_ii ? z_mt_n.db_n.lock2_s : "" );
	}

	/// <summary>
	/// sep_s_ni carries the separator between calls. Each emitted item is preceded by the separator
	/// left by the previous call, and then the separator is set to sep_si. Skipped items leave it
	/// unchanged, so the first emitted item keeps the initial " ".
	/// </summary>
	private string sql_data_s( ii_zz_l sep_s_ni,
		ii_data_l data_ni, string sep_si, int name_ii, string chg_si )
	{
		string ss = sep_s_ni.s;
		// In the INPUT program a CHANGE build leaves out items whose data equals the saved value.
		if( z_n.equal_b(chg_si,"CHANGE")
		 && z_n.equal_b( program_s, "INPUT" ) )
		{
			if( z_n.equal_b( data_ni.data_s, data_ni.data_save_s ) ) return "";
			if( data_ni.compare_save_b(data_ni.data_s,z_n) ) return "";
		}
		sep_s_ni.s = sep_si;
		// Uses " IS " instead of "=" for an empty item of type1 "E".
		string equal_s = ( z_n.equal_b( data_ni.type1_s, "E" ) && z_n.equal_b( data_ni.data_s, "" ) ) ? " IS " : "=";
		return ss + ( 1==name_ii ? z_n.dot_string_s( data_ni.name_s ) + equal_s : "" )
			 + z_mt_n.sql_data_s( data_ni, "" );
	}

	/// <summary>
	/// For 'K', key items in set_a come before matching items in data_a. Index 0 of both lists
	/// holds the constructor's placeholders and is skipped.
	/// </summary>
	public string sql_data_all_s( string sep_si, char mark_ci, int name_ii, string chg_si )
	{
		int i;
		string a = "";
		ii_zz_l s_n = new ii_zz_l(); s_n.s = " ";
		if( 'K'==mark_ci )
		{
			for( i=1; i<z_n.count(set_a); i++ ) if( 'K'==((ii_data_l)z_n.get_n(set_a,i)).mark1_c ) a += sql_data_s( s_n, (ii_data_l)z_n.get_n(set_a,i), sep_si, name_ii, chg_si );
		}
		for( i=1; i<z_n.count(data_a); i++ ){
			if(mark_ci==((ii_data_l)z_n.get_n(data_a,i)).mark1_c) a += sql_data_s( s_n, (ii_data_l)z_n.get_n(data_a,i), sep_si, name_ii, chg_si );
		}
		return a;
	}
    
	/// <summary>
	/// Fixes the order of the placeholder items. Code reads etc_a by index, such as JUDGE, so these
	/// add_v calls must keep their order.
	/// </summary>
	public ii_program_l( ii_z_l z_ni, ii_z_mt_l z_mt_ni, ii_program_l program_ni )
	{   int i;
	
		z_n = z_ni; z_mt_n = z_mt_ni;
		sw_sql_ix[0] = sw_sql_ix[1] = sw_sql_ix[2] = sw_sql_ix[3] = sw_sql_ix[4] = i = 0;
		text_sx = new string[9];
		opt_org_sx = new string[9];
		z_n.err11_s = ""; z_n.err21_s = "";

		// Two reader and writer slots are created, and their serial ports start as null.
		for( i=0; i<2; i++ ){ read_nx[i]=new ii_read_l(z_n); write_nx[i]=new ii_write_l(z_n); serialport_nx[i]=null;}
		dir_n = new ii_dir_l( z_n );
		dir_dir_n = new ii_dir_l( z_n );
		section_n = new ii_section_l( z_n, z_mt_n );
		z_n.add_v( etc_a, new ii_data_l(" BEGIN",z_n) );  // 0
		keyboard_n = new ii_keyboard_l( z_n, z_mt_n );
		z_n.add_v( data_a, new ii_data_l("_START",z_n) );  // 0
		((ii_data_l)z_n.get_n(data_a,0)).length0=1;  // 0
		((ii_data_l)z_n.get_n(data_a,0)).length1=1;  // 0
		((ii_data_l)z_n.get_n(data_a,0)).title_s = "_START";  // 0
		z_n.add_v( etc_a, new ii_data_l(" STOP_BEFORE",z_n) );  // 1
		z_n.add_v( etc_a, new ii_data_l(" STOP_AFTER",z_n) );   // 2
		z_n.add_v( etc_a, new ii_data_l("_END",z_n) );          // 3
		z_n.add_v( etc_a, new ii_data_l(" SQL", z_n) );         // 4
		z_n.add_v( etc_a, new ii_data_l(" COLOR", z_n) );       // 5
		z_n.add_v( etc_a, new ii_data_l(" JUDGE","","9",2,1,1,1,0,z_n) );         // 6
		((ii_data_l)z_n.get_n(etc_a,JUDGE)).title_s = " JUDGE";  // 6
		z_n.add_v( set_a, new ii_data_l( "_DUMMY","","!",2,1,2,2,0,z_n ) );
		msg_data_n = new ii_data_l( z_n );
		msg_data_n.length0 = 77; msg_data_n.length1 = 77;

		// A child program inherits the parent's login, so the person does not sign in again.
		if( null != program_ni )
		{
			login_password_s = program_ni.login_password_s;
			login_id_s = program_ni.login_id_s;
			sw_security_b = program_ni.sw_security_b;
		}
	}

	// SETUP

	public bool password_b( int sw_ii )
	{
	
		// Outside CGI the person and password come from the screen security items. In CGI they
		// come from the request values in upper case.
		int i=0; string person_s,password_s,p_s,ss;
		if(0==z_n.sw_cgi){
			person_s = ((ii_data_l)z_n.get_n(z_n.security_a,PERSON)).data_s;
			password_s = ((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD )).data_s;
		}
		else{
			person_s = z_n.upper_s(z_n.person_cgi_s);
			password_s=z_n.upper_s(z_n.password_cgi_s);
		}
		// set_s stamps the use time and computer on every security row that is updated below.
		string set_s = "SYSTEM_USE_DATE17="+z_mt_n.db_n.now17_s + ",SYSTEM_USE_COMPUTER="+z_mt_n.sql_char_s(z_n.computer_s);
		// With sw_ii 1 the password check is skipped and only the job and group access checks run.
		if( 1 != sw_ii )
		{
			if( 0 != z_mt_n.sql_n.sql_dbo_zzzz(
				"SELECT " + ( 'D'==z_n.db_c ? "CAST(" :"" ) + "SYSTEM_PASSWORD" + ( 'D'==z_n.db_c ? " AS VARCHAR(16))" :"" )
				+ ",SYSTEM_SECURITY_MARK,SYSTEM_PERSON_NAME,"
				+ ( 'D'==z_n.db_c ? "CAST(" :"" ) + "SYSTEM_PERMISSION" + ( 'D'==z_n.db_c ? " AS VARCHAR(4))" :"" )
				+ ",CASE WHEN SYSTEM_BEGIN_DATE>"       + z_mt_n.db_n.now8_s
				+ " THEN SYSTEM_BEGIN_DATE "
				+ " WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<"       + z_mt_n.db_n.now8_s
				+ " THEN SYSTEM_END_DATE"
				+ " WHEN SYSTEM_PASSWORD_LIMIT_DATE!=' ' AND SYSTEM_PASSWORD_LIMIT_DATE<"
				+ z_mt_n.db_n.now8_s
				+ " THEN 'LIMIT' ELSE ' ' END"
				+ ",SYSTEM_ERROR_COUNT FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() 
				+ "_I_SECURITY_TABLE WHERE SYSTEM_PERSON=" +  z_mt_n.sql_char_s(person_s)
				+ " AND SYSTEM_SECURITY_MARK IN('PERSON','ADMIN','GUEST') AND Z_CANCEL=' '" ) ) return false;
			// The person must match exactly one active row.
			if( 1 != z_n.db_record_cnt ) return false;
			// The error count defaults to 5 when it cannot be parsed. A count above 4 refuses login
			// before the password is checked, in CGI mode too. In a window a count of 5 or a
			// 'LIMIT' status runs ZZZZ010121 for the person.
			i = z_n.to_int( (string)z_n.get_n(z_mt_n.sql_n.sql_a,5), '+', 5, 0 );
			if( 0==z_n.sw_cgi ){
				display_v( z_n.equal_b( (string)z_n.get_n(z_mt_n.sql_n.sql_a,4), "LIMIT" ) ? "Change Password"
					: !z_n.equal_b( (string)z_n.get_n(z_mt_n.sql_n.sql_a,4), "" ) ? "Person " + z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a,4),1)
					: "", 2, 10+((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).column+z_mt_n.txt_password_cnt,17, z_n.equal_b( (string)z_n.get_n(z_mt_n.sql_n.sql_a,4), "" ) ? 'N' : 'R' );
				if( 5 == i || z_n.equal_b( (string)z_n.get_n(z_mt_n.sql_n.sql_a,4), "LIMIT" ) )
					z_mt_n.process_i("ZZZZ010121","ZZZZZZ_ARG_PERSON="+z_n.arg_set_s(person_s),"REAL");
				display_v( i>0 ? (string)z_n.get_n(z_mt_n.sql_n.sql_a,5)+"/5" : "", 2, 6
					+((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).column+z_mt_n.txt_password_cnt,3, i<5 ? 'N' : 'R' );
			}
			if(4<i) return false;
			// A non-empty status column means a begin date in the future, a passed end date, or an
			// expired password ("LIMIT"), and each of these refuses login.
			if( !z_n.equal_b( (string)z_n.get_n(z_mt_n.sql_n.sql_a,4), "" ) ) return false;

			// The stored hash is padded with spaces to 16 characters before the comparison,
			// matching the VARCHAR(16) cast.
			p_s = ii_password_l.pwd_s( person_s, z_n.setup_s, password_s, z_n );
			ss = (string)z_n.get_n(z_mt_n.sql_n.sql_a,0);
			while( z_n.length(ss)<16 ) ss += " ";
			if(!z_n.equal_b( p_s, ss ) )
			{
				// The error count is increased only while it is below 5.
				if( i<5 )
					z_mt_n.sql_n.sql_dbo_zzzz( "UPDATE "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
						+ "_I_SECURITY_TABLE SET " + set_s + ",SYSTEM_ERROR_COUNT=SYSTEM_ERROR_COUNT+1"
						+ " WHERE SYSTEM_PERSON=" +  z_mt_n.sql_char_s(person_s) );
				if( 0==z_n.sw_cgi ){
					display_v( (++i)+"/5",
						2, 6+((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).column+z_mt_n.txt_password_cnt,3, i<5 ? 'N' : 'R' );
				}
				return false;
			}
			
			// On a correct password, the security mark, name and permission of the row become the
			// session's person data.
			i = 0;
			z_n.person_security_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a,1);
			z_n.person_name_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a,2 );
			z_n.person_permission_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a,3 );
			if( !z_n.equal_b( z_n.person_s, person_s ) )
			{
				z_n.person_s = person_s;
			}
			if( 0==z_n.sw_cgi ) display_v( z_n.person_name_s, 1, 1, 16,'N' );
			z_mt_n.pass_date_s = z_n.substring_s( z_n.date_time_s( z_n.date_time_now_s(), 0 ), 0, 8 );
		}
		// Without broad access from security_check_b, a job row for the person is needed. If there
		// is none, a group linked to the job is used. The date status of that row must be blank,
		// and its use stamp is then updated.
		if( !security_check_b() )
		{
			if( 0 != z_mt_n.sql_n.sql_dbo_zzzz( "SELECT CASE WHEN SYSTEM_BEGIN_DATE>" + z_mt_n.db_n.now8_s
				+ " THEN SYSTEM_BEGIN_DATE "
				+ " WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<" + z_mt_n.db_n.now8_s
				+ " THEN SYSTEM_END_DATE ELSE ' ' END"
				+ " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
				+ "_I_SECURITY_J_TABLE WHERE SYSTEM_PERSON=" +  z_mt_n.sql_char_s(person_s)
				+ " AND SYSTEM_JOB=" + z_mt_n.sql_char_s( z_n.job_s ) + " AND Z_CANCEL=' '" ) ) return false;
			if( 1 > z_n.db_record_cnt )
			{
				if( 0 != z_mt_n.sql_n.sql_dbo_zzzz( "SELECT CASE WHEN SYSTEM_BEGIN_DATE>" + z_mt_n.db_n.now8_s
				+ " THEN SYSTEM_BEGIN_DATE "
				+ " WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<" + z_mt_n.db_n.now8_s
				+ " THEN SYSTEM_END_DATE ELSE ' ' END,G2.SYSTEM_GROUP"
				+ " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
				+ "_I_SECURITY_G_TABLE G2," + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_J_TABLE G3"
				+ " WHERE SYSTEM_PERSON=" +  z_mt_n.sql_char_s(person_s)
				+ " AND SYSTEM_JOB=" + z_mt_n.sql_char_s( z_n.job_s )
				+ " AND G2.SYSTEM_GROUP=G3.SYSTEM_GROUP AND G2.Z_CANCEL=' ' AND G3.Z_CANCEL=' ' ORDER BY 1" ) ) return false;
				if( 1 > z_n.db_record_cnt ) return false;
				if( !z_n.equal_b( (string)z_n.get_n(z_mt_n.sql_n.sql_a,0), "" ) )
				{
					if( 0==z_n.sw_cgi ) display_v("Group " + z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),1),
						2, 10+((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).column+z_mt_n.txt_password_cnt,17,'R');
					return false;
				}
				z_mt_n.sql_n.sql_dbo_zzzz( "UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
					+ "_I_SECURITY_G_TABLE SET " + set_s
					+ " WHERE SYSTEM_PERSON=" +  z_mt_n.sql_char_s(person_s)
					+ " AND SYSTEM_GROUP=" + z_mt_n.sql_char_s( (string)z_n.get_n(z_mt_n.sql_n.sql_a,1) ) );
			}
			else {
				if( !z_n.equal_b( (string)z_n.get_n(z_mt_n.sql_n.sql_a,0), "" ) )
				{
					if( 0==z_n.sw_cgi ) display_v("Job " + z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),1),
						2, 10+((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).column+z_mt_n.txt_password_cnt,17,'R');
					return false;
				}
				z_mt_n.sql_n.sql_dbo_zzzz( "UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
					+ "_I_SECURITY_J_TABLE SET " + set_s
					+ "  WHERE SYSTEM_PERSON=" +  z_mt_n.sql_char_s(person_s)
					+ " AND SYSTEM_JOB=" + z_mt_n.sql_char_s( z_n.job_s ) );
			}
		}
		// A successful login resets the error count to 0.
		z_mt_n.sql_n.sql_dbo_zzzz( "UPDATE " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
			+ "_I_SECURITY_TABLE SET " + set_s
			+ ",SYSTEM_ERROR_COUNT=0 WHERE SYSTEM_PERSON=" +  z_mt_n.sql_char_s(person_s) );
		paint_list_n.remove_v( 2, z_n);
	
		sw_security_b = true;
		return true;
	}

	/// <summary>
	/// Gives access when ADMIN, or PERSON under menu security "P", holds a permission for which
	/// equal_b accepts the menu permission, either "ZZZZ" or the person's own. In TEST mode a
	/// non-GUEST also gets access when either side is "ZZZZ" or the two match. The exception is an
	/// "A" menu, which still requires ADMIN.
	/// </summary>
	private bool security_check_b()
	{
		if(  z_n.equal_b( z_n.person_security_s, "ADMIN" )
		 ||( z_n.equal_b( z_n.menu_security_s,"P" )
		  && z_n.equal_b( z_n.person_security_s, "PERSON" ) ) )
			if( z_n.equal_b( z_n.menu_permission_s,"ZZZZ",z_n.person_permission_s ) ) return true;
		if( z_n.equal_b( z_n.test_s, "TEST" )
		 && !z_n.equal_b( z_n.person_security_s,"GUEST" )
		 && (z_n.equal_b(z_n.person_permission_s,"ZZZZ",z_n.menu_permission_s)
		  || z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s )) )
		 if( !(z_n.equal_b(z_n.menu_security_s,"A")&&!z_n.equal_b(z_n.person_security_s,"ADMIN" ) ) ) return true;
		return false;
	}

	// SETUP_DISPLAY

	public void display_time_v()
	{
		// Uses the database server's time, not the local clock, and shows the first 16 characters
		// of the edited form.
		z_mt_n.time_s = z_n.substring_s( z_n.date_time_edit_s( z_mt_n.sql_n.sql_time_s(), 1), 0, 16 );
		display_v( z_mt_n.time_s, 1, 62, 16,'N' );
	}

	/// <summary>
	/// The first form calls with 0 and the plain form with 1.
	/// </summary>
	public void set_record_cnt_first_v(){ set_record_cnt_v( 0 ); }
	public void set_record_cnt_v()      { set_record_cnt_v( 1 ); }

}
