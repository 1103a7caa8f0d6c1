/*
 * Turns one data reference into its text value and a one-character type, and reports failures
 * through Str.err_s and a false return. The reference is first tried as empty, quoted, numeric or
 * hex literal. Otherwise it is split into a key, an optional [start;length] cut and an optional
 * @suffix, and the key is matched in turn against '_' system names, table functions and argument
 * builders, comparison forms, numbered items, and the '^', '@', '&', '$', '#' and '!' prefixes;
 * anything left is searched in data_a, set_a and work_a. Each step records how far it got as a
 * level number, and the final stages run in level order: fetch the item's value, mark numbers '+',
 * apply the cut, then apply the suffix. Several forms read and update instance fields across calls
 * (order_by_s, group_by_s, cube_rollup_s, where_and_s, continue_s, o_into_s, o_sql_s), so their
 * output depends on earlier references, and argument lists are resolved by calling the method
 * again on each parenthesised part.
 */
using System;

public partial class ii_program_l {
    /// <summary>
    /// Writes the value to s_ni.s and the type to type_c_ni.c, and returns false with Str.err_s set
    /// on failure; in several error paths set_data_err_b or set_data_err2_b supplies the return
    /// value. Most error texts quote s2_si alone. sw_ii matters only for '#' names: 1 turns an
    /// unknown common name into an error instead of an empty value. Parenthesised arguments are
    /// resolved by calling this method again, so a reference such as _MOD((A);2) is worked out from
    /// the inside out.
    /// </summary>
    private bool get_data_b(ResultBox s_ni, ResultBox type_c_ni, string s1_si, string s2_si, int sw_ii) {
        // The two halves are simply joined, so a caller may split a reference at any point and the
        // result is still checked as one string.
        string all_s = s1_si + s2_si;
        // Both outputs are cleared before any test, so every early return leaves an empty value
        // and a blank type unless a branch sets them.
        s_ni.s = "";
        type_c_ni.c = ' ';
        // data_n starts as a fresh item rather than null, so the item suffixes such as @LENGTH0
        // see an empty item on any path that never assigns it; text and number results set it to
        // null near the end.
        ii_data_l data_n = new ii_data_l();
        ResultBox start_ni = new ResultBox();
        ResultBox length_ni = new ResultBox();
        // -1 means no [start;length] part was given. The final stage cuts the value only when
        // start_ni.i is not -1, and a length of -1 is passed on unchanged when the brackets hold
        // only a start.
        start_ni.i = -1;
        length_ni.i = -1;
        // Passed on to Str.set_unicode_s; a doubled semicolon between start and length, as in
        // NAME[2;;3], switches it to 0.
        int unicode_i = 1;
        string value_s = "";
        string suffix_s = "";
        string key_s;
        ResultBox pos_ni = new ResultBox();
        ResultBox word_ni = new ResultBox();
        ResultBox delim_ni = new ResultBox();
        // dot_i controls how the column side of a comparison is written: -5 aliases the whole
        // column name, 0 (replaced later by the position of the last '.') keeps only the text
        // after the last dot, and -9 drops the column so only the operator and value remain.
        int dot_i = -5;
        // bind_s set to "?" asks for a looked-up value on the right side; like_kind_s keeps the
        // LIKE letter for sql_data_s; op_s and op2_s are joined as op_s + op2_s, so '>' and '='
        // give '>='.
        string bind_s = "";
        string like_kind_s = "";
        string op_s = "";
        string op2_s = "";
        // An empty reference succeeds with an empty value and a blank type.
        if (Str.equal_b(all_s, "")) {
            s_ni.s = "";
            return true;
        }
        // A reference wrapped in single quotes is a literal: the outer quotes are dropped and
        // doubled quotes undone, so 'it''s' yields it's. It returns before any cut or suffix
        // handling, and a lone ' has length 1 and is not treated as quoted.
        if (Str.length(all_s) > 1 && Str.get_c(all_s, 0) == '\'' && Str.get_c(all_s, Str.length(all_s) - 1) == '\'') {
            s_ni.s = Str.replace_s(Str.substring_s(all_s, 1, Str.length(all_s) - 2), "''", "'");
            return true;
        }
        // key_s is the upper-cased, trimmed form used for all matching below; all_s keeps the
        // original case for the literal tests and the bracket parsing.
        key_s = Str.trim_s(Str.upper_s(all_s));
        // The levels form a cascade. Each resolution step raises level, and each final stage runs
        // only while level is at or below its own number, so a low level passes through every
        // later stage. 0 means nothing matched yet; level_literal (8) lies above level_value, so
        // literals skip every final stage because s_ni.s is already set.
        int level_position = 1;
        int level_search = 2;
        int level_found = 3;
        int level_item = 4;
        int level_number = 5;
        int level_text = 6;
        int level_value = 7;
        int level_literal = 8;
        int level = 0;
        // Only the first '[' counts, and only when some text comes before it; a reference with no
        // '[' or one starting with '[' is matched whole.
        pos_ni.i = Str.index(all_s, '[');
        if (0 < pos_ni.i) {
            // A for(;;) used as a block that can be left with break; it runs once.
            for (; ; ) {
                // The text before '[' becomes the key, so 'AMOUNT[3;2]' gives key AMOUNT, and pos
                // moves just past the bracket.
                key_s = Str.upper_s(Str.trim_s(Str.substring_s(all_s, 0, pos_ni.i)));
                pos_ni.i++;
                // When only blanks come before the bracket, the whole reference becomes the key
                // again and the bracket text is not parsed.
                if (Str.equal_b(key_s, "")) {
                    key_s = Str.trim_s(Str.upper_s(all_s));
                    pos_ni.i = 0;
                    break;
                }
                // Reads the start expression up to ';' or ']'; delim_ni reports which character
                // ended it.
                if (!Str.word_b(word_ni, pos_ni, delim_ni, all_s, ";]", 1)) {
                    return false;
                }
                if (delim_ni.c == ';') {
                    // Characters below a space are skipped (spaces themselves are not) before the
                    // test for a second ';'.
                    for (; ; ) {
                        if (Str.length(all_s) > pos_ni.i && ' ' > Str.get_c(all_s, pos_ni.i)) {
                            pos_ni.i++;
                        } else {
                            break;
                        }
                    }
                    // A second ';' straight after the first sets unicode_i to 0 for
                    // Str.set_unicode_s.
                    if (Str.length(all_s) > pos_ni.i && Str.get_c(all_s, pos_ni.i) == ';') {
                        unicode_i = 0;
                        pos_ni.i++;
                    }
                }
                // The start goes through compute_b, so it may be an expression and not only a
                // plain number; a result of 0 is rejected as a bad position.
                if (!compute_b(start_ni, word_ni.s)) {
                    return false;
                }
                if (start_ni.i == 0) {
                    Str.err_s = "bad (position) (" + word_ni.s + ") ";
                    return false;
                }
                // A length is read only when the start ended at ';'; 'AMOUNT[3]' leaves
                // length_ni.i at -1.
                if (delim_ni.c == ';') {
                    if (!Str.word_b(word_ni, pos_ni, delim_ni, all_s, "]", 1)) {
                        return false;
                    }
                    if (!compute_b(length_ni, word_ni.s)) {
                        return false;
                    }
                }
                // level_position (1) still lets the loop below resolve the key; it only records
                // that a cut is pending.
                level = level_position;
                break;
            }
        }
        // Literal detection runs only when no bracket part was parsed, so in 'X[1]' the key is
        // never tried as a number.
        if (level == 0) {
            int code_i = 0;
            for (; ; ) {
                // A reference accepted by Str.to_decimal_d, as reported through Str.return_b, is
                // returned exactly as written with type '-'.
                Str.to_decimal_d(all_s, '-', Str.decimal_d(0), 0);
                if (Str.return_b) {
                    s_ni.s = all_s;
                    type_c_ni.c = '-';
                    level = level_literal;
                    break;
                }
                // Otherwise a value accepted by Str.to_double_o is also returned as written with
                // type '-'.
                Str.to_double_o(all_s, 0, 0);
                if (Str.return_b) {
                    s_ni.s = all_s;
                    type_c_ni.c = '-';
                    level = level_literal;
                    break;
                }
                // The upper-cased copy is used for the hex test, so '0x' and '0X' both match.
                value_s = Str.upper_s(all_s);
                // One to four hex digits after 0X (total length 3 to 6) become a single character:
                // '0X2A' builds 2*16+10 = 42 and yields '*'. Digits stop at the first non-hex
                // character, and the type stays blank.
                if (Str.starts_with_b(value_s, "0X") && 3 <= Str.length(value_s) && 6 >= Str.length(value_s)) {
                    i = 2;
                    while (Str.length(value_s) > i) {
                        if (Str.hex(Str.get_c(value_s, i)) == -1) {
                            break;
                        }
                        code_i = code_i * 16 + Str.hex(Str.get_c(value_s, i));
                        i++;
                    }
                    s_ni.s = Str.to_string_s((char) code_i);
                    level = level_literal;
                    break;
                }
                // No literal form matched; level stays 0 and the key is resolved by name below.
                break;
            }
        }
        // Runs while the key is unresolved (level 0) or has only a pending cut (level 1). Every
        // branch that succeeds sets a higher level and breaks, and the final break ends the loop
        // for names that match no prefix.
        while (level_position >= level) {
            // A suffix is split off at an '@' found from index 1 on: 'NAME@LENGTH' gives key NAME
            // and suffix @LENGTH, and '@NAME@LENGTH' keeps its leading '@'. Keys of two characters
            // or fewer are left whole. With brackets the suffix must come before them, as in
            // NAME@LENGTH[2;3], because only the text before '[' becomes the key.
            if (2 < Str.length(key_s)) {
                i = Str.index(key_s, '@', 1);
                if (i != -1) {
                    suffix_s = Str.upper_s(Str.substring_s(key_s, i));
                    key_s = Str.upper_s(Str.substring_s(key_s, 0, i));
                }
            }
            // Keys starting with '_' cover system values, functions, argument builders,
            // comparisons and numbered items; all of them are handled inside this branch.
            if (Str.starts_with_b(key_s, "_")) {
                // Fixed names map directly to a value. Most are text (level_text); counts and a
                // few others are level_number, so the final stage types them '+'. Both levels
                // clear data_n, so the item suffixes are refused on these names.
                switch (key_s) {
                case "_":
                    value_s = " ";
                    level = level_text;
                    break;
                case "_$":
                    value_s = "$";
                    level = level_text;
                    break;
                case "_#":
                    value_s = "#";
                    level = level_text;
                    break;
                case "_A":
                    value_s = "@";
                    level = level_text;
                    break;
                case "_AND_SPACE":
                    // _AND_SPACE wraps the current and_space_s as ' AND(...)', and gives empty
                    // when and_space_s is empty.
                    value_s = !Str.equal_b(and_space_s, "") ? " AND(" + and_space_s + ")" : "";
                    level = level_text;
                    break;
                case "_ARG":
                    value_s = arg_s;
                    level = level_text;
                    break;
                case "_C":
                    value_s = ProgramMeta.db_n.c_s;
                    level = level_text;
                    break;
                case "_CGI_INFO":
                    value_s = Str.cgi_info_s;
                    level = level_text;
                    break;
                case "_CGI_INFO_BEGIN":
                    value_s = Str.cgi_info_begin_s;
                    level = level_text;
                    break;
                case "_CGI_INFO_JOB":
                    value_s = Str.cgi_info_job_s;
                    level = level_text;
                    break;
                case "_CGI_INFO_END":
                    value_s = Str.cgi_info_end_s;
                    level = level_text;
                    break;
                case "_CHECK_TYPE":
                    value_s = ProgramMeta.db_n.CHECK_TYPE_S;
                    level = level_text;
                    break;
                case "_CHECK1_TYPE":
                    // _CHECK1_TYPE gives the same CHECK_TYPE_S value as _CHECK_TYPE.
                    value_s = ProgramMeta.db_n.CHECK_TYPE_S;
                    level = level_text;
                    break;
                case "_CHECK2_TYPE1":
                    // _CHECK2_TYPE1 joins the CHAR, NCHAR, DECIMAL, DATETIME and FLOAT constants
                    // with commas into one list.
                    value_s = Str.CHECK2_TYPE1_CHAR_S + "," + Str.CHECK2_TYPE1_NCHAR_S + "," + Str.CHECK2_TYPE1_DECIMAL_S + "," + Str.CHECK2_TYPE1_DATETIME_S + "," + Str.CHECK2_TYPE1_FLOAT_S;
                    level = level_text;
                    break;
                case "_CHECK2_TYPE1_CHAR":
                    value_s = Str.CHECK2_TYPE1_CHAR_S;
                    level = level_text;
                    break;
                case "_CHECK2_TYPE1_NCHAR":
                    value_s = Str.CHECK2_TYPE1_NCHAR_S;
                    level = level_text;
                    break;
                case "_CHECK2_TYPE1_DECIMAL":
                    value_s = Str.CHECK2_TYPE1_DECIMAL_S;
                    level = level_text;
                    break;
                case "_CHECK2_TYPE1_FLOAT":
                    value_s = Str.CHECK2_TYPE1_FLOAT_S;
                    level = level_text;
                    break;
                case "_CHECK2_TYPE1_DATETIME":
                    value_s = Str.CHECK2_TYPE1_DATETIME_S;
                    level = level_text;
                    break;
                case "_CHECK2_TYPE1_INT":
                    value_s = Str.CHECK2_TYPE1_INT_S;
                    level = level_text;
                    break;
                case "_CHECK2_TYPE2_CHAR":
                    value_s = Str.CHECK2_TYPE2_CHAR_S;
                    level = level_text;
                    break;
                case "_CHECK2_TYPE2_NCHAR":
                    value_s = Str.CHECK2_TYPE2_NCHAR_S;
                    level = level_text;
                    break;
                case "_CHECK2_TYPE2_DECIMAL":
                    value_s = Str.CHECK2_TYPE2_DECIMAL_S;
                    level = level_text;
                    break;
                // Three spellings give the same cl_s value; the matching closing forms _)C, _C)
                // and _CR give cr_s.
                case "_(C":
                case "_C(":
                case "_CL":
                    value_s = ProgramMeta.db_n.cl_s;
                    level = level_text;
                    break;
                case "_CODE":
                    value_s = code_s;
                    level = level_text;
                    break;
                case "_CODE39":
                    value_s = code39_s;
                    level = level_text;
                    break;
                case "_COMPUTER":
                    // _COMPUTER upper-cases the machine name and turns each '-' into '_';
                    // _COMPUTER_NAME keeps the '-'.
                    value_s = Str.replace_s(Str.upper_s(Str.machine_name_s()), '-', '_');
                    level = level_text;
                    break;
                case "_COMPUTER_NAME":
                    value_s = Str.upper_s(Str.machine_name_s());
                    level = level_text;
                    break;
                case "_COUNTER":
                    // _COUNTER reads the first entry of Str.common_a and also takes the type from
                    // the first character of its type1_s; that type survives because level_text
                    // does not reset it.
                    value_s = ((ii_data_l) Str.get_n(Str.common_a, 0)).data_s;
                    type_c_ni.c = Str.get_c(((ii_data_l) Str.get_n(Str.common_a, 0)).type1_s, 0);
                    level = level_text;
                    break;
                case "_)C":
                case "_C)":
                case "_CR":
                    value_s = ProgramMeta.db_n.cr_s;
                    level = level_text;
                    break;
                case "_CURSOR_BEGIN":
                    // The _CURSOR_* names give database-specific pieces of cursor text held on
                    // ProgramMeta.db_n.
                    value_s = ProgramMeta.db_n.cursor_begin9_s;
                    level = level_text;
                    break;
                case "_CURSOR_CURSOR":
                    value_s = ProgramMeta.db_n.cursor_cursor_s;
                    level = level_text;
                    break;
                case "_CURSOR_END":
                    value_s = ProgramMeta.db_n.cursor_end0_s;
                    level = level_text;
                    break;
                case "_CURSOR_FETCH":
                    value_s = ProgramMeta.db_n.cursor_fetch_s;
                    level = level_text;
                    break;
                case "_CURSOR_LOOP":
                    value_s = ProgramMeta.db_n.cursor_loop_s;
                    level = level_text;
                    break;
                case "_CURSOR_START":
                    value_s = ProgramMeta.db_n.cursor_start_s;
                    level = level_text;
                    break;
                case "_CURSOR_STOP":
                    value_s = ProgramMeta.db_n.cursor_stop_s;
                    level = level_text;
                    break;
                case "_DATE":
                    value_s = date_s;
                    level = level_text;
                    break;
                case "_DATE_GOOD":
                    value_s = date_good_s;
                    level = level_text;
                    break;
                case "_DATETIME":
                    value_s = date_time_s;
                    level = level_text;
                    break;
                case "_DATETIME_GOOD":
                    value_s = date_time_good_s;
                    level = level_text;
                    break;
                case "_DIGIT11":
                    value_s = digit11_s;
                    level = level_text;
                    break;
                case "_DB":
                    // Str.db_c is one character, turned here into a one-character string.
                    value_s = "" + Str.db_c;
                    level = level_text;
                    break;
                case "_DB_ERROR":
                    value_s = Str.db_error_s;
                    level = level_text;
                    break;
                case "_DB_HEADER":
                    // _DB_HEADER gives, for db_c 'D', only the first character of real_test_s; for
                    // 'I', 'I_' + system_s + '_' + that character; otherwise 'I' with user_sep_s
                    // on both sides of system_s. The 'P' result is lower-cased afterwards.
                    value_s = (!(Str.db_c != 'D') ? "" : "I" + (!(Str.db_c != 'I') ? "_" : ProgramMeta.db_n.user_sep_s) + Str.system_s + (!(Str.db_c != 'I') ? "_" : ProgramMeta.db_n.user_sep_s)) + Str.substring_s(Str.real_test_s, 0, 1);
                    if (Str.db_c == 'P') {
                        value_s = Str.lower_s(value_s);
                    }
                    level = level_text;
                    break;
                case "_DB_I_ERROR":
                    value_s = Str.db_i_error_s;
                    level = level_text;
                    break;
                case "_DB_SOFT":
                    value_s = Str.db_soft_s;
                    level = level_text;
                    break;
                case "_DRIVES":
                    value_s = Str.drives_s();
                    level = level_text;
                    break;
                case "_E":
                    value_s = ProgramMeta.db_n.e_s;
                    level = level_text;
                    break;
                case "_EC":
                    value_s = ProgramMeta.db_n.ec_s;
                    level = level_text;
                    break;
                case "_EDIT":
                    value_s = edit_s;
                    level = level_text;
                    break;
                case "_EDIT_ERROR":
                    value_s = edit_error_s;
                    level = level_text;
                    break;
                case "_ENVIRONMENT":
                    value_s = environment_s;
                    level = level_text;
                    break;
                case "_ERROR":
                    value_s = Str.err_s;
                    level = level_text;
                    break;
                case "_EXE_NAME":
                    value_s = Str.exe_name_s;
                    level = level_text;
                    break;
                case "_EXE_OPTION":
                    value_s = Str.exe_option_s;
                    level = level_text;
                    break;
                case "_EXE_PARAM":
                    value_s = Str.exe_param_s;
                    level = level_text;
                    break;
                case "_EXE_PATH":
                    value_s = Str.exe_path_s;
                    level = level_text;
                    break;
                case "_FIND_CHAR":
                    // The _FIND_* values, like _FOR and _FROM below, are marked level_number, so
                    // the final stage types them '+'.
                    value_s = find_char_s;
                    level = level_number;
                    break;
                case "_FIND_CHAR_NOT":
                    value_s = find_char_not_s;
                    level = level_number;
                    break;
                case "_FIND_CHAR_LAST":
                    value_s = find_char_last_s;
                    level = level_number;
                    break;
                case "_FIND_CHAR_LAST_NOT":
                    value_s = find_char_last_not_s;
                    level = level_number;
                    break;
                case "_FIND_COUNT":
                    value_s = find_count_s;
                    level = level_number;
                    break;
                case "_FIND_REPEAT":
                    value_s = find_repeat_s;
                    level = level_number;
                    break;
                case "_FIND_STRING":
                    value_s = find_string_s;
                    level = level_number;
                    break;
                case "_FIND_STRING_NOT":
                    value_s = find_string_not_s;
                    level = level_number;
                    break;
                case "_FIND_STRING_LAST":
                    value_s = find_string_last_s;
                    level = level_number;
                    break;
                case "_FIND_STRING_LAST_NOT":
                    value_s = find_string_last_not_s;
                    level = level_number;
                    break;
                case "_FOR":
                    value_s = ProgramMeta.db_n.for_s;
                    level = level_number;
                    break;
                case "_FROM":
                    value_s = ProgramMeta.db_n.from_s;
                    level = level_number;
                    break;
                case "_PART":
                    value_s = Str.part_s;
                    level = level_text;
                    break;
                case "_PI":
                    // _PI is a fixed text of fifteen significant digits, typed as a number.
                    value_s = "3.14159265358979";
                    level = level_number;
                    break;
                case "_SETUP":
                    value_s = Str.setup_s;
                    level = level_text;
                    break;
                case "_SPACE":
                    value_s = space_s;
                    level = level_text;
                    break;
                case "_SPACE_ERASE":
                    value_s = space_erase_s;
                    level = level_text;
                    break;
                case "_SQL":
                    value_s = Str.sql_s;
                    level = level_text;
                    break;
                case "_SQL_FILE":
                    // _SQL_FILE joins job_s with the hour and minute strings; _HHMM gives the hour
                    // and minute part alone.
                    value_s = Str.job_s + Str.hh_s + Str.mm_s;
                    level = level_text;
                    break;
                case "_SQL_FILE_COUNT":
                    value_s = "" + file_record_cnt;
                    level = level_number;
                    break;
                case "_SQL_FILE_COLUMN":
                    value_s = "" + file_column_cnt;
                    level = level_number;
                    break;
                case "_SQL_OLD":
                    value_s = Str.sql_old_s;
                    level = level_text;
                    break;
                case "_FRAMEWORK":
                    value_s = "" + Str.FRAMEWORK_C;
                    level = level_text;
                    break;
                case "_FROM_WORK":
                    value_s = "";
                    level = level_number;
                    break;
                case "_FROM_COUNT":
                    // _FROM_COUNT is the number of join entries, the upper bound that _FROM<n>
                    // checks below.
                    value_s = "" + Str.count(join_a);
                    level = level_number;
                    break;
                case "_FROM_DUAL":
                    // Each '*' in from_dual_s is replaced by system_s followed by the first
                    // character of real_test_s.
                    value_s = Str.replace_s(ProgramMeta.db_n.from_dual_s, "*", Str.system_s + Str.substring_s(Str.real_test_s, 0, 1));
                    level = level_text;
                    break;
                case "_FULL_SIZE":
                    value_s = full_size_s;
                    level = level_text;
                    break;
                case "_FUNC_BEGIN":
                    value_s = ProgramMeta.db_n.func_begin_s;
                    level = level_text;
                    break;
                case "_FUNC_END":
                    value_s = ProgramMeta.db_n.func_end_s;
                    level = level_text;
                    break;
                case "_FUNC_RETURNS":
                    value_s = ProgramMeta.db_n.func_returns_s;
                    level = level_text;
                    break;
                case "_HAVING":
                    value_s = having_s;
                    level = level_text;
                    break;
                case "_HHMM":
                    value_s = Str.hh_s + Str.mm_s;
                    level = level_text;
                    break;
                case "_ICHART":
                case "_IPRINT":
                    // _ICHART and _IPRINT both give the fixed text 'mono'.
                    value_s = "mono";
                    level = level_text;
                    break;
                case "_ICHART2":
                case "_IPRINT2":
                    // The six characters after '_' (ICHART or IPRINT) go between the bin path and
                    // 'U' + FRAMEWORK_C + '.EXE', so _IPRINT2 gives the bin path, 'IPRINTU', the
                    // framework character and '.EXE'.
                    value_s = Str.get_bin_path_s() + Str.substring_s(key_s, 1, 6) + "U" + Str.FRAMEWORK_C + ".EXE";
                    level = level_text;
                    break;
                case "_INP_OUT":
                    value_s = Str.inp_out_s;
                    level = level_text;
                    break;
                case "_INSTANCE":
                    value_s = Str.instance_s;
                    level = level_text;
                    break;
                case "_I":
                    value_s = Str.get_bin_path_s();
                    level = level_text;
                    break;
                case "_IDB_L":
                    // _IDB_L builds 'I_' + system_s + '_' + real_test_s and lower-cases the whole
                    // text.
                    value_s = Str.lower_s("I_" + Str.system_s + "_" + Str.real_test_s);
                    level = level_text;
                    break;
                case "_IV":
                    value_s = Str.iv_s;
                    level = level_text;
                    break;
                case "_JAN":
                    value_s = jan_s;
                    level = level_text;
                    break;
                case "_JOB":
                    value_s = Str.job_s;
                    level = level_text;
                    break;
                case "_JOB_CGI":
                    value_s = Str.job_cgi_s;
                    level = level_text;
                    break;
                case "_JOB_NAME":
                    value_s = Str.job_name_s;
                    level = level_text;
                    break;
                case "_JOB_PART":
                    value_s = job_part_s;
                    level = level_text;
                    break;
                case "_JOB_PERMISSION":
                    value_s = job_permission_s;
                    level = level_text;
                    break;
                case "_JSON":
                    // _JSON gives xml_json of the most recently added json_a entry, or '0' when
                    // the list is empty; _XML does the same with xml_a.
                    value_s = Str.count(json_a) != 0 ? "" + ((ii_xml_json_l) Str.get_n(json_a, Str.count(json_a)-1)).xml_json : "0";
                    level = level_number;
                    break;
                case "_SQL_PERMISSION":
                    value_s = sql_permission_s;
                    level = level_text;
                    break;
                case "_L":
                    value_s = "{";
                    level = level_text;
                    break;
                case "_LANG":
                    value_s = Str.lang_s;
                    level = level_text;
                    break;
                case "_LANG_SYSTEM":
                    value_s = Str.lang_system_s;
                    level = level_text;
                    break;
                case "_LOCK1":
                    value_s = ProgramMeta.db_n.lock1_s;
                    level = level_text;
                    break;
                case "_LOCK2":
                    value_s = ProgramMeta.db_n.lock2_s;
                    level = level_text;
                    break;
                case "_LOGIN_ID":
                    value_s = login_id_s;
                    level = level_text;
                    break;
                case "_LOGIN_ID_ADMIN":
                    value_s = ProgramMeta.db_n.admin_s;
                    level = level_text;
                    break;
                case "_LOWER":
                    value_s = lower_s;
                    level = level_text;
                    break;
                case "_M":
                case "_MM":
                case "_MX":
                    // The _M and _W families call _pmx_s with the key, then either real_test_s or
                    // a REAL/TEST slice of the key, then either inp_out_s, an I/O letter or
                    // nothing, then job_permission_s and job_part_s. The plain _M forms use
                    // real_test_s and an empty third argument.
                    value_s = _pmx_s(key_s, Str.real_test_s, "", job_permission_s, job_part_s);
                    level = level_text;
                    break;
                case "_M_REAL":
                case "_M_TEST":
                    // For _M_REAL and _M_TEST the four characters at offset 3 (REAL or TEST)
                    // replace real_test_s; the _MM_ forms take them from offset 4.
                    value_s = _pmx_s(key_s, Str.substring_s(key_s, 3, 4), "", job_permission_s, job_part_s);
                    level = level_text;
                    break;
                case "_MM_REAL":
                case "_MM_TEST":
                    value_s = _pmx_s(key_s, Str.substring_s(key_s, 4, 4), "", job_permission_s, job_part_s);
                    level = level_text;
                    break;
                case "_MENU_KIND":
                    value_s = Str.menu_kind_s;
                    level = level_text;
                    break;
                case "_MENU_PERMISSION":
                    value_s = Str.menu_permission_s;
                    level = level_text;
                    break;
                case "_MENU_SECURITY":
                    value_s = Str.menu_security_s;
                    level = level_text;
                    break;
                case "_N":
                    value_s = ProgramMeta.db_n.n_s;
                    level = level_text;
                    break;
                case "_NEXT":
                    value_s = next_s;
                    level = level_text;
                    break;
                case "_NEW_LINE":
                    value_s = Str.new_line_s();
                    level = level_text;
                    break;
                case "_NOW_DATE":
                    value_s = ProgramMeta.db_n.now_date_s;
                    level = level_text;
                    break;
                case "_NOW0":
                    value_s = ProgramMeta.db_n.now0_s;
                    level = level_text;
                    break;
                case "_NOW8":
                    value_s = ProgramMeta.db_n.now8_s;
                    level = level_text;
                    break;
                case "_NOW17":
                    value_s = ProgramMeta.db_n.now17_s;
                    level = level_text;
                    break;
                case "_O":
                    value_s = o_o_s;
                    level = level_text;
                    break;
                case "_O_INSERT":
                case "_O_INSERT2":
                case "_O_UPDATE_ADD":
                case "_O_UPDATE_ADD2":
                case "_O_UPDATE_CHANGE":
                case "_O_UPD_CHA":
                case "_O_UPDATE_CHANGE2":
                case "_O_UPD_CHA2":
                    // Every _O_INSERT or _O_UPDATE name without an argument list goes to
                    // o_insert_update_s with the key alone; the '(' forms further down first store
                    // their arguments in o_insert_update_sx.
                    value_s = o_insert_update_s(key_s);
                    level = level_text;
                    break;
                case "_O_DATA":
                    value_s = ProgramMeta.db_n.o_data_s;
                    level = level_text;
                    break;
                case "_O_DATA_SQL":
                    value_s = ProgramMeta.db_n.o_data_sql_s;
                    level = level_text;
                    break;
                case "_O_DEFAULT":
                    value_s = ProgramMeta.db_n.o_default_s;
                    level = level_text;
                    break;
                case "_O_ELSE":
                    // _O_ELSE closes the current block with o_end_s and then opens '  ELSE BEGIN
                    // '.
                    value_s = ProgramMeta.db_n.o_end_s + "  ELSE BEGIN ";
                    level = level_text;
                    break;
                case "_O_END":
                    value_s = ProgramMeta.db_n.o_end_s;
                    level = level_text;
                    break;
                case "_O_END_IF":
                    value_s = ProgramMeta.db_n.o_end_if_s;
                    level = level_text;
                    break;
                case "_O_EQUAL":
                    value_s = ProgramMeta.db_n.o_equal_s;
                    level = level_text;
                    break;
                case "_O_FD":
                    value_s = ProgramMeta.db_n.o_fd_s;
                    level = level_text;
                    break;
                case "_O_FROM":
                    value_s = ProgramMeta.db_n.o_from_s;
                    level = level_text;
                    break;
                case "_O_FS":
                    value_s = ProgramMeta.db_n.o_fs_s;
                    level = level_text;
                    break;
                case "_O_IF":
                    value_s = ProgramMeta.db_n.o_if_s;
                    level = level_text;
                    break;
                case "_O_IF_END":
                    value_s = ProgramMeta.db_n.o_end_s + " " + ProgramMeta.db_n.o_end_if_s;
                    level = level_text;
                    break;
                case "_O_IN1":
                    value_s = ProgramMeta.db_n.o_in1_s;
                    level = level_text;
                    break;
                case "_O_IN2":
                    value_s = ProgramMeta.db_n.o_in2_s;
                    level = level_text;
                    break;
                case "_O_INTO":
                    // _O_INTO returns the o_into_s left pending by an earlier _O_INTO(...) call;
                    // for 'D' databases that call keeps its INTO list there.
                    value_s = o_into_s;
                    level = level_text;
                    break;
                case "_O_NEW":
                    value_s = ProgramMeta.db_n.o_new_s;
                    level = level_text;
                    break;
                case "_O_OLD":
                    value_s = ProgramMeta.db_n.o_old_s;
                    level = level_text;
                    break;
                case "_O_DECLARE":
                    value_s = ProgramMeta.db_n.o_declare_s;
                    level = level_text;
                    break;
                case "_O_SET":
                    value_s = ProgramMeta.db_n.o_set_s;
                    level = level_text;
                    break;
                case "_O_SQL":
                    // _O_SQL returns the text gathered by _O_SQL(...) calls since the last of them
                    // reset it.
                    value_s = o_sql_s;
                    level = level_text;
                    break;
                case "_O_THEN":
                    value_s = ProgramMeta.db_n.o_then_s;
                    level = level_text;
                    break;
                case "_O_WD":
                    value_s = ProgramMeta.db_n.o_wd_s;
                    level = level_text;
                    break;
                case "_O_WHERE":
                    // _O_WHERE adds the Z_CANCEL=' ' condition to o_where_s; _O_WHERE2 returns
                    // o_where_s unchanged.
                    value_s = o_where_s + " AND Z_CANCEL=' '";
                    level = level_text;
                    break;
                case "_O_WHERE2":
                    value_s = o_where_s;
                    level = level_text;
                    break;
                case "_O_WS":
                    value_s = ProgramMeta.db_n.o_ws_s;
                    level = level_text;
                    break;
                case "_OBJECT_AS":
                    value_s = ProgramMeta.db_n.object_as_s;
                    level = level_text;
                    break;
                case "_OBJECT_BEGIN":
                    value_s = ProgramMeta.db_n.object_begin_s;
                    level = level_text;
                    break;
                case "_OBJECT_END":
                    value_s = ProgramMeta.db_n.object_end_s;
                    level = level_text;
                    break;
                case "_OBJECT_MAIN":
                    value_s = ProgramMeta.db_n.object_main_s;
                    level = level_text;
                    break;
                case "_ORDER_COUNT":
                    // order_count is used when it is not 0; otherwise the count of data_a minus
                    // one is used, so 6 entries give 5.
                    value_s = "" + (order_count!=0 ? order_count : Str.count(data_a)-1);
                    level = level_number;
                    break;
                case "_OS":
                    value_s = "" + Str.os_c;
                    level = level_text;
                    break;
                case "_OS_DRIVE":
                    value_s = Str.os_drive_s;
                    level = level_text;
                    break;
                case "_OS_VERSION":
                    value_s = Str.os_ver_s;
                    level = level_text;
                    break;
                case "_P":
                    value_s = Str.dir_s;
                    level = level_text;
                    break;
                case "_PASS_DAY":
                    // _PASS_DAY takes the two characters at offset 6 of pass_date_s, or empty when
                    // pass_date_s is empty.
                    value_s = !Str.equal_b(ProgramMeta.pass_date_s, "") ? Str.substring_s(ProgramMeta.pass_date_s, 6, 2) : "";
                    level = level_text;
                    break;
                case "_PASSWORD":
                    value_s = Str.password_s;
                    level = level_text;
                    break;
                case "_PASSWORD64_CHECK":
                    value_s = Str.password64_check_s;
                    level = level_text;
                    break;
                case "_PASSWORD_LINK":
                    // _PASSWORD_LINK gives the same Str.password_s as _PASSWORD.
                    value_s = Str.password_s;
                    level = level_text;
                    break;
                case "_PAGE_SW":
                    value_s = Str.page_sw_s;
                    level = level_text;
                    break;
                case "_PATH":
                    value_s = Str.get_tmp_path_s("");
                    level = level_text;
                    break;
                case "_PERMISSION":
                    // These person values fail with 'not ready' until sw_security_b is set, so
                    // nothing is returned from the person fields before that.
                    if (!sw_security_b) {
                        Str.err_s = "not ready (" + key_s + ")";
                        return false;
                    }
                    value_s = Str.person_permission_s;
                    level = level_text;
                    break;
                case "_PERSON":
                    if (!sw_security_b) {
                        Str.err_s = "not ready (" + key_s + ")";
                        return false;
                    }
                    value_s = Str.person_s;
                    level = level_text;
                    break;
                case "_SECURITY":
                    if (!sw_security_b) {
                        Str.err_s = "not ready (" + key_s + ")";
                        return false;
                    }
                    value_s = Str.person_security_s;
                    level = level_text;
                    break;
                case "_PERSON_NAME":
                    if (!sw_security_b) {
                        Str.err_s = "not ready (" + key_s + ")";
                        return false;
                    }
                    value_s = Str.person_name_s;
                    level = level_text;
                    break;
                case "_PP":
                    // _PP joins the _PP1 value (menu_permission_s) and the _PP2 value (part_s).
                    value_s = Str.menu_permission_s + Str.part_s;
                    level = level_text;
                    break;
                case "_PP1":
                    value_s = Str.menu_permission_s;
                    level = level_text;
                    break;
                case "_PP2":
                    value_s = Str.part_s;
                    level = level_text;
                    break;
                case "_PROC":
                    value_s = ProgramMeta.db_n.proc_s;
                    level = level_text;
                    break;
                case "_PROC_L":
                    value_s = ProgramMeta.db_n.proc_l_s;
                    level = level_text;
                    break;
                case "_PROC_R":
                    value_s = ProgramMeta.db_n.proc_r_s;
                    level = level_text;
                    break;
                case "_PROGRAM_COUNT":
                    // sql_record_cnt_ix and sql_column_cnt_ix are read by slot: 0 for _SQL_, 1 and
                    // 2 for _SQL1_ and _SQL2_, 3 for _PROGRAM_COUNT, 4 for _SQL_SET_ and 5 for
                    // _SQL_REPEAT_.
                    value_s = "" + sql_record_cnt_ix[3];
                    level = level_number;
                    break;
                case "_PROGRAM_NO":
                    value_s = "" + Str.count(ProgramMeta.program_list_n.a);
                    level = level_number;
                    break;
                case "_Q":
                    value_s = "?";
                    level = level_text;
                    break;
                case "_R":
                    value_s = "}";
                    level = level_text;
                    break;
                case "_RAND()":
                    // _RAND() matches here as a fixed name, so it never reaches the argument
                    // parsing below even though it ends with ')'.
                    value_s = ProgramMeta.db_n.cast_oracle1_s + ProgramMeta.db_n.rand_s + ProgramMeta.db_n.cast_oracle2_s;
                    level = level_text;
                    break;
                case "_RANDOM":
                    // _RANDOM passes random_i to ProgramMeta.random_s and is typed as a number.
                    value_s = ProgramMeta.random_s(random_i);
                    level = level_number;
                    break;
                case "_READ_DATA":
                    value_s = program_read_data_s;
                    level = level_text;
                    break;
                case "_READ1_DATA":
                    // read_nx entries 0 and 1 serve _READ1_DATA and _READ2_DATA.
                    value_s = read_nx[0].read_data_s;
                    level = level_text;
                    break;
                case "_READ2_DATA":
                    value_s = read_nx[1].read_data_s;
                    level = level_text;
                    break;
                case "_REAL_TEST":
                    value_s = Str.real_test_s;
                    level = level_text;
                    break;
                case "_REAL_TEST_L":
                    value_s = Str.lower_s(Str.real_test_s);
                    level = level_text;
                    break;
                case "_RECEIVE_LANG":
                    value_s = Str.receive_lang_s;
                    level = level_text;
                    break;
                case "_RECEIVE_SYSTEM":
                    value_s = Str.receive_system_s;
                    level = level_text;
                    break;
                case "_RECEIVE_JOB":
                    value_s = Str.receive_job_s;
                    level = level_text;
                    break;
                case "_RECEIVE_PERSON":
                    value_s = Str.receive_person_s;
                    level = level_text;
                    break;
                case "_RECEIVE_COMPUTER_NAME":
                    value_s = Str.receive_computer_name_s;
                    level = level_text;
                    break;
                case "_RECEIVE":
                    value_s = Str.receive_s;
                    level = level_text;
                    break;
                case "_RECEIVE_SW":
                    value_s = Str.receive_sw_s;
                    level = level_text;
                    break;
                case "_REGISTRY":
                    value_s = Str.registry_s;
                    level = level_text;
                    break;
                case "_REPEAT":
                    value_s = ProgramMeta.db_n.repeat_s;
                    level = level_text;
                    break;
                case "_S":
                    value_s = "#";
                    level = level_text;
                    break;
                case "_PERSON_ADMIN":
                    if (!sw_security_b) {
                        Str.err_s = "not ready (" + key_s + ")";
                        return false;
                    }
                    // _PERSON_ADMIN gives the security value when it is PERSON or ADMIN and the
                    // menu permission is ZZZZ or equal to the person's own permission, or when it
                    // is GUEST; otherwise empty. It needs sw_security_b and is typed as a number.
                    if ((Str.equal_b(Str.person_security_s, "PERSON", "ADMIN") && Str.equal_b(Str.menu_permission_s, "ZZZZ", Str.person_permission_s)) || Str.equal_b(Str.person_security_s, "GUEST")) {
                        value_s = Str.person_security_s;
                    } else {
                        value_s = "";
                    }
                    level = level_number;
                    break;
                case "_SERVER":
                    // _SERVER, like _COMPUTER, turns each '-' into '_'; _SERVER_NAME keeps the
                    // name as is.
                    value_s = Str.replace_s(Str.server_name_s, '-', '_');
                    level = level_text;
                    break;
                case "_SERVER_NAME":
                    value_s = Str.server_name_s;
                    level = level_text;
                    break;
                case "_SET":
                    value_s = Str.set_s;
                    level = level_text;
                    break;
                case "_SET1":
                    value_s = "" + ProgramMeta.db_n.set1_s;
                    level = level_text;
                    break;
                case "_SET2":
                    value_s = "" + ProgramMeta.db_n.set2_s;
                    level = level_text;
                    break;
                case "_SPLIT_COUNT":
                    value_s = "" + Str.split_count;
                    level = level_number;
                    break;
                case "_SPLIT_CHAR_COUNT":
                    value_s = "" + split_char_count;
                    level = level_number;
                    break;
                case "_SPLIT_FORM_COUNT":
                    value_s = "" + split_form_count;
                    level = level_number;
                    break;
                case "_SQL_1_UPDATE":
                    value_s = "" + Str.db_record_cnt;
                    level = level_number;
                    break;
                case "_SQL_CHAR_SET":
                    value_s = ProgramMeta.db_n.sql_char_set_s;
                    level = level_text;
                    break;
                case "_SQL_COUNT":
                    value_s = "" + sql_record_cnt_ix[0];
                    level = level_number;
                    break;
                case "_SQL_COUNT_123":
                    value_s = "" + Str.sql_count_123;
                    level = level_number;
                    break;
                case "_SQL_COLUMN":
                    value_s = "" + sql_column_cnt_ix[0];
                    level = level_number;
                    break;
                case "_SQL_DATETIME":
                    value_s = ProgramMeta.db_n.sql_date_time_s;
                    level = level_text;
                    break;
                case "_SQL_LENGTH":
                    value_s = ProgramMeta.db_n.sql_length_s;
                    level = level_number;
                    break;
                case "_SQL_NCHAR":
                    value_s = ProgramMeta.db_n.sql_nchar_s;
                    level = level_text;
                    break;
                case "_SQL_NULL":
                    value_s = ProgramMeta.db_n.sql_null_s;
                    level = level_text;
                    break;
                case "_SQL_NVARCHAR":
                    value_s = ProgramMeta.db_n.sql_nvarchar_s;
                    level = level_text;
                    break;
                case "_SQL_REPEAT_COUNT":
                    value_s = "" + sql_record_cnt_ix[5];
                    level = level_number;
                    break;
                case "_SQL_REPEAT_COLUMN":
                    value_s = "" + sql_column_cnt_ix[5];
                    level = level_number;
                    break;
                case "_SQL_SET_COUNT":
                    value_s = "" + sql_record_cnt_ix[4];
                    level = level_number;
                    break;
                case "_SQL_SET_COLUMN":
                    value_s = "" + sql_column_cnt_ix[4];
                    level = level_number;
                    break;
                case "_SQL_VARCHAR":
                    value_s = ProgramMeta.db_n.sql_varchar_s;
                    level = level_text;
                    break;
                case "_SQL1_COUNT":
                    value_s = "" + sql_record_cnt_ix[1];
                    level = level_number;
                    break;
                case "_SQL1_COLUMN":
                    value_s = "" + sql_column_cnt_ix[1];
                    level = level_number;
                    break;
                case "_SQL2_COUNT":
                    value_s = "" + sql_record_cnt_ix[2];
                    level = level_number;
                    break;
                case "_SQL2_COLUMN":
                    value_s = "" + sql_column_cnt_ix[2];
                    level = level_number;
                    break;
                case "_START":
                    // _START reads data_s of data_a entry 0.
                    value_s = ((ii_data_l) Str.get_n(data_a, 0)).data_s;
                    level = level_text;
                    break;
                case "_STRING_0_9":
                    value_s = "0123456789";
                    level = level_text;
                    break;
                case "_STRING_A_Z":
                    value_s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
                    level = level_text;
                    break;
                case "_SUBSTR":
                    value_s = ProgramMeta.db_n.substr_s;
                    level = level_text;
                    break;
                case "_SYSTEM":
                    value_s = Str.system_s;
                    level = level_text;
                    break;
                case "_SYSTEM_L":
                    value_s = Str.lower_s(Str.system_s);
                    level = level_text;
                    break;
                case "_SYSTEM_NAME":
                    value_s = Str.system_name_s;
                    level = level_text;
                    break;
                case "_T":
                    value_s = table_alias_s;
                    level = level_text;
                    break;
                case "_TILDE":
                    value_s = "~";
                    level = level_text;
                    break;
                case "_TT":
                    value_s = "~~";
                    level = level_text;
                    break;
                case "_TABLE":
                    // _TABLE fails through set_data_err_b when table_s is empty; otherwise table_s
                    // goes through ProgramMeta.edit_b, with word_ni reused as the output box.
                    if (Str.equal_b(table_s, "")) {
                        return set_data_err_b(s2_si);
                    }
                    ProgramMeta.edit_b(word_ni, table_s);
                    value_s = word_ni.s;
                    level = level_text;
                    break;
                case "_TIMEOUT_CONNECT":
                    value_s = "" + Str.timeout_connect;
                    level = level_number;
                    break;
                case "_TIMEOUT_SQL":
                    value_s = "" + Str.timeout_sql;
                    level = level_number;
                    break;
                case "_TMP":
                    // _TMP passes Str.dir_s to get_tmp_path_s, where _PATH passes an empty string.
                    value_s = "" + Str.get_tmp_path_s(Str.dir_s);
                    level = level_text;
                    break;
                case "_TODAY":
                    value_s = ProgramMeta.sql_n.sql_date_s();
                    level = level_text;
                    break;
                case "_TODAY_CLIENT":
                    // The client forms cut the text from Str.date_time_s to its first 8 characters
                    // for the date and its first 17 for date and time.
                    value_s = Str.substring_s(Str.date_time_s(Str.date_time_now_s(), 0), 0, 8);
                    level = level_text;
                    break;
                case "_TODAY_TIME":
                    value_s = ProgramMeta.sql_n.sql_time_s();
                    level = level_text;
                    break;
                case "_TODAY_TIME_CLIENT":
                    value_s = Str.substring_s(Str.date_time_s(Str.date_time_now_s(), 0), 0, 17);
                    level = level_text;
                    break;
                case "_TRIM":
                    value_s = Str.trim_trim_s;
                    level = level_text;
                    break;
                case "_UPPER":
                    value_s = upper_s;
                    level = level_text;
                    break;
                case "_URL":
                    value_s = url_s;
                    level = level_text;
                    break;
                case "_URL_DECODE":
                    value_s = url_decode_s;
                    level = level_text;
                    break;
                case "_URL_ENCODE":
                    value_s = url_encode_s;
                    level = level_text;
                    break;
                case "_USER":
                    value_s = Str.user_name_s();
                    level = level_text;
                    break;
                case "_USER_DOMAIN":
                    value_s = System.Environment.UserDomainName;
                    level = level_text;
                    break;
                case "_UTF8_GET":
                    // _UTF8_GET and _UTF8_SET turn the database settings into text with
                    // Str.to_string_s and are typed as numbers.
                    value_s = Str.to_string_s(ProgramMeta.db_n.utf8_get);
                    level = level_number;
                    break;
                case "_UTF8_SET":
                    value_s = Str.to_string_s(ProgramMeta.db_n.utf8_set);
                    level = level_number;
                    break;
                case "_VARIABLE":
                    value_s = variable_s;
                    level = level_text;
                    break;
                case "_VERSION1":
                    value_s = "" + ii_version_l.VERSION1;
                    level = level_number;
                    break;
                case "_VERSION2":
                    value_s = "" + ii_version_l.VERSION2;
                    level = level_number;
                    break;
                case "_W":
                case "_WW":
                case "_WX":
                    value_s = _pmx_s(key_s, Str.real_test_s, Str.inp_out_s, job_permission_s, job_part_s);
                    level = level_text;
                    break;
                case "_W_I":
                case "_W_INP":
                case "_W_O":
                case "_W_OUT":
                    // As in the neighbouring cases, the key comes first and real_test_s second.
                    // Character 3 of the key ('I' or 'O') is passed as the input/output mark.
                    value_s = _pmx_s(key_s, Str.real_test_s, Str.substring_s(key_s, 3, 1), job_permission_s, job_part_s);
                    level = level_text;
                    break;
                case "_W_REAL":
                case "_W_TEST":
                    // _W_REAL and _W_TEST take REAL or TEST from offset 3 and keep the current
                    // inp_out_s.
                    value_s = _pmx_s(key_s, Str.substring_s(key_s, 3, 4), Str.inp_out_s, job_permission_s, job_part_s);
                    level = level_text;
                    break;
                case "_W_REAL_I":
                case "_W_REAL_INP":
                case "_W_REAL_O":
                case "_W_REAL_OUT":
                case "_W_TEST_I":
                case "_W_TEST_INP":
                case "_W_TEST_O":
                case "_W_TEST_OUT":
                    value_s = _pmx_s(key_s, Str.substring_s(key_s, 3, 4), Str.substring_s(key_s, 8, 1), job_permission_s, job_part_s);
                    level = level_text;
                    break;
                case "_WW_I":
                case "_WW_INP":
                case "_WW_O":
                case "_WW_OUT":
                    // The _WW_ forms shift every offset by one: _WW_I takes its letter at offset
                    // 4.
                    value_s = _pmx_s(key_s, Str.real_test_s, Str.substring_s(key_s, 4, 1), job_permission_s, job_part_s);
                    level = level_text;
                    break;
                case "_WW_REAL":
                case "_WW_TEST":
                    value_s = _pmx_s(key_s, Str.substring_s(key_s, 4, 4), Str.inp_out_s, job_permission_s, job_part_s);
                    level = level_text;
                    break;
                case "_WW_REAL_I":
                case "_WW_REAL_INP":
                case "_WW_REAL_O":
                case "_WW_REAL_OUT":
                case "_WW_TEST_I":
                case "_WW_TEST_INP":
                case "_WW_TEST_O":
                case "_WW_TEST_OUT":
                    // _WW_REAL_I style keys take REAL or TEST from offset 4 and the letter from
                    // offset 9.
                    value_s = _pmx_s(key_s, Str.substring_s(key_s, 4, 4), Str.substring_s(key_s, 9, 1), job_permission_s, job_part_s);
                    level = level_text;
                    break;
                case "_WHERE_AND":
                    // _WHERE_AND returns the current connector and then sets it to AND, so later
                    // uses in the same statement give AND until _WHERE1 or _WHERE## resets it.
                    value_s = where_and_s;
                    where_and_s = "AND";
                    level = level_text;
                    break;
                case "_WINDOW":
                    value_s = ProgramMeta.window_s;
                    level = level_text;
                    break;
                case "_WMI":
                    value_s = wmi_s;
                    level = level_text;
                    break;
                case "_WORK":
                    value_s = ProgramMeta.work_s();
                    level = level_text;
                    break;
                case "_WORK_TABLE":
                    value_s = ProgramMeta.work_table_s();
                    level = level_text;
                    break;
                case "_X":
                    value_s = Str.x_s;
                    level = level_text;
                    break;
                case "_XML":
                    value_s = Str.count(xml_a) != 0 ? "" + ((ii_xml_json_l) Str.get_n(xml_a, Str.count(xml_a)-1)).xml_json : "0";
                    level = level_number;
                    break;
                case "_YEN":
                    value_s = "\\";
                    level = level_text;
                    break;
                case "_Z_ALL_NAME":
                    // _Z_ALL_NAME_VALUE passes a single quote to z_all_name_s where _Z_ALL_NAME
                    // passes an empty string.
                    value_s = ProgramMeta.z_all_name_s("");
                    level = level_text;
                    break;
                case "_Z_ALL_NAME_VALUE":
                    value_s = ProgramMeta.z_all_name_s("'");
                    level = level_text;
                    break;
                case "_Z_CREATE":
                    value_s = ProgramMeta.z_create_s();
                    level = level_text;
                    break;
                case "_Z_INSERT_NAME":
                    value_s = ProgramMeta.z_insert_name_s();
                    level = level_text;
                    break;
                case "_Z_INSERT_VALUE":
                    value_s = ProgramMeta.z_insert_value_s();
                    level = level_text;
                    break;
                case "_Z_UPDATE_ADD":
                    // The _Z_UPDATE_* names pass ADD, CANCEL or CHANGE as the first argument of
                    // z_update_s.
                    value_s = ProgramMeta.z_update_s("ADD", "", "");
                    level = level_text;
                    break;
                case "_Z_UPDATE_CANCEL":
                    value_s = ProgramMeta.z_update_s("CANCEL", "", "");
                    level = level_text;
                    break;
                case "_Z_UPDATE_CHANGE":
                    value_s = ProgramMeta.z_update_s("CHANGE", "", "");
                    level = level_text;
                    break;
                case "_(SUBSTR":
                    // _(SUBSTR and _)SUBSTR give the opening and closing of a substring call built
                    // across two references.
                    value_s = ProgramMeta.db_n.substr_s + "(";
                    level = level_text;
                    break;
                case "_)SUBSTR":
                    value_s = ")";
                    level = level_text;
                    break;
                }
                // No fixed name matched. Next the key is tried as a function listed in
                // ProgramMeta.db_n.k_a, whose parallel lists s1_a, s2_a, oracle_a and cnt_a hold
                // the opening text, closing text, cast flag and argument count.
                if (level_position >= level) {
                    string func1_s = "";
                    string func2_s = "";
                    int func_index = -1;
                    int func_start = 1;
                    int format_i = 0;
                    int raw_i = 0;
                    int case_i = 0;
                    // The '(' search starts at index 2, so the '(' at index 1 in '_(ABS' is not
                    // taken; the '_(' and '_)' forms instead use the rest of the key as the name
                    // (func_start 2).
                    int paren_i = Str.index(key_s, '(', 2);
                    if (paren_i == -1) {
                        if (Str.starts_with_b(key_s, "_(") || Str.starts_with_b(key_s, "_)")) {
                            func_start = 2;
                            paren_i = Str.length(key_s);
                        }
                    }
                    // The function name lies between func_start and the '(' or the end: '_ABS(X)',
                    // '_(ABS' and '_)ABS' all look up ABS.
                    if (paren_i != -1) {
                        func_index = Str.index(ProgramMeta.db_n.k_a, Str.substring_s(key_s, func_start, paren_i - func_start));
                    }
                    if (func_index != -1) {
                        func1_s = "" + ((string) Str.get_n(ProgramMeta.db_n.s1_a, func_index));
                        func2_s = "" + ((string) Str.get_n(ProgramMeta.db_n.s2_a, func_index));
                        // When both texts are empty the name itself opens the call, and an empty
                        // closing text turns the opening into name( with ')' as the closing, e.g.
                        // ABS( and ).
                        if (Str.equal_b(func1_s + func2_s, "")) {
                            func1_s = "" + ((string) Str.get_n(ProgramMeta.db_n.k_a, func_index));
                        }
                        if (Str.equal_b(func2_s, "")) {
                            func1_s = func1_s + "(";
                            func2_s = ")";
                        }
                        // An oracle_a flag of 1 wraps the call in cast_oracle1_s and
                        // cast_oracle2_s.
                        if (1 == ((int) Str.get_n(ProgramMeta.db_n.oracle_a, func_index))) {
                            func1_s = "" + ProgramMeta.db_n.cast_oracle1_s + func1_s;
                            func2_s = func2_s + ProgramMeta.db_n.cast_oracle2_s;
                        }
                        // '_(NAME' returns only the opening text and '_)NAME' only the closing
                        // text, so a call can be built around text placed between two references.
                        if (2 == func_start) {
                            if (Str.starts_with_b(key_s, "_(")) {
                                value_s = "" + func1_s;
                                level = level_text;
                            } else {
                                value_s = "" + func2_s;
                                level = level_text;
                            }
                        }
                    }
                    // Keys ending in ')' carry an argument list. Each known prefix sets arg_start
                    // (its own length), the number of arguments needed and flags: date_i for date
                    // forms (-1 for _CONTINUE), format_i 1 for XML or 2 for JSON, raw_i to skip
                    // escaping, case_i 1 for lower-case or 2 for proper-case tags, and insert_i
                    // for the _O_INSERT and _O_UPDATE families.
                    if (level_position >= level && Str.ends_with_b(key_s, ")")) {
                        int arg_start = 0;
                        int date_i = 0;
                        int arg_count = 1;
                        int generic_i = 0;
                        int insert_i = 0;
                        // For a table function the arguments start after its '(' and the required
                        // count comes from cnt_a.
                        if (func_index != -1) {
                            arg_start = paren_i + 1;
                            arg_count = (int) Str.get_n(ProgramMeta.db_n.cnt_a, func_index);
                        } else if (Str.starts_with_b(key_s, "_CONCAT(")) {
                            // arg_start is the prefix length, e.g. '_CONCAT(' has 8 characters;
                            // _CONCAT needs at least two arguments.
                            arg_start = 8;
                            arg_count = 2;
                        } else if (Str.starts_with_b(key_s, "_CONTINUE(")) {
                            arg_start = 10;
                            date_i = -1;
                        } else if (Str.starts_with_b(key_s, "_DATE(")) {
                            arg_start = 6;
                            date_i = 1;
                        } else if (Str.starts_with_b(key_s, "_DAY_CHAR(")) {
                            arg_start = 10;
                            arg_count = 2;
                        } else if (Str.starts_with_b(key_s, "_DAY_DATE(")) {
                            arg_start = 10;
                            arg_count = 2;
                            date_i = 1;
                        } else if (Str.starts_with_b(key_s, "_DIV(")) {
                            arg_start = 5;
                            arg_count = 2;
                        } else if (Str.starts_with_b(key_s, "_FIND(")) {
                            arg_start = 6;
                            arg_count = 2;
                        } else if (Str.starts_with_b(key_s, "_FUNC(")) {
                            arg_start = 6;
                        } else if (Str.starts_with_b(key_s, "_JSON(")) {
                            arg_start = 6;
                            format_i = 2;
                        } else if (Str.starts_with_b(key_s, "_JSON_L(")) {
                            arg_start = 8;
                            format_i = 2;
                            case_i = 1;
                        } else if (Str.starts_with_b(key_s, "_JSON_P(")) {
                            arg_start = 8;
                            format_i = 2;
                            case_i = 2;
                        } else if (Str.starts_with_b(key_s, "_JSON2(")) {
                            arg_start = 7;
                            format_i = 2;
                            raw_i = 1;
                        } else if (Str.starts_with_b(key_s, "_JSON2_L(")) {
                            arg_start = 9;
                            format_i = 2;
                            raw_i = 1;
                            case_i = 1;
                        } else if (Str.starts_with_b(key_s, "_JSON2_P(")) {
                            arg_start = 9;
                            format_i = 2;
                            raw_i = 1;
                            case_i = 2;
                        } else if (Str.starts_with_b(key_s, "_INPUT(")) {
                            arg_start = 7;
                            arg_count = 3;
                        } else if (Str.starts_with_b(key_s, "_L(")) {
                            arg_start = 3;
                        } else if (Str.starts_with_b(key_s, "_MOD(")) {
                            arg_start = 5;
                            arg_count = 2;
                        } else if (Str.starts_with_b(key_s, "_O_IF(")) {
                            arg_start = 6;
                            // _O_IF, _O_SET and _O_SQL use the negative counts -1, -2 and -5 as
                            // markers for the prefix-rewriting path, not as minimums.
                            arg_count = -1;
                        } else if (Str.starts_with_b(key_s, "_O_INSERT(")) {
                            arg_start = 10;
                            arg_count = 1;
                            // insert_i marks forms whose argument list is handed to
                            // o_insert_update_s; each needs at least one argument.
                            insert_i = 1;
                        } else if (Str.starts_with_b(key_s, "_O_INSERT2(")) {
                            arg_start = 11;
                            arg_count = 1;
                            insert_i = 1;
                        } else if (Str.starts_with_b(key_s, "_O_INTO(")) {
                            arg_start = 8;
                            arg_count = 2;
                        } else if (Str.starts_with_b(key_s, "_O_SET(")) {
                            arg_start = 7;
                            arg_count = -2;
                        } else if (Str.starts_with_b(key_s, "_O_SQL(")) {
                            arg_start = 7;
                            arg_count = -5;
                        } else if (Str.starts_with_b(key_s, "_O_UPDATE_ADD(")) {
                            arg_start = 14;
                            arg_count = 1;
                            insert_i = 1;
                        } else if (Str.starts_with_b(key_s, "_O_UPDATE_ADD2(")) {
                            arg_start = 15;
                            arg_count = 1;
                            insert_i = 1;
                        } else if (Str.starts_with_b(key_s, "_O_UPDATE_CHANGE(")) {
                            arg_start = 17;
                            arg_count = 1;
                            insert_i = 1;
                        } else if (Str.starts_with_b(key_s, "_O_UPD_CHA(")) {
                            arg_start = 11;
                            arg_count = 1;
                            insert_i = 1;
                        } else if (Str.starts_with_b(key_s, "_O_UPDATE_CHANGE2(")) {
                            arg_start = 18;
                            arg_count = 1;
                            insert_i = 1;
                        } else if (Str.starts_with_b(key_s, "_O_UPD_CHA2(")) {
                            arg_start = 12;
                            arg_count = 1;
                            insert_i = 1;
                        } else if (Str.starts_with_b(key_s, "_P(")) {
                            arg_start = 3;
                        } else if (Str.starts_with_b(key_s, "_R(")) {
                            arg_start = 3;
                            arg_count = 3;
                        } else if (Str.starts_with_b(key_s, "_REPEAT(")) {
                            arg_start = 8;
                            arg_count = 2;
                        } else if (Str.starts_with_b(key_s, "_ROUNDUP(")) {
                            arg_start = 9;
                            arg_count = 2;
                        } else if (Str.starts_with_b(key_s, "_SUBSTR(")) {
                            arg_start = 8;
                            arg_count = 3;
                        } else if (Str.starts_with_b(key_s, "_WEEK_CHAR(")) {
                            arg_start = 11;
                        } else if (Str.starts_with_b(key_s, "_WEEK_DATE(")) {
                            arg_start = 11;
                            date_i = 1;
                        } else if (Str.starts_with_b(key_s, "_XML(")) {
                            arg_start = 5;
                            // The XML variants set format_i 1; the _XML2 forms are raw, and the _L
                            // and _P forms change the case of the tags.
                            format_i = 1;
                        } else if (Str.starts_with_b(key_s, "_XML_L(")) {
                            arg_start = 7;
                            format_i = 1;
                            case_i = 1;
                        } else if (Str.starts_with_b(key_s, "_XML_P(")) {
                            arg_start = 7;
                            format_i = 1;
                            case_i = 2;
                        } else if (Str.starts_with_b(key_s, "_XML2(")) {
                            arg_start = 6;
                            format_i = 1;
                            raw_i = 1;
                        } else if (Str.starts_with_b(key_s, "_XML2_L(")) {
                            arg_start = 8;
                            format_i = 1;
                            raw_i = 1;
                            case_i = 1;
                        } else if (Str.starts_with_b(key_s, "_XML2_P(")) {
                            arg_start = 8;
                            format_i = 1;
                            raw_i = 1;
                            case_i = 2;
                        } else {
                            // Any other name(...) passes through as a plain call: the name after
                            // '_' is kept and the arguments are joined with commas.
                            arg_start = Str.index(key_s, '(') + 1;
                            generic_i = 1;
                        }
                        // args_s is the text between the prefix and the final ')': '_MOD(A;B)' has
                        // length 9 and arg_start 5, giving 9-5-1 = 3 characters, 'A;B'.
                        string args_s = Str.substring_s(key_s, arg_start, Str.length(key_s) - arg_start - 1);
                        // arg_start 3 without generic_i means _L(, _P( or _R(; the first two need
                        // no argument handling and finish here. key_s is upper case, so _L(
                        // lower-cases its text and _P( turns HELLO into Hello.
                        if (0 == generic_i && 3 == arg_start) {
                            if (Str.starts_with_b(key_s, "_L(")) {
                                value_s = Str.lower_s(args_s);
                                level = level_text;
                            } else if (Str.starts_with_b(key_s, "_P(")) {
                                value_s = "" + Str.upper_s(Str.substring_s(args_s, 0, 1)) + Str.lower_s(Str.substring_s(args_s, 1));
                                level = level_text;
                            }
                        }
                        if (level_position >= level) {
                            // When the whole argument list is one parenthesised name with no ';'
                            // or space, as in '_L((NAME))', that name is resolved first and its
                            // value replaces the list; an empty value becomes '0' for '+' or '-'
                            // types and ' ' otherwise, so the generated text never has an empty
                            // argument.
                            if (Str.starts_with_b(args_s, "(") && Str.ends_with_b(args_s, ")") && Str.index(args_s, ';') == -1 && Str.index(args_s, ' ') == -1) {
                                ResultBox inner_ni = new ResultBox();
                                ResultBox inner_type_ni = new ResultBox();
                                if (get_data_b(inner_ni, inner_type_ni, Str.substring_s(args_s, 1, Str.length(args_s) - 2))) {
                                    args_s = "" + inner_ni.s;
                                    if (Str.equal_b(args_s, "")) {
                                        if (Str.equal_b(inner_type_ni.c, '+', '-')) {
                                            args_s = "0";
                                        } else {
                                            args_s = " ";
                                        }
                                    }
                                } else {
                                    // A failed inner lookup reports both the argument text and the
                                    // key.
                                    Str.err_s = "not found (data name) " + args_s + " (" + key_s + ")";
                                    return false;
                                }
                            }
                            // _CONTINUE(...) only stores its text in continue_s and outputs
                            // nothing; the next function that reaches this point puts it in front
                            // of its own arguments and clears it, so '_CONTINUE(A;B;)' followed by
                            // '_CONCAT(C)' is handled as '_CONCAT(A;B;C)'.
                            if (date_i == -1) {
                                continue_s += args_s;
                                value_s = "";
                                level = level_text;
                            } else {
                                args_s = continue_s + args_s;
                                continue_s = "";
                                // Negative counts mark the statement builders _O_IF (-1), _O_SET
                                // (-2) and _O_SQL (-5); their argument text is copied with each
                                // C., F. or W. prefix rewritten instead of being split on ';'.
                                if (arg_count < 0) {
                                    string last_name_s = "";
                                    string out_s = "";
                                    string mark_s = "";
                                    string sep_s = " ()+-*/%=<>!,;:";
                                    int from_i = 0;
                                    int skip_i = 0;
                                    // _O_SQL(...) resets o_sql_s on every call before adding its
                                    // own text; the _O_SQL fixed name reads it back.
                                    if (arg_count == -5) {
                                        o_sql_s = "";
                                    }
                                    // For _O_SET the shorthand '(=)' becomes o_from_s before the
                                    // scan.
                                    if (arg_count == -2) {
                                        args_s = Str.replace_s(args_s, "(=)", ProgramMeta.db_n.o_from_s);
                                    }
                                    // The scan starts at 1 so each '.' has a character before it.
                                    // A C, F or W before the '.' counts as a prefix only at the
                                    // very start or after a character in sep_s, so 'ABC.X' is
                                    // copied unchanged.
                                    for (int pos = 1; pos < Str.length(args_s); pos++) {
                                        if (Str.get_c(args_s, pos) == '.') {
                                            skip_i = 0;
                                            mark_s = "";
                                            if (Str.equal_b(Str.to_upper_c(Str.get_c(args_s, pos - 1)), 'C', 'F', 'W')) {
                                                if (pos == 1 || 0 <= Str.index(sep_s, Str.get_c(args_s, pos - 2))) {
                                                    skip_i = 1;
                                                    // F. becomes o_fs_s for _O_SQL and o_fd_s otherwise;
                                                    // W. becomes o_ws_s or o_wd_s the same way; C. is
                                                    // dropped with no mark.
                                                    if (Str.to_upper_c(Str.get_c(args_s, pos - 1)) == 'F') {
                                                        mark_s = -5 >= arg_count ? ProgramMeta.db_n.o_fs_s : ProgramMeta.db_n.o_fd_s;
                                                    } else {
                                                        if (Str.to_upper_c(Str.get_c(args_s, pos - 1)) == 'W') {
                                                            mark_s = -5 >= arg_count ? ProgramMeta.db_n.o_ws_s : ProgramMeta.db_n.o_wd_s;
                                                        }
                                                    }
                                                    // The text up to the prefix letter is copied, then
                                                    // the mark, and from_i moves past the '.'.
                                                    out_s = "" + out_s + Str.substring_s(args_s, from_i, pos - skip_i - from_i) + mark_s;
                                                    from_i = pos + 1;
                                                    // A prefix followed straight by a separator or the
                                                    // end reuses the previous name: for _O_IF,
                                                    // 'F.QTY>W.' gives o_fd_s + 'QTY>' + o_wd_s + 'QTY'.
                                                    // Otherwise the following name is stored in
                                                    // last_name_s for such a reuse.
                                                    if (pos + 1 == Str.length(args_s) || 0 <= Str.index(sep_s, Str.get_c(args_s, pos + 1))) {
                                                        out_s = out_s + last_name_s;
                                                    } else {
                                                        int end = from_i;
                                                        // Scans to the next separator to capture the name
                                                        // after the prefix.
                                                        for (; end < Str.length(args_s); end++) {
                                                            if (0 <= Str.index(sep_s, Str.get_c(args_s, end))) {
                                                                break;
                                                            }
                                                        }
                                                        last_name_s = Str.substring_s(args_s, from_i, end - from_i);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    // The text after the last prefix is appended unchanged.
                                    out_s = "" + out_s + Str.substring_s(args_s, from_i);
                                    if (arg_count == -1) {
                                        // _O_IF wraps the condition between o_if_s and o_then_s +
                                        // ' BEGIN', _O_SET puts it after o_set_s and ends it with
                                        // ';', and _O_SQL returns it and also appends it to
                                        // o_sql_s.
                                        value_s = ProgramMeta.db_n.o_if_s + out_s + ProgramMeta.db_n.o_then_s + " BEGIN";
                                    } else {
                                        if (arg_count == -2) {
                                            value_s = ProgramMeta.db_n.o_set_s + out_s + ";";
                                        } else {
                                            value_s = "" + out_s;
                                            o_sql_s = o_sql_s + " " + out_s;
                                        }
                                    }
                                    level = level_text;
                                } else {
                                    // All other forms split their arguments on ';'.
                                    string[] parts_sx = Str.split_sx(args_s, ';');
                                    int part_count = Str.count(parts_sx);
                                    // XML and JSON builders: each argument is a data reference
                                    // resolved with sw_ii 0. The text after its first '.' (the
                                    // whole reference when it has none) is the tag or key; case_i
                                    // 1 lower-cases it, and case_i 2 keeps its first character and
                                    // lower-cases the rest.
                                    if (0 != format_i) {
                                        int xml_i = 1;
                                        int json_i = 2;
                                        int lower_i = 1;
                                        int proper_i = 2;
                                        value_s = "";
                                        ResultBox item_ni = new ResultBox();
                                        ResultBox item_type_ni = new ResultBox();
                                        string open_s = "";
                                        string close_s = "";
                                        string quote_s = "";
                                        // JSON output is one object: it opens with '{', later
                                        // members are joined with ',' and close_s adds the final
                                        // '}'.
                                        if (json_i == format_i) {
                                            open_s = "{";
                                            close_s = "}";
                                        }
                                        for (int k = 0; k < part_count; k++) {
                                            // A failed argument stops the whole builder with 'not
                                            // found (data name)'.
                                            if (!get_data_b(item_ni, item_type_ni, parts_sx[k], 0)) {
                                                Str.err_s = "not found (data name) " + parts_sx[k] + " (" + key_s + ")";
                                                return false;
                                            }
                                            string tag_s = Str.substring_s(parts_sx[k], Str.index(parts_sx[k], '.') + 1);
                                            if (lower_i == case_i) {
                                                tag_s = Str.lower_s(tag_s);
                                            } else {
                                                if (proper_i == case_i) {
                                                    tag_s = Str.substring_s(tag_s, 0, 1) + Str.lower_s(Str.substring_s(tag_s, 1));
                                                }
                                            }
                                            // Unless raw, JSON values escape backslash, double
                                            // quote and '/', and XML values escape &, < and >. The
                                            // first XML argument becomes element content, so only
                                            // the later ones, which become attributes, also escape
                                            // double quotes.
                                            if (0 == raw_i) {
                                                if (json_i == format_i) {
                                                    item_ni.s = Str.replace_s(Str.replace_s(Str.replace_s(item_ni.s, "\\", "\\\\"), "\"", "\\\""), "/", "\\/");
                                                } else {
                                                    item_ni.s = Str.replace_s(Str.replace_s(Str.replace_s(item_ni.s, "&", "&amp;"), "<", "&lt;"), ">", "&gt;");
                                                    if (k != 0) {
                                                        item_ni.s = Str.replace_s(item_ni.s, "\"", "&quot;");
                                                    }
                                                }
                                            }
                                            // XML values are always quoted. JSON values are quoted
                                            // unless their type is '+', '-' or 'E'; a raw value
                                            // already enclosed in { } stays unquoted, so a nested
                                            // object can be embedded.
                                            quote_s = "";
                                            if (xml_i == format_i || (json_i == format_i && !Str.equal_b(item_type_ni.c, '+', '-', 'E'))) {
                                                if (0 == raw_i || xml_i == format_i || 0 == Str.length(item_ni.s) || !Str.equal_b(Str.substring_s(item_ni.s, 0, 1), "{") || !Str.equal_b(Str.substring_s(item_ni.s, Str.length(item_ni.s) - 1, 1), "}")) {
                                                    quote_s = "\"";
                                                }
                                            }
                                            // The first XML argument names the element and
                                            // supplies its content, which waits in close_s until
                                            // the end; the rest become attributes, giving e.g.
                                            // <ROW ID="5">text</ROW>.
                                            if (k == 0 && xml_i == format_i) {
                                                value_s = value_s + "<" + tag_s;
                                                close_s = ">" + item_ni.s + "</" + tag_s + ">";
                                            } else {
                                                // JSON members come out as "key":value, e.g.
                                                // {"id":5,"name":"A"} from _JSON_L(T.ID;T.NAME) when
                                                // ID is typed '+'.
                                                value_s = value_s + open_s + (xml_i != format_i ? "\"" : " ") + tag_s + (xml_i != format_i ? "\":" : "=") + quote_s + item_ni.s + quote_s;
                                            }
                                            if (json_i == format_i) {
                                                open_s = ",";
                                            }
                                        }
                                        value_s = value_s + close_s;
                                        level = level_text;
                                    } else {
                                        // Fewer arguments than the fixed count is an error; extra
                                        // ones are accepted and are used by the builders that loop
                                        // over part_count.
                                        if (part_count < arg_count) {
                                            Str.err_s = "under (parameter count) (" + part_count + "<" + arg_count + ")(" + key_s + ")";
                                            return false;
                                        }
                                        // values_sx holds the resolved text of each argument in
                                        // order; parts_sx is trimmed in place.
                                        string[] values_sx = new string[part_count];
                                        for (int k = 0; k < part_count; k++) {
                                            parts_sx[k] = Str.trim_s(parts_sx[k]);
                                            // A trimmed argument in ( ) or double quotes is
                                            // resolved as a data reference, and the double-quoted
                                            // form is then made into a SQL string literal with
                                            // sql_string_s. An empty literal '' becomes ' ', and
                                            // other arguments are used as written.
                                            if ((Str.starts_with_b(parts_sx[k], "(") && Str.ends_with_b(parts_sx[k], ")")) || (Str.starts_with_b(parts_sx[k], "\"") && Str.ends_with_b(parts_sx[k], "\""))) {
                                                ResultBox arg_ni = new ResultBox();
                                                ResultBox arg_type_ni = new ResultBox();
                                                if (get_data_b(arg_ni, arg_type_ni, Str.substring_s(parts_sx[k], 1, Str.length(parts_sx[k]) - 2))) {
                                                    values_sx[k] = "" + arg_ni.s;
                                                } else {
                                                    Str.err_s = "not found (data name) " + parts_sx[k] + " (" + key_s + ")";
                                                    return false;
                                                }
                                                if (Str.starts_with_b(parts_sx[k], "\"") && Str.ends_with_b(parts_sx[k], "\"")) {
                                                    values_sx[k] = "'" + ProgramMeta.sql_string_s(values_sx[k]) + "'";
                                                }
                                                if (Str.equal_b(values_sx[k], "''")) {
                                                    values_sx[k] = "' '";
                                                }
                                            } else {
                                                values_sx[k] = "" + parts_sx[k];
                                            }
                                            // Except in _R(, an argument starting with '.' gets
                                            // table_alias_s in front, so '.QTY' refers to the
                                            // current table alias.
                                            if (!Str.starts_with_b(key_s, "_R(") && Str.starts_with_b(values_sx[k], ".")) {
                                                values_sx[k] = table_alias_s + values_sx[k];
                                            }
                                        }
                                        // The _O_INSERT and _O_UPDATE forms hand over the
                                        // arguments through o_insert_update_sx and call
                                        // o_insert_update_s with the key up to, not including,
                                        // '(': '_O_INSERT(A)' passes '_O_INSERT'.
                                        if (0 != insert_i) {
                                            o_insert_update_sx = values_sx;
                                            value_s = o_insert_update_s(Str.substring_s(key_s, 0, arg_start - 1));
                                            level = level_text;
                                        } else if (1 == generic_i) {
                                            value_s = Str.substring_s(key_s, 1, arg_start - 1) + values_sx[0];
                                            for (int k = 1; k < Str.count(values_sx); k++) {
                                                value_s = value_s + "," + values_sx[k];
                                            }
                                            value_s = value_s + ")";
                                            level = level_text;
                                        } else {
                                            if (-1 != func_index) {
                                                // For _ATAN2 the two arguments are swapped when db_c
                                                // is 'I'; other table functions keep their argument
                                                // order.
                                                if (Str.starts_with_b(key_s, "_ATAN2")) {
                                                    int first_i = (Str.db_c != 'I' ? 0 : 1);
                                                    int second_i = (!(Str.db_c != 'I') ? 0 : 1);
                                                    value_s = "" + func1_s + values_sx[first_i] + "," + values_sx[second_i] + func2_s;
                                                } else {
                                                    value_s = "" + func1_s + values_sx[0];
                                                    for (int k = 1; k < Str.count(values_sx); k++) {
                                                        value_s = value_s + "," + values_sx[k];
                                                    }
                                                    value_s = value_s + func2_s;
                                                }
                                            } else if (arg_start == 3) {
                                                value_s = "" + Str.replace_s(values_sx[0], values_sx[1], values_sx[2]);
                                            } else if (arg_start == 5) {
                                                // _DIV and _MOD wrap their two arguments in the
                                                // database-specific pieces div1_s/div2_s and
                                                // mod1_s/mod2_s/mod3_s.
                                                if (Str.starts_with_b(key_s, "_DIV(")) {
                                                    value_s = "" + ProgramMeta.db_n.div1_s + values_sx[0] + "/" + values_sx[1] + ProgramMeta.db_n.div2_s;
                                                } else {
                                                    value_s = "" + ProgramMeta.db_n.mod1_s + values_sx[0] + ProgramMeta.db_n.mod2_s + values_sx[1] + ProgramMeta.db_n.mod3_s;
                                                }
                                            } else if (arg_start == 6) {
                                                // Length 6: _FUNC(F;A;B) gives F(A,B) (count 1, no
                                                // date), _FIND orders its arguments by database
                                                // ('D', 'M' and 'P' put the second one first), and
                                                // _DATE goes through func_date_s.
                                                if (date_i == 0) {
                                                    if (arg_count == 1) {
                                                        value_s = "" + values_sx[0] + "(";
                                                        for (int k = 1; k < part_count; k++) {
                                                            value_s = value_s + (!(1 != k) ? "" : ",") + values_sx[k];
                                                        }
                                                        value_s = value_s + ")";
                                                    } else {
                                                        value_s = "" + ProgramMeta.db_n.find1_s + (Str.equal_b(Str.db_c, 'D', 'M', 'P') ? values_sx[1] : values_sx[0]) + ProgramMeta.db_n.find2_s + (!Str.equal_b(Str.db_c, 'D', 'M', 'P') ? values_sx[1] : values_sx[0]) + ProgramMeta.db_n.find3_s;
                                                    }
                                                } else {
                                                    value_s = func_date_s(values_sx[0], 0);
                                                }
                                            } else if (arg_start == 7) {
                                                // _INPUT(name;size;label) writes the label, then an
                                                // HTML text input named by the lower-cased name and
                                                // prefilled from '#' + name through get_data_s, with
                                                // size and maxlength both set to the size.
                                                value_s = "" + values_sx[2] + " <input type=\"text\" name=\"" + Str.lower_s(values_sx[0]) + "\" value=\"" + get_data_s("#" + values_sx[0]) + "\" size=\"" + values_sx[1] + "\" maxlength=\"" + values_sx[1] + "\">";
                                            } else if (arg_start == 8) {
                                                // _REPEAT gives REPEAT(x,n), REPLICATE(x,n) when
                                                // db_c is 'M', and RPAD(x,LENGTH(x)*n,x) when it is
                                                // 'O'.
                                                if (Str.starts_with_b(key_s, "_REPEAT(")) {
                                                    value_s = "" + (Str.db_c != 'O' ? (Str.db_c != 'M' ? "REPEAT" : "REPLICATE") + "(" : "RPAD(" + values_sx[0] + ",LENGTH(" + values_sx[0] + ")*" + values_sx[1] + ",") + values_sx[0] + (Str.db_c != 'O' ? "," + values_sx[1] : "") + ")";
                                                } else {
                                                    // _SUBSTR(s;from;for) uses substr_s with the
                                                    // database's from_s and for_s keywords between the
                                                    // arguments.
                                                    if (arg_count == 3) {
                                                        value_s = "" + ProgramMeta.db_n.substr_s + "(" + values_sx[0] + ProgramMeta.db_n.from_s + values_sx[1] + ProgramMeta.db_n.for_s + values_sx[2] + ")";
                                                    } else {
                                                        // _CONCAT joins all arguments with c_s between cl_s
                                                        // and cr_s.
                                                        if (Str.starts_with_b(key_s, "_CONCAT(")) {
                                                            value_s = "" + ProgramMeta.db_n.cl_s + values_sx[0];
                                                            for (int k = 1; k < part_count; k++) {
                                                                value_s = value_s + ProgramMeta.db_n.c_s + values_sx[k];
                                                            }
                                                            value_s = value_s + ProgramMeta.db_n.cr_s;
                                                        } else {
                                                            // _O_INTO takes name;value pairs. A W. or F. prefix
                                                            // is stripped and picks o_ws_s or o_fs_s, and a
                                                            // missing or empty value falls back to the name. For
                                                            // db_c 'M' the list holds prefix+name=value items;
                                                            // otherwise only values are listed and o_into_s
                                                            // collects 'INTO' and the prefixed names. With db_c
                                                            // 'O', _O_INTO(W.A;X;F.B;Y) gives 'X,Y INTO ' +
                                                            // o_ws_s + 'A,' + o_fs_s + 'B'.
                                                            o_into_s = "";
                                                            value_s = "";
                                                            for (int k = 0; k < part_count; k += 2) {
                                                                string prefix_s = ProgramMeta.db_n.o_ws_s;
                                                                if (Str.starts_with_b(Str.upper_s(values_sx[k]), "W.")) {
                                                                    values_sx[k] = "" + Str.substring_s(values_sx[k], 2);
                                                                } else {
                                                                    if (Str.starts_with_b(Str.upper_s(values_sx[k]), "F.")) {
                                                                        values_sx[k] = "" + Str.substring_s(values_sx[k], 2);
                                                                        prefix_s = ProgramMeta.db_n.o_fs_s;
                                                                    }
                                                                }
                                                                value_s = "" + value_s + (!Str.equal_b(value_s, "") ? "," : "") + (Str.db_c != 'M' ? "" : prefix_s + values_sx[k] + "=") + (k+1 < part_count && !Str.equal_b(values_sx[k+1], "") ? values_sx[k+1] : values_sx[k]);
                                                                if (Str.db_c != 'M') {
                                                                    o_into_s = "" + o_into_s + (!Str.equal_b(o_into_s, "") ? "," : "INTO ") + prefix_s + values_sx[k];
                                                                }
                                                            }
                                                            // Except for 'D' and 'M', the INTO list is appended
                                                            // at once and cleared; for 'D' it stays in o_into_s
                                                            // for the _O_INTO fixed name.
                                                            if (Str.db_c != 'D' && Str.db_c != 'M') {
                                                                value_s = "" + value_s + " " + o_into_s;
                                                                o_into_s = "";
                                                            }
                                                        }
                                                    }
                                                }
                                            } else if (arg_start == 9) {
                                                // _ROUNDUP(x;d) rounds up to d decimal places with
                                                // ceil_s: for d = 2 it is ceil(x*100)/100, and for d
                                                // = -2 it is ceil(x/100)*100, which rounds up to
                                                // hundreds.
                                                value_s = "CASE WHEN " + values_sx[1] + "<0 THEN " + ProgramMeta.db_n.ceil_s + "((" + values_sx[0] + ")/POWER(10,0-(" + values_sx[1] + ")))*POWER(10,0-(" + values_sx[1] + ")) ELSE " + ProgramMeta.db_n.ceil_s + "((" + values_sx[0] + ")*POWER(10," + values_sx[1] + "))/POWER(10," + values_sx[1] + ") END";
                                            } else if (arg_start == 10) {
                                                // _DAY_CHAR and _DAY_DATE put the second argument
                                                // first for 'D' and 'M' and the date (through
                                                // func_date_s with date_i) first for other
                                                // databases.
                                                value_s = "" + ProgramMeta.db_n.day1_s + (Str.equal_b(Str.db_c, 'D', 'M') ? values_sx[1] : func_date_s(values_sx[0], date_i)) + ProgramMeta.db_n.day2_s + (!Str.equal_b(Str.db_c, 'D', 'M') ? values_sx[1] : func_date_s(values_sx[0], date_i)) + ProgramMeta.db_n.day3_s;
                                            } else {
                                                // The remaining length, 11, belongs to _WEEK_CHAR
                                                // and _WEEK_DATE.
                                                value_s = "" + ProgramMeta.db_n.week1_s + func_date_s(values_sx[0], date_i) + ProgramMeta.db_n.week2_s;
                                            }
                                            level = level_text;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Any result from the switch, the function table or the argument builders ends the
                // loop here.
                if (level_position < level) {
                    break;
                }
                // Comparison form '_' + kind letter + optional R + optional C + operator letters +
                // '&' + column. For example '_VGE&A.QTY' gives the aliased column, '>=' and the
                // value from sql_data_s. i walks the letters after '_'; the '&' must not be the
                // first character.
                i = 1;
                if (0 < Str.index(key_s, '&')) {
                    dot_i = -5;
                    // Each letter position is checked against the key length; running out of
                    // letters before '&' is an error.
                    if (i >= Str.length(key_s)) {
                        return set_data_err_b(s2_si);
                    }
                    if (Str.equal_b(Str.get_c(key_s, i), 'L', 'I', 'E')) {
                        bind_s = "?";
                        op_s = " LIKE ";
                        like_kind_s = "" + Str.get_c(key_s, i);
                    } else if (Str.get_c(key_s, i) == 'N') {
                        dot_i = 0;
                    } else if (Str.get_c(key_s, i) == 'V') {
                        bind_s = "?";
                    } else {
                        return set_data_err_b(s2_si);
                    }
                    i++;
                    if (i >= Str.length(key_s)) {
                        return set_data_err_b(s2_si);
                    }
                    // R (not allowed after N) keeps only the part of the column after its last
                    // '.'; C drops the column so only the operator and value remain.
                    if (Str.get_c(key_s, i) == 'R') {
                        if (dot_i == -5) {
                            dot_i = 0;
                            i++;
                        } else {
                            return set_data_err_b(s2_si);
                        }
                    }
                    if (Str.get_c(key_s, i) == 'C') {
                        dot_i = -9;
                        i++;
                    }
                    if (i > Str.length(key_s)) {
                        return set_data_err_b(s2_si);
                    }
                    // Operator letters apply only when the form is not LIKE: E gives '=', G '>',
                    // GE '>=', L '<', LE '<=' and LG '<>'.
                    if (Str.equal_b(op_s, "")) {
                        if (Str.get_c(key_s, i) == 'E') {
                            op_s = "=";
                            i++;
                        } else if (Str.get_c(key_s, i) == 'G') {
                            op_s = ">";
                            i++;
                            if (i < Str.length(key_s) && Str.get_c(key_s, i) == 'E') {
                                op2_s = "=";
                                i++;
                            }
                        } else if (Str.get_c(key_s, i) == 'L') {
                            op_s = "<";
                            i++;
                            if (i < Str.length(key_s)) {
                                if (Str.get_c(key_s, i) == 'E') {
                                    op2_s = "=";
                                    i++;
                                } else if (Str.get_c(key_s, i) == 'G') {
                                    op2_s = ">";
                                    i++;
                                }
                            }
                        }
                    }
                    if (i >= Str.length(key_s)) {
                        return set_data_err_b(s2_si);
                    }
                    // The operator part must be followed by '&'; everything after it is the
                    // column.
                    if (Str.get_c(key_s, i) != '&') {
                        return set_data_err_b(s2_si);
                    }
                    i++;
                    string column_s = Str.substring_s(key_s, i);
                    string param_s = Str.substring_s(key_s, i);
                    if (dot_i == 0) {
                        dot_i = Str.last_index(column_s, '.');
                    }
                    int found_i = 0;
                    // A value is looked up first as old data for a '$' column, then in data_a,
                    // set_a, work_a and old data in that order; the first hit supplies the item,
                    // its type and, through sql_data_s, the value text.
                    if (Str.equal_b(bind_s, "?")) {
                        if (Str.starts_with_b(column_s, "$") && set_old_data_data_b(Str.substring_s(column_s, 1))) {
                            found_i = 1;
                        }
                        if (found_i == 0) {
                            if (set_data_data_b(column_s, data_a)) {
                                found_i = 1;
                            } else if (set_data_data_b(column_s, set_a)) {
                                found_i = 1;
                            } else if (set_data_data_b(column_s, work_a)) {
                                found_i = 1;
                            } else if (set_old_data_data_b(column_s)) {
                                found_i = 1;
                            } else {
                                return set_data_err_b(s2_si);
                            }
                        }
                    } else {
                        // Without a lookup (kind N) the right side is the column name after alias
                        // mapping.
                        param_s = ProgramMeta.set_alias_column_name_s(param_s);
                    }
                    if (found_i == 1) {
                        data_n = set_data_data_n;
                        type_c_ni.c = set_data_type_c;
                        param_s = ProgramMeta.sql_data_s(data_n, like_kind_s);
                    }
                    // dot_i still -5 means neither N nor R was given, so the whole column is
                    // alias-mapped; otherwise the column is cut after its last '.', or kept from
                    // index 0 when it has none.
                    if (dot_i == -5) {
                        column_s = ProgramMeta.set_alias_column_name_s(column_s);
                    }
                    string head_s;
                    if (dot_i == -9) {
                        head_s = "";
                    } else {
                        head_s = Str.substring_s(column_s, -1 > dot_i ? 0 : dot_i + 1);
                    }
                    // The result is level_value with data_n kept, so item suffixes work on the
                    // compared item.
                    value_s = head_s + op_s + op2_s + param_s;
                    level = level_value;
                    break;
                }
                // _A_ followed by one letter gives that letter's position, e.g. _A_C gives 3;
                // anything else after _A_ is an error.
                if (Str.starts_with_b(key_s, "_A_")) {
                    value_s = "";
                    if (Str.length(key_s) == 4 && 'A' <= Str.get_c(key_s, 3) && 'Z' >= Str.get_c(key_s, 3)) {
                        value_s = Str.to_string_s(Str.get_c(key_s, 3) - 65 + 1);
                        level = level_number;
                        break;
                    }
                    return set_data_err_b(s2_si);
                }
                // _A followed by 1 to 26 gives that letter, e.g. _A3 gives C. It is checked after
                // _A_ because both start with _A, and any other unmatched '_A' name longer than
                // two characters ends here as an error.
                if (Str.starts_with_b(key_s, "_A") && 2 < Str.length(key_s)) {
                    value_s = "";
                    i = Str.to_int(Str.substring_s(key_s, 2), '-', 0, 1);
                    if (Str.length(key_s) > 2 && Str.return_b && 0 < i && 27 > i) {
                        value_s = "" + (char) (65 + i - 1);
                        level = level_text;
                        break;
                    }
                    return set_data_err_b(s2_si);
                }
                // _NAME<n> gives the name of data_a entry n for 1 <= n < count; the ## and $$
                // forms give empty.
                if (Str.starts_with_b(key_s, "_NAME")) {
                    if (Str.equal_b(key_s, "_NAME##", "_NAME$$")) {
                        value_s = "";
                        level = level_text;
                        break;
                    }
                    i = Str.to_int(Str.substring_s(key_s, 5), '-', 0, 1);
                    if (Str.length(key_s) > 5 && Str.return_b) {
                        if (1 > i || Str.count(data_a) <= i) {
                            Str.err_s = "bad number count[" + i + "]";
                            return false;
                        }
                    } else {
                        return set_data_err_b(s2_si);
                    }
                    value_s = ((ii_data_l) Str.get_n(data_a, i)).name_s;
                    level = level_text;
                    break;
                }
                // _SELECT<n> builds a select list: _SELECT1 starts with 'SELECT ' plus the edited
                // sql_select_s when it is set, and later numbers start with ','; the ## and $$
                // forms give SELECT ' '.
                if (Str.starts_with_b(key_s, "_SELECT")) {
                    if (Str.equal_b(key_s, "_SELECT##", "_SELECT$$")) {
                        value_s = "SELECT ' '";
                        level = level_text;
                        break;
                    }
                    i = Str.to_int(Str.substring_s(key_s, 7), '-', 0, 1);
                    if (Str.length(key_s) > 7 && Str.return_b) {
                        if (1 > i || Str.count(data_a) <= i) {
                            Str.err_s = "bad number count[" + i + "]";
                            return false;
                        }
                    } else {
                        return set_data_err_b(s2_si);
                    }
                    value_s = (!Str.equal_b(key_s, "_SELECT1") ? "," : "SELECT " + (!Str.equal_b(sql_select_s, "") ? ProgramMeta.edit_s(sql_select_s) + " " : "")) + select_s((ii_data_l) Str.get_n(data_a, i));
                    level = level_text;
                    break;
                }
                // _O_TABLE<n> counts from 1; out of range gives the marker '?????' instead of an
                // error.
                if (Str.starts_with_b(key_s, "_O_TABLE")) {
                    i = Str.to_int(Str.substring_s(key_s, 8), '-', 0, 1) - 1;
                    if (0 > i || Str.count(o_table_sx) <= i) {
                        value_s = "?????";
                    } else {
                        value_s = o_table_sx[i];
                    }
                    level = level_text;
                    break;
                }
                ResultBox edit_ni = new ResultBox();
                // _TEXT<n> accepts 1 to 6, indexes text_sx with n itself and passes the entry
                // through ProgramMeta.edit_b.
                if (Str.starts_with_b(key_s, "_TEXT")) {
                    value_s = "";
                    i = Str.to_int(Str.substring_s(key_s, 5), '-', 0, 1);
                    if (Str.length(key_s) > 5 && Str.return_b && 0 < i && 7 > i) {
                        ProgramMeta.edit_b(edit_ni, text_sx[i]);
                        value_s = edit_ni.s;
                        level = level_text;
                        break;
                    }
                    return set_data_err_b(s2_si);
                }
                // _EXE_PARAMETER<n> counts from 1 into Str.parameter_sx; a bad or missing index
                // gives empty instead of an error.
                if (Str.starts_with_b(key_s, "_EXE_PARAMETER")) {
                    value_s = "";
                    i = Str.to_int(Str.substring_s(key_s, 14), '-', 0, 1);
                    if (Str.return_b && 0 < i && Str.parameter_sx != null && i - 1 < Str.count(Str.parameter_sx)) {
                        value_s = Str.parameter_sx[i - 1];
                    }
                    level = level_text;
                    break;
                }
                // _ORDER_BY1 gives 'ORDER BY 1', the ## and $$ forms a space, and others ',' plus
                // the rest of the key, so _ORDER_BY3 gives ',3'.
                if (Str.starts_with_b(key_s, "_ORDER_BY")) {
                    value_s = !Str.equal_b(key_s, "_ORDER_BY1") ? (!Str.equal_b(key_s, "_ORDER_BY##", "_ORDER_BY$$") ? "," + Str.substring_s(key_s, 9) : " ") : "ORDER BY 1";
                    level = level_text;
                    break;
                }
                // _ORDER<n> uses order_by_s, which _ORDER1 or _ORDER## reset: _ORDER1 then _ORDER3
                // give 'ORDER BY 1' and ',3', with ' DESC' added when mark3 is D and nothing
                // output when it is C. When _GROUP1 has set cube_rollup_s, only _ORDER1 outputs,
                // and it gives that closing text. A non-numeric tail falls through to the later
                // prefixes.
                if (Str.starts_with_b(key_s, "_ORDER")) {
                    if (Str.equal_b(key_s, "_ORDER##", "_ORDER$$")) {
                        value_s = " ";
                        order_by_s = "ORDER BY ";
                        level = level_text;
                        break;
                    }
                    i = Str.to_int(Str.substring_s(key_s, 6), '-', 0, 1);
                    if (Str.length(key_s) > 6 && Str.return_b) {
                        if (Str.equal_b(cube_rollup_s, "")) {
                            if (i == 1) {
                                order_by_s = "ORDER BY ";
                            }
                            string desc_s = "";
                            if (Str.count(data_a) > i) {
                                if (Str.equal_b(((ii_data_l) Str.get_n(data_a, i)).mark3_s, "C")) {
                                    value_s = "";
                                    level = level_text;
                                    break;
                                }
                                if (Str.equal_b(((ii_data_l) Str.get_n(data_a, i)).mark3_s, "D")) {
                                    desc_s = " DESC";
                                }
                            }
                            value_s = order_by_s + Str.substring_s(key_s, 6) + desc_s;
                            order_by_s = ",";
                        } else {
                            value_s = i != 1 ? "" : cube_rollup_s;
                        }
                        level = level_text;
                        break;
                    }
                }
                // _GROUP1 resets group_by_s to 'GROUP BY ' and, when the cube or rollup control is
                // set, appends the database's opening word and keeps the closing text in
                // cube_rollup_s for _ORDER1. Items whose mark4 is not G give empty; the others
                // give the connector plus select_s, after which the connector becomes ','.
                if (Str.starts_with_b(key_s, "_GROUP")) {
                    if (Str.equal_b(key_s, "_GROUP##", "_GROUP$$")) {
                        value_s = " ";
                        group_by_s = "GROUP BY ";
                        level = level_text;
                        break;
                    }
                    i = Str.to_int(Str.substring_s(key_s, 6), '-', 0, 1);
                    if (Str.length(key_s) > 6 && Str.return_b) {
                        if (i == 1) {
                            cube_rollup_s = "";
                            group_by_s = "GROUP BY ";
                            if (CONTROL_IX[C_CUBE] == 1) {
                                group_by_s += !Str.equal_b(ProgramMeta.db_n.cube1_s, "") ? ProgramMeta.db_n.cube1_s + "(" : "";
                                cube_rollup_s = !Str.equal_b(ProgramMeta.db_n.cube2_s, "") ? ProgramMeta.db_n.cube2_s + " " : ")";
                            } else if (CONTROL_IX[C_ROLLUP] == 1) {
                                group_by_s += !Str.equal_b(ProgramMeta.db_n.rollup1_s, "") ? ProgramMeta.db_n.rollup1_s + "(" : "";
                                cube_rollup_s = !Str.equal_b(ProgramMeta.db_n.rollup2_s, "") ? ProgramMeta.db_n.rollup2_s + " " : ")";
                            }
                        }
                        if (Str.count(data_a) > i && !Str.equal_b(((ii_data_l) Str.get_n(data_a, i)).mark4_s, "G")) {
                            value_s = "";
                            level = level_text;
                            break;
                        }
                        value_s = group_by_s + select_s((ii_data_l) Str.get_n(data_a, i));
                        group_by_s = ",";
                        level = level_text;
                        break;
                    }
                }
                // _SQL_VALUE_<n> counts from 1 into sql0_a; past its end the value is empty
                // instead of an error.
                if (Str.starts_with_b(key_s, "_SQL_VALUE_")) {
                    i = Str.to_int(Str.substring_s(key_s, 11), '-', 0, 1);
                    if (Str.length(key_s) > 11 && Str.return_b) {
                        if (1 > i) {
                            Str.err_s = "bad _SQL_VALUE_[" + i + "]";
                            return false;
                        }
                    } else {
                        return set_data_err_b(s2_si);
                    }
                    if (Str.count(sql0_a) < i) {
                        value_s = "";
                    } else {
                        i = i - 1;
                        value_s = (string) Str.get_n(sql0_a, i);
                    }
                    // Values are stored row by row, so the column position is (index % columns) +
                    // 1. When the column count is 0 no type is taken.
                    i = sql_column_cnt_ix[0] != 0 ? 1 + i % sql_column_cnt_ix[0] : Str.count(data_a);
                    // With 3 columns, _SQL_VALUE_5 has index 4 and 1 + 4 % 3 = 2, so the type
                    // comes from data_a entry 2; a position past data_a leaves the type blank.
                    if (Str.count(data_a) > i) {
                        type_c_ni.c = Str.get_c(((ii_data_l) Str.get_n(data_a, i)).type1_s, 0);
                    }
                    level = level_text;
                    break;
                }
                // Permission keys: after _MP_, _MX_, _WP_ or _WX_ the tail is read by length: 8 is
                // '_MP_XXXX' (permission only) and 13 is '_MP_REAL_XXXX' (REAL/TEST and
                // permission); W keys may also be 10 '_WP_I_XXXX', 12 '_WP_INP_XXXX', 15
                // '_WP_REAL_I_XXXX' or 17 '_WP_REAL_INP_XXXX'.
                if (Str.starts_with_b(key_s, "_MP_") || Str.starts_with_b(key_s, "_MX_") || Str.starts_with_b(key_s, "_WP_") || Str.starts_with_b(key_s, "_WX_")) {
                    if (Str.length(key_s) == 8) {
                        value_s = _pmx_s(key_s, Str.real_test_s, Str.inp_out_s, Str.substring_s(key_s, 4, 4), job_part_s);
                        level = level_text;
                        break;
                    }
                    if (Str.length(key_s) == 13 && Str.get_c(key_s, 8) == '_') {
                        value_s = _pmx_s(key_s, Str.substring_s(key_s, 4, 4), Str.inp_out_s, Str.substring_s(key_s, 9, 4), job_part_s);
                        level = level_text;
                        break;
                    }
                    // M keys accept only the two forms above; any other length is an error.
                    if (Str.get_c(key_s, 2) == 'M') {
                        return set_data_err_b(s2_si);
                    }
                    if (Str.length(key_s) == 10 && Str.get_c(key_s, 5) == '_') {
                        value_s = _pmx_s(key_s, Str.real_test_s, Str.substring_s(key_s, 4, 1), Str.substring_s(key_s, 6, 4), job_part_s);
                        level = level_text;
                        break;
                    }
                    if (Str.length(key_s) == 12 && Str.get_c(key_s, 7) == '_') {
                        value_s = _pmx_s(key_s, Str.real_test_s, Str.substring_s(key_s, 4, 3), Str.substring_s(key_s, 8, 4), job_part_s);
                        level = level_text;
                        break;
                    }
                    if (Str.length(key_s) == 15 && Str.get_c(key_s, 8) == '_' && Str.get_c(key_s, 10) == '_') {
                        value_s = _pmx_s(key_s, Str.substring_s(key_s, 4, 4), Str.substring_s(key_s, 9, 1), Str.substring_s(key_s, 11, 4), job_part_s);
                        level = level_text;
                        break;
                    }
                    if (Str.length(key_s) == 17 && Str.get_c(key_s, 8) == '_' && Str.get_c(key_s, 12) == '_') {
                        value_s = _pmx_s(key_s, Str.substring_s(key_s, 4, 4), Str.substring_s(key_s, 9, 3), Str.substring_s(key_s, 13, 4), job_part_s);
                        level = level_text;
                        break;
                    }
                    return set_data_err_b(s2_si);
                }
                // _MA_<name> reads SYSTEM_ETC for the current menu permission plus part and that
                // name. The first four characters of the row act as the permission for an _MP
                // value, and the characters at offsets 4 and 5 are appended. A failed query or no
                // row is an error.
                if (Str.starts_with_b(key_s, "_MA_")) {
                    rc = ProgramMeta.sql_n.sql_dbo_zzzz("SELECT SYSTEM_ETC FROM " + ProgramMeta.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_PART2:" + ProgramMeta.sql_string_s(Str.menu_permission_s + Str.part_s) + "' AND SYSTEM_KEY2='" + ProgramMeta.sql_string_s(Str.substring_s(key_s, 4)) + "' AND Z_CANCEL=' '");
                    if (rc != 0 || Str.count(ProgramMeta.sql_n.sql_a) == 0) {
                        Str.err_s = "(" + key_s + ") not found ZZZZZZ_ETC_TABLE/ZZZZZZ_PART2:" + Str.menu_permission_s + Str.part_s + "/" + Str.substring_s(key_s, 4);
                        return false;
                    }
                    string etc_s = (string) Str.get_n(ProgramMeta.sql_n.sql_a, 0);
                    value_s = _pmx_s("_MP", Str.real_test_s, "", Str.substring_s(etc_s, 0, 4), job_part_s) + Str.substring_s(etc_s, 4, 2);
                    level = level_text;
                    break;
                }
                // _UNION_ALL is tested before _UNION because both share a prefix. The first item
                // (1, ## or $$) gets nothing and later ones the keyword, so _UNION_ALL1 and
                // _UNION_ALL2 placed before two selects give one UNION ALL between them.
                if (Str.starts_with_b(key_s, "_UNION_ALL")) {
                    if (Str.equal_b(key_s, "_UNION_ALL1", "_UNION_ALL##", "_UNION_ALL$$")) {
                        value_s = "";
                    } else {
                        value_s = "UNION ALL";
                    }
                    level = level_text;
                    break;
                }
                if (Str.starts_with_b(key_s, "_UNION")) {
                    if (Str.equal_b(key_s, "_UNION1", "_UNION##", "_UNION$$")) {
                        value_s = "";
                    } else {
                        value_s = "UNION";
                    }
                    level = level_text;
                    break;
                }
                // _FROM<n> counts from 1 into join_a and is checked against _FROM_COUNT. Str.x_s
                // is set to the alias of the matching join_alias_my_a entry before the join text
                // is edited, and _X returns it afterwards.
                if (Str.starts_with_b(key_s, "_FROM")) {
                    if (Str.equal_b(key_s, "_FROM##", "_FROM$$")) {
                        value_s = " ";
                        level = level_text;
                        break;
                    }
                    i = Str.to_int(Str.substring_s(key_s, 5), '-', 0, 1);
                    if (Str.length(key_s) > 5 && Str.return_b) {
                        if (1 > i || Str.count(join_a) < i) {
                            Str.err_s = "over (_FROM" + i + " > _FROM_COUNT(" + Str.count(join_a) + "))";
                            return false;
                        }
                        Str.x_s = ProgramMeta.alias_s((string) Str.get_n(join_alias_my_a, i - 1));
                        value_s = (string) Str.get_n(join_a, i - 1);
                        ProgramMeta.edit_b(edit_ni, value_s);
                        value_s = edit_ni.s;
                        level = level_text;
                        break;
                    }
                }
                // _WHERE<n> uses set_a entries 1 to count-1. _WHERE1 (or ## and $$) resets the
                // connector to WHERE; each non-empty where_s is added as ' WHERE(...)' the first
                // time and ' AND  (...)' after that, so conditions A and B give ' WHERE(A)' then '
                // AND  (B)'. An empty condition adds nothing and leaves the connector unchanged.
                if (Str.starts_with_b(key_s, "_WHERE")) {
                    if (Str.equal_b(key_s, "_WHERE##", "_WHERE$$")) {
                        value_s = " ";
                        where_and_s = "WHERE";
                        level = level_text;
                        break;
                    }
                    i = Str.to_int(Str.substring_s(key_s, 6), '-', 0, 1);
                    if (Str.length(key_s) > 6 && Str.return_b) {
                        if (1 > i || Str.count(set_a) <= i) {
                            Str.err_s = "over (_WHERE" + i + " > _SET_COUNT(" + (Str.count(set_a) - 1) + "))";
                            return false;
                        }
                        if (i == 1) {
                            where_and_s = "WHERE";
                        }
                        if (Str.equal_b(Str.trim_s(((ii_data_l) Str.get_n(set_a, i)).where_s), "")) {
                            value_s = "";
                        } else {
                            value_s = " " + where_and_s + (!Str.equal_b(where_and_s, "AND") ? "" : "  ") + "(" + Str.trim_s(((ii_data_l) Str.get_n(set_a, i)).where_s) + ")";
                            where_and_s = "AND";
                        }
                        level = level_text;
                        break;
                    }
                }
                // _LEFT<n> gives a LEFT OUTER JOIN to the item's dictionary table only under the
                // alias flag pattern tested below and when the dictionary check starts with
                // SECTION2, SELECT2 or LISTBOX2; otherwise it gives empty.
                if (Str.starts_with_b(key_s, "_LEFT")) {
                    if (Str.equal_b(key_s, "_LEFT##", "_LEFT$$")) {
                        value_s = " ";
                        level = level_text;
                        break;
                    }
                    i = Str.to_int(Str.substring_s(key_s, 5), '-', 0, 1);
                    if (Str.length(key_s) > 5 && Str.return_b) {
                        if (1 > i || Str.count(data_a) <= i) {
                            Str.err_s = "over (_LEFT" + i + " > _DATA_COUNT(" + (Str.count(data_a) - 1) + "))";
                            return false;
                        }
                        ResultBox alias1_ni = new ResultBox();
                        ResultBox alias2_ni = new ResultBox();
                        ResultBox alias3_ni = new ResultBox();
                        ResultBox alias4_ni = new ResultBox();
                        ii_data_l left_n = (ii_data_l) Str.get_n(data_a, i);
                        Str.x_s = ProgramMeta.alias_s(alias1_ni, alias2_ni, alias3_ni, alias4_ni, left_n);
                        // The four flags come back from ProgramMeta.alias_s; only alias4 set with
                        // the other three at 0 allows the join.
                        if (alias3_ni.i != 0 || alias4_ni.i == 0 || alias2_ni.i != 0 || alias1_ni.i != 0) {
                            value_s = "";
                            level = level_text;
                            break;
                        }
                        if (!Str.starts_with_b(left_n.dictionary_check_s, "SECTION2") && !Str.starts_with_b(left_n.dictionary_check_s, "SELECT2") && !Str.starts_with_b(left_n.dictionary_check_s, "LISTBOX2")) {
                            value_s = "";
                            level = level_text;
                            break;
                        }
                        // The join links the item's aliased column to dictionary_left_s of the
                        // ?_X? table; the text, with its ?_X? markers, goes through
                        // ProgramMeta.edit_b and the edited result is returned.
                        value_s = "LEFT OUTER JOIN " + left_n.dictionary_table_s + " ?_X?" + Str.new_line_s() + " ON  " + ProgramMeta.set_alias_s(Str.trim_s(left_n.name_s)) + "." + Str.dot_string_s(left_n.name_s) + "=?_X?." + left_n.dictionary_left_s;
                        ProgramMeta.edit_b(edit_ni, value_s);
                        value_s = edit_ni.s;
                        level = level_text;
                        break;
                    }
                }
                // Last, _<n> gives the alias-mapped column name of data_a entry n for 1 <= n <
                // count. An unknown '_' name that is not a number leaves the loop at level 0 and
                // is searched by name below.
                i = Str.to_int(Str.substring_s(key_s, 1), '-', 0, 1);
                if (Str.length(key_s) > 1 && Str.return_b) {
                    if (1 > i || Str.count(data_a) <= i) {
                        Str.err_s = "bad (data count[" + i + "])";
                        return false;
                    }
                    value_s = ProgramMeta.set_alias_column_name_s(((ii_data_l) Str.get_n(data_a, i)).name_s);
                    level = level_text;
                    break;
                }
            }
            // Keys not starting with '_': a single character is searched directly in the data
            // lists.
            i = 0;
            if (Str.length(key_s) < 2) {
                level = level_search;
                break;
            }
            int link_i = 0;
            // '^NAME' becomes the link key '@ZZZZZZ_LINK_NAME_' + first character of real_test_s +
            // '_' + job_permission_s, and '^NAME_PERM' uses PERM in place of job_permission_s. An
            // '_' at index 1 or at the end falls back to the first form.
            if (Str.starts_with_b(key_s, "^")) {
                link_i = 1;
                int under_i;
                under_i = Str.index(key_s, '_');
                if (2 > under_i || under_i + 1 == Str.length(key_s)) {
                    key_s = "@ZZZZZZ_LINK_" + Str.substring_s(key_s, 1) + "_" + Str.substring_s(Str.real_test_s, 0, 1) + '_' + job_permission_s;
                } else {
                    key_s = "@ZZZZZZ_LINK_" + Str.substring_s(key_s, 1, under_i-1) + "_" + Str.substring_s(Str.real_test_s, 0, 1) + '_' + Str.substring_s(key_s, under_i+1);
                }
            }
            // '@' names are looked up in Str.fix_a; find_name_b is seeded with find_name_i and
            // reports the item in find_name_data_n. They are refused when program_c is 'F', and a
            // miss gives empty when the C_ERROR control is set and an error otherwise.
            if (Str.starts_with_b(key_s, "@")) {
                if (ProgramMeta.program_c == 'F') {
                    Str.err_s = "bad (data name file-job @..) (" + s2_si + ")";
                    return false;
                }
                find_name_i = i;
                bool found_b = find_name_b(Str.substring_s(key_s, 1), Str.fix_a);
                i = find_name_i;
                data_n = find_name_data_n;
                if (!found_b) {
                    if (CONTROL_IX[C_ERROR] != 0) {
                        value_s = "";
                        level = level_text;
                        break;
                    }
                    return set_data_err_b(s2_si);
                }
                // A link returns 'I_' + system_s + '_' + the item's data, not the data itself.
                if (1 == link_i) {
                    value_s = "I_" + Str.system_s + "_" + data_n.data_s;
                    level = level_text;
                    break;
                }
                // level_item makes the final stages take data_s and the first character of type1_s
                // from data_n.
                level = level_item;
                break;
            }
            // '&' names are looked up in table_a; '&.COL' is expanded to '&' + table_alias_s +
            // '.COL' first.
            if (Str.starts_with_b(key_s, "&")) {
                find_name_i = i;
                bool found_b = find_name_b(!Str.starts_with_b(key_s, "&.") ? key_s : "&" + table_alias_s + Str.substring_s(key_s, 1), table_a);
                i = find_name_i;
                data_n = find_name_data_n;
                if (!found_b) {
                    return set_data_err_b(s2_si);
                }
                level = level_item;
                break;
            }
            // '$' names read old data through set_old_data_data_b and are refused when program_c
            // is 'T'.
            if (Str.starts_with_b(key_s, "$")) {
                if (ProgramMeta.program_c == 'T') {
                    Str.err_s = "bad (data name time-job $..) (" + s2_si + ")";
                    return false;
                }
                // The lookup's value and type are taken even on a miss; the $_SQL_ fallbacks below
                // may replace them.
                bool found_b = set_old_data_data_b(Str.substring_s(key_s, 1));
                value_s = "" + set_data_data_s;
                type_c_ni.c = set_data_type_c;
                if (!found_b) {
                    // For a missing $_SQL_COUNT, $_SQL_COLUMN or $_SQL_VALUE_<n>, the programs in
                    // program_list_n are searched from the second-last entry backwards, skipping
                    // those whose program_s is NOT; the first one reached supplies the value. If
                    // none is reached, counts stay '0' and values empty.
                    if (Str.equal_b(key_s, "$_SQL_COUNT", "$_SQL_COLUMN") || Str.starts_with_b(key_s, "$_SQL_VALUE_")) {
                        if (Str.equal_b(key_s, "$_SQL_COUNT", "$_SQL_COLUMN")) {
                            value_s = "0";
                            level = level_number;
                        } else {
                            value_s = "";
                            level = level_text;
                        }
                        for (int k = Str.count(ProgramMeta.program_list_n.a) - 2; 0 <= k; k--) {
                            if (Str.equal_b(((ii_program_l) Str.get_n(ProgramMeta.program_list_n.a, k)).program_s, "NOT")) {
                                continue;
                            }
                            // Each program answers only the one question asked, and the loop stops
                            // at the first program it reaches.
                            if (Str.starts_with_b(key_s, "$_SQL_VALUE_")) {
                                i = Str.to_int(Str.substring_s(key_s, 12), '-', 0, 1);
                                if (Str.length(key_s) > 12 && Str.return_b) {
                                    if (1 > i) {
                                        return set_data_err_b(s2_si);
                                    }
                                } else {
                                    return set_data_err_b(s2_si);
                                }
                                if (Str.count(((ii_program_l) Str.get_n(ProgramMeta.program_list_n.a, k)).sql0_a) >= i) {
                                    i = i - 1;
                                    value_s = "" + ((string) Str.get_n(((ii_program_l) Str.get_n(ProgramMeta.program_list_n.a, k)).sql0_a, i));
                                }
                                i = 1 + i % ((ii_program_l) Str.get_n(ProgramMeta.program_list_n.a, k)).sql_column_cnt_ix[0];
                                if (Str.count(((ii_program_l) Str.get_n(ProgramMeta.program_list_n.a, k)).data_a) > i) {
                                    type_c_ni.c = Str.get_c(((ii_data_l) Str.get_n(((ii_program_l) Str.get_n(ProgramMeta.program_list_n.a, k)).data_a, i)).type1_s, 0);
                                }
                                break;
                            }
                            if (Str.equal_b(key_s, "$_SQL_COUNT")) {
                                value_s = "" + ((ii_program_l) Str.get_n(ProgramMeta.program_list_n.a, k)).sql_record_cnt_ix[0];
                                level = level_number;
                                break;
                            }
                            if (Str.equal_b(key_s, "$_SQL_COLUMN")) {
                                value_s = "" + ((ii_program_l) Str.get_n(ProgramMeta.program_list_n.a, k)).sql_column_cnt_ix[0];
                                level = level_number;
                                break;
                            }
                        }
                        // Leaves with the default or the found value; the level was chosen above.
                        break;
                    } else {
                        return set_data_err_b(s2_si);
                    }
                }
                level = level_text;
                break;
            }
            // '#' names are looked up in Str.common_a; when program_c is 'T' they are allowed only
            // when Str.sw_cgi is not 0. A miss is an error only when sw_ii is 1, otherwise the
            // value is empty.
            if (Str.starts_with_b(key_s, "#")) {
                if (ProgramMeta.program_c == 'T' && Str.sw_cgi == 0) {
                    Str.err_s = "bad (data name time-job #..) (" + s2_si + ")";
                    return false;
                }
                find_name_i = i;
                bool found_b = find_name_b(key_s, Str.common_a);
                i = find_name_i;
                data_n = find_name_data_n;
                if (!found_b) {
                    if (1 == sw_ii) {
                        Str.err_s = "not found (data name) (#" + s2_si + ")";
                        return false;
                    }
                    value_s = "";
                    level = level_text;
                    break;
                }
                level = level_item;
                break;
            }
            // '!' names are refused when program_c is 'T' and while now_kind_s starts with STOP;
            // otherwise they resolve as text without any lookup, and value_s keeps whatever it was
            // given earlier in this call.
            if (Str.starts_with_b(key_s, "!")) {
                if (ProgramMeta.program_c == 'T') {
                    Str.err_s = "bad (data name time-job !..) (" + s2_si + ")";
                    return false;
                }
                if (Str.starts_with_b(now_kind_s, "STOP")) {
                    Str.err_s = "bad (data name STOP.. !..) (" + s2_si + ")";
                    return false;
                }
                level = level_text;
                break;
            }
            // Any other name leaves level at 0 or 1 for the search below.
            break;
        }
        // Unresolved names are searched in data_a, then set_a, then work_a; the first list holding
        // the name wins, and a miss in all three is an error.
        if (level_search >= level) {
            if (set_data_data_b(key_s, data_a)) {
                level = level_found;
            } else {
                if (set_data_data_b(key_s, set_a)) {
                    level = level_found;
                } else {
                    if (set_data_data_b(key_s, work_a)) {
                        level = level_found;
                    } else {
                        return set_data_err_b(s2_si);
                    }
                }
            }
        }
        // A search hit copies the item, value and type from the set_data_data_* fields and moves
        // straight to level_value.
        if (level_found >= level) {
            data_n = set_data_data_n;
            value_s = set_data_data_s;
            type_c_ni.c = set_data_type_c;
            level = level_value;
        }
        // A looked-up item supplies its data and the first character of type1_s, or a blank type
        // when type1_s is empty.
        if (level_item >= level) {
            value_s = "" + data_n.data_s;
            type_c_ni.c = (1 <= Str.length(data_n.type1_s) ? Str.get_c(data_n.type1_s, 0) : ' ');
            level = level_value;
        }
        // Number results are typed '+', replacing any type set earlier.
        if (level_number >= level) {
            type_c_ni.c = '+';
        }
        // Text and number results keep no item, so only the suffixes that work on the value itself
        // apply to them.
        if (level_text >= level) {
            data_n = null;
        }
        // Literals (level 8) skip this stage; every other result gets the optional cut first and
        // the suffix after it, so NAME@LENGTH[2;3] measures the cut value.
        if (level_value >= level) {
            // start -1 means no bracket part, so the value is copied unchanged.
            if (start_ni.i == -1) {
                s_ni.s = "" + value_s;
            } else {
                s_ni.s = Str.set_unicode_s(value_s, start_ni.i, length_ni.i, unicode_i);
            }
            // Suffixes that work on the value itself come first; they set the type to '+' for
            // counts and to blank for text.
            if (!Str.equal_b(suffix_s, "")) {
                if (Str.equal_b(suffix_s, "@COUNT")) {
                    s_ni.s = "" + Str.unicode_length(s_ni.s);
                    type_c_ni.c = '+';
                } else {
                    if (Str.equal_b(suffix_s, "@FORM_LENGTH")) {
                        s_ni.s = "" + Str.form_length(s_ni.s);
                        type_c_ni.c = '+';
                    } else {
                        if (Str.equal_b(suffix_s, "@LENGTH")) {
                            s_ni.s = "" + Str.length(s_ni.s);
                            type_c_ni.c = '+';
                        } else {
                            if (Str.equal_b(suffix_s, "@LOWER")) {
                                s_ni.s = "" + Str.lower_s(s_ni.s);
                                type_c_ni.c = ' ';
                            } else {
                                if (Str.equal_b(suffix_s, "@UPPER")) {
                                    s_ni.s = "" + Str.upper_s(s_ni.s);
                                    type_c_ni.c = ' ';
                                } else {
                                    if (Str.equal_b(suffix_s, "@ARG")) {
                                        s_ni.s = Str.arg_set_s(s_ni.s);
                                        type_c_ni.c = ' ';
                                    } else {
                                        if (Str.equal_b(suffix_s, "@CODE")) {
                                            // @CODE gives Str.kind_code of the first character, or
                                            // '1' for an empty value.
                                            s_ni.s = !Str.equal_b(s_ni.s, "") ? "" + Str.kind_code(Str.get_c(s_ni.s, 0)) : "1";
                                            type_c_ni.c = '+';
                                        } else {
                                            if (Str.equal_b(suffix_s, "@CODE39")) {
                                                s_ni.s = Str.code39_s(s_ni.s);
                                                type_c_ni.c = ' ';
                                            } else {
                                                if (Str.equal_b(suffix_s, "@DATE_GOOD")) {
                                                    s_ni.s = Str.date_good_s(s_ni.s, 0);
                                                    type_c_ni.c = ' ';
                                                } else {
                                                    if (Str.equal_b(suffix_s, "@DATETIME")) {
                                                        s_ni.s = Str.date_time_edit_s(s_ni.s, 2);
                                                        type_c_ni.c = ' ';
                                                    } else {
                                                        if (Str.equal_b(suffix_s, "@DATETIME_GOOD")) {
                                                            s_ni.s = Str.date_time_good_s(s_ni.s);
                                                            type_c_ni.c = ' ';
                                                        } else {
                                                            if (Str.equal_b(suffix_s, "@DIGIT11")) {
                                                                s_ni.s = Str.digit11_s(s_ni.s);
                                                                type_c_ni.c = ' ';
                                                            } else {
                                                                if (Str.equal_b(suffix_s, "@EDIT_ERROR")) {
                                                                    ProgramMeta.edit_b(s_ni, s_ni.s);
                                                                    type_c_ni.c = ' ';
                                                                } else {
                                                                    if (Str.equal_b(suffix_s, "@FULL_SIZE")) {
                                                                        s_ni.s = Str.full_size_s(s_ni.s);
                                                                        type_c_ni.c = ' ';
                                                                    } else {
                                                                        if (Str.equal_b(suffix_s, "@JAN")) {
                                                                            s_ni.s = Str.jan_s(s_ni.s);
                                                                            type_c_ni.c = ' ';
                                                                        } else {
                                                                            if (Str.equal_b(suffix_s, "@NEXT")) {
                                                                                s_ni.s = Str.next_s(s_ni.s);
                                                                                type_c_ni.c = ' ';
                                                                            } else {
                                                                                // @SPACE turns each character below a space, such as
                                                                                // a tab, into a space and leaves the type as it was.
                                                                                if (Str.equal_b(suffix_s, "@SPACE")) {
                                                                                    string source_s = s_ni.s;
                                                                                    s_ni.s = "";
                                                                                    i = 0;
                                                                                    while (i < Str.length(source_s)) {
                                                                                        s_ni.s = "" + s_ni.s + (' ' <= Str.get_c(source_s, i) ? Str.get_c(source_s, i) : ' ');
                                                                                        i++;
                                                                                    }
                                                                                } else {
                                                                                    if (Str.equal_b(suffix_s, "@SPACE_ERASE")) {
                                                                                        s_ni.s = Str.replace_s(s_ni.s, " ", "");
                                                                                        type_c_ni.c = ' ';
                                                                                    } else {
                                                                                        if (Str.equal_b(suffix_s, "@TRIM")) {
                                                                                            s_ni.s = Str.trim_s(s_ni.s);
                                                                                            type_c_ni.c = ' ';
                                                                                        } else {
                                                                                            if (Str.equal_b(suffix_s, "@URL_DECODE")) {
                                                                                                s_ni.s = Str.url_decode_s(s_ni.s, url_encode_decode_s);
                                                                                                type_c_ni.c = ' ';
                                                                                            } else {
                                                                                                if (Str.equal_b(suffix_s, "@URL_ENCODE")) {
                                                                                                    s_ni.s = Str.url_encode_s(s_ni.s, url_encode_decode_s);
                                                                                                    type_c_ni.c = ' ';
                                                                                                } else {
                                                                                                    // The remaining suffixes read fields of data_n and
                                                                                                    // so need an item; text and number results fail here
                                                                                                    // through set_data_err2_b.
                                                                                                    if (data_n == null) {
                                                                                                        return set_data_err2_b(suffix_s);
                                                                                                    }
                                                                                                    if (Str.equal_b(suffix_s, "@LENGTH0")) {
                                                                                                        s_ni.s = "" + data_n.length0;
                                                                                                        type_c_ni.c = '+';
                                                                                                    } else {
                                                                                                        if (Str.equal_b(suffix_s, "@LENGTH1")) {
                                                                                                            s_ni.s = "" + data_n.length1;
                                                                                                            type_c_ni.c = '+';
                                                                                                        } else {
                                                                                                            if (Str.equal_b(suffix_s, "@LENGTH2")) {
                                                                                                                s_ni.s = "" + data_n.length2;
                                                                                                                type_c_ni.c = '+';
                                                                                                            } else {
                                                                                                                if (Str.equal_b(suffix_s, "@MARK1")) {
                                                                                                                    s_ni.s = "" + data_n.mark1_c;
                                                                                                                    type_c_ni.c = ' ';
                                                                                                                } else {
                                                                                                                    if (Str.equal_b(suffix_s, "@MARK2")) {
                                                                                                                        s_ni.s = "" + data_n.mark2_c;
                                                                                                                        type_c_ni.c = ' ';
                                                                                                                    } else {
                                                                                                                        if (Str.equal_b(suffix_s, "@MARK3")) {
                                                                                                                            s_ni.s = data_n.mark3_s;
                                                                                                                            type_c_ni.c = ' ';
                                                                                                                        } else {
                                                                                                                            if (Str.equal_b(suffix_s, "@MARK4")) {
                                                                                                                                s_ni.s = data_n.mark4_s;
                                                                                                                                type_c_ni.c = ' ';
                                                                                                                            } else {
                                                                                                                                // @OLD gives data_save_s and keeps the item's own
                                                                                                                                // type, unlike the other item suffixes, which set a
                                                                                                                                // blank or '+' type.
                                                                                                                                if (Str.equal_b(suffix_s, "@OLD")) {
                                                                                                                                    s_ni.s = data_n.data_save_s;
                                                                                                                                    type_c_ni.c = (1 <= Str.length(data_n.type1_s) ? Str.get_c(data_n.type1_s, 0) : ' ');
                                                                                                                                } else {
                                                                                                                                    if (Str.equal_b(suffix_s, "@SELECT")) {
                                                                                                                                        s_ni.s = data_n.select_s;
                                                                                                                                        type_c_ni.c = ' ';
                                                                                                                                    } else {
                                                                                                                                        if (Str.equal_b(suffix_s, "@TITLE")) {
                                                                                                                                            s_ni.s = data_n.title_s;
                                                                                                                                            type_c_ni.c = ' ';
                                                                                                                                        } else {
                                                                                                                                            if (Str.equal_b(suffix_s, "@TYPE1")) {
                                                                                                                                                s_ni.s = data_n.type1_s;
                                                                                                                                                type_c_ni.c = ' ';
                                                                                                                                            } else {
                                                                                                                                                if (Str.equal_b(suffix_s, "@TYPE2")) {
                                                                                                                                                    s_ni.s = "" + data_n.type2_c;
                                                                                                                                                    type_c_ni.c = ' ';
                                                                                                                                                } else {
                                                                                                                                                    if (Str.equal_b(suffix_s, "@WHERE")) {
                                                                                                                                                        s_ni.s = data_n.where_s;
                                                                                                                                                        type_c_ni.c = ' ';
                                                                                                                                                    } else {
                                                                                                                                                        // An unknown suffix is an error through
                                                                                                                                                        // set_data_err2_b.
                                                                                                                                                        return set_data_err2_b(suffix_s);
                                                                                                                                                    }
                                                                                                                                                }
                                                                                                                                            }
                                                                                                                                        }
                                                                                                                                    }
                                                                                                                                }
                                                                                                                            }
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        // Reached by every path that succeeds, including literals whose value was set before the
        // cascade.
        return true;
    }
}
