using System.Web;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Data.Odbc;
using System.Security.Cryptography;

using System.Management;

public partial class ii_program_l
{
	private string select_s( ii_data_l i_n ){
		now_n = i_n;
		// A blank select_s falls back to the alias column name built from name_s.
		return RuntimeNode.equal_b( RuntimeNode.trim_s( i_n.select_s ), "" ) ? DatabaseHostNode.set_alias_column_name_s( i_n.name_s ) :
			DatabaseHostNode.edit_s( RuntimeNode.trim_s( i_n.select_s ) );
	}

	/// <summary>
	/// For {"A","F.B"} with _O_INSERT the result is "(A,B,&lt;names&gt;)
	/// VALUES(&lt;ws&gt;A,&lt;fs&gt;B,&lt;values&gt;)". An update gives "SET
	/// A=&lt;ws&gt;A,B=&lt;fs&gt;B,&lt;extra&gt;".
	/// </summary>
	private string o_insert_update_s( string si )
	{
		string prefix_s, data_s = "", alias_s = ""; int i;
		for( i=0; i<RuntimeNode.count( o_insert_update_sx ); i++ )
		{
			prefix_s = DatabaseHostNode.db_n.o_ws_s;
			// The "W." or "F." prefix is removed from the array element itself. A later call
			// therefore sees the bare name and uses o_ws_s.
			if     ( RuntimeNode.starts_with_b( RuntimeNode.upper_s( o_insert_update_sx[i] ), "W." ) ) o_insert_update_sx[i] = RuntimeNode.substring_s( o_insert_update_sx[i], 2 );
			else if( RuntimeNode.starts_with_b( RuntimeNode.upper_s( o_insert_update_sx[i] ), "F." ) ){ o_insert_update_sx[i] = RuntimeNode.substring_s( o_insert_update_sx[i], 2 ); prefix_s = DatabaseHostNode.db_n.o_fs_s;}
			if( RuntimeNode.starts_with_b( si, "_O_INSERT" ) )
			{
				alias_s += ( RuntimeNode.equal_b( alias_s, "" ) ? "(" : "," ) + o_insert_update_sx[i];
				data_s  += ( RuntimeNode.equal_b( data_s, ""  ) ? " VALUES(" : "," ) + prefix_s + o_insert_update_sx[i];
			}
			else alias_s += ( RuntimeNode.equal_b( alias_s, "" ) ? "SET " : "," ) + o_insert_update_sx[i] + "=" + prefix_s + o_insert_update_sx[i];
		}
		if(      RuntimeNode.equal_b( si, "_O_UPDATE_ADD"    ) )  alias_s += ","  + DatabaseHostNode.z_update_s( "ADD", "", "" );
		else if( RuntimeNode.equal_b( si, "_O_UPDATE_CHANGE" ) )  alias_s += ","  + DatabaseHostNode.z_update_s( "CHANGE", "", "" );
		else if( RuntimeNode.equal_b( si, "_O_INSERT" ) )
		{
			alias_s += ","  + DatabaseHostNode.z_insert_name_s();
			data_s  += ","  + DatabaseHostNode.z_insert_value_s();
		}
		return alias_s + ( RuntimeNode.starts_with_b( si, "_O_INSERT" ) ? ")" + data_s + ")" : "" );
	}
	private bool set_data_err_b( string s_si ){ RuntimeNode.err_s = "not found (data name) (" + s_si + ") "; return false; }

	private bool set_data_err2_b( string property_s ){ RuntimeNode.err_s = "not found (property name) (" + property_s + ") "; return false; }

