public partial class ii_program_l {
// get_data_b ---------------------------------------------------
    private bool get_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni, string s1_si, string s2_si, int sw_ii) {
        // The two pieces are joined and parsed as one name. Only s2_si is passed to set_data_err_b
        // and quoted in the error messages, so those messages name the second piece, not the
        // joined text.
        string s_si = s1_si + s2_si;
        // Both outputs are cleared first. Every early return, including each error return,
        // therefore leaves an empty string and a blank type character rather than what the
        // caller's holders held before.
        s_ni.s = "";
        type_c_ni.c = ' ';
        // c_i is the data item whose attributes the trailing @-functions read. The stages near the
        // end either keep a found item here or set it to null for computed values. A null here
        // makes the item-only functions such as @TITLE fail.
        ii_data_l c_i = new ii_data_l();
        ii_zz_l i_i = new ii_zz_l();
        ii_zz_l t_i = new ii_zz_l();
        // i_i and t_i receive the numbers read from a trailing bracket. The first number is the
        // one before ';' or ']' and the second is the one after ';'. A value of -1 in i_i means no
        // bracket was given, and the output stage then copies the value as it is instead of
        // calling set_unicode_s.
        i_i.i = -1; t_i.i = -1;
        // unicode_sw is handed to set_unicode_s. It drops to 0 only when the bracket has a second
        // ';' right after the first one. i and y are scratch indexes that many branches reuse for
        // different purposes.
        int unicode_sw = 1,  i,  y;
        string value_s = "",  function_s = "";
        string column_s;
        // These holders are passed to word_b. position_ni is the scan position it advances,
        // word_ni takes the extracted word and mark_ni takes the character that ended it. The
        // _TABLE keyword later reuses word_ni as an edit_b target.
        ii_zz_l position_ni = new ii_zz_l(),  word_ni = new ii_zz_l();
        ii_zz_l mark_ni = new ii_zz_l();

        c_i = new ii_data_l();
        string value_mark_s = "",  like_kind_s = "",  operator1_s = "",  operator2_s = "";

        // An empty name is not an error: it succeeds with an empty result and the blank type set
        // above.
        if (z_n.equal_b(s_si, "")) {
            s_ni.s = "";
            return true;
        }
        // Text wrapped in single quotes is a literal. The quotes are stripped and each doubled
        // quote is collapsed. Example: 'AB''C' (7 characters) keeps the 5 inner characters AB''C,
        // which become AB'C. The type stays blank and no @-function or bracket is applied.
        if (1 < z_n.length(s_si) && z_n.get_c(s_si, 0) == '\'' && z_n.get_c(s_si, z_n.length(s_si)-1) == '\'') {
            s_ni.s = z_n.replace_s(z_n.substring_s(s_si, 1, z_n.length(s_si)-2), "''", "'");
            return true;
        }
        // column_s is the upper-cased, trimmed working copy that every keyword test uses, so
        // keyword matching ignores case. s_si keeps the original spelling, which the literal tests
        // and the bracket scanner read.
        column_s = z_n.trim_s(z_n.upper_s(s_si));
    

    // @start------------------------------------------------------
        int START_C = 1,  ABORT_C = 2,  MULTI_C = 3,  KIND_C = 4,  NUMBER_C = 5;
        // These are ordered stage codes. After the parsing loop, each final block runs when
        // control is at or below its code, so a low code passes through several blocks in turn.
        // ABORT_C leads to a plain data-name lookup. MULTI_C takes the found item. KIND_C takes
        // c_i's data and type. NUMBER_C forces the '+' type. COMP_C drops c_i. FUNCTION_C applies
        // the bracket and the @-function. CONTROL_C is above them all, so a literal found early
        // skips every final block.
        int COMP_C = 6,  FUNCTION_C = 7,  CONTROL_C = 8;
        // A control of 0 means nothing has been decided yet. The literal tests below run only in
        // that state, so a name with a bracket suffix is never read as a number.
        int control = 0;

        // A '[' counts only when it is past the first character. position_ni takes its index and
        // the loop below runs once, as a breakable block.
        if (0 < (position_ni.i = z_n.index(s_si, '['))) {
            for ( ; ; ) {
                // The post-increment moves position_ni past the '['. Example: for NAME[2;3], '['
                // is at index 4, so column_s becomes NAME and scanning resumes at index 5. The
                // word 2 is read up to ';' and the word 3 up to ']'.
                column_s = z_n.upper_s(z_n.trim_s(z_n.substring_s(s_si, 0, position_ni.i++)));
                // If only blanks come before the '[', the bracket is ignored. The whole name is
                // used again, i_i stays -1 and control stays 0, so the literal tests and keyword
                // rules see the full text.
                if (z_n.equal_b(column_s, "")) {
                    column_s = z_n.trim_s(z_n.upper_s(s_si));
                    position_ni.i = 0;
                    break;
                }
                // The first number is read up to whichever of ';' or ']' comes first. A failed
                // scan makes the whole lookup fail with whatever error word_b left.
                if (!z_n.word_b(word_ni, position_ni, mark_ni, s_si, ";]", 1)) {
                    return false;
                }
                // After ';', characters below a space are skipped before testing for a second ';'.
                // Spaces are not skipped, because a space is not below itself.
                if (mark_ni.c == ';') {
                    for ( ; ; ) {
                        if (z_n.length(s_si) > position_ni.i && ' ' > z_n.get_c(s_si, position_ni.i)) {
                            position_ni.i++;
                            continue;
                        }
                        break;
                    }
                    // A doubled ';;' between the numbers sets unicode_sw to 0. Example: NAME[2;;3]
                    // passes 2, 3 and 0 to set_unicode_s, while NAME[2;3] passes 2, 3 and 1.
                    if (z_n.length(s_si) > position_ni.i && z_n.get_c(s_si, position_ni.i) == ';') {
                        unicode_sw = 0;
                        position_ni.i++;
                    }
                }
                // compute_b turns the word into the number in i_i, so the bracket may hold
                // whatever compute_b accepts, not only digits. Zero is then rejected with a "bad
                // (position)" error.
                if (!compute_b(i_i, word_ni.s)) {
                    return false;
                }
                if (0 == i_i.i) {
                    z_n.err_s = "bad (position) (" + word_ni.s + ") ";
                    return false;
                }
                // The second number is read only when ';' ended the first one. Without it, t_i
                // stays -1 and only the first number reaches set_unicode_s.
                if (mark_ni.c == ';') {
                    if (!z_n.word_b(word_ni, position_ni, mark_ni, s_si, "]", 1)) {
                        return false;
                    }
                    if (!compute_b(t_i, word_ni.s)) {
                        return false;
                    }
                }
                // START_C marks the bracket as parsed. It also keeps control at or below START_C,
                // so the keyword loop below still runs on the name before the bracket.
                control = START_C;
                break;
            }
        }
        // With no bracket, the text is tried as a decimal, then as a floating value, then as a 0X
        // hex code. The for loop is a single-pass block that each successful test leaves with
        // CONTROL_C, bypassing every later stage.
        if (0 == control) {
            int decimal_i = 0;
            for ( ; ; ) {
                // @decimal
                z_n.to_decimal_d(s_si, '-', z_n.decimal_d(0), 0);
                // A parse that z_n.return_b reports as successful returns the original, untrimmed
                // text with type '-'. No bracket, @-function or data lookup is applied to it.
                if (z_n.return_b) {
                    s_ni.s = s_si;
                    type_c_ni.c = '-';
                    control = CONTROL_C;
                    break;
                }
                // @float
                z_n.to_double_o(s_si, 0.0, 0);
                // The same rule applies when the floating parse succeeds. s_ni keeps the caller's
                // spelling and the type is '-'.
                if (z_n.return_b) {
                    s_ni.s = s_si;
                    type_c_ni.c = '-';
                    control = CONTROL_C;
                    break;
                }
                // @hex
                string hex_s = z_n.upper_s(s_si);
                // 0X followed by one to four characters makes a single character from the hex
                // digits. The scan stops at the first non-hex digit, so 0X4G uses only the 4. With
                // no valid digit at all, such as 0XZ, the code stays 0. The type is left blank.
                if (z_n.starts_with_b(hex_s, "0X")
                    && 3 <= z_n.length(hex_s) && 6 >= z_n.length(hex_s)) {
                    i = 2;
                    while (z_n.length(hex_s) > i) {
                        if (-1 == z_n.hex(z_n.get_c(hex_s, i))) {
                            break;
                        } else {
                            // The digits build the code one nibble at a time. Example: 0X41 gives
                            // 0*16+4 = 4, then 4*16+1 = 65, which becomes the character 'A'. Four
                            // digits at most keep the code within a char.
                            decimal_i = decimal_i * 16 + z_n.hex(z_n.get_c(hex_s, i));
                        }
                        i++;
                    }
                    s_ni.s = z_n.to_string_s((char)decimal_i);
                    control = CONTROL_C;
                    break;
                }
                // Nothing literal matched, so control is still 0 and the name goes on to the
                // keyword and data-name rules.
                break;
            }
        }
        // This loop makes at most one pass. Every route out of its body is a break or a return,
        // and the breaks leave control at the stage that was chosen.
        while (START_C >= control) {
            // A '@' found at index 1 or later splits off an @-function suffix, which is applied in
            // the last stage. Example: NAME@LENGTH leaves column_s as NAME and function_s as
            // @LENGTH. A '@' at index 0 stays part of the name, so @-prefixed names reach their
            // own rule below.
            if (2 < z_n.length(column_s)) {
                if (-1 != (i = z_n.index(column_s, '@', 1))) {
                    function_s = z_n.upper_s(z_n.substring_s(column_s, i));
                    column_s = z_n.upper_s(z_n.substring_s(column_s, 0, i));
                }
            }
            // @common
            if (z_n.starts_with_b(column_s, "_")) {
                // Fixed keywords beginning with '_' are matched by exact name. A matching case
                // sets value_s and chooses a stage: COMP_C for text, NUMBER_C when the result
                // should carry the '+' type, KIND_C when a whole data item is taken. A name with
                // no case, or a case that leaves control unchanged, falls to the function-call and
                // numbered-name rules below.
                switch (column_s) {
                // A lone underscore stands for a single space, so a space can be written where a
                // bare space would be trimmed away.
                case "_":
                    value_s = " ";
                    control = COMP_C;
                    break;
                case "_A":
                    value_s = "@";
                    control = COMP_C;
                    break;
                // The result is empty unless and_space_s is set, in which case it is wrapped as "
                // AND(...)" with a leading space, ready to be appended to a condition.
                case "_AND_SPACE":
                    value_s = "";
                    if (!z_n.equal_b(and_space_s, "")) {
                        value_s = " AND(" + and_space_s + ")";
                    }
                    control = COMP_C;
                    break;
                case "_ARG":
                    value_s = arg_s;
                    control = COMP_C;
                    break;
                case "_C":
                    value_s = z_mt_n.db_n.c_s;
                    control = COMP_C;
                    break;
                case "_CGI_INFO":
                    value_s = z_n.cgi_info_s;
                    control = COMP_C;
                    break;
                case "_CGI_INFO_BEGIN":
                    value_s = z_n.cgi_info_begin_s;
                    control = COMP_C;
                    break;
                case "_CGI_INFO_JOB":
                    value_s = z_n.cgi_info_job_s;
                    control = COMP_C;
                    break;
                case "_CGI_INFO_END":
                    value_s = z_n.cgi_info_end_s;
                    control = COMP_C;
                    break;
                case "_CHECK_TYPE":
                    value_s = z_mt_n.db_n.CHECK_TYPE_S;
                    control = COMP_C;
                    break;
                case "_CHECK1_TYPE":
                    value_s = z_mt_n.db_n.CHECK_TYPE_S;
                    control = COMP_C;
                    break;
                case "_CHECK2_TYPE1":
                    value_s = z_n.CHECK2_TYPE1_CHAR_S + "," + z_n.CHECK2_TYPE1_NCHAR_S
                        + "," + z_n.CHECK2_TYPE1_DECIMAL_S + ","
                        + z_n.CHECK2_TYPE1_DATETIME_S + "," + z_n.CHECK2_TYPE1_FLOAT_S;
                    control = COMP_C;
                    break;
                case "_CHECK2_TYPE1_CHAR":
                    value_s = z_n.CHECK2_TYPE1_CHAR_S;
                    control = COMP_C;
                    break;
                case "_CHECK2_TYPE1_NCHAR":
                    value_s = z_n.CHECK2_TYPE1_NCHAR_S;
                    control = COMP_C;
                    break;
                case "_CHECK2_TYPE1_DECIMAL":
                    value_s = z_n.CHECK2_TYPE1_DECIMAL_S;
                    control = COMP_C;
                    break;
                case "_CHECK2_TYPE1_FLOAT":
                    value_s = z_n.CHECK2_TYPE1_FLOAT_S;
                    control = COMP_C;
                    break;
                case "_CHECK2_TYPE1_DATETIME":
                    value_s = z_n.CHECK2_TYPE1_DATETIME_S;
                    control = COMP_C;
                    break;
                case "_CHECK2_TYPE1_INT":
                    value_s = z_n.CHECK2_TYPE1_INT_S;
                    control = COMP_C;
                    break;
                case "_CHECK2_TYPE2_CHAR":
                    value_s = z_n.CHECK2_TYPE2_CHAR_S;
                    control = COMP_C;
                    break;
                case "_CHECK2_TYPE2_NCHAR":
                    value_s = z_n.CHECK2_TYPE2_NCHAR_S;
                    control = COMP_C;
                    break;
                case "_CHECK2_TYPE2_DECIMAL":
                    value_s = z_n.CHECK2_TYPE2_DECIMAL_S;
                    control = COMP_C;
                    break;
                case "_(C":
                case "_C(":
                case "_CL":
                    value_s = z_mt_n.db_n.cl_s;
                    control = COMP_C;
                    break;
                case "_CODE":
                    value_s = code_s;
                    control = COMP_C;
                    break;
                case "_CODE39":
                    value_s = code39_s;
                    control = COMP_C;
                    break;
                case "_COMPUTER":
                    value_s = z_n.replace_s(
                        z_n.upper_s(z_n.machine_name_s()), '-', '_');
                    control = COMP_C;
                    break;
                case "_COMPUTER_NAME":
                    value_s = z_n.upper_s(z_n.machine_name_s());
                    control = COMP_C;
                    break;
                // The value and the type both come from entry 0 of common_a. The type set here
                // survives, because COMP_C only clears c_i and never resets type_c_ni, unlike
                // NUMBER_C, which would force '+'.
                case "_COUNTER":
                    value_s = ((ii_data_l)z_n.get_n(z_n.common_a, 0)).data_s;
                    type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(z_n.common_a, 0)).type1_s, 0);
                    control = COMP_C;
                    break;
                case "_)C":
                case "_C)":
                case "_CR":
                    value_s = z_mt_n.db_n.cr_s;
                    control = COMP_C;
                    break;
                case "_CURSOR_BEGIN":
                    value_s = z_mt_n.db_n.cursor_begin9_s;
                    control = COMP_C;
                    break;
                case "_CURSOR_CURSOR":
                    value_s = z_mt_n.db_n.cursor_cursor_s;
                    control = COMP_C;
                    break;
                case "_CURSOR_END":
                    value_s = z_mt_n.db_n.cursor_end0_s;
                    control = COMP_C;
                    break;
                case "_CURSOR_FETCH":
                    value_s = z_mt_n.db_n.cursor_fetch_s;
                    control = COMP_C;
                    break;
                case "_CURSOR_LOOP":
                    value_s = z_mt_n.db_n.cursor_loop_s;
                    control = COMP_C;
                    break;
                case "_CURSOR_START":
                    value_s = z_mt_n.db_n.cursor_start_s;
                    control = COMP_C;
                    break;
                case "_CURSOR_STOP":
                    value_s = z_mt_n.db_n.cursor_stop_s;
                    control = COMP_C;
                    break;
                case "_D":
                    value_s = z_mt_n.db_n.d_s;
                    control = COMP_C;
                    break;
                // _DATA takes the current item now_n whole, so the KIND stage supplies its data
                // and type and the item-only @-functions can read it. Without a current item, the
                // set_data_err_b result is returned.
                case "_DATA":
                    if (now_kind_b()) {
                        c_i = now_n;
                        control = KIND_C;
                    } else {
                        return set_data_err_b(s2_si);
                    }
                    break;
                // All four names give the same figure: the count of data_a minus one, because
                // entry 0 lies outside the 1-based range that the numbered forms below accept.
                // With four entries the result is 3.
                case "_GROUP_COUNT":
                case "_LEFT_COUNT":
                case "_SELECT_COUNT":
                case "_DATA_COUNT":
                    value_s = "" + (z_n.count(data_a) - 1);
                    control = NUMBER_C;
                    break;
                case "_DATA_ALL":
                    value_s = data_all_s;
                    control = COMP_C;
                    break;
                case "_DATA_ALL_SQL":
                    value_s = data_all_sql_s;
                    control = COMP_C;
                    break;
                case "_DATE":
                    value_s = date_s;
                    control = COMP_C;
                    break;
                case "_DATE_GOOD":
                    value_s = date_good_s;
                    control = COMP_C;
                    break;
                case "_DATETIME":
                    value_s = date_time_s;
                    control = COMP_C;
                    break;
                case "_DATETIME_GOOD":
                    value_s = date_time_good_s;
                    control = COMP_C;
                    break;
                case "_DIGIT11":
                    value_s = digit11_s;
                    control = COMP_C;
                    break;
                case "_DB":
                    value_s = "" + z_n.db_c;
                    control = COMP_C;
                    break;
                case "_DB_ERROR":
                    value_s = z_n.db_error_s;
                    control = COMP_C;
                    break;
                // The header is assembled from db_c. For 'I': "I_" + system_s + "_" + the first
                // letter of real_test_s. For 'D': only that first letter. Any other db_c uses
                // user_sep_s in place of both underscores. For 'P' the whole result is
                // lower-cased. Example for 'I' with system ABC and real_test REAL: I_ABC_R.
                case "_DB_HEADER":
                    value_s = (z_n.db_c != 'D' ? ("I" + (z_n.db_c != 'I' ?
                        z_mt_n.db_n.user_sep_s : "_") + z_n.system_s + (z_n.db_c != 'I' ?
                        z_mt_n.db_n.user_sep_s : "_")) : "")
                        + z_n.substring_s(z_n.real_test_s, 0, 1);
                    if (z_n.db_c == 'P') {
                        value_s = z_n.lower_s(value_s);
                    }
                    control = COMP_C;
                    break;
                case "_DB_I_ERROR":
                    value_s = z_n.db_i_error_s;
                    control = COMP_C;
                    break;
                case "_DB_SOFT":
                    value_s = z_n.db_soft_s;
                    control = COMP_C;
                    break;
                case "_DRIVES":
                    value_s = z_n.drives_s();
                    control = COMP_C;
                    break;
                case "_E":
                    value_s = z_mt_n.db_n.e_s;
                    control = COMP_C;
                    break;
                case "_EC":
                    value_s = z_mt_n.db_n.ec_s;
                    control = COMP_C;
                    break;
                case "_EDIT":
                    value_s = edit_s;
                    control = COMP_C;
                    break;
                case "_EDIT_ERROR":
                    value_s = edit_error_s;
                    control = COMP_C;
                    break;
                case "_ENVIRONMENT":
                    value_s = environment_s;
                    control = COMP_C;
                    break;
                case "_ERROR":
                    value_s = z_n.err_s;
                    control = COMP_C;
                    break;
                case "_EXE_NAME":
                    value_s = z_n.exe_name_s;
                    control = COMP_C;
                    break;
                case "_EXE_OPTION":
                    value_s = z_n.exe_option_s;
                    control = COMP_C;
                    break;
                case "_EXE_PARAM":
                    value_s = z_n.exe_param_s;
                    control = COMP_C;
                    break;
                case "_EXE_PATH":
                    value_s = z_n.exe_path_s;
                    control = COMP_C;
                    break;
                // The _FIND_ values, like _FOR and _FROM below, go through NUMBER_C, so their type
                // comes out as '+' whatever text they hold.
                case "_FIND_CHAR":
                    value_s = find_char_s;
                    control = NUMBER_C;
                    break;
                case "_FIND_CHAR_NOT":
                    value_s = find_char_not_s;
                    control = NUMBER_C;
                    break;
                case "_FIND_CHAR_LAST":
                    value_s = find_char_last_s;
                    control = NUMBER_C;
                    break;
                case "_FIND_CHAR_LAST_NOT":
                    value_s = find_char_last_not_s;
                    control = NUMBER_C;
                    break;
                case "_FIND_COUNT":
                    value_s = find_count_s;
                    control = NUMBER_C;
                    break;
                case "_FIND_REPEAT":
                    value_s = find_repeat_s;
                    control = NUMBER_C;
                    break;
                case "_FIND_STRING":
                    value_s = find_string_s;
                    control = NUMBER_C;
                    break;
                case "_FIND_STRING_NOT":
                    value_s = find_string_not_s;
                    control = NUMBER_C;
                    break;
                case "_FIND_STRING_LAST":
                    value_s = find_string_last_s;
                    control = NUMBER_C;
                    break;
                case "_FIND_STRING_LAST_NOT":
                    value_s = find_string_last_not_s;
                    control = NUMBER_C;
                    break;
                case "_FOR":
                    value_s = z_mt_n.db_n.for_s;
                    control = NUMBER_C;
                    break;
                case "_FROM":
                    value_s = z_mt_n.db_n.from_s;
                    control = NUMBER_C;
                    break;
                case "_PART":
                    value_s = z_n.part_s;
                    control = COMP_C;
                    break;
                case "_PI":
                    value_s = "3.14159265358979";
                    control = NUMBER_C;
                    break;
                case "_SETUP":
                    value_s = z_n.setup_s;
                    control = COMP_C;
                    break;
                case "_SPACE":
                    value_s = space_s;
                    control = COMP_C;
                    break;
                case "_SPACE_ERASE":
                    value_s = space_erase_s;
                    control = COMP_C;
                    break;
                case "_SQL":
                    value_s = z_n.sql_s;
                    control = COMP_C;
                    break;
                case "_SQL_FILE":
                    value_s = z_n.job_s + z_n.hh_s + z_n.mm_s;
                    control = COMP_C;
                    break;
                case "_SQL_FILE_COUNT":
                    value_s = "" + file_record_cnt;
                    control = NUMBER_C;
                    break;
                case "_SQL_FILE_COLUMN":
                    value_s = "" + file_column_cnt;
                    control = NUMBER_C;
                    break;
                case "_SQL_OLD":
                    value_s = z_n.sql_old_s;
                    control = COMP_C;
                    break;
                case "_FONT":
                    value_s = "" + z_n.font_org_s;
                    control = COMP_C;
                    break;
                case "_FONT_SIZE":
                    value_s = "" + z_mt_n.lang_font_org;
                    control = NUMBER_C;
                    break;
                case "_FRAMEWORK":
                    value_s = "" + z_n.FRAMEWORK_C;
                    control = COMP_C;
                    break;
                case "_FROM_WORK":
                    value_s = "";
                    control = NUMBER_C;
                    break;
                case "_FROM_COUNT":
                    value_s = "" + z_n.count(join_a);
                    control = NUMBER_C;
                    break;
                case "_FROM_DUAL":
                    value_s = z_n.replace_s(z_mt_n.db_n.from_dual_s, "*",
                        z_n.system_s + z_n.substring_s(z_n.real_test_s, 0, 1));
                    control = COMP_C;
                    break;
                case "_FULL_SIZE":
                    value_s = full_size_s;
                    control = COMP_C;
                    break;
                case "_FUNC_BEGIN":
                    value_s = z_mt_n.db_n.func_begin_s;
                    control = COMP_C;
                    break;
                case "_FUNC_END":
                    value_s = z_mt_n.db_n.func_end_s;
                    control = COMP_C;
                    break;
                case "_FUNC_RETURNS":
                    value_s = z_mt_n.db_n.func_returns_s;
                    control = COMP_C;
                    break;
                case "_HAVING":
                    value_s = having_s;
                    control = COMP_C;
                    break;
                case "_HHMM":
                    value_s = z_n.hh_s + z_n.mm_s;
                    control = COMP_C;
                    break;
                case "_ICHART":
                case "_IPRINT":
                    value_s = "mono";
                    control = COMP_C;
                    break;
                // Six characters taken from index 1 give ICHART or IPRINT. The result is the bin
                // path + that word + "U" + the FRAMEWORK_C character + ".EXE".
                case "_ICHART2":
                case "_IPRINT2":
                    value_s = z_n.get_bin_path_s()
                        + z_n.substring_s(column_s, 1, 6) + "U"
                        + z_n.FRAMEWORK_C + ".EXE";
                    control = COMP_C;
                    break;
                case "_INP_OUT":
                    value_s = z_n.inp_out_s;
                    control = COMP_C;
                    break;
                case "_INPUT":
                    value_s = z_n.to_string_s(z_n.input_c);
                    control = COMP_C;
                    break;
                // The value is one more than keyboard_n.get_unicode() returns, and it is typed as
                // a number.
                case "_INPUT_POSITION":
                    value_s = "" + (keyboard_n.get_unicode() + 1);
                    control = NUMBER_C;
                    break;
                case "_INSTANCE":
                    value_s = z_n.instance_s;
                    control = COMP_C;
                    break;
                case "_I":
                    value_s = z_n.get_bin_path_s();
                    control = COMP_C;
                    break;
                case "_IDB_L":
                    value_s = z_n.lower_s("I_" + z_n.system_s + "_" + z_n.real_test_s);
                    control = COMP_C;
                    break;
                case "_IV":
                    value_s = z_n.iv_s;
                    control = COMP_C;
                    break;
                case "_JAN":
                    value_s = jan_s;
                    control = COMP_C;
                    break;
                case "_JOB":
                    value_s = z_n.job_s;
                    control = COMP_C;
                    break;
                case "_JOB_CGI":
                    value_s = z_n.job_cgi_s;
                    control = COMP_C;
                    break;
                case "_JOB_NAME":
                    value_s = z_n.job_name_s;
                    control = COMP_C;
                    break;
                case "_JOB_PART":
                    value_s = job_part_s;
                    control = COMP_C;
                    break;
                case "_JOB_PERMISSION":
                    value_s = job_permission_s;
                    control = COMP_C;
                    break;
                // An empty json_a gives "0". Otherwise the xml_json field of its last entry is
                // returned as text. _XML further down follows the same rule with xml_a.
                case "_JSON":
                    if (0 == z_n.count(json_a)) {
                        value_s = "0";
                    } else {
                        value_s = "" + ((ii_xml_json_l)z_n.get_n(json_a, z_n.count(json_a) - 1)).xml_json;
                    }
                    control = NUMBER_C;
                    break;
                case "_SQL_PERMISSION":
                    value_s = sql_permission_s;
                    control = COMP_C;
                    break;
                case "_L":
                    value_s = "{";
                    control = COMP_C;
                    break;
                case "_LANG":
                    value_s = z_n.lang_s;
                    control = COMP_C;
                    break;
                case "_LANG_SYSTEM":
                    value_s = z_n.lang_system_s;
                    control = COMP_C;
                    break;
                case "_CHECK2":
                case "_LIST_BOX_COMMENT":
                    value_s = z_mt_n.listbox_n.comment_s;
                    control = COMP_C;
                    break;
                case "_LOCK1":
                    value_s = z_mt_n.db_n.lock1_s;
                    control = COMP_C;
                    break;
                case "_LOCK2":
                    value_s = z_mt_n.db_n.lock2_s;
                    control = COMP_C;
                    break;
                case "_LOGIN_ID":
                    value_s = login_id_s;
                    control = COMP_C;
                    break;
                case "_LOGIN_ID_ADMIN":
                    value_s = z_mt_n.db_n.admin_s;
                    control = COMP_C;
                    break;
                case "_LOWER":
                    value_s = lower_s;
                    control = COMP_C;
                    break;
                // These pass the whole keyword and real_test_s to _pmx_s with an empty third
                // argument. The _W family below differs in supplying inp_out_s or a letter from
                // the name as that third argument.
                case "_M":
                case "_MM":
                case "_MX":
                    value_s = _pmx_s(column_s, 
                        z_n.real_test_s, "", job_permission_s, job_part_s);
                    control = COMP_C;
                    break;
                // Four characters from index 3 are the word after "_M_". Example: _M_REAL passes
                // REAL and _M_TEST passes TEST in place of real_test_s.
                case "_M_REAL":
                case "_M_TEST":
                    value_s = _pmx_s(column_s, 
                        z_n.substring_s(column_s, 3, 4), "",
                        job_permission_s, job_part_s);
                    control = COMP_C;
                    break;
                // The "_MM_" prefix is one character longer, so the four characters are taken from
                // index 4. _MM_REAL yields REAL.
                case "_MM_REAL":
                case "_MM_TEST":
                    value_s = _pmx_s(column_s, 
                        z_n.substring_s(column_s, 4, 4), "",
                        job_permission_s, job_part_s);
                    control = COMP_C;
                    break;
                case "_MENU_KIND":
                    value_s = z_n.menu_kind_s;
                    control = COMP_C;
                    break;
                case "_MENU_PERMISSION":
                    value_s = z_n.menu_permission_s;
                    control = COMP_C;
                    break;
                case "_MENU_SECURITY":
                    value_s = z_n.menu_security_s;
                    control = COMP_C;
                    break;
                case "_N":
                    value_s = z_mt_n.db_n.n_s;
                    control = COMP_C;
                    break;
                // With no current item, control is left unchanged. The name then reaches the _NAME
                // prefix rule below, which needs digits after _NAME, so a bare _NAME ends in
                // set_data_err_b.
                case "_NAME":
                    if (now_kind_b()) {
                        value_s = now_n.name_s;
                        control = COMP_C;
                    }
                    break;
                // Any exception from the alias lookup, for example when now_n is not set, is
                // caught and turned into an empty result instead of failing the lookup.
                case "_NAME_SQL":
                    try {
                        value_s = z_mt_n.set_alias_column_name_s(now_n.name_s);
                    } catch (System.Exception) {
                        value_s = "";
                    }
                    control = COMP_C;
                    break;
                case "_NEXT":
                    value_s = next_s;
                    control = COMP_C;
                    break;
                case "_NEW_LINE":
                    value_s = z_n.new_line_s();
                    control = COMP_C;
                    break;
                case "_NOW_DATE":
                    value_s = z_mt_n.db_n.now_date_s;
                    control = COMP_C;
                    break;
                case "_NOW0":
                    value_s = z_mt_n.db_n.now0_s;
                    control = COMP_C;
                    break;
                case "_NOW8":
                    value_s = z_mt_n.db_n.now8_s;
                    control = COMP_C;
                    break;
                case "_NOW17":
                    value_s = z_mt_n.db_n.now17_s;
                    control = COMP_C;
                    break;
                case "_O":
                    value_s = o_o_s;
                    control = COMP_C;
                    break;
                // These names without parentheses call o_insert_update_s with the keyword alone.
                // The parenthesised forms further down first store their arguments in
                // o_insert_update_sx.
                case "_O_INSERT":
                case "_O_INSERT2":
                case "_O_UPDATE_ADD":
                case "_O_UPDATE_ADD2":
                case "_O_UPDATE_CHANGE":
                case "_O_UPD_CHA":
                case "_O_UPDATE_CHANGE2":
                case "_O_UPD_CHA2":
                    value_s = o_insert_update_s(column_s);
                    control = COMP_C;
                    break;
                case "_O_DATA":
                    value_s = z_mt_n.db_n.o_data_s;
                    control = COMP_C;
                    break;
                case "_O_DATA_SQL":
                    value_s = z_mt_n.db_n.o_data_sql_s;
                    control = COMP_C;
                    break;
                case "_O_DEFAULT":
                    value_s = z_mt_n.db_n.o_default_s;
                    control = COMP_C;
                    break;
                // _O_ELSE closes the current block with o_end_s and opens an "ELSE BEGIN" block,
                // so it can sit between _O_IF and _O_END.
                case "_O_ELSE":
                    value_s = z_mt_n.db_n.o_end_s + "  ELSE BEGIN ";
                    control = COMP_C;
                    break;
                case "_O_END":
                    value_s = z_mt_n.db_n.o_end_s;
                    control = COMP_C;
                    break;
                case "_O_END_IF":
                    value_s = z_mt_n.db_n.o_end_if_s;
                    control = COMP_C;
                    break;
                case "_O_EQUAL":
                    value_s = z_mt_n.db_n.o_equal_s;
                    control = COMP_C;
                    break;
                case "_O_FD":
                    value_s = z_mt_n.db_n.o_fd_s;
                    control = COMP_C;
                    break;
                case "_O_FROM":
                    value_s = z_mt_n.db_n.o_from_s;
                    control = COMP_C;
                    break;
                case "_O_FS":
                    value_s = z_mt_n.db_n.o_fs_s;
                    control = COMP_C;
                    break;
                case "_O_IF":
                    value_s = z_mt_n.db_n.o_if_s;
                    control = COMP_C;
                    break;
                case "_O_IF_END":
                    value_s = z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s;
                    control = COMP_C;
                    break;
                case "_O_IN1":
                    value_s = z_mt_n.db_n.o_in1_s;
                    control = COMP_C;
                    break;
                case "_O_IN2":
                    value_s = z_mt_n.db_n.o_in2_s;
                    control = COMP_C;
                    break;
                case "_O_INTO":
                    value_s = o_into_s;
                    control = COMP_C;
                    break;
                case "_O_NEW":
                    value_s = z_mt_n.db_n.o_new_s;
                    control = COMP_C;
                    break;
                case "_O_OLD":
                    value_s = z_mt_n.db_n.o_old_s;
                    control = COMP_C;
                    break;
                case "_O_DECLARE":
                    value_s = z_mt_n.db_n.o_declare_s;
                    control = COMP_C;
                    break;
                case "_O_SET":
                    value_s = z_mt_n.db_n.o_set_s;
                    control = COMP_C;
                    break;
                case "_O_SQL":
                    value_s = o_sql_s;
                    control = COMP_C;
                    break;
                case "_O_THEN":
                    value_s = z_mt_n.db_n.o_then_s;
                    control = COMP_C;
                    break;
                case "_O_WD":
                    value_s = z_mt_n.db_n.o_wd_s;
                    control = COMP_C;
                    break;
                // _O_WHERE appends a Z_CANCEL=' ' filter to o_where_s, while _O_WHERE2 returns
                // o_where_s unchanged.
                case "_O_WHERE":
                    value_s = o_where_s + " AND Z_CANCEL=' '";
                    control = COMP_C;
                    break;
                case "_O_WHERE2":
                    value_s = o_where_s;
                    control = COMP_C;
                    break;
                case "_O_WS":
                    value_s = z_mt_n.db_n.o_ws_s;
                    control = COMP_C;
                    break;
                case "_OBJECT_AS":
                    value_s = z_mt_n.db_n.object_as_s;
                    control = COMP_C;
                    break;
                case "_OBJECT_BEGIN":
                    value_s = z_mt_n.db_n.object_begin_s;
                    control = COMP_C;
                    break;
                case "_OBJECT_END":
                    value_s = z_mt_n.db_n.object_end_s;
                    control = COMP_C;
                    break;
                case "_OBJECT_MAIN":
                    value_s = z_mt_n.db_n.object_main_s;
                    control = COMP_C;
                    break;
                // A nonzero order_count is used as it is. At zero, the data_a count minus one
                // takes its place, the same figure _DATA_COUNT gives.
                case "_ORDER_COUNT":
                    value_s = "" + (0 != order_count ?
                        order_count : z_n.count(data_a) - 1);
                    control = NUMBER_C;
                    break;
                case "_OS":
                    value_s = "" + z_n.os_c;
                    control = COMP_C;
                    break;
                case "_OS_DRIVE":
                    value_s = z_n.os_drive_s;
                    control = COMP_C;
                    break;
                case "_OS_VERSION":
                    value_s = z_n.os_ver_s;
                    control = COMP_C;
                    break;
                case "_P":
                    value_s = z_n.dir_s;
                    control = COMP_C;
                    break;
                // Two characters starting at index 6 of pass_date_s are returned, or an empty
                // string when no pass date is stored.
                case "_PASS_DAY":
                    value_s = (!z_n.equal_b(z_mt_n.pass_date_s, "")) ?
                        z_n.substring_s(z_mt_n.pass_date_s, 6, 2) : "";
                    control = COMP_C;
                    break;
                case "_PASSWORD":
                    value_s = z_n.password_s;
                    control = COMP_C;
                    break;
                case "_PASSWORD64_CHECK":
                    value_s = z_n.password64_check_s;
                    control = COMP_C;
                    break;
                case "_PASSWORD_LINK":
                    value_s = z_n.password_s;
                    control = COMP_C;
                    break;
                case "_PAGE_SW":
                    value_s = z_n.page_sw_s;
                    control = COMP_C;
                    break;
                case "_PATH":
                    value_s = z_n.get_tmp_path_s("");
                    control = COMP_C;
                    break;
                // These person and permission values are refused with a "not ready" error until
                // sw_security_b is set. The check returns false instead of giving an empty value.
                case "_PERMISSION":
                    if (!sw_security_b) {
                        z_n.err_s = "not ready (" + column_s + ")";
                        return false;
                    }
                    value_s = z_n.person_permission_s;
                    control = COMP_C;
                    break;
                case "_PERSON":
                    if (!sw_security_b) {
                        z_n.err_s = "not ready (" + column_s + ")";
                        return false;
                    }
                    value_s = z_n.person_s;
                    control = COMP_C;
                    break;
                case "_SECURITY":
                    if (!sw_security_b) {
                        z_n.err_s = "not ready (" + column_s + ")";
                        return false;
                    }
                    value_s = z_n.person_security_s;
                    control = COMP_C;
                    break;
                case "_PERSON_NAME":
                    if (!sw_security_b) {
                        z_n.err_s = "not ready (" + column_s + ")";
                        return false;
                    }
                    value_s = z_n.person_name_s;
                    control = COMP_C;
                    break;
                case "_PP":
                    value_s = z_n.menu_permission_s + z_n.part_s;
                    control = COMP_C;
                    break;
                case "_PP1":
                    value_s = z_n.menu_permission_s;
                    control = COMP_C;
                    break;
                case "_PP2":
                    value_s = z_n.part_s;
                    control = COMP_C;
                    break;
                case "_PROC":
                    value_s = z_mt_n.db_n.proc_s;
                    control = COMP_C;
                    break;
                case "_PROC_L":
                    value_s = z_mt_n.db_n.proc_l_s;
                    control = COMP_C;
                    break;
                case "_PROC_R":
                    value_s = z_mt_n.db_n.proc_r_s;
                    control = COMP_C;
                    break;
                case "_PROGRAM_COUNT":
                    value_s = "" + sql_record_cnt_ix[3];
                    control = NUMBER_C;
                    break;
                case "_PROGRAM_DATA":
                    value_s = program_name_data_s;
                    control = COMP_C;
                    break;
                case "_PROGRAM_KEY":
                    value_s = program_name_key_s;
                    control = COMP_C;
                    break;
                case "_PROGRAM_NO":
                    value_s = "" + z_n.count(z_mt_n.program_list_n.a);
                    control = NUMBER_C;
                    break;
                case "_Q":
                    value_s = "?";
                    control = COMP_C;
                    break;
                case "_R":
                    value_s = "}";
                    control = COMP_C;
                    break;
                case "_RAND()":
                    value_s = z_mt_n.db_n.cast_oracle1_s
                        + z_mt_n.db_n.rand_s + z_mt_n.db_n.cast_oracle2_s;
                    control = COMP_C;
                    break;
                case "_RANDOM":
                    value_s = z_mt_n.random_s(random_i);
                    control = NUMBER_C;
                    break;
                case "_READ_DATA":
                    value_s = program_read_data_s;
                    control = COMP_C;
                    break;
                case "_READ1_DATA":
                    value_s = read_nx[0].read_data_s;
                    control = COMP_C;
                    break;
                case "_READ2_DATA":
                    value_s = read_nx[1].read_data_s;
                    control = COMP_C;
                    break;
                case "_REAL_TEST":
                    value_s = z_n.real_test_s;
                    control = COMP_C;
                    break;
                case "_REAL_TEST_L":
                    value_s = z_n.lower_s(z_n.real_test_s);
                    control = COMP_C;
                    break;
                case "_RECEIVE_LANG":
                    value_s = z_n.receive_lang_s;
                    control = COMP_C;
                    break;
                case "_RECEIVE_SYSTEM":
                    value_s = z_n.receive_system_s;
                    control = COMP_C;
                    break;
                case "_RECEIVE_JOB":
                    value_s = z_n.receive_job_s;
                    control = COMP_C;
                    break;
                case "_RECEIVE_PERSON":
                    value_s = z_n.receive_person_s;
                    control = COMP_C;
                    break;
                case "_RECEIVE_COMPUTER_NAME":
                    value_s = z_n.receive_computer_name_s;
                    control = COMP_C;
                    break;
                case "_RECEIVE":
                    value_s = z_n.receive_s;
                    control = COMP_C;
                    break;
                case "_RECEIVE_SW":
                    value_s = z_n.receive_sw_s;
                    control = COMP_C;
                    break;
                case "_REGISTRY":
                    value_s = z_n.registry_s;
                    control = COMP_C;
                    break;
                case "_REPEAT":
                    value_s = z_mt_n.db_n.repeat_s;
                    control = COMP_C;
                    break;
                case "_S":
                    value_s = "#";
                    control = COMP_C;
                    break;
                // The security text is returned when person_security_s matches PERSON or ADMIN and
                // menu_permission_s matches ZZZZ or the person's own permission, or when the
                // security is GUEST. Every other person gets an empty string. NUMBER_C gives
                // either result the '+' type.
                case "_PERSON_ADMIN":
                    if (!sw_security_b) {
                        z_n.err_s = "not ready (" + column_s + ")";
                        return false;
                    }
                    if ((z_n.equal_b(z_n.person_security_s, "PERSON", "ADMIN")
                        && z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s))
                        || z_n.equal_b(z_n.person_security_s, "GUEST")) {
                        value_s = z_n.person_security_s;
                    } else {
                        value_s = "";
                    }
                    control = NUMBER_C;
                    break;
                case "_SERVER":
                    value_s = z_n.replace_s(z_n.server_name_s, '-', '_');
                    control = COMP_C;
                    break;
                case "_SERVER_NAME":
                    value_s = z_n.server_name_s;
                    control = COMP_C;
                    break;
                case "_SET":
                    value_s = z_n.set_s;
                    control = COMP_C;
                    break;
                // _WHERE_COUNT and _SET_COUNT both count set_a minus its entry 0. This matches the
                // 1 to count-1 range that the _WHEREn rule checks.
                case "_WHERE_COUNT":
                case "_SET_COUNT":
                    value_s = "" + (z_n.count(set_a) - 1);
                    control = NUMBER_C;
                    break;
                case "_SET1":
                    value_s = "" + z_mt_n.db_n.set1_s;
                    control = COMP_C;
                    break;
                case "_SET2":
                    value_s = "" + z_mt_n.db_n.set2_s;
                    control = COMP_C;
                    break;
                case "_SPLIT_COUNT":
                    value_s = "" + z_n.split_count;
                    control = NUMBER_C;
                    break;
                case "_SPLIT_CHAR_COUNT":
                    value_s = "" + split_char_count;
                    control = NUMBER_C;
                    break;
                case "_SPLIT_FORM_COUNT":
                    value_s = "" + split_form_count;
                    control = NUMBER_C;
                    break;
                case "_SQL_1_UPDATE":
                    value_s = "" + z_n.db_record_cnt;
                    control = NUMBER_C;
                    break;
                case "_SQL_CHAR_SET":
                    value_s = z_mt_n.db_n.sql_char_set_s;
                    control = COMP_C;
                    break;
                case "_SQL_COUNT":
                    value_s = "" + sql_record_cnt_ix[0];
                    control = NUMBER_C;
                    break;
                case "_SQL_COUNT_123":
                    value_s = "" + z_n.sql_count_123;
                    control = NUMBER_C;
                    break;
                case "_SQL_COLUMN":
                    value_s = "" + sql_column_cnt_ix[0];
                    control = NUMBER_C;
                    break;
                case "_SQL_DATETIME":
                    value_s = z_mt_n.db_n.sql_date_time_s;
                    control = COMP_C;
                    break;
                case "_SQL_LENGTH":
                    value_s = z_mt_n.db_n.sql_length_s;
                    control = NUMBER_C;
                    break;
                case "_SQL_NCHAR":
                    value_s = z_mt_n.db_n.sql_nchar_s;
                    control = COMP_C;
                    break;
                case "_SQL_NULL":
                    value_s = z_mt_n.db_n.sql_null_s;
                    control = COMP_C;
                    break;
                case "_SQL_NVARCHAR":
                    value_s = z_mt_n.db_n.sql_nvarchar_s;
                    control = COMP_C;
                    break;
                case "_SQL_REPEAT_COUNT":
                    value_s = "" + sql_record_cnt_ix[5];
                    control = NUMBER_C;
                    break;
                case "_SQL_REPEAT_COLUMN":
                    value_s = "" + sql_column_cnt_ix[5];
                    control = NUMBER_C;
                    break;
                case "_SQL_SET_COUNT":
                    value_s = "" + sql_record_cnt_ix[4];
                    control = NUMBER_C;
                    break;
                case "_SQL_SET_COLUMN":
                    value_s = "" + sql_column_cnt_ix[4];
                    control = NUMBER_C;
                    break;
                case "_SQL_VARCHAR":
                    value_s = z_mt_n.db_n.sql_varchar_s;
                    control = COMP_C;
                    break;
                case "_SQL1_COUNT":
                    value_s = "" + sql_record_cnt_ix[1];
                    control = NUMBER_C;
                    break;
                case "_SQL1_COLUMN":
                    value_s = "" + sql_column_cnt_ix[1];
                    control = NUMBER_C;
                    break;
                case "_SQL2_COUNT":
                    value_s = "" + sql_record_cnt_ix[2];
                    control = NUMBER_C;
                    break;
                case "_SQL2_COLUMN":
                    value_s = "" + sql_column_cnt_ix[2];
                    control = NUMBER_C;
                    break;
                // _START takes the data of entry 0 of data_a, the one entry the numbered forms
                // never reach.
                case "_START":
                    value_s = ((ii_data_l)z_n.get_n(data_a, 0)).data_s;
                    control = COMP_C;
                    break;
                case "_STRING_0_9":
                    value_s = "0123456789";
                    control = COMP_C;
                    break;
                case "_STRING_A_Z":
                    value_s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                    control = COMP_C;
                    break;
                case "_SUBSTR":
                    value_s = z_mt_n.db_n.substr_s;
                    control = COMP_C;
                    break;
                case "_SYSTEM":
                    value_s = z_n.system_s;
                    control = COMP_C;
                    break;
                case "_SYSTEM_L":
                    value_s = z_n.lower_s(z_n.system_s);
                    control = COMP_C;
                    break;
                case "_SYSTEM_NAME":
                    value_s = z_n.system_name_s;
                    control = COMP_C;
                    break;
                case "_T":
                    value_s = table_alias_s;
                    control = COMP_C;
                    break;
                case "_TILDE":
                    value_s = "~";
                    control = COMP_C;
                    break;
                case "_TT":
                    value_s = "~~";
                    control = COMP_C;
                    break;
                // An empty table_s is an error. Otherwise table_s is expanded by edit_b into
                // word_ni and the expanded text is returned.
                case "_TABLE":
                    if (z_n.equal_b(table_s, "")) {
                        return set_data_err_b(s2_si);
                    }
                    z_mt_n.edit_b(word_ni, table_s);
                    value_s = word_ni.s;
                    control = COMP_C;
                    break;
                case "_TIMEOUT_CONNECT":
                    value_s = "" + z_n.timeout_connect;
                    control = NUMBER_C;
                    break;
                case "_TIMEOUT_SQL":
                    value_s = "" + z_n.timeout_sql;
                    control = NUMBER_C;
                    break;
                case "_TMP":
                    value_s = "" + z_n.get_tmp_path_s(z_n.dir_s);
                    control = COMP_C;
                    break;
                case "_TODAY":
                    value_s = z_mt_n.sql_n.sql_date_s();
                    control = COMP_C;
                    break;
                // The client-side forms format the local clock and keep the first 8 characters, or
                // the first 17 for _TODAY_TIME_CLIENT. The _TODAY and _TODAY_TIME forms ask sql_n
                // instead.
                case "_TODAY_CLIENT":
                    value_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 8);
                    control = COMP_C;
                    break;
                case "_TODAY_TIME":
                    value_s = z_mt_n.sql_n.sql_time_s();
                    control = COMP_C;
                    break;
                case "_TODAY_TIME_CLIENT":
                    value_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 17);
                    control = COMP_C;
                    break;
                case "_TRIM":
                    value_s = z_n.trim_trim_s;
                    control = COMP_C;
                    break;
                case "_UPPER":
                    value_s = upper_s;
                    control = COMP_C;
                    break;
                case "_URL":
                    value_s = url_s;
                    control = COMP_C;
                    break;
                case "_URL_DECODE":
                    value_s = url_decode_s;
                    control = COMP_C;
                    break;
                case "_URL_ENCODE":
                    value_s = url_encode_s;
                    control = COMP_C;
                    break;
                case "_USER":
                    value_s = z_n.user_name_s();
                    control = COMP_C;
                    break;
                case "_USER_DOMAIN":
                    value_s = System.Environment.UserDomainName;
                    control = COMP_C;
                    break;
                case "_UTF8_GET":
                    value_s = z_n.to_string_s(z_mt_n.db_n.utf8_get);
                    control = NUMBER_C;
                    break;
                case "_UTF8_SET":
                    value_s = z_n.to_string_s(z_mt_n.db_n.utf8_set);
                    control = NUMBER_C;
                    break;
                case "_VARIABLE":
                    value_s = variable_s;
                    control = COMP_C;
                    break;
                case "_VERSION1":
                    value_s = "" + ii_version_l.VERSION1;
                    control = NUMBER_C;
                    break;
                case "_VERSION2":
                    value_s = "" + ii_version_l.VERSION2;
                    control = NUMBER_C;
                    break;
                // These pass inp_out_s as the third argument to _pmx_s, where the _M family passes
                // an empty string.
                case "_W":
                case "_WW":
                case "_WX":
                    value_s = _pmx_s(column_s, 
                        z_n.real_test_s, z_n.inp_out_s, job_permission_s, job_part_s);
                    control = COMP_C;
                    break;
                // Only the character at index 3 is passed, so _W_I and _W_INP both give I, and
                // _W_O and _W_OUT both give O.
                case "_W_I":
                case "_W_INP":
                case "_W_O":
                case "_W_OUT":
                    value_s = _pmx_s(column_s, z_n.real_test_s,
                        z_n.substring_s(column_s, 3, 1),
                        job_permission_s, job_part_s);
                    control = COMP_C;
                    break;
                // _W_REAL and _W_TEST replace real_test_s with the four characters from index 3
                // and keep inp_out_s as the third argument.
                case "_W_REAL":
                case "_W_TEST":
                    value_s = _pmx_s(column_s, 
                        z_n.substring_s(column_s, 3, 4), z_n.inp_out_s,
                        job_permission_s, job_part_s);
                    control = COMP_C;
                    break;
                case "_W_REAL_I":
                case "_W_REAL_INP":
                case "_W_REAL_O":
                case "_W_REAL_OUT":
                case "_W_TEST_I":
                case "_W_TEST_INP":
                case "_W_TEST_O":
                case "_W_TEST_OUT":
                    value_s = _pmx_s(column_s, 
                        z_n.substring_s(column_s, 3, 4), z_n.substring_s(column_s, 8, 1),
                        job_permission_s, job_part_s);
                    control = COMP_C;
                    break;
                // With the longer "_WW_" prefix, the letter is at index 4, so _WW_INP and _WW_I
                // both pass I.
                case "_WW_I":
                case "_WW_INP":
                case "_WW_O":
                case "_WW_OUT":
                    value_s = _pmx_s(column_s, 
                        z_n.real_test_s, z_n.substring_s(column_s, 4, 1),
                        job_permission_s, job_part_s);
                    control = COMP_C;
                    break;
                case "_WW_REAL":
                case "_WW_TEST":
                    value_s = _pmx_s(column_s, 
                        z_n.substring_s(column_s, 4, 4), z_n.inp_out_s,
                        job_permission_s, job_part_s);
                    control = COMP_C;
                    break;
                // Example: _WW_TEST_O has TEST at indexes 4 to 7 and O at index 9, one position
                // later than in the _W_ forms.
                case "_WW_REAL_I":
                case "_WW_REAL_INP":
                case "_WW_REAL_O":
                case "_WW_REAL_OUT":
                case "_WW_TEST_I":
                case "_WW_TEST_INP":
                case "_WW_TEST_O":
                case "_WW_TEST_OUT":
                    value_s = _pmx_s(column_s, 
                        z_n.substring_s(column_s, 4, 4), z_n.substring_s(column_s, 9, 1),
                        job_permission_s, job_part_s);
                    control = COMP_C;
                    break;
                // This returns the current joiner and then sets it to AND. The first use after
                // _WHERE## or _WHERE1, which reset it to WHERE, gives WHERE, and every later use
                // gives AND.
                case "_WHERE_AND":
                    value_s = where_and_s;
                    where_and_s = "AND";
                    control = COMP_C;
                    break;
                case "_WINDOW":
                    value_s = z_mt_n.window_s;
                    control = COMP_C;
                    break;
                case "_WMI":
                    value_s = wmi_s;
                    control = COMP_C;
                    break;
                case "_WORK":
                    value_s = z_mt_n.work_s();
                    control = COMP_C;
                    break;
                case "_WORK_TABLE":
                    value_s = z_mt_n.work_table_s();
                    control = COMP_C;
                    break;
                case "_X":
                    value_s = z_n.x_s;
                    control = COMP_C;
                    break;
                case "_XML":
                    if (0 == z_n.count(xml_a)) {
                        value_s = "0";
                    } else {
                        value_s = "" + ((ii_xml_json_l)z_n.get_n(xml_a, z_n.count(xml_a) - 1)).xml_json;
                    }
                    control = NUMBER_C;
                    break;
                case "_YEN":
                    value_s = "\\";
                    control = COMP_C;
                    break;
                case "_Z_ALL_NAME":
                    value_s = z_mt_n.z_all_name_s("");
                    control = COMP_C;
                    break;
                case "_Z_ALL_NAME_VALUE":
                    value_s = z_mt_n.z_all_name_s("'");
                    control = COMP_C;
                    break;
                case "_Z_CREATE":
                    value_s = z_mt_n.z_create_s();
                    control = COMP_C;
                    break;
                case "_Z_INSERT_NAME":
                    value_s = z_mt_n.z_insert_name_s();
                    control = COMP_C;
                    break;
                case "_Z_INSERT_VALUE":
                    value_s = z_mt_n.z_insert_value_s();
                    control = COMP_C;
                    break;
                case "_Z_UPDATE_ADD":
                    value_s = z_mt_n.z_update_s("ADD", "", "");
                    control = COMP_C;
                    break;
                case "_Z_UPDATE_CANCEL":
                    value_s = z_mt_n.z_update_s("CANCEL", "", "");
                    control = COMP_C;
                    break;
                case "_Z_UPDATE_CHANGE":
                    value_s = z_mt_n.z_update_s("CHANGE", "", "");
                    control = COMP_C;
                    break;
                // _(SUBSTR opens a substring call with the database's own function name, and
                // _)SUBSTR closes it, so the arguments can be written between the two keywords.
                case "_(SUBSTR":
                    value_s = z_mt_n.db_n.substr_s + "(";
                    control = COMP_C;
                    break;
                case "_)SUBSTR":
                    value_s = ")";
                    control = COMP_C;
                    break;
                default:
                    break;
                }

                // No fixed keyword matched. What follows treats the name as a function form.
                // start_i is the first '(' at index 2 or later. Names like _(ABS and _)ABS have no
                // such '(', so jj becomes 2 and the whole rest of the name after the bracket is
                // the function word.
                if (START_C >= control) {
                    string func1_s = "",  func2_s = "";
                    int left_i = -1,  jj = 1,  len_i = 0,  array_i = 0,  quot_i = 0;
                    int start_i = z_n.index(column_s, '(', 2);
                    if (-1 == start_i) {
                        if (z_n.starts_with_b(column_s, "_(")
                            || z_n.starts_with_b(column_s, "_)")) {
                            jj = 2;
                            start_i = z_n.length(column_s);
                        }
                    }
                    // The function word is looked up in k_a. Example: _ABS(X) has '(' at index 4,
                    // so the word is ABS (from index 1, three characters), and _(ABS gives ABS
                    // from index 2.
                    if (-1 != start_i) {
                        left_i = z_n.index(z_mt_n.db_n.k_a, z_n.substring_s(column_s, jj, start_i - jj));
                    }
                    // k_a, s1_a, s2_a, oracle_a and cnt_a are parallel lists read at the same
                    // index. s1_a and s2_a give the opening and closing text. When both are empty,
                    // the key word itself opens. When only the closing text is empty, "(" and ")"
                    // are added.
                    if (-1 != left_i) {
                        func1_s = (string)z_n.get_n(z_mt_n.db_n.s1_a, left_i);
                        func2_s = (string)z_n.get_n(z_mt_n.db_n.s2_a, left_i);
                        if (z_n.equal_b(func1_s + func2_s, "")) {
                            func1_s = (string)z_n.get_n(z_mt_n.db_n.k_a, left_i);
                        }
                        if (z_n.equal_b(func2_s, "")) {
                            func1_s += "(";
                            func2_s = ")";
                        }
                        // An oracle_a flag of 1 wraps the whole call in the cast_oracle1_s and
                        // cast_oracle2_s pieces, so the cast surrounds both the opening and the
                        // closing text.
                        if (1 == (int)z_n.get_n(z_mt_n.db_n.oracle_a, left_i)) {
                            func1_s = z_mt_n.db_n.cast_oracle1_s + func1_s;
                            func2_s = func2_s + z_mt_n.db_n.cast_oracle2_s;
                        }
                        // The bracket forms return only half of the call: _(ABS gives the opening
                        // text and _)ABS the closing text, so arguments can be written between
                        // them.
                        if (2 == jj) {
                            if (z_n.starts_with_b(column_s, "_(")) {
                                value_s = func1_s;
                            } else {
                                value_s = func2_s;
                            }
                            control = COMP_C;
                            break;
                        }
                    }
                    // A name ending in ")" is parsed as a call. left_cnt_i is the length of the
                    // prefix up to and including '('. sum_ii is the minimum argument count, or a
                    // negative code (-1 _O_IF, -2 _O_SET, -5 _O_SQL). sw_in_i is -1 for _CONTINUE
                    // and 1 for the date-input forms. len_i picks XML (1) or JSON (2). quot_i
                    // picks the key case. array_i marks the 2 variants.
                    if (z_n.ends_with_b(column_s, ")")) {
                        int left_cnt_i = 0;
                        int sw_in_i = 0;
                        int sum_ii = 1;
                        int generic_i = 0;
                        int insert_update_i = 0;
                        // For a k_a function, the arguments start after start_i and the minimum
                        // comes from cnt_a. The fixed prefixes below set their own lengths, which
                        // also choose the branch used further down: 3 for _R, 5 for _DIV and _MOD,
                        // 6, 7, 8, 9 for _ROUNDUP, 10, and the rest for _WEEK.
                        if (-1 != left_i) {
                            left_cnt_i = start_i + 1;
                            sum_ii = (int)z_n.get_n(z_mt_n.db_n.cnt_a, left_i);
                        } else if (z_n.starts_with_b(column_s, "_CONCAT(")) {
                            left_cnt_i = 8;
                            sum_ii = 2;
                        } else if (z_n.starts_with_b(column_s, "_CONTINUE(")) {
                            left_cnt_i = 10;
                            sw_in_i = -1;
                        } else if (z_n.starts_with_b(column_s, "_DATE(")) {
                            left_cnt_i = 6;
                            sw_in_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_DAY_CHAR(")) {
                            left_cnt_i = 10;
                            sum_ii = 2;
                        } else if (z_n.starts_with_b(column_s, "_DAY_DATE(")) {
                            left_cnt_i = 10;
                            sum_ii = 2;
                            sw_in_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_DIV(")) {
                            left_cnt_i = 5;
                            sum_ii = 2;
                        } else if (z_n.starts_with_b(column_s, "_FIND(")) {
                            left_cnt_i = 6;
                            sum_ii = 2;
                        } else if (z_n.starts_with_b(column_s, "_FUNC(")) {
                            left_cnt_i = 6;
                        } else if (z_n.starts_with_b(column_s, "_JSON(")) {
                            left_cnt_i = 6;
                            len_i = 2;
                        } else if (z_n.starts_with_b(column_s, "_JSON_L(")) {
                            left_cnt_i = 8;
                            len_i = 2;
                            quot_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_JSON_P(")) {
                            left_cnt_i = 8;
                            len_i = 2;
                            quot_i = 2;
                        } else if (z_n.starts_with_b(column_s, "_JSON2(")) {
                            left_cnt_i = 7;
                            len_i = 2;
                            array_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_JSON2_L(")) {
                            left_cnt_i = 9;
                            len_i = 2;
                            array_i = 1;
                            quot_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_JSON2_P(")) {
                            left_cnt_i = 9;
                            len_i = 2;
                            array_i = 1;
                            quot_i = 2;
                        } else if (z_n.starts_with_b(column_s, "_INPUT(")) {
                            left_cnt_i = 7;
                            sum_ii = 3;
                        } else if (z_n.starts_with_b(column_s, "_L(")) {
                            left_cnt_i = 3;
                        } else if (z_n.starts_with_b(column_s, "_MOD(")) {
                            left_cnt_i = 5;
                            sum_ii = 2;
                        } else if (z_n.starts_with_b(column_s, "_O_IF(")) {
                            left_cnt_i = 6;
                            sum_ii = -1;
                        } else if (z_n.starts_with_b(column_s, "_O_INSERT(")) {
                            left_cnt_i = 10;
                            sum_ii = 1;
                            insert_update_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_O_INSERT2(")) {
                            left_cnt_i = 11;
                            sum_ii = 1;
                            insert_update_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_O_INTO(")) {
                            left_cnt_i = 8;
                            sum_ii = 2;
                        } else if (z_n.starts_with_b(column_s, "_O_SET(")) {
                            left_cnt_i = 7;
                            sum_ii = -2;
                        } else if (z_n.starts_with_b(column_s, "_O_SQL(")) {
                            left_cnt_i = 7;
                            sum_ii = -5;
                        } else if (z_n.starts_with_b(column_s, "_O_UPDATE_ADD(")) {
                            left_cnt_i = 14;
                            sum_ii = 1;
                            insert_update_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_O_UPDATE_ADD2(")) {
                            left_cnt_i = 15;
                            sum_ii = 1;
                            insert_update_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_O_UPDATE_CHANGE(")) {
                            left_cnt_i = 17;
                            sum_ii = 1;
                            insert_update_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_O_UPD_CHA(")) {
                            left_cnt_i = 11;
                            sum_ii = 1;
                            insert_update_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_O_UPDATE_CHANGE2(")) {
                            left_cnt_i = 18;
                            sum_ii = 1;
                            insert_update_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_O_UPD_CHA2(")) {
                            left_cnt_i = 12;
                            sum_ii = 1;
                            insert_update_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_P(")) {
                            left_cnt_i = 3;
                        } else if (z_n.starts_with_b(column_s, "_R(")) {
                            left_cnt_i = 3;
                            sum_ii = 3;
                        } else if (z_n.starts_with_b(column_s, "_REPEAT(")) {
                            left_cnt_i = 8;
                            sum_ii = 2;
                        } else if (z_n.starts_with_b(column_s, "_ROUNDUP(")) {
                            left_cnt_i = 9;
                            sum_ii = 2;
                        } else if (z_n.starts_with_b(column_s, "_SUBSTR(")) {
                            left_cnt_i = 8;
                            sum_ii = 3;
                        } else if (z_n.starts_with_b(column_s, "_WEEK_CHAR(")) {
                            left_cnt_i = 11;
                        } else if (z_n.starts_with_b(column_s, "_WEEK_DATE(")) {
                            left_cnt_i = 11;
                            sw_in_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_XML(")) {
                            left_cnt_i = 5;
                            len_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_XML_L(")) {
                            left_cnt_i = 7;
                            len_i = 1;
                            quot_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_XML_P(")) {
                            left_cnt_i = 7;
                            len_i = 1;
                            quot_i = 2;
                        } else if (z_n.starts_with_b(column_s, "_XML2(")) {
                            left_cnt_i = 6;
                            len_i = 1;
                            array_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_XML2_L(")) {
                            left_cnt_i = 8;
                            len_i = 1;
                            array_i = 1;
                            quot_i = 1;
                        } else if (z_n.starts_with_b(column_s, "_XML2_P(")) {
                            left_cnt_i = 8;
                            len_i = 1;
                            array_i = 1;
                            quot_i = 2;
                        } else if (-1 != (left_cnt_i = z_n.index(column_s, '(') + 1)) {
                            generic_i = 1;
                        }

                        // srce_s is the text between the prefix and the final ')'. Example:
                        // _SUBSTR(A;1;2) has length 14 and a prefix of 8, so 14-8-1 = 5 characters
                        // remain: A;1;2.
                        string srce_s = z_n.substring_s(column_s, left_cnt_i, z_n.length(column_s) - left_cnt_i - 1);
                        // Because column_s was upper-cased, _L( lower-cases its argument text and
                        // _P( rebuilds it with only the first letter upper-case: _P(HELLO) gives
                        // Hello. _R( also has a prefix of 3 but reaches neither check.
                        if (0 == generic_i && 3 == left_cnt_i) {
                            if (z_n.starts_with_b(column_s, "_L(")) {
                                value_s = z_n.lower_s(srce_s);
                                control = COMP_C;
                                break;
                            }
                            if (z_n.starts_with_b(column_s, "_P(")) {
                                value_s = z_n.upper_s(z_n.substring_s(srce_s, 0, 1)) + z_n.lower_s(z_n.substring_s(srce_s, 1));
                                control = COMP_C;
                                break;
                            }
                        }
                        // An argument wrapped whole in parentheses, with no ';' or space inside,
                        // is a data name. It is resolved by calling get_data_b on the inner text,
                        // and the call's result replaces the argument. A failed lookup ends the
                        // call with a "not found" error.
                        if (z_n.starts_with_b(srce_s, "(") && z_n.ends_with_b(srce_s, ")")
                            && -1 == z_n.index(srce_s, ';') && -1 == z_n.index(srce_s, ' ')) {
                            ii_zz_l w1_i = new ii_zz_l(),  w2_i = new ii_zz_l();
                            if (get_data_b(w1_i, w2_i, z_n.substring_s(srce_s, 1, z_n.length(srce_s) - 2))) {
                                srce_s = w1_i.s;
                            } else {
                                z_n.err_s = "not found (data name) " + srce_s + " (" + column_s + ")";
                                return false;
                            }
                        }
                        // _CONTINUE stores its argument text in continue_s and outputs nothing.
                        // The next call form prepends that text to its own arguments and clears
                        // it, so a long argument list can be split. Example: _CONTINUE(A;B;) then
                        // _CONCAT(C) gives the arguments A;B;C.
                        if (-1 == sw_in_i) {
                            continue_s += srce_s;
                            value_s = "";
                            control = COMP_C;
                            break;
                        }
                        srce_s = continue_s + srce_s;
                        continue_s = "";
                        // The negative codes rewrite table prefixes in free text. Order_s lists
                        // the characters that may come before a prefix. C., F. and W. count as
                        // prefixes only at the start or after one of those characters. A '.'
                        // anywhere else, or one at index 0, is left alone.
                        if (0 > sum_ii) {
                            string srce2_s = "",  srce3_s = "",  srce4_s = "";
                            string order_s = " ()+-*/%=<>!,;:";
                            int cc_i = 0,  dd_i = 0;
                            // _O_SQL starts o_sql_s afresh on each call. The result is appended to
                            // it below with a leading space, so only the latest _O_SQL text is
                            // kept.
                            if (-5 == sum_ii) {
                                o_sql_s = "";
                            }
                            // For _O_SET, the marker "(=)" is replaced by o_from_s before the
                            // scan. The inserted text is then scanned like the rest.
                            if (-2 == sum_ii) {
                                srce_s = z_n.replace_s(srce_s, "(=)", z_mt_n.db_n.o_from_s); 
                            }
                            for (y = 1; y < z_n.length(srce_s); y++) {
                                // table.column
                                if ('.' == z_n.get_c(srce_s, y)) {
                                    dd_i = 0;
                                    srce4_s = "";
                                    // F. becomes o_fs_s for _O_SQL and o_fd_s otherwise. W.
                                    // becomes o_ws_s or o_wd_s in the same way. C. is simply
                                    // removed. dd_i = 1 makes the copy below drop the prefix
                                    // letter.
                                    if (z_n.equal_b(z_n.to_upper_c(z_n.get_c(srce_s, y - 1)), 'C', 'F', 'W')
                                        && (1 == y || -1 != z_n.index(order_s, z_n.get_c(srce_s, y - 2)))) {
                                        dd_i = 1;
                                        if ('F' == z_n.to_upper_c(z_n.get_c(srce_s, y - 1))) {
                                            srce4_s = -5 >= sum_ii ?
                                                z_mt_n.db_n.o_fs_s : z_mt_n.db_n.o_fd_s;
                                        } else if ('W' == z_n.to_upper_c(z_n.get_c(srce_s, y - 1))) {
                                            srce4_s = -5 >= sum_ii ?
                                                z_mt_n.db_n.o_ws_s : z_mt_n.db_n.o_wd_s;
                                        }
                                    } else {
                                        continue;
                                    }
                                    // Text from cc_i up to the prefix letter is copied and
                                    // followed by the replacement, and copying then resumes after
                                    // the '.'. A prefix with nothing after it reuses the last
                                    // column name stored in srce2_s.
                                    srce3_s += z_n.substring_s(srce_s, cc_i, y - dd_i - cc_i) + srce4_s;
                                    cc_i = y + 1;
                                    // Example for _O_IF with F.A=W.: the first prefix emits o_fd_s
                                    // and stores A as srce2_s. The second prefix copies "A=" and
                                    // emits o_wd_s. Because the end of the text follows, A is
                                    // added again. The result is o_fd_s A= o_wd_s A.
                                    if (y + 1 == z_n.length(srce_s)
                                        || -1 != z_n.index(order_s, z_n.get_c(srce_s, y + 1))) {
                                        srce3_s += srce2_s;
                                    } else {
                                        int z1_i = cc_i;
                                        for ( ; z1_i < z_n.length(srce_s); z1_i++) {
                                            if (-1 != z_n.index(order_s, z_n.get_c(srce_s, z1_i))) {
                                                break;
                                            }
                                        }
                                        srce2_s = z_n.substring_s(srce_s, cc_i, z1_i - cc_i);
                                    }
                                }
                            }
                            // The tail after the last prefix is copied. The code then wraps the
                            // result: _O_IF adds o_if_s, o_then_s and BEGIN, _O_SET adds o_set_s
                            // and a closing ';', and _O_SQL records the text in o_sql_s.
                            srce3_s += z_n.substring_s(srce_s, cc_i);
                            if (-1 == sum_ii) {
                                value_s = z_mt_n.db_n.o_if_s + srce3_s + z_mt_n.db_n.o_then_s + " BEGIN";
                            } else if (-2 == sum_ii) {
                                value_s = z_mt_n.db_n.o_set_s + srce3_s + ";";
                            } else {
                                value_s = srce3_s;
                                o_sql_s += " " + srce3_s;
                            }
                            control = COMP_C;
                            break;
                        }
                        // The remaining forms split their arguments on ';' only, so commas inside
                        // an argument stay part of it.
                        string[] str_sx = z_n.split_sx(srce_s, ';');
                        int cnt_i = z_n.count(str_sx);
                        // XML and JSON forms turn each argument into a key and a value. The value
                        // is resolved with get_data_b. The key is the argument after its first '.'
                        // (the whole argument when there is none). A quot_i of 1 lower-cases the
                        // key, and 2 lower-cases all but its first character.
                        if (0 != len_i) {
                            int a1_i = 1,  a2_i = 2,  a3_i = 1,  a4_i = 2;
                            value_s = "";
                            ii_zz_l x1_i = new ii_zz_l(),  x2_i = new ii_zz_l();
                            string left_s = "",  right_s = "",  add_s = "";
                            // JSON output is wrapped in braces and joined with commas. XML output
                            // has no wrapper, and its first argument becomes the element itself.
                            if (a2_i == len_i) {
                                left_s = "{";  right_s = "}";
                            }
                            for (y = 0; y < cnt_i; y++) {
                                if (!get_data_b(x1_i, x2_i, str_sx[y], 0)) {
                                    z_n.err_s = "not found (data name) " + str_sx[y] + " (" + column_s + ")";
                                    return false;
                                }
                                // JSON
                                string key_s = z_n.substring_s(str_sx[y], z_n.index(str_sx[y], '.') + 1);
                                if (a3_i == quot_i) {
                                    key_s = z_n.lower_s(key_s);
                                } else if (a4_i == quot_i) {
                                    key_s = z_n.substring_s(key_s, 0, 1) + z_n.lower_s(z_n.substring_s(key_s, 1));
                                }
                                // data->JSON
                                if (0 == array_i) {
                                    // Outside the 2 variants, values are escaped. JSON escapes
                                    // backslash, double quote and slash. XML escapes &, < and >,
                                    // and also escapes double quotes in every value except the
                                    // first, since later values become quoted attributes.
                                    if (a2_i == len_i) {
                                        x1_i.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(x1_i.s,
                                            "\\", "\\\\"), "\"", "\\\""), "/", "\\/");
                                    } else {
                                        x1_i.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(x1_i.s,
                                            "&", "&amp;"), "<", "&lt;"), ">", "&gt;");
                                        if (0 != y) {
                                            x1_i.s = z_n.replace_s(x1_i.s, "\"", "&quot;");
                                        }
                                    }
                                }
                                // XML values are always quoted. JSON values are quoted unless
                                // their type is '+', '-' or 'E'. In the JSON2 forms, a value
                                // already wrapped in { and } is left bare so nested objects can be
                                // built.
                                add_s = "";
                                if (a1_i == len_i || a2_i == len_i
                                    && !z_n.equal_b(x2_i.c, '+', '-', 'E')) {
                                    if (0 == array_i || a1_i == len_i
                                        || 0 == z_n.length(x1_i.s)
                                        || !z_n.equal_b(z_n.substring_s(x1_i.s, 0, 1), "{")
                                        || !z_n.equal_b(z_n.substring_s(x1_i.s, z_n.length(x1_i.s) - 1, 1), "}")) {
                                        add_s = "\"";
                                    }
                                }
                                // The first XML argument opens the element and supplies its text.
                                // Later arguments become attributes. Example: _XML_L(T.ITEM;T.ID)
                                // with ITEM x and ID 7 gives <item id="7">x</item>.
                                if (0 == y && a1_i == len_i) {
                                    value_s += "<" + key_s;
                                    right_s = ">" + x1_i.s + "</" + key_s + ">";
                                } else {
                                    // Example for JSON: _JSON_L(T.A;T.B) with A = x of blank type
                                    // and B = 5 of type '+' gives {"a":"x","b":5}. The comma
                                    // joiner replaces the opening brace after the first pair.
                                    string w1_s = value_s;
                                    value_s = w1_s + left_s + (a1_i != len_i ? "\"" : " ")
                                        + key_s + (a1_i != len_i ? "\":" : "=") + add_s + x1_i.s + add_s;
                                }
                                if (a2_i == len_i) {
                                    left_s = ",";
                                }
                            }
                            value_s += right_s;
                            control = COMP_C;
                            break;
                        }
                        // Too few arguments is an error that reports the count found against
                        // sum_ii. Extra arguments are not rejected here.
                        if (cnt_i < sum_ii) {
                            z_n.err_s = "under (parameter count) (" + cnt_i + "<" + sum_ii + ")(" + column_s + ")";
                            return false;
                        }
                        // Arguments are trimmed. One wrapped in parentheses or double quotes is
                        // resolved through get_data_b on its inner text. The double-quoted kind is
                        // then passed through sql_string_s and wrapped in single quotes as an SQL
                        // string.
                        string[] srce_sx = new string[cnt_i];
                        for (y = 0; y < cnt_i; y++) {
                            str_sx[y] = z_n.trim_s(str_sx[y]);
                            if ((z_n.starts_with_b(str_sx[y], "(") && z_n.ends_with_b(str_sx[y], ")"))
                                || (z_n.starts_with_b(str_sx[y], "\"") && z_n.ends_with_b(str_sx[y], "\""))) {
                                ii_zz_l u1_i = new ii_zz_l(),  u2_i = new ii_zz_l();
                                if (get_data_b(u1_i, u2_i, z_n.substring_s(str_sx[y], 1, z_n.length(str_sx[y]) - 2))) {
                                    srce_sx[y] = u1_i.s;
                                } else {
                                    z_n.err_s = "not found (data name) " + str_sx[y] + " (" + column_s + ")";
                                    return false;
                                }
                                if (z_n.starts_with_b(str_sx[y], "\"")
                                    && z_n.ends_with_b(str_sx[y], "\"")) {
                                    srce_sx[y] = "'" + z_mt_n.sql_string_s(srce_sx[y]) + "'";
                                }
                            } else {
                                srce_sx[y] = str_sx[y];
                            }
                            // An argument starting with '.' gets table_alias_s in front, so .PRICE
                            // becomes the aliased column. _R is excluded because its arguments are
                            // plain text for a replacement.
                            if (!z_n.starts_with_b(column_s, "_R(")
                                && z_n.starts_with_b(srce_sx[y], ".")) {
                                srce_sx[y] = table_alias_s + srce_sx[y];
                            }
                        }
                        // The insert and update forms hand their argument array over through
                        // o_insert_update_sx. They then call o_insert_update_s with the name minus
                        // its '(' (e.g. _O_INSERT), the same routine the bare keywords use.
                        if (0 != insert_update_i) {
                            o_insert_update_sx = srce_sx;
                            value_s = o_insert_update_s(z_n.substring_s(column_s, 0, left_cnt_i - 1));
                            control = COMP_C;
                            break;
                        }
                        // Semicolons become commas and the name keeps its '('. Example:
                        // _MYFUNC(A;B), with MYFUNC absent from k_a, gives MYFUNC(A,B).
                        if (1 == generic_i) {
                            value_s = z_n.substring_s(column_s, 1, left_cnt_i - 1) + srce_sx[0];
                            for (y = 1; y < z_n.count(srce_sx); y++) {
                                value_s += "," + srce_sx[y];
                            }
                            value_s += ")";
                            control = COMP_C;
                            break;
                        }
                        if (-1 != left_i) {
                            // For ATAN2 the two arguments are swapped when db_c is 'I', so that
                            // database receives them in the other order. All other k_a functions
                            // join their arguments with commas between the opening and closing
                            // text.
                            if (z_n.starts_with_b(column_s, "_ATAN2")) {
                                value_s = func1_s + srce_sx[z_n.db_c != 'I' ? 0 : 1] + ","
                                    + srce_sx[z_n.db_c != 'I' ? 1 : 0] + func2_s;
                            } else {
                                value_s = func1_s + srce_sx[0];
                                for (y = 1; y < z_n.count(srce_sx); y++) {
                                    value_s += "," + srce_sx[y];
                                }
                                value_s += func2_s;
                                control = COMP_C;
                                break;
                            }
                        } else if (3 == left_cnt_i) {
                            // _R( calls replace_s on its first argument, replacing the second
                            // argument with the third. Example: _R(ABC;B;X) passes ABC, B and X.
                            value_s = z_n.replace_s(srce_sx[0], srce_sx[1], srce_sx[2]);
                        } else if (5 == left_cnt_i) {
                            // _DIV wraps a/b in div1_s and div2_s. _MOD places its two arguments
                            // between the mod1_s, mod2_s and mod3_s pieces.
                            if (z_n.starts_with_b(column_s, "_DIV(")) {
                                value_s = z_mt_n.db_n.div1_s + srce_sx[0] + "/" + srce_sx[1] + z_mt_n.db_n.div2_s;
                            } else {
                                value_s = z_mt_n.db_n.mod1_s + srce_sx[0] + z_mt_n.db_n.mod2_s + srce_sx[1] + z_mt_n.db_n.mod3_s;
                            }
                        } else if (6 == left_cnt_i) {
                            if (0 == sw_in_i) {
                                // _FUNC( treats its first argument as a function name and the rest
                                // as its arguments: _FUNC(F;A;B) gives F(A,B).
                                if (1 == sum_ii) {
                                    value_s = srce_sx[0] + "(";
                                    for (y = 1; y < cnt_i; y++) {
                                        value_s += (1 != y ? "," : "") + srce_sx[y];
                                    }
                                    value_s += ")";
                                } else {
                                    // _FIND( swaps its two arguments around find2_s when db_c is
                                    // D, M or P. The other databases take them in the written
                                    // order.
                                    value_s = z_mt_n.db_n.find1_s
                                        + (z_n.equal_b(z_n.db_c, 'D', 'M', 'P') ?
                                        srce_sx[1] : srce_sx[0]) + z_mt_n.db_n.find2_s 
                                        + (!z_n.equal_b(z_n.db_c, 'D', 'M', 'P') ?
                                        srce_sx[1] : srce_sx[0]) + z_mt_n.db_n.find3_s;
                                }
                            } else {
                                // _DATE( passes only its first argument to func_date_s, with a
                                // mode of 0.
                                value_s = func_date_s(srce_sx[0], 0);
                            }
                        } else if (7 == left_cnt_i) {
                            // _INPUT(name;size;label) builds an HTML text box after the label. The
                            // name is lower-cased, the value is read from #name, and size doubles
                            // as maxlength. Example: _INPUT(CODE;10;X) gives X <input type="text"
                            // name="code" ... size="10" maxlength="10">.
                            value_s = srce_sx[2]
                                + " <input type=\"text\" name=\"" + z_n.lower_s(srce_sx[0])
                                + "\" value=\"" + get_data_s("#" + srce_sx[0])
                                + "\" size=\"" + srce_sx[1] + "\" maxlength=\"" + srce_sx[1]
                                + "\">";
                        } else if (8 == left_cnt_i) {
                            // For db_c other than O, this is REPEAT(a,n), or REPLICATE(a,n) for M.
                            // For O, the text is padded with itself: RPAD(a,LENGTH(a)*n,a).
                            if (z_n.starts_with_b(column_s, "_REPEAT(")) {
                                value_s = (z_n.db_c != 'O' ? (z_n.db_c != 'M' ? "REPEAT"
                                    : "REPLICATE") + "(" : "RPAD(" + srce_sx[0] + ",LENGTH("
                                    + srce_sx[0] + ")*" + srce_sx[1] + ",") + srce_sx[0]
                                    + (z_n.db_c != 'O' ? "," + srce_sx[1] : "") + ")";
                            } else if (3 == sum_ii) {
                                // An 8-character prefix with sum_ii 3 is _SUBSTR. It builds
                                // substr_s(a, then from_s b, then for_s c), using the keywords of
                                // the current database.
                                value_s = z_mt_n.db_n.substr_s + "(" + srce_sx[0] + z_mt_n.db_n.from_s
                                    + srce_sx[1] + z_mt_n.db_n.for_s + srce_sx[2] + ")";
                            } else if (z_n.starts_with_b(column_s, "_CONCAT(")) {
                                // _CONCAT puts cl_s before the first argument, c_s between each
                                // pair and cr_s at the end. Any number of arguments from two up
                                // works.
                                value_s = z_mt_n.db_n.cl_s + srce_sx[0];
                                for (y = 1; y < cnt_i; y++) {
                                    value_s += z_mt_n.db_n.c_s + srce_sx[y];
                                }
                                value_s += z_mt_n.db_n.cr_s;
                            } else {
                                // The remaining 8-character prefix is _O_INTO, which reads its
                                // arguments as target and source pairs. A W. or F. prefix on a
                                // target selects o_ws_s or o_fs_s and is stripped. A missing or
                                // empty source makes the target its own source.
                                o_into_s = "";
                                value_s = "";
                                for (y = 0; y < cnt_i; y += 2) {
                                    string ss1_s = z_mt_n.db_n.o_ws_s;
                                    if (z_n.starts_with_b(z_n.upper_s(srce_sx[y]), "W.")) {
                                        srce_sx[y] = z_n.substring_s(srce_sx[y], 2);
                                    } else if (z_n.starts_with_b(z_n.upper_s(srce_sx[y]), "F.")) {
                                        srce_sx[y] = z_n.substring_s(srce_sx[y], 2);
                                        ss1_s = z_mt_n.db_n.o_fs_s;
                                    }
                                    // For db_c M, each pair becomes "target = source". For the
                                    // other databases, only the sources are listed, and o_into_s
                                    // gathers the targets into an INTO clause.
                                    value_s += (!z_n.equal_b(value_s, "") ? "," : "")
                                        + (z_n.db_c != 'M' ? "" : ss1_s + srce_sx[y] + "=")
                                        + (y + 1 < cnt_i && !z_n.equal_b(srce_sx[y + 1], "") ?
                                        srce_sx[y + 1] : srce_sx[y]);
                                    if (z_n.db_c != 'M') {
                                        o_into_s += (!z_n.equal_b(o_into_s, "") ? ","
                                            : "INTO ") + ss1_s + srce_sx[y];
                                    }
                                }
                                // Databases other than D and M get the INTO clause appended right
                                // away. For D, o_into_s is kept for a later _O_INTO keyword to
                                // emit.
                                if (z_n.db_c != 'D' && z_n.db_c != 'M') {
                                    value_s += " " + o_into_s;
                                    o_into_s = "";
                                }
                            }
                        } else if (9 == left_cnt_i) {
                            // _ROUNDUP(x;d) rounds up to d decimals, or to tens and beyond when d
                            // is negative. Example: x = 1.231 with d = 2 gives ceil(123.1)/100 =
                            // 1.24, and x = 123 with d = -1 gives ceil(12.3)*10 = 130.
                            value_s = "CASE WHEN " + srce_sx[1] + "<0 THEN "
                                + z_mt_n.db_n.ceil_s + "((" + srce_sx[0] + ")/POWER(10,0-("
                                + srce_sx[1] + ")))*POWER(10,0-(" + srce_sx[1]
                                + ")) ELSE " + z_mt_n.db_n.ceil_s + "((" + srce_sx[0]
                                + ")*POWER(10," + srce_sx[1] + "))/POWER(10,"
                                + srce_sx[1] + ") END";
                        } else if (10 == left_cnt_i) {
                            // _DAY_CHAR and _DAY_DATE place the count and the converted date in
                            // opposite slots for D and M. sw_in_i tells func_date_s which form it
                            // has.
                            value_s = z_mt_n.db_n.day1_s
                                + (z_n.equal_b(z_n.db_c, 'D', 'M') ? srce_sx[1] 
                                : func_date_s(srce_sx[0], sw_in_i)) + z_mt_n.db_n.day2_s 
                                + (!z_n.equal_b(z_n.db_c, 'D', 'M') ? srce_sx[1] :
                                func_date_s(srce_sx[0], sw_in_i)) + z_mt_n.db_n.day3_s;
                        } else {
                            // Only the _WEEK forms reach this last branch. The converted date goes
                            // between week1_s and week2_s.
                            value_s = z_mt_n.db_n.week1_s + func_date_s(srce_sx[0], sw_in_i)
                                + z_mt_n.db_n.week2_s;
                        }
                        control = COMP_C;
                        break;
                    }
                }
                // Any decided keyword or call ends the loop here. Only undecided names go on to
                // the prefix rules that follow.
                if (START_C < control) {
                    break;
                }

                i = 1;
                // A '&' after the first character marks a condition. Its form is a kind letter, an
                // optional R or C, an operator and '&', then a data name. Example: _VGE&T.PRICE
                // reads V, then G and E for >=, and the name T.PRICE.
                if (0 < z_n.index(column_s, '&')) {
                    int dot_i = -5;
                    if (i >= z_n.length(column_s)) {
                        return set_data_err_b(s2_si);
                    }
                    if (z_n.equal_b(z_n.get_c(column_s, i), 'L', 'I', 'E')) {
                        value_mark_s = "?";
                        operator1_s = " LIKE ";
                        like_kind_s = "" + z_n.get_c(column_s, i);
                    } else if ('N' == z_n.get_c(column_s, i)) {
                        dot_i = 0;
                    } else if ('V' == z_n.get_c(column_s, i)) {
                        value_mark_s = "?";
                    } else {
                        return set_data_err_b(s2_si);
                    }
                    if (++i >= z_n.length(column_s)) {
                        return set_data_err_b(s2_si);
                    }
                    // R is accepted only after L, I, E or V. It cuts the column to the part after
                    // its last '.'. After N it is an error.
                    if ('R' == z_n.get_c(column_s, i)) {
                        if (-5 == dot_i) {
                            dot_i = 0;
                            i++;
                        } else {
                            return set_data_err_b(s2_si);
                        }
                    }
                    // C makes the output start with the operator, leaving the column name out.
                    if ('C' == z_n.get_c(column_s, i)) {
                        dot_i = -9;
                        i++;
                    }
                    if (i > z_n.length(column_s)) {
                        return set_data_err_b(s2_si);
                    }
                    // LIKE already fixed the operator, so no operator letter is read for it.
                    // Otherwise E gives =, G gives > and GE gives >=, while L gives <, LE gives <=
                    // and LG gives <>.
                    if (z_n.equal_b(operator1_s, "")) {
                        if ('E' == z_n.get_c(column_s, i)) {
                            operator1_s = "=";
                            i++;
                        } else if ('G' == z_n.get_c(column_s, i)) {
                            operator1_s = ">";
                            if (++i < z_n.length(column_s) && 'E' == z_n.get_c(column_s, i)) {
                                operator2_s = "=";
                                i++;
                            }
                        } else if ('L' == z_n.get_c(column_s, i)) {
                            operator1_s = "<";
                            if (++i < z_n.length(column_s)) {
                                if ('E' == z_n.get_c(column_s, i)) {
                                    operator2_s = "=";
                                    i++;
                                } else if ('G' == z_n.get_c(column_s, i)) {
                                    operator2_s = ">";
                                    i++;
                                }
                            }
                        }
                    }
                    if (i >= z_n.length(column_s)) {
                        return set_data_err_b(s2_si);
                    }
                    // The operator must be followed by '&'. Anything else at that position, or
                    // reaching the end, is an error.
                    if ('&' != z_n.get_c(column_s, i)) {
                        return set_data_err_b(s2_si);
                    }
                    i++;
                    string data_name_s = z_n.substring_s(column_s, i),  sql_value_s = z_n.substring_s(column_s, i);
                    if (0 == dot_i) {
                        dot_i = z_n.last_index(data_name_s, '.');
                    }
                    int set_i = 0;
                    // Value kinds search for the name in this order: a $-prefixed name in the old
                    // data first, then data_a, set_a, work_a and finally the old data. A name
                    // found in none of them is an error.
                    if (z_n.equal_b(value_mark_s, "?")) {
                        if (z_n.starts_with_b(data_name_s, "$")
                            && set_old_data_data_b(z_n.substring_s(data_name_s, 1))) {
                            set_i = 1;
                        }
                        if (0 == set_i) {
                            if (set_data_data_b(data_name_s, data_a)) {
                                set_i = 1;
                            } else if (set_data_data_b(data_name_s, set_a)) {
                                set_i = 1;
                            } else if (set_data_data_b(data_name_s, work_a)) {
                                set_i = 1;
                            } else if (set_old_data_data_b(data_name_s)) {
                                set_i = 1;
                            } else {
                                return set_data_err_b(s2_si);
                            }
                        }
                    } else {
                        // The N kind leaves the right side as the aliased data name, so two
                        // columns are compared. c_i keeps the empty item made earlier.
                        sql_value_s = z_mt_n.set_alias_column_name_s(sql_value_s);
                    }
                    // A found value is formatted by sql_data_s with the LIKE letter. The data item
                    // and its type are kept for the output stage.
                    if (1 == set_i) {
                        c_i = set_data_data_n;
                        type_c_ni.c = set_data_type_c;
                        sql_value_s = z_mt_n.sql_data_s(c_i, like_kind_s);
                    }
                    if (-5 == dot_i) {
                        data_name_s = z_mt_n.set_alias_column_name_s(data_name_s);
                    }
                    // A dot_i of -5 keeps the whole aliased name and -9 drops it. Any other value
                    // keeps the part after the last '.'. Example: _NE&T.A gives A= followed by the
                    // aliased T.A, and _VE&T.A gives the aliased T.A, "=", and the SQL form of its
                    // value.
                    value_s = (-9 == dot_i ? "" : z_n.substring_s(data_name_s, -1 > dot_i ? 0 : dot_i + 1))
                        + operator1_s + operator2_s + sql_value_s;
                    // FUNCTION_C skips the KIND, NUMBER and COMP stages, so the type and c_i set
                    // here reach the output unchanged.
                    control = FUNCTION_C;
                    break;
                }
                // _A_ with one capital letter gives that letter's position in the alphabet: _A_C
                // gives 3. Any other text after _A_ is an error.
                if (z_n.starts_with_b(column_s, "_A_")) {
                    value_s = "";
                    if (4 == z_n.length(column_s) && 'A' <= z_n.get_c(column_s, 3) && 'Z' >= z_n.get_c(column_s, 3)) {
                        value_s = z_n.to_string_s(z_n.get_c(column_s, 3) - 'A' + 1);
                        control = NUMBER_C;
                        break;
                    }
                    return set_data_err_b(s2_si);
                }
                // The reverse form maps 1 to 26 onto A to Z: _A3 gives C. Numbers outside that
                // range, or text that is not a number, fail.
                if (z_n.starts_with_b(column_s, "_A") && 2 < z_n.length(column_s)) {
                    value_s = "";
                    i = z_n.to_int(z_n.substring_s(column_s, 2), '-', 0, 1);
                    if (2 < z_n.length(column_s) && z_n.return_b
                        && 0 < i && 27 > i) {
                        value_s = "" + (char)('A' + i - 1);
                        control = COMP_C;
                        break;
                    }
                    return set_data_err_b(s2_si);
                }
                // _NAMEn returns the name of data_a entry n, where n runs from 1 to count-1. The
                // ## and $$ endings give an empty string.
                if (z_n.starts_with_b(column_s, "_NAME")) {
                    if (z_n.equal_b(column_s, "_NAME##", "_NAME$$")) {
                        value_s = "";
                        control = COMP_C;
                        break;
                    }
                    i = z_n.to_int(z_n.substring_s(column_s, 5), '-', 0, 1);
                    if (5 < z_n.length(column_s) && z_n.return_b) {
                        if (1 > i || z_n.count(data_a) <= i) {
                            z_n.err_s = "bad number count[" + i + "]";
                            return false;
                        }
                    } else {
                        return set_data_err_b(s2_si);
                    }
                    value_s = ((ii_data_l)z_n.get_n(data_a, i)).name_s;
                    control = COMP_C;
                    break;
                }
                // _SELECT1 opens the list with SELECT, followed by sql_select_s after editing when
                // it is set. Every other _SELECTn adds a comma and the entry's select_s text. The
                // ## and $$ endings give SELECT ' '.
                if (z_n.starts_with_b(column_s, "_SELECT")) {
                    if (z_n.equal_b(column_s, "_SELECT##", "_SELECT$$")) {
                        value_s = "SELECT ' '";
                        control = COMP_C;
                        break;
                    }
                    i = z_n.to_int(z_n.substring_s(column_s, 7), '-', 0, 1);
                    if (7 < z_n.length(column_s) && z_n.return_b) {
                        if (1 > i || z_n.count(data_a) <= i) {
                            z_n.err_s = "bad number count[" + i + "]";
                            return false;
                        }
                    } else {
                        return set_data_err_b(s2_si);
                    }
                    value_s = (!z_n.equal_b(column_s, "_SELECT1") ? "," : "SELECT "
                        + (!z_n.equal_b(sql_select_s, "") ? z_mt_n.edit_s(sql_select_s) + " " : ""))
                        + select_s((ii_data_l)z_n.get_n(data_a, i));
                    control = COMP_C;
                    break;
                }
                // The number is 1-based. Zero, anything past the end of o_table_sx, or text that
                // does not parse yields the fixed run of question marks instead of an error.
                if (z_n.starts_with_b(column_s, "_O_TABLE")) {
                    i = z_n.to_int(z_n.substring_s(column_s, 8), '-', 0, 1) - 1;
                    if (0 > i || z_n.count(o_table_sx) <= i) {
                        value_s = "?????";
                    } else {
                        value_s = o_table_sx[i];
                    }
                    control = COMP_C;
                    break;
                }
                // oc_i takes the edit_b output for the _TEXT, _FROM and _LEFT forms.
                ii_zz_l oc_i = new ii_zz_l();
                // Only _TEXT1 to _TEXT6 are accepted. The chosen text_sx entry is passed through
                // edit_b before it is returned.
                if (z_n.starts_with_b(column_s, "_TEXT")) {
                    value_s = "";
                    i = z_n.to_int(z_n.substring_s(column_s, 5), '-', 0, 1);
                    if (5 < z_n.length(column_s) && z_n.return_b && 0 < i && 7 > i) {
                        z_mt_n.edit_b(oc_i, text_sx[i]);
                        value_s = oc_i.s;
                        control = COMP_C;
                        break;
                    }
                    return set_data_err_b(s2_si);
                }
                // Parameters are 1-based. A missing array, an index past its end or a bad number
                // gives an empty string instead of an error.
                if (z_n.starts_with_b(column_s, "_EXE_PARAMETER")) {
                    value_s = "";
                    i = z_n.to_int(z_n.substring_s(column_s, 14), '-', 0, 1);
                    if (z_n.return_b && 0 < i && null != z_n.parameter_sx
                        && i - 1 < z_n.count(z_n.parameter_sx)) {
                        value_s = z_n.parameter_sx[i - 1];
                    }
                    control = COMP_C;
                    break;
                }
                // This is tested before _ORDER because that prefix would also match. _ORDER_BY1
                // gives ORDER BY 1, ## and $$ give a space, and any other suffix is added after a
                // comma: _ORDER_BY2 gives ",2".
                if (z_n.starts_with_b(column_s, "_ORDER_BY")) {
                    value_s = !z_n.equal_b(column_s, "_ORDER_BY1") ?
                        (!z_n.equal_b(column_s, "_ORDER_BY##", "_ORDER_BY$$") ?
                        "," + z_n.substring_s(column_s, 9) : " ") : "ORDER BY 1";
                    control = COMP_C;
                    break;
                }
                // order_by_s carries the joiner between calls. ## and $$ give a space and reset it
                // to ORDER BY, as _ORDER1 does. Each emitted entry then sets the joiner to a
                // comma. Example: _ORDER1 then _ORDER2, with entry 2 marked D, gives "ORDER BY 1"
                // and ",2 DESC".
                if (z_n.starts_with_b(column_s, "_ORDER")) {
                    if (z_n.equal_b(column_s, "_ORDER##", "_ORDER$$")) {
                        value_s = " ";
                        order_by_s = "ORDER BY ";
                        control = COMP_C;
                        break;
                    }
                    i = z_n.to_int(z_n.substring_s(column_s, 6), '-', 0, 1);
                    if (6 < z_n.length(column_s) && z_n.return_b) {
                        if (z_n.equal_b(cube_rollup_s, "")) {
                            if (1 == i) {
                                order_by_s = "ORDER BY ";
                            }
                            string d_s = "";
                            // An entry whose mark3_s is C is left out, and the joiner is not
                            // advanced. An entry marked D gets DESC. Numbers past the end of
                            // data_a are emitted without either check.
                            if (z_n.count(data_a) > i) {
                                if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i)).mark3_s, "C")) {
                                    value_s = "";
                                    control = COMP_C;
                                    break;
                                }
                                if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i)).mark3_s, "D")) {
                                    d_s = " DESC";
                                }
                            }
                            value_s = order_by_s + z_n.substring_s(column_s, 6) + d_s;
                            order_by_s = ",";
                        } else {
                            // While a cube or rollup closing is pending from _GROUP1, _ORDER1
                            // emits that closing text instead and every other _ORDERn emits
                            // nothing.
                            value_s = 1 == i ? cube_rollup_s : "";
                        }
                        control = COMP_C;
                        break;
                    }
                }
                if (z_n.starts_with_b(column_s, "_GROUP")) {
                    if (z_n.equal_b(column_s, "_GROUP##", "_GROUP$$")) {
                        value_s = " ";
                        group_by_s = "GROUP BY ";
                        control = COMP_C;
                        break;
                    }
                    // _GROUPn follows the same joiner scheme as _ORDER, using group_by_s. _GROUP1
                    // also clears cube_rollup_s and, when the CUBE or ROLLUP control is on, opens
                    // that construct and stores its closing text for _ORDER1.
                    i = z_n.to_int(z_n.substring_s(column_s, 6), '-', 0, 1);
                    if (6 < z_n.length(column_s) && z_n.return_b) {
                        if (1 == i) {
                            cube_rollup_s = "";
                            group_by_s = "GROUP BY ";
                            if (1 == CONTROL_IX[C_CUBE]) {
                                group_by_s += !z_n.equal_b(z_mt_n.db_n.cube1_s, "")
                                    ? z_mt_n.db_n.cube1_s + "(" : "";
                                cube_rollup_s = !z_n.equal_b(z_mt_n.db_n.cube2_s, "")
                                    ? z_mt_n.db_n.cube2_s + " " : ")";
                            } else if (1 == CONTROL_IX[C_ROLLUP]) {
                                group_by_s += !z_n.equal_b(z_mt_n.db_n.rollup1_s, "")
                                    ? z_mt_n.db_n.rollup1_s + "(" : "";
                                cube_rollup_s = !z_n.equal_b(z_mt_n.db_n.rollup2_s, "")
                                    ? z_mt_n.db_n.rollup2_s + " " : ")";
                            }
                        }
                        // Only entries whose mark4_s is G are grouped. Others give an empty string
                        // and leave the joiner as it was.
                        if (z_n.count(data_a) > i
                            && !z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i)).mark4_s, "G")) {
                            value_s = "";
                            control = COMP_C;
                            break;
                        }
                        value_s = group_by_s + select_s((ii_data_l)z_n.get_n(data_a, i));
                        group_by_s = ",";
                        control = COMP_C;
                        break;
                    }
                }
                // _SQL_VALUE_n reads item n from sql0_a, counting from 1. Past the end it gives an
                // empty string.
                if (z_n.starts_with_b(column_s, "_SQL_VALUE_")) {
                    i = z_n.to_int(z_n.substring_s(column_s, 11), '-', 0, 1);
                    if (11 < z_n.length(column_s) && z_n.return_b) {
                        if (1 > i) {
                            z_n.err_s = "bad _SQL_VALUE_[" + i + "]";
                            return false;
                        }
                    } else {
                        return set_data_err_b(s2_si);
                    }
                    if (z_n.count(sql0_a) < i) {
                        value_s = "";
                    } else {
                        value_s = (string)z_n.get_n(sql0_a, --i);
                    }
                    // The modulo maps the flat position onto a column number, whose data_a entry
                    // supplies the type. Example: with 3 columns, n = 5 becomes index 4, and 1 + 4
                    // % 3 = 2 selects entry 2.
                    i = 1 + i % sql_column_cnt_ix[0];
                    if (z_n.count(data_a) > i) {
                        type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(data_a, i)).type1_s, 0);
                    }
                    control = COMP_C;
                    break;
                }
                // These four prefixes are told apart by the total length and the places of their
                // underscores. The last four characters are always the third argument to _pmx_s.
                // Example: _MP_ABCD (8 characters) passes ABCD, and _MP_REAL_ABCD (13) also
                // replaces real_test_s with REAL.
                if (z_n.starts_with_b(column_s, "_MP_") || z_n.starts_with_b(column_s, "_MX_")
                    || z_n.starts_with_b(column_s, "_WP_") || z_n.starts_with_b(column_s, "_WX_")) {
                    if (8 == z_n.length(column_s)) {
                        value_s = _pmx_s(column_s, z_n.real_test_s, z_n.inp_out_s,
                            z_n.substring_s(column_s, 4, 4), job_part_s);
                        control = COMP_C;
                        break;
                    }
                    if (13 == z_n.length(column_s) && '_' == z_n.get_c(column_s, 8)) {
                        value_s = _pmx_s(column_s, z_n.substring_s(column_s, 4, 4),
                            z_n.inp_out_s, z_n.substring_s(column_s, 9, 4),
                            job_part_s);
                        control = COMP_C;
                        break;
                    }
                    // The _MP_ and _MX_ forms accept only the two shapes above. The input/output
                    // shapes below belong to _WP_ and _WX_.
                    if ('M' == z_n.get_c(column_s, 2)) {
                        return set_data_err_b(s2_si);
                    }
                    if (10 == z_n.length(column_s) && '_' == z_n.get_c(column_s, 5)) {
                        value_s = _pmx_s(column_s, z_n.real_test_s, z_n.substring_s(column_s, 4, 1),
                            z_n.substring_s(column_s, 6, 4), job_part_s);
                        control = COMP_C;
                        break;
                    }
                    if (12 == z_n.length(column_s) && '_' == z_n.get_c(column_s, 7)) {
                        value_s = _pmx_s(column_s, z_n.real_test_s, z_n.substring_s(column_s, 4, 3),
                            z_n.substring_s(column_s, 8, 4), job_part_s);
                        control = COMP_C;
                        break;
                    }
                    if (15 == z_n.length(column_s) && '_' == z_n.get_c(column_s, 8)
                        && '_' == z_n.get_c(column_s, 10)) {
                        value_s = _pmx_s(column_s, z_n.substring_s(column_s, 4, 4),
                            z_n.substring_s(column_s, 9, 1),
                            z_n.substring_s(column_s, 11, 4),
                            job_part_s);
                        control = COMP_C;
                        break;
                    }
                    if (17 == z_n.length(column_s) && '_' == z_n.get_c(column_s, 8)
                        && '_' == z_n.get_c(column_s, 12)) {
                        value_s = _pmx_s(column_s, z_n.substring_s(column_s, 4, 4),
                            z_n.substring_s(column_s, 9, 3),
                            z_n.substring_s(column_s, 13, 4),
                            job_part_s);
                        control = COMP_C;
                        break;
                    }
                    return set_data_err_b(s2_si);
                }
                // _MA_ looks up a row keyed by the menu permission plus part and by the rest of
                // the name. The key values go through sql_string_s. A nonzero rc or no rows gives
                // an error naming both keys.
                if (z_n.starts_with_b(column_s, "_MA_")) {
                    rc = z_mt_n.sql_n.sql_dbo_zzzz("SELECT SYSTEM_ETC FROM "
                        + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE "
                        + "SYSTEM_KEY1='ZZZZZZ_PART2:" + z_mt_n.sql_string_s(z_n.menu_permission_s
                        + z_n.part_s) + "' AND SYSTEM_KEY2='"
                        + z_mt_n.sql_string_s(z_n.substring_s(column_s, 4)) + "' AND Z_CANCEL=' '");
                    if (0 != rc || 0 == z_n.count(z_mt_n.sql_n.sql_a)) {
                        z_n.err_s = "(" + column_s + ")" + " not found ZZZZZZ_ETC_TABLE/"
                            + "ZZZZZZ_PART2:" + z_n.menu_permission_s + z_n.part_s
                            + "/" + z_n.substring_s(column_s, 4);
                        return false;
                    }
                    // The first four characters of the stored value act as _pmx_s's third
                    // argument, and the next two are added after its result.
                    string ma_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 0);
                    value_s = _pmx_s("_MP", z_n.real_test_s, "", z_n.substring_s(ma_s, 0, 4),
                        job_part_s) + z_n.substring_s(ma_s, 4, 2);
                    control = COMP_C;
                    break;
                }
                // This is tested before _UNION, which would also match. The first item and the ##
                // and $$ endings produce nothing, and each later item produces its joiner.
                if (z_n.starts_with_b(column_s, "_UNION_ALL")) {
                    value_s = z_n.equal_b(column_s, "_UNION_ALL1", "_UNION_ALL##", "_UNION_ALL$$")
                        ? "" : "UNION ALL";
                    control = COMP_C;
                    break;
                }
                if (z_n.starts_with_b(column_s, "_UNION")) {
                    value_s = z_n.equal_b(column_s, "_UNION1", "_UNION##", "_UNION$$")
                        ? "" : "UNION";
                    control = COMP_C;
                    break;
                }
                // _FROMn returns join_a entry n-1 after edit_b. z_n.x_s is set first from the
                // matching join_alias_my_a entry, and it is the value the _X keyword returns.
                if (z_n.starts_with_b(column_s, "_FROM")) {
                    if (z_n.equal_b(column_s, "_FROM##", "_FROM$$")) {
                        value_s = " ";
                        control = COMP_C;
                        break;
                    }
                    i = z_n.to_int(z_n.substring_s(column_s, 5), '-', 0, 1);
                    if (5 < z_n.length(column_s) && z_n.return_b) {
                        if (1 > i || z_n.count(join_a) < i) {
                            z_n.err_s = "over (_FROM" + i + " > _FROM_COUNT("
                                + (z_n.count(join_a)) + "))";
                            return false;
                        }
                        z_n.x_s = z_mt_n.alias_s((string)z_n.get_n(join_alias_my_a, i - 1));
                        value_s = (string)z_n.get_n(join_a, i - 1);
                        z_mt_n.edit_b(oc_i, value_s);
                        value_s = oc_i.s;
                        control = COMP_C;
                        break;
                    }
                }
                // where_and_s links the calls. ## and $$ give a space and reset it to WHERE, as
                // _WHERE1 does. The first set_a entry with non-empty where_s emits " WHERE(...)"
                // and switches the joiner to AND, so later entries emit " AND  (...)".
                if (z_n.starts_with_b(column_s, "_WHERE")) {
                    if (z_n.equal_b(column_s, "_WHERE##", "_WHERE$$")) {
                        value_s = " ";
                        where_and_s = "WHERE";
                        control = COMP_C;
                        break;
                    }
                    i = z_n.to_int(z_n.substring_s(column_s, 6), '-', 0, 1);
                    if (6 < z_n.length(column_s) && z_n.return_b) {
                        if (1 > i || z_n.count(set_a) <= i) {
                            z_n.err_s = "over (_WHERE" + i + " > _SET_COUNT("
                                + (z_n.count(set_a) - 1) + "))";
                            return false;
                        }
                        if (1 == i) {
                            where_and_s = "WHERE";
                        }
                        if (z_n.equal_b(z_n.trim_s(((ii_data_l)z_n.get_n(set_a, i)).where_s), "")) {
                            value_s = "";
                        } else {
                            value_s = " " + where_and_s + 
                                (!z_n.equal_b(where_and_s, "AND") ? "" : "  ") + "(" + z_n.trim_s(((ii_data_l)z_n.get_n(set_a, i)).where_s) + ")";
                            where_and_s = "AND";
                        }
                        control = COMP_C;
                        break;
                    }
                }
                // _LEFTn builds a left join only for entries that pass both tests below. Every
                // other entry gives an empty string. z_n.x_s is set by alias_s before the text is
                // edited.
                if (z_n.starts_with_b(column_s, "_LEFT")) {
                    if (z_n.equal_b(column_s, "_LEFT##", "_LEFT$$")) {
                        value_s = " ";
                        control = COMP_C;
                        break;
                    }
                    i = z_n.to_int(z_n.substring_s(column_s, 5), '-', 0, 1);
                    if (5 < z_n.length(column_s) && z_n.return_b) {
                        if (1 > i || z_n.count(data_a) <= i) {
                            z_n.err_s = "over (_LEFT" + i + " > _DATA_COUNT("
                                + (z_n.count(data_a) - 1) + "))";
                            return false;
                        }
                        ii_zz_l l1_i = new ii_zz_l(),  l2_i = new ii_zz_l(),  l3_i = new ii_zz_l(),
                            l4_i = new ii_zz_l();
                        z_n.x_s = z_mt_n.alias_s(l1_i, l2_i, l3_i, l4_i, (ii_data_l)z_n.get_n(data_a, i));
                        // Only the flag pattern with l4_i nonzero and the other three zero is
                        // joined. Any other combination returns empty.
                        if (l3_i.i != 0 || l4_i.i == 0 || l2_i.i != 0 || l1_i.i != 0) {
                            value_s = "";
                            control = COMP_C;
                            break;
                        }
                        // The entry's dictionary_check_s must start with SECTION2, SELECT2 or
                        // LISTBOX2. Other entries return an empty string.
                        if (!z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a, i)).dictionary_check_s, "SECTION2")
                            && !z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a, i)).dictionary_check_s, "SELECT2")
                            && !z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a, i)).dictionary_check_s, "LISTBOX2")) {
                            value_s = "";
                            control = COMP_C;
                            break;
                        }
                        value_s = "LEFT OUTER JOIN " + ((ii_data_l)z_n.get_n(data_a, i)).dictionary_table_s 
                            + " ?_X?" + z_n.new_line_s() + " ON  " 
                            + z_mt_n.set_alias_s(z_n.trim_s(((ii_data_l)z_n.get_n(data_a, i)).name_s)) + "." + z_n.dot_string_s(((ii_data_l)z_n.get_n(data_a, i)).name_s)
                            + "=?_X?." + ((ii_data_l)z_n.get_n(data_a, i)).dictionary_left_s;
                        z_mt_n.edit_b(oc_i, value_s);
                        value_s = oc_i.s;
                        control = COMP_C;
                        break;
                    }
                }
                // A bare number after the underscore, such as _3, returns the aliased column name
                // of that data_a entry. The number must lie between 1 and count-1.
                i = z_n.to_int(z_n.substring_s(column_s, 1), '-', 0, 1);
                if (1 < z_n.length(column_s) && z_n.return_b) {
                    if (1 > i || z_n.count(data_a) <= i) {
                        z_n.err_s = "bad (data count[" + i + "])";
                        return false;
                    }
                    value_s = z_mt_n.set_alias_column_name_s(((ii_data_l)z_n.get_n(data_a, i)).name_s);
                    control = COMP_C;
                    break;
                }
            }
            // i is reset to 0 for the find_name_i handshake below. A name shorter than two
            // characters skips the prefix rules and goes straight to the data lookup.
            i = 0;
            if (z_n.length(column_s) < 2) {
                control = ABORT_C;
                break;
            }
            int name_i = 0;
            // A ^ name is rewritten as a link name. Example: ^AB_CD becomes @ZZZZZZ_LINK_AB_R_CD
            // when real_test_s starts with R. A name without a usable underscore ends in
            // job_permission_s instead. name_i makes a found link return "I_" + system_s + "_" +
            // its data.
            if (z_n.starts_with_b(column_s, "^")) {
                name_i = 1;
                int number_i = z_n.index(column_s, '_');
                if (2 <= number_i && number_i + 1 < z_n.length(column_s)) {
                    column_s = "@ZZZZZZ_LINK_" + z_n.substring_s(column_s, 1, number_i - 1)
                        + "_" + z_n.substring_s(z_n.real_test_s, 0, 1)
                        + '_' + z_n.substring_s(column_s, number_i + 1);
                } else {
                    column_s = "@ZZZZZZ_LINK_" + z_n.substring_s(column_s, 1)
                        + "_" + z_n.substring_s(z_n.real_test_s, 0, 1)
                        + '_' + job_permission_s;
                }
            }
            // @ names are refused when program_c is F. Others are searched in fix_a. A found name
            // goes through the KIND stage. A missing one gives an empty result only while the
            // C_ERROR control is on, and an error otherwise.
            if (z_n.starts_with_b(column_s, "@")) {
                if ('F' == z_mt_n.program_c) {
                    z_n.err_s = "bad (data name file-job @..) (" + s2_si + ")";
                    return false;
                }
                // find_name_b starts from find_name_i and reports its position and item through
                // find_name_i and find_name_data_n. Those values are copied back on both outcomes.
                find_name_i = i;
                if (find_name_b(z_n.substring_s(column_s, 1), z_n.fix_a)) {
                    i = find_name_i;
                    c_i = find_name_data_n;
                    if (1 == name_i) {
                        value_s = "I_" + z_n.system_s + "_" + c_i.data_s;
                        control = COMP_C;
                        break;
                    }
                    control = KIND_C;
                    break;
                } else {
                    i = find_name_i;
                    c_i = find_name_data_n;
                    if (0 != CONTROL_IX[C_ERROR]) {
                        value_s = "";
                        control = COMP_C;
                        break;
                    }
                    return set_data_err_b(s2_si);
                }
            }

            // "&TABLE.name"
            if (z_n.starts_with_b(column_s, "&")) {
                // & names are searched in table_a. The short form &.X has table_alias_s put in
                // front, becoming &alias.X. A name not found is an error.
                find_name_i = i;
                if (find_name_b(!z_n.starts_with_b(column_s, "&.") ? column_s : "&"
                    + table_alias_s + z_n.substring_s(column_s, 1), table_a)) {
                    i = find_name_i;
                    c_i = find_name_data_n;
                    control = KIND_C;
                    break;
                } else {
                    i = find_name_i;
                    c_i = find_name_data_n;
                    return set_data_err_b(s2_si);
                }
            }
    
            // "$data_name"
            if (z_n.starts_with_b(column_s, "$")) {
                // $ names are refused when program_c is T. The old data is tried first, and the
                // value and type it leaves are used whether or not it found the name.
                if ('T' == z_mt_n.program_c) {
                    z_n.err_s = "bad (data name time-job $..) (" + s2_si + ")";
                    return false;
                }
                bool old_b = set_old_data_data_b(z_n.substring_s(column_s, 1));
                value_s = set_data_data_s;
                type_c_ni.c = set_data_type_c;
                if (old_b) {
                    control = COMP_C;
                    break;
                }
                // If not found, $_SQL_COUNT, $_SQL_COLUMN and $_SQL_VALUE_n are answered from
                // program_list_n.a. The search walks backwards from the second-to-last entry and
                // skips those whose program_s is NOT. With no eligible entry, the defaults "0" or
                // an empty string remain.
                if (z_n.equal_b(column_s, "$_SQL_COUNT", "$_SQL_COLUMN")
                    || z_n.starts_with_b(column_s, "$_SQL_VALUE_")) {
                    if (z_n.equal_b(column_s, "$_SQL_COUNT", "$_SQL_COLUMN")) {
                        value_s = "0";
                        control = NUMBER_C;
                    } else {
                        value_s = "";
                        control = COMP_C;
                    }
                    for (y = z_n.count(z_mt_n.program_list_n.a) - 2; 0 <= y; y--) {
                        if (z_n.equal_b(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, y)).program_s, "NOT")) {
                            continue;
                        }
                        if (z_n.starts_with_b(column_s, "$_SQL_VALUE_")) {
                            i = z_n.to_int(z_n.substring_s(column_s, 12), '-', 0, 1);
                            if (12 < z_n.length(column_s) && z_n.return_b) {
                                if (1 > i) {
                                    return set_data_err_b(s2_si);
                                }
                            } else {
                                return set_data_err_b(s2_si);
                            }
                            if (z_n.count(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, y)).sql0_a) >= i) {
                                value_s = (string)z_n.get_n(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, y)).sql0_a, --i);
                            }
                            // The same flat-position rule as _SQL_VALUE_ applies, using the chosen
                            // entry's column count and data list. That entry also supplies the
                            // type.
                            i = 1 + i % ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, y)).sql_column_cnt_ix[0];
                            if (z_n.count(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, y)).data_a) > i) {
                                type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, y)).data_a, i)).type1_s, 0);
                            }
                            break;
                        } else if (z_n.equal_b(column_s, "$_SQL_COUNT")) {
                            value_s = "" + ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, y)).sql_record_cnt_ix[0];
                            control = NUMBER_C;
                            break;
                        } else if (z_n.equal_b(column_s, "$_SQL_COLUMN")) {
                            value_s = "" + ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, y)).sql_column_cnt_ix[0];
                            control = NUMBER_C;
                            break;
                        }
                    }
                    break;
                } else {
                    return set_data_err_b(s2_si);
                }
            }

            // "#data_name"
            if (z_n.starts_with_b(column_s, "#")) {
                // # names are refused when program_c is T and sw_cgi is 0. Otherwise common_a is
                // searched. A found name takes the KIND stage.
                if ('T' == z_mt_n.program_c && 0 == z_n.sw_cgi) {
                    z_n.err_s = "bad (data name time-job #..) (" + s2_si + ")";
                    return false;
                }
                find_name_i = i;
                bool found_b = find_name_b(column_s, z_n.common_a);
                i = find_name_i;
                c_i = find_name_data_n;
                if (found_b) {
                    control = KIND_C;
                    break;
                }
                // A missing # name is an error only when sw_ii is 1. With any other sw_ii it gives
                // an empty string.
                if (1 == sw_ii) {
                    z_n.err_s = "not found (data name) (#" + s2_si + ")";
                    return false;
                }
                value_s = "";
                control = COMP_C;
                break;
            }
        
            // !
            if (z_n.starts_with_b(column_s, "!")) {
                // ! names are refused when program_c is T or when now_kind_s starts with STOP.
                // get_keep runs on the rest of the name, and the result is used only when sql_a
                // ends up with exactly two entries, the second one empty.
                if ('T' == z_mt_n.program_c) {
                    z_n.err_s = "bad (data name time-job !..) (" + s2_si + ")";
                    return false;
                }
                if (z_n.starts_with_b(now_kind_s, "STOP")) {
                    z_n.err_s = "bad (data name STOP.. !..) (" + s2_si + ")";
                    return false;
                }
                get_keep(z_n.substring_s(column_s, 1));
                if (2 == z_n.count(z_mt_n.sql_n.sql_a) && z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 1), "")) {
                    value_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 0);
                } else {
                    value_s = "";
                }
                control = COMP_C;
                break;
            }
            // No prefix rule applied. control is still 0 or START_C, so the plain name is looked
            // up below.
            break;
        }

        // @data_name ---------------------------------------------------
        if (ABORT_C >= control) {
            // A plain name is searched in data_a, then set_a, then work_a. The first list that has
            // it wins. A name found in none of them is an error.
            if (set_data_data_b(column_s, data_a)) {
                control = MULTI_C;
            } else if (set_data_data_b(column_s, set_a)) {
                control = MULTI_C;
            } else if (set_data_data_b(column_s, work_a)) {
                control = MULTI_C;
            } else {
                return set_data_err_b(s2_si);
            }
        }

        // The item found by set_data_data_b supplies the value, the type and c_i. Jumping to
        // FUNCTION_C skips the KIND, NUMBER and COMP stages, so c_i stays available to the
        // item-only @-functions.
        if (MULTI_C >= control) {
            c_i = set_data_data_n;
            value_s = set_data_data_s;
            type_c_ni.c = set_data_type_c;
            control = FUNCTION_C;
        }
    
        // @col5_kind
        if (KIND_C >= control) {
            // The item's data becomes the value. Its type is the first character of type1_s, or a
            // blank when type1_s is empty.
            value_s = c_i.data_s;
            type_c_ni.c = (1 <= z_n.length(c_i.type1_s)) ? z_n.get_c(c_i.type1_s, 0) : ' ';
            control = FUNCTION_C;
        }

        // @col5_kind2
        if (NUMBER_C >= control) {
            // Numeric keywords get type '+'. They then pass through the COMP stage too, which
            // clears c_i.
            type_c_ni.c = '+';
        }

        // @col5_kind3
        if (COMP_C >= control) {
            // With c_i null, the item-only @-functions fail after the null check below. For
            // example, _DATE@TITLE is rejected while _DATE@LENGTH works.
            c_i = null;
        }

        // @kind, unicode, function, end
        if (FUNCTION_C >= control) {
            // A bracket applies only when its first number was read. set_unicode_s then gets both
            // numbers and unicode_sw. Without a bracket the value passes through unchanged.
            if (-1 == i_i.i) {
                s_ni.s = value_s;
            } else {
                s_ni.s = z_n.set_unicode_s(value_s, i_i.i, t_i.i, unicode_sw);
            }

            // @function
            if (!z_n.equal_b(function_s, "")) {
                // The functions run on the value after the bracket is applied. The counting ones
                // (@COUNT, @FORM_LENGTH and @LENGTH) return numbers typed '+'. Most text functions
                // reset the type to blank.
                if (z_n.equal_b(function_s, "@COUNT")) {
                    s_ni.s = "" + z_n.unicode_length(s_ni.s);
                    type_c_ni.c = '+';
                } else if (z_n.equal_b(function_s, "@FORM_LENGTH")) {
                    s_ni.s = "" + z_n.form_length(s_ni.s);
                    type_c_ni.c = '+';
                } else if (z_n.equal_b(function_s, "@LENGTH")) {
                    s_ni.s = "" + z_n.length(s_ni.s);
                    type_c_ni.c = '+';
                } else if (z_n.equal_b(function_s, "@LOWER")) {
                    s_ni.s = z_n.lower_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@UPPER")) {
                    s_ni.s = z_n.upper_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@ARG")) {
                    s_ni.s = z_n.arg_set_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@CODE")) {
                    s_ni.s = !z_n.equal_b(s_ni.s, "") ? "" + z_n.kind_code(z_n.get_c(s_ni.s, 0)) : "" + 1;
                    type_c_ni.c = '+';
                } else if (z_n.equal_b(function_s, "@CODE39")) {
                    s_ni.s = z_n.code39_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@DATE_GOOD")) {
                    s_ni.s = z_n.date_good_s(s_ni.s, 0);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@DATETIME")) {
                    s_ni.s = z_n.date_time_edit_s(s_ni.s, 2);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@DATETIME_GOOD")) {
                    s_ni.s = z_n.date_time_good_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@DIGIT11")) {
                    s_ni.s = z_n.digit11_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@EDIT_ERROR")) {
                    z_mt_n.edit_b(s_ni, s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@FULL_SIZE")) {
                    s_ni.s = z_n.full_size_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@JAN")) {
                    s_ni.s = z_n.jan_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@NEXT")) {
                    s_ni.s = z_n.next_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@SPACE")) {
                    // Every character below a space is replaced by a space. Unlike the other text
                    // functions, the type is left as it was.
                    string space_old_s = s_ni.s;
                    s_ni.s = "";
                    for (i = 0; i < z_n.length(space_old_s); i++) {
                        s_ni.s += (' ' <= z_n.get_c(space_old_s, i)) ? z_n.get_c(space_old_s, i) : ' ';
                    }
                } else if (z_n.equal_b(function_s, "@SPACE_ERASE")) {
                    s_ni.s = z_n.replace_s(s_ni.s, " ", "");
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@TRIM")) {
                    s_ni.s = z_n.trim_s(s_ni.s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@URL_DECODE")) {
                    s_ni.s = z_n.url_decode_s(s_ni.s, url_encode_decode_s);
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@URL_ENCODE")) {
                    s_ni.s = z_n.url_encode_s(s_ni.s, url_encode_decode_s);
                    type_c_ni.c = ' ';
                } else if (null == c_i) {
                    return set_data_err2_b(function_s);
                } else if (z_n.equal_b(function_s, "@LENGTH0")) {
                    s_ni.s = "" + c_i.length0;
                    type_c_ni.c = '+';
                } else if (z_n.equal_b(function_s, "@LENGTH1")) {
                    s_ni.s = "" + c_i.length1;
                    type_c_ni.c = '+';
                } else if (z_n.equal_b(function_s, "@LENGTH2")) {
                    s_ni.s = "" + c_i.length2;
                    type_c_ni.c = '+';
                } else if (z_n.equal_b(function_s, "@MARK1")) {
                    s_ni.s = "" + c_i.mark1_c;
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@MARK2")) {
                    s_ni.s = "" + c_i.mark2_c;
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@MARK3")) {
                    s_ni.s = c_i.mark3_s;
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@MARK4")) {
                    s_ni.s = c_i.mark4_s;
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@OLD")) {
                    // @OLD returns the item's data_save_s and takes the type from type1_s, the
                    // same rule the KIND stage uses for the current data.
                    s_ni.s = c_i.data_save_s;
                    type_c_ni.c = (1 <= z_n.length(c_i.type1_s)) ? z_n.get_c(c_i.type1_s, 0) : ' ';
                } else if (z_n.equal_b(function_s, "@SELECT")) {
                    s_ni.s = c_i.select_s;
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@TITLE")) {
                    s_ni.s = c_i.title_s;
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@TYPE1")) {
                    s_ni.s = c_i.type1_s;
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@TYPE2")) {
                    s_ni.s = "" + c_i.type2_c;
                    type_c_ni.c = ' ';
                } else if (z_n.equal_b(function_s, "@WHERE")) {
                    s_ni.s = c_i.where_s;
                    type_c_ni.c = ' ';
                } else {
                    return set_data_err2_b(function_s);
                }
            }
        }
        // Success. The literal and number paths that chose CONTROL_C also end here, with s_ni
        // already filled.
        return true;
    }
}
