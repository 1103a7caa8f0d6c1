/*
 * Builds and runs the SQL for a keyed read, insert, update or cancel step of an interpreted
 * program, and resolves the data names that the step uses. program() first runs a SELECT on the
 * key. From the first character of its mode option and the e/p/n switches it then does one of
 * three things: copies the row into named items through w_set_name_b and w_set_data, returns
 * early, or builds an INSERT, UPDATE or DELETE with sql_insert_s and sql_data_s. Column names sit
 * in key_sx and data_sx, and their SQL value texts sit at the same index in key_a and data_a. A
 * second group of helpers walks an edit text cut at "}": prog_edit1_b or prog_edit2_b fills edit_s
 * and resets the edit cursor, which edit_left_b and edit_word_b then advance.
 */
using System.Collections;
public partial class ii_section_l {
  ii_z_l   z_n;
  ii_z_mt_l   z_mt_n;
  ii_data_l        w_data_n;
  ii_read_l        read_n;
//========================================
  bool             sw_e_program_b;
  bool             sw_p_program_b;
  bool             sw_n_program_b;
  string           edit_s;
  string           w_kind_s;
  string           cmd2_s;
  string[]         work_sx;
  string           usr_s;
  int              sw_error;
  int              sw_set;
  int              rc;
  int              sw;
  string           error_s;
  string           property_s;
  string           set_s;
  bool             sw_continue_b;
  bool             sw_ok_password_b;
  char[]           type_cx;
  string[]         opt1_sx;
  string           in_kind_s;
  ii_data_l        in_data_n;
  ii_zz_l        cmd_s_n = new ii_zz_l();
  ii_zz_l        w_s_n   = new ii_zz_l();
//========================================
  readonly int     CONTINUE_IF = -1;
  readonly int     CONTINUE_NORMAL =  0;
  readonly int     SKIP_NORMAL =  1;
  readonly int     SKIP_IF     =  2;
  readonly int     IF_ERROR    =  3;
//========================================
  bool             sw_counter_b = true;
  /// <summary>
  /// When true, the data columns in data_sx/data_a join the key columns in the INSERT and UPDATE
  /// that program() builds.
  /// </summary>
  bool             sw_data_b = false;
  int              counter    =  1;
  int              counter_len_0 =  1;
  int              counter_len_m =  1;
  int              counter_len_p =  1;
  int              counter_len_old_0 =  1;
  int              counter_len_old_m =  1;
  int              counter_len_old_p =  1;
//========================================
  int              edit       =  0;
  int              prog_cmd   = 0;
  int              sw_continue   = 0;
  int              sw_if_error   = 0;
  int              sw_jump_null  = 0;
  int              cnt_back_null = 0;
  readonly string[] RESERV_SX
    = {"_PART",      "_JOB_PART",        "_JOB_PERMISSION",
       "_SQL_PERMISSION","_WMI",                "_CLICK",
       "_CODE",      "_CODE39",          "_DATE",
       "_DATE_GOOD", "_DIGIT11",         "_EDIT",
       "_DATETIME",  "_DATETIME_GOOD",   "_EDIT_ERROR",
       "_ENVIRONMENT","_SPACE",          "_SPACE_ERASE",
       "_ESC",       "_RETURN_SQL",      "_FULL_SIZE",
       "_JAN",       "_NEXT",            "_RANDOM",
       "_REAL_TEST", "_RESTORE_DB",      "_TRACE",
       "_JOB",       "_JOB_CGI",         "_HEAD",
       "_TITLE",     "_PASSWORD",        "_SQL_LIMIT",
       "_PAGE_SW",   "_LOGIN_PASSWORD",  "_LOGIN_ID",
       "_UPPER",     "_LOWER",           "_X",
       "_SET",       "_TRIM",            "_HAVING",
       "_ARG",       "_FIND_CHAR",       "_FIND_CHAR_NOT",
       "_FIND_CHAR_LAST",                "_FIND_CHAR_LAST_NOT",
       "_FIND_COUNT","_FIND_STRING",     "_FIND_STRING_NOT",
       "_FIND_STRING_LAST",              "_FIND_STRING_LAST_NOT",
       "_AND_SPACE", "_VARIABLE",        "_URL_DECODE",
       "_URL_ENCODE","_URL_ENCODE_DECODE","_REGISTRY"};
  readonly string[] RESERV2_SX
    = {     "_SETUP",  "_DB_SOFT",        "_INSTANCE",
       "_SYSTEM",      "_SYSTEM_NAME",    "_SERVER_NAME",
       "_PASSWORD_LINK","_PASSWORD_REAL", "_PASSWORD_TEST",
       "_PASSWORD64_CHECK","_REGISTRY_WRITE", "_LANG_SYSTEM" ,
       "_PERSON"};
  readonly char[]  FILE_CX = {':','/','\\'};
  char             edit_c     =  '\0';
  /// <summary>
  /// Prefix marker left by w_set_name_b: "#" for common names, "%" for switch names, otherwise "".
  /// </summary>
  string           w_name_top_s = "";
  string           opt1_s  = "", opt2_s  = "", opt3_s  = "",    opt4_s  = "";
  string           opt5_s  = "", opt6_s  = "", opt7_s  = "";
  /// <summary>
  /// Column names, parallel by index to the value texts in key_a and data_a. A data_sx holding one
  /// blank entry is how program() recognises "no data columns".
  /// </summary>
  string[]         key_sx  = new string[1];
  string[]         data_sx = new string[1];
  ArrayList        key_a   = new ArrayList();
  ArrayList        data_a  = new ArrayList();
  ArrayList        o_cursor_table_a = new ArrayList();
  string           o_select_s = "";
  string           o_order1_s = "";
  string           o_order2_s = "";
  string           o_declare_s = "";
  string           o_into_s = "";
  string           o_sql_key1_s = "";
  string           o_sql_key2_s = "";