	private int sw_check_b( int i_ii, string s1_si, string s2_si )
	{   int i;
		// Returns 0 when any of the next i_ii characters is missing or is '='.
		for( i=0; i<i_ii; i++ ){ if(RuntimeNode.length(RuntimeNode.prog_s_n.s)<=RuntimeNode.prog_n.i+i||'='==RuntimeNode.get_c( RuntimeNode.prog_s_n.s, RuntimeNode.prog_n.i+i )) return 0; }
		char ch;
		for( i=0; RuntimeNode.prog_n.i+i_ii+i<RuntimeNode.length(RuntimeNode.prog_s_n.s); i++ ) 
		{
			if( RuntimeNode.equal_b( RuntimeNode.get_c( RuntimeNode.prog_s_n.s, RuntimeNode.prog_n.i+i_ii+i ), ' ' ) ) continue; 
			// Only the first non-space character after them is tested, and anything but '+' or '-'
			// returns 0.
			if( RuntimeNode.equal_b( ch=RuntimeNode.get_c( RuntimeNode.prog_s_n.s, RuntimeNode.prog_n.i+i_ii+i ), '+', '-' ) )
			{
                // A left-hand match advances past the sign only, and '+' gives 2. Otherwise it
                // also skips the i_ii characters, and '-' gives 2.
                if( RuntimeNode.prog_left_b( s1_si ) || !RuntimeNode.equal_b( s2_si, "" ) && RuntimeNode.prog_left_b( s2_si ) )
				{ RuntimeNode.prog_n.i += 1+i; return '+'==ch ? 2 : 1; }
				else{ RuntimeNode.prog_n.i += 1+i+i_ii; return '-'==ch ? 2 : 1; }
			} break;
		}
		return 0;
	}

	// *********  = DATA

	private bool set_old_data_data_b( string name_si )
	{
		// The fields are cleared first, so a failed search leaves null, "" and ' '.
		set_data_data_n = null; set_data_data_s = ""; set_data_type_c = ' ';
		if( 0<RuntimeNode.length(name_si))
		{
			// A single program has nothing earlier to search.
			if( 1==RuntimeNode.count(DatabaseHostNode.program_list_n.a) ) return false;
			// Earlier programs are searched from the nearest back to the first. Within each, the
			// order is data_a, set_a, work_a, table_a, and the first hit wins.
			for( int i=RuntimeNode.count(DatabaseHostNode.program_list_n.a)-2; 0<=i; i-- )
			{
				// A name beginning "&." is rewritten with each program's own table alias.
				string s = RuntimeNode.starts_with_b( name_si, "&." )
					     ? "&" + ((ii_program_l)RuntimeNode.get_n(DatabaseHostNode.program_list_n.a,i)).table_alias_s + RuntimeNode.substring_s(name_si,1)
					     : name_si;
				if( set_data_data_b( s, ((ii_program_l)RuntimeNode.get_n(DatabaseHostNode.program_list_n.a,i)).data_a ) ) return true;
				if( set_data_data_b( s, ((ii_program_l)RuntimeNode.get_n(DatabaseHostNode.program_list_n.a,i)).set_a ) )  return true;
				if( set_data_data_b( s, ((ii_program_l)RuntimeNode.get_n(DatabaseHostNode.program_list_n.a,i)).work_a ) ) return true;
				if( set_data_data_b( s, ((ii_program_l)RuntimeNode.get_n(DatabaseHostNode.program_list_n.a,i)).table_a ) ) return true;
			}
		}
		return false;
	}

	// *********  = START

	public bool now_kind_b(){ return RuntimeNode.equal_b( now_kind_s, "DATA", "SET", "PASSWORD", "START" ); }
	public void display_msg_v( string s_si ){ msg_data_n.data_s = s_si; display_msg_v( -1 ); }
	public void display_msg_v( int sw_ii )
	{
	    ValueHolder a_n = new ValueHolder();
		// Nothing is shown while now_kind_s is PASSWORD.
		if( RuntimeNode.equal_b( now_kind_s, "PASSWORD" ) )  return;
		// 0 clears the message, and -1 keeps the text and colours it by emptiness. Other values
		// show now_n's message, or the error in red.
		if(      0==sw_ii ) { msg_data_n.org_Brush_n = RuntimeNode.Brush_n('N');  msg_data_n.data_s = ""; }
		else if(-1==sw_ii ) msg_data_n.org_Brush_n = RuntimeNode.Brush_n( RuntimeNode.equal_b( msg_data_n.data_s, "" ) ? 'N' : 'L' );
		else if( RuntimeNode.SW_OFF==DatabaseHostNode.sw_err )
		{
            DatabaseHostNode.edit_b( a_n, now_n.message_s );
			msg_data_n.data_s = a_n.s;
			msg_data_n.org_Brush_n = RuntimeNode.Brush_n( RuntimeNode.equal_b( msg_data_n.data_s, "" ) ? 'N' : 'L' );
		}
		else
		{
			msg_data_n.org_Brush_n = RuntimeNode.Brush_n('R');
			msg_data_n.data_s = RuntimeNode.err_s;
			if( !RuntimeNode.equal_b( RuntimeNode.db_error_s, "" ) ){ DatabaseHostNode.trace_v( 1, "*?(DB_ERROR)?*" + RuntimeNode.db_error_s ); }
			DatabaseHostNode.trace_v( 1, "*?(ERROR)?*" + RuntimeNode.err_s );
		}
		display_v( 0, msg_data_n, 2, 4 );
	}

