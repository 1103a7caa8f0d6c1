using System;

public partial class ii_program_l
{
	/// <summary>
	/// The reference is s1_si followed by s2_si, but only s2_si is passed to set_data_err_b and
	/// quoted in most error texts. When sw_ii is 1, an unknown '#' name is an error; any other
	/// value makes it empty text. A result of false comes from a failed helper, from an error text
	/// written to z_n.err_s, or from set_data_err_b's own result.
	/// </summary>
	private bool get_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni, string s1_si, string s2_si, int sw_ii)
	{
		// Both outputs are reset before any early return. A caller therefore always sees an empty
		// value and type ' ' unless a later step sets them.
		string all_s = s1_si + s2_si; s_ni.s = ""; type_c_ni.c = ' '; ii_data_l item_n = new ii_data_l();
		// A from_ni.i of -1 means no [..] range was given, and the final step tests exactly this
		// value to skip set_unicode_s. count_ni.i stays -1 when only a start is given, as in
		// NAME[3].
		ii_zz_l from_ni = new ii_zz_l(); ii_zz_l count_ni = new ii_zz_l(); from_ni.i = -1; count_ni.i = -1; int like_sw = 0;
		// unicode_sw is passed to set_unicode_s as its last argument. It starts at 1, and only the
		// double-semicolon form NAME[from;;count] turns it to 0.
		int unicode_sw = 1; string value_s = ""; string option_s = ""; string key_s; ii_zz_l pos_ni = new ii_zz_l();
		ii_zz_l word_ni = new ii_zz_l(); ii_zz_l delim_ni = new ii_zz_l(); item_n = new ii_data_l();
		// dot_i controls how the '&' comparison form prints its column. -5 means no N or R letter
		// was given, so the column goes through set_alias_column_name_s. 0 means cut the column up
		// to its last dot, and -9 means print no column.
		string like_s = " LIKE "; string quote_s = "'"; string suffix_s = ""; string prefix_s = ""; int dot_i = -5;
		// An empty reference is a success with an empty text value.
		string param_s = ""; string like_kind_s = ""; string op_s = ""; string op2_s = ""; if (z_n.equal_b(all_s, "")) { s_ni.s = ""; return true; }
		// A reference wrapped in single quotes is a literal: the outer quotes are removed and
		// doubled quotes collapse, so 'it''s' yields it's. It is handled before uppercasing, so
		// its case is kept. The length test stops a lone quote from counting as a literal.
		if (z_n.length(all_s) > 1 && z_n.get_c(all_s, 0) == '\'' && z_n.get_c(all_s, z_n.length(all_s) - 1) == '\'') { s_ni.s = z_n.replace_s(z_n.substring_s(all_s, 1, z_n.length(all_s) - 2), "''", "'"); return true; }
		// From here on, keys are compared in uppercase, so the case of keywords in templates does
		// not matter. The stage values are ordered, and the cascade after the loop runs every step
		// whose constant is at least the current stage: st_name looks up a plain name, st_set_data
		// copies the set_data_data results, st_item reads item_n, st_number forces type '+',
		// st_text drops item_n, and st_value applies the range and option. st_done skips all of
		// these steps; 0 means nothing has been resolved yet.
		key_s = z_n.trim_s(z_n.upper_s(all_s)); int st_range = 1; int st_name = 2; int st_set_data = 3; int st_item = 4; int st_number = 5; int st_text = 6;
		int st_value = 7; int st_done = 8; int stage = 0; { int zero_i = 0;
		// Range syntax is NAME[from;count]. Only a '[' after the first character starts a range; a
		// '[' at index 0, or none at all, is ignored. The for loop runs once and is left by break.
		// If only blanks come before the '[', the whole reference is used as the key and no range
		// is parsed.
		if (zero_i < (pos_ni.i = z_n.index(all_s, '[')))
		{ for (; ; ) { key_s = z_n.upper_s(z_n.trim_s(z_n.substring_s(all_s, 0, pos_ni.i))); pos_ni.i++; if (z_n.equal_b(key_s, "")) { key_s = z_n.trim_s(z_n.upper_s(all_s)); pos_ni.i = 0; break; }
		// Reads the start text after '[' up to ';' or ']'. On failure it returns false without
		// writing z_n.err_s here.
		if (!z_n.word_b(word_ni, pos_ni, delim_ni, all_s, ";]", 1)) { return false; }
		// After a ';', characters with codes below space are skipped, and a second ';' clears
		// unicode_sw. So NAME[2;;5] gives start 2, count 5 and unicode_sw 0.
		if (delim_ni.c == ';') { { for (; ; ) { if (z_n.length(all_s) > pos_ni.i && ' ' > z_n.get_c(all_s, pos_ni.i)) { pos_ni.i++; } else { break; } } } if (z_n.length(all_s) > pos_ni.i && z_n.get_c(all_s, pos_ni.i) == ';') { unicode_sw = 0; pos_ni.i++; } }
		// The start text is passed to compute_b, which fills from_ni; if compute_b fails, the call
		// ends.
		if (!compute_b(from_ni, word_ni.s)) { return false; }
		// A start of 0 is rejected with a bad (position) error that names the text; other values
		// pass unchecked here.
		if (from_ni.i == 0) { z_n.err_s = "bad (position) (" + word_ni.s + ") "; return false; }
		// A count is read, up to ']', only when a ';' followed the start, so NAME[3] keeps
		// count_ni.i at -1.
		if (delim_ni.c == ';') { if (!z_n.word_b(word_ni, pos_ni, delim_ni, all_s, "]", 1)) { return false; }
		if (!compute_b(count_ni, word_ni.s)) { return false; } }
		// st_range marks a parsed range. It also skips the number test below, so a ranged
		// reference is never taken as a number.
		stage = st_range; break; } } }
		// Without a range, text that the decimal conversion or the double conversion accepts is
		// returned unchanged, with type '-' and stage st_done. Acceptance is judged by
		// z_n.return_b right after each call. The text itself, not a reformatted number, becomes
		// the value, and options and ranges are skipped.
		if (stage == 0) { int hex_i = 0; for (; ; ) { z_n.to_decimal_d(all_s, '-', z_n.decimal_d(0), 0);
		if (z_n.return_b) { s_ni.s = all_s; type_c_ni.c = '-'; stage = st_done; break; } z_n.to_double_o(all_s, 0d, 0); if (z_n.return_b) { s_ni.s = all_s; type_c_ni.c = '-'; stage = st_done; break; } value_s = z_n.upper_s(all_s);
		// An upper-case 0X prefix followed by one to four more characters (total length 3 to 6)
		// becomes the single character with that code. For example, 0X41 gives 4*16+1 = 65, the
		// character A.
		if (z_n.starts_with_b(value_s, "0X") && 3 <= z_n.length(value_s) && 6 >= z_n.length(value_s)) { {
		// Accumulation stops at the first non-hex character, so 0X4G yields code 4. Any other text
		// leaves stage at 0 and goes on to name matching.
		i = 2; for (; z_n.length(value_s) > i; i++) { if (z_n.hex(z_n.get_c(value_s, i)) == -1) { break; } hex_i = hex_i * 16 + z_n.hex(z_n.get_c(value_s, i)); } } s_ni.s = z_n.to_string_s((char )hex_i); stage = st_done; break; } break; } }
		// The loop body runs at most once, for stage 0 or st_range, and every path leaves it by
		// break or return. A break jumps straight to the cascade with the stage reached so far.
		while (st_range >= stage) {
		// The first '@' at index 1 or later splits off an option: _DATE@LENGTH gives key _DATE and
		// option @LENGTH, while a leading '@' stays part of the name. With a range, as in
		// NAME@UPPER[1;3], the option sits in the text before '[' and is applied after the range.
		if (z_n.length(key_s) > 2) { i = z_n.index(key_s, '@', 1); if (i != -1) { option_s = z_n.upper_s(z_n.substring_s(key_s, i)); key_s = z_n.upper_s(z_n.substring_s(key_s, 0, i)); } }
		// Underscore keys try the exact keyword switch first. A matched case sets value_s and
		// stage; known_b becomes false only in the default case.
		if (z_n.starts_with_b(key_s, "_")) { bool known_b = true; switch (key_s)
		{
			case "_": { value_s = " "; stage = st_text; break; }
			case "_$": { value_s = "$"; stage = st_text; break; }
			case "_#": { value_s = "#"; stage = st_text; break; }
			case "_A": { value_s = "@"; stage = st_text; break; }
			// _AND_SPACE wraps and_space_s as " AND(...)" and gives nothing when and_space_s is
			// empty, so no empty parentheses appear.
			case "_AND_SPACE": { value_s = !z_n.equal_b(and_space_s, "") ? " AND(" + and_space_s + ")" : ""; stage = st_text; break; }
			case "_ARG": { value_s = arg_s; stage = st_text; break; }
			case "_C": { value_s = z_mt_n.db_n.c_s; stage = st_text; break; }
			case "_CGI_INFO": { value_s = z_n.cgi_info_s; stage = st_text; break; }
			case "_CGI_INFO_BEGIN": { value_s = z_n.cgi_info_begin_s; stage = st_text; break; }
			case "_CGI_INFO_JOB": { value_s = z_n.cgi_info_job_s; stage = st_text; break; }
			case "_CGI_INFO_END": { value_s = z_n.cgi_info_end_s; stage = st_text; break; }
			case "_CHECK_TYPE": { value_s = z_mt_n.db_n.CHECK_TYPE_S; stage = st_text; break; }
			case "_CHECK1_TYPE": { value_s = z_mt_n.db_n.CHECK_TYPE_S; stage = st_text; break; }
			case "_CHECK2_TYPE1": { value_s = z_n.CHECK2_TYPE1_CHAR_S + "," + z_n.CHECK2_TYPE1_NCHAR_S + "," + z_n.CHECK2_TYPE1_DECIMAL_S + "," + z_n.CHECK2_TYPE1_DATETIME_S + "," + z_n.CHECK2_TYPE1_FLOAT_S; stage = st_text; break; }
			case "_CHECK2_TYPE1_CHAR": { value_s = z_n.CHECK2_TYPE1_CHAR_S; stage = st_text; break; }
			case "_CHECK2_TYPE1_NCHAR": { value_s = z_n.CHECK2_TYPE1_NCHAR_S; stage = st_text; break; }
			case "_CHECK2_TYPE1_DECIMAL": { value_s = z_n.CHECK2_TYPE1_DECIMAL_S; stage = st_text; break; }
			case "_CHECK2_TYPE1_FLOAT": { value_s = z_n.CHECK2_TYPE1_FLOAT_S; stage = st_text; break; }
			case "_CHECK2_TYPE1_DATETIME": { value_s = z_n.CHECK2_TYPE1_DATETIME_S; stage = st_text; break; }
			case "_CHECK2_TYPE1_INT": { value_s = z_n.CHECK2_TYPE1_INT_S; stage = st_text; break; }
			case "_CHECK2_TYPE2_CHAR": { value_s = z_n.CHECK2_TYPE2_CHAR_S; stage = st_text; break; }
			case "_CHECK2_TYPE2_NCHAR": { value_s = z_n.CHECK2_TYPE2_NCHAR_S; stage = st_text; break; }
			case "_CHECK2_TYPE2_DECIMAL": { value_s = z_n.CHECK2_TYPE2_DECIMAL_S; stage = st_text; break; }
			case "_(C": { value_s = z_mt_n.db_n.cl_s; stage = st_text; break; }
			case "_C(": { value_s = z_mt_n.db_n.cl_s; stage = st_text; break; }
			case "_CL": { value_s = z_mt_n.db_n.cl_s; stage = st_text; break; }
			case "_CODE": { value_s = code_s; stage = st_text; break; }
			case "_CODE39": { value_s = code39_s; stage = st_text; break; }
			// _COMPUTER uppercases the machine name and turns each '-' into '_'; _COMPUTER_NAME
			// keeps the '-'.
			case "_COMPUTER": { value_s = z_n.replace_s(z_n.upper_s(z_n.machine_name_s()), '-', '_'); stage = st_text; break; }
			case "_COMPUTER_NAME": { value_s = z_n.upper_s(z_n.machine_name_s()); stage = st_text; break; }
			// _COUNTER reads element 0 of z_n.common_a and also sets the type from the first
			// character of its type1_s. The st_text cascade step leaves that type in place unless
			// an option replaces it.
			case "_COUNTER": { value_s = ((ii_data_l )z_n.get_n(z_n.common_a, 0)).data_s; type_c_ni.c = z_n.get_c(((ii_data_l )z_n.get_n(z_n.common_a, 0)).type1_s, 0); stage = st_text; break; }
			case "_)C": { value_s = z_mt_n.db_n.cr_s; stage = st_text; break; }
			case "_C)": { value_s = z_mt_n.db_n.cr_s; stage = st_text; break; }
			case "_CR": { value_s = z_mt_n.db_n.cr_s; stage = st_text; break; }
			case "_CURSOR_BEGIN": { value_s = z_mt_n.db_n.cursor_begin9_s; stage = st_text; break; }
			case "_CURSOR_CURSOR": { value_s = z_mt_n.db_n.cursor_cursor_s; stage = st_text; break; }
			case "_CURSOR_END": { value_s = z_mt_n.db_n.cursor_end0_s; stage = st_text; break; }
			case "_CURSOR_FETCH": { value_s = z_mt_n.db_n.cursor_fetch_s; stage = st_text; break; }
			case "_CURSOR_LOOP": { value_s = z_mt_n.db_n.cursor_loop_s; stage = st_text; break; }
			case "_CURSOR_START": { value_s = z_mt_n.db_n.cursor_start_s; stage = st_text; break; }
			case "_CURSOR_STOP": { value_s = z_mt_n.db_n.cursor_stop_s; stage = st_text; break; }
			case "_D": { value_s = z_mt_n.db_n.d_s; stage = st_text; break; }
			// _DATA uses now_n when now_kind_b holds and moves to st_item, so the item's data and
			// type are returned and item options such as @TITLE work. Otherwise it fails through
			// set_data_err_b.
			case "_DATA": { if (now_kind_b()) { item_n = now_n; stage = st_item; break; } return set_data_err_b(s2_si); }
			case "_DATA_COUNT":
			case "_GROUP_COUNT":
			case "_LEFT_COUNT":
			// These four keys all report data_a's count minus one, because the numbered keys below
			// address data_a entries from 1. For example, 5 entries give 4, typed as a number.
			case "_SELECT_COUNT": { value_s = "" + (z_n.count(data_a) - 1); stage = st_number; break; }
			case "_DATA_ALL": { value_s = data_all_s; stage = st_text; break; }
			case "_DATA_ALL_SQL": { value_s = data_all_sql_s; stage = st_text; break; }
			case "_DATE": { value_s = date_s; stage = st_text; break; }
			case "_DATE_GOOD": { value_s = date_good_s; stage = st_text; break; }
			case "_DATETIME": { value_s = date_time_s; stage = st_text; break; }
			case "_DATETIME_GOOD": { value_s = date_time_good_s; stage = st_text; break; }
			case "_DIGIT11": { value_s = digit11_s; stage = st_text; break; }
			case "_DB": { value_s = "" + z_n.db_c; stage = st_text; break; }
			case "_DB_ERROR": { value_s = z_n.db_error_s; stage = st_text; break; }
			// _DB_HEADER for db_c 'D' is only the first character of real_test_s. For 'I' it is I_
			// + system_s + _ + that character. Other databases put user_sep_s in place of both
			// underscores, and for 'P' the whole result is then lowercased.
			case "_DB_HEADER": { value_s = (z_n.db_c != 'D' ? "I" + (z_n.db_c != 'I' ? z_mt_n.db_n.user_sep_s : "_") + z_n.system_s + (z_n.db_c != 'I' ? z_mt_n.db_n.user_sep_s : "_") : "") + z_n.substring_s(z_n.real_test_s, 0, 1); if (z_n.db_c == 'P') { value_s = z_n.lower_s(value_s); } stage = st_text; break; }
			case "_DB_I_ERROR": { value_s = z_n.db_i_error_s; stage = st_text; break; }
			case "_DB_SOFT": { value_s = z_n.db_soft_s; stage = st_text; break; }
			case "_DRIVES": { value_s = z_n.drives_s(); stage = st_text; break; }
			case "_E": { value_s = z_mt_n.db_n.e_s; stage = st_text; break; }
			case "_EC": { value_s = z_mt_n.db_n.ec_s; stage = st_text; break; }
			case "_EDIT": { value_s = edit_s; stage = st_text; break; }
			case "_EDIT_ERROR": { value_s = edit_error_s; stage = st_text; break; }
			case "_ENVIRONMENT": { value_s = environment_s; stage = st_text; break; }
			case "_ERROR": { value_s = z_n.err_s; stage = st_text; break; }
			case "_EXE_NAME": { value_s = z_n.exe_name_s; stage = st_text; break; }
			case "_EXE_OPTION": { value_s = z_n.exe_option_s; stage = st_text; break; }
			case "_EXE_PARAM": { value_s = z_n.exe_param_s; stage = st_text; break; }
			case "_EXE_PATH": { value_s = z_n.exe_path_s; stage = st_text; break; }
			case "_FIND_CHAR": { value_s = find_char_s; stage = st_number; break; }
			case "_FIND_CHAR_NOT": { value_s = find_char_not_s; stage = st_number; break; }
			case "_FIND_CHAR_LAST": { value_s = find_char_last_s; stage = st_number; break; }
			case "_FIND_CHAR_LAST_NOT": { value_s = find_char_last_not_s; stage = st_number; break; }
			case "_FIND_COUNT": { value_s = find_count_s; stage = st_number; break; }
			case "_FIND_REPEAT": { value_s = find_repeat_s; stage = st_number; break; }
			case "_FIND_STRING": { value_s = find_string_s; stage = st_number; break; }
			case "_FIND_STRING_NOT": { value_s = find_string_not_s; stage = st_number; break; }
			case "_FIND_STRING_LAST": { value_s = find_string_last_s; stage = st_number; break; }
			case "_FIND_STRING_LAST_NOT": { value_s = find_string_last_not_s; stage = st_number; break; }
			case "_FOR": { value_s = z_mt_n.db_n.for_s; stage = st_number; break; }
			case "_FROM": { value_s = z_mt_n.db_n.from_s; stage = st_number; break; }
			case "_PART": { value_s = z_n.part_s; stage = st_text; break; }
			case "_PI": { value_s = "3.14159265358979"; stage = st_number; break; }
			case "_SETUP": { value_s = z_n.setup_s; stage = st_text; break; }
			case "_SPACE": { value_s = space_s; stage = st_text; break; }
			case "_SPACE_ERASE": { value_s = space_erase_s; stage = st_text; break; }
			case "_SQL": { value_s = z_n.sql_s; stage = st_text; break; }
			case "_SQL_FILE": { value_s = z_n.job_s + z_n.hh_s + z_n.mm_s; stage = st_text; break; }
			case "_SQL_FILE_COUNT": { value_s = "" + file_record_cnt; stage = st_number; break; }
			case "_SQL_FILE_COLUMN": { value_s = "" + file_column_cnt; stage = st_number; break; }
			case "_SQL_OLD": { value_s = z_n.sql_old_s; stage = st_text; break; }
			case "_FONT": { value_s = "" + z_n.font_org_s; stage = st_text; break; }
			case "_FONT_SIZE": { value_s = "" + z_mt_n.lang_font_org; stage = st_number; break; }
			case "_FRAMEWORK": { value_s = "" + z_n.FRAMEWORK_C; stage = st_text; break; }
			case "_FROM_WORK": { value_s = ""; stage = st_number; break; }
			case "_FROM_COUNT": { value_s = "" + z_n.count(join_a); stage = st_number; break; }
			// Every * in from_dual_s is replaced by system_s followed by the first character of
			// real_test_s.
			case "_FROM_DUAL": { value_s = z_n.replace_s(z_mt_n.db_n.from_dual_s, "*", z_n.system_s + z_n.substring_s(z_n.real_test_s, 0, 1)); stage = st_text; break; }
			case "_FULL_SIZE": { value_s = full_size_s; stage = st_text; break; }
			case "_FUNC_BEGIN": { value_s = z_mt_n.db_n.func_begin_s; stage = st_text; break; }
			case "_FUNC_END": { value_s = z_mt_n.db_n.func_end_s; stage = st_text; break; }
			case "_FUNC_RETURNS": { value_s = z_mt_n.db_n.func_returns_s; stage = st_text; break; }
			case "_HAVING": { value_s = having_s; stage = st_text; break; }
			case "_HHMM": { value_s = z_n.hh_s + z_n.mm_s; stage = st_text; break; }
			case "_ICHART":
			case "_IPRINT": { value_s = "mono"; stage = st_text; break; }
			case "_ICHART2":
			// substring(1, 6) of either key is ICHART or IPRINT, so _IPRINT2 becomes the bin path
			// + IPRINT + U + FRAMEWORK_C + .EXE.
			case "_IPRINT2": { value_s = z_n.get_bin_path_s() + z_n.substring_s(key_s, 1, 6) + "U" + z_n.FRAMEWORK_C + ".EXE"; stage = st_text; break; }
			case "_INP_OUT": { value_s = z_n.inp_out_s; stage = st_text; break; }
			case "_INPUT": { value_s = z_n.to_string_s(z_n.input_c); stage = st_text; break; }
			// The position from keyboard_n.get_unicode is shifted by 1 so that it counts from 1.
			case "_INPUT_POSITION": { value_s = "" + (keyboard_n.get_unicode() + 1); stage = st_number; break; }
			case "_INSTANCE": { value_s = z_n.instance_s; stage = st_text; break; }
			case "_I": { value_s = z_n.get_bin_path_s(); stage = st_text; break; }
			case "_IDB_L": { value_s = z_n.lower_s("I_" + z_n.system_s + "_" + z_n.real_test_s); stage = st_text; break; }
			case "_IV": { value_s = z_n.iv_s; stage = st_text; break; }
			case "_JAN": { value_s = jan_s; stage = st_text; break; }
			case "_JOB": { value_s = z_n.job_s; stage = st_text; break; }
			case "_JOB_CGI": { value_s = z_n.job_cgi_s; stage = st_text; break; }
			case "_JOB_NAME": { value_s = z_n.job_name_s; stage = st_text; break; }
			case "_JOB_PART": { value_s = job_part_s; stage = st_text; break; }
			case "_JOB_PERMISSION": { value_s = job_permission_s; stage = st_text; break; }
			// _JSON reports xml_json of the last entry of json_a, or 0 when json_a is empty; _XML
			// further down does the same with xml_a.
			case "_JSON": { value_s = z_n.count(json_a) != 0 ? "" + ((ii_xml_json_l )z_n.get_n(json_a, z_n.count(json_a) - 1)).xml_json : "0"; stage = st_number; break; }
			case "_SQL_PERMISSION": { value_s = sql_permission_s; stage = st_text; break; }
			case "_L": { value_s = "{"; stage = st_text; break; }
			case "_LANG": { value_s = z_n.lang_s; stage = st_text; break; }
			case "_LANG_SYSTEM": { value_s = z_n.lang_system_s; stage = st_text; break; }
			case "_CHECK2":
			case "_LIST_BOX_COMMENT": { value_s = z_mt_n.listbox_n.comment_s; stage = st_text; break; }
			case "_LOCK1": { value_s = z_mt_n.db_n.lock1_s; stage = st_text; break; }
			case "_LOCK2": { value_s = z_mt_n.db_n.lock2_s; stage = st_text; break; }
			case "_LOGIN_ID": { value_s = login_id_s; stage = st_text; break; }
			case "_LOGIN_ID_ADMIN": { value_s = z_mt_n.db_n.admin_s; stage = st_text; break; }
			case "_LOWER": { value_s = lower_s; stage = st_text; break; }
			case "_M":
			case "_MM":
			// _M, _MM and _MX pass the key itself to _pmx_s, together with real_test_s and an
			// empty inp_out argument. The _REAL and _TEST variants below cut that word out of the
			// key instead.
			case "_MX": { value_s = _pmx_s(key_s, z_n.real_test_s, "", job_permission_s, job_part_s); stage = st_text; break; }
			case "_M_REAL":
			// For _M_REAL and _M_TEST, substring(3, 4) is REAL or TEST; for the _MM_ keys below,
			// the offset is 4.
			case "_M_TEST": { value_s = _pmx_s(key_s, z_n.substring_s(key_s, 3, 4), "", job_permission_s, job_part_s); stage = st_text; break; }
			case "_MM_REAL":
			case "_MM_TEST": { value_s = _pmx_s(key_s, z_n.substring_s(key_s, 4, 4), "", job_permission_s, job_part_s); stage = st_text; break; }
			case "_MENU_KIND": { value_s = z_n.menu_kind_s; stage = st_text; break; }
			case "_MENU_PERMISSION": { value_s = z_n.menu_permission_s; stage = st_text; break; }
			case "_MENU_SECURITY": { value_s = z_n.menu_security_s; stage = st_text; break; }
			case "_N": { value_s = z_mt_n.db_n.n_s; stage = st_text; break; }
			// When now_kind_b is false, no stage is set. _NAME then leaves the switch unresolved
			// and reaches the _NAME<n> check further down.
			case "_NAME": { if (now_kind_b()) { value_s = now_n.name_s; stage = st_text; break; } break; }
			// Any exception while building the alias column name of now_n gives empty text instead
			// of an error.
			case "_NAME_SQL": { try { value_s = z_mt_n.set_alias_column_name_s(now_n.name_s); } catch (Exception) { value_s = ""; } stage = st_text; break; }
			case "_NEXT": { value_s = next_s; stage = st_text; break; }
			case "_NEW_LINE": { value_s = z_n.new_line_s(); stage = st_text; break; }
			case "_NOW_DATE": { value_s = z_mt_n.db_n.now_date_s; stage = st_text; break; }
			case "_NOW0": { value_s = z_mt_n.db_n.now0_s; stage = st_text; break; }
			case "_NOW8": { value_s = z_mt_n.db_n.now8_s; stage = st_text; break; }
			case "_NOW17": { value_s = z_mt_n.db_n.now17_s; stage = st_text; break; }
			case "_O": { value_s = o_o_s; stage = st_text; break; }
			case "_O_INSERT":
			case "_O_INSERT2":
			case "_O_UPDATE_ADD":
			case "_O_UPDATE_ADD2":
			case "_O_UPDATE_CHANGE":
			case "_O_UPD_CHA":
			case "_O_UPDATE_CHANGE2":
			// These bare keys pass the key to o_insert_update_s. The parenthesized forms handled
			// later first store their arguments in o_insert_update_sx.
			case "_O_UPD_CHA2": { value_s = o_insert_update_s(key_s); stage = st_text; break; }
			case "_O_DATA": { value_s = z_mt_n.db_n.o_data_s; stage = st_text; break; }
			case "_O_DATA_SQL": { value_s = z_mt_n.db_n.o_data_sql_s; stage = st_text; break; }
			case "_O_DEFAULT": { value_s = z_mt_n.db_n.o_default_s; stage = st_text; break; }
			case "_O_ELSE": { value_s = z_mt_n.db_n.o_end_s + "  ELSE BEGIN "; stage = st_text; break; }
			case "_O_END": { value_s = z_mt_n.db_n.o_end_s; stage = st_text; break; }
			case "_O_END_IF": { value_s = z_mt_n.db_n.o_end_if_s; stage = st_text; break; }
			case "_O_EQUAL": { value_s = z_mt_n.db_n.o_equal_s; stage = st_text; break; }
			case "_O_FD": { value_s = z_mt_n.db_n.o_fd_s; stage = st_text; break; }
			case "_O_FROM": { value_s = z_mt_n.db_n.o_from_s; stage = st_text; break; }
			case "_O_FS": { value_s = z_mt_n.db_n.o_fs_s; stage = st_text; break; }
			case "_O_IF": { value_s = z_mt_n.db_n.o_if_s; stage = st_text; break; }
			case "_O_IF_END": { value_s = z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s; stage = st_text; break; }
			case "_O_IN1": { value_s = z_mt_n.db_n.o_in1_s; stage = st_text; break; }
			case "_O_IN2": { value_s = z_mt_n.db_n.o_in2_s; stage = st_text; break; }
			case "_O_INTO": { value_s = o_into_s; stage = st_text; break; }
			case "_O_NEW": { value_s = z_mt_n.db_n.o_new_s; stage = st_text; break; }
			case "_O_OLD": { value_s = z_mt_n.db_n.o_old_s; stage = st_text; break; }
			case "_O_DECLARE": { value_s = z_mt_n.db_n.o_declare_s; stage = st_text; break; }
			case "_O_SET": { value_s = z_mt_n.db_n.o_set_s; stage = st_text; break; }
			case "_O_SQL": { value_s = o_sql_s; stage = st_text; break; }
			case "_O_THEN": { value_s = z_mt_n.db_n.o_then_s; stage = st_text; break; }
			case "_O_WD": { value_s = z_mt_n.db_n.o_wd_s; stage = st_text; break; }
			// _O_WHERE adds the Z_CANCEL=' ' condition to o_where_s, while _O_WHERE2 returns
			// o_where_s alone.
			case "_O_WHERE": { value_s = o_where_s + " AND Z_CANCEL=' '"; stage = st_text; break; }
			case "_O_WHERE2": { value_s = o_where_s; stage = st_text; break; }
			case "_O_WS": { value_s = z_mt_n.db_n.o_ws_s; stage = st_text; break; }
			case "_OBJECT_AS": { value_s = z_mt_n.db_n.object_as_s; stage = st_text; break; }
			case "_OBJECT_BEGIN": { value_s = z_mt_n.db_n.object_begin_s; stage = st_text; break; }
			case "_OBJECT_END": { value_s = z_mt_n.db_n.object_end_s; stage = st_text; break; }
			case "_OBJECT_MAIN": { value_s = z_mt_n.db_n.object_main_s; stage = st_text; break; }
			// A non-zero order_count is used as is; otherwise the result is data_a's count minus
			// one, as for _DATA_COUNT.
			case "_ORDER_COUNT": { value_s = "" + (order_count != 0 ? order_count : z_n.count(data_a) - 1); stage = st_number; break; }
			case "_OS": { value_s = "" + z_n.os_c; stage = st_text; break; }
			case "_OS_DRIVE": { value_s = z_n.os_drive_s; stage = st_text; break; }
			case "_OS_VERSION": { value_s = z_n.os_ver_s; stage = st_text; break; }
			case "_P": { value_s = z_n.dir_s; stage = st_text; break; }
			// Gives two characters from offset 6 of pass_date_s, or empty text when no pass date
			// is stored.
			case "_PASS_DAY": { value_s = !z_n.equal_b(z_mt_n.pass_date_s, "") ? z_n.substring_s(z_mt_n.pass_date_s, 6, 2) : ""; stage = st_text; break; }
			case "_PASSWORD": { value_s = z_n.password_s; stage = st_text; break; }
			case "_PASSWORD64_CHECK": { value_s = z_n.password64_check_s; stage = st_text; break; }
			case "_PASSWORD_LINK": { value_s = z_n.password_s; stage = st_text; break; }
			case "_PAGE_SW": { value_s = z_n.page_sw_s; stage = st_text; break; }
			case "_PATH": { value_s = z_n.get_tmp_path_s(""); stage = st_text; break; }
			// These person keys fail with not ready (key) until sw_security_b is true, instead of
			// quietly returning empty text.
			case "_PERMISSION": { if (!sw_security_b) { z_n.err_s = "not ready (" + key_s + ")"; return false; } value_s = z_n.person_permission_s; stage = st_text; break; }
			case "_PERSON": { if (!sw_security_b) { z_n.err_s = "not ready (" + key_s + ")"; return false; } value_s = z_n.person_s; stage = st_text; break; }
			case "_SECURITY": { if (!sw_security_b) { z_n.err_s = "not ready (" + key_s + ")"; return false; } value_s = z_n.person_security_s; stage = st_text; break; }
			case "_PERSON_NAME": { if (!sw_security_b) { z_n.err_s = "not ready (" + key_s + ")"; return false; } value_s = z_n.person_name_s; stage = st_text; break; }
			case "_PP": { value_s = z_n.menu_permission_s + z_n.part_s; stage = st_text; break; }
			case "_PP1": { value_s = z_n.menu_permission_s; stage = st_text; break; }
			case "_PP2": { value_s = z_n.part_s; stage = st_text; break; }
			case "_PROC": { value_s = z_mt_n.db_n.proc_s; stage = st_text; break; }
			case "_PROC_L": { value_s = z_mt_n.db_n.proc_l_s; stage = st_text; break; }
			case "_PROC_R": { value_s = z_mt_n.db_n.proc_r_s; stage = st_text; break; }
			// The slots of sql_record_cnt_ix and sql_column_cnt_ix are used as follows: 0 for
			// _SQL_COUNT and _SQL_COLUMN, 1 and 2 for the _SQL1_ and _SQL2_ keys, 3 for
			// _PROGRAM_COUNT, 4 for the _SQL_SET_ keys and 5 for the _SQL_REPEAT_ keys.
			case "_PROGRAM_COUNT": { value_s = "" + sql_record_cnt_ix[3]; stage = st_number; break; }
			case "_PROGRAM_DATA": { value_s = program_name_data_s; stage = st_text; break; }
			case "_PROGRAM_KEY": { value_s = program_name_key_s; stage = st_text; break; }
			case "_PROGRAM_NO": { value_s = "" + z_n.count(z_mt_n.program_list_n.a); stage = st_number; break; }
			case "_Q": { value_s = "?"; stage = st_text; break; }
			case "_R": { value_s = "}"; stage = st_text; break; }
			// _RAND() is an exact keyword, so it is answered here before the function-form parsing
			// below could see its parentheses.
			case "_RAND()": { value_s = z_mt_n.db_n.cast_oracle1_s + z_mt_n.db_n.rand_s + z_mt_n.db_n.cast_oracle2_s; stage = st_text; break; }
			case "_RANDOM": { value_s = z_mt_n.random_s(random_i); stage = st_number; break; }
			case "_READ_DATA": { value_s = program_read_data_s; stage = st_text; break; }
			// _READ1_DATA and _READ2_DATA read read_nx slots 0 and 1.
			case "_READ1_DATA": { value_s = read_nx[0].read_data_s; stage = st_text; break; }
			case "_READ2_DATA": { value_s = read_nx[1].read_data_s; stage = st_text; break; }
			case "_REAL_TEST": { value_s = z_n.real_test_s; stage = st_text; break; }
			case "_REAL_TEST_L": { value_s = z_n.lower_s(z_n.real_test_s); stage = st_text; break; }
			case "_RECEIVE_LANG": { value_s = z_n.receive_lang_s; stage = st_text; break; }
			case "_RECEIVE_SYSTEM": { value_s = z_n.receive_system_s; stage = st_text; break; }
			case "_RECEIVE_JOB": { value_s = z_n.receive_job_s; stage = st_text; break; }
			case "_RECEIVE_PERSON": { value_s = z_n.receive_person_s; stage = st_text; break; }
			case "_RECEIVE_COMPUTER_NAME": { value_s = z_n.receive_computer_name_s; stage = st_text; break; }
			case "_RECEIVE": { value_s = z_n.receive_s; stage = st_text; break; }
			case "_RECEIVE_SW": { value_s = z_n.receive_sw_s; stage = st_text; break; }
			case "_REGISTRY": { value_s = z_n.registry_s; stage = st_text; break; }
			case "_REPEAT": { value_s = z_mt_n.db_n.repeat_s; stage = st_text; break; }
			case "_S": { value_s = "#"; stage = st_text; break; }
			case "_PERSON_ADMIN":
			{
				if (!sw_security_b) { z_n.err_s = "not ready (" + key_s + ")"; return false; }
				// Because && binds tighter than ||, GUEST alone is enough. Otherwise PERSON or
				// ADMIN must come with a menu_permission_s of ZZZZ or equal to
				// person_permission_s. In every other case the result is empty text.
				value_s = z_n.equal_b(z_n.person_security_s, "PERSON", "ADMIN") && z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s) || z_n.equal_b(z_n.person_security_s, "GUEST") ? z_n.person_security_s : ""; stage = st_number; break;
			}
			// _SERVER turns each '-' in server_name_s into '_'; _SERVER_NAME keeps it.
			case "_SERVER": { value_s = z_n.replace_s(z_n.server_name_s, '-', '_'); stage = st_text; break; }
			case "_SERVER_NAME": { value_s = z_n.server_name_s; stage = st_text; break; }
			case "_SET": { value_s = z_n.set_s; stage = st_text; break; }
			case "_SET_COUNT":
			case "_WHERE_COUNT": { value_s = "" + (z_n.count(set_a) - 1); stage = st_number; break; }
			case "_SET1": { value_s = "" + z_mt_n.db_n.set1_s; stage = st_text; break; }
			case "_SET2": { value_s = "" + z_mt_n.db_n.set2_s; stage = st_text; break; }
			case "_SPLIT_COUNT": { value_s = "" + z_n.split_count; stage = st_number; break; }
			case "_SPLIT_CHAR_COUNT": { value_s = "" + split_char_count; stage = st_number; break; }
			case "_SPLIT_FORM_COUNT": { value_s = "" + split_form_count; stage = st_number; break; }
			case "_SQL_1_UPDATE": { value_s = "" + z_n.db_record_cnt; stage = st_number; break; }
			case "_SQL_CHAR_SET": { value_s = z_mt_n.db_n.sql_char_set_s; stage = st_text; break; }
			case "_SQL_COUNT": { value_s = "" + sql_record_cnt_ix[0]; stage = st_number; break; }
			case "_SQL_COUNT_123": { value_s = "" + z_n.sql_count_123; stage = st_number; break; }
			case "_SQL_COLUMN": { value_s = "" + sql_column_cnt_ix[0]; stage = st_number; break; }
			case "_SQL_DATETIME": { value_s = z_mt_n.db_n.sql_date_time_s; stage = st_text; break; }
			case "_SQL_LENGTH": { value_s = z_mt_n.db_n.sql_length_s; stage = st_number; break; }
			case "_SQL_NCHAR": { value_s = z_mt_n.db_n.sql_nchar_s; stage = st_text; break; }
			case "_SQL_NULL": { value_s = z_mt_n.db_n.sql_null_s; stage = st_text; break; }
			case "_SQL_NVARCHAR": { value_s = z_mt_n.db_n.sql_nvarchar_s; stage = st_text; break; }
			case "_SQL_REPEAT_COUNT": { value_s = "" + sql_record_cnt_ix[5]; stage = st_number; break; }
			case "_SQL_REPEAT_COLUMN": { value_s = "" + sql_column_cnt_ix[5]; stage = st_number; break; }
			case "_SQL_SET_COUNT": { value_s = "" + sql_record_cnt_ix[4]; stage = st_number; break; }
			case "_SQL_SET_COLUMN": { value_s = "" + sql_column_cnt_ix[4]; stage = st_number; break; }
			case "_SQL_VARCHAR": { value_s = z_mt_n.db_n.sql_varchar_s; stage = st_text; break; }
			case "_SQL1_COUNT": { value_s = "" + sql_record_cnt_ix[1]; stage = st_number; break; }
			case "_SQL1_COLUMN": { value_s = "" + sql_column_cnt_ix[1]; stage = st_number; break; }
			case "_SQL2_COUNT": { value_s = "" + sql_record_cnt_ix[2]; stage = st_number; break; }
			case "_SQL2_COLUMN": { value_s = "" + sql_column_cnt_ix[2]; stage = st_number; break; }
			// _START reads data_a element 0, the slot that the numbered keys never address.
			case "_START": { value_s = ((ii_data_l )z_n.get_n(data_a, 0)).data_s; stage = st_text; break; }
			case "_STRING_0_9": { value_s = "0123456789"; stage = st_text; break; }
			case "_STRING_A_Z": { value_s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; stage = st_text; break; }
			case "_SUBSTR": { value_s = z_mt_n.db_n.substr_s; stage = st_text; break; }
			case "_SYSTEM": { value_s = z_n.system_s; stage = st_text; break; }
			case "_SYSTEM_L": { value_s = z_n.lower_s(z_n.system_s); stage = st_text; break; }
			case "_SYSTEM_NAME": { value_s = z_n.system_name_s; stage = st_text; break; }
			case "_T": { value_s = table_alias_s; stage = st_text; break; }
			case "_TILDE": { value_s = "~"; stage = st_text; break; }
			case "_TT": { value_s = "~~"; stage = st_text; break; }
			// _TABLE fails when table_s is empty. Otherwise table_s is passed through
			// z_mt_n.edit_b and its output text is used.
			case "_TABLE": { if (z_n.equal_b(table_s, "")) { return set_data_err_b(s2_si); } z_mt_n.edit_b(word_ni, table_s); value_s = word_ni.s; stage = st_text; break; }
			case "_TIMEOUT_CONNECT": { value_s = "" + z_n.timeout_connect; stage = st_number; break; }
			case "_TIMEOUT_SQL": { value_s = "" + z_n.timeout_sql; stage = st_number; break; }
			case "_TMP": { value_s = "" + z_n.get_tmp_path_s(z_n.dir_s); stage = st_text; break; }
			case "_TODAY": { value_s = z_mt_n.sql_n.sql_date_s(); stage = st_text; break; }
			// _TODAY_CLIENT keeps the first 8 characters of date_time_s for the current time, and
			// _TODAY_TIME_CLIENT keeps the first 17. The non-client keys ask sql_n instead.
			case "_TODAY_CLIENT": { value_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 8); stage = st_text; break; }
			case "_TODAY_TIME": { value_s = z_mt_n.sql_n.sql_time_s(); stage = st_text; break; }
			case "_TODAY_TIME_CLIENT": { value_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 17); stage = st_text; break; }
			case "_TRIM": { value_s = z_n.trim_trim_s; stage = st_text; break; }
			case "_UPPER": { value_s = upper_s; stage = st_text; break; }
			case "_URL": { value_s = url_s; stage = st_text; break; }
			case "_URL_DECODE": { value_s = url_decode_s; stage = st_text; break; }
			case "_URL_ENCODE": { value_s = url_encode_s; stage = st_text; break; }
			case "_USER": { value_s = z_n.user_name_s(); stage = st_text; break; }
			case "_USER_DOMAIN": { value_s = Environment.UserDomainName; stage = st_text; break; }
			case "_UTF8_GET": { value_s = z_n.to_string_s(z_mt_n.db_n.utf8_get); stage = st_number; break; }
			case "_UTF8_SET": { value_s = z_n.to_string_s(z_mt_n.db_n.utf8_set); stage = st_number; break; }
			case "_VARIABLE": { value_s = variable_s; stage = st_text; break; }
			case "_VERSION1": { value_s = "" + ii_version_l.VERSION1; stage = st_number; break; }
			case "_VERSION2": { value_s = "" + ii_version_l.VERSION2; stage = st_number; break; }
			case "_W":
			case "_WW":
			case "_WX": { value_s = _pmx_s(key_s, z_n.real_test_s, z_n.inp_out_s, job_permission_s, job_part_s); stage = st_text; break; }
			case "_W_I":
			case "_W_INP":
			case "_W_O":
			// substring(3, 1) keeps only the first letter, so _W_I and _W_INP both pass I, and
			// _W_O and _W_OUT both pass O.
			case "_W_OUT": { value_s = _pmx_s(key_s, z_n.real_test_s, z_n.substring_s(key_s, 3, 1), job_permission_s, job_part_s); stage = st_text; break; }
			case "_W_REAL":
			// substring(3, 4) of _W_REAL or _W_TEST is REAL or TEST.
			case "_W_TEST": { value_s = _pmx_s(key_s, z_n.substring_s(key_s, 3, 4), z_n.inp_out_s, job_permission_s, job_part_s); stage = st_text; break; }
			case "_W_REAL_I":
			case "_W_REAL_INP":
			case "_W_REAL_O":
			case "_W_REAL_OUT":
			case "_W_TEST_I":
			case "_W_TEST_INP":
			case "_W_TEST_O":
			// For _W_TEST_OUT, substring(3, 4) is TEST and substring(8, 1) is O; _W_REAL_INP gives
			// REAL and I.
			case "_W_TEST_OUT": { value_s = _pmx_s(key_s, z_n.substring_s(key_s, 3, 4), z_n.substring_s(key_s, 8, 1), job_permission_s, job_part_s); stage = st_text; break; }
			case "_WW_I":
			case "_WW_INP":
			case "_WW_O":
			case "_WW_OUT": { value_s = _pmx_s(key_s, z_n.real_test_s, z_n.substring_s(key_s, 4, 1), job_permission_s, job_part_s); stage = st_text; break; }
			case "_WW_REAL":
			case "_WW_TEST": { value_s = _pmx_s(key_s, z_n.substring_s(key_s, 4, 4), z_n.inp_out_s, job_permission_s, job_part_s); stage = st_text; break; }
			case "_WW_REAL_I":
			case "_WW_REAL_INP":
			case "_WW_REAL_O":
			case "_WW_REAL_OUT":
			case "_WW_TEST_I":
			case "_WW_TEST_INP":
			case "_WW_TEST_O":
			// For _WW_REAL_OUT, substring(4, 4) is REAL and substring(9, 1) is O.
			case "_WW_TEST_OUT": { value_s = _pmx_s(key_s, z_n.substring_s(key_s, 4, 4), z_n.substring_s(key_s, 9, 1), job_permission_s, job_part_s); stage = st_text; break; }
			// _WHERE_AND returns where_and_s and then sets it to AND. After _WHERE## or _WHERE1
			// reset it to WHERE, the first call yields WHERE and later calls yield AND.
			case "_WHERE_AND": { value_s = where_and_s; where_and_s = "AND"; stage = st_text; break; }
			case "_WINDOW": { value_s = z_mt_n.window_s; stage = st_text; break; }
			case "_WMI": { value_s = wmi_s; stage = st_text; break; }
			case "_WORK": { value_s = z_mt_n.work_s(); stage = st_text; break; }
			case "_WORK_TABLE": { value_s = z_mt_n.work_table_s(); stage = st_text; break; }
			case "_X": { value_s = z_n.x_s; stage = st_text; break; }
			case "_XML": { value_s = z_n.count(xml_a) != 0 ? "" + ((ii_xml_json_l )z_n.get_n(xml_a, z_n.count(xml_a) - 1)).xml_json : "0"; stage = st_number; break; }
			case "_YEN": { value_s = "\\"; stage = st_text; break; }
			case "_Z_ALL_NAME": { value_s = z_mt_n.z_all_name_s(""); stage = st_text; break; }
			case "_Z_ALL_NAME_VALUE": { value_s = z_mt_n.z_all_name_s("'"); stage = st_text; break; }
			case "_Z_CREATE": { value_s = z_mt_n.z_create_s(); stage = st_text; break; }
			case "_Z_INSERT_NAME": { value_s = z_mt_n.z_insert_name_s(); stage = st_text; break; }
			case "_Z_INSERT_VALUE": { value_s = z_mt_n.z_insert_value_s(); stage = st_text; break; }
			case "_Z_UPDATE_ADD": { value_s = z_mt_n.z_update_s("ADD", "", ""); stage = st_text; break; }
			case "_Z_UPDATE_CANCEL": { value_s = z_mt_n.z_update_s("CANCEL", "", ""); stage = st_text; break; }
			case "_Z_UPDATE_CHANGE": { value_s = z_mt_n.z_update_s("CHANGE", "", ""); stage = st_text; break; }
			case "_(SUBSTR": { value_s = z_mt_n.db_n.substr_s + "("; stage = st_text; break; }
			case "_)SUBSTR": { value_s = ")"; stage = st_text; break; }
			default: { known_b = false; break; }
		}
		// A keyword that is not in the switch is tried as a function form. The do/while(false)
		// lets each form leave with break; leaving with stage unchanged sends the key on to the
		// numbered and prefixed checks below.
		if (!known_b) { do {
			string func_l_s = ""; string func_r_s = ""; int func_k = -1; int func_start = 1; int xml_json_kind = 0; int raw_sw = 0; int case_sw = 0;
			// The '(' is searched for from index 2, which skips the '(' of a _( prefix. For
			// example, _UPPER(X) has it at 6, and the name is UPPER.
			int paren_i = z_n.index(key_s, '(', 2);
			// _(NAME and _)NAME with no further '(' take the rest of the key after the
			// two-character prefix as the function name.
			if (paren_i == -1) { if (z_n.starts_with_b(key_s, "_(") || z_n.starts_with_b(key_s, "_)")) { func_start = 2; paren_i = z_n.length(key_s); } }
			// func_k indexes z_mt_n.db_n.k_a and, at the same position, s1_a, s2_a, oracle_a and
			// cnt_a. A value of -1 means the name is not in that table.
			if (paren_i != -1) { func_k = z_n.index(z_mt_n.db_n.k_a, z_n.substring_s(key_s, func_start, paren_i - func_start)); }
			if (func_k != -1)
			{
				func_l_s = (string )z_n.get_n(z_mt_n.db_n.s1_a, func_k); func_r_s = (string )z_n.get_n(z_mt_n.db_n.s2_a, func_k);
				// When no texts are stored, the left text is the name itself. After the next line,
				// an entry NAME with nothing else yields NAME( and ).
				if (z_n.equal_b(func_l_s + func_r_s, "")) { func_l_s = (string )z_n.get_n(z_mt_n.db_n.k_a, func_k); }
				if (z_n.equal_b(func_r_s, "")) { func_l_s += "("; func_r_s = ")"; }
				// An oracle_a flag of 1 wraps the call in cast_oracle1_s and cast_oracle2_s.
				if ((int )z_n.get_n(z_mt_n.db_n.oracle_a, func_k) == 1) { func_l_s = z_mt_n.db_n.cast_oracle1_s + func_l_s; func_r_s += z_mt_n.db_n.cast_oracle2_s; }
				// _(NAME returns only the opening text and _)NAME only the closing text. A call
				// can therefore be opened and closed by two separate keys with other text between
				// them.
				if (func_start == 2) { if (z_n.starts_with_b(key_s, "_(")) { value_s = func_l_s; stage = st_text; break; } value_s = func_r_s; stage = st_text; break; }
			}
			// Every other form needs a trailing ')'; without one, the key leaves the block
			// unresolved.
			if (!z_n.ends_with_b(key_s, ")")) { break; }
			int arg_pos = 0; int date_sw = 0; int arg_cnt = 1; int plain_sw = 0; int insert_sw = 0;
			// A name from the function table takes precedence over the fixed prefixes that follow,
			// and its minimum argument count comes from cnt_a. In the prefix chain, arg_pos is the
			// prefix length, used later to tell forms apart. arg_cnt is the minimum number of ';'
			// parts, with -1, -2 and -5 selecting the _O_IF, _O_SET and _O_SQL rewriting. date_sw
			// -1 marks _CONTINUE. xml_json_kind, raw_sw and case_sw pick the XML or JSON builder,
			// unescaped values and tag case. insert_sw marks the insert and update forms. Any
			// other name becomes a plain call.
			if (func_k != -1) { arg_pos = paren_i + 1; arg_cnt = (int )z_n.get_n(z_mt_n.db_n.cnt_a, func_k); }
			else if (z_n.starts_with_b(key_s, "_CONCAT(")) { arg_pos = 8; arg_cnt = 2; }
			else if (z_n.starts_with_b(key_s, "_CONTINUE(")) { arg_pos = 10; date_sw = -1; }
			else if (z_n.starts_with_b(key_s, "_DATE(")) { arg_pos = 6; date_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_DAY_CHAR(")) { arg_pos = 10; arg_cnt = 2; }
			else if (z_n.starts_with_b(key_s, "_DAY_DATE(")) { arg_pos = 10; arg_cnt = 2; date_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_DIV(")) { arg_pos = 5; arg_cnt = 2; }
			else if (z_n.starts_with_b(key_s, "_FIND(")) { arg_pos = 6; arg_cnt = 2; }
			else if (z_n.starts_with_b(key_s, "_FUNC(")) { arg_pos = 6; }
			else if (z_n.starts_with_b(key_s, "_JSON(")) { arg_pos = 6; xml_json_kind = 2; }
			else if (z_n.starts_with_b(key_s, "_JSON_L(")) { arg_pos = 8; xml_json_kind = 2; case_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_JSON_P(")) { arg_pos = 8; xml_json_kind = 2; case_sw = 2; }
			else if (z_n.starts_with_b(key_s, "_JSON2(")) { arg_pos = 7; xml_json_kind = 2; raw_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_JSON2_L(")) { arg_pos = 9; xml_json_kind = 2; raw_sw = 1; case_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_JSON2_P(")) { arg_pos = 9; xml_json_kind = 2; raw_sw = 1; case_sw = 2; }
			else if (z_n.starts_with_b(key_s, "_INPUT(")) { arg_pos = 7; arg_cnt = 3; }
			else if (z_n.starts_with_b(key_s, "_L(")) { arg_pos = 3; }
			else if (z_n.starts_with_b(key_s, "_MOD(")) { arg_pos = 5; arg_cnt = 2; }
			else if (z_n.starts_with_b(key_s, "_O_IF(")) { arg_pos = 6; arg_cnt = -1; }
			else if (z_n.starts_with_b(key_s, "_O_INSERT(")) { arg_pos = 10; arg_cnt = 1; insert_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_O_INSERT2(")) { arg_pos = 11; arg_cnt = 1; insert_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_O_INTO(")) { arg_pos = 8; arg_cnt = 2; }
			else if (z_n.starts_with_b(key_s, "_O_SET(")) { arg_pos = 7; arg_cnt = -2; }
			else if (z_n.starts_with_b(key_s, "_O_SQL(")) { arg_pos = 7; arg_cnt = -5; }
			else if (z_n.starts_with_b(key_s, "_O_UPDATE_ADD(")) { arg_pos = 14; arg_cnt = 1; insert_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_O_UPDATE_ADD2(")) { arg_pos = 15; arg_cnt = 1; insert_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_O_UPDATE_CHANGE(")) { arg_pos = 17; arg_cnt = 1; insert_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_O_UPD_CHA(")) { arg_pos = 11; arg_cnt = 1; insert_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_O_UPDATE_CHANGE2(")) { arg_pos = 18; arg_cnt = 1; insert_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_O_UPD_CHA2(")) { arg_pos = 12; arg_cnt = 1; insert_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_P(")) { arg_pos = 3; }
			else if (z_n.starts_with_b(key_s, "_R(")) { arg_pos = 3; arg_cnt = 3; }
			else if (z_n.starts_with_b(key_s, "_REPEAT(")) { arg_pos = 8; arg_cnt = 2; }
			else if (z_n.starts_with_b(key_s, "_ROUNDUP(")) { arg_pos = 9; arg_cnt = 2; }
			else if (z_n.starts_with_b(key_s, "_SUBSTR(")) { arg_pos = 8; arg_cnt = 3; }
			else if (z_n.starts_with_b(key_s, "_WEEK_CHAR(")) { arg_pos = 11; }
			else if (z_n.starts_with_b(key_s, "_WEEK_DATE(")) { arg_pos = 11; date_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_XML(")) { arg_pos = 5; xml_json_kind = 1; }
			else if (z_n.starts_with_b(key_s, "_XML_L(")) { arg_pos = 7; xml_json_kind = 1; case_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_XML_P(")) { arg_pos = 7; xml_json_kind = 1; case_sw = 2; }
			else if (z_n.starts_with_b(key_s, "_XML2(")) { arg_pos = 6; xml_json_kind = 1; raw_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_XML2_L(")) { arg_pos = 8; xml_json_kind = 1; raw_sw = 1; case_sw = 1; }
			else if (z_n.starts_with_b(key_s, "_XML2_P(")) { arg_pos = 8; xml_json_kind = 1; raw_sw = 1; case_sw = 2; }
			else { arg_pos = z_n.index(key_s, '(') + 1; plain_sw = 1; }
			// params_s is the text between the prefix and the final ')'. For example, _DIV(A;B)
			// has arg_pos 5 and length 9, giving substring(5, 3), which is A;B.
			string params_s = z_n.substring_s(key_s, arg_pos, z_n.length(key_s) - arg_pos - 1);
			// _L( and _P( act on the literal parameter text before any nested lookup and before
			// continue_s is consumed. _R( shares arg_pos 3 but goes on past this check.
			if (plain_sw == 0 && arg_pos == 3)
			{
				// Because key_s is uppercase, _L(Abc) yields abc.
				if (z_n.starts_with_b(key_s, "_L(")) { value_s = z_n.lower_s(params_s); stage = st_text; break; }
				// _P uppercases the first character and lowercases the rest, so _P(hello) yields
				// Hello.
				if (z_n.starts_with_b(key_s, "_P(")) { value_s = z_n.upper_s(z_n.substring_s(params_s, 0, 1)) + z_n.lower_s(z_n.substring_s(params_s, 1)); stage = st_text; break; }
			}
			// When the whole parameter is one parenthesized name with no ';' or space, it is
			// resolved by the three-argument get_data_b and replaced by the result. For example,
			// _DATE((D1)) works on the value of D1.
			if (z_n.starts_with_b(params_s, "(") && z_n.ends_with_b(params_s, ")") && z_n.index(params_s, ';') == -1 && z_n.index(params_s, ' ') == -1)
			{
				ii_zz_l sub_ni = new ii_zz_l(); ii_zz_l sub_type_ni = new ii_zz_l();
				// An empty nested result becomes 0 when its type is '+' or '-' and one space
				// otherwise, so the generated text keeps an argument. A failed lookup reports the
				// key.
				if (get_data_b(sub_ni, sub_type_ni, z_n.substring_s(params_s, 1, z_n.length(params_s) - 2))) { params_s = sub_ni.s; if (z_n.equal_b(params_s, "")) { if (z_n.equal_b(sub_type_ni.c, '+', '-')) { params_s = "0"; } else { params_s = " "; } } }
				else { z_n.err_s = "not found (data name) " + params_s + " (" + key_s + ")"; return false; }
			}
			// _CONTINUE only appends its parameter text to continue_s and emits nothing.
			if (date_sw == -1) { continue_s += params_s; value_s = ""; stage = st_text; break; }
			// The next function form that gets this far prepends what _CONTINUE collected and
			// clears it. For example, _CONTINUE(A;) followed by _CONCAT(B) behaves as
			// _CONCAT(A;B).
			params_s = continue_s + params_s; continue_s = "";
			// Forms with a negative arg_cnt copy their parameter text while rewriting C., F. and
			// W. qualifiers, instead of splitting it.
			if (arg_cnt < 0)
			{
				// sep_chars_s holds the characters that may stand before a qualifier letter or end
				// the column name after a dot.
				string last_col_s = ""; string out_s = ""; string col_prefix_s = ""; string sep_chars_s = " ()+-*/%=<>!,;:"; int start_i = 0; int cut_i = 0;
				// _O_SQL clears o_sql_s first, so afterwards it holds only this call's rewritten
				// text, with one leading space.
				if (arg_cnt == -5) { o_sql_s = ""; }
				// _O_SET turns every (=) into o_from_s before the scan.
				if (arg_cnt == -2) { params_s = z_n.replace_s(params_s, "(=)", z_mt_n.db_n.o_from_s); }
				// The scan starts at index 1 because a qualifier letter must stand before the dot.
				for (int dot_pos_i = 1; dot_pos_i < z_n.length(params_s); dot_pos_i++)
				{
					if (z_n.get_c(params_s, dot_pos_i) != '.') { continue; }
					cut_i = 0; col_prefix_s = "";
					// Only C, F or W directly before the dot counts, and only at the start of the
					// text or after a separator. In AF.B, for example, the A blocks the rewrite.
					if (!z_n.equal_b(z_n.to_upper_c(z_n.get_c(params_s, dot_pos_i - 1)), 'C', 'F', 'W')) { continue; }
					if (dot_pos_i != 1 && z_n.index(sep_chars_s, z_n.get_c(params_s, dot_pos_i - 2)) == -1) { continue; }
					cut_i = 1;
					// F. becomes o_fs_s for _O_SQL and o_fd_s for the other two forms, and W.
					// becomes o_ws_s or o_wd_s in the same way. C. is dropped with no prefix, so
					// C.A becomes A.
					if (z_n.to_upper_c(z_n.get_c(params_s, dot_pos_i - 1)) == 'F') { col_prefix_s = -5 >= arg_cnt ? z_mt_n.db_n.o_fs_s : z_mt_n.db_n.o_fd_s; }
					else if (z_n.to_upper_c(z_n.get_c(params_s, dot_pos_i - 1)) == 'W') { col_prefix_s = -5 >= arg_cnt ? z_mt_n.db_n.o_ws_s : z_mt_n.db_n.o_wd_s; }
					// Text since the last rewrite is copied up to, but not including, the
					// qualifier letter (cut_i is 1), and then the prefix is added.
					out_s = out_s + z_n.substring_s(params_s, start_i, dot_pos_i - cut_i - start_i) + col_prefix_s;
					start_i = dot_pos_i + 1;
					// A dot followed by a separator or the end reuses last_col_s, the column
					// written after the previous qualifier. Trace for _O_IF with F.A=W.: the first
					// dot yields o_fd_s, remembers A and copies A=; the second dot yields o_wd_s
					// plus A. The result is o_fd_s, A=, o_wd_s and A joined with no spaces.
					if (dot_pos_i + 1 == z_n.length(params_s) || z_n.index(sep_chars_s, z_n.get_c(params_s, dot_pos_i + 1)) != -1) { out_s += last_col_s; }
					else { int end_i = start_i; for (; end_i < z_n.length(params_s); end_i++) { if (z_n.index(sep_chars_s, z_n.get_c(params_s, end_i)) != -1) { break; } } last_col_s = z_n.substring_s(params_s, start_i, end_i - start_i); }
				}
				// Text after the last rewritten dot is copied as is.
				out_s += z_n.substring_s(params_s, start_i);
				// _O_IF wraps the text in o_if_s, o_then_s and BEGIN, and _O_SET wraps it in
				// o_set_s and a semicolon. _O_SQL returns the text bare while also keeping it in
				// o_sql_s.
				if (arg_cnt == -1) { value_s = z_mt_n.db_n.o_if_s + out_s + z_mt_n.db_n.o_then_s + " BEGIN"; }
				else if (arg_cnt == -2) { value_s = z_mt_n.db_n.o_set_s + out_s + ";"; }
				else { value_s = out_s; o_sql_s = o_sql_s + " " + out_s; }
				stage = st_text; break;
			}
			// All remaining forms treat params_s as parts separated by ';'.
			string[] parts_sx = z_n.split_sx(params_s, ';'); int parts_cnt = z_n.count(parts_sx);
			if (xml_json_kind != 0)
			{
				// The XML and JSON builders treat each part as a data name and turn its value into
				// an element, attribute or member.
				int xml_k = 1; int json_k = 2; int lower_k = 1; int proper_k = 2;
				value_s = ""; ii_zz_l part_ni = new ii_zz_l(); ii_zz_l part_type_ni = new ii_zz_l(); string open_s = ""; string close_s = ""; string quote2_s = "";
				// Only JSON starts with an opening brace. For XML, close_s is filled later with
				// the element close.
				if (json_k == xml_json_kind) { open_s = "{"; close_s = "}"; }
				for (int part_i = 0; part_i < parts_cnt; part_i++)
				{
					// Each part is resolved by the four-argument get_data_b with 0. A failure
					// names both the part and the key.
					if (!get_data_b(part_ni, part_type_ni, parts_sx[part_i], 0)) { z_n.err_s = "not found (data name) " + parts_sx[part_i] + " (" + key_s + ")"; return false; }
					// The tag is the text after the first '.', or the whole part when there is
					// none, so T.NAME gives NAME. Because keys are uppercase, the _L and _P forms
					// lowercase or proper-case the tag.
					string tag_s = z_n.substring_s(parts_sx[part_i], z_n.index(parts_sx[part_i], '.') + 1);
					if (lower_k == case_sw) { tag_s = z_n.lower_s(tag_s); } else if (proper_k == case_sw) { tag_s = z_n.substring_s(tag_s, 0, 1) + z_n.lower_s(z_n.substring_s(tag_s, 1)); }
					if (raw_sw == 0)
					{
						// Unless raw, JSON values get backslash, double quote and slash escaped.
						// XML values get &, < and > escaped, and double quotes too from the second
						// part on, since those parts become attributes while the first becomes
						// element text.
						if (json_k == xml_json_kind) { part_ni.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(part_ni.s, "\\", "\\\\"), "\"", "\\\""), "/", "\\/"); }
						else { part_ni.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(part_ni.s, "&", "&amp;"), "<", "&lt;"), ">", "&gt;"); if (part_i != 0) { part_ni.s = z_n.replace_s(part_ni.s, "\"", "&quot;"); } }
					}
					quote2_s = "";
					// XML always quotes values. JSON quotes them unless the part's type is '+',
					// '-' or 'E', so numbers stay bare.
					if (xml_k == xml_json_kind || json_k == xml_json_kind && !z_n.equal_b(part_type_ni.c, '+', '-', 'E'))
					{
						// In raw JSON, a value already wrapped in braces is left unquoted, which
						// allows a nested object; an empty raw value is still quoted.
						if (raw_sw == 0 || xml_k == xml_json_kind || z_n.length(part_ni.s) == 0 || !z_n.equal_b(z_n.substring_s(part_ni.s, 0, 1), "{") || !z_n.equal_b(z_n.substring_s(part_ni.s, z_n.length(part_ni.s) - 1, 1), "}")) { quote2_s = "\""; }
					}
					// In XML, the first part opens the element and its value becomes the content;
					// later parts are attributes. Parts NAME and ID with values x and 5 give <NAME
					// ID="5">x</NAME>. In JSON, with ID typed '+', they give {"NAME":"x","ID":5}.
					if (part_i == 0 && xml_k == xml_json_kind) { value_s = value_s + "<" + tag_s; close_s = ">" + part_ni.s + "</" + tag_s + ">"; }
					else { value_s = value_s + open_s + (xml_k != xml_json_kind ? "\"" : " ") + tag_s + (xml_k != xml_json_kind ? "\":" : "=") + quote2_s + part_ni.s + quote2_s; }
					// After the first JSON member, every later member is prefixed with a comma.
					if (json_k == xml_json_kind) { open_s = ","; }
				}
				value_s += close_s; stage = st_text; break;
			}
			// Too few parts is an error that names both counts. For example, _DIV(A) reports under
			// (parameter count) (1<2)(_DIV(A)).
			if (parts_cnt < arg_cnt) { z_n.err_s = "under (parameter count) (" + parts_cnt + "<" + arg_cnt + ")(" + key_s + ")"; return false; }
			string[] vals_sx = new string[parts_cnt];
			for (int val_i = 0; val_i < parts_cnt; val_i++)
			{
				// Each part is trimmed before it is examined.
				parts_sx[val_i] = z_n.trim_s(parts_sx[val_i]);
				// A part in parentheses or double quotes is a nested name, resolved by the
				// three-argument get_data_b. Any other part is used as literal text.
				if (z_n.starts_with_b(parts_sx[val_i], "(") && z_n.ends_with_b(parts_sx[val_i], ")") || z_n.starts_with_b(parts_sx[val_i], "\"") && z_n.ends_with_b(parts_sx[val_i], "\""))
				{
					ii_zz_l val_ni = new ii_zz_l(); ii_zz_l val_type_ni = new ii_zz_l();
					if (get_data_b(val_ni, val_type_ni, z_n.substring_s(parts_sx[val_i], 1, z_n.length(parts_sx[val_i]) - 2))) { vals_sx[val_i] = val_ni.s; }
					else { z_n.err_s = "not found (data name) " + parts_sx[val_i] + " (" + key_s + ")"; return false; }
					// The double-quoted form turns the value into an SQL string literal, passing
					// it through sql_string_s and placing it between single quotes.
					if (z_n.starts_with_b(parts_sx[val_i], "\"") && z_n.ends_with_b(parts_sx[val_i], "\"")) { vals_sx[val_i] = "'" + z_mt_n.sql_string_s(vals_sx[val_i]) + "'"; }
					// An empty literal '' is widened to ' '.
					if (z_n.equal_b(vals_sx[val_i], "''")) { vals_sx[val_i] = "' '"; }
				}
				else { vals_sx[val_i] = parts_sx[val_i]; }
				// A part starting with '.' gets table_alias_s in front, so with alias T, .CODE
				// becomes T.CODE. _R( is exempt because its parts are replacement texts.
				if (!z_n.starts_with_b(key_s, "_R(") && z_n.starts_with_b(vals_sx[val_i], ".")) { vals_sx[val_i] = table_alias_s + vals_sx[val_i]; }
			}
			// Insert and update forms keep all values in o_insert_update_sx and call
			// o_insert_update_s with the key text before '(', such as _O_INSERT for
			// _O_INSERT(...).
			if (insert_sw != 0) { o_insert_update_sx = vals_sx; value_s = o_insert_update_s(z_n.substring_s(key_s, 0, arg_pos - 1)); stage = st_text; break; }
			// A plain call copies the name and its '(' from the key and joins the values with
			// commas, so _MYFN(A;B) becomes MYFN(A,B).
			if (plain_sw == 1) { value_s = z_n.substring_s(key_s, 1, arg_pos - 1) + vals_sx[0]; for (int plain_i = 1; plain_i < z_n.count(vals_sx); plain_i++) { value_s = value_s + "," + vals_sx[plain_i]; } value_s += ")"; stage = st_text; break; }
			// From here, forms are told apart by arg_pos: 3 is _R, 5 is _DIV or _MOD, 6 is _DATE,
			// _FIND or _FUNC, 7 is _INPUT, 8 is _REPEAT, _SUBSTR, _CONCAT or _O_INTO, 9 is
			// _ROUNDUP, 10 is the _DAY_ forms, and anything else is the _WEEK_ forms. _R(ABC;B;X)
			// replaces B with X and yields AXC.
			if (func_k != -1)
			{
				// ATAN2 passes exactly the first two values and swaps their order when db_c is
				// 'I'. Any other table function joins all values with commas between its left and
				// right texts.
				if (z_n.starts_with_b(key_s, "_ATAN2")) { value_s = func_l_s + vals_sx[z_n.db_c != 'I' ? 0 : 1] + "," + vals_sx[z_n.db_c == 'I' ? 0 : 1] + func_r_s; }
				else { value_s = func_l_s + vals_sx[0]; for (int func_i = 1; func_i < z_n.count(vals_sx); func_i++) { value_s = value_s + "," + vals_sx[func_i]; } value_s += func_r_s; stage = st_text; break; }
			}
			else if (arg_pos == 3) { value_s = z_n.replace_s(vals_sx[0], vals_sx[1], vals_sx[2]); }
			else if (arg_pos == 5)
			{
				// _DIV(A;B) puts A/B between div1_s and div2_s. _MOD puts mod2_s between the two
				// values, inside mod1_s and mod3_s.
				if (z_n.starts_with_b(key_s, "_DIV(")) { value_s = z_mt_n.db_n.div1_s + vals_sx[0] + "/" + vals_sx[1] + z_mt_n.db_n.div2_s; }
				else { value_s = z_mt_n.db_n.mod1_s + vals_sx[0] + z_mt_n.db_n.mod2_s + vals_sx[1] + z_mt_n.db_n.mod3_s; }
			}
			else if (arg_pos == 6)
			{
				// date_sw 0 means _FUNC (arg_cnt 1) or _FIND (arg_cnt 2). _DATE passes its first
				// value to func_date_s with 0.
				if (date_sw == 0)
				{
					// _FUNC(F;A;B) calls its first value with the rest, giving F(A,B). _FIND swaps
					// its two values for db_c 'D', 'M' or 'P' before placing them between find1_s,
					// find2_s and find3_s.
					if (arg_cnt == 1) { value_s = vals_sx[0] + "("; for (int call_i = 1; call_i < parts_cnt; call_i++) { value_s = value_s + (call_i != 1 ? "," : "") + vals_sx[call_i]; } value_s += ")"; }
					else { value_s = z_mt_n.db_n.find1_s + (z_n.equal_b(z_n.db_c, 'D', 'M', 'P') ? vals_sx[1] : vals_sx[0]) + z_mt_n.db_n.find2_s + (!z_n.equal_b(z_n.db_c, 'D', 'M', 'P') ? vals_sx[1] : vals_sx[0]) + z_mt_n.db_n.find3_s; }
				}
				else { value_s = func_date_s(vals_sx[0], 0); }
			}
			else if (arg_pos == 7) { value_s = vals_sx[2] + " <input type=\"text\" name=\"" + z_n.lower_s(vals_sx[0]) + "\" value=\"" + get_data_s("#" + vals_sx[0]) + "\" size=\"" + vals_sx[1] + "\" maxlength=\"" + vals_sx[1] + "\">"; }
			else if (arg_pos == 8)
			{
				// _REPEAT(X;3) gives REPEAT(X,3), or REPLICATE(X,3) for db_c 'M', and for 'O' it
				// gives RPAD(X,LENGTH(X)*3,X). Among the other arg_pos 8 forms, only _SUBSTR has
				// arg_cnt 3.
				if (z_n.starts_with_b(key_s, "_REPEAT(")) { value_s = (z_n.db_c != 'O' ? (z_n.db_c != 'M' ? "REPEAT" : "REPLICATE") + "(" : "RPAD(" + vals_sx[0] + ",LENGTH(" + vals_sx[0] + ")*" + vals_sx[1] + ",") + vals_sx[0] + (z_n.db_c != 'O' ? "," + vals_sx[1] : "") + ")"; }
				else if (arg_cnt == 3) { value_s = z_mt_n.db_n.substr_s + "(" + vals_sx[0] + z_mt_n.db_n.from_s + vals_sx[1] + z_mt_n.db_n.for_s + vals_sx[2] + ")"; }
				else if (z_n.starts_with_b(key_s, "_CONCAT(")) { value_s = z_mt_n.db_n.cl_s + vals_sx[0]; for (int concat_i = 1; concat_i < parts_cnt; concat_i++) { value_s = value_s + z_mt_n.db_n.c_s + vals_sx[concat_i]; } value_s += z_mt_n.db_n.cr_s; }
				else
				{
					// _O_INTO takes pairs of name and value. It resets o_into_s and builds the
					// value list and, for databases other than 'M', an INTO list of the names.
					o_into_s = ""; value_s = "";
					for (int into_i = 0; into_i < parts_cnt; into_i += 2)
					{
						// Names default to the o_ws_s prefix. A W. prefix is simply removed, and
						// an F. prefix switches the prefix to o_fs_s.
						string var_prefix_s = z_mt_n.db_n.o_ws_s;
						if (z_n.starts_with_b(z_n.upper_s(vals_sx[into_i]), "W.")) { vals_sx[into_i] = z_n.substring_s(vals_sx[into_i], 2); }
						else if (z_n.starts_with_b(z_n.upper_s(vals_sx[into_i]), "F.")) { vals_sx[into_i] = z_n.substring_s(vals_sx[into_i], 2); var_prefix_s = z_mt_n.db_n.o_fs_s; }
						// For 'M', each entry is prefix, name, = and value. For other databases
						// only the value is used, or the name when the value is empty or missing
						// because the count is odd.
						value_s = value_s + (!z_n.equal_b(value_s, "") ? "," : "") + (z_n.db_c != 'M' ? "" : var_prefix_s + vals_sx[into_i] + "=") + (into_i + 1 < parts_cnt && !z_n.equal_b(vals_sx[into_i + 1], "") ? vals_sx[into_i + 1] : vals_sx[into_i]);
						if (z_n.db_c != 'M') { o_into_s = o_into_s + (!z_n.equal_b(o_into_s, "") ? "," : "INTO ") + var_prefix_s + vals_sx[into_i]; }
					}
					// Except for 'D' and 'M', the INTO list is appended at once and then cleared.
					// With db_c 'O', _O_INTO(W.A;X) gives X INTO followed by o_ws_s and A. For
					// 'D', the list stays in o_into_s for the _O_INTO key.
					if (z_n.db_c != 'D' && z_n.db_c != 'M') { value_s = value_s + " " + o_into_s; o_into_s = ""; }
				}
			}
			else if (arg_pos == 9) { value_s = "CASE WHEN " + vals_sx[1] + "<0 THEN " + z_mt_n.db_n.ceil_s + "((" + vals_sx[0] + ")/POWER(10,0-(" + vals_sx[1] + ")))*POWER(10,0-(" + vals_sx[1] + ")) ELSE " + z_mt_n.db_n.ceil_s + "((" + vals_sx[0] + ")*POWER(10," + vals_sx[1] + "))/POWER(10," + vals_sx[1] + ") END"; }
			else if (arg_pos == 10) { value_s = z_mt_n.db_n.day1_s + (z_n.equal_b(z_n.db_c, 'D', 'M') ? vals_sx[1] : func_date_s(vals_sx[0], date_sw)) + z_mt_n.db_n.day2_s + (!z_n.equal_b(z_n.db_c, 'D', 'M') ? vals_sx[1] : func_date_s(vals_sx[0], date_sw)) + z_mt_n.db_n.day3_s; }
			else { value_s = z_mt_n.db_n.week1_s + func_date_s(vals_sx[0], date_sw) + z_mt_n.db_n.week2_s; }
			// Every form that reaches this point produces text. This includes _ROUNDUP(V;2), which
			// yields a CASE whose positive branch is ceil_s((V)*POWER(10,2))/POWER(10,2), and the
			// _DAY_ forms, which swap their two arguments for db_c 'D' or 'M'.
			stage = st_text;
		} while (false); }
		// A switch case or function form that resolved the key leaves the loop here.
		if (st_range < stage) { break; }
		// The comparison form is parsed from index 1, so its first character is never examined.
		i = 1;
		// A key with '&' after its first character is a comparison. In _VE&NAME, V means bind a
		// looked-up value, E means = and NAME is the column. The result is the aliased column
		// name, = and the value rendered by sql_data_s.
		if (0 < z_n.index(key_s, '&'))
		{
			string lead_s = ""; dot_i = -5;
			if (i >= z_n.length(key_s)) { return set_data_err_b(s2_si); }
			if (z_n.equal_b(z_n.get_c(key_s, i), 'L', 'I', 'E')) { param_s = "?"; op_s = " LIKE "; like_kind_s = "" + z_n.get_c(key_s, i); }
			else if (z_n.get_c(key_s, i) == 'N') { dot_i = 0; }
			else if (z_n.get_c(key_s, i) == 'V') { param_s = "?"; }
			else { return set_data_err_b(s2_si); }
			i++;
			if (i >= z_n.length(key_s)) { return set_data_err_b(s2_si); }
			// R, allowed only after L, I, E or V, cuts the column at its last dot. C then drops
			// the column, so only the operator and value remain.
			if (z_n.get_c(key_s, i) == 'R') { if (dot_i == -5) { dot_i = 0; i++; } else { return set_data_err_b(s2_si); } }
			if (z_n.get_c(key_s, i) == 'C') { dot_i = -9; i++; }
			if (i > z_n.length(key_s)) { return set_data_err_b(s2_si); }
			// LIKE kinds already have their operator. Otherwise E gives =; G gives >, or >= with a
			// following E; L gives <, or <= with a following E, or <> with a following G.
			if (z_n.equal_b(op_s, ""))
			{
				if (z_n.get_c(key_s, i) == 'E') { op_s = "="; i++; }
				else if (z_n.get_c(key_s, i) == 'G') { op_s = ">"; i++; if (i < z_n.length(key_s) && z_n.get_c(key_s, i) == 'E') { op2_s = "="; i++; } }
				else if (z_n.get_c(key_s, i) == 'L') { op_s = "<"; i++; if (i < z_n.length(key_s)) { if (z_n.get_c(key_s, i) == 'E') { op2_s = "="; i++; } else if (z_n.get_c(key_s, i) == 'G') { op2_s = ">"; i++; } } }
			}
			if (i >= z_n.length(key_s)) { return set_data_err_b(s2_si); }
			// The modifier letters must be followed by '&', or the key fails.
			if (z_n.get_c(key_s, i) != '&') { return set_data_err_b(s2_si); }
			i++;
			string col_s = z_n.substring_s(key_s, i); string cmp_s = z_n.substring_s(key_s, i);
			// With N or R, the column keeps only what follows its last dot, so A.B prints B and a
			// name without a dot prints whole.
			if (dot_i == 0) { dot_i = z_n.last_index(col_s, '.'); }
			int found_sw = 0;
			// For value kinds, the column text names data. A $ prefix checks the old value first;
			// after that data_a, set_a, work_a and the old values are tried in that order, and a
			// name found in none of them fails.
			if (z_n.equal_b(param_s, "?"))
			{
				if (z_n.starts_with_b(col_s, "$") && set_old_data_data_b(z_n.substring_s(col_s, 1))) { found_sw = 1; }
				if (found_sw == 0)
				{
					if (set_data_data_b(col_s, data_a)) { found_sw = 1; }
					else if (set_data_data_b(col_s, set_a)) { found_sw = 1; }
					else if (set_data_data_b(col_s, work_a)) { found_sw = 1; }
					else if (set_old_data_data_b(col_s)) { found_sw = 1; }
					else { return set_data_err_b(s2_si); }
				}
			}
			else { cmp_s = z_mt_n.set_alias_column_name_s(cmp_s); }
			// The found item gives the type and, through sql_data_s with the LIKE letter, the
			// printed value.
			if (found_sw == 1) { item_n = set_data_data_n; cmp_s = set_data_data_s; type_c_ni.c = set_data_type_c; cmp_s = z_mt_n.sql_data_s(item_n, like_kind_s); }
			// Without N or R, the column goes through set_alias_column_name_s.
			if (dot_i == -5) { col_s = z_mt_n.set_alias_column_name_s(col_s); }
			// A dot_i of -1 or more cuts the column after that position, -5 keeps the whole
			// aliased column, and -9 prints no column.
			value_s = lead_s + (dot_i == -9 ? "" : z_n.substring_s(col_s, -1 > dot_i ? 0 : dot_i + 1)) + op_s + op2_s + cmp_s;
			// st_value skips the item, number and text steps, so the type stays as the lookup set
			// it and item_n is not cleared before options.
			stage = st_value; break;
		}
		// _A_ followed by one letter gives that letter's position in the alphabet, typed as a
		// number: _A_C gives 67 - 65 + 1 = 3. Any other _A_ key fails. This check must come before
		// the next one, which also matches _A.
		if (z_n.starts_with_b(key_s, "_A_")) { value_s = ""; if (z_n.length(key_s) == 4 && 'A' <= z_n.get_c(key_s, 3) && 'Z' >= z_n.get_c(key_s, 3)) { value_s = z_n.to_string_s(z_n.get_c(key_s, 3) - 65 + 1); stage = st_number; break; } return set_data_err_b(s2_si); }
		// _A<n> with n from 1 to 26 gives a letter: _A3 gives (char)(65 + 2), which is C.
		if (z_n.starts_with_b(key_s, "_A") && 2 < z_n.length(key_s)) { value_s = ""; i = z_n.to_int(z_n.substring_s(key_s, 2), '-', 0, 1); if (z_n.length(key_s) > 2 && z_n.return_b && 0 < i && 27 > i) { value_s = "" + (char )(65 + i - 1); stage = st_text; break; } return set_data_err_b(s2_si); }
		if (z_n.starts_with_b(key_s, "_NAME"))
		{
			// _NAME## and _NAME$$ give empty text.
			if (z_n.equal_b(key_s, "_NAME##", "_NAME$$")) { value_s = ""; stage = st_text; break; }
			i = z_n.to_int(z_n.substring_s(key_s, 5), '-', 0, 1);
			// n must lie from 1 to data_a's count minus 1, matching the addressing from 1.
			if (z_n.length(key_s) > 5 && z_n.return_b) { if (1 > i || z_n.count(data_a) <= i) { z_n.err_s = "bad number count[" + i + "]"; return false; } } else { return set_data_err_b(s2_si); }
			// The result is the raw name_s of entry n, unlike _<n>, which applies the alias.
			value_s = ((ii_data_l )z_n.get_n(data_a, i)).name_s; stage = st_text; break;
		}
		if (z_n.starts_with_b(key_s, "_SELECT"))
		{
			// _SELECT## and _SELECT$$ give SELECT ' '.
			if (z_n.equal_b(key_s, "_SELECT##", "_SELECT$$")) { value_s = "SELECT ' '"; stage = st_text; break; }
			i = z_n.to_int(z_n.substring_s(key_s, 7), '-', 0, 1);
			if (z_n.length(key_s) > 7 && z_n.return_b) { if (1 > i || z_n.count(data_a) <= i) { z_n.err_s = "bad number count[" + i + "]"; return false; } } else { return set_data_err_b(s2_si); }
			// Exactly _SELECT1 starts the list with SELECT, followed by the edited sql_select_s
			// and a space when that is set; every other number adds a comma instead. Both append
			// select_s of entry n.
			value_s = (!z_n.equal_b(key_s, "_SELECT1") ? "," : "SELECT " + (!z_n.equal_b(sql_select_s, "") ? z_mt_n.edit_s(sql_select_s) + " " : "")) + select_s((ii_data_l )z_n.get_n(data_a, i)); stage = st_text; break;
		}
		// _O_TABLE<n> reads o_table_sx counting from 1. A number out of range gives ????? instead
		// of an error.
		if (z_n.starts_with_b(key_s, "_O_TABLE")) { i = z_n.to_int(z_n.substring_s(key_s, 8), '-', 0, 1) - 1; if (0 > i || z_n.count(o_table_sx) <= i) { value_s = "?????"; } else { value_s = o_table_sx[i]; } stage = st_text; break; }
		ii_zz_l edit_ni = new ii_zz_l();
		// _TEXT1 to _TEXT6 index text_sx by the number itself, not the number minus one, and run
		// the entry through edit_b; other numbers fail.
		if (z_n.starts_with_b(key_s, "_TEXT")) { value_s = ""; i = z_n.to_int(z_n.substring_s(key_s, 5), '-', 0, 1); if (z_n.length(key_s) > 5 && z_n.return_b && 0 < i && 7 > i) { z_mt_n.edit_b(edit_ni, text_sx[i]); value_s = edit_ni.s; stage = st_text; break; } return set_data_err_b(s2_si); }
		// _EXE_PARAMETER<n> reads z_n.parameter_sx counting from 1; missing or bad numbers give
		// empty text. The exact key _EXE_PARAM was already handled by the switch.
		if (z_n.starts_with_b(key_s, "_EXE_PARAMETER")) { value_s = ""; i = z_n.to_int(z_n.substring_s(key_s, 14), '-', 0, 1); if (z_n.return_b && 0 < i && z_n.parameter_sx != null && i - 1 < z_n.count(z_n.parameter_sx)) { value_s = z_n.parameter_sx[i - 1]; } stage = st_text; break; }
		// _ORDER_BY1 gives ORDER BY 1, _ORDER_BY## and _ORDER_BY$$ give a space, and any other
		// suffix gives a comma followed by that suffix, so _ORDER_BY2 gives ,2. This check must
		// come before the _ORDER check, which also matches these keys.
		if (z_n.starts_with_b(key_s, "_ORDER_BY")) { value_s = !z_n.equal_b(key_s, "_ORDER_BY1") ? (!z_n.equal_b(key_s, "_ORDER_BY##", "_ORDER_BY$$") ? "," + z_n.substring_s(key_s, 9) : " ") : "ORDER BY 1"; stage = st_text; break; }
		if (z_n.starts_with_b(key_s, "_ORDER"))
		{
			// _ORDER## and _ORDER$$ emit a space and reset order_by_s.
			if (z_n.equal_b(key_s, "_ORDER##", "_ORDER$$")) { value_s = " "; order_by_s = "ORDER BY "; stage = st_text; break; }
			i = z_n.to_int(z_n.substring_s(key_s, 6), '-', 0, 1);
			if (z_n.length(key_s) > 6 && z_n.return_b)
			{
				// When _GROUP1 has set cube_rollup_s, only _ORDER1 emits it, and other numbers
				// emit nothing.
				if (z_n.equal_b(cube_rollup_s, ""))
				{
					// _ORDER1 restarts the clause; later numbers continue with the comma stored
					// below.
					if (i == 1) { order_by_s = "ORDER BY "; }
					string desc_s = "";
					if (z_n.count(data_a) > i)
					{
						// An entry n whose mark3_s is C is skipped with empty text and leaves
						// order_by_s unchanged; D adds DESC. Numbers beyond the end of data_a are
						// printed without this check.
						if (z_n.equal_b(((ii_data_l )z_n.get_n(data_a, i)).mark3_s, "C")) { value_s = ""; stage = st_text; break; }
						if (z_n.equal_b(((ii_data_l )z_n.get_n(data_a, i)).mark3_s, "D")) { desc_s = " DESC"; }
					}
					// The number is printed as written. With entry 2 marked D, _ORDER1 followed by
					// _ORDER2 gives ORDER BY 1 and ,2 DESC.
					value_s = order_by_s + z_n.substring_s(key_s, 6) + desc_s; order_by_s = ",";
				}
				else { value_s = i != 1 ? "" : cube_rollup_s; }
				stage = st_text; break;
			}
		}
		if (z_n.starts_with_b(key_s, "_GROUP"))
		{
			// _GROUP## and _GROUP$$ emit a space and reset group_by_s.
			if (z_n.equal_b(key_s, "_GROUP##", "_GROUP$$")) { value_s = " "; group_by_s = "GROUP BY "; stage = st_text; break; }
			i = z_n.to_int(z_n.substring_s(key_s, 6), '-', 0, 1);
			if (z_n.length(key_s) > 6 && z_n.return_b)
			{
				if (i == 1)
				{
					// _GROUP1 resets cube_rollup_s and group_by_s. When CUBE or ROLLUP is switched
					// on in CONTROL_IX, cube1_s or rollup1_s and '(' are added when set.
					// cube_rollup_s then gets the text that _ORDER1 will emit: the closing text
					// plus a space, or ')' when that text is empty.
					cube_rollup_s = ""; group_by_s = "GROUP BY ";
					if (CONTROL_IX[C_CUBE] == 1) { group_by_s += !z_n.equal_b(z_mt_n.db_n.cube1_s, "") ? z_mt_n.db_n.cube1_s + "(" : ""; cube_rollup_s = !z_n.equal_b(z_mt_n.db_n.cube2_s, "") ? z_mt_n.db_n.cube2_s + " " : ")"; }
					else if (CONTROL_IX[C_ROLLUP] == 1) { group_by_s += !z_n.equal_b(z_mt_n.db_n.rollup1_s, "") ? z_mt_n.db_n.rollup1_s + "(" : ""; cube_rollup_s = !z_n.equal_b(z_mt_n.db_n.rollup2_s, "") ? z_mt_n.db_n.rollup2_s + " " : ")"; }
				}
				// Entries whose mark4_s is not G give empty text and leave group_by_s unchanged.
				if (z_n.count(data_a) > i && !z_n.equal_b(((ii_data_l )z_n.get_n(data_a, i)).mark4_s, "G")) { value_s = ""; stage = st_text; break; }
				// Each grouped entry adds its select_s after GROUP BY or after a comma.
				value_s = group_by_s + select_s((ii_data_l )z_n.get_n(data_a, i)); group_by_s = ","; stage = st_text; break;
			}
		}
		if (z_n.starts_with_b(key_s, "_SQL_VALUE_"))
		{
			// The number after _SQL_VALUE_ counts from 1 and must be at least 1; text that does
			// not parse fails.
			i = z_n.to_int(z_n.substring_s(key_s, 11), '-', 0, 1);
			if (z_n.length(key_s) > 11 && z_n.return_b) { if (1 > i) { z_n.err_s = "bad _SQL_VALUE_[" + i + "]"; return false; } } else { return set_data_err_b(s2_si); }
			if (z_n.count(sql0_a) < i) { value_s = ""; } else { i = i - 1; value_s = (string )z_n.get_n(sql0_a, i); }
			// The value list is flat, row after row. The column is 1 + index % column count, and
			// it is used only to report that column's type. With 3 columns, _SQL_VALUE_5 reads
			// entry 4 and takes the type of column 2. Past the end, the value is empty and the
			// undecremented number is used. With no columns (no query yet) no type is taken.
			i = 0 != sql_column_cnt_ix[0] ? 1 + i % sql_column_cnt_ix[0] : z_n.count(data_a);
			// The type is the first character of that column's type1_s in data_a; an index past
			// the end of data_a leaves the type unchanged.
			if (z_n.count(data_a) > i) { type_c_ni.c = z_n.get_c(((ii_data_l )z_n.get_n(data_a, i)).type1_s, 0); }
			stage = st_text; break;
		}
		// _MP_, _MX_, _WP_ and _WX_ keys are decoded by their length and the positions of their
		// underscores. Length 8, as in _MP_ABCD, passes ABCD as the permission together with the
		// current real_test_s and inp_out_s.
		if (z_n.starts_with_b(key_s, "_MP_") || z_n.starts_with_b(key_s, "_MX_") || z_n.starts_with_b(key_s, "_WP_") || z_n.starts_with_b(key_s, "_WX_"))
		{ if (z_n.length(key_s) == 8) { value_s = _pmx_s(key_s, z_n.real_test_s, z_n.inp_out_s, z_n.substring_s(key_s, 4, 4), job_part_s); stage = st_text; break; }
		// Length 13, as in _MP_TEST_ABCD, takes TEST from offset 4 and ABCD from offset 9.
		if (z_n.length(key_s) == 13 && z_n.get_c(key_s, 8) == '_') { value_s = _pmx_s(key_s, z_n.substring_s(key_s, 4, 4), z_n.inp_out_s, z_n.substring_s(key_s, 9, 4), job_part_s); stage = st_text; break; }
		// _MP_ and _MX_ keys of any other length fail here; only the W forms go on.
		if (z_n.get_c(key_s, 2) == 'M') { return set_data_err_b(s2_si); }
		if (z_n.length(key_s) == 10 && z_n.get_c(key_s, 5) == '_') { value_s = _pmx_s(key_s, z_n.real_test_s, z_n.substring_s(key_s, 4, 1), z_n.substring_s(key_s, 6, 4), job_part_s); stage = st_text; break; }
		// Length 12, as in _WP_INP_ABCD, passes INP as inp_out.
		if (z_n.length(key_s) == 12 && z_n.get_c(key_s, 7) == '_') { value_s = _pmx_s(key_s, z_n.real_test_s, z_n.substring_s(key_s, 4, 3), z_n.substring_s(key_s, 8, 4), job_part_s); stage = st_text; break; }
		if (z_n.length(key_s) == 15 && z_n.get_c(key_s, 8) == '_' && z_n.get_c(key_s, 10) == '_') { value_s = _pmx_s(key_s, z_n.substring_s(key_s, 4, 4), z_n.substring_s(key_s, 9, 1), z_n.substring_s(key_s, 11, 4), job_part_s); stage = st_text; break; }
		// Length 17, as in _WP_REAL_INP_ABCD, takes REAL, INP and ABCD from offsets 4, 9 and 13.
		if (z_n.length(key_s) == 17 && z_n.get_c(key_s, 8) == '_' && z_n.get_c(key_s, 12) == '_') { value_s = _pmx_s(key_s, z_n.substring_s(key_s, 4, 4), z_n.substring_s(key_s, 9, 3), z_n.substring_s(key_s, 13, 4), job_part_s); stage = st_text; break; }
		// A W key of any other length fails.
		return set_data_err_b(s2_si); }
		// _MA_<code> reads SYSTEM_ETC from the _ETC_TABLE named by m_real_dbo_zzzzzz_s. The row is
		// keyed by ZZZZZZ_PART2: plus the menu permission and part, and by the code; both keys go
		// through sql_string_s, and only rows with a blank Z_CANCEL count.
		if (z_n.starts_with_b(key_s, "_MA_"))
		{ rc = z_mt_n.sql_n.sql_dbo_zzzz("SELECT SYSTEM_ETC FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_PART2:" + z_mt_n.sql_string_s(z_n.menu_permission_s + z_n.part_s) + "' AND SYSTEM_KEY2='" + z_mt_n.sql_string_s(z_n.substring_s(key_s, 4)) + "' AND Z_CANCEL=' '");
		// A non-zero rc or an empty result fails; otherwise the first value in sql_a is used.
		if (rc != 0 || z_n.count(z_mt_n.sql_n.sql_a) == 0) { z_n.err_s = "(" + key_s + ") not found ZZZZZZ_ETC_TABLE/ZZZZZZ_PART2:" + z_n.menu_permission_s + z_n.part_s + "/" + z_n.substring_s(key_s, 4); return false; } string etc_s = (string )z_n.get_n(z_mt_n.sql_n.sql_a, 0);
		// The value's first four characters become the permission passed to _pmx_s with _MP, and
		// its next two characters are appended. For example, a value ABCDEF gives the _pmx_s
		// result followed by EF.
		value_s = _pmx_s("_MP", z_n.real_test_s, "", z_n.substring_s(etc_s, 0, 4), job_part_s) + z_n.substring_s(etc_s, 4, 2); stage = st_text; break; }
		// _UNION_ALL is checked first because the _UNION check also matches it. Number 1, ## and
		// $$ give nothing and every other suffix gives UNION ALL, so the first of a series has no
		// union before it.
		if (z_n.starts_with_b(key_s, "_UNION_ALL")) { if (z_n.equal_b(key_s, "_UNION_ALL1", "_UNION_ALL##", "_UNION_ALL$$")) { value_s = ""; } else { value_s = "UNION ALL"; } stage = st_text; break; }
		// _UNION works the same way with plain UNION.
		if (z_n.starts_with_b(key_s, "_UNION")) { if (z_n.equal_b(key_s, "_UNION1", "_UNION##", "_UNION$$")) { value_s = ""; } else { value_s = "UNION"; } stage = st_text; break; }
		if (z_n.starts_with_b(key_s, "_FROM"))
		{
			// _FROM## and _FROM$$ give a space.
			if (z_n.equal_b(key_s, "_FROM##", "_FROM$$"))
			{
				value_s = " ";
				stage = st_text;
				break;
			}
			i = z_n.to_int(z_n.substring_s(key_s, 5), '-', 0, 1);
			if (z_n.length(key_s) > 5 && z_n.return_b)
			{
				// join_a is addressed from 1 up to its full count, matching _FROM_COUNT, unlike
				// data_a and set_a, which stop one short.
				if (1 > i || z_n.count(join_a) < i)
				{
					z_n.err_s = "over (_FROM" + i + " > _FROM_COUNT(" + z_n.count(join_a) + "))";
					return false;
				}
				// z_n.x_s, which the _X key returns, is set to the alias of entry n before edit_b
				// processes that entry's join text.
				z_n.x_s = z_mt_n.alias_s((string )z_n.get_n(join_alias_my_a, i - 1));
				value_s = (string )z_n.get_n(join_a, i - 1);
				z_mt_n.edit_b(edit_ni, value_s);
				value_s = edit_ni.s;
				stage = st_text;
				break;
			}
		}
		if (z_n.starts_with_b(key_s, "_WHERE"))
		{
			// _WHERE## and _WHERE$$ emit a space and reset where_and_s to WHERE.
			if (z_n.equal_b(key_s, "_WHERE##", "_WHERE$$")) { value_s = " "; where_and_s = "WHERE"; stage = st_text; break; }
			i = z_n.to_int(z_n.substring_s(key_s, 6), '-', 0, 1);
			if (z_n.length(key_s) > 6 && z_n.return_b)
			{
				// n must lie from 1 to set_a's count minus 1.
				if (1 > i || z_n.count(set_a) <= i) { z_n.err_s = "over (_WHERE" + i + " > _SET_COUNT(" + (z_n.count(set_a) - 1) + "))"; return false; }
				// _WHERE1 restarts with WHERE, so the first non-empty condition gets WHERE and
				// later ones get AND.
				if (i == 1) { where_and_s = "WHERE"; }
				// An entry with a blank where_s adds nothing and keeps where_and_s unchanged.
				if (z_n.equal_b(z_n.trim_s(((ii_data_l )z_n.get_n(set_a, i)).where_s), "")) { value_s = ""; } else
				{
					// With where_s X=1 in entry 2 and nothing in entry 1, _WHERE1 gives nothing
					// and _WHERE2 gives " WHERE(X=1)". A following condition is " AND  (...)",
					// with two spaces.
					value_s = " " + where_and_s + (!z_n.equal_b(where_and_s, "AND") ? "" : "  ") + "(" + z_n.trim_s(((ii_data_l )z_n.get_n(set_a, i)).where_s) + ")";
					where_and_s = "AND";
				}
				stage = st_text; break;
			}
		}
		if (z_n.starts_with_b(key_s, "_LEFT"))
		{
			// _LEFT## and _LEFT$$ give a space.
			if (z_n.equal_b(key_s, "_LEFT##", "_LEFT$$")) { value_s = " "; stage = st_text; break; }
			i = z_n.to_int(z_n.substring_s(key_s, 5), '-', 0, 1);
			if (z_n.length(key_s) > 5 && z_n.return_b)
			{
				// n must lie from 1 to data_a's count minus 1.
				if (1 > i || z_n.count(data_a) <= i)
				{
					z_n.err_s = "over (_LEFT" + i + " > _DATA_COUNT(" + (z_n.count(data_a) - 1) + "))";
					return false;
				}
				ii_zz_l alias1_ni = new ii_zz_l();
				ii_zz_l alias2_ni = new ii_zz_l();
				ii_zz_l alias3_ni = new ii_zz_l();
				ii_zz_l alias4_ni = new ii_zz_l();
				// alias_s fills the four flags, and its return value becomes z_n.x_s, which the _X
				// key returns.
				z_n.x_s = z_mt_n.alias_s(alias1_ni, alias2_ni, alias3_ni, alias4_ni, (ii_data_l )z_n.get_n(data_a, i));
				// A join is built only when alias_s leaves the fourth flag non-zero and the other
				// three at zero; otherwise the result is empty text.
				if (alias3_ni.i != 0 || alias4_ni.i == 0 || alias2_ni.i != 0 || alias1_ni.i != 0) { value_s = ""; stage = st_text; break; }
				// The entry's dictionary_check_s must start with SECTION2, SELECT2 or LISTBOX2;
				// any other entry gives empty text.
				if (!z_n.starts_with_b(((ii_data_l )z_n.get_n(data_a, i)).dictionary_check_s, "SECTION2") && !z_n.starts_with_b(((ii_data_l )z_n.get_n(data_a, i)).dictionary_check_s, "SELECT2") && !z_n.starts_with_b(((ii_data_l )z_n.get_n(data_a, i)).dictionary_check_s, "LISTBOX2")) { value_s = ""; stage = st_text; break; }
				// Joins dictionary_table_s under the ?_X? marker, with an ON condition of
				// set_alias_s of the name, a dot and dot_string_s of the name, equal to
				// ?_X?.dictionary_left_s. The text then goes through edit_b, as for _FROM<n>.
				value_s = "LEFT OUTER JOIN " + ((ii_data_l )z_n.get_n(data_a, i)).dictionary_table_s + " ?_X?" + z_n.new_line_s() + " ON  " + z_mt_n.set_alias_s(z_n.trim_s(((ii_data_l )z_n.get_n(data_a, i)).name_s)) + "." + z_n.dot_string_s(((ii_data_l )z_n.get_n(data_a, i)).name_s) + "=?_X?." + ((ii_data_l )z_n.get_n(data_a, i)).dictionary_left_s;
				z_mt_n.edit_b(edit_ni, value_s);
				value_s = edit_ni.s;
				stage = st_text;
				break;
			}
		}
		// _<n>, such as _3, gives the alias column name of data_a entry 3, with n from 1 to the
		// count minus 1.
		i = z_n.to_int(z_n.substring_s(key_s, 1), '-', 0, 1);
		if (z_n.length(key_s) > 1 && z_n.return_b)
		{
			if (1 > i || z_n.count(data_a) <= i) { z_n.err_s = "bad (data count[" + i + "])"; return false; }
			value_s = z_mt_n.set_alias_column_name_s(((ii_data_l )z_n.get_n(data_a, i)).name_s);
			stage = st_text;
			break;
		}
	} i = 0; if (z_n.length(key_s) < 2) { stage = st_name; break; } int link_sw = 0;
		// Keys shorter than two characters were sent to the plain lookup just before this. ^ keys
		// become @ lookups. ^AB gives @ZZZZZZ_LINK_AB_ plus the first character of real_test_s, an
		// underscore and job_permission_s, while ^AB_CD uses CD in place of job_permission_s. An
		// underscore at index 1, or as the last character, keeps the first form.
		if (z_n.starts_with_b(key_s, "^")) { link_sw = 1; int under_i = z_n.index(key_s, '_'); if (2 > under_i || under_i + 1 == z_n.length(key_s)) { key_s = "@ZZZZZZ_LINK_" + z_n.substring_s(key_s, 1) + "_" + z_n.substring_s(z_n.real_test_s, 0, 1) + '_' + job_permission_s; } else { key_s = "@ZZZZZZ_LINK_" + z_n.substring_s(key_s, 1, under_i - 1) + "_" + z_n.substring_s(z_n.real_test_s, 0, 1) + '_' + z_n.substring_s(key_s, under_i + 1); } }
		// @ names are searched only in z_n.fix_a and are refused when program_c is 'F'.
		// find_name_i carries the start position in and the found position out, and
		// find_name_data_n holds the found item.
		if (z_n.starts_with_b(key_s, "@")) { if (z_mt_n.program_c == 'F') { z_n.err_s = "bad (data name file-job @..) (" + s2_si + ")"; return false; } find_name_i = i; bool found_b = find_name_b(z_n.substring_s(key_s, 1), z_n.fix_a); i = find_name_i; item_n = find_name_data_n;
		// A ^ link yields I_ plus system_s, an underscore and the item's data; a plain @ name goes
		// to st_item.
		if (found_b) { if (link_sw == 1) { value_s = "I_" + z_n.system_s + "_" + item_n.data_s; stage = st_text; break; } stage = st_item; break; }
		// When CONTROL_IX[C_ERROR] is non-zero, a missing @ name gives empty text instead of
		// failing.
		if (CONTROL_IX[C_ERROR] != 0) { value_s = ""; stage = st_text; break; }
		// & names are searched in table_a. &.CODE is first widened with table_alias_s, so with
		// alias T it becomes &T.CODE.
		return set_data_err_b(s2_si); } if (z_n.starts_with_b(key_s, "&")) { find_name_i = i; bool found_b = find_name_b(!z_n.starts_with_b(key_s, "&.") ? key_s : "&" + table_alias_s + z_n.substring_s(key_s, 1), table_a); i = find_name_i; item_n = find_name_data_n;
		if (found_b) { stage = st_item; break; }
		// $ names read old data and are refused when program_c is 'T'. The value and type are
		// copied before the found test.
		return set_data_err_b(s2_si); } if (z_n.starts_with_b(key_s, "$")) { if (z_mt_n.program_c == 'T') { z_n.err_s = "bad (data name time-job $..) (" + s2_si + ")"; return false; } bool found_b = set_old_data_data_b(z_n.substring_s(key_s, 1)); value_s = set_data_data_s; type_c_ni.c = set_data_type_c;
		// Only $_SQL_COUNT, $_SQL_COLUMN and $_SQL_VALUE_<n> have a fallback; any other unknown $
		// name fails.
		if (found_b) { stage = st_text; break; } if (z_n.equal_b(key_s, "$_SQL_COUNT", "$_SQL_COLUMN") || z_n.starts_with_b(key_s, "$_SQL_VALUE_"))
			{
				// These are the defaults when no earlier program qualifies: 0 as a number for the
				// counts, and empty text for the value.
				if (z_n.equal_b(key_s, "$_SQL_COUNT", "$_SQL_COLUMN")) { value_s = "0"; stage = st_number; } else { value_s = ""; stage = st_text; }
				// The walk starts at the second-to-last entry of program_list_n.a and goes
				// backwards, skipping programs named NOT. The first program left answers, and the
				// loop stops.
				for (int prog_i = z_n.count(z_mt_n.program_list_n.a) - 2; 0 <= prog_i; prog_i--) { ii_program_l prog_n = (ii_program_l )z_n.get_n(z_mt_n.program_list_n.a, prog_i); if (z_n.equal_b(prog_n.program_s, "NOT")) { continue; } if (z_n.starts_with_b(key_s, "$_SQL_VALUE_"))
					{
						i = z_n.to_int(z_n.substring_s(key_s, 12), '-', 0, 1);
						// The number is parsed only when a program is inspected, so a bad number
						// fails only in that case.
						if (z_n.length(key_s) > 12 && z_n.return_b) { if (1 > i) { return set_data_err_b(s2_si); } } else { return set_data_err_b(s2_si); }
						if (z_n.count(prog_n.sql0_a) >= i) { i = i - 1; value_s = (string )z_n.get_n(prog_n.sql0_a, i); }
						// Applies the same row and column rule as _SQL_VALUE_ above, using that
						// program's sql0_a, column counts and data_a.
						i = 0 != prog_n.sql_column_cnt_ix[0] ? 1 + i % prog_n.sql_column_cnt_ix[0] : z_n.count(prog_n.data_a);
						if (z_n.count(prog_n.data_a) > i) { type_c_ni.c = z_n.get_c(((ii_data_l )z_n.get_n(prog_n.data_a, i)).type1_s, 0); } break;
					} else if (z_n.equal_b(key_s, "$_SQL_COUNT")) { value_s = "" + prog_n.sql_record_cnt_ix[0]; stage = st_number; break; } else if (z_n.equal_b(key_s, "$_SQL_COLUMN")) { value_s = "" + prog_n.sql_column_cnt_ix[0]; stage = st_number; break; } } break;
			} return set_data_err_b(s2_si); } if (z_n.starts_with_b(key_s, "#")) { if (z_mt_n.program_c == 'T' && z_n.sw_cgi == 0) { z_n.err_s = "bad (data name time-job #..) (" + s2_si + ")"; return false; } find_name_i = i; bool found_b = find_name_b(key_s, z_n.common_a); i = find_name_i; item_n = find_name_data_n;
		// A missing # name fails only when sw_ii is 1. ! keys are refused for time jobs and when
		// now_kind_s starts with STOP; otherwise they call get_keep and use the first sql_a value
		// only when sql_a holds exactly two entries and the second is empty. Any other key falls
		// to the cascade: a plain name is looked up in data_a, then set_a, then work_a, and fails
		// otherwise. The range and @ option then apply. Item options such as @TITLE fail through
		// set_data_err2_b when item_n is null, which is the case after text or number keys.
		if (found_b) { stage = st_item; break; } if (sw_ii == 1) { z_n.err_s = "not found (data name) (#" + s2_si + ")"; return false; } value_s = ""; stage = st_text; break; } if (z_n.starts_with_b(key_s, "!")) { if (z_mt_n.program_c == 'T') { z_n.err_s = "bad (data name time-job !..) (" + s2_si + ")"; return false; } if (z_n.starts_with_b(now_kind_s, "STOP")) { z_n.err_s = "bad (data name STOP.. !..) (" + s2_si + ")"; return false; } get_keep(z_n.substring_s(key_s, 1)); if (z_n.count(z_mt_n.sql_n.sql_a) == 2 && z_n.equal_b((string )z_n.get_n(z_mt_n.sql_n.sql_a, 1), "")) { value_s = (string )z_n.get_n(z_mt_n.sql_n.sql_a, 0); } else { value_s = ""; } stage = st_text; break; } break; } if (st_name >= stage)
		{ if (set_data_data_b(key_s, data_a)) { stage = st_set_data; } else if (set_data_data_b(key_s, set_a)) { stage = st_set_data; } else if (set_data_data_b(key_s, work_a)) { stage = st_set_data; } else { return set_data_err_b(s2_si); } } if (st_set_data >= stage) { item_n = set_data_data_n; value_s = set_data_data_s; type_c_ni.c = set_data_type_c; stage = st_value; } if (st_item >= stage) { value_s = item_n.data_s; type_c_ni.c = 1 <= z_n.length(item_n.type1_s) ? z_n.get_c(item_n.type1_s, 0) : ' '; stage = st_value; } if (st_number >= stage) { type_c_ni.c = '+'; } if (st_text >= stage) { item_n = null; } if (st_value >= stage) { if (from_ni.i == -1) { s_ni.s = value_s; } else { s_ni.s = z_n.set_unicode_s(value_s, from_ni.i, count_ni.i, unicode_sw); } if (!z_n.equal_b(option_s, "")) { if (z_n.equal_b(option_s, "@COUNT")) { s_ni.s = z_n.to_string_s(z_n.unicode_length(s_ni.s)); type_c_ni.c = '+'; } else if (z_n.equal_b(option_s, "@FORM_LENGTH")) { s_ni.s = z_n.to_string_s(z_n.form_length(s_ni.s)); type_c_ni.c = '+'; } else if (z_n.equal_b(option_s, "@LENGTH")) { s_ni.s = z_n.to_string_s(z_n.length(s_ni.s)); type_c_ni.c = '+'; } else if (z_n.equal_b(option_s, "@LOWER")) { s_ni.s = z_n.lower_s(s_ni.s); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@UPPER")) { s_ni.s = z_n.upper_s(s_ni.s); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@ARG")) { s_ni.s = z_n.arg_set_s(s_ni.s); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@CODE")) { s_ni.s = !z_n.equal_b(s_ni.s, "") ? "" + z_n.kind_code(z_n.get_c(s_ni.s, 0)) : "1"; type_c_ni.c = '+'; } else if (z_n.equal_b(option_s, "@CODE39")) { s_ni.s = z_n.code39_s(s_ni.s); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@DATE_GOOD")) { s_ni.s = z_n.date_good_s(s_ni.s, 0); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@DATETIME")) { s_ni.s = z_n.date_time_edit_s(s_ni.s, 2); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@DATETIME_GOOD")) { s_ni.s = z_n.date_time_good_s(s_ni.s); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@DIGIT11")) { s_ni.s = z_n.digit11_s(s_ni.s); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@EDIT_ERROR")) { z_mt_n.edit_b(s_ni, s_ni.s); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@FULL_SIZE")) { s_ni.s = z_n.full_size_s(s_ni.s); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@JAN")) { s_ni.s = z_n.jan_s(s_ni.s); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@NEXT")) { s_ni.s = z_n.next_s(s_ni.s); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@SPACE")) { string space_org_s = s_ni.s; s_ni.s = ""; { i = 0; for (; i < z_n.length(space_org_s); i++) { s_ni.s += ' ' <= z_n.get_c(space_org_s, i) ? z_n.get_c(space_org_s, i) : ' '; } } } else if (z_n.equal_b(option_s, "@SPACE_ERASE")) { s_ni.s = z_n.replace_s(s_ni.s, " ", ""); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@TRIM")) { s_ni.s = z_n.trim_s(s_ni.s); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@URL_DECODE")) { s_ni.s = z_n.url_decode_s(s_ni.s, url_encode_decode_s); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@URL_ENCODE")) { s_ni.s = z_n.url_encode_s(s_ni.s, url_encode_decode_s); type_c_ni.c = ' '; } else { if (item_n == null) { return set_data_err2_b(option_s); } if (z_n.equal_b(option_s, "@LENGTH0")) { s_ni.s = z_n.to_string_s(item_n.length0); type_c_ni.c = '+'; } else if (z_n.equal_b(option_s, "@LENGTH1")) { s_ni.s = z_n.to_string_s(item_n.length1); type_c_ni.c = '+'; } else if (z_n.equal_b(option_s, "@LENGTH2")) { s_ni.s = z_n.to_string_s(item_n.length2); type_c_ni.c = '+'; } else if (z_n.equal_b(option_s, "@MARK1")) { s_ni.s = z_n.to_string_s(item_n.mark1_c); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@MARK2")) { s_ni.s = z_n.to_string_s(item_n.mark2_c); type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@MARK3")) { s_ni.s = item_n.mark3_s; type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@MARK4")) { s_ni.s = item_n.mark4_s; type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@OLD")) { s_ni.s = item_n.data_save_s; type_c_ni.c = 1 <= z_n.length(item_n.type1_s) ? z_n.get_c(item_n.type1_s, 0) : ' '; } else if (z_n.equal_b(option_s, "@SELECT")) { s_ni.s = item_n.select_s; type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@TITLE")) { s_ni.s = item_n.title_s; type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@TYPE1")) { s_ni.s = item_n.type1_s; type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@TYPE2")) { s_ni.s = "" + item_n.type2_c; type_c_ni.c = ' '; } else if (z_n.equal_b(option_s, "@WHERE")) { s_ni.s = item_n.where_s; type_c_ni.c = ' '; } else { return set_data_err2_b(option_s); } } } } if (like_sw == 0) { return true; } s_ni.s = all_s + like_s + (!z_n.equal_b(quote_s, "'") ? "" : z_mt_n.db_n.n_s) + quote_s + prefix_s + (!z_n.equal_b(quote_s, "") || !z_n.equal_b(s_ni.s, "") ? "" : "0") + s_ni.s + suffix_s + quote_s; return true;
	}
}