  ii_zz_l prog_edit_s_n = new ii_zz_l();
  ii_zz_l prog_edit_org_s_n = new ii_zz_l();
//========================================
  bool             split_data_b = false;
  int              SKIP_LOOP = 1   , LOOP = 2
  ,                COUNTER_SET = 3 , COUNTER_NOT_SET = 4 , IF_NOT_CHECK = 5
  ,                SERVER_PROG = 6,  SQL_NEXT = 8
  ,                CHECK_RC = 10
  ,                ERROR_OPT1_NULL = 11, 
                   ERROR_OPT2_NULL = 12, ERROR_OPT3_NULL = 13, ERROR_OPT4_NULL = 14, ERROR_OPT5_NULL = 15, 
                   CONTINUE = 17
  ,                ABORT_SET = 18, ABORT_PROGRAM = 19, ABORT_CMD = 20, ABORT_TABLE_SPACE = 21, ABORT_OBJECT_SPACE = 22, ABORT_MENU = 23
  ,                ABORT = 24 , ABORT2 = 25 , ERR = 26 , ERR_ERR = 27 , RETURN_1 = 28 , RETURN_0 = 29 , RETURN_RETURN = 30;
  ii_zz_l       w1_s_n = new ii_zz_l()
  ,               w2_s_n = new ii_zz_l()
  ,               w3_s_n = new ii_zz_l()
  ,               w_type_c_n = new ii_zz_l();
  string public_link_s = ""
  ,      object_s = ""
  ,      lnk_s = ""
  ,      alias_s = ""
  ,      add_ot_s = ""
  ,      w_u_s = ""
  ,      encode_s = "";

  public ii_section_l(ii_z_l z_ni,ii_z_mt_l z_mt_ni) {
    // Both name arrays start with one empty entry, so program() sees the "no data columns" case
    // until real names are stored.
    key_sx[0]       = ""   ;
    data_sx[0]      = "" ;
    z_n             = z_ni  ;
    z_mt_n          = z_mt_ni;
    read_n          = new ii_read_l(z_n);
  }

  /// <summary>
  /// Tests whether the program text at the current position starts with "{". The position is copied
  /// into a fresh holder, so any advance made by the match lands on the copy and not on z_n.prog_n.
  /// </summary>
  public bool next_operand_b() {
    ii_zz_l  s2_n  = new ii_zz_l();
    s2_n.i   = z_n.prog_n.i;
    return   z_n.equal_left_b(s2_n, "{",z_n.prog_s_n.s);
  }