	private string get_sql_select_s( string s_si, int lock_ii )
	{
        ValueHolder a_n = new ValueHolder();
		DatabaseHostNode.edit_b( a_n, table_s );
		table_edit_s = a_n.s;
		// The lock text goes after the table name and at the very end. Key items give for example
		// "WHERE A=1 AND B=2".
		return "SELECT " + s_si + " FROM " + table_edit_s + ( 1==lock_ii ? DatabaseHostNode.db_n.lock1_s : "" ) + " WHERE"
			 + sql_data_all_s( " AND ", 'K', 1, "" )
			 + ( 1==lock_ii ? DatabaseHostNode.db_n.lock2_s : "" );
	}

	private string sql_data_s( ValueHolder sep_s_ni,
		ii_data_l data_ni, string sep_si, int name_ii, string chg_si )
	{
		// The holder passes the separator along. The first emitted item gets its starting value,
		// and later items get sep_si. Skipped items do not use it up.
		string ss = sep_s_ni.s;
		if( RuntimeNode.equal_b(chg_si,"CHANGE")
		 && RuntimeNode.equal_b( program_s, "INPUT" ) )
		{
			// In CHANGE mode on an INPUT program, unchanged values are left out.
			if( RuntimeNode.equal_b( data_ni.data_s, data_ni.data_save_s ) ) return "";
			if( data_ni.compare_save_b(data_ni.data_s,RuntimeNode) ) return "";
		}
		sep_s_ni.s = sep_si;
		// A type "E" item with empty data uses " IS " instead of "=".
		string equal_s = ( RuntimeNode.equal_b( data_ni.type1_s, "E" ) && RuntimeNode.equal_b( data_ni.data_s, "" ) ) ? " IS " : "=";
		return ss + ( 1==name_ii ? RuntimeNode.dot_string_s( data_ni.name_s ) + equal_s : "" )
			 + DatabaseHostNode.sql_data_s( data_ni, "" );
	}

	public string sql_data_all_s( string sep_si, char mark_ci, int name_ii, string chg_si )
	{
		int i;
		string a = "";
		ValueHolder s_n = new ValueHolder(); s_n.s = " ";
		if( 'K'==mark_ci )
		{
			// Index 0 of set_a and data_a holds the _DUMMY and _START entries added in the
			// constructor, so both loops start at 1.
			for( i=1; i<RuntimeNode.count(set_a); i++ ) if( 'K'==((ii_data_l)RuntimeNode.get_n(set_a,i)).mark1_c ) a += sql_data_s( s_n, (ii_data_l)RuntimeNode.get_n(set_a,i), sep_si, name_ii, chg_si );
		}
		for( i=1; i<RuntimeNode.count(data_a); i++ ){
			if(mark_ci==((ii_data_l)RuntimeNode.get_n(data_a,i)).mark1_c) a += sql_data_s( s_n, (ii_data_l)RuntimeNode.get_n(data_a,i), sep_si, name_ii, chg_si );
		}
		return a;
	}
    
