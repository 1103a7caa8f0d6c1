public partial class ii_program_l
{
private ii_zdummy ii_zdummy0_n;
private ii_write_l write_special_n;
public System.Collections.ArrayList xml_a = new System.Collections.ArrayList();
public System.Collections.ArrayList json_a = new System.Collections.ArrayList();

/// <summary>
/// There are two read and two write slots per program. The constructor fills both, leaves the
/// serial port slots null, and ii_program_list_l.del_last_v closes all of them when the program is
/// removed.
/// </summary>
public ii_read_l[] read_nx = new ii_read_l[2];
public ii_write_l[] write_nx = new ii_write_l[2];
public ii_serialport_l[] serialport_nx = new ii_serialport_l[2];

public ii_section_l section_n;
public ii_data_l section_data_n = null;
private CsvFieldBuffer w_data_n = null;

public int modori_prog = 0;

/// <summary>
/// Sets now_n to the item as a side effect. If the item's trimmed select_s is blank, it returns the
/// alias column name built from name_s; otherwise it returns that trimmed text passed through
/// engine.edit_s.
/// </summary>
private string select_s(ii_data_l i_n)
{
	now_n = i_n;
	return ( 
		stringHelper.equal_b( stringHelper.trim_s( i_n.select_s ), "" ) 
		? engine.set_alias_column_name_s( i_n.name_s ) : engine.edit_s( stringHelper.trim_s( i_n.select_s ) ) );
}

/// <summary>
/// Builds an INSERT column and VALUES list, or an UPDATE SET list, from o_insert_update_sx. The
/// "_O_INSERT" prefix of si picks the insert form, and only the exact values "_O_INSERT",
/// "_O_UPDATE_ADD" and "_O_UPDATE_CHANGE" append the engine's extra columns. Let ws be db_n.o_ws_s
/// and fs be db_n.o_fs_s. Entries {"W.A","f.B"} with "_O_INSERT" give "(A,B,names)
/// VALUES(wsA,fsB,values)", and with an update form they give "SET A=wsA,B=fsB".
/// </summary>
private string o_insert_update_s( string si )
{
	string s = "", column_s = "", values_s = "";
	for( int x_ii = 0; x_ii < stringHelper.count( o_insert_update_sx ); x_ii++ ) {
		// Unprefixed names and "W." names take the o_ws_s prefix; the prefix test ignores case.
		s = engine.db_n.o_ws_s;
		if( stringHelper.starts_with_b( stringHelper.upper_s( o_insert_update_sx[x_ii] ), "W." ) ) {
			// The prefix is stripped in the array itself, so a later call sees the bare name and
			// treats it like a "W." entry.
			o_insert_update_sx[x_ii] = stringHelper.substring_s( o_insert_update_sx[x_ii], 2 );
		}else if( stringHelper.starts_with_b( stringHelper.upper_s( o_insert_update_sx[x_ii] ), "F." ) ) {
			o_insert_update_sx[x_ii] = stringHelper.substring_s( o_insert_update_sx[x_ii], 2 );
			s = engine.db_n.o_fs_s;
		}
		if( stringHelper.starts_with_b( si, "_O_INSERT" ) ) {
			column_s += ( stringHelper.equal_b( column_s, "" ) ? "(" : "," ) + o_insert_update_sx[x_ii];
			values_s += ( stringHelper.equal_b( values_s, "" ) ? " VALUES(" : "," ) + s + o_insert_update_sx[x_ii];
		}else{
			column_s += ( stringHelper.equal_b( column_s, "" ) ? "SET " : "," ) + o_insert_update_sx[x_ii] + "=" + s + o_insert_update_sx[x_ii];
		}
	}
	if( stringHelper.equal_b( si, "_O_UPDATE_ADD" ) ) {
		column_s += "," + engine.z_update_s( "ADD", "", "" );
	}else if( stringHelper.equal_b( si, "_O_UPDATE_CHANGE" ) ) {
		column_s += "," + engine.z_update_s( "CHANGE", "", "" );
	}else if( stringHelper.equal_b( si, "_O_INSERT" ) ) {
		column_s += "," + engine.z_insert_name_s();
		values_s += "," + engine.z_insert_value_s();
	}
	return( column_s + ( stringHelper.starts_with_b( si, "_O_INSERT" ) ? ")" + values_s + ")" : "" ) );
}


/// <summary>
/// Records the error text on the shared context and returns false, so a caller can return this call
/// directly.
/// </summary>
private bool set_data_err_b( string s_si )
{
	stringHelper.err_s = "not found (data name) (" + s_si + ") ";
	return( false );
}

/// <summary>
/// Same pattern as set_data_err_b, for an unknown property name.
/// </summary>
private bool set_data_err2_b( string property_s )
{
	stringHelper.err_s = "not found (property name) (" + property_s + ") ";
	return( false );
}


/// <summary>
/// Despite its suffix this returns an int: 0 when no sign follows, otherwise 1 or 2 after moving
/// prog_n.i past the sign. The first i_ii characters from prog_n.i must all exist and none may be
/// '='. Spaces after them are skipped, and the first other character decides the result.
/// </summary>
private int sw_check_b( int i_ii, string s1_si, string s2_si )
{
	int ii = 0;
	for( ii = 0; ii < i_ii; ii++ ) {
		if( stringHelper.length( stringHelper.prog_s_n.s ) <= stringHelper.prog_n.i + ii || '=' == stringHelper.get_c( stringHelper.prog_s_n.s, stringHelper.prog_n.i + ii ) ) {
			return( 0 );
		}
	}
	char c;
	// Example: text "X  +" at prog_n.i with i_ii 1 passes the check on "X", skips two spaces and
	// finds '+' at ii 2.
	for( ii = 0; stringHelper.prog_n.i + i_ii + ii < stringHelper.length( stringHelper.prog_s_n.s ); ii++ ) {
		if( stringHelper.equal_b( stringHelper.get_c( stringHelper.prog_s_n.s, stringHelper.prog_n.i + i_ii + ii ), ' ' ) ) {
		}else if( stringHelper.equal_b( c = stringHelper.get_c( stringHelper.prog_s_n.s, stringHelper.prog_n.i + i_ii + ii ), '+', '-' ) ) {
			// If prog_left_b accepts s1_si, or a non-empty s2_si, the position moves by 1 + ii
			// without i_ii, and '+' maps to 2. Otherwise it moves by 1 + ii + i_ii, and '-' maps
			// to 2. In the example with neither accepted, prog_n.i grows by 4 and the result is 1.
			if( stringHelper.prog_left_b( s1_si ) || ( ! stringHelper.equal_b( s2_si, "" ) && stringHelper.prog_left_b( s2_si ) ) ) {
				stringHelper.prog_n.i += 1 + ii;
				return( '+' == c ? 2 : 1 );
			}else{
				stringHelper.prog_n.i += 1 + ii + i_ii;
				return( '-' == c ? 2 : 1 );
			}
		}else{
			// Any character other than a space or a sign ends the scan with 0 and leaves prog_n.i
			// unchanged.
			break;
		}
	}
	return( 0 );
}


/// <summary>
/// These hold the results of set_data_data_b lookups. set_old_data_data_b clears them to null,
/// empty and a space before each search.
/// </summary>
private ii_data_l set_data_data_n = new ii_data_l();
private string set_data_data_s = "";
private char set_data_type_c;

/// <summary>
/// Looks a name up in every program below the last one in the program list, from the nearest down
/// to the first, and returns true at the first hit. Returns false for an empty name or when the
/// list holds a single program.
/// </summary>
private bool set_old_data_data_b( string name_si )
{
	set_data_data_n = null;
	set_data_data_s = "";
	set_data_type_c = ' ';
	if( 0 < stringHelper.length( name_si ) ) {
		if( 1 == stringHelper.count( engine.program_list_n.Programs ) ) return( false );
		for( int x_ii = stringHelper.count( engine.program_list_n.Programs ) - 2; 0 <= x_ii; x_ii-- ) {
			// A name beginning "&." is rewritten for each program with that program's table alias.
			// For example, "&.CODE" with alias "X1" becomes "&X1.CODE". Other names are used as
			// given.
			string s_s = stringHelper.starts_with_b( name_si, "&." ) ? "&" + ( ( ii_program_l )stringHelper.get_n( engine.program_list_n.Programs, x_ii ) ).table_alias_s + stringHelper.substring_s( name_si, 1 ) : name_si;
			// Each program is searched in the order data_a, set_a, work_a, then table_a.
			if( set_data_data_b( s_s, ( ( ii_program_l )stringHelper.get_n( engine.program_list_n.Programs, x_ii ) ).data_a ) ) return( true );
			if( set_data_data_b( s_s, ( ( ii_program_l )stringHelper.get_n( engine.program_list_n.Programs, x_ii ) ).set_a ) ) return( true );
			if( set_data_data_b( s_s, ( ( ii_program_l )stringHelper.get_n( engine.program_list_n.Programs, x_ii ) ).work_a ) ) return( true );
			if( set_data_data_b( s_s, ( ( ii_program_l )stringHelper.get_n( engine.program_list_n.Programs, x_ii ) ).table_a ) ) return( true );
		}
	}
	return( false );
}



/// <summary>
/// Runs one section through section_n with now_kind_s, now_a and now_cnt set to the kind, etcList
/// and the count. It restores the caller's three values afterward, so nested calls do not leave
/// their state behind.
/// </summary>
public int section( string kind_si, int cnt_ii ) //SECTION
{
	int end = 0;
	var keep_now_kind_s = now_kind_s;
	var keep_now_a = now_a;
	var keep_now_cnt = now_cnt;
	now_kind_s = kind_si;
	now_a = etcList;
	now_cnt = cnt_ii;
	// The trace line is written only when the kind differs from the last traced kind.
	if( ! stringHelper.equal_b( section_nld_kind_s, now_kind_s ) ) {
		engine.trace_v( 0, "*=(" + stringHelper.to_string_s( stringHelper.count( engine.program_list_n.Programs ) ) + "," + now_kind_s + ")=*" );
		section_nld_kind_s = now_kind_s;
	}
	// set_s is "S" only for the SET kind and empty for every other kind.
	stringHelper.set_s = ( stringHelper.equal_b( now_kind_s, "SET" ) ? "S" : "" );
	// The stored modori_prog is passed in and then cleared, so it serves one call only.
	end = section_n.section( modori_prog );
	modori_prog = 0;
	// When the run ends with sw_program at -2, the current program position and the kind are kept
	// in modori_prog and modori_now_kind_s for the next call.
	if( -2 == stringHelper.sw_program ) {
		modori_prog = stringHelper.prog_n.i;
		modori_now_kind_s = kind_si;
	}
	now_kind_s = keep_now_kind_s;
	now_a = keep_now_a;
	now_cnt = keep_now_cnt;
	return( end );
}

/// <summary>
/// Counts are 1-based. With line_start 5, line_offset 2 and line_cnt 3, line is 5 + 2 * 2 = 9, and
/// a column_cnt of 1 gives column 0.
/// </summary>
public void set_line_column_v()
{
	line = line_start + line_offset * ( line_cnt - 1 );
	column = column_offset * ( column_cnt - 1 );
}


/// <summary>
/// Filled by find_name_b; read_etc_b reads data_s from the item found.
/// </summary>
public ii_data_l find_name_data_n = new ii_data_l();
public int find_name_i = 0; //find_name_b()
public string find_name_kind_s = "";

/// <summary>
/// Runs init_sw_b and then init_fix_b, and then checks the version entries in fix_a. Any failure
/// sets err_s and returns false.
/// </summary>
public bool read_etc_b()
{
	find_name_i = 0;
	int i_ii = 0;
	if( !engine.init_sw_b() ) return( false );
	else if( ! engine.init_fix_b() ) return( false );
	else if( ! find_name_b( "ZZZZZZ_VERSION1", stringHelper.fix_a ) ) {
		stringHelper.err_s = "not found (data name) (@ZZZZZZ_VERSION1)";
		return( false );
	}
	// ZZZZZZ_VERSION1 must be numeric, as reported by return_b, and must equal
	// ii_version_l.VERSION1 exactly.
	i_ii = stringHelper.to_int( find_name_data_n.data_s, '+', 0, 0 );
	if( ! stringHelper.return_b ) {
		stringHelper.err_s = "not numeric (@ZZZZZZ_VERSION1)";
		return( false );
	}else if( i_ii != ii_version_l.VERSION1 ) {
		stringHelper.err_s = "not equal (@ZZZZZZ_VERSION1(" + i_ii + ") != " + ii_version_l.VERSION1 + ")";
		return( false );
	}else{
		// For jobs other than the four listed, ZZZZZZ_VERSION2 must also exist and be numeric, and
		// it may be lower than ii_version_l.VERSION2 but not higher. The four listed jobs skip
		// this check.
		if( ! stringHelper.equal_b( stringHelper.job_s, "ZZZZ010511", "ZZZZ010531", "ZZZZ010121", "ZZZZ010137" ) ) {
			if( ! find_name_b( "ZZZZZZ_VERSION2", stringHelper.fix_a ) ) {
				stringHelper.err_s = "not found (data name) (@ZZZZZZ_VERSION2)";
				return( false );
			}
			i_ii = stringHelper.to_int( find_name_data_n.data_s, '+', 0, 0 );
			if( ! stringHelper.return_b ) {
				stringHelper.err_s = "not numeric (@ZZZZZZ_VERSION2)";
				return( false );
			}else if( i_ii > ii_version_l.VERSION2 ) {
				stringHelper.err_s = "over (version) (@ZZZZZZ_VERSION2(" + i_ii + ") > " + ii_version_l.VERSION2 + ") old version ok (ZZZZ010121,ZZZZ010137,ZZZZ010511,ZZZZ010531)";
				return( false );
			}
		}
		return( true );
	}
}


public CsvFieldBuffer firstHolder = new CsvFieldBuffer();
public CsvFieldBuffer secondHolder = new CsvFieldBuffer();

private string section_nld_kind_s = ""; //nld debug log
public string sql_select_s = "";

private CsvFieldBuffer joinTarget = new CsvFieldBuffer();

private string find_char_s = "";
private string find_char_not_s = "";
private string find_char_last_s = "";
private string find_char_last_not_s = "";
private string find_count_s = "";
private string find_repeat_s = "";
private string find_string_s = "";
private string find_string_not_s = "";
private string find_string_last_s = "";
private string find_string_last_not_s = "";
private string restore_db_s = "";
private string o_into_s = "", o_sql_s = "", o_where_s = "";
private string continue_s = "";

/// <summary>
/// Column names joined by o_insert_update_s, each optionally prefixed "W." or "F.".
/// </summary>
public string[] o_insert_update_sx = { "?????" };
private string and_space_s = "";

public string variable_s = "";
public string program_read_data_s = "";

/// <summary>
/// The constructor replaces this with a nine-entry array of null strings.
/// </summary>
public string[] text_sx = { "?????" };

public string[] o_table_sx = { "?????" };

/// <summary>
/// Index constants. PERSON and PASSWORD select entries of security_a in password_b, and BEGIN
/// through END plus SQL select slots of sw_sql_ix. START, PERSON and BEGIN all equal 0.
/// </summary>
public int START = 0, PERSON = 0, PASSWORD = 1;
public int BEGIN = 0, STOP_BEFORE = 1, STOP_AFTER = 2, END = 3;
public int SQL = 4;
public int COLOR = 5;
public int JUDGE = 6;

public string program_s = "";
public string wmi_s = "";
public string code_s = "1";
public string date_s = "";
public string date_good_s = "";
public string date_time_good_s = "";
public string code39_s = "";
public string digit11_s = "";
public string jan_s = "";
public string full_size_s = "";
public string login_password_s = "";
public string login_id_s = "";
public string page_s = "";
public string table_s = "";
public string table_alias_s = "X1";
public string table_edit_s = "";

public string program_name_key_s = "";
public string program_name_key_sep_s = "";

public string program_name_data_s = "";
public string program_name_data_sep_s = "";

public string data_all_s = "";
public string data_all_sql_s = "";

public string edit_s = "";
public string date_time_s = "";
public string edit_error_s = "";
public bool escapeEnabled = true;

public bool sw_click_program_b = false;
public bool sw_resize_b = false;
public bool sw_set_input_b = false;
public bool sw_set_key_input_b = false;
public bool sw_security_b = false;

public bool sw_text_b = true;


public int sw_x_scroll = 0;
public int scroll_x_offset = 0;
public int scroll_x_offset_now = 0;
public int scroll_y_offset = 0;
public int scroll_y_offset_now = 0;
public int line_default = 0;
public int line_offset = 1;
public int sw_y_scroll = 0;
public int sw_msg = -1;
public int skip_cnt = -1;
public int y_maximum = 0;
public int y_largechange = 0;
public int file_record_cnt = 0;
public int file_column_cnt = 0;
public int order_count = 0;
public int output_record_cnt = 0;
public int output_column_cnt = 0;

public string having_s = "";
public string environment_s = "";
public string space_s = "";
public string space_erase_s = "";
public string next_s = "";
public string where_and_s = "WHERE";
public string order_by_s = "ORDER BY ";
public string group_by_s = "GROUP BY ";
public string cube_rollup_s = "";
public string program_permission_s = "ZZZY";
public string upper_s = "";
public string lower_s = "";
public string o_o_s = "";
public string arg_s = "";

public int random_i = 100;

public string sql_permission_s = "ZZZZ";
public string job_permission_s = "ZZZZ";
public string job_permission_default_s = "ZZZZ";
public string job_part_s = "ZZ";

public int split_char_count = 0;
public int split_form_count = 0;

/// <summary>
/// Six slots each; the constructor zeroes sw_sql_ix at SQL, BEGIN, STOP_BEFORE, STOP_AFTER and END.
/// </summary>
public int[] sql_record_cnt_ix = new int[6];
public int[] sql_cnt_ix = new int[6];
public int[] sql_column_cnt_ix = new int[6];
public int[] sw_sql_ix = new int[6] { 0, 0, 0, 0, 0, 0 };
public CsvFieldBuffer w_data_dummy_s_n = new CsvFieldBuffer();

public string join_cmd_s = "", join_table_s = "", join_key_s = "", join_on_s = "";


public string modori_now_kind_s = "";

public string url_s = "";
public string url_decode_s = "";
public string url_encode_s = "";
public string url_encode_decode_s = "UTF-8";

public System.Collections.ArrayList set_a = new System.Collections.ArrayList();
public System.Collections.ArrayList data_a = new System.Collections.ArrayList();
public System.Collections.ArrayList work_a = new System.Collections.ArrayList();
/// <summary>
/// The constructor seeds etcList with one " BEGIN" item, and section installs etcList as now_a.
/// </summary>
public System.Collections.ArrayList etcList = new System.Collections.ArrayList();
public System.Collections.ArrayList form_a = new System.Collections.ArrayList();
public System.Collections.ArrayList form_data_a = new System.Collections.ArrayList();

public System.Collections.ArrayList name_a = new System.Collections.ArrayList();
public System.Collections.ArrayList name_start_a = new System.Collections.ArrayList();
public System.Collections.ArrayList name_end_a = new System.Collections.ArrayList();

public System.Collections.ArrayList save_now_a = new System.Collections.ArrayList();
public System.Collections.ArrayList now_a = new System.Collections.ArrayList();

public System.Collections.ArrayList Font_name_a = new System.Collections.ArrayList();
public System.Collections.ArrayList font_a = new System.Collections.ArrayList();
public System.Collections.ArrayList sql0_a = new System.Collections.ArrayList();
public System.Collections.ArrayList sql1_a = new System.Collections.ArrayList();
public System.Collections.ArrayList sql2_a = new System.Collections.ArrayList();
public System.Collections.ArrayList sql3_a = new System.Collections.ArrayList();
public System.Collections.ArrayList msg_a = new System.Collections.ArrayList();

public System.Collections.ArrayList table_a = new System.Collections.ArrayList();


public System.Collections.ArrayList join_alias_my_a = new System.Collections.ArrayList();
public System.Collections.ArrayList join_alias_other_a = new System.Collections.ArrayList();
public System.Collections.ArrayList join_key_my_a = new System.Collections.ArrayList();
public System.Collections.ArrayList join_key_othor_a = new System.Collections.ArrayList();
public System.Collections.ArrayList join_a = new System.Collections.ArrayList();

public System.Collections.ArrayList keep_table_a = new System.Collections.ArrayList();
public System.Collections.ArrayList keep_alias_a = new System.Collections.ArrayList();

/// <summary>
/// Shared context and session given to the constructor; ii_program_list_l passes the same pair to
/// every program it creates.
/// </summary>
SqlContext stringHelper;
SessionContext engine;

/// <summary>
/// Stores the shared contexts and builds this program's helpers. It also clears err11_s and err21_s
/// on the shared context, which every holder of that context sees.
/// </summary>
public ii_program_l( SqlContext z_ni, SessionContext z_mt_ni, ii_program_l program_ni )
{
	int i_ii;
	stringHelper = z_ni;
	engine = z_mt_ni;
	sw_sql_ix[SQL] = 0;
	sw_sql_ix[BEGIN] = 0;
	sw_sql_ix[STOP_BEFORE] = 0;
	sw_sql_ix[STOP_AFTER] = 0;
	sw_sql_ix[END] = 0;
	
	// text_sx and opt_org_sx become nine-entry arrays of null strings.
	text_sx = new string[9];
	opt_org_sx = new string[9];
	
	stringHelper.err11_s = "";//find
	stringHelper.err21_s = "";
	// Readers and writers are created closed. Serial ports stay null until opened, and del_last_v
	// tests for null before closing them.
	for( i_ii = 0; i_ii < 2; i_ii++ ) {
		read_nx[i_ii] = new ii_read_l( stringHelper );
		write_nx[i_ii] = new ii_write_l( stringHelper );
		serialport_nx[i_ii] = null;
	}
	dir_n = new ii_dir_l( stringHelper );
	dir_dir_n = new ii_dir_l( stringHelper );
	section_n = new ii_section_l( stringHelper, engine );
	stringHelper.add_v( etcList, new ii_data_l( " BEGIN", stringHelper ) );
}

/// <summary>
/// Logs a person in and checks job access, returning false at any refused step. On success it
/// resets the error count, stamps the use date and computer, and sets sw_security_b. With sw_ii 1
/// the password query is skipped, and the security, name and permission already on the shared
/// context are checked as they stand.
/// </summary>
public bool password_b( int sw_ii ) //sw_ii:1=don't read
{
	string person_s = "", password_s = "";
	// Credentials come from the PERSON and PASSWORD entries of security_a when sw_cgi is 0,
	// otherwise from the CGI values converted to upper case.
	if( 0 == stringHelper.sw_cgi ) {
		person_s = ( ( ii_data_l )stringHelper.get_n( stringHelper.security_a, PERSON ) ).data_s;
		password_s = ( ( ii_data_l )stringHelper.get_n( stringHelper.security_a, PASSWORD ) ).data_s;
	}else {
		person_s = stringHelper.upper_s( stringHelper.person_cgi_s );
		password_s = stringHelper.upper_s( stringHelper.password_cgi_s );
	}
	string password_encode_s = "";
	string update_s = "USE_DATE17=" + engine.db_n.now17_s + ",USE_COMPUTER=" + engine.sql_char_s( stringHelper.computer_s );
	if( 1 != sw_ii ) {
		
		// For db_c 'D' the password and permission columns are cast to VARCHAR(16) and VARCHAR(4).
		// The fifth column is blank unless one of three dates makes the account unusable. If the
		// begin date is later than now8_s, or the end date is set and earlier, that date is
		// returned. If the password limit date is set and earlier, 'LIMIT' is returned.
		if( 0 != engine.sql_n.sql_dbo_zzzz( "SELECT " + ( 'D' == stringHelper.db_c ? "CAST(" : "" ) + "SYSTEM_PASSWORD" + ( 'D' == stringHelper.db_c ? " AS VARCHAR(16))" : "" ) + ",SYSTEM_SECURITY_MARK,SYSTEM_PERSON_NAME," + ( 'D' == stringHelper.db_c ? "CAST(" : "" ) + "SYSTEM_PERMISSION" + ( 'D' == stringHelper.db_c ? " AS VARCHAR(4))" : "" ) + ",CASE WHEN SYSTEM_BEGIN_DATE>" + engine.db_n.now8_s + " THEN SYSTEM_BEGIN_DATE " + 
		" WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<" + engine.db_n.now8_s + " THEN SYSTEM_END_DATE" + 
		" WHEN SYSTEM_PASSWORD_LIMIT_DATE!=' ' AND SYSTEM_PASSWORD_LIMIT_DATE<" + engine.db_n.now8_s + " THEN 'LIMIT' ELSE ' ' END," +
		"SYSTEM_ERROR_COUNT FROM " + engine.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_TABLE WHERE SYSTEM_PERSON=" + engine.sql_char_s( person_s ) + " AND SYSTEM_SECURITY_MARK IN('PERSON','ADMIN','GUEST') AND Z_CANCEL=' '" ) ) return( false );
		// Exactly one matching row is required; no row or several rows refuse the login.
		if( 1 != stringHelper.db_record_cnt ) return( false );
		
		if( ! stringHelper.equal_b( ( string )stringHelper.get_n( engine.sql_n.sql_a, 4 ), "" ) ) return( false );

		// The stored password is padded with spaces to 16 characters before it is compared with
		// the encoded one.
		password_encode_s = ii_password_l.pwd_s( person_s, stringHelper.setup_s, password_s, stringHelper );
		string get_password_s = ( string )stringHelper.get_n( engine.sql_n.sql_a, 0 ); //login password
		while( stringHelper.length( get_password_s ) < 16 ) get_password_s += " ";
		if( ! stringHelper.equal_b( password_encode_s, get_password_s ) ) {
			return( false );
		}
		stringHelper.person_security_s = ( string )stringHelper.get_n( engine.sql_n.sql_a, 1 );
		stringHelper.person_name_s = ( string )stringHelper.get_n( engine.sql_n.sql_a, 2 );
		stringHelper.person_permission_s = ( string )stringHelper.get_n( engine.sql_n.sql_a, 3 );
		if( ! stringHelper.equal_b( stringHelper.person_s, person_s ) ) {
			stringHelper.person_s = person_s;
		}
	}
	// When security_check_b refuses by mark and permission, access can still come from a job row
	// for this person and job_s. Failing that, it can come from a group the person belongs to that
	// holds the job. The first row's date column must be blank, and the matching job or group row
	// is stamped.
	if( ! security_check_b() ) {
		if( 0 != engine.sql_n.sql_dbo_zzzz( "SELECT CASE WHEN SYSTEM_BEGIN_DATE>" + engine.db_n.now8_s + " THEN SYSTEM_BEGIN_DATE " + 
		" WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<" + engine.db_n.now8_s + " THEN SYSTEM_END_DATE ELSE ' ' END" + 
		" FROM " + engine.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE WHERE SYSTEM_PERSON=" + engine.sql_char_s( person_s ) + 
		" AND SYSTEM_JOB=" + engine.sql_char_s( stringHelper.job_s ) + " AND Z_CANCEL=' '" ) ) return( false );
		if( 1 > stringHelper.db_record_cnt ) { //Jobed check
			// ORDER BY 1 sorts the group rows by the date column, and only the first row is
			// checked.
			if( 0 != engine.sql_n.sql_dbo_zzzz( "SELECT CASE WHEN SYSTEM_BEGIN_DATE>" + engine.db_n.now8_s + " THEN SYSTEM_BEGIN_DATE " + 
			" WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<" + engine.db_n.now8_s + " THEN SYSTEM_END_DATE ELSE ' ' END,G2.SYSTEM_GROUP" + 
			" FROM " + engine.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE G2," + engine.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_J_TABLE G3" +
			" WHERE SYSTEM_PERSON=" + engine.sql_char_s( person_s ) + 
			" AND SYSTEM_JOB=" + engine.sql_char_s( stringHelper.job_s ) + " AND G2.SYSTEM_GROUP=G3.SYSTEM_GROUP AND G2.Z_CANCEL=' ' AND G3.Z_CANCEL=' ' ORDER BY 1" ) ) return( false );
			if( 1 > stringHelper.db_record_cnt ) return( false );
			if( ! stringHelper.equal_b( ( string )stringHelper.get_n( engine.sql_n.sql_a, 0 ), "" ) ) { //end date check
				return( false );
			}
			engine.sql_n.sql_dbo_zzzz( "UPDATE " + engine.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE SET " + update_s +
			" WHERE SYSTEM_PERSON=" + engine.sql_char_s( person_s ) + " AND SYSTEM_GROUP=" + engine.sql_char_s( ( string )stringHelper.get_n( engine.sql_n.sql_a, 1 ) ) );
		}else {
			if( ! stringHelper.equal_b( ( string )stringHelper.get_n( engine.sql_n.sql_a, 0 ), "" ) ) { //end date check
				return( false );
			}
			engine.sql_n.sql_dbo_zzzz( "UPDATE " + engine.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE SET " + update_s + 
			"  WHERE SYSTEM_PERSON=" + engine.sql_char_s( person_s ) + " AND SYSTEM_JOB=" + engine.sql_char_s( stringHelper.job_s ) );
		}
	}
	// The person's error count is set back to 0 on every accepted login.
	engine.sql_n.sql_dbo_zzzz( "UPDATE " + engine.sql_n.m_real_dbo_zzzzzz_s() + 
	"_I_SECURITY_TABLE SET " + update_s + ",SYSTEM_ERROR_COUNT=0 WHERE SYSTEM_PERSON=" + engine.sql_char_s( person_s ) );
	sw_security_b = true;
	return ( true );
}

/// <summary>
/// Grants access when the person is ADMIN, or is PERSON on a menu marked "P", and the menu
/// permission is "ZZZZ" or equals the person's permission. Under test_s "TEST", a non-GUEST person
/// is granted access when either permission is "ZZZZ" or both match. That test path still refuses
/// when the menu is marked "A" and the person is not ADMIN.
/// </summary>
private bool security_check_b()
{
	if( stringHelper.equal_b( stringHelper.person_security_s, "ADMIN" ) || ( stringHelper.equal_b( stringHelper.menu_security_s, "P" ) && stringHelper.equal_b( stringHelper.person_security_s, "PERSON" ) ) )
	if( stringHelper.equal_b( stringHelper.menu_permission_s, "ZZZZ", stringHelper.person_permission_s ) ) return ( true ); //permission check
	if( stringHelper.equal_b( stringHelper.test_s, "TEST" ) && ! stringHelper.equal_b( stringHelper.person_security_s, "GUEST" ) &&
	( stringHelper.equal_b( stringHelper.person_permission_s, "ZZZZ", stringHelper.menu_permission_s ) || stringHelper.equal_b( stringHelper.menu_permission_s, "ZZZZ", stringHelper.person_permission_s ) ) ) //only option=TEST
	if( ! stringHelper.equal_b( stringHelper.menu_security_s, "A" ) || stringHelper.equal_b( stringHelper.person_security_s, "ADMIN" ) ) return( true ); //Administrator degree
	return( false );
}

/// <summary>
/// Evaluates a name, or two names joined by one of + - * / %, into a non-negative integer stored in
/// i_ni.i. Each operand is resolved with get_data_b and parsed as an integer. Errors set err_s: a
/// second operator, an unknown name, a non-number, a zero divisor or a negative result. Example:
/// with A holding 5 and B holding 7, "A+B" gives 12, while "A-B" gives -2 and fails with "not plus
/// (A-B=-2)".
/// </summary>
public bool compute_b( CsvFieldBuffer i_ni, string s_si ) //calc (1+1),( @(1)+1 ) [ ]
{
	char[] x1_cx = { '+', '-', '*', '/', '%' };
	int ii = 0, i_ii = 0, j_ii = 0;
	string[] s_sx = { "", "" };
	CsvFieldBuffer s_n = new CsvFieldBuffer(), n_n = new CsvFieldBuffer();
	// Only the first operator found is used to split, so any second operator after it is rejected.
	if( -1 != ( ii = stringHelper.index_any( s_si, x1_cx ) ) ) {
		if( -1 != stringHelper.index_any( stringHelper.substring_s( s_si, ii + 1 ), x1_cx ) ) {
			stringHelper.err_s = "only one (+-*/%)";
			return( false );
		}
		s_sx = stringHelper.split_sx( s_si, stringHelper.get_c( s_si, ii ) );
		if( ! get_data_b( s_n, n_n, s_sx[0] ) ) {
			stringHelper.err_s = "not found (data name) (" + s_sx[0] + ") ";
			return( false );
		}
		i_ii = stringHelper.to_int( stringHelper.trim_s( s_n.s ), '-', 0, 0 );
		if( ! stringHelper.return_b ) {
			stringHelper.err_s = "not numeric (" + stringHelper.trim_s( s_n.s ) + ")";
			return( false );
		}
		if( ! get_data_b( s_n, n_n, s_sx[1] ) ) {
			stringHelper.err_s = "not found (data name) (" + s_sx[1] + ") ";
			return( false );
		}
		j_ii = stringHelper.to_int( stringHelper.trim_s( s_n.s ), '-', 0, 0 );
		if( ! stringHelper.return_b ) {
			stringHelper.err_s = "not numeric (" + stringHelper.trim_s( s_n.s ) + ")";
			return( false );
		}
		// The branches are tested in order, so the zero-divisor check applies only to / and %. %
		// keeps the remainder, and any other operator falls through to integer division.
		if( '+' == stringHelper.get_c( s_si, ii ) ) i_ii += j_ii;
		else if( '-' == stringHelper.get_c( s_si, ii ) ) i_ii -= j_ii;
		else if( '*' == stringHelper.get_c( s_si, ii ) ) i_ii *= j_ii;
		else if( 0 == j_ii ) {
			stringHelper.err_s = "zero divide (" + s_si + ")";
			return( false );
		}else if( '%' == stringHelper.get_c( s_si, ii ) ) i_ii %= j_ii;else i_ii /= j_ii;
	}else {
		if( ! get_data_b( s_n, n_n, s_si ) ) {
			stringHelper.err_s = "not found (data name) (" + s_si + ") ";
			return( false );
		}
		i_ii = stringHelper.to_int( stringHelper.trim_s( s_n.s ), '-', 0, 0 );
		if( ! stringHelper.return_b ) {
			stringHelper.err_s = "not numeric (" + stringHelper.trim_s( s_n.s ) + ")";
			return( false );
		}
	}
	// Negative results are refused in every form, including a single name.
	if( 0 > i_ii ) {
		stringHelper.err_s = "not plus (" + s_si + "=" + i_ii + ")";
		return( false );
	}
	i_ni.i = i_ii;
	return ( true );
}

}