  /// <summary>
  /// Skips every character at or below a space from the edit position, then compares s1_si
  /// case-insensitively against the rest. Only a match moves edit, and it moves past the token:
  /// with edit=0, s2="  and x" and s1="AND", i becomes 2 and edit becomes 5.
  /// </summary>
  public bool edit_equal_left_b(string s1_si,string s2_si) {
    int  i,len2;
    char c;
    len2  = z_n.length(s2_si);
    for (i = edit;;) {
      // Running out of text during the skip means there is no token, so edit is left unchanged.
      if (len2 <= i) return false;
      c   = z_n.get_c(s2_si, i);
      if (' '    <  c) break;
      i   = i + 1;
    }
    string s3_s  = z_n.upper_s(z_n.substring_s(s2_si, i));
    if (!z_n.starts_with_b(s3_s,z_n.upper_s(s1_si))) return false;
    edit   = i + z_n.length(s1_si);
    return true;
  }

  /// <summary>
  /// Returns "(names)VALUES(values)". The separator is empty before the first item and a comma
  /// after it. Key names and values come first, then data names and values when sw_data_b is set.
  /// For key A, data B, key_a {"1"} and data_a {"'x'"} the result is "(A,B)VALUES(1,'x')", with
  /// each name passed through dot_string_s.
  /// </summary>
  public string sql_insert_s(bool sw_program2_bi) {
    string s1_s = ""
      ,    s2_s = "("
      ;
    int    len_i
    ;
    // For anything but PROGRAM2, the columns and values from z_mt_n come first, and a comma is
    // needed before the key columns.
    if (sw_program2_bi) {
      s2_s   += z_mt_n.z_insert_name_s();
      s1_s    = ",";
    }
    len_i  = 0;
    for (len_i = 0; len_i < z_n.count(key_sx); len_i++) {
      s2_s    = s2_s + s1_s + z_n.dot_string_s(key_sx[len_i]);
      s1_s    = ",";
    }
    if (sw_data_b) {
      len_i  = 0;
      for (len_i = 0; len_i < z_n.count(data_sx); len_i++) {
        s2_s    = s2_s + s1_s + z_n.dot_string_s(data_sx[len_i]);
        s1_s    = ",";
      }
    }
    s1_s    = "";
    s2_s   += ")VALUES(";
    if (sw_program2_bi) {
      s2_s   += z_mt_n.z_insert_value_s();
      s1_s    = ",";
    }
    len_i  = 0;
    // Names and values are walked in separate loops, so the values line up with the columns only
    // when key_a and data_a match key_sx and data_sx in length and order.
    for (len_i = 0; len_i < z_n.count(key_a); len_i++) {
      s2_s    = s2_s + s1_s + (string)z_n.get_n(key_a, len_i);
      s1_s    = ",";
    }
    if (sw_data_b) {
      len_i  = 0;
      for (len_i = 0; len_i < z_n.count(data_a); len_i++) {
        s2_s    = s2_s + s1_s + (string)z_n.get_n(data_a, len_i);
        s1_s    = ",";
      }
    }
    s2_s   += ")";
    return s2_s;
  }