	public ii_program_l( StringHelper z_ni, JobController z_mt_ni, ii_program_l program_ni )
	{   int i;
	
		RuntimeNode = z_ni; DatabaseHostNode = z_mt_ni;
		sw_sql_ix[0] = sw_sql_ix[1] = sw_sql_ix[2] = sw_sql_ix[3] = sw_sql_ix[4] = i = 0;
		text_sx = new string[9];
		opt_org_sx = new string[9];
		RuntimeNode.err11_s = ""; RuntimeNode.err21_s = "";

		for( i=0; i<2; i++ ){ read_nx[i]=new ii_read_l(RuntimeNode); write_nx[i]=new ii_write_l(RuntimeNode); serialport_nx[i]=null;}
		dir_n = new ii_dir_l( RuntimeNode );
		dir_dir_n = new ii_dir_l( RuntimeNode );
		section_n = new ii_section_l( RuntimeNode, DatabaseHostNode );
		// The order of the EtcList additions must match the index constants, such as JUDGE for 6.
		RuntimeNode.add_v( EtcList, new ii_data_l(" BEGIN",RuntimeNode) );  // 0
		keyboard_n = new ii_keyboard_l( RuntimeNode, DatabaseHostNode );
		RuntimeNode.add_v( data_a, new ii_data_l("_START",RuntimeNode) );  // 0
		((ii_data_l)RuntimeNode.get_n(data_a,0)).length0=1;  // 0
		((ii_data_l)RuntimeNode.get_n(data_a,0)).length1=1;  // 0
		((ii_data_l)RuntimeNode.get_n(data_a,0)).title_s = "_START";  // 0
		RuntimeNode.add_v( EtcList, new ii_data_l(" STOP_BEFORE",RuntimeNode) );  // 1
		RuntimeNode.add_v( EtcList, new ii_data_l(" STOP_AFTER",RuntimeNode) );   // 2
		RuntimeNode.add_v( EtcList, new ii_data_l("_END",RuntimeNode) );          // 3
		RuntimeNode.add_v( EtcList, new ii_data_l(" SQL", RuntimeNode) );         // 4
		RuntimeNode.add_v( EtcList, new ii_data_l(" COLOR", RuntimeNode) );       // 5
		RuntimeNode.add_v( EtcList, new ii_data_l(" JUDGE","","9",2,1,1,1,0,RuntimeNode) );         // 6
		((ii_data_l)RuntimeNode.get_n(EtcList,JUDGE)).title_s = " JUDGE";  // 6
		RuntimeNode.add_v( set_a, new ii_data_l( "_DUMMY","","!",2,1,2,2,0,RuntimeNode ) );
		msg_data_n = new ii_data_l( RuntimeNode );
		msg_data_n.length0 = 77; msg_data_n.length1 = 77;

		// Login state is carried over from the given program.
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
	
		int i=0; string person_s,password_s,p_s,ss;
		if(0==RuntimeNode.sw_cgi){
			person_s = ((ii_data_l)RuntimeNode.get_n(RuntimeNode.security_a,PERSON)).data_s;
			password_s = ((ii_data_l)RuntimeNode.get_n(RuntimeNode.security_a,PASSWORD )).data_s;
		}
		else{
			person_s = RuntimeNode.upper_s(RuntimeNode.person_cgi_s);
			password_s=RuntimeNode.upper_s(RuntimeNode.password_cgi_s);
		}
		// The same SET text records the use on the person, job and group rows.
		string set_s = "SYSTEM_USE_DATE17="+DatabaseHostNode.db_n.now17_s + ",SYSTEM_USE_COMPUTER="+DatabaseHostNode.sql_char_s(RuntimeNode.computer_s);
		// When sw_ii is 1 the password check is skipped. Only the permission check runs, using the
		// person fields already set.
		if( 1 != sw_ii )
		{
			// The column order is relied on below: 0 password, 1 security mark, 2 name, 3
			// permission, 4 blank or a date or 'LIMIT', 5 error count. When db_c is 'D', the
			// password and permission are cast to VARCHAR.
			if( 0 != DatabaseHostNode.sql_n.sql_dbo_zzzz(
				"SELECT " + ( 'D'==RuntimeNode.db_c ? "CAST(" :"" ) + "SYSTEM_PASSWORD" + ( 'D'==RuntimeNode.db_c ? " AS VARCHAR(16))" :"" )
				+ ",SYSTEM_SECURITY_MARK,SYSTEM_PERSON_NAME,"
				+ ( 'D'==RuntimeNode.db_c ? "CAST(" :"" ) + "SYSTEM_PERMISSION" + ( 'D'==RuntimeNode.db_c ? " AS VARCHAR(4))" :"" )
				+ ",CASE WHEN SYSTEM_BEGIN_DATE>"       + DatabaseHostNode.db_n.now8_s
				+ " THEN SYSTEM_BEGIN_DATE "
				+ " WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<"       + DatabaseHostNode.db_n.now8_s
				+ " THEN SYSTEM_END_DATE"
				+ " WHEN SYSTEM_PASSWORD_LIMIT_DATE!=' ' AND SYSTEM_PASSWORD_LIMIT_DATE<"
				+ DatabaseHostNode.db_n.now8_s
				+ " THEN 'LIMIT' ELSE ' ' END"
				+ ",SYSTEM_ERROR_COUNT FROM " + DatabaseHostNode.sql_n.m_real_dbo_zzzzzz_s() 
				+ "_I_SECURITY_TABLE WHERE SYSTEM_PERSON=" +  DatabaseHostNode.sql_char_s(person_s)
				+ " AND SYSTEM_SECURITY_MARK IN('PERSON','ADMIN','GUEST') AND Z_CANCEL=' '" ) ) return false;
			// Exactly one matching person row is required. No row or a duplicate person both fail.
			if( 1 != RuntimeNode.db_record_cnt ) return false;
			if( 0==RuntimeNode.sw_cgi ){
				display_v( RuntimeNode.equal_b( (string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,4), "LIMIT" ) ? "Change Password"
					: !RuntimeNode.equal_b( (string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,4), "" ) ? "Person " + RuntimeNode.date_time_edit_s((string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,4),1)
					: "", 2, 10+((ii_data_l)RuntimeNode.get_n(RuntimeNode.security_a,PASSWORD)).column+DatabaseHostNode.txt_password_cnt,17, RuntimeNode.equal_b( (string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,4), "" ) ? 'N' : 'R' );
				// The error count defaults to 5 when it cannot be parsed. A count of 5 or a
				// 'LIMIT' status runs ZZZZ010121 for the person, and a count above 4 refuses login
				// before the password is checked. In CGI mode this block is skipped and i stays 0.
				i = RuntimeNode.to_int( (string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,5), '+', 5, 0 );
				if( 5 == i || RuntimeNode.equal_b( (string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,4), "LIMIT" ) )
					DatabaseHostNode.process_i("ZZZZ010121","ZZZZZZ_ARG_PERSON="+RuntimeNode.arg_set_s(person_s),"REAL");
				display_v( i>0 ? (string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,5)+"/5" : "", 2, 6
					+((ii_data_l)RuntimeNode.get_n(RuntimeNode.security_a,PASSWORD)).column+DatabaseHostNode.txt_password_cnt,3, i<5 ? 'N' : 'R' );
				if(4<i) return false;
			}
			// Any non-blank status means the login is refused: not yet begun, ended, or 'LIMIT'.
			// This holds even after the password process was started.
			if( !RuntimeNode.equal_b( (string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,4), "" ) ) return false;

			p_s = ii_password_l.pwd_s( person_s, RuntimeNode.setup_s, password_s, RuntimeNode );
			// The stored password is padded with trailing spaces to at least 16 characters before
			// the exact comparison with p_s.
			ss = (string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,0);
			while( RuntimeNode.length(ss)<16 ) ss += " ";
			if(!RuntimeNode.equal_b( p_s, ss ) )
			{
				if( 0==RuntimeNode.sw_cgi ){
					// The stored count only grows while it is below 5, but the shown value is
					// always one more. For example, a stored 2 shows "3/5", and 5 is shown in red.
					if( i<5 )
						DatabaseHostNode.sql_n.sql_dbo_zzzz( "UPDATE "+DatabaseHostNode.sql_n.m_real_dbo_zzzzzz_s()
							+ "_I_SECURITY_TABLE SET " + set_s + ",SYSTEM_ERROR_COUNT=SYSTEM_ERROR_COUNT+1"
							+ " WHERE SYSTEM_PERSON=" +  DatabaseHostNode.sql_char_s(person_s) );
					display_v( (++i)+"/5",
						2, 6+((ii_data_l)RuntimeNode.get_n(RuntimeNode.security_a,PASSWORD)).column+DatabaseHostNode.txt_password_cnt,3, i<5 ? 'N' : 'R' );
				}
				return false;
			}
			
			i = 0;
			RuntimeNode.person_security_s = (string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,1);
			RuntimeNode.person_name_s = (string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,2 );
			RuntimeNode.person_permission_s = (string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,3 );
			if( !RuntimeNode.equal_b( RuntimeNode.person_s, person_s ) )
			{
				RuntimeNode.person_s = person_s;
			}
			if( 0==RuntimeNode.sw_cgi ) display_v( RuntimeNode.person_name_s, 1, 1, 16,'N' );
			DatabaseHostNode.pass_date_s = RuntimeNode.substring_s( RuntimeNode.date_time_s( RuntimeNode.date_time_now_s(), 0 ), 0, 8 );
		}
		// A job row for the person takes priority. Group rows are read only when no job row
		// exists.
		if( !security_check_b() )
		{
			if( 0 != DatabaseHostNode.sql_n.sql_dbo_zzzz( "SELECT CASE WHEN SYSTEM_BEGIN_DATE>" + DatabaseHostNode.db_n.now8_s
				+ " THEN SYSTEM_BEGIN_DATE "
				+ " WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<" + DatabaseHostNode.db_n.now8_s
				+ " THEN SYSTEM_END_DATE ELSE ' ' END"
				+ " FROM " + DatabaseHostNode.sql_n.m_real_dbo_zzzzzz_s()
				+ "_I_SECURITY_J_TABLE WHERE SYSTEM_PERSON=" +  DatabaseHostNode.sql_char_s(person_s)
				+ " AND SYSTEM_JOB=" + DatabaseHostNode.sql_char_s( RuntimeNode.job_s ) + " AND Z_CANCEL=' '" ) ) return false;
			if( 1 > RuntimeNode.db_record_cnt )
			{
				// With ORDER BY 1, only the first row's status and group are used.
				if( 0 != DatabaseHostNode.sql_n.sql_dbo_zzzz( "SELECT CASE WHEN SYSTEM_BEGIN_DATE>" + DatabaseHostNode.db_n.now8_s
				+ " THEN SYSTEM_BEGIN_DATE "
				+ " WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<" + DatabaseHostNode.db_n.now8_s
				+ " THEN SYSTEM_END_DATE ELSE ' ' END,G2.SYSTEM_GROUP"
				+ " FROM " + DatabaseHostNode.sql_n.m_real_dbo_zzzzzz_s()
				+ "_I_SECURITY_G_TABLE G2," + DatabaseHostNode.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_J_TABLE G3"
				+ " WHERE SYSTEM_PERSON=" +  DatabaseHostNode.sql_char_s(person_s)
				+ " AND SYSTEM_JOB=" + DatabaseHostNode.sql_char_s( RuntimeNode.job_s )
				+ " AND G2.SYSTEM_GROUP=G3.SYSTEM_GROUP AND G2.Z_CANCEL=' ' AND G3.Z_CANCEL=' ' ORDER BY 1" ) ) return false;
				if( 1 > RuntimeNode.db_record_cnt ) return false;
				if( !RuntimeNode.equal_b( (string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,0), "" ) )
				{
					if( 0==RuntimeNode.sw_cgi ) display_v("Group " + RuntimeNode.date_time_edit_s((string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,0),1),
						2, 10+((ii_data_l)RuntimeNode.get_n(RuntimeNode.security_a,PASSWORD)).column+DatabaseHostNode.txt_password_cnt,17,'R');
					return false;
				}
				// The use is recorded on the group row that granted access.
				DatabaseHostNode.sql_n.sql_dbo_zzzz( "UPDATE " + DatabaseHostNode.sql_n.m_real_dbo_zzzzzz_s()
					+ "_I_SECURITY_G_TABLE SET " + set_s
					+ " WHERE SYSTEM_PERSON=" +  DatabaseHostNode.sql_char_s(person_s)
					+ " AND SYSTEM_GROUP=" + DatabaseHostNode.sql_char_s( (string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,1) ) );
			}
			else {
				if( !RuntimeNode.equal_b( (string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,0), "" ) )
				{
					if( 0==RuntimeNode.sw_cgi ) display_v("Job " + RuntimeNode.date_time_edit_s((string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a,0),1),
						2, 10+((ii_data_l)RuntimeNode.get_n(RuntimeNode.security_a,PASSWORD)).column+DatabaseHostNode.txt_password_cnt,17,'R');
					return false;
				}
				DatabaseHostNode.sql_n.sql_dbo_zzzz( "UPDATE " + DatabaseHostNode.sql_n.m_real_dbo_zzzzzz_s()
					+ "_I_SECURITY_J_TABLE SET " + set_s
					+ "  WHERE SYSTEM_PERSON=" +  DatabaseHostNode.sql_char_s(person_s)
					+ " AND SYSTEM_JOB=" + DatabaseHostNode.sql_char_s( RuntimeNode.job_s ) );
			}
		}
		// Every successful path resets the failed-attempt count to 0 and records the use date and
		// computer.
		DatabaseHostNode.sql_n.sql_dbo_zzzz( "UPDATE " + DatabaseHostNode.sql_n.m_real_dbo_zzzzzz_s()
			+ "_I_SECURITY_TABLE SET " + set_s
			+ ",SYSTEM_ERROR_COUNT=0 WHERE SYSTEM_PERSON=" +  DatabaseHostNode.sql_char_s(person_s) );
		paint_list_n.remove_v( 2, RuntimeNode);
	
		sw_security_b = true;
		return true;
	}

