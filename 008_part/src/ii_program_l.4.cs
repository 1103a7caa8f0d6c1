/*
 * Helper methods of the interpreter's program object. They build SQL fragments for column
 * selection and for insert/update column lists, and read a '+' or '-' marker after a name in the
 * program text. They also resolve a data name against earlier programs on the stack, authenticate
 * a person and check menu or job permission against the security tables, and evaluate a
 * one-operator integer expression. Other helpers run a section with the current kind and item list
 * swapped in, and check configured version numbers. Most methods signal failure by returning false
 * or 0 with a message left in Tools.err_s, and they share state through Tools (program cursor
 * prog_n.i, last query row sql_a, db_record_cnt) and SessionTools.
 */
using System;

public partial class ii_program_l {

/// <summary>
/// Records the item as now_n, then returns its trimmed select expression after SessionTools.edit_s;
/// a blank expression instead returns an aliased column name built from the item's name, without
/// edit_s.
/// </summary>
private String select_s(ii_data_l i_n) {
	now_n = i_n;
	String a = "";

	if ( ! Tools.equal_b( Tools.trim_s( i_n.select_s ),"") ) {
		a = Tools.trim_s( i_n.select_s );
	} else {
	// WHERE USING(OR)で名前がかぶったときなど
		return SessionTools.set_alias_column_name_s( i_n.name_s );
	}
	return SessionTools.edit_s( a );
}

/// <summary>
/// Builds the column part of an INSERT or UPDATE from o_insert_update_sx: an si starting with
/// _O_INSERT gives a name list plus a VALUES list, any other si gives a SET list. For example,
/// names {"A","F.B"} with _O_INSERT yield "(A,B,&lt;z names&gt;)
/// VALUES(&lt;o_ws_s&gt;A,&lt;o_fs_s&gt;B,&lt;z values&gt;)".
/// </summary>
private String o_insert_update_s( String si ) {
	String o_w_s = "";
	String o_f_s = "";
	String s_insert_names_s = "";
	String s_insert_value_s = "";
	for ( int i = 0 ; i < Tools.count( o_insert_update_sx ) ; i++ ) {
		// Reset for every name so that a name without a prefix uses o_ws_s.
		o_w_s = SessionTools.db_n.o_ws_s;
		if ( Tools.starts_with_b( Tools.upper_s( o_insert_update_sx[i] ) , "W." ) ) {
			// The 'W.'/'F.' prefix is matched case-insensitively and stripped from the array in
			// place, so a later call sees the bare name and falls back to o_ws_s.
			o_insert_update_sx[i] = Tools.substring_s( o_insert_update_sx[i] , 2 );
		} else if ( Tools.starts_with_b( Tools.upper_s( o_insert_update_sx[i] ) , "F." ) ) {
			o_insert_update_sx[i] = Tools.substring_s( o_insert_update_sx[i] , 2 );
			o_w_s = SessionTools.db_n.o_fs_s;
		}
		if( Tools.starts_with_b( si, "_O_INSERT" ) ) {
			// The first entry opens with "(" (or " VALUES(" / "SET ") and later entries are joined
			// with ",", which is why emptiness of the accumulated string is tested.
			s_insert_names_s = s_insert_names_s + ( ! Tools.equal_b( s_insert_names_s , "" ) ? "," : "(") + o_insert_update_sx[i];
			s_insert_value_s = s_insert_value_s + ( ! Tools.equal_b( s_insert_value_s , "" ) ? "," : " VALUES(") + o_w_s + o_insert_update_sx[i];
		} else {
			s_insert_names_s = s_insert_names_s + ( ! Tools.equal_b( s_insert_names_s , "" ) ? "," : "SET ") + o_insert_update_sx[i] +
				"=" + o_w_s+o_insert_update_sx[i];
		}
	}
	// Only these three exact si values append the extra columns from SessionTools; any other si
	// gets no extra part.
	if( Tools.equal_b( si,"_O_UPDATE_ADD" ) )	   {
		s_insert_names_s = s_insert_names_s + "," + SessionTools.z_update_s( "ADD" , "" , "" );
	} else if( Tools.equal_b( si, "_O_UPDATE_CHANGE" ) )	   {
		s_insert_names_s = s_insert_names_s + "," + SessionTools.z_update_s( "CHANGE" , "" , "" );
	} else if( Tools.equal_b( si, "_O_INSERT" ) )	   {
		s_insert_names_s = s_insert_names_s + "," + SessionTools.z_insert_name_s();
		s_insert_value_s = s_insert_value_s + "," + SessionTools.z_insert_value_s();
	}
	// Update forms return the SET list as is; insert forms close both parentheses here.
	return s_insert_names_s + ( ! Tools.starts_with_b( si, "_O_INSERT" ) ? "" : ")" + s_insert_value_s + ")" );
}

/// <summary>
/// Both error helpers set Tools.err_s and return false, so a caller can fail with a single return
/// statement.
/// </summary>
private bool set_data_err_b( String s_si ) {
	Tools.err_s = "not found (data name) (" + s_si + ") ";
	return false;
}

private bool set_data_err2_b( String property_s ) {
	Tools.err_s = "not found (property name) (" + property_s + ") ";
	return false;
}

/// <summary>
/// Looks at the program text at cursor prog_n.i. It returns 0 if any of the next i_ii characters is
/// '=' or past the end, or if the first non-space character after them is not '+' or '-'. Otherwise
/// it moves the cursor and returns 1 or 2. Example (not prog.left): i_ii=3, text "abc -" gives i=1,
/// the cursor moves 1+1+3=5 to just after '-', and the method returns 2.
/// </summary>
private int sw_check_b( int i_ii,  String s1_si,  String s2_si ) {
	int i;
	for ( i=0; i<i_ii; i++ ) {
	    // Stops before reading beyond the end of the text.
	    if( Tools.length( Tools.prog_s_n.s ) <= Tools.prog_n.i+i ) return 0;
		if( Tools.get_c( Tools.prog_s_n.s,Tools.prog_n.i+i) == '=' ) return 0;
	}
	for ( i=0 ; Tools.prog_n.i+i_ii+i < Tools.length( Tools.prog_s_n.s ) ; i++ ) {
		if ( Tools.equal_b( Tools.get_c( Tools.prog_s_n.s,Tools.prog_n.i + i_ii + i ) , ' ' ) ) {
			continue;
		}
		char c;
		if ( Tools.equal_b( c = Tools.get_c( Tools.prog_s_n.s,Tools.prog_n.i + i_ii + i ) , '+','-' ) ) {
			// s2_si is tested only when non-empty; in this branch the cursor is not moved past the
			// i_ii characters, and '+' rather than '-' yields 2.
			if( Tools.prog_left_b( s1_si ) || ( ! Tools.equal_b( s2_si,"" ) && Tools.prog_left_b( s2_si ) ) ) { // prog.leftだけはメモリー展開しない
				Tools.prog_n.i = Tools.prog_n.i + 1 + i;
				return ( c == '+' ? 2 : 1 );
			} else {
				Tools.prog_n.i = Tools.prog_n.i + 1 + i + i_ii;
				return ( c == '-' ? 2 : 1 );
			}
		}
		break;
	}
	return 0;
}

/// <summary>
/// Clears the result fields, then searches earlier programs from the second-to-last backwards. In
/// each program it tries data_a, set_a, work_a and table_a in that order, and the first hit in
/// set_data_data_b wins.
/// </summary>
private bool set_old_data_data_b( String name_si ) {
	set_data_data_n = null;
	set_data_data_s = "";
	set_data_type_c = ' ';
	if( Tools.length( name_si ) <= 0 ) {
		return false;
	}
	// With only one program the loop below starts at -1, so nothing is searched and false is
	// returned.
	if( Tools.count( SessionTools.program_list_n.Programs ) == 0 ) {
		return false;
	}
	for (int i = Tools.count(SessionTools.program_list_n.Programs) - 2; 0 <= i; i--) {
		// A name starting "&." is rewritten per program with that program's alias, e.g. alias T1
		// turns "&.COL" into "&T1.COL".
		String name_s = ! Tools.starts_with_b(name_si,"&.") ? name_si : "&" + ((ii_program_l)Tools.get_n(SessionTools.program_list_n.Programs,i)).table_alias_s + Tools.substring_s(name_si,1);
		if (set_data_data_b(name_s,((ii_program_l)Tools.get_n(SessionTools.program_list_n.Programs,i)).data_a))
			return true;
		if (set_data_data_b(name_s,((ii_program_l)Tools.get_n(SessionTools.program_list_n.Programs,i)).set_a))
			return true;
		if (set_data_data_b(name_s,((ii_program_l)Tools.get_n(SessionTools.program_list_n.Programs,i)).work_a))
			return true;
		if (set_data_data_b(name_s,((ii_program_l)Tools.get_n(SessionTools.program_list_n.Programs,i)).table_a))
			return true;
	}
	return false;
}

/// <summary>
/// Authenticates the person and checks permission for the current job. On success it stamps use
/// date and computer, resets the error count, sets sw_security_b and returns true; any failure
/// returns false before those updates. When sw_ii is 1 the password query is skipped and the
/// Tools.person_* values already set are used.
/// </summary>
public bool password_b( int sw_ii ) {
	String person_s = "";
	String pwd_s = "";
	if ( Tools.sw_cgi == 0 ) {
		person_s = ((ii_data_l)Tools.get_n( Tools.security_a,PERSON )).data_s;
		pwd_s = ((ii_data_l)Tools.get_n( Tools.security_a,PASSWORD )).data_s;
	} else {
		person_s = Tools.upper_s( Tools.person_cgi_s );
		pwd_s = Tools.upper_s( Tools.password_cgi_s );
	}

	String s;
	String password_s;
	String hexpwd_s = "";
	// Shared SET clause, reused by the job or group update and by the final security table update.
	String use_set_s = "SYSTEM_USE_DATE17=" + SessionTools.db_n.now17_s + ",SYSTEM_USE_COMPUTER=" + SessionTools.sql_char_s( Tools.computer_s );
	if ( sw_ii != 1 ) {
		// For db_c 'D', the password and permission columns are cast to VARCHAR(16) and
		// VARCHAR(4).
		s = "SELECT " + ( ! Tools.equal_b( Tools.db_c,'D' ) ? "" : "CAST(" ) + "SYSTEM_PASSWORD" + ( ! Tools.equal_b( Tools.db_c,'D' ) ? "" : " AS VARCHAR(16))" ) + ",";
		s = s + "SYSTEM_SECURITY_MARK,";
		s = s + "SYSTEM_PERSON_NAME,";
		s = s + ( ! Tools.equal_b( Tools.db_c,'D' ) ? "" : "CAST(" ) + "SYSTEM_PERMISSION" + ( ! Tools.equal_b( Tools.db_c,'D' ) ? "" : " AS VARCHAR(4))" ) + ",";
		// This fifth column (index 4) is blank only when the begin date has arrived, the end date
		// and password limit have not passed or are blank; otherwise it carries that date or
		// 'LIMIT'.
		s = s + "CASE WHEN SYSTEM_BEGIN_DATE>" + SessionTools.db_n.now8_s + " THEN SYSTEM_BEGIN_DATE " +
			" WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<" + SessionTools.db_n.now8_s + " THEN SYSTEM_END_DATE" +
			" WHEN SYSTEM_PASSWORD_LIMIT_DATE!=' ' AND SYSTEM_PASSWORD_LIMIT_DATE<" + SessionTools.db_n.now8_s + " THEN 'LIMIT'" +
			" ELSE ' ' END,";
		s = s + "SYSTEM_ERROR_COUNT ";
		s = s + "FROM " + SessionTools.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_TABLE WHERE SYSTEM_PERSON=" + SessionTools.sql_char_s( person_s ) + " AND " + 
			"SYSTEM_SECURITY_MARK IN('" + "PERSON','" + "ADMIN','"+ "GUEST') AND Z_CANCEL=' '";
		if ( SessionTools.sql_n.sql_dbo_zzzz( s ) != 0 )	return false;
		// Exactly one matching row is required; zero or duplicate rows fail.
		if ( Tools.db_record_cnt != 1 )                 return false;
		// A non-blank status from the CASE column above rejects the login.
		if ( ! Tools.equal_b( ((String)Tools.get_n( SessionTools.sql_n.sql_a,4 )),"" ) ) return false;
		hexpwd_s = ii_password_l.pwd_s( person_s,Tools.setup_s,pwd_s, Tools );
		password_s = ((String)Tools.get_n( SessionTools.sql_n.sql_a, 0 ));
		// The stored value is space-padded to 16 characters before it is compared with the value
		// from ii_password_l.pwd_s.
		for ( ; Tools.length( password_s ) < 16 ; password_s += " " ) ;
		if ( ! Tools.equal_b( hexpwd_s, password_s ) ) {
			return false;
		}
		// Security mark, name and permission are copied into Tools only after the password
		// matches.
		Tools.person_security_s   = ((String)Tools.get_n( SessionTools.sql_n.sql_a,1 ));
		Tools.person_name_s       = ((String)Tools.get_n( SessionTools.sql_n.sql_a,2 ));
		Tools.person_permission_s = ((String)Tools.get_n( SessionTools.sql_n.sql_a,3 ));
		if( ! Tools.equal_b( Tools.person_s,person_s) ) {
			Tools.person_s = person_s;
		}
	}
	// Without menu-level rights, a person grant for this job is looked up first and group grants
	// only when none exists.
	if ( ! security_check_b() ) {  // 発行者でない
		s = "SELECT";
		s = s + " CASE WHEN SYSTEM_BEGIN_DATE>" + SessionTools.db_n.now8_s + " THEN SYSTEM_BEGIN_DATE " +
			" WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<" + SessionTools.db_n.now8_s + " THEN SYSTEM_END_DATE" +
			" ELSE ' ' END ";
		s = s + "FROM " + SessionTools.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE " +
			"WHERE SYSTEM_PERSON=" + SessionTools.sql_char_s( person_s ) + " AND SYSTEM_JOB=" + SessionTools.sql_char_s( Tools.job_s ) + " AND Z_CANCEL=' '";
		if ( SessionTools.sql_n.sql_dbo_zzzz( s ) != 0 ) return false;
		if ( Tools.db_record_cnt == 0 ) { // 条件に一致する人権限なし 権限なし
			s = "SELECT";
			s = s + " CASE WHEN SYSTEM_BEGIN_DATE>" + SessionTools.db_n.now8_s + " THEN SYSTEM_BEGIN_DATE " +
				" WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<" + SessionTools.db_n.now8_s + " THEN SYSTEM_END_DATE" +
				" ELSE ' ' END,";
			// Only the first returned row is checked; its group (column 1) is the one that gets
			// the use stamp.
			s = s + "G2.SYSTEM_GROUP ";
			s = s + "FROM " + SessionTools.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE G2,";
			s = s + SessionTools.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_J_TABLE G3 ";
			s = s + "WHERE SYSTEM_PERSON=" + SessionTools.sql_char_s( person_s ) + " AND " +
				"SYSTEM_JOB=" + SessionTools.sql_char_s( Tools.job_s ) + " ";
			s = s + "AND G2.SYSTEM_GROUP=G3.SYSTEM_GROUP AND G2.Z_CANCEL=' ' AND G3.Z_CANCEL=' ' ORDER BY 1";
			if ( SessionTools.sql_n.sql_dbo_zzzz( s ) != 0 ) return false;
			if ( Tools.db_record_cnt == 0 ) { // 条件に一致するグループ権限なし 権限なし
				return false;
			}
			if ( ! Tools.equal_b((String)Tools.get_n( SessionTools.sql_n.sql_a,0 ),"" ) ) {  // 無効か権限を持つ
				return false;
			}
			s = "UPDATE " + SessionTools.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE SET";
			s = s + " " + use_set_s;
			s = s + " WHERE SYSTEM_PERSON=" + SessionTools.sql_char_s( person_s ) + " AND " +
				"SYSTEM_GROUP=" + SessionTools.sql_char_s( ((String)Tools.get_n( SessionTools.sql_n.sql_a,1 )) );
			// The result of this update is not checked, and the same holds for the other two
			// use-stamp updates.
			SessionTools.sql_n.sql_dbo_zzzz(s );
		} else {	// 条件に一致する人権限あり
			if ( ! Tools.equal_b( (String)Tools.get_n( SessionTools.sql_n.sql_a,0 ),"" ) ) { // 条件で無効 権限なし
				return false;
			}
			s = "UPDATE " + SessionTools.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE SET";
			s = s + " " + use_set_s;
			s = s + "  WHERE SYSTEM_PERSON=" + SessionTools.sql_char_s( person_s ) + " AND " +
				"SYSTEM_JOB=" + SessionTools.sql_char_s( Tools.job_s );
			SessionTools.sql_n.sql_dbo_zzzz(s );
		}
	}
	// Reached when security_check_b passes or a valid job or group grant was found.
	s = "UPDATE " + SessionTools.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_TABLE ";
	s = s + "SET ";
	s = s + use_set_s + ",";
	s = s + "SYSTEM_ERROR_COUNT=0 ";
	s = s + "WHERE SYSTEM_PERSON=" + SessionTools.sql_char_s( person_s );
	SessionTools.sql_n.sql_dbo_zzzz(s );
	sw_security_b = true;
	return true;
}

/// <summary>
/// Returns true for ADMIN, or for PERSON on a menu marked "P", when the menu permission is "ZZZZ"
/// or equals the person's. When test_s is "TEST" and the person is not GUEST, a match either way
/// round with "ZZZZ" is enough, but an "A" menu still needs ADMIN.
/// </summary>
private bool security_check_b() {
	if ( Tools.equal_b( Tools.person_security_s,"ADMIN" ) ||
		( Tools.equal_b( Tools.menu_security_s,"P" ) && Tools.equal_b( Tools.person_security_s,"PERSON" ) ) ) {
		if (Tools.equal_b(Tools.menu_permission_s, "ZZZZ", Tools.person_permission_s)) {
			return true;
		}
	}
	if ( Tools.equal_b(Tools.test_s, "TEST") && ! Tools.equal_b(Tools.person_security_s,"GUEST") ) {
		if (Tools.equal_b(Tools.person_permission_s, "ZZZZ", Tools.menu_permission_s) || Tools.equal_b(Tools.menu_permission_s, "ZZZZ", Tools.person_permission_s)) {
			if ( ! Tools.equal_b(Tools.menu_security_s,"A") || Tools.equal_b(Tools.person_security_s, "ADMIN")) {
				return true;
			}
		}
	}
	return false;
}

/// <summary>
/// Evaluates a data name or "name op name" with one of + - * / %. Each name is resolved by
/// get_data_b and parsed as an integer, and the result must be non-negative before it is stored in
/// i_ni.i. Example: X=3 and Y=5 with "X-Y" gives -2, so the method fails with "not plus".
/// </summary>
public bool compute_b( ResultBox i_ni, String s_si ) {
	char[] combination_ch = new char[5]{'+','-','*','/','%'};
	int     index_i = 0;
	String[] s_minus_sx = new String[2]{"",""};
	int     number1;
	int     number2;
	ResultBox num1_n = new ResultBox();
	ResultBox num2_n = new ResultBox();


	if ( ( index_i =Tools.index_any( s_si, combination_ch  )) != -1) {
		// A second operator character anywhere after the first is rejected.
		if (Tools.index_any(Tools.substring_s( s_si,index_i+1),combination_ch) != -1) {
			Tools.err_s = "only one (+-*/%)";
			return false;
		}
		s_minus_sx = Tools.split_sx( s_si, Tools.get_c( s_si,index_i ) );
		if ( ! get_data_b( num1_n, num2_n, s_minus_sx[0] ) ) {
			Tools.err_s = "not found (data name) (" + s_minus_sx[0] + ") ";
			return false;
		}
		number1 = Tools.to_int( Tools.trim_s( num1_n.s ), '-',0,0 );
		// to_int reports a parse failure through Tools.return_b rather than its return value.
		if ( ! Tools.return_b) {
			Tools.err_s = "not numeric (" + Tools.trim_s( num1_n.s ) + ")";
			return false;
		}
		if ( ! get_data_b( num1_n, num2_n, s_minus_sx[1] ) ) {
			Tools.err_s = "not found (data name) (" + s_minus_sx[1] + ") ";
			return false;
		}
		// The second operand is read from num1_n again, because get_data_b refilled it on the call
		// above.
		number2 = Tools.to_int( Tools.trim_s( num1_n.s ), '-',0,0 );
		if ( ! Tools.return_b) {
			Tools.err_s = "not numeric (" + Tools.trim_s( num1_n.s ) + ")";
			return false;
		}
		char c;
		     if ( ( c = Tools.get_c( s_si,index_i )) == '+' ) { number1 = number1+number2; }
		else if ( c                                == '-' ) { number1 = number1-number2; }
		else if ( c                                == '*' ) { number1 = number1*number2; }
		else if ( number2                          == 0   ) { Tools.err_s = "zero divide (" + s_si + ")"; return false; }
		else if ( c                                == '/' ) { number1 = number1/number2; }
		else                                               { number1 = number1%number2; }
	} else {
		if ( ! get_data_b( num1_n, num2_n, s_si ) ) {
			Tools.err_s = "not found (data name) (" + s_si + ") ";
			return false;
		}
		number1 = Tools.to_int( Tools.trim_s( num1_n.s ),'-',0,0 );
		if ( ! Tools.return_b) {
			Tools.err_s = "not numeric (" + Tools.trim_s( num1_n.s ) + ")";
			return false;
		}
	}
	if ( number1 <0 ) {
		Tools.err_s = ( "not plus (" + s_si + "=" + number1 + ")" );
		return false;
	}
	i_ni.i = number1;
	return true;
}

/// <summary>
/// Installs kind_si, OtherItems and cnt_ii as the current context, runs section_n.section and then
/// restores the previous context. Locals keep the saved values because a nested call overwrites the
/// save_now_* fields.
/// </summary>
public int section( String kind_si,int cnt_ii) {
	int i_i = 0;
	var own_kind_s = save_now_kind_s = now_kind_s;
	var own_a = save_now_a = now_a;
	var own_cnt = save_now_cnt = now_cnt;
	now_kind_s = kind_si;
	now_a = OtherItems;
	now_cnt = cnt_ii;
	// Traces only when the kind changes, showing the program stack depth.
	if ( ! Tools.equal_b( section_nld_kind_s, now_kind_s ) ) {
		SessionTools.trace_v( 0,"*=(" + Tools.to_string_s( Tools.count( SessionTools.program_list_n.Programs ) ) + "," + now_kind_s + ")=*");
		section_nld_kind_s = now_kind_s;
	}
	Tools.set_s = ( ! Tools.equal_b( now_kind_s,"SET" ) ? "": "S");
	// modori_prog is the resume position from an earlier run and is cleared once used.
	i_i = section_n.section( modori_prog );
	modori_prog = 0;
	// When sw_program is -2 after the run, the cursor and kind are kept so the next section call
	// can resume there.
	if ( Tools.sw_program == -2 ) {
		modori_prog = Tools.prog_n.i;
		modori_now_kind_s = kind_si;
	}
	now_kind_s = own_kind_s;
	now_a = own_a;
	now_cnt = own_cnt;
	return i_i;
}

public void set_line_column_v() {
	line = line_start + line_offset * (line_cnt - 1);
	column = column_offset * (column_cnt - 1);
}

/// <summary>
/// After initialising switches and fixed data, ZZZZZZ_VERSION1 in fix_a must equal VERSION1
/// exactly. Unless the job is one of the four listed, ZZZZZZ_VERSION2 must also exist and not
/// exceed VERSION2.
/// </summary>
public bool read_etc_b() {
	find_name_i = 0;
	int i;
	if ( ! SessionTools.init_sw_b() ) return false;
	if ( ! SessionTools.init_fix_b() ) return false;
	if ( ! find_name_b( "ZZZZZZ_VERSION1", Tools.fix_a ) ) {
		Tools.err_s = "not found (data name) (@ZZZZZZ_VERSION1)";
		return false;
	}
	i = Tools.to_int( find_name_data_n.data_s, '+',0,0 );
	if ( ! Tools.return_b ) {
		Tools.err_s = "not numeric (@ZZZZZZ_VERSION1)";
		return false;
	}
	if ( i != ii_version_l.VERSION1 ) {
		Tools.err_s = "not equal (@ZZZZZZ_VERSION1(" + i + ") != " + ii_version_l.VERSION1 + ")";
		return false;
	}
	if ( ! Tools.equal_b( Tools.job_s, "ZZZZ010511","ZZZZ010531","ZZZZ010121","ZZZZ010137" ) ) {
		if ( ! find_name_b( "ZZZZZZ_VERSION2", Tools.fix_a ) ) {
			Tools.err_s = "not found (data name) (@ZZZZZZ_VERSION2)";
			return false;
		}
		i = Tools.to_int( find_name_data_n.data_s, '+',0,0 );
		if ( ! Tools.return_b ) {
			Tools.err_s = "not numeric (@ZZZZZZ_VERSION2)";
			return false;
		}
		if ( i > ii_version_l.VERSION2 ) {
			Tools.err_s = "over (version) (@ZZZZZZ_VERSION2(" + i + ") > " + ii_version_l.VERSION2 + ") old version ok (ZZZZ010121,ZZZZ010137,ZZZZ010511,ZZZZ010531)";
			return false;
		}
	}
	return true;
}
}  // ii_program_l