  /// <summary>
  /// The first character of opt1_si selects the mode. '0' reads the data columns into named items,
  /// '1' cancels or deletes, '2' inserts, and '3' inserts or updates. The return is 0 on success or
  /// on a skip, 1 for a failed SELECT or a wrong row count, 9 when a read name cannot be set, and
  /// otherwise the result of the final sql_usr.
  /// </summary>
  public int program(string opt1_si, string opt2_si, string opt3_si, string opt4_si, string opt5_si) {
    string  s1_s = ""
    ,       s2_s = (z_n.equal_b(opt5_si, "")) ? "" : " "+ ((z_n.equal_b(opt4_si, "")) ? "WHERE" : "AND") +" (" + opt5_si + ") "
    ,       s4_s = "";
    int     cnt_i = 3, ret_i;
    bool    sw2_b = true;
    // With PROGRAM2 the table has no Z_CANCEL handling: no cancel filter, the SELECT returns a
    // constant blank, and mode '1' issues a real DELETE.
    if (   z_n.equal_b( cmd2_s, "PROGRAM2")
    ) sw2_b = false;
    z_mt_n.program_n.sql_cnt_ix[cnt_i] = 0;
    // In mode '0' with data columns, those columns are selected. Otherwise the first column is
    // Z_CANCEL, or a blank for PROGRAM2, so a non-blank first value marks a cancelled row.
    s1_s = "SELECT "
    + (((z_n.get_c( opt1_si, 0) == '0') && (!z_n.equal_b( z_n.trim_s(data_sx[0]), "")
    ||    !(z_n.count( data_sx) == 1)))
    ? sql_data_s("", ",", data_sx)
    : (!sw2_b) ? "' '" :"Z_CANCEL")
    + " FROM " + opt3_si + z_mt_n.db_n.lock1_s
    + ((z_n.equal_b(opt4_si, "")) ? "" : sql_data_s(" WHERE ", " AND ", key_sx,"=", key_a))+ s2_s
    + (((( z_n.get_c( opt1_si, 0) ==  '0') || sw_p_program_b) && sw2_b
    )
    ? " " + ((z_n.equal_b(opt4_si, "") && z_n.equal_b(opt5_si, "")) ? "WHERE" : "AND") +" Z_CANCEL=' '"
    : "")
    + z_mt_n.db_n.lock2_s;
    // Any nonzero SQL result is reported as 1. The row count is kept in slot 3 before it is
    // checked.
    if (!(0 ==  z_mt_n.sql_n.sql_usr( s1_s, usr_s))) return 1;
    z_mt_n.program_n.sql_record_cnt_ix[cnt_i] = z_n.db_record_cnt;
    if (z_n.get_c( opt1_si, 0) == '0') {
      // A single blank data name means the read only checks the SELECT and has nothing to copy.
      if (z_n.equal_b( z_n.trim_s(data_sx[0]), "") && (z_n.count( data_sx) == 1)) return 0;
      for (int i = 0; i < z_n.count( data_sx); i++) {
        if (!w_set_name_b( z_n.trim_s( data_sx[i]))) return 9;
        // When no row came back, each named item is set to "".
        if (0 !=  w_set_data( (0 != z_n.db_record_cnt) ? (string)z_n.get_n( z_mt_n.sql_n.sql_a, i) : ""))
        return 9;
      }
      return 0;
    }
    // n-switch: the step is skipped silently, not refused. Modes '1' and '3' are skipped when no
    // live row exists, and mode '2' is skipped when a live row exists.
    if (sw_n_program_b) {
      if (z_n.db_record_cnt == 0 || !z_n.equal_b((string)z_n.get_n( z_mt_n.sql_n.sql_a,0),"")) {
        if ((z_n.get_c( opt1_si, 0) == '1') || (z_n.get_c( opt1_si, 0) == '3'))
        return 0;
      }
      else if (z_n.get_c( opt1_si, 0) == '2')
      return 0;
    }
    // Without the p switch, more than one row is an error. So is one live row in insert-only mode
    // '2', unless the e switch allows it.
    if (!sw_p_program_b && 
    ((1 < z_n.db_record_cnt) ||
    ((0 < z_n.db_record_cnt) && (z_n.get_c( opt1_si, 0) == '2') && !sw_e_program_b && z_n.equal_b((string)z_n.get_n( z_mt_n.sql_n.sql_a,0),"")))) {
      z_n.err_s = "over (data count) \"" + z_n.db_record_cnt + "\"";
      return 1;
    }
    // With no live row, modes '1' and '3' fail unless e is set. Mode '1', or mode '3' with both p
    // and e, then ends with nothing to do.
    if ((z_n.db_record_cnt == 0 || !z_n.equal_b((string)z_n.get_n( z_mt_n.sql_n.sql_a,0),"")) &&
    (((z_n.get_c( opt1_si, 0) == '1') || (z_n.get_c( opt1_si, 0) == '3')))) {
      if (!sw_e_program_b) {
        z_n.err_s = "bad (data count is zero) \"0\"";
        return 1;
      }
      if ((z_n.get_c( opt1_si, 0) == '1') || ((z_n.get_c( opt1_si, 0) == '3') && sw_p_program_b && sw_e_program_b))
      return 0;
    }
    if (z_n.get_c( opt1_si, 0) == '1') {
      if (sw2_b)
      s1_s = "UPDATE " + opt3_si + " SET " + z_mt_n.z_update_s("CANCEL", "", "")
      +      sql_data_s(" WHERE ", " AND ", key_sx, "=", key_a) + s2_s + " AND Z_CANCEL=' '";
      else
      s1_s = "DELETE FROM " + opt3_si + sql_data_s(" WHERE ", " AND ", key_sx, "=", key_a) + s2_s;
    }
    else {
      // The && binds tighter than the ||, so the INSERT runs for mode '2' with no rows, or for
      // mode '3' with no rows and the e switch.
      if (	  z_n.db_record_cnt  ==  0
      && ((z_n.get_c( opt1_si, 0) ==  '2') || (z_n.get_c( opt1_si, 0) ==  '3')  && sw_e_program_b )) {
        s1_s   = "INSERT INTO " + opt3_si + sql_insert_s( sw2_b);
      }
      else
      if (sw_data_b || ((0 < z_n.db_record_cnt) && !z_n.equal_b((string)z_n.get_n( z_mt_n.sql_n.sql_a, 0), ""))) {
        s1_s   = "UPDATE " + opt3_si + " SET ";
        if (sw2_b) {
          s1_s   += z_mt_n.z_update_s("ADD_CHANGE_PROGRAM", "", "");
          s4_s    = ",";
        }
        s1_s    = s1_s
        + (!sw_data_b ? "" : sql_data_s(s4_s, ",", data_sx, "=", data_a))
        + sql_data_s(" WHERE ", " AND ", key_sx, "=", key_a) + s2_s
        + ((z_n.get_c( opt1_si, 0) != '3') || !sw_p_program_b || !sw2_b ? "" : " AND Z_CANCEL=' '")
        + (!sw_data_b ? "" : sql_data_s(" AND(", " OR ", data_sx, "<>", data_a) + (!sw2_b ? "" : " OR Z_CANCEL<>' '") + ")");
      }
    }
    ret_i   = z_mt_n.sql_n.sql_usr(s1_s, usr_s);
    if (ret_i ==  0) {
      // On success, slot 3 is overwritten with the affected count in place of the selected count.
      z_mt_n.program_n.sql_record_cnt_ix[cnt_i] = z_n.db_affected_cnt;
    }
    return ret_i;
  }
  /// <summary>
  /// Reads the program text up to "}" and expands it through z_mt_n.edit_b, lowercased first when
  /// b_bi is set. edit_s always mirrors the result, and the cursor restarts at 0 for edit_left_b
  /// and edit_word_b.
  /// </summary>
  bool prog_edit1_b(bool b_bi) {
    bool b_b    = true;
    edit        = 0;
    prog_edit_s_n.s
    = "";
    if (b_b = z_n.prog_word_b(prog_edit_org_s_n,"}")) {
      b_b
      = z_mt_n.edit_b(prog_edit_s_n, (!b_bi) ? prog_edit_org_s_n.s
      :                           z_n.lower_s(prog_edit_org_s_n.s));
    }
    edit_s      = prog_edit_s_n.s;
    return b_b;
  }
  /// <summary>
  /// Works like prog_edit1_b, but first requires the program text to open with "{" and records
  /// err_s when it does not. The text is never lowercased.
  /// </summary>
  bool prog_edit2_b() {
    bool b_b    = true;
    edit        = 0;
    prog_edit_s_n.s
    = "";
    if (!(b_b = z_n.prog_left_b("{"))) {
      z_n.err_s
      = "not found \"{\" or bad command \"" + cmd_s_n.s + "\"";
    }
    else
    if (b_b = z_n.prog_word_b(prog_edit_org_s_n,"}")) {
      b_b   = z_mt_n.edit_b(prog_edit_s_n, prog_edit_org_s_n.s);
    }
    edit_s      = prog_edit_s_n.s;
    return b_b;
  }
  /// <summary>
  /// Strips line breaks, splits s_si on commas, and rebuilds data_ai with the SQL text of each
  /// named item. On the first unknown name it sets err_s and clears split_data_b, leaving data_ai
  /// holding only the earlier entries. The returned pieces are not trimmed.
  /// </summary>
  string[] split_data_sx(ArrayList data_ai, string s_si) {
    int     i;
    string[] split_sx
    = z_n.split_sx(z_n.replace_s(s_si, z_n.new_line_s(), ""),',');
    z_n.clear_v(data_ai);
    for (i = 0; i < z_n.count(split_sx); i++) {
      if (!z_mt_n.program_n.find_name_b(z_n.trim_s(split_sx[i]))) {
        z_n.err_s = "not found (name) \"" + z_n.trim_s(split_sx[i]) + "\"";
        split_data_b    = false;
        return split_sx;
      }
      z_n.add_v(data_ai, z_mt_n.sql_data_s(z_mt_n.program_n.find_name_data_n, ""));
    }
    split_data_b    = true;
    return split_sx;
  }
  /// <summary>
  /// Joins name, pattern and value pairs, with sep1 before the first and sep2 before the rest. ("
  /// WHERE ", " AND ", {K1,K2}, "=", {1,2}) gives " WHERE K1=1 AND K2=2", and an empty name list
  /// gives "".
  /// </summary>
  string sql_data_s(string sep1_si, string sep2_si, string[] name_sxi, string pat_si, ArrayList data_ai) {
    int   i;
    string s1_s = ""
      ;
    for (i = 0; i < z_n.count(name_sxi); i++) {
      string s4_s   = s1_s;
      s1_s    = s4_s + ((i != 0) ? sep2_si : sep1_si)     + z_n.dot_string_s(name_sxi[i])
      + pat_si + z_n.get_n(data_ai,i);
    }
    return s1_s;
  }
  /// <summary>
  /// Name-only form: sep1 "" with sep2 "," gives a bare column list, which the SELECT uses.
  /// </summary>
  string sql_data_s(string sep1_si, string sep2_si, string[] name_sxi) {
    int   i;
    string s1_s = ""
      ;
    for (i = 0; i < z_n.count(name_sxi); i++) {
      s1_s    = s1_s + ((i != 0) ? sep2_si : sep1_si) + z_n.dot_string_s(name_sxi[i]);
    }
    return s1_s;
  }
  public bool edit_left_b(string s_si) {
    return edit_equal_left_b(s_si, edit_s);
  }
  /// <summary>
  /// Reads the next word of edit_s from the edit cursor and writes back the new cursor and the
  /// character reported in c_ni. A "}" is appended so the scan finds a closing brace after the last
  /// word, matching how the text was cut in prog_edit1_b and prog_edit2_b.
  /// </summary>
  bool edit_word_b(ii_zz_l s_ni, string s_si) {
    ii_zz_l   i_ni = new ii_zz_l(),
      c_ni = new ii_zz_l();
    i_ni.i = edit;
    bool b_b = z_n.word_b(s_ni, i_ni, c_ni, edit_s + "}", s_si, 1);
    edit = i_ni.i;
    edit_c = c_ni.c;
    return b_b;
  }
  bool get_data_b(ii_zz_l s_ni, ii_zz_l c_ni, string s_si) {
    bool b_b = z_mt_n.program_n.get_data_b(s_ni, c_ni, s_si);
    return b_b;
  }
  /// <summary>
  /// Points w_data_n and w_kind_s at the item a name refers to and returns false with err_s set
  /// when none applies. The order is _COUNTER, a known program name, a new W work item, then the #,
  /// % and ! prefixes. An empty name, a one-character name other than W, an @ name or any unknown
  /// name fails.
  /// </summary>
  bool w_set_name_b(string s_si) {
    w_name_top_s = "";
    if (!z_n.equal_b(s_si, "")) {
      if (z_n.equal_b(s_si, "_COUNTER")) {
        sw_counter_b    = true;
        w_data_n        = (ii_data_l)z_n.get_n(z_n.common_a, 0);
        w_kind_s        = "WORK";
        return true;
      }
      if (z_mt_n.program_n.find_name_b(s_si)) {
        w_data_n        = z_mt_n.program_n.find_name_data_n;
        w_kind_s        = z_mt_n.program_n.find_name_kind_s;
        return true;
      }
      // A W name appends a new work item. In "W12X", i stops at 3, so the digits "12" become
      // length2 with type "-". A second character of E or F becomes the type, C leaves it alone,
      // and any other character gives "!".
      if (z_n.to_upper_c(z_n.get_c(s_si, 0)) == 'W') {
        z_n.add_v(z_mt_n.program_n.work_a, new ii_data_l(s_si, z_n));
        w_data_n        = (ii_data_l)(z_n.get_n(z_mt_n.program_n.work_a, z_n.count(z_mt_n.program_n.work_a) - 1));
        if (z_n.length(s_si) > 1)
        {
          if ('0' <= z_n.get_c(s_si, 1) && '9' >= z_n.get_c(s_si, 1))
          {
            int i = 2;
            for (; z_n.length(s_si) > i && ('0' <= z_n.get_c(s_si, i) && '9' >= z_n.get_c(s_si, i)); i++) ;
            w_data_n.length2 = z_n.to_int(z_n.substring_s(s_si, 1, i - 1));
            w_data_n.type1_s = "-";
          }
          else
            if (z_n.equal_b(z_n.get_c(s_si, 1), 'E', 'F'))
            w_data_n.type1_s = "" + z_n.get_c(s_si, 1);
          else
              if (z_n.get_c(s_si, 1) != 'C')
            w_data_n.type1_s = "!";
        }
        w_kind_s = "WORK";
        return true;
      }
      if (z_n.length(s_si) >= 2)
      {
        if (z_n.starts_with_b(s_si, "#"))
        {
          // Common # names are refused in time-job programs ('T') unless running with sw_cgi.
          if (z_mt_n.program_c == 'T' && z_n.sw_cgi == 0)
          {
            z_n.err_s = "not use (data name time-job #..) \"" + s_si + "\"";
            return false;
          }
          w_data_n = z_mt_n.common_set_data_n(s_si, "");
          w_kind_s = "COMMON";
          w_name_top_s = "#";
          return true;
        }
        else
              if (z_n.starts_with_b(s_si, "%"))
        {
          z_mt_n.get_name_add_b(z_n.sw_a, z_n.substring_s(s_si, 1));
          w_data_n = z_mt_n.get_name_data_n;
          w_kind_s = "SW";
          w_name_top_s = "%";
          return true;
        }
        else
              if (z_n.starts_with_b(s_si, "!"))
        {
          if (z_mt_n.program_c == 'T')
          {
            z_n.err_s = "not use (data name time-job !..)  \"" + s_si + "\"";
            return false;
          }
          if (z_n.starts_with_b(z_mt_n.program_n.now_kind_s, "STOP"))
          {
            z_n.err_s = "not use (data name STOP.. !..) \"" + s_si + "\"";
            return false;
          }
          // Every ! name shares the single common slot 1 and renames it, so only the latest name
          // is kept there.
          w_data_n = (ii_data_l)(z_n.get_n(z_n.common_a, 1));
          w_data_n.name_s = s_si;
          w_kind_s = "KEEP";
          return true;
        }
        else
              if (z_n.starts_with_b(s_si, "@"))
        {
          z_n.err_s = "not set (data name @..) \"" + s_si + "\"";
          return false;
        }
      }
    }
    z_n.err_s = "not found (data name) \"" + s_si + "\"";
    return false;
  }
  public int section(int prog_i) {
    // Runs a section on the current entry of now_a with "?" as the first argument.
    return section("?", (ii_data_l)z_n.get_n(z_mt_n.program_n.now_a, z_mt_n.program_n.now_cnt), prog_i);
  }
  /// <summary>
  /// Returns the rest of si after the ii-th comma, with spaces, CR and LF trimmed at both ends. For
  /// "a, b ,c" and ii=1 the result is "b ,c", not just "b". Fewer than ii commas gives "", and ii=0
  /// trims the whole string.
  /// </summary>
  string shift_comma_s(string si, int ii) {
    int     i, len_i;
    i = -1;
    len_i = z_n.length(si) - 1;
    for (; 0 < ii; ii--) {
      if ((i = z_n.index(si, ',', i + 1)) == -1) {
        return "";
      }
    }
    i++;
    for (; i < z_n.length(si); i++) {
      if (!z_n.equal_b(z_n.get_c(si, i), ' '
      , '\n'
      , '\r'
      )) break;
    }
    for (; 0 < len_i; len_i--) {
      if (!z_n.equal_b(z_n.get_c(si, len_i), ' '
      , '\n'
      , '\r'
      )) break;
    }
    return z_n.substring_s(si, i, len_i - i + 1);
  }
  /// <summary>
  /// Splits opt1_s on commas into opt1_sx, passing each piece through replace_rn_s with a space and
  /// then trimming it.
  /// </summary>
  void opt1_sx_v() {
    int    i;
    opt1_sx = z_n.split_sx(opt1_s, ',');
    for (i = 0; i < z_n.count(opt1_sx); i++) {
      opt1_sx[i]  = z_n.trim_s(z_n.replace_rn_s(opt1_sx[i], ' '));
    }
  }
}