	private bool security_check_b()
	{
		// ADMIN, or PERSON on a 'P' menu, passes when the menu permission is "ZZZZ" or equals the
		// person's permission.
		if(  RuntimeNode.equal_b( RuntimeNode.person_security_s, "ADMIN" )
		 ||( RuntimeNode.equal_b( RuntimeNode.menu_security_s,"P" )
		  && RuntimeNode.equal_b( RuntimeNode.person_security_s, "PERSON" ) ) )
			if( RuntimeNode.equal_b( RuntimeNode.menu_permission_s,"ZZZZ",RuntimeNode.person_permission_s ) ) return true;
		// In TEST mode any non-GUEST passes on a "ZZZZ" or matching permission on either side. The
		// exception is an 'A' menu, which still needs ADMIN.
		if( RuntimeNode.equal_b( RuntimeNode.test_s, "TEST" )
		 && !RuntimeNode.equal_b( RuntimeNode.person_security_s,"GUEST" )
		 && (RuntimeNode.equal_b(RuntimeNode.person_permission_s,"ZZZZ",RuntimeNode.menu_permission_s)
		  || RuntimeNode.equal_b(RuntimeNode.menu_permission_s, "ZZZZ", RuntimeNode.person_permission_s )) )
		 if( !(RuntimeNode.equal_b(RuntimeNode.menu_security_s,"A")&&!RuntimeNode.equal_b(RuntimeNode.person_security_s,"ADMIN" ) ) ) return true;
		return false;
	}

	// SETUP_DISPLAY

	public void display_time_v()
	{
		// Only the first 16 characters of the edited time are shown.
		DatabaseHostNode.time_s = RuntimeNode.substring_s( RuntimeNode.date_time_edit_s( DatabaseHostNode.sql_n.sql_time_s(), 1), 0, 16 );
		display_v( DatabaseHostNode.time_s, 1, 62, 16,'N' );
	}

	public void set_record_cnt_first_v(){ set_record_cnt_v( 0 ); }
	public void set_record_cnt_v()      { set_record_cnt_v( 1 ); }

}
