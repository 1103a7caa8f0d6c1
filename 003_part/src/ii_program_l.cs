/*
 * Resolves one name or expression from a job's text into a value string and a one-character type
 * code, most results being SQL fragments or values from shared settings. The input is tried in
 * turn as a quoted literal, a number or hex code, a reserved underscore name, a function-style
 * call, a comparison form, a prefixed lookup (^, @, &, $, #, !) and finally a plain data name.
 * Each path sets a stage code, and a cascade of stages then fills in the value, the type and the
 * row object. An optional bracket slice and @-suffix transform follow. Fields such as where_and_s,
 * order_by_s, group_by_s, continue_s, o_into_s and o_sql_s carry state from one call to the next.
 */
using System;

public partial class ii_program_l
{
	/// <summary>
	/// Joins s1_si and s2_si into one expression, writes its value to s_ni.s and its type code to
	/// type_c_ni.c, and returns true. On failure it returns false with z_n.err_s set, or the result
	/// of set_data_err_b or set_data_err2_b. Type codes set here are ' ' for text, '-' for numeric
	/// literals, '+' for SQL-coded names and for length or count suffixes, or the first character
	/// of a data item's type1_s. sw_ii matters only for '#' names: with 1 an unknown name is an
	/// error, otherwise it gives an empty value.
	/// </summary>
	bool get_data_b (ii_zz_l s_ni, ii_zz_l type_c_ni, string s1_si, string s2_si, int sw_ii)
	{
		string a;
		
		a = s1_si + s2_si;
		
		// Both outputs are reset first, so every early return, including the empty-input one,
		// leaves defined values; the type stays ' ' unless a later path sets it.
		s_ni.s = "";
		type_c_ni.c = ' ';
		
		// data_lp is the data item behind the result. It ends up set only when a lookup resolves
		// to an item, and it is nulled for reserved and function names so that suffixes reading
		// item fields can reject them.
		ii_data_l data_lp = new ii_data_l ();
		
		// i1_l and i2_l receive the two numbers of a NAME[x;y] slice; -1 means no slice, which the
		// output step checks before calling set_unicode_s.
		ii_zz_l i1_l = new ii_zz_l ();
		ii_zz_l i2_l = new ii_zz_l ();
		
		
		i1_l.i = -1;
		i2_l.i = -1;
		int    i = 0;
		// sw3_i is handed to set_unicode_s as its last argument; a doubled ';' inside the brackets
		// clears it to 0.
		int    sw3_i = 1;
		
		string command3_s = "";
		string name3_s = "";
		
		string command_s;
		
		// Bracket scan state: name_position_l is the scan position in a, name_length_l receives
		// each parsed piece, and name_close_l the character that ended it.
		ii_zz_l name_position_l =new ii_zz_l ();
		ii_zz_l name_length_l   =new ii_zz_l ();
		ii_zz_l name_close_l    =new ii_zz_l ();
		
		
		// option_like_i decides how much of the column name a comparison form keeps: -5 uses the
		// whole aliased name, 0 is turned into the position of the last '.' so only the part after
		// it stays, and -9 drops the name altogether.
		int    option_like_i = -5;
		string form_s = "";
		string arg00_s = "";
		string like_esc_s = "";
		string join_s = "";
		
		string tmp_s;
		string s_2;
		
		bool   find_name_sw_b;
		
		// An empty expression is a valid empty value, not an error.
		if (z_n.equal_b (a, ""))
		{
			s_ni.s = "";
			return true;
		}
		
		// A single-quoted literal is returned without its quotes and with doubled quotes
		// collapsed: 'it''s' gives it's. The length test keeps a lone quote character from
		// counting as both opener and closer.
		if (z_n.length (a) > 1 && '\'' == z_n.get_c (a, 0) && '\'' == z_n.get_c (a, z_n.length (a) - 1))
		{
			s_ni.s = z_n.replace_s (z_n.substring_s (a, 1, z_n.length (a) - 2), "''", "'");
			return true;
		}
		
		// Names are matched in upper case; the original a is kept for literals and for the bracket
		// scan, so positions found in a refer to the untrimmed text.
		command_s = z_n.trim_s (z_n.upper_s (a));
		
		// Stage codes in the order the later blocks test them. Each block runs when command_ii is
		// at or below its code and then raises it, so a name classified early skips work meant for
		// less resolved names: 0 and ASSIGN still need the name search, JOB a data lookup, NOT
		// copying of the lookup outputs, SUBSTR reading data_lp, SQL a '+' type, WORK dropping
		// data_lp, and NAME the output step. MINUS lies above NAME and bypasses all of them.
		int	COMMAND_ASSIGN			= 1;
		int COMMAND_ASSIGN_JOB		= 2;
		int COMMAND_ASSIGN_NOT		= 3;
		int COMMAND_ASSIGN_SUBSTR	= 4;
		int COMMAND_ASSIGN_SQL		= 5;
		int COMMAND_ASSIGN_WORK		= 6;
		int COMMAND_ASSIGN_NAME		= 7;
		int COMMAND_ASSIGN_MINUS	= 8;
		
		int command_ii = 0;
		
		// A '[' after the first character starts a slice form such as NAME[3;5]; index 0 is
		// excluded, so text beginning with '[' is not parsed this way. The loop body runs once and
		// leaves by break.
		if (0 < (name_position_l.i = z_n.index (a, '[')))
		{
			while (true)
			{
				command_s = z_n.upper_s (z_n.trim_s (z_n.substring_s (a, 0, name_position_l.i)));
				name_position_l.i++;
				
				// A name made only of whitespace before '[' leaves nothing; then the whole text is
				// used as the name and no slice is taken.
				if (z_n.equal_b (command_s, ""))
				{
					command_s = z_n.trim_s (z_n.upper_s (a));
					name_position_l.i = 0;
					
					break;
				}
				// word_b is asked to stop at ';' or ']' and reports the stop character in
				// name_close_l.c, which decides whether a second number follows.
				if (false == z_n.word_b (name_length_l, name_position_l, name_close_l, a, ";]", 1))
				{
					return false;
				}
				if (';' == name_close_l.c)
				{
					// Characters below space after the ';' are skipped; a second ';' right after
					// them clears sw3_i, so NAME[2;;4] differs from NAME[2;4] only in that flag.
					while (true)
					{
						if (z_n.length (a) > name_position_l.i && ' ' > z_n.get_c (a, name_position_l.i))
						{
							name_position_l.i++;
						}
						else
						{
							break;
						}
					}
					if (z_n.length (a) > name_position_l.i && ';' == z_n.get_c (a, name_position_l.i))
					{
						sw3_i = 0;
						name_position_l.i++;
					}
				}
				// compute_b evaluates the first piece into i1_l.i; a result of 0 is rejected as a
				// bad position.
				if (false == compute_b (i1_l, name_length_l.s))
				{
					return false;
				}
				if (0 == i1_l.i)
				{
					z_n.err_s = "bad (position) (" + name_length_l.s + ") ";
					return false;
				}
				// Only a ';' separator brings a second number; without one i2_l.i stays -1 when
				// passed to set_unicode_s.
				if (';' == name_close_l.c)
				{
					if (false == z_n.word_b (name_length_l, name_position_l, name_close_l, a, "]", 1))
					{
						return false;
					}
					if (false == compute_b (i2_l, name_length_l.s))
					{
						return false;
					}
				}
				
				// The name before '[' now goes through the normal name search, with the slice kept
				// for the output step.
				command_ii = COMMAND_ASSIGN;
				break;
			}
		}
		// Number and hex literals are tried only when no slice form was found.
		if (0 == command_ii)
		{
			int end_ii = 0;
			
			while (true)
			{
				// Text that to_decimal_d or to_double_o accepts, as reported by z_n.return_b, is
				// returned unchanged from a with type '-', and the MINUS code skips every later
				// stage.
				z_n.to_decimal_d (a, '-', z_n.decimal_d (0), 0);
				if (z_n.return_b)
				{
					s_ni.s = a;
					type_c_ni.c = '-';
					
					command_ii = COMMAND_ASSIGN_MINUS;
					break;
				}
				
				z_n.to_double_o (a, 0.0, 0);
				if (z_n.return_b)
				{
					s_ni.s = a;
					type_c_ni.c = '-';
					
					command_ii = COMMAND_ASSIGN_MINUS;
					break;
				}
				
				// A hex form 0X plus one to four digits gives one character by code: 0X41 gives
				// 4*16+1 = 65. The length limit of 6 keeps the value within char range, and the
				// scan stops at the first non-hex character, so only leading digits count. The
				// type stays ' '.
				tmp_s = z_n.upper_s (a);
				if
				(
					z_n.starts_with_b (tmp_s, "0X") &&
					3 <= z_n.length (tmp_s) &&
					6 >= z_n.length (tmp_s)
				)
				{
					end_ii = 0;
					for (i = 2; z_n.length (tmp_s) > i; i++)
					{
						if (- 1 == z_n.hex (z_n.get_c (tmp_s, i)))
						{
							break;
						}
						end_ii = end_ii * 16 + z_n.hex (z_n.get_c (tmp_s, i));
					}
					
					s_ni.s = z_n.to_string_s ((char) end_ii);
					
					command_ii = COMMAND_ASSIGN_MINUS;
					break;
				}
				
				break;
			}
		}
		
		
		// Main classification pass for stage 0 or ASSIGN; it runs at most once, every path inside
		// ending in break or return.
		while (COMMAND_ASSIGN >= command_ii)
		{
			bool sw_at_b = true;
			
			// A trailing @-suffix such as NAME@LENGTH is split off into name3_s for the output
			// step. The search starts at index 1 so a leading '@' lookup prefix is kept, and names
			// of two characters or fewer are never split. With a slice the suffix must stand
			// before '[', since only that part is in command_s.
			if (z_n.length (command_s) > 2)
			{
				i = z_n.index (command_s, '@', 1);
				sw_at_b = -1 == i;
			}
			
			if ( ! sw_at_b)
			{
				name3_s = z_n.upper_s (z_n.substring_s (command_s, i));
				command_s = z_n.upper_s (z_n.substring_s (command_s, 0, i));
			}
			
			// Reserved underscore names. The switch handles exact names, taking values from
			// program fields, shared settings or database-specific fragments; SQL-coded cases are
			// later typed '+', WORK-coded ones keep the type as set here.
			if (z_n.starts_with_b (command_s, "_"))
			{
				switch (command_s)
				{
				case "_":
					command3_s = " ";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_A":
					command3_s = "@";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_AND_SPACE":
					// _AND_SPACE gives nothing when and_space_s is empty, otherwise AND(
					// and_space_s ) with a leading space.
					command3_s = z_n.equal_b (and_space_s, "") ? "" : " AND(" + and_space_s + ")";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_ARG":
					command3_s = arg_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_C":
					command3_s = z_mt_n.db_n.c_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CGI_INFO":
					command3_s = z_n.cgi_info_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CGI_INFO_BEGIN":
					command3_s = z_n.cgi_info_begin_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CGI_INFO_JOB":
					command3_s = z_n.cgi_info_job_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CGI_INFO_END":
					command3_s = z_n.cgi_info_end_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CHECK_TYPE":
					command3_s = z_mt_n.db_n.CHECK_TYPE_S;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CHECK1_TYPE":
					command3_s = z_mt_n.db_n.CHECK_TYPE_S;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CHECK2_TYPE1":
					command3_s = z_n.CHECK2_TYPE1_CHAR_S + "," + z_n.CHECK2_TYPE1_NCHAR_S + "," + z_n.CHECK2_TYPE1_DECIMAL_S + "," + z_n.CHECK2_TYPE1_DATETIME_S + "," + z_n.CHECK2_TYPE1_FLOAT_S;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CHECK2_TYPE1_CHAR":
					command3_s = z_n.CHECK2_TYPE1_CHAR_S;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CHECK2_TYPE1_NCHAR":
					command3_s = z_n.CHECK2_TYPE1_NCHAR_S;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CHECK2_TYPE1_DECIMAL":
					command3_s = z_n.CHECK2_TYPE1_DECIMAL_S;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CHECK2_TYPE1_FLOAT":
					command3_s = z_n.CHECK2_TYPE1_FLOAT_S;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CHECK2_TYPE1_DATETIME":
					command3_s = z_n.CHECK2_TYPE1_DATETIME_S;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CHECK2_TYPE1_INT":
					command3_s = z_n.CHECK2_TYPE1_INT_S;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CHECK2_TYPE2_CHAR":
					command3_s = z_n.CHECK2_TYPE2_CHAR_S;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CHECK2_TYPE2_NCHAR":
					command3_s = z_n.CHECK2_TYPE2_NCHAR_S;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CHECK2_TYPE2_DECIMAL":
					command3_s = z_n.CHECK2_TYPE2_DECIMAL_S;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_(C":
				case "_C(":
				case "_CL":
					command3_s = z_mt_n.db_n.cl_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CODE":
					command3_s = code_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CODE39":
					command3_s = code39_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_COMPUTER":
					command3_s = z_n.replace_s (z_n.upper_s (z_n.machine_name_s ()), '-', '_');
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_COMPUTER_NAME":
					command3_s = z_n.upper_s (z_n.machine_name_s ());
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_COUNTER":
					// _COUNTER takes both value and type from entry 0 of common_a; being
					// WORK-coded, that type is not replaced by '+'.
					command3_s = ((ii_data_l) z_n.get_n (z_n.common_a, 0)).data_s;
					type_c_ni.c = z_n.get_c (((ii_data_l) z_n.get_n (z_n.common_a, 0)).type1_s, 0);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_)C":
				case "_C)":
				case "_CR":
					command3_s = z_mt_n.db_n.cr_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CURSOR_BEGIN":
					command3_s = z_mt_n.db_n.cursor_begin9_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CURSOR_CURSOR":
					command3_s = z_mt_n.db_n.cursor_cursor_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CURSOR_END":
					command3_s = z_mt_n.db_n.cursor_end0_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CURSOR_FETCH":
					command3_s = z_mt_n.db_n.cursor_fetch_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CURSOR_LOOP":
					command3_s = z_mt_n.db_n.cursor_loop_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CURSOR_START":
					command3_s = z_mt_n.db_n.cursor_start_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_CURSOR_STOP":
					command3_s = z_mt_n.db_n.cursor_stop_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_DATE":
					command3_s = date_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_DATE_GOOD":
					command3_s = date_good_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_DATETIME":
					command3_s = date_time_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_DATETIME_GOOD":
					command3_s = date_time_good_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_DIGIT11":
					command3_s = digit11_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_DB":
					command3_s = "" + z_n.db_c;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_DB_ERROR":
					command3_s = z_n.db_error_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_DB_HEADER":
					// _DB_HEADER gives only the first character of real_test_s for db_c 'D';
					// otherwise I, a separator, system_s, a separator and that character, the
					// separator being _ for 'I' and user_sep_s for others. With system_s S1 and
					// real_test_s TEST on 'I' this is I_S1_T; on 'P' the result is lowercased.
					command3_s = ('D' == z_n.db_c ? "" : "I" + ('I' == z_n.db_c ? "_" : z_mt_n.db_n.user_sep_s) + z_n.system_s + ('I' == z_n.db_c ? "_" : z_mt_n.db_n.user_sep_s)) + z_n.substring_s (z_n.real_test_s, 0, 1);
					if ('P' == z_n.db_c)
					{
						command3_s = z_n.lower_s (command3_s);
					}
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_DB_I_ERROR":
					command3_s = z_n.db_i_error_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_DB_SOFT":
					command3_s = z_n.db_soft_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_DRIVES":
					command3_s = z_n.drives_s();
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_E":
					command3_s = z_mt_n.db_n.e_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_EC":
					command3_s = z_mt_n.db_n.ec_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_EDIT":
					command3_s = edit_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_EDIT_ERROR":
					command3_s = edit_error_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_ENVIRONMENT":
					command3_s = environment_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_ERROR":
					command3_s = z_n.err_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_EXE_NAME":
					command3_s = z_n.exe_name_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_EXE_OPTION":
					command3_s = z_n.exe_option_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_EXE_PARAM":
					command3_s = z_n.exe_param_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_EXE_PATH":
					command3_s = z_n.exe_path_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_FIND_CHAR":
					command3_s = find_char_s;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_FIND_CHAR_NOT":
					command3_s = find_char_not_s;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_FIND_CHAR_LAST":
					command3_s = find_char_last_s;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_FIND_CHAR_LAST_NOT":
					command3_s = find_char_last_not_s;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_FIND_COUNT":
					command3_s = find_count_s;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_FIND_REPEAT":
					command3_s = find_repeat_s;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_FIND_STRING":
					command3_s = find_string_s;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_FIND_STRING_NOT":
					command3_s = find_string_not_s;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_FIND_STRING_LAST":
					command3_s = find_string_last_s;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_FIND_STRING_LAST_NOT":
					command3_s = find_string_last_not_s;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_FOR":
					command3_s = z_mt_n.db_n.for_s;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_FROM":
					command3_s = z_mt_n.db_n.from_s;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_PART":
					command3_s = z_n.part_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PI":
					command3_s = "3.14159265358979";
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SETUP":
					command3_s = z_n.setup_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SPACE":
					command3_s = space_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SPACE_ERASE":
					command3_s = space_erase_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SQL":
					command3_s = z_n.sql_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SQL_FILE":
					command3_s = z_n.job_s + z_n.hh_s + z_n.mm_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SQL_FILE_COUNT":
					command3_s = "" + file_record_cnt;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SQL_FILE_COLUMN":
					command3_s = "" + file_column_cnt;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SQL_OLD":
					command3_s = z_n.sql_old_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_FRAMEWORK":
					command3_s = "" + z_n.FRAMEWORK_C;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_FROM_WORK":
					command3_s = "";
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_FROM_COUNT":
					command3_s = "" + z_n.count (join_a);
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_FROM_DUAL":
					command3_s = z_n.replace_s (z_mt_n.db_n.from_dual_s, "*", z_n.system_s + z_n.substring_s (z_n.real_test_s, 0, 1));
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_FULL_SIZE":
					command3_s = full_size_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_FUNC_BEGIN":
					command3_s = z_mt_n.db_n.func_begin_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_FUNC_END":
					command3_s = z_mt_n.db_n.func_end_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_FUNC_RETURNS":
					command3_s = z_mt_n.db_n.func_returns_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_HAVING":
					command3_s = having_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_HHMM":
					command3_s = z_n.hh_s + z_n.mm_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_ICHART":
				case "_IPRINT":
					// _ICHART and _IPRINT build an executable path from the bin path, the name
					// without its leading underscore, os_c, FRAMEWORK_C and .EXE.
					command3_s = z_n.get_bin_path_s() + z_n.substring_s (command_s, 1) + z_n.os_c + z_n.FRAMEWORK_C + ".EXE";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_ICHART2":
				case "_IPRINT2":
					command3_s = "";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_INP_OUT":
					command3_s = z_n.inp_out_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_INSTANCE":
					command3_s = z_n.instance_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_I":
					command3_s = z_n.get_bin_path_s();
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_IDB_L":
					command3_s = z_n.lower_s ("I_" + z_n.system_s + "_" + z_n.real_test_s);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_IV":
					command3_s = z_n.iv_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_JAN":
					command3_s = jan_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_JOB":
					command3_s = z_n.job_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_JOB_CGI":
					command3_s = z_n.job_cgi_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_JOB_NAME":
					command3_s = z_n.job_name_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_JOB_PART":
					command3_s = job_part_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_JOB_PERMISSION":
					command3_s = job_permission_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_JSON":
					// _JSON and _XML report the xml_json value of the last entry in json_a or
					// xml_a, or 0 when the list is empty.
					command3_s = z_n.count (json_a) == 0 ? "0" : "" + ((ii_xml_json_l) z_n.get_n (json_a, z_n.count (json_a) - 1)).xml_json;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SQL_PERMISSION":
					command3_s = sql_permission_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_L":
					command3_s = "{";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_LANG":
					command3_s = z_n.lang_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_LANG_SYSTEM":
					command3_s = z_n.lang_system_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_LOCK1":
					command3_s = z_mt_n.db_n.lock1_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_LOCK2":
					command3_s = z_mt_n.db_n.lock2_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_LOGIN_ID":
					command3_s = login_id_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_LOGIN_ID_ADMIN":
					command3_s = z_mt_n.db_n.admin_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_LOWER":
					command3_s = lower_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_M":
				case "_MM":
				case "_MX":
					// _M, _MM and _MX pass real_test_s and an empty inp/out argument to _pmx_s,
					// with job_permission_s and job_part_s as the last two arguments.
					command3_s = _pmx_s (command_s, z_n.real_test_s, "", job_permission_s, job_part_s);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_M_REAL":
				case "_M_TEST":
					// _M_REAL and _M_TEST pass characters 3-6 (REAL or TEST) instead of
					// real_test_s; the _MM forms below take characters 4-7 for the extra M.
					command3_s = _pmx_s (command_s, z_n.substring_s (command_s, 3, 4), "", job_permission_s, job_part_s);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_MM_REAL":
				case "_MM_TEST":
					command3_s = _pmx_s (command_s, z_n.substring_s (command_s, 4, 4), "", job_permission_s, job_part_s);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_MENU_KIND":
					command3_s = z_n.menu_kind_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_MENU_PERMISSION":
					command3_s = z_n.menu_permission_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_MENU_SECURITY":
					command3_s = z_n.menu_security_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_N":
					command3_s = z_mt_n.db_n.n_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_NEXT":
					command3_s = next_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_NEW_LINE":
					command3_s = z_n.new_line_s();
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_NOW_DATE":
					command3_s = z_mt_n.db_n.now_date_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_NOW0":
					command3_s = z_mt_n.db_n.now0_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_NOW8":
					command3_s = z_mt_n.db_n.now8_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_NOW17":
					command3_s = z_mt_n.db_n.now17_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O":
					command3_s = o_o_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_INSERT":
				case "_O_INSERT2":
				case "_O_UPDATE_ADD":
				case "_O_UPDATE_ADD2":
				case "_O_UPDATE_CHANGE":
				case "_O_UPD_CHA":
				case "_O_UPDATE_CHANGE2":
				case "_O_UPD_CHA2":
					// The argument-free _O_INSERT and update names call o_insert_update_s with the
					// name as it stands; the bracketed forms further down fill o_insert_update_sx
					// before making the same call.
					command3_s = o_insert_update_s (command_s);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_DATA":
					command3_s = z_mt_n.db_n.o_data_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_DATA_SQL":
					command3_s = z_mt_n.db_n.o_data_sql_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_DEFAULT":
					command3_s = z_mt_n.db_n.o_default_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_ELSE":
					command3_s = z_mt_n.db_n.o_end_s + "  ELSE BEGIN ";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_END":
					command3_s = z_mt_n.db_n.o_end_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_END_IF":
					command3_s = z_mt_n.db_n.o_end_if_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_EQUAL":
					command3_s = z_mt_n.db_n.o_equal_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_FD":
					command3_s = z_mt_n.db_n.o_fd_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_FROM":
					command3_s = z_mt_n.db_n.o_from_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_FS":
					command3_s = z_mt_n.db_n.o_fs_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_IF":
					command3_s = z_mt_n.db_n.o_if_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_IF_END":
					command3_s = z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_IN1":
					command3_s = z_mt_n.db_n.o_in1_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_IN2":
					command3_s = z_mt_n.db_n.o_in2_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_INTO":
					command3_s = o_into_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_NEW":
					command3_s = z_mt_n.db_n.o_new_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_OLD":
					command3_s = z_mt_n.db_n.o_old_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_DECLARE":
					command3_s = z_mt_n.db_n.o_declare_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_SET":
					command3_s = z_mt_n.db_n.o_set_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_SQL":
					command3_s = o_sql_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_THEN":
					command3_s = z_mt_n.db_n.o_then_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_WD":
					command3_s = z_mt_n.db_n.o_wd_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_WHERE":
					// _O_WHERE adds the Z_CANCEL condition to o_where_s, while _O_WHERE2 returns
					// o_where_s alone.
					command3_s = o_where_s + " AND Z_CANCEL=' '";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_WHERE2":
					command3_s = o_where_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_O_WS":
					command3_s = z_mt_n.db_n.o_ws_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_OBJECT_AS":
					command3_s = z_mt_n.db_n.object_as_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_OBJECT_BEGIN":
					command3_s = z_mt_n.db_n.object_begin_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_OBJECT_END":
					command3_s = z_mt_n.db_n.object_end_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_OBJECT_MAIN":
					command3_s = z_mt_n.db_n.object_main_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_ORDER_COUNT":
					// _ORDER_COUNT falls back to count(data_a) - 1 when order_count is 0; the
					// minus one matches the numbered forms, which never address entry 0.
					command3_s = "" + (order_count == 0 ? z_n.count (data_a) - 1 : order_count);
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_OS":
					command3_s = "" + z_n.os_c;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_OS_DRIVE":
					command3_s = z_n.os_drive_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_OS_VERSION":
					command3_s = z_n.os_ver_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_P":
					command3_s = z_n.dir_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PASS_DAY":
					// _PASS_DAY returns characters 6-7 of pass_date_s, or nothing when that date
					// is empty.
					command3_s = z_n.equal_b (z_mt_n.pass_date_s, "") ? "" : z_n.substring_s (z_mt_n.pass_date_s, 6, 2);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PASSWORD":
					command3_s = z_n.password_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PASSWORD64_CHECK":
					command3_s = z_n.password64_check_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PASSWORD_LINK":
					command3_s = z_n.password_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PAGE_SW":
					command3_s = z_n.page_sw_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PATH":
					command3_s = z_n.get_tmp_path_s ("");
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PERMISSION":
					// The person and security names need sw_security_b; before it is set they fail
					// with a not ready error.
					if (false == sw_security_b)
					{
						z_n.err_s = "not ready (" + command_s + ")";
						return false;
					}
					command3_s = z_n.person_permission_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PERSON":
					if (false == sw_security_b)
					{
						z_n.err_s = "not ready (" + command_s + ")";
						return false;
					}
					command3_s = z_n.person_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SECURITY":
					if (false == sw_security_b)
					{
						z_n.err_s = "not ready (" + command_s + ")";
						return false;
					}
					command3_s = z_n.person_security_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PERSON_NAME":
					if (false == sw_security_b)
					{
						z_n.err_s = "not ready (" + command_s + ")";
						return false;
					}
					command3_s = z_n.person_name_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PP":
					command3_s = z_n.menu_permission_s + z_n.part_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PP1":
					command3_s = z_n.menu_permission_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PP2":
					command3_s = z_n.part_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PROC":
					command3_s = z_mt_n.db_n.proc_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PROC_L":
					command3_s = z_mt_n.db_n.proc_l_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PROC_R":
					command3_s = z_mt_n.db_n.proc_r_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PROGRAM_COUNT":
					command3_s = "" + sql_record_cnt_ix[3];
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_PROGRAM_NO":
					command3_s = "" + z_n.count (z_mt_n.program_list_n.a);
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_Q":
					command3_s = "?";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_R":
					command3_s = "}";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_RAND()":
					command3_s = z_mt_n.db_n.cast_oracle1_s + z_mt_n.db_n.rand_s + z_mt_n.db_n.cast_oracle2_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_RANDOM":
					command3_s = z_mt_n.random_s (random_i);
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_READ_DATA":
					command3_s = program_read_data_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_READ1_DATA":
					command3_s = read_nx [0].read_data_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_READ2_DATA":
					command3_s = read_nx [1].read_data_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_REAL_TEST":
					command3_s = z_n.real_test_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_REAL_TEST_L":
					command3_s = z_n.lower_s (z_n.real_test_s);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_RECEIVE_LANG":
					command3_s = z_n.receive_lang_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_RECEIVE_SYSTEM":
					command3_s = z_n.receive_system_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_RECEIVE_JOB":
					command3_s = z_n.receive_job_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_RECEIVE_PERSON":
					command3_s = z_n.receive_person_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_RECEIVE_COMPUTER_NAME":
					command3_s = z_n.receive_computer_name_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_RECEIVE":
					command3_s = z_n.receive_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_RECEIVE_SW":
					command3_s = z_n.receive_sw_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_REGISTRY":
					command3_s = z_n.registry_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_REPEAT":
					command3_s = z_mt_n.db_n.repeat_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_S":
					command3_s = "#";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_PERSON_ADMIN":
					if (false == sw_security_b)
					{
						z_n.err_s = "not ready (" + command_s + ")";
						return false;
					}
					// _PERSON_ADMIN returns person_security_s when it is PERSON or ADMIN and
					// menu_permission_s is ZZZZ or equals person_permission_s, or when it is
					// GUEST; any other case gives an empty value.
					if ((z_n.equal_b (z_n.person_security_s, "PERSON",  "ADMIN") && z_n.equal_b (z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s)) || z_n.equal_b (z_n.person_security_s, "GUEST"))
					{
						command3_s = z_n.person_security_s;
					}
					else
					{
						command3_s = "";
					}
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SERVER":
					command3_s = z_n.replace_s (z_n.server_name_s, '-', '_');
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SERVER_NAME":
					command3_s = z_n.server_name_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SET":
					command3_s = z_n.set_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SET1":
					// _SET1 and _SET2 turn a null setting into an empty string.
					command3_s = z_mt_n.db_n.set1_s == null ? "" : z_mt_n.db_n.set1_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SET2":
					command3_s = z_mt_n.db_n.set2_s == null ? "" : z_mt_n.db_n.set2_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SPLIT_COUNT":
					command3_s = "" + z_n.split_count;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SPLIT_CHAR_COUNT":
					command3_s = "" + split_char_count;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SPLIT_FORM_COUNT":
					command3_s = "" + split_form_count;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SQL_1_UPDATE":
					command3_s = "" + z_n.db_record_cnt;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SQL_CHAR_SET":
					command3_s = z_mt_n.db_n.sql_char_set_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SQL_COUNT":
					command3_s = "" + sql_record_cnt_ix [0];
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SQL_COUNT_123":
					command3_s = "" + z_n.sql_count_123;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SQL_COLUMN":
					command3_s = "" + sql_column_cnt_ix [0];
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SQL_DATETIME":
					command3_s = z_mt_n.db_n.sql_date_time_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SQL_LENGTH":
					command3_s = z_mt_n.db_n.sql_length_s;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SQL_NCHAR":
					command3_s = z_mt_n.db_n.sql_nchar_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SQL_NULL":
					command3_s = z_mt_n.db_n.sql_null_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SQL_NVARCHAR":
					command3_s = z_mt_n.db_n.sql_nvarchar_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SQL_REPEAT_COUNT":
					command3_s = "" + sql_record_cnt_ix [5];
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SQL_REPEAT_COLUMN":
					command3_s = "" + sql_column_cnt_ix [5];
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SQL_SET_COUNT":
					command3_s = "" + sql_record_cnt_ix [4];
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SQL_SET_COLUMN":
					command3_s = "" + sql_column_cnt_ix [4];
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SQL_VARCHAR":
					command3_s = z_mt_n.db_n.sql_varchar_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SQL1_COUNT":
					command3_s = "" + sql_record_cnt_ix [1];
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SQL1_COLUMN":
					command3_s = "" + sql_column_cnt_ix [1];
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SQL2_COUNT":
					command3_s = "" + sql_record_cnt_ix [2];
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_SQL2_COLUMN":
					command3_s = "" + sql_column_cnt_ix [2];
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_START":
					// _START reads entry 0 of data_a, the one entry the numbered forms (_1, _NAME1
					// and so on) cannot reach because they require an index of at least 1.
					command3_s = ((ii_data_l) z_n.get_n (data_a, 0)).data_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_STRING_0_9":
					command3_s = "0123456789";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_STRING_A_Z":
					command3_s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SUBSTR":
					command3_s = z_mt_n.db_n.substr_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SYSTEM":
					command3_s = z_n.system_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SYSTEM_L":
					command3_s = z_n.lower_s (z_n.system_s);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_SYSTEM_NAME":
					command3_s = z_n.system_name_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_T":
					command3_s = table_alias_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_TILDE":
					command3_s = "~";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_TT":
					command3_s = "~~";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_TABLE":
					// _TABLE fails when table_s is empty; otherwise table_s goes through edit_b,
					// with name_length_l reused as the output holder.
					if (z_n.equal_b (table_s, ""))
					{
						return set_data_err_b (s2_si);
					}
					z_mt_n.edit_b (name_length_l, table_s);
					command3_s = name_length_l.s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_TIMEOUT_CONNECT":
					command3_s = "" + z_n.timeout_connect;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_TIMEOUT_SQL":
					command3_s = "" + z_n.timeout_sql;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_TMP":
					command3_s = z_n.get_tmp_path_s (z_n.dir_s) ?? "";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_TODAY":
					command3_s = z_mt_n.sql_n.sql_date_s();
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_TODAY_CLIENT":
					// _TODAY_CLIENT and _TODAY_TIME_CLIENT format date_time_now_s and cut it to 8
					// and 17 characters, while _TODAY and _TODAY_TIME come from sql_n.
					command3_s = z_n.substring_s (z_n.date_time_s (z_n.date_time_now_s (), 0), 0, 8);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_TODAY_TIME":
					command3_s = z_mt_n.sql_n.sql_time_s();
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_TODAY_TIME_CLIENT":
					command3_s = z_n.substring_s (z_n.date_time_s (z_n.date_time_now_s (), 0), 0, 17);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_TRIM":
					command3_s = z_n.trim_trim_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_UPPER":
					command3_s = upper_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_URL":
					command3_s = url_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_URL_DECODE":
					command3_s = url_decode_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_URL_ENCODE":
					command3_s = url_encode_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_USER":
					command3_s = z_n.user_name_s();
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_USER_DOMAIN":
					command3_s = System.Environment.UserDomainName;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_UTF8_GET":
					command3_s = z_n.to_string_s (z_mt_n.db_n.utf8_get);
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_UTF8_SET":
					command3_s = z_n.to_string_s (z_mt_n.db_n.utf8_set);
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_VARIABLE":
					command3_s = variable_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_VERSION1":
					command3_s = "" + ii_version_l.VERSION1;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_VERSION2":
					command3_s = "" + ii_version_l.VERSION2;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_W":
				case "_WW":
				case "_WX":
					command3_s = _pmx_s (command_s, z_n.real_test_s, z_n.inp_out_s, job_permission_s, job_part_s);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_W_I":
				case "_W_INP":
				case "_W_O":
				case "_W_OUT":
					// _W_I and _W_INP pass I, _W_O and _W_OUT pass O, taken from character 3. The
					// REAL/TEST forms below take characters 3-6 and then character 8, so
					// _W_REAL_INP gives REAL and I.
					command3_s = _pmx_s (command_s, z_n.real_test_s, z_n.substring_s (command_s, 3, 1), job_permission_s, job_part_s);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_W_REAL":
				case "_W_TEST":
					command3_s = _pmx_s (command_s, z_n.substring_s (command_s, 3, 4), z_n.inp_out_s, job_permission_s, job_part_s);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_W_REAL_I":
				case "_W_REAL_INP":
				case "_W_REAL_O":
				case "_W_REAL_OUT":
				case "_W_TEST_I":
				case "_W_TEST_INP":
				case "_W_TEST_O":
				case "_W_TEST_OUT":
					command3_s = _pmx_s (command_s, z_n.substring_s (command_s, 3, 4), z_n.substring_s (command_s, 8, 1), job_permission_s, job_part_s);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_WW_I":
				case "_WW_INP":
				case "_WW_O":
				case "_WW_OUT":
					// The _WW forms shift every offset by one for the extra W: _WW_TEST_OUT gives
					// TEST from characters 4-7 and O from character 9.
					command3_s = _pmx_s (command_s, z_n.real_test_s, z_n.substring_s (command_s, 4, 1), job_permission_s, job_part_s);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_WW_REAL":
				case "_WW_TEST":
					command3_s = _pmx_s (command_s, z_n.substring_s (command_s, 4, 4), z_n.inp_out_s, job_permission_s, job_part_s);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_WW_REAL_I":
				case "_WW_REAL_INP":
				case "_WW_REAL_O":
				case "_WW_REAL_OUT":
				case "_WW_TEST_I":
				case "_WW_TEST_INP":
				case "_WW_TEST_O":
				case "_WW_TEST_OUT":
					command3_s = _pmx_s (command_s, z_n.substring_s (command_s, 4, 4), z_n.substring_s (command_s, 9, 1), job_permission_s, job_part_s);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				// _WHERE_AND returns the current connector and switches it to AND, so after
				// _WHERE## or _WHERE1 set it to WHERE, the first use gives WHERE and later ones
				// AND.
				case "_WHERE_AND":
					command3_s = where_and_s;
					where_and_s = "AND";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_WINDOW":
					command3_s = z_mt_n.window_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_WMI":
					command3_s = wmi_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_WORK":
					command3_s = z_mt_n.work_s();
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_WORK_TABLE":
					command3_s = z_mt_n.work_table_s();
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_X":
					command3_s = z_n.x_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_XML":
					command3_s = z_n.count (xml_a) == 0 ? "0" : "" + ((ii_xml_json_l) z_n.get_n (xml_a, z_n.count (xml_a) - 1)).xml_json;
					command_ii = COMMAND_ASSIGN_SQL;
					break;
				case "_YEN":
					command3_s = "\\";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_Z_ALL_NAME":
					command3_s = z_mt_n.z_all_name_s ("");
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_Z_ALL_NAME_VALUE":
					command3_s = z_mt_n.z_all_name_s ("'");
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_Z_CREATE":
					command3_s = z_mt_n.z_create_s ();
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_Z_INSERT_NAME":
					command3_s = z_mt_n.z_insert_name_s ();
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_Z_INSERT_VALUE":
					command3_s = z_mt_n.z_insert_value_s ();
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_Z_UPDATE_ADD":
					command3_s = z_mt_n.z_update_s ("ADD", "", "");
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_Z_UPDATE_CANCEL":
					command3_s = z_mt_n.z_update_s ("CANCEL", "", "");
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_Z_UPDATE_CHANGE":
					command3_s = z_mt_n.z_update_s ("CHANGE", "", "");
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_(SUBSTR":
					command3_s = z_mt_n.db_n.substr_s + "(";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				case "_)SUBSTR":
					command3_s = ")";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				}
				
				// job1_s and job2_s hold the opening and closing text of a listed database
				// function; they are also reused as work strings by the dotted-prefix scan and by
				// _ORDER.
				string job1_s = "";
				string job2_s = "";
				
				// Function forms, reached only when the switch matched nothing; the loop runs
				// once. A name listed in db_n.k_a is mapped through s1_a, s2_a, oracle_a and cnt_a
				// at the same index; other names are built-ins chosen by their prefix text.
				while (COMMAND_ASSIGN >= command_ii)
				{
					int kensu1_i = 1;
					int sel_wk_i = -1;
					int sw2_i = 0;
					int sw_raw_i = 0;
					int sw_option_i = 0;
					
					// point_i is the first '(' at index 2 or later. The bare forms _(NAME and
					// _)NAME have none there, so they take the whole rest as the name, with
					// kensu1_i 2 skipping the two-character prefix.
					int point_i = z_n.index (command_s, '(', 2);
					
					if (-1 == point_i && (z_n.starts_with_b (command_s, "_(") || z_n.starts_with_b (command_s, "_)")))
					{
						kensu1_i = 2;
						point_i = z_n.length (command_s);
					}
					
					if (-1 != point_i)
					{
						// Looks up the text between the prefix and '(' in k_a, for example ABS for
						// _ABS(X); -1 means the name is not a listed database function.
						sel_wk_i = z_n.index (z_mt_n.db_n.k_a, z_n.substring_s (command_s, kensu1_i, point_i - kensu1_i));
					}
					if (-1 != sel_wk_i)
					{
						job1_s = (string) z_n.get_n (z_mt_n.db_n.s1_a, sel_wk_i);
						job2_s = (string) z_n.get_n (z_mt_n.db_n.s2_a, sel_wk_i);
						
						// When both s1_a and s2_a entries are empty the listed name itself opens
						// the call; an empty closing text means plain call syntax, so NAME( and )
						// are produced.
						if (z_n.equal_b (job1_s + job2_s, ""))
						{
							job1_s = (string) z_n.get_n (z_mt_n.db_n.k_a, sel_wk_i);
						}
						if (z_n.equal_b (job2_s, ""))
						{
							job1_s += "(";
							job2_s = ")";
						}
						
						// An oracle_a flag of 1 wraps the call in cast_oracle1_s and
						// cast_oracle2_s.
						if (1 == (int) z_n.get_n (z_mt_n.db_n.oracle_a, sel_wk_i))
						{
							job1_s = z_mt_n.db_n.cast_oracle1_s + job1_s;
							job2_s += z_mt_n.db_n.cast_oracle2_s;
						}
						
						// _(NAME yields only the opening text and _)NAME only the closing text, so
						// arguments written between them end up inside the call.
						if (2 == kensu1_i)
						{
							if (z_n.starts_with_b (command_s, "_("))
							{
								command3_s = job1_s;
								command_ii = COMMAND_ASSIGN_WORK;
							}
							else
							{
								command3_s = job2_s;
								command_ii = COMMAND_ASSIGN_WORK;
							}
							
							break;
						}
					}
					
					// Everything below needs the form NAME(args); without a final ')' the text
					// goes on to the numbered and operator checks.
					if ( ! z_n.ends_with_b (command_s, ")"))
					{
						break;
					}
					
					// Per-function settings: point_end_i is the index just after '(' and later
					// also selects the handler; kensu_cnt_i is the minimum argument count, or a
					// negative mode for the dotted-prefix scan (-1 _O_IF, -2 _O_SET, -5 _O_SQL);
					// point_begin_i is -1 for _CONTINUE and otherwise passed to func_date_s;
					// next_kind_i marks the insert and update forms.
					int point_end_i = 0;
					int point_begin_i = 0;
					int kensu_cnt_i = 1;
					int sw1_i = 0;
					
					int next_kind_i = 0;
					
					if (-1 != sel_wk_i)
					{
						point_end_i = point_i + 1;
						// For a listed function the minimum argument count comes from cnt_a at the
						// same index.
						kensu_cnt_i = (int) z_n.get_n (z_mt_n.db_n.cnt_a, sel_wk_i);
					}
					else if (z_n.starts_with_b (command_s, "_CONCAT("))
					{
						point_end_i = 8;
						kensu_cnt_i = 2;
					}
					else if (z_n.starts_with_b (command_s, "_CONTINUE("))
					{
						point_end_i = 10;
						point_begin_i = - 1;
					}
					else if (z_n.starts_with_b (command_s, "_DATE("))
					{
						point_end_i = 6;
						point_begin_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_DAY_CHAR("))
					{
						point_end_i = 10;
						kensu_cnt_i = 2;
					}
					else if (z_n.starts_with_b (command_s, "_DAY_DATE("))
					{
						point_end_i = 10;
						kensu_cnt_i = 2;
						point_begin_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_DIV("))
					{
						point_end_i = 5;
						kensu_cnt_i = 2;
					}
					else if (z_n.starts_with_b (command_s, "_FIND("))
					{
						point_end_i = 6;
						kensu_cnt_i = 2;
					}
					else if (z_n.starts_with_b (command_s, "_FUNC("))
					{
						point_end_i = 6;
					}
					else if (z_n.starts_with_b (command_s, "_JSON("))
					{
						// For XML and JSON forms sw2_i is 1 or 2, sw_raw_i turns escaping off, and
						// sw_option_i 1 lowercases tag names while 2 keeps their first character
						// and lowercases the rest.
						point_end_i = 6;
						sw2_i = 2;
					}
					else if (z_n.starts_with_b (command_s, "_JSON_L("))
					{
						point_end_i = 8;
						sw2_i = 2;
						sw_option_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_JSON_P("))
					{
						point_end_i = 8;
						sw2_i = 2;
						sw_option_i = 2;
					}
					else if (z_n.starts_with_b (command_s, "_JSON2("))
					{
						point_end_i = 7;
						sw2_i = 2;
						sw_raw_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_JSON2_L("))
					{
						point_end_i = 9;
						sw2_i = 2;
						sw_raw_i = 1;
						sw_option_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_JSON2_P("))
					{
						point_end_i = 9;
						sw2_i = 2;
						sw_raw_i = 1;
						sw_option_i = 2;
					}
					else if (z_n.starts_with_b (command_s, "_INPUT("))
					{
						point_end_i = 7;
						kensu_cnt_i = 3;
					}
					else if (z_n.starts_with_b (command_s, "_L("))
					{
						point_end_i = 3;
					}
					else if (z_n.starts_with_b (command_s, "_MOD("))
					{
						point_end_i = 5;
						kensu_cnt_i = 2;
					}
					else if (z_n.starts_with_b (command_s, "_O_IF("))
					{
						point_end_i = 6;
						kensu_cnt_i = - 1;
					}
					else if (z_n.starts_with_b (command_s, "_O_INSERT("))
					{
						point_end_i = 10;
						kensu_cnt_i = 1;
						next_kind_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_O_INSERT2("))
					{
						point_end_i = 11;
						kensu_cnt_i = 1;
						next_kind_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_O_INTO("))
					{
						point_end_i = 8;
						kensu_cnt_i = 2;
					}
					else if (z_n.starts_with_b (command_s, "_O_SET("))
					{
						point_end_i = 7;
						kensu_cnt_i = - 2;
					}
					else if (z_n.starts_with_b (command_s, "_O_SQL("))
					{
						point_end_i = 7;
						kensu_cnt_i = - 5;
					}
					else if (z_n.starts_with_b (command_s, "_O_UPDATE_ADD("))
					{
						point_end_i = 14;
						kensu_cnt_i = 1;
						next_kind_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_O_UPDATE_ADD2("))
					{
						point_end_i = 15;
						kensu_cnt_i = 1;
						next_kind_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_O_UPDATE_CHANGE("))
					{
						point_end_i = 17;
						kensu_cnt_i = 1;
						next_kind_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_O_UPD_CHA("))
					{
						point_end_i = 11;
						kensu_cnt_i = 1;
						next_kind_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_O_UPDATE_CHANGE2("))
					{
						point_end_i = 18;
						kensu_cnt_i = 1;
						next_kind_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_O_UPD_CHA2("))
					{
						point_end_i = 12;
						kensu_cnt_i = 1;
						next_kind_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_P("))
					{
						point_end_i = 3;
					}
					else if (z_n.starts_with_b (command_s, "_R("))
					{
						point_end_i = 3;
						kensu_cnt_i = 3;
					}
					else if (z_n.starts_with_b (command_s, "_REPEAT("))
					{
						point_end_i = 8;
						kensu_cnt_i = 2;
					}
					else if (z_n.starts_with_b (command_s, "_ROUNDUP("))
					{
						point_end_i = 9;
						kensu_cnt_i = 2;
					}
					else if (z_n.starts_with_b (command_s, "_SUBSTR("))
					{
						point_end_i = 8;
						kensu_cnt_i = 3;
					}
					else if (z_n.starts_with_b (command_s, "_WEEK_CHAR("))
					{
						point_end_i = 11;
					}
					else if (z_n.starts_with_b (command_s, "_WEEK_DATE("))
					{
						point_end_i = 11;
						point_begin_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_XML("))
					{
						point_end_i = 5;
						sw2_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_XML_L("))
					{
						point_end_i = 7;
						sw2_i = 1;
						sw_option_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_XML_P("))
					{
						point_end_i = 7;
						sw2_i = 1;
						sw_option_i = 2;
					}
					else if (z_n.starts_with_b (command_s, "_XML2("))
					{
						point_end_i = 6;
						sw2_i = 1;
						sw_raw_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_XML2_L("))
					{
						point_end_i = 8;
						sw2_i = 1;
						sw_raw_i = 1;
						sw_option_i = 1;
					}
					else if (z_n.starts_with_b (command_s, "_XML2_P("))
					{
						point_end_i = 8;
						sw2_i = 1;
						sw_raw_i = 1;
						sw_option_i = 2;
					}
					else if (-1 != (point_end_i = z_n.index (command_s, '(') + 1))
					{
						// Any other NAME( is a generic call, passed through with ';' turned into
						// ','.
						sw1_i = 1;
					}
					else
					{
						break;
					}
					
					// The argument text between the first '(' and the final ')', uppercased along
					// with command_s.
					string name_position_to_length_length_position_to_end_s = z_n.substring_s (command_s, point_end_i, z_n.length (command_s) - point_end_i - 1);
					
					// _L( and _P( act on the raw text: _L(abc) gives abc and _P(abc) gives Abc,
					// the input having been uppercased on the way in.
					if (sw1_i == 0 && 3 == point_end_i)
					{
						if (z_n.starts_with_b (command_s, "_L("))
						{
							command3_s = z_n.lower_s (name_position_to_length_length_position_to_end_s);
							command_ii = COMMAND_ASSIGN_WORK;
							break;
						}
						if (z_n.starts_with_b (command_s, "_P("))
						{
							command3_s = z_n.upper_s (z_n.substring_s (name_position_to_length_length_position_to_end_s, 0, 1)) + z_n.lower_s (z_n.substring_s (name_position_to_length_length_position_to_end_s, 1));
							command_ii = COMMAND_ASSIGN_WORK;
							break;
						}
					}
					
					// An argument written wholly as (NAME), with no ';' or spaces, is replaced by
					// the value of NAME from get_data_b; failure to resolve it is an error.
					if
					(
						z_n.starts_with_b (name_position_to_length_length_position_to_end_s, "(") &&
						z_n.ends_with_b (name_position_to_length_length_position_to_end_s, ")") &&
						-1 == z_n.index (name_position_to_length_length_position_to_end_s, ';') &&
						-1 == z_n.index (name_position_to_length_length_position_to_end_s, ' ')
					)
					{
						ii_zz_l data1_l = new ii_zz_l ();
						ii_zz_l data2_l = new ii_zz_l ();
						
						if (get_data_b (data1_l, data2_l, z_n.substring_s (name_position_to_length_length_position_to_end_s, 1, z_n.length (name_position_to_length_length_position_to_end_s) - 2)))
						{
							name_position_to_length_length_position_to_end_s = data1_l.s;
						}
						else
						{
							z_n.err_s = "not found (data name) " + name_position_to_length_length_position_to_end_s + " (" + command_s + ")";
							return false;
						}
					}
					
					string job3_s;
					int job7_i;
					int job9_i;
					
					// _CONTINUE(text) adds text to continue_s and yields nothing; the next
					// function form puts continue_s in front of its own argument text and clears
					// it, so a long argument list can be spread over several calls.
					if (-1 == point_begin_i)
					{
						continue_s += name_position_to_length_length_position_to_end_s;
						command3_s = "";
						command_ii = COMMAND_ASSIGN_WORK;
					}
					else
					{
						name_position_to_length_length_position_to_end_s = continue_s + name_position_to_length_length_position_to_end_s;
						continue_s = "";
						
						// Negative modes rewrite dotted prefixes in the text: C., F. or W. as a
						// single letter is replaced, F by a from-side and W by a where-side
						// fragment, and C by nothing.
						if (kensu_cnt_i < 0)
						{
							job1_s = "";
							job2_s = "";
							job3_s = "";
							string job4_s = " ()+-*/%=<>!,;:";
							int job5_i = 0;
							int job6_i = 0;
							
							if (-5 == kensu_cnt_i)
							{
								o_sql_s = "";
							}
							// _O_SET first turns each (=) into o_from_s.
							if (-2 == kensu_cnt_i)
							{
								name_position_to_length_length_position_to_end_s = z_n.replace_s (name_position_to_length_length_position_to_end_s, "(=)", z_mt_n.db_n.o_from_s);
							}
							
							// job5_i marks the start of text not yet copied to job2_s, job6_i is 1
							// when the prefix letter must be left out, and job1_s remembers the
							// last name seen after a prefix.
							job7_i = 1;
							while (job7_i < z_n.length (name_position_to_length_length_position_to_end_s))
							{
								if ('.' == z_n.get_c (name_position_to_length_length_position_to_end_s, job7_i))
								{
									job6_i = 0;
									job3_s = "";
									
									// A letter counts as a prefix only at the start of the text or
									// right after a delimiter from job4_s, so a '.' inside a
									// longer name such as ABC.X is left alone.
									if
									(
										z_n.equal_b (z_n.to_upper_c (z_n.get_c (name_position_to_length_length_position_to_end_s, job7_i - 1)), 'C', 'F', 'W') &&
										(
											1 == job7_i ||
											-1 != z_n.index (job4_s, z_n.get_c (name_position_to_length_length_position_to_end_s, job7_i - 2))
										)
									)
									{
										job6_i = 1;
										
										if ('F' == z_n.to_upper_c (z_n.get_c (name_position_to_length_length_position_to_end_s, job7_i - 1)))
										{
											// F maps to o_fd_s and W to o_wd_s for _O_IF and
											// _O_SET (kensu_cnt_i above -5), and to o_fs_s and
											// o_ws_s for _O_SQL.
											job3_s = -5 < kensu_cnt_i ? z_mt_n.db_n.o_fd_s : z_mt_n.db_n.o_fs_s;
										}
										else if ('W' == z_n.to_upper_c (z_n.get_c (name_position_to_length_length_position_to_end_s, job7_i - 1)))
										{
											job3_s = -5 < kensu_cnt_i ? z_mt_n.db_n.o_wd_s : z_mt_n.db_n.o_ws_s;
										}
										
										job2_s += z_n.substring_s (name_position_to_length_length_position_to_end_s, job5_i, job7_i - job6_i - job5_i) + job3_s;
										job5_i = job7_i + 1;
										
										// A prefix with no name after it, at the end or before a
										// delimiter, reuses the previous name: in F.QTY=W. the W.
										// becomes the where fragment plus QTY. Otherwise the name
										// up to the next delimiter is remembered and copied later
										// with the rest of the text.
										if (job7_i + 1 == z_n.length (name_position_to_length_length_position_to_end_s) || -1 != z_n.index (job4_s, z_n.get_c (name_position_to_length_length_position_to_end_s, job7_i + 1)))
										{
											job2_s += job1_s;
										}
										else
										{
											for (job9_i = job5_i; job9_i < z_n.length (name_position_to_length_length_position_to_end_s); job9_i++)
											{
												if (- 1 != z_n.index (job4_s, z_n.get_c (name_position_to_length_length_position_to_end_s, job9_i)))
												{
													break;
												}
											}
											
											job1_s = z_n.substring_s (name_position_to_length_length_position_to_end_s, job5_i, job9_i - job5_i);
										}
									}
								}
								
								job7_i++;
							}
							
							// Trace for F.QTY>W.QTY under _O_IF: the first '.' adds o_fd_s and
							// remembers QTY, the second copies QTY> and adds o_wd_s, and this tail
							// adds QTY, giving o_fd_s QTY> o_wd_s QTY between o_if_s and o_then_s
							// BEGIN.
							job2_s += z_n.substring_s (name_position_to_length_length_position_to_end_s, job5_i);
							
							if (-1 == kensu_cnt_i)
							{
								command3_s = z_mt_n.db_n.o_if_s + job2_s + z_mt_n.db_n.o_then_s + " BEGIN";
							}
							else if (-2 == kensu_cnt_i)
							{
								command3_s = z_mt_n.db_n.o_set_s + job2_s + ";";
							}
							else
							{
								command3_s = job2_s;
								// _O_SQL keeps its result in o_sql_s, which was cleared before the
								// scan and so holds a leading space and this text, for later use
								// by the _O_SQL name.
								o_sql_s = o_sql_s + " " + job2_s;
							}
							
							command_ii = COMMAND_ASSIGN_WORK;
						}
						else
						{
							// Non-negative modes split the arguments on ';' into job_sx, and
							// job9_i is their count.
							string[] job_sx = z_n.split_sx (name_position_to_length_length_position_to_end_s, ';');
							job9_i = z_n.count (job_sx);
							
							// XML and JSON builder: each argument is resolved to a value and a
							// type, and its tag is the text after its first '.', or all of it when
							// it has none.
							if (0 != sw2_i)
							{
								int sw_begin_i = 1;
								int sw_point_i = 2;
								int sw_lower_i = 1;
								int sw_upper_i = 2;
								
								command3_s = "";
								
								ii_zz_l jobl_l = new ii_zz_l ();
								ii_zz_l jobr_l = new ii_zz_l ();
								
								string job_s1 = "";
								string job_s2 = "";
								string tag_s;
								
								if (sw_point_i == sw2_i)
								{
									job_s1 = "{";
									job_s2 = "}";
								}
								
								for (job7_i = 0; job7_i < job9_i; job7_i ++)
								{
									// Every argument must resolve to a value; an unknown name
									// stops the whole form with an error.
									if ( ! get_data_b (jobl_l, jobr_l, job_sx [job7_i], 0))
									{
										z_n.err_s = "not found (data name) " + job_sx [job7_i] + " (" + command_s + ")";
										return false;
									}
									
									tag_s = z_n.substring_s (job_sx [job7_i], z_n.index (job_sx [job7_i], '.') + 1);
									
									if (sw_lower_i == sw_option_i)
									{
										tag_s = z_n.lower_s (tag_s);
									}
									else if (sw_upper_i == sw_option_i)
									{
										// Option 2 keeps the first character as it is and
										// lowercases the rest, so the uppercased PRICE becomes
										// Price.
										tag_s = z_n.substring_s (tag_s, 0, 1) + z_n.lower_s (z_n.substring_s (tag_s, 1));
									}
									
									// Unless raw, values are escaped: for JSON the backslash
									// first, then quote and slash, so added backslashes are not
									// doubled; for XML & first so entities are not escaped again,
									// then < and >, and quotes only from the second argument on,
									// since those become attribute values.
									if (0 == sw_raw_i)
									{
										if (sw_point_i == sw2_i)
										{
											jobl_l.s = z_n.replace_s (z_n.replace_s (z_n.replace_s (jobl_l.s, "\\", "\\\\"), "\"", "\\\""), "/", "\\/");
										}
										else
										{
											jobl_l.s = z_n.replace_s (z_n.replace_s (z_n.replace_s (jobl_l.s, "&", "&amp;"), "<", "&lt;"), ">", "&gt;");
											
											if (0 != job7_i)
											{
												jobl_l.s = z_n.replace_s (jobl_l.s, "\"", "&quot;");
											}
										}
									}
									
									// Quoting: XML values are always quoted; JSON values are
									// quoted unless the type is '+', '-' or 'E', and a raw JSON
									// value wrapped in braces is left unquoted so it nests as an
									// object.
									job3_s = "";
									if (sw_begin_i == sw2_i || (sw_point_i == sw2_i && ! z_n.equal_b (jobr_l.c, '+', '-', 'E')))
									{
										if (sw_raw_i == 0 || sw_begin_i == sw2_i || z_n.length (jobl_l.s) == 0 || ! z_n.equal_b (z_n.substring_s (jobl_l.s, 0, 1), "{") || ! z_n.equal_b (z_n.substring_s (jobl_l.s, z_n.length (jobl_l.s) - 1, 1), "}"))
										{
											job3_s = "\"";
										}
									}
									
									// For XML the first argument names the element and its value
									// becomes the content kept in job_s2, while later ones become
									// attributes: _XML(A.ITEM;A.CODE) with values v1 and v2 gives
									// <ITEM CODE="v2">v1</ITEM>. For JSON, job_s1 goes from { to a
									// comma, so a text NAME and a '+' typed QTY give
									// {"NAME":"x","QTY":3}.
									if (0 == job7_i && sw_begin_i == sw2_i)
									{
										command3_s += "<" + tag_s;
										job_s2 = ">" + jobl_l.s + "</" + tag_s + ">";
									}
									else
									{
										command3_s += job_s1 + (sw_begin_i == sw2_i ? " " : "\"") + tag_s + (sw_begin_i == sw2_i ? "=" : "\":") + job3_s + jobl_l.s + job3_s;
									}
									
									if (sw_point_i == sw2_i)
									{
										job_s1 = ",";
									}
								}
								
								command3_s += job_s2;
								command_ii = COMMAND_ASSIGN_WORK;
							}
							else
							{
								// Ordinary forms need at least kensu_cnt_i arguments; extra ones
								// are accepted.
								if (job9_i < kensu_cnt_i)
								{
									z_n.err_s = "under (parameter count) (" + job9_i + "<" + kensu_cnt_i + ")(" + command_s + ")";
									return false;
								}
								
								string[] job_sa = new string [job9_i];
								
								// Each argument is trimmed; (NAME) is replaced by the value of
								// NAME, and "NAME" by that value as a single-quoted string made by
								// sql_string_s. Except in _R(, a leading '.' gets table_alias_s in
								// front, so .QTY becomes the aliased column.
								for (job7_i = 0; job7_i < job9_i; job7_i ++)
								{
									job_sx [job7_i] = z_n.trim_s (job_sx [job7_i]);
									
									if ((z_n.starts_with_b (job_sx [job7_i], "(") && z_n.ends_with_b (job_sx [job7_i], ")")) || (z_n.starts_with_b (job_sx [job7_i], "\"") && z_n.ends_with_b (job_sx [job7_i], "\"")))
									{
										ii_zz_l data1_l = new ii_zz_l ();
										ii_zz_l data2_l = new ii_zz_l ();
										
										if (get_data_b (data1_l, data2_l, z_n.substring_s (job_sx [job7_i], 1, z_n.length (job_sx [job7_i]) - 2)))
										{
											job_sa [job7_i] = data1_l.s;
										}
										else
										{
											z_n.err_s = "not found (data name) " + job_sx [job7_i] + " (" + command_s + ")";
											return false;
										}
										
										if (z_n.starts_with_b (job_sx [job7_i], "\"") && z_n.ends_with_b (job_sx [job7_i], "\""))
										{
											job_sa [job7_i] = "'" + z_mt_n.sql_string_s (job_sa [job7_i]) + "'";
										}
									}
									else
									{
										job_sa [job7_i] = job_sx [job7_i];
									}
									
									if ( ! z_n.starts_with_b (command_s, "_R("))
									{
										if (z_n.starts_with_b (job_sa [job7_i], "."))
										{
											job_sa [job7_i] = table_alias_s + job_sa [job7_i];
										}
									}
								}
								
								int loop_i;
								
								// Insert and update forms hand their arguments over in
								// o_insert_update_sx and call o_insert_update_s with the name
								// minus its '(', for example _O_INSERT.
								if (0 != next_kind_i)
								{
									o_insert_update_sx = job_sa;
									
									command3_s = o_insert_update_s (z_n.substring_s (command_s, 0, point_end_i - 1));
									command_ii = COMMAND_ASSIGN_WORK;
								}
								else if (1 == sw1_i)
								{
									// Generic call: an unlisted name such as _COALESCE(A;B)
									// becomes COALESCE(A,B), the substring keeping the '('.
									command3_s = z_n.substring_s (command_s, 1, point_end_i - 1) + job_sa [0];
									
									for (loop_i = 1; loop_i < z_n.count (job_sa); loop_i ++)
									{
										command3_s += "," + job_sa [loop_i];
									}
									
									command3_s += ")";
									command_ii = COMMAND_ASSIGN_WORK;
								}
								else
								{
									// Listed database functions put the arguments,
									// comma-separated, between job1_s and job2_s; _ATAN2 uses its
									// first two arguments and swaps them when db_c is 'I'.
									if (-1 != sel_wk_i)
									{
										if (z_n.starts_with_b (command_s, "_ATAN2"))
										{
											command3_s = job1_s + job_sa ['I' == z_n.db_c ? 1 : 0] + "," + job_sa ['I' == z_n.db_c ? 0 : 1] + job2_s;
										}
										else
										{
											command3_s = job1_s + job_sa [0];
											
											for (loop_i = 1; loop_i < z_n.count (job_sa); loop_i++)
											{
												command3_s += "," + job_sa [loop_i];
											}
											
											command3_s += job2_s;
											command_ii = COMMAND_ASSIGN_WORK;
											
											break;
										}
									}
									else if (3 == point_end_i)
									{
										// The remaining built-ins are told apart by point_end_i,
										// the length of their prefix: 3 is _R(, 5 _DIV( or _MOD(,
										// 6 _FUNC(, _FIND( or _DATE(, 7 _INPUT(, 8 _REPEAT(,
										// _SUBSTR(, _CONCAT( or _O_INTO(, 9 _ROUNDUP(, 10 the _DAY
										// forms and the rest the _WEEK forms. _R(text;old;new)
										// puts new for old in text via replace_s.
										command3_s = z_n.replace_s (job_sa [0], job_sa [1], job_sa [2]);
									}
									else if (5 == point_end_i)
									{
										// _DIV(a;b) gives div1_s a/b div2_s; _MOD(a;b) puts
										// mod1_s, mod2_s and mod3_s around and between the two
										// arguments.
										if (z_n.starts_with_b (command_s, "_DIV("))
										{
											command3_s = z_mt_n.db_n.div1_s + job_sa [0] + "/" + job_sa [1] + z_mt_n.db_n.div2_s;
										}
										else
										{
											command3_s = z_mt_n.db_n.mod1_s + job_sa [0] + z_mt_n.db_n.mod2_s + job_sa [1] + z_mt_n.db_n.mod3_s;
										}
									}
									else if (6 == point_end_i)
									{
										if (0 == point_begin_i)
										{
											// _FUNC(NAME;a;b) gives NAME(a,b), with only NAME( )
											// when there are no further arguments.
											if (1 == kensu_cnt_i)
											{
												command3_s = job_sa [0] + "(";
												
												for (job7_i = 1; job7_i < job9_i; job7_i ++)
												{
													command3_s += (1 == job7_i ? "" : ",") + job_sa [job7_i];
												}
												
												command3_s += ")";
											}
											else
											{
												// _FIND puts its two arguments in the order the
												// database needs, the second one first for db_c D, M
												// and P.
												command3_s = z_mt_n.db_n.find1_s + (! z_n.equal_b (z_n.db_c, 'D', 'M', 'P') ? job_sa [0] : job_sa [1]) + z_mt_n.db_n.find2_s + (z_n.equal_b (z_n.db_c, 'D', 'M', 'P') ? job_sa [0] : job_sa [1]) + z_mt_n.db_n.find3_s;
											}
										}
										else
										{
											// _DATE(x) is func_date_s of x with 0 as the second
											// argument.
											command3_s = func_date_s (job_sa [0], 0);
										}
									}
									else if (7 == point_end_i)
									{
										// _INPUT(name;size;label) builds an HTML text input after
										// the label, with the lowercased name, the value of #name,
										// and size used for both size and maxlength.
										command3_s = job_sa [2] + " <input type=\"text\" name=\"" + z_n.lower_s (job_sa [0]) + "\" value=\"" + get_data_s ("#" + job_sa [0]) + "\" size=\"" + job_sa [1] + "\" maxlength=\"" + job_sa [1] + "\">";
									}
									else if (8 == point_end_i)
									{
										if (z_n.starts_with_b (command_s, "_REPEAT("))
										{
											// _REPEAT(s;n) gives RPAD(s,LENGTH(s)*n,s) on 'O',
											// REPLICATE(s,n) on 'M' and REPEAT(s,n) elsewhere.
											command3_s = ('O' == z_n.db_c ? "RPAD(" + job_sa [0] + ",LENGTH(" + job_sa [0] + ")*" + job_sa [1] + "," : ('M' == z_n.db_c ? "REPLICATE" : "REPEAT") + "(") + job_sa [0] + ('O' == z_n.db_c ? "" : "," + job_sa [1]) + ")";
										}
										else if (3 == kensu_cnt_i)
										{
											// _SUBSTR(s;a;b) wraps the database's substring text
											// around the arguments, with from_s and for_s between
											// them.
											command3_s = z_mt_n.db_n.substr_s + "(" + job_sa [0] + z_mt_n.db_n.from_s + job_sa [1] + z_mt_n.db_n.for_s + job_sa [2] + ")";
										}
										else if (z_n.starts_with_b (command_s, "_CONCAT("))
										{
											// _CONCAT joins all its arguments with c_s between
											// cl_s and cr_s.
											command3_s = z_mt_n.db_n.cl_s + job_sa [0];
											
											for (job7_i = 1; job7_i < job9_i; job7_i++)
											{
												command3_s += z_mt_n.db_n.c_s + job_sa [job7_i];
											}
											
											command3_s += z_mt_n.db_n.cr_s;
										}
										else
										{
											// _O_INTO(name;value;...) walks name/value pairs. A W.
											// prefix is dropped for o_ws_s, F. for o_fs_s, and an
											// empty or absent value repeats the name. On 'M' each
											// item reads prefix name=value; elsewhere only values
											// are listed and the targets gather in o_into_s as
											// INTO prefix name,...
											o_into_s = "";
											command3_s = "";
											
											for (job7_i = 0; job7_i < job9_i; job7_i += 2)
											{
												job3_s = z_mt_n.db_n.o_ws_s;
												
												if (z_n.starts_with_b (z_n.upper_s (job_sa [job7_i]), "W."))
												{
													job_sa [job7_i] = z_n.substring_s (job_sa [job7_i], 2);
												}
												else if (z_n.starts_with_b (z_n.upper_s (job_sa [job7_i]), "F."))
												{
													job_sa [job7_i] = z_n.substring_s (job_sa [job7_i], 2);
													job3_s = z_mt_n.db_n.o_fs_s;
												}
												
												command3_s += (z_n.equal_b (command3_s, "") ? "" : ",") + ('M' == z_n.db_c ? job3_s + job_sa [job7_i] + "=" : "") + ((job7_i + 1 < job9_i && ! z_n.equal_b (job_sa [job7_i + 1], "")) ? job_sa [job7_i + 1] : job_sa [job7_i]);
												
												if ( ! ('M' == z_n.db_c))
												{
													o_into_s = o_into_s + (z_n.equal_b (o_into_s, "") ? "INTO " : ",") + job3_s + job_sa [job7_i];
												}
											}
											
											// The INTO clause is appended here except on D and M;
											// on D it stays in o_into_s for the _O_INTO name.
											if ('D' != z_n.db_c && 'M' != z_n.db_c)
											{
												command3_s += " " + o_into_s;
												o_into_s = "";
											}
										}
									}
									else if (9 == point_end_i)
									{
										// _ROUNDUP(x;n) rounds up with the database ceiling: n=2
										// and x=1.234 give ceil(123.4)/100 = 1.24, and a negative
										// n rounds to tens or more, n=-1 and x=123 giving
										// ceil(12.3)*10 = 130.
										command3_s = "CASE WHEN " + job_sa [1] + "<0 THEN " + z_mt_n.db_n.ceil_s + "((" + job_sa [0] + ")/POWER(10,0-(" + job_sa [1] + ")))*POWER(10,0-(" + job_sa [1] + ")) ELSE " + z_mt_n.db_n.ceil_s + "((" + job_sa [0] + ")*POWER(10," + job_sa [1] + "))/POWER(10," + job_sa [1] + ") END";
									}
									else if (10 == point_end_i)
									{
										// _DAY forms put the date, passed through func_date_s with
										// point_begin_i (1 for _DAY_DATE), and the second argument
										// in the database's order, swapping them for D and M.
										command3_s = z_mt_n.db_n.day1_s + (! z_n.equal_b (z_n.db_c, 'D', 'M') ? func_date_s (job_sa [0], point_begin_i) : job_sa [1]) + z_mt_n.db_n.day2_s + (z_n.equal_b (z_n.db_c, 'D', 'M') ? func_date_s (job_sa [0], point_begin_i) : job_sa [1]) + z_mt_n.db_n.day3_s;
									}
									else
									{
										// _WEEK_CHAR and _WEEK_DATE wrap one func_date_s result in
										// week1_s and week2_s.
										command3_s = z_mt_n.db_n.week1_s + func_date_s (job_sa [0], point_begin_i) + z_mt_n.db_n.week2_s;
									}
									
									command_ii = COMMAND_ASSIGN_WORK;
								}
							}
						}
					}
					
					break;
				}
				
				// A match in the function block ends the pass; otherwise the operator and numbered
				// forms below are tried.
				if (COMMAND_ASSIGN < command_ii)
				{
					break;
				}
				
				// i is the read position for the option letters that follow the underscore.
				i = 1;
				
				// Comparison form _<letters>&NAME, such as _VGE&QTY: the letters choose the value
				// source and operator, and the name after the second '&' supplies the column and,
				// with ?, the data item whose value is compared.
				if (0 < z_n.index (command_s, '&'))
				{
					string q_s = "";
					option_like_i = -5;
					
					if (i >= z_n.length (command_s))
					{
						return set_data_err_b (s2_si);
					}
					
					if (z_n.equal_b (z_n.get_c (command_s, i), 'L', 'I', 'E'))
					{
						form_s = "?";
						like_esc_s = " LIKE ";
						arg00_s = "" + z_n.get_c (command_s, i);
					}
					else if ('N' == z_n.get_c (command_s, i))
					{
						option_like_i = 0;
					}
					else if ('V' == z_n.get_c (command_s, i))
					{
						form_s = "?";
					}
					else
					{
						return set_data_err_b (s2_si);
					}
					
					i = i + 1;
					
					if (i >= z_n.length (command_s))
					{
						return set_data_err_b (s2_si);
					}
					
					// R, allowed only when N was not given, also cuts the name at its last '.'.
					if ('R' == z_n.get_c (command_s, i))
					{
						if (-5 == option_like_i)
						{
							option_like_i = 0;
							i++;
						}
						else
						{
							return set_data_err_b (s2_si);
						}
					}
					
					// C leaves the column name out of the result, overriding N or R.
					if ('C' == z_n.get_c (command_s, i))
					{
						option_like_i = -9;
						i++;
					}
					
					if (i > z_n.length (command_s))
					{
						return set_data_err_b (s2_si);
					}
					
					// Without LIKE the operator letters come next: E gives =, G gives > or >= with
					// E, and L gives <, <= with E or <> with G.
					if (z_n.equal_b (like_esc_s, ""))
					{
						if ('E' == z_n.get_c (command_s, i))
						{
							like_esc_s = "=";
							i++;
						}
						else if ('G' == z_n.get_c (command_s, i))
						{
							like_esc_s = ">";
							
							if (++i < z_n.length (command_s))
							{
								if ('E' == z_n.get_c (command_s, i))
								{
									join_s = "=";
									i++;
								}
							}
						}
						else if ('L' == z_n.get_c (command_s, i))
						{
							like_esc_s = "<";
							
							if (++i < z_n.length (command_s))
							{
								if ('E' == z_n.get_c (command_s, i))
								{
									join_s = "=";
									i++;
								}
								else if ('G' == z_n.get_c (command_s, i))
								{
									join_s = ">";
									i++;
								}
							}
						}
					}
					
					if (i >= z_n.length (command_s))
					{
						return set_data_err_b (s2_si);
					}
					
					// The operator part must be closed by '&'; anything else is an error.
					if ('&' == z_n.get_c (command_s, i) )
					{
						i++;
					}
					else
					{
						return set_data_err_b (s2_si);
					}
					
					// tmp_s keeps the name for the left side and s_2 a copy for the right side.
					tmp_s = z_n.substring_s (command_s, i);
					s_2 = z_n.substring_s (command_s, i);
					
					// For N or R the cut point becomes the last '.' in the name, or -1 when there
					// is none, which keeps the whole name.
					if (0 == option_like_i)
					{
						option_like_i = z_n.last_index (tmp_s, '.');
					}
					
					int sw2_i = 0;
					
					// With ? the right side is a data value: $NAME is looked up as old data,
					// otherwise NAME is tried in data_a, set_a, work_a and then old data, in that
					// order; no hit is an error.
					if (z_n.equal_b (form_s, "?"))
					{
						if (z_n.starts_with_b (tmp_s, "$"))
						{
							if (set_old_data_data_b (z_n.substring_s (tmp_s, 1)))
							{
								sw2_i = 1;
							}
						}
						
						if (0 == sw2_i)
						{
							if (set_data_data_b (tmp_s, data_a))
							{
								sw2_i = 1;
							}
							else if (set_data_data_b (tmp_s, set_a))
							{
								sw2_i = 1;
							}
							else if (set_data_data_b (tmp_s, work_a))
							{
								sw2_i = 1;
							}
							else if (set_old_data_data_b (tmp_s))
							{
								sw2_i = 1;
							}
							else
							{
								return set_data_err_b (s2_si);
							}
						}
					}
					else
					{
						// Without ? the right side is the aliased column name of the same text.
						s_2 = z_mt_n.set_alias_column_name_s (s_2);
					}
					
					if (1 == sw2_i)
					{
						// data_lp, s_2 and the type come from the outputs of whichever lookup hit,
						// and sql_data_s then turns the item's value into SQL text using the L/I/E
						// letter or an empty one.
						data_lp = set_data_data_n;
						s_2 = set_data_data_s;
						type_c_ni.c = set_data_type_c;
						
						s_2 = z_mt_n.sql_data_s (data_lp, arg00_s);
					}
					
					if (-5 == option_like_i)
					{
						tmp_s = z_mt_n.set_alias_column_name_s (tmp_s);
					}
					
					// The result is the kept part of the column name, the operator and the value.
					// For _VGE&QTY: the aliased QTY, then >=, then the SQL form of QTY's value.
					// The NAME code keeps data_lp and the type, so item suffixes still work.
					string job_s = q_s + (-9 != option_like_i ? z_n.substring_s (tmp_s, -1 <= option_like_i ? option_like_i + 1 : 0) : "") + like_esc_s + join_s + s_2;
					
					command3_s = job_s;
					command_ii = COMMAND_ASSIGN_NAME;
					break;
				}
				
				// _A_X gives the position of letter X in A..Z, so _A_C gives 3; only one letter A
				// to Z is accepted. _A_ is checked before _A because it also starts with _A.
				if (z_n.starts_with_b (command_s, "_A_"))
				{
					command3_s = "";
					
					if (z_n.length (command_s) == 4)
					{
						if ('A' <= z_n.get_c (command_s, 3) && 'Z' >= z_n.get_c (command_s, 3))
						{
							command3_s = z_n.to_string_s (z_n.get_c (command_s, 3) - 65 + 1);
							command_ii = COMMAND_ASSIGN_SQL;
							break;
						}
					}
					
					return set_data_err_b (s2_si);
				}
				
				// _A<n> does the reverse for 1 to 26, so _A3 gives C; any other ending is an
				// error.
				if (z_n.starts_with_b (command_s, "_A") && z_n.length (command_s) > 2)
				{
					command3_s = "";
					i = z_n.to_int (z_n.substring_s (command_s, 2), '-', 0, 1);
					
					if (z_n.length (command_s) > 2 && z_n.return_b)
					{
						if (0 < i && 27 > i)
						{
							command3_s = "" + (char) (65 + i - 1);
							command_ii = COMMAND_ASSIGN_WORK;
							break;
						}
					}
					
					return set_data_err_b (s2_si);
				}
				
				// _NAME<n> gives the name_s of data_a entry n, valid from 1 to count-1; the ## and
				// $$ endings give an empty string.
				if (z_n.starts_with_b (command_s, "_NAME"))
				{
					if (z_n.equal_b (command_s, "_NAME##", "_NAME$$"))
					{
						command3_s = "";
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
					
					i = z_n.to_int (z_n.substring_s (command_s, 5), '-', 0, 1);
					
					if (z_n.length (command_s) > 5 && z_n.return_b)
					{
						if (1 > i || z_n.count (data_a) <= i)
						{
							z_n.err_s = "bad number count[" + i + "]";
							return false;
						}
					}
					else
					{
						return set_data_err_b (s2_si);
					}
					
					command3_s = ((ii_data_l) z_n.get_n (data_a, i)).name_s;
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				}
				
				if (z_n.starts_with_b (command_s, "_SELECT"))
				{
					if (z_n.equal_b (command_s, "_SELECT##", "_SELECT$$"))
					{
						command3_s = "SELECT ' '";
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
					
					i = z_n.to_int (z_n.substring_s (command_s, 7), '-', 0, 1);
					
					if (z_n.length (command_s) > 7 && z_n.return_b)
					{
						if (1 > i || z_n.count (data_a) <= i)
						{
							z_n.err_s = "bad number count[" + i + "]";
							return false;
						}
					}
					else
					{
						return set_data_err_b (s2_si);
					}
					
					// _SELECT1 opens the list with SELECT and the edited sql_select_s when set,
					// and other numbers start with a comma, so _SELECT1, _SELECT2 and onward build
					// one select list from select_s of each entry.
					command3_s = (z_n.equal_b (command_s, "_SELECT1") ? "SELECT " + (z_n.equal_b (sql_select_s, "") ? "" : z_mt_n.edit_s (sql_select_s) + " ") : ",") + select_s ((ii_data_l) z_n.get_n (data_a, i));
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				}
				
				if (z_n.starts_with_b (command_s, "_O_TABLE"))
				{
					// _O_TABLE<n> is 1-based into o_table_sx; an index outside it gives ?????
					// instead of an error.
					i = z_n.to_int (z_n.substring_s (command_s, 8), '-', 0, 1) - 1;
					
					if (0 > i || z_n.count (o_table_sx) <= i)
					{
						command3_s = "?????";
					}
					else
					{
						command3_s = o_table_sx [i];
					}
					
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				}
				
				ii_zz_l kskp_l = new ii_zz_l ();
				
				if (z_n.starts_with_b (command_s, "_TEXT"))
				{
					command3_s = "";
					i = z_n.to_int (z_n.substring_s (command_s, 5), '-', 0, 1);
					
					if (z_n.length (command_s) > 5 && z_n.return_b)
					{
						// _TEXT1 to _TEXT6 read text_sx at that index through edit_b; 0 and 7 or
						// more are errors.
						if (0 < i && 7 > i)
						{
							z_mt_n.edit_b (kskp_l, text_sx [i]);
							command3_s = kskp_l.s;
							command_ii = COMMAND_ASSIGN_WORK;
							break;
						}
					}
					
					return set_data_err_b (s2_si);
				}
				
				if (z_n.starts_with_b (command_s, "_EXE_PARAMETER"))
				{
					command3_s = "";
					// _EXE_PARAMETER<n> is 1-based into parameter_sx; a null list or an index past
					// its end gives an empty string.
					i = z_n.to_int (z_n.substring_s (command_s, 14), '-', 0, 1);
					
					if (z_n.return_b)
					{
						if (0 < i)
						{
							if (null != z_n.parameter_sx)
							{
								if (i - 1 < z_n.count (z_n.parameter_sx))
								{
									command3_s = z_n.parameter_sx [i - 1];
								}
							}
						}
					}
					
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				}
				
				// _ORDER_BY is tested before _ORDER, which is its prefix: _ORDER_BY1 gives ORDER
				// BY 1, ## and $$ a space, and any other ending a comma plus that ending.
				if (z_n.starts_with_b (command_s, "_ORDER_BY"))
				{
					if (z_n.equal_b (command_s, "_ORDER_BY1"))
					{
						command3_s = "ORDER BY 1";
					}
					else if (z_n.equal_b (command_s, "_ORDER_BY##", "_ORDER_BY$$"))
					{
						command3_s = " ";
					}
					else
					{
						command3_s = "," + z_n.substring_s (command_s, 9);
					}
					
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				}
				
				// _ORDER<n> emits order_by_s, which starts as ORDER BY and becomes ',' after each
				// use, then n as written: _ORDER1 and _ORDER3 give ORDER BY 1 and ,3. A mark3_s of
				// C skips the entry without using up the prefix, and D adds DESC. After a CUBE or
				// ROLLUP _GROUP1, _ORDER1 returns cube_rollup_s and the others nothing. A
				// non-numeric ending falls through.
				if (z_n.starts_with_b (command_s, "_ORDER"))
				{
					if (z_n.equal_b (command_s, "_ORDER##", "_ORDER$$"))
					{
						command3_s = " ";
						order_by_s = "ORDER BY ";
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
					
					i = z_n.to_int (z_n.substring_s (command_s, 6), '-', 0, 1);
					
					if (z_n.length (command_s) > 6 && z_n.return_b)
					{
						if (z_n.equal_b (cube_rollup_s, ""))
						{
							if (1 == i)
							{
								order_by_s = "ORDER BY ";
							}
							
							job1_s = "";
							
							if (z_n.count (data_a) > i)
							{
								if (z_n.equal_b (((ii_data_l) z_n.get_n (data_a, i)).mark3_s, "C"))
								{
									command3_s = "";
									command_ii = COMMAND_ASSIGN_WORK;
									break;
								}
								else if (z_n.equal_b (((ii_data_l) z_n.get_n (data_a, i)).mark3_s, "D"))
								{
									job1_s = " DESC";
								}
							}
							
							command3_s = order_by_s + z_n.substring_s (command_s, 6) + job1_s;
							order_by_s = ",";
						}
						else
						{
							command3_s = 1 == i ? cube_rollup_s : "";
						}
						
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
				}
				
				if (z_n.starts_with_b (command_s, "_GROUP"))
				{
					if (z_n.equal_b (command_s, "_GROUP##", "_GROUP$$"))
					{
						command3_s = " ";
						group_by_s = "GROUP BY ";
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
					
					i = z_n.to_int (z_n.substring_s (command_s, 6), '-', 0, 1);
					
					if (z_n.length (command_s) > 6 && z_n.return_b)
					{
						// _GROUP1 restarts with GROUP BY and, when CONTROL_IX asks for CUBE or
						// ROLLUP, adds cube1_s( or rollup1_s( and keeps the closing text in
						// cube_rollup_s for _ORDER1; an empty closing setting becomes ')'.
						if (1 == i)
						{
							cube_rollup_s = "";
							group_by_s = "GROUP BY ";
							
							if (1 == CONTROL_IX [C_CUBE])
							{
								group_by_s += z_n.equal_b (z_mt_n.db_n.cube1_s, "") ? "" : z_mt_n.db_n.cube1_s + "(";
								cube_rollup_s = z_n.equal_b (z_mt_n.db_n.cube2_s, "") ? ")" : z_mt_n.db_n.cube2_s + " ";
							}
							else if (1 == CONTROL_IX [C_ROLLUP])
							{
								group_by_s += z_n.equal_b (z_mt_n.db_n.rollup1_s, "") ? "" : z_mt_n.db_n.rollup1_s + "(";
								cube_rollup_s = z_n.equal_b (z_mt_n.db_n.rollup2_s, "") ? ")" : z_mt_n.db_n.rollup2_s + " ";
							}
						}
						
						if (z_n.count (data_a) > i)
						{
							// Entries whose mark4_s is not G give nothing; the others add
							// group_by_s and select_s of the entry, after which group_by_s is ','.
							if ( ! z_n.equal_b (((ii_data_l) z_n.get_n (data_a, i)).mark4_s, "G"))
							{
								command3_s = "";
								command_ii = COMMAND_ASSIGN_WORK;
								break;
							}
						}
						
						command3_s = group_by_s + select_s ((ii_data_l) z_n.get_n (data_a, i));
						group_by_s = ",";
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
				}
				
				if (z_n.starts_with_b (command_s, "_SQL_VALUE_"))
				{
					// _SQL_VALUE_<n> reads the n-th value of sql0_a, treated as rows of
					// sql_column_cnt_ix[0] values; past the end it is empty. The type comes from
					// the matching column: with 3 columns, n=5 reads index 4, the second row's
					// second value, typed by data_a entry 1 + 4 % 3 = 2.
					i = z_n.to_int (z_n.substring_s (command_s, 11), '-', 0, 1);
					
					if (z_n.length (command_s) > 11 && z_n.return_b)
					{
						if (1 > i)
						{
							z_n.err_s = "bad _SQL_VALUE_[" + i + "]";
							return false;
						}
					}
					else
					{
						return set_data_err_b (s2_si);
					}
					
					if (z_n.count (sql0_a) < i)
					{
						command3_s = "";
					}
					else
					{
						command3_s = (string) z_n.get_n (sql0_a, -- i);
					}
					
					i = 1 + i % sql_column_cnt_ix [0];
					
					if (z_n.count (data_a) > i)
					{
						type_c_ni.c = z_n.get_c (((ii_data_l) z_n.get_n (data_a, i)).type1_s, 0);
					}
					
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				}
				
				if (z_n.starts_with_b (command_s, "_MP_") || z_n.starts_with_b (command_s, "_MX_") || z_n.starts_with_b (command_s, "_WP_") || z_n.starts_with_b (command_s, "_WX_"))
				{
					if (8 == z_n.length (command_s))
					{
						command3_s = _pmx_s (command_s, z_n.real_test_s, z_n.inp_out_s, z_n.substring_s (command_s, 4, 4), job_part_s);
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
					
					if (13 == z_n.length (command_s) && '_' == z_n.get_c (command_s, 8))
					{
						command3_s = _pmx_s (command_s, z_n.substring_s (command_s, 4, 4), z_n.inp_out_s, z_n.substring_s (command_s, 9, 4), job_part_s);
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
					
					if ('M' == z_n.get_c (command_s, 2))
					{
						return set_data_err_b (s2_si);
					}
					
					if (10 == z_n.length (command_s) && '_' == z_n.get_c (command_s, 5))
					{
						command3_s = _pmx_s (command_s, z_n.real_test_s, z_n.substring_s (command_s, 4, 1), z_n.substring_s (command_s, 6, 4), job_part_s);
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
					
					if (12 == z_n.length (command_s) && '_' == z_n.get_c (command_s, 7))
					{
						command3_s = _pmx_s (command_s, z_n.real_test_s, z_n.substring_s (command_s, 4, 3), z_n.substring_s (command_s, 8, 4), job_part_s);
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
					
					if (15 == z_n.length (command_s) && '_' == z_n.get_c (command_s, 8) && '_' == z_n.get_c (command_s, 10))
					{
						command3_s = _pmx_s (command_s, z_n.substring_s (command_s, 4, 4), z_n.substring_s (command_s, 9, 1), z_n.substring_s (command_s, 11, 4), job_part_s);
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
					
					if (17 == z_n.length (command_s) && '_' == z_n.get_c (command_s, 8) && '_' == z_n.get_c (command_s, 12))
					{
						command3_s = _pmx_s (command_s, z_n.substring_s (command_s, 4, 4), z_n.substring_s (command_s, 9, 3), z_n.substring_s (command_s, 13, 4), job_part_s);
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
					
					return set_data_err_b (s2_si);
				}
				
				if (z_n.starts_with_b (command_s, "_MA_"))
				{
					// _MA_<key> reads a stored value from the ETC table by menu_permission_s plus
					// part_s and the key, both passed through sql_string_s. Its first four
					// characters are the permission for _pmx_s and characters 4-5 are appended; a
					// non-zero rc or no row is an error.
					rc = z_mt_n.sql_n.sql_dbo_zzzz ("SELECT SYSTEM_ETC FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s () + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_PART2:" + z_mt_n.sql_string_s (z_n.menu_permission_s + z_n.part_s) + "' AND SYSTEM_KEY2='" + z_mt_n.sql_string_s (z_n.substring_s (command_s, 4)) + "' AND Z_CANCEL=' '");
					
					if (rc != 0 || 0 == z_n.count (z_mt_n.sql_n.sql_a))
					{
						z_n.err_s = "(" + command_s + ") not found ZZZZZZ_ETC_TABLE/ZZZZZZ_PART2:" + z_n.menu_permission_s + z_n.part_s + "/" + z_n.substring_s (command_s, 4);
						return false;
					}
					
					job2_s = (string) z_n.get_n (z_mt_n.sql_n.sql_a, 0);
					
					command3_s = _pmx_s ("_MP", z_n.real_test_s, "", z_n.substring_s (job2_s, 0, 4), job_part_s) + z_n.substring_s (job2_s, 4, 2);
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				}
				
				// _UNION_ALL is tested before _UNION for the same prefix reason. The first member
				// (1, ## or $$) gives nothing and each later number the keyword, so numbered
				// members join into one statement.
				if (z_n.starts_with_b (command_s, "_UNION_ALL"))
				{
					if (z_n.equal_b (command_s, "_UNION_ALL1", "_UNION_ALL##", "_UNION_ALL$$"))
					{
						command3_s = "";
					}
					else
					{
						command3_s = "UNION ALL";
					}
					
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				}
				
				if (z_n.starts_with_b (command_s, "_UNION"))
				{
					if (z_n.equal_b (command_s, "_UNION1", "_UNION##", "_UNION$$"))
					{
						command3_s = "";
					}
					else
					{
						command3_s = "UNION";
					}
					
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				}
				
				if (z_n.starts_with_b (command_s, "_FROM"))
				{
					if (z_n.equal_b (command_s, "_FROM##", "_FROM$$"))
					{
						command3_s = " ";
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
					
					i = z_n.to_int (z_n.substring_s (command_s, 5), '-', 0, 1);
					
					if (z_n.length (command_s) > 5 && z_n.return_b)
					{
						// _FROM<n> is 1-based into join_a and may not exceed _FROM_COUNT. z_n.x_s
						// is set to the alias from join_alias_my_a before the join text goes
						// through edit_b; the _X name in this method reads x_s.
						if (1 > i || z_n.count (join_a) < i)
						{
							z_n.err_s = "over (_FROM" + i + " > _FROM_COUNT(" + z_n.count (join_a) + "))";
							return false;
						}
						
						z_n.x_s = z_mt_n.alias_s ((string) z_n.get_n (join_alias_my_a, i - 1));
						command3_s = (string) z_n.get_n (join_a, i - 1);
						
						ii_zz_l edit_l = new ii_zz_l ();
						
						z_mt_n.edit_b (edit_l, command3_s);
						command3_s = edit_l.s;
						
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
				}
				
				// _WHERE<n> reads set_a entry n, from 1 to count-1. _WHERE1 or _WHERE## restarts
				// with WHERE, and each non-empty condition follows the current connector, which
				// then becomes AND. With A=1, an empty entry and B=2 the results are WHERE(A=1),
				// nothing and AND  (B=2).
				if (z_n.starts_with_b (command_s, "_WHERE"))
				{
					if (z_n.equal_b (command_s, "_WHERE##", "_WHERE$$"))
					{
						command3_s = " ";
						where_and_s = "WHERE";
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
					
					i = z_n.to_int (z_n.substring_s (command_s, 6), '-', 0, 1);
					
					if (z_n.length (command_s) > 6 && z_n.return_b)
					{
						if (1 > i || z_n.count (set_a) <= i)
						{
							z_n.err_s = "over (_WHERE" + i + " > _SET_COUNT(" + (z_n.count (set_a) - 1) + "))";
							return false;
						}
						
						if (1 == i)
						{
							where_and_s = "WHERE";
						}
						
						if (z_n.equal_b (z_n.trim_s (((ii_data_l) z_n.get_n (set_a, i)).where_s), ""))
						{
							command3_s = "";
						}
						else
						{
							command3_s = " " + where_and_s + (z_n.equal_b (where_and_s, "AND") ? "  " : "") + "(" + z_n.trim_s (((ii_data_l) z_n.get_n (set_a, i)).where_s) + ")";
							where_and_s = "AND";
						}
						
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
				}
				
				if (z_n.starts_with_b (command_s, "_LEFT"))
				{
					if (z_n.equal_b (command_s, "_LEFT##", "_LEFT$$"))
					{
						command3_s = " ";
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
					
					i = z_n.to_int (z_n.substring_s (command_s, 5), '-', 0, 1);
					
					if (z_n.length (command_s) > 5 && z_n.return_b)
					{
						if (1 > i || z_n.count (data_a) <= i)
						{
							z_n.err_s = "over (_LEFT" + i + " > _DATA_COUNT(" + (z_n.count (data_a) - 1) + "))";
							return false;
						}
						
						// _LEFT<n> gives a join only when alias_s leaves W1, W2 and W3 at 0 and W4
						// non-zero; otherwise nothing. alias_s also sets z_n.x_s, which the _X
						// name reads.
						ii_zz_l W1 = new ii_zz_l (), W2 = new ii_zz_l (), W3 = new ii_zz_l (), W4 = new ii_zz_l ();
						z_n.x_s = z_mt_n.alias_s (W1, W2, W3, W4, (ii_data_l) z_n.get_n (data_a, i));
						
						if (0 != W3.i || 0 == W4.i || 0 != W2.i || 0 != W1.i)
						{
							command3_s = "";
							command_ii = COMMAND_ASSIGN_WORK;
							break;
						}
						
						// Only items whose dictionary_check_s starts with SECTION2, SELECT2 or
						// LISTBOX2 get the LEFT OUTER JOIN to their dictionary table; the text,
						// with ?_X? in it, then goes through edit_b.
						if ( ! z_n.starts_with_b (((ii_data_l) z_n.get_n (data_a, i)).dictionary_check_s, "SECTION2") && ! z_n.starts_with_b (((ii_data_l) z_n.get_n (data_a, i)).dictionary_check_s, "SELECT2") && ! z_n.starts_with_b (((ii_data_l) z_n.get_n (data_a, i)).dictionary_check_s, "LISTBOX2"))
						{
							command3_s = "";
							command_ii = COMMAND_ASSIGN_WORK;
							break;
						}
						
						command3_s = "LEFT OUTER JOIN " + ((ii_data_l) z_n.get_n (data_a, i)).dictionary_table_s + " ?_X?" + z_n.new_line_s () + " ON  " + z_mt_n.set_alias_s (z_n.trim_s (((ii_data_l) z_n.get_n (data_a, i)).name_s)) + "." + z_n.dot_string_s (((ii_data_l) z_n.get_n (data_a, i)).name_s) + "=?_X?." + ((ii_data_l) z_n.get_n (data_a, i)).dictionary_left_s;
						
						ii_zz_l edit_l = new ii_zz_l ();
						
						z_mt_n.edit_b (edit_l, command3_s);
						command3_s = edit_l.s;
						
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
				}
				
				// Last underscore form: _<n> gives the aliased column name of data_a entry n. An
				// underscore name matching nothing here leaves this block and is looked up as a
				// plain data name.
				i = z_n.to_int (z_n.substring_s (command_s, 1), '-', 0, 1);
				
				if (z_n.length (command_s) > 1 && z_n.return_b)
				{
					if (1 > i || z_n.count (data_a) <= i)
					{
						z_n.err_s = "bad (data count[" + i + "])";
						return false;
					}
					
					command3_s = z_mt_n.set_alias_column_name_s (((ii_data_l) z_n.get_n (data_a, i)).name_s);
					
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				}
			}
			
			// i is reset to 0 as the start value handed to find_name_b through find_name_i.
			i = 0;
			
			// One-character names skip all prefix handling and go straight to the data lookup.
			if (z_n.length (command_s) < 2)
			{
				command_ii = COMMAND_ASSIGN_JOB;
				break;
			}
			
			int sw4_i = 0;
			int link_i;
			
			// ^NAME becomes @ZZZZZZ_LINK_NAME_, the first character of real_test_s, _ and
			// job_permission_s; ^NAME_P uses P after the first '_' instead. With real_test_s TEST,
			// ^ABC_X9 becomes @ZZZZZZ_LINK_ABC_T_X9; a '_' at index 0 or 1 or at the end keeps
			// job_permission_s.
			if (z_n.starts_with_b (command_s, "^"))
			{
				sw4_i = 1;
				
				if (2 > (link_i = z_n.index (command_s, '_')) || link_i + 1 == z_n.length (command_s))
				{
					command_s = "@ZZZZZZ_LINK_" + z_n.substring_s (command_s, 1) + "_" + z_n.substring_s (z_n.real_test_s, 0, 1) + '_' + job_permission_s;
				}
				else
				{
					command_s = "@ZZZZZZ_LINK_" + z_n.substring_s (command_s, 1, link_i - 1) + "_" + z_n.substring_s (z_n.real_test_s, 0, 1) + '_' + z_n.substring_s (command_s, link_i + 1);
				}
			}
			
			
			// @NAME is searched in z_n.fix_a and is refused when program_c is 'F'. find_name_b
			// takes its start in find_name_i and returns the hit through find_name_i and
			// find_name_data_n.
			if (z_n.starts_with_b (command_s, "@"))
			{
				if ('F' == z_mt_n.program_c)
				{
					z_n.err_s = "bad (data name file-job @..) (" + s2_si + ")";
					return false;
				}
				
				find_name_i = i;
				
				// A hit from ^ gives I_, system_s, _ and the item's data; a plain hit goes to
				// SUBSTR to read the item. A miss is an error unless CONTROL_IX[C_ERROR] is
				// non-zero, in which case the value is empty.
				find_name_sw_b = find_name_b (z_n.substring_s (command_s, 1), z_n.fix_a);
				i = find_name_i;
				data_lp = find_name_data_n;
				
				if (find_name_sw_b)
				{
					if (1 == sw4_i)
					{
						command3_s = "I_" + z_n.system_s + "_" + data_lp.data_s;
						command_ii = COMMAND_ASSIGN_WORK;
						break;
					}
					else
					{
						command_ii = COMMAND_ASSIGN_SUBSTR;
						break;
					}
				}
				else if ( ! (0 == CONTROL_IX [C_ERROR]))
				{
					command3_s = "";
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				}
				
				return set_data_err_b (s2_si);
			}
			
			// &NAME is searched in table_a with the '&' kept; &.COL puts table_alias_s in, so
			// &.COL becomes &T1.COL for alias T1. A miss is an error.
			if (z_n.starts_with_b (command_s, "&"))
			{
				find_name_i = i;
				
				find_name_sw_b = find_name_b (z_n.starts_with_b (command_s, "&.") ? "&" + table_alias_s + z_n.substring_s (command_s, 1) : command_s, table_a);
				i = find_name_i;
				data_lp = find_name_data_n;
				
				if (find_name_sw_b)
				{
					command_ii = COMMAND_ASSIGN_SUBSTR;
					break;
				}
				
				return set_data_err_b (s2_si);
			}
			
			// $NAME reads a saved old value and is refused when program_c is 'T'. When none is
			// found, $_SQL_COUNT, $_SQL_COLUMN and $_SQL_VALUE_<n> fall back to other programs'
			// results.
			if (z_n.starts_with_b (command_s, "$"))
			{
				if ('T' == z_mt_n.program_c)
				{
					z_n.err_s = "bad (data name time-job $..) (" + s2_si + ")";
					return false;
				}
				
				find_name_sw_b = set_old_data_data_b (z_n.substring_s (command_s, 1));
				
				command3_s = set_data_data_s;
				type_c_ni.c = set_data_type_c;
				
				if (find_name_sw_b)
				{
					command_ii = COMMAND_ASSIGN_WORK;
					break;
				}
				else if (z_n.equal_b (command_s, "$_SQL_COUNT", "$_SQL_COLUMN") || z_n.starts_with_b (command_s, "$_SQL_VALUE_"))
				{
					if (z_n.equal_b (command_s, "$_SQL_COUNT", "$_SQL_COLUMN"))
					{
						command3_s = "0";
						command_ii = COMMAND_ASSIGN_SQL;
					}
					else
					{
						command3_s = "";
						command_ii = COMMAND_ASSIGN_WORK;
					}
					
					// The scan starts at the second-to-last entry of program_list_n.a and moves
					// down, skipping programs named NOT, and uses the first one it reaches; with
					// none, counts are 0 and values empty.
					for (int program_i = z_n.count (z_mt_n.program_list_n.a) - 2; program_i >= 0; program_i--)
					{
						if (z_n.equal_b (((ii_program_l) z_n.get_n (z_mt_n.program_list_n.a, program_i)).program_s, "NOT"))
						{
							continue;
						}
						
						if (z_n.starts_with_b (command_s, "$_SQL_VALUE_"))
						{
							i = z_n.to_int (z_n.substring_s (command_s, 12), '-', 0, 1);
							
							if (z_n.length (command_s) > 12 && z_n.return_b)
							{
								if (1 > i)
								{
									return set_data_err_b (s2_si);
								}
							}
							else
							{
								return set_data_err_b (s2_si);
							}
							
							if (z_n.count (((ii_program_l) z_n.get_n (z_mt_n.program_list_n.a, program_i)).sql0_a) < i)
							{
								command3_s = "";
							}
							else
							{
								command3_s = (string) z_n.get_n (((ii_program_l) z_n.get_n (z_mt_n.program_list_n.a, program_i)).sql0_a, -- i);
							}
							
							// As for _SQL_VALUE_, the type comes from that program's data_a entry
							// for the column, 1 + index % its column count.
							i = 1 + i % ((ii_program_l) z_n.get_n (z_mt_n.program_list_n.a, program_i)).sql_column_cnt_ix [0];
							if (z_n.count (((ii_program_l) z_n.get_n (z_mt_n.program_list_n.a, program_i)).data_a) > i)
							{
								type_c_ni.c = z_n.get_c (((ii_data_l) z_n.get_n (((ii_program_l) z_n.get_n (z_mt_n.program_list_n.a, program_i)).data_a, i)).type1_s, 0);
							}
							
							break;
						}
						else if (z_n.equal_b (command_s, "$_SQL_COUNT"))
						{
							command3_s = "" + ((ii_program_l) z_n.get_n (z_mt_n.program_list_n.a, program_i)).sql_record_cnt_ix [0];
							command_ii = COMMAND_ASSIGN_SQL;
							break;
						}
						else if (z_n.equal_b (command_s, "$_SQL_COLUMN"))
						{
							command3_s = "" + ((ii_program_l) z_n.get_n (z_mt_n.program_list_n.a, program_i)).sql_column_cnt_ix [0];
							command_ii = COMMAND_ASSIGN_SQL;
							break;
						}
					}
					
					break;
				}
				
				return set_data_err_b (s2_si);
			}
			
			if (z_n.starts_with_b (command_s, "#"))
			{
				// #NAME is searched in common_a with the '#' kept; for program_c 'T' it needs
				// sw_cgi. A miss is an error only when sw_ii is 1; otherwise the value is empty.
				if ('T' == z_mt_n.program_c && 0 == z_n.sw_cgi)
				{
					z_n.err_s = "bad (data name time-job #..) (" + s2_si + ")";
					return false;
				}
				
				find_name_i = i;
				
				find_name_sw_b = find_name_b (command_s, z_n.common_a);
				i = find_name_i;
				data_lp = find_name_data_n;
				
				if (find_name_sw_b)
				{
					command_ii = COMMAND_ASSIGN_SUBSTR;
					break;
				}
				else if (1 == sw_ii)
				{
					z_n.err_s = "not found (data name) (#" + s2_si + ")";
					return false;
				}
				
				command3_s = "";
				command_ii = COMMAND_ASSIGN_WORK;
				break;
			}
			
			// !NAME is refused for program_c 'T' and while now_kind_s starts with STOP; otherwise
			// it gives command3_s as it stands, which is empty on this path.
			if (z_n.starts_with_b (command_s, "!"))
			{
				if ('T' == z_mt_n.program_c)
				{
					z_n.err_s = "bad (data name time-job !..) (" + s2_si + ")";
					return false;
				}
				if (z_n.starts_with_b (now_kind_s, "STOP"))
				{
					z_n.err_s = "bad (data name STOP.. !..) (" + s2_si + ")";
					return false;
				}
				
				command_ii = COMMAND_ASSIGN_WORK;
				break;
			}
			
			break;
		}
		
		// Plain names, and anything the pass above did not settle, are looked up in data_a, set_a
		// and work_a in that order; the first hit wins, and no hit goes to set_data_err_b.
		if (COMMAND_ASSIGN_JOB >= command_ii)
		{
			if (set_data_data_b (command_s, data_a))
			{
				command_ii = COMMAND_ASSIGN_NOT;
			}
			else if (set_data_data_b (command_s, set_a))
			{
				command_ii = COMMAND_ASSIGN_NOT;
			}
			else if (set_data_data_b (command_s, work_a))
			{
				command_ii = COMMAND_ASSIGN_NOT;
			}
			else
			{
				return set_data_err_b (s2_si);
			}
		}
		
		// set_data_data_b reports its hit through set_data_data_n, set_data_data_s and
		// set_data_type_c, which are copied here.
		if (COMMAND_ASSIGN_NOT >= command_ii)
		{
			data_lp = set_data_data_n;
			command3_s = set_data_data_s;
			type_c_ni.c = set_data_type_c;
			
			command_ii = COMMAND_ASSIGN_NAME;
		}
		
		// Items found by @, & or # supply their data_s and the first character of type1_s, or ' '
		// when type1_s is empty.
		if (COMMAND_ASSIGN_SUBSTR >= command_ii)
		{
			command3_s = data_lp.data_s;
			type_c_ni.c = (1 > z_n.length (data_lp.type1_s)) ? ' ' : z_n.get_c (data_lp.type1_s, 0);
			command_ii = COMMAND_ASSIGN_NAME;
		}
		
		// SQL-coded names are typed '+'; WORK-coded names keep the type set earlier.
		if (COMMAND_ASSIGN_SQL >= command_ii)
		{
			type_c_ni.c = '+';
		}
		
		// For reserved and function names data_lp is cleared, so item suffixes such as @LENGTH0
		// end in set_data_err2_b for them.
		if (COMMAND_ASSIGN_WORK >= command_ii)
		{
			data_lp = null;
		}
		if (COMMAND_ASSIGN_NAME >= command_ii)
		{
			// Without a slice the value is used as it is; with one, set_unicode_s cuts it with
			// both bracket numbers and sw3_i before any suffix runs, so NAME@LENGTH[2;3] measures
			// the slice.
			if (-1 == i1_l.i)
			{
				s_ni.s = command3_s;
			}
			else
			{
				s_ni.s = z_n.set_unicode_s (command3_s, i1_l.i, i2_l.i, sw3_i);
			}
			
			// Suffix transforms act on the final text and set the type, '+' for counts and lengths
			// and ' ' for text; @COUNT uses unicode_length, @FORM_LENGTH form_length and @LENGTH
			// the plain length.
			if (false == z_n.equal_b (name3_s, ""))
			{
				if (z_n.equal_b (name3_s, "@COUNT"))
				{
					s_ni.s = z_n.to_string_s (z_n.unicode_length (s_ni.s));
					type_c_ni.c = '+';
				}
				else if (z_n.equal_b (name3_s, "@FORM_LENGTH"))
				{
					s_ni.s = z_n.to_string_s (z_n.form_length (s_ni.s));
					type_c_ni.c = '+';
				}
				else if (z_n.equal_b (name3_s, "@LENGTH"))
				{
					s_ni.s = z_n.to_string_s (z_n.length (s_ni.s));
					type_c_ni.c = '+';
				}
				else if (z_n.equal_b (name3_s, "@LOWER"))
				{
					s_ni.s = z_n.lower_s (s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b (name3_s, "@UPPER"))
				{
					s_ni.s = z_n.upper_s (s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b (name3_s, "@ARG"))
				{
					s_ni.s = z_n.arg_set_s (s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b (name3_s, "@CODE"))
				{
					// @CODE of an empty value is 1; otherwise it is kind_code of the first
					// character.
					s_ni.s = z_n.equal_b (s_ni.s, "") ? "1" : ("" + z_n.kind_code (z_n.get_c (s_ni.s, 0)));
					type_c_ni.c = '+';
				}
				else if (z_n.equal_b (name3_s, "@CODE39"))
				{
					s_ni.s = z_n.code39_s (s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b (name3_s, "@DATE_GOOD"))
				{
					s_ni.s = z_n.date_good_s (s_ni.s, 0);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b (name3_s, "@DATETIME"))
				{
					s_ni.s = z_n.date_time_edit_s (s_ni.s, 2);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b (name3_s, "@DATETIME_GOOD"))
				{
					s_ni.s = z_n.date_time_good_s (s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b (name3_s, "@DIGIT11"))
				{
					s_ni.s = z_n.digit11_s (s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b (name3_s, "@EDIT_ERROR"))
				{
					z_mt_n.edit_b (s_ni, s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b (name3_s, "@FULL_SIZE"))
				{
					s_ni.s = z_n.full_size_s (s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b (name3_s, "@JAN"))
				{
					s_ni.s = z_n.jan_s (s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b (name3_s, "@NEXT"))
				{
					s_ni.s = z_n.next_s (s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b (name3_s, "@SPACE"))
				{
					// @SPACE replaces each character below space with a space and leaves the type
					// as it was.
					string src_s = s_ni.s;
					s_ni.s = "";
					
					for (i = 0; i < z_n.length (src_s); i ++)
					{
						s_ni.s += ' ' > z_n.get_c (src_s, i) ? ' ' : z_n.get_c (src_s, i);
					}
				}
				else if (z_n.equal_b (name3_s, "@SPACE_ERASE"))
				{
					s_ni.s = z_n.replace_s (s_ni.s, " ", "");
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b (name3_s, "@TRIM"))
				{
					s_ni.s = z_n.trim_s (s_ni.s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b (name3_s, "@URL_DECODE"))
				{
					s_ni.s = z_n.url_decode_s (s_ni.s, url_encode_decode_s);
					type_c_ni.c = ' ';
				}
				else if (z_n.equal_b (name3_s, "@URL_ENCODE"))
				{
					s_ni.s = z_n.url_encode_s (s_ni.s, url_encode_decode_s);
					type_c_ni.c = ' ';
				}
				else
				{
					// The remaining suffixes read fields of the data item and so need data_lp; an
					// unknown suffix also ends in set_data_err2_b.
					if (null == data_lp)
					{
						return set_data_err2_b (name3_s);
					}
					else if (z_n.equal_b (name3_s, "@LENGTH0"))
					{
						s_ni.s = z_n.to_string_s (data_lp.length0);
						type_c_ni.c = '+';
					}
					else if (z_n.equal_b (name3_s, "@LENGTH1"))
					{
						s_ni.s = z_n.to_string_s (data_lp.length1);
						type_c_ni.c = '+';
					}
					else if (z_n.equal_b (name3_s, "@LENGTH2"))
					{
						s_ni.s = z_n.to_string_s (data_lp.length2);
						type_c_ni.c = '+';
					}
					else if (z_n.equal_b (name3_s, "@MARK1"))
					{
						s_ni.s = z_n.to_string_s (data_lp.mark1_c);
						type_c_ni.c = ' ';
					}
					else if (z_n.equal_b (name3_s, "@MARK2"))
					{
						s_ni.s = z_n.to_string_s (data_lp.mark2_c);
						type_c_ni.c = ' ';
					}
					else if (z_n.equal_b (name3_s, "@MARK3"))
					{
						s_ni.s = data_lp.mark3_s;
						type_c_ni.c = ' ';
					}
					else if (z_n.equal_b (name3_s, "@MARK4"))
					{
						s_ni.s = data_lp.mark4_s;
						type_c_ni.c = ' ';
					}
					else if (z_n.equal_b (name3_s, "@OLD"))
					{
						// @OLD gives data_save_s with the item's own type, the same type a normal
						// read gives.
						s_ni.s = data_lp.data_save_s;
						type_c_ni.c = 1 > z_n.length (data_lp.type1_s) ? ' ' : z_n.get_c (data_lp.type1_s, 0);
					}
					else if (z_n.equal_b (name3_s, "@SELECT"))
					{
						s_ni.s = data_lp.select_s;
						type_c_ni.c = ' ';
					}
					else if (z_n.equal_b (name3_s, "@TITLE"))
					{
						s_ni.s = data_lp.title_s;
						type_c_ni.c = ' ';
					}
					else if (z_n.equal_b (name3_s, "@TYPE1"))
					{
						s_ni.s = data_lp.type1_s;
						type_c_ni.c = ' ';
					}
					else if (z_n.equal_b (name3_s, "@TYPE2"))
					{
						s_ni.s = z_n.to_string_s (data_lp.type2_c);
						type_c_ni.c = ' ';
					}
					else if (z_n.equal_b (name3_s, "@WHERE"))
					{
						s_ni.s = data_lp.where_s;
						type_c_ni.c = ' ';
					}
					else
					{
						return set_data_err2_b (name3_s);
					}
				}
			}
		}
		
		return true;
	}
}
