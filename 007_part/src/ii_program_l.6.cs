/*
 * Resolves a data-name expression into its text value and a one-character type code. The lookup
 * runs in a fixed order: quoted literals, an optional [pos;len] suffix, number forms, reserved
 * underscore names and call forms, prefixed lookups (^ @ & $ # !) and finally plain names in
 * data_a, set_a and work_a. A ladder of kinds lets each early result fall through only the
 * conversion steps it still needs. Several names read or update fields that persist between calls,
 * such as where_and_s, order_by_s, group_by_s, cube_rollup_s, continue_s and o_into_s, so the
 * order in which a statement resolves them matters.
 */
using System;

public partial class ii_program_l
{
    /// <summary>
    /// Returns false on error, usually after setting CoreUtil.err_s directly or through
    /// set_data_err_b. On success s_ni.s holds the value and type_c_ni.c the type code: '+' for
    /// numbers produced here, ' ' for plain text, or the first type1_s letter of a data item. s1_si
    /// and s2_si are joined to form the name, and s2_si alone appears in most error text. sw_ii ==
    /// 1 makes an unknown #name an error instead of an empty string.
    /// </summary>
    private bool get_data_b(ValueHolder s_ni, ValueHolder type_c_ni, string s1_si, string s2_si, int sw_ii)
    {
        // The two parts are concatenated before any parsing, so a prefix in s1_si and a name in
        // s2_si are handled exactly like one string.
        string str1_s = s1_si + s2_si;
        // Both outputs are reset first, so every return path leaves empty text and a blank type
        // unless a branch sets them.
        s_ni.s = "";
        type_c_ni.c = ' ';
        ii_data_l data_n = new ii_data_l();
        ValueHolder i_i = new ValueHolder();
        ValueHolder j_i = new ValueHolder();
        // i_i and j_i stay -1 unless a [pos] or [pos;len] suffix is parsed. An i_i.i of -1 later
        // means the value is returned whole instead of passing through CoreUtil.set_unicode_s.
        i_i.i = -1;
        j_i.i = -1;
        int i = 0,
            amp_i = 0,
            kind_i = (int)TEXT_KIND.UNICODE;
        string unicode_s = "",
               str_s = "";
        string s_name_s;

        // left_ni is the scan position, right_ni receives scanned words and later expanded texts,
        // and right_i_ni receives the delimiter or a type letter; different branches below reuse
        // all three.
        ValueHolder left_ni = new ValueHolder();
        ValueHolder right_ni = new ValueHolder();
        ValueHolder right_i_ni = new ValueHolder();
        data_n = new ii_data_l();
        string s_equal_s = " LIKE ";
        string s_amp_s = "'";
        string amp_s = "";
        string amp2_s = "";
        int data_kind_i = -5;
        string and_s = "";
        string data_value_s = "";
        string lr_s = "";
        string equal_s = "";

        // The kinds form a ladder for the tail of the method, where each step runs when type_i is
        // at or below its kind. KIND_NAME gets a list lookup, KIND_DATA and KIND_COMMON copy an
        // item's value and type, KIND_SQL_COLUMN forces '+', KIND_STR drops data_n, and everything
        // up to KIND_VALUE gets the position and @ modifier. KIND_NUMBER sits above all of them
        // and skips the tail.
        const int KIND_NONE = 0;
        const int KIND_JOB = 1;
        const int KIND_NAME = 2;
        const int KIND_DATA = 3;
        const int KIND_COMMON = 4;
        const int KIND_SQL_COLUMN = 5;
        const int KIND_STR = 6;
        const int KIND_VALUE = 7;
        const int KIND_NUMBER = 8;
        int type_i = KIND_NONE;

        // An empty expression resolves to an empty string and succeeds.
        if (CoreUtil.equal_b(str1_s, ""))
        {
            s_ni.s = "";
            return true;
        }
        // A name wrapped in single quotes is a literal: the outer quotes are dropped and each
        // doubled quote becomes one, so 'it''s' gives it's. The length check of at least two
        // characters keeps a lone quote from being taken as a pair.
        if (1 < CoreUtil.length(str1_s) && '\'' == CoreUtil.get_c(str1_s, 0) && '\'' == CoreUtil.get_c(str1_s, CoreUtil.length(str1_s) - 1))
        {
            s_ni.s = CoreUtil.replace_s(
                   CoreUtil.substring_s(str1_s, 1, CoreUtil.length(str1_s) - 2), "''", "'");
            return true;
        }

        // s_name_s is the trimmed, upper-cased name used for all matching below. str1_s keeps the
        // original case for literals and for the number tests.
        s_name_s = CoreUtil.trim_s(CoreUtil.upper_s(str1_s));
        // A '[' after at least one character starts a position suffix such as NAME[3] or
        // NAME[3;2]. A '[' at index 0, or no '[' at all, leaves the name as it is.
        left_ni.i = CoreUtil.index(str1_s, '[');
        if (0 < left_ni.i)
        {
            // This while (true) runs once and exists only to give break exits, the same pattern as
            // the later loops.
            while (true)
            {
                // The name becomes the text before '[', and left_ni is then moved just past the
                // bracket for CoreUtil.word_b.
                s_name_s = CoreUtil.upper_s(CoreUtil.trim_s(CoreUtil.substring_s(str1_s, 0, left_ni.i)));
                left_ni.i++;

                // When only blanks precede '[', the bracket is not treated as a suffix and the
                // whole text is matched as a name again.
                if (CoreUtil.equal_b(s_name_s, ""))
                {
                    s_name_s = CoreUtil.trim_s(CoreUtil.upper_s(str1_s));
                    left_ni.i = 0;
                    break;
                }
                // word_b reads the first position up to ';' or ']' into right_ni.s. The code then
                // tests right_i_ni.c for ';' to learn which delimiter ended the word.
                if (!CoreUtil.word_b(right_ni, left_ni, right_i_ni, str1_s, ";]", 1)) return false;

                if (';' == right_i_ni.c)
                {
                    // After ';', characters below blank are skipped. A second ';' immediately
                    // after the first switches the text kind to SJIS, so NAME[2;;4] is measured in
                    // that kind.
                    while (true)
                    {
                        if (CoreUtil.length(str1_s) > left_ni.i && ' ' > CoreUtil.get_c(str1_s, left_ni.i)) left_ni.i++;
                        else break;
                    }
                    if (CoreUtil.length(str1_s) > left_ni.i && ';' == CoreUtil.get_c(str1_s, left_ni.i))
                    {
                        kind_i = (int)TEXT_KIND.SJIS;
                        left_ni.i++;
                    }
                }

                // compute_b turns the position text into i_i.i. A result of 0 is rejected because
                // positions start at 1.
                if (!compute_b(i_i, right_ni.s)) return false;
                if (0 == i_i.i)
                {
                    CoreUtil.err_s = "bad (position) (" + right_ni.s + ") ";
                    return false;
                }
                // With ';' the second number, read up to ']', becomes j_i.i; without it j_i stays
                // -1.
                if (';' == right_i_ni.c)
                {
                    if (!CoreUtil.word_b(right_ni, left_ni, right_i_ni, str1_s, "]", 1)) return false;

                    if (!compute_b(j_i, right_ni.s)) return false;
                }
                // KIND_JOB marks a parsed suffix. It keeps the name eligible for the lookup loop
                // but skips the number tests below.
                type_i = KIND_JOB;
                break;
            }
        }

        // Only names without a suffix are tried as numbers. A match returns the original-case text
        // unchanged, with type '-' and KIND_NUMBER, which bypasses the tail steps.
        if (KIND_NONE == type_i)
        {
            int NUMBER_LEN_I = 0;
            while (true)
            {
                // The converted value is not kept. Success is read from CoreUtil.return_b after
                // each call.
                CoreUtil.to_decimal_d(str1_s, '-', CoreUtil.decimal_d(0), 0);
                if (CoreUtil.return_b)
                {
                    s_ni.s = str1_s;
                    type_c_ni.c = '-';
                    type_i = KIND_NUMBER;
                    break;
                }
                // Text that fails the decimal test gets a second chance as a double, with the same
                // outcome on success.
                CoreUtil.to_double_o(str1_s, 0, 0);
                if (CoreUtil.return_b)
                {
                    s_ni.s = str1_s;
                    type_c_ni.c = '-';
                    type_i = KIND_NUMBER;
                    break;
                }
                unicode_s = CoreUtil.upper_s(str1_s);
                // A 0X hex literal of one to four digits becomes a single character with that
                // code: 0X41 accumulates 4*16+1 = 65 and yields character 65. Digits are read
                // until the first non-hex character, so 0X4G gives code 4. type_c_ni.c stays blank
                // here.
                if (CoreUtil.starts_with_b(unicode_s, "0X") &&
                    3 <= CoreUtil.length(unicode_s) && 6 >= CoreUtil.length(unicode_s))
                {
                    for (i = 2; CoreUtil.length(unicode_s) > i; i++)
                    {
                        if (-1 == CoreUtil.hex(CoreUtil.get_c(unicode_s, i))) break;
                        NUMBER_LEN_I = NUMBER_LEN_I * 16 + CoreUtil.hex(CoreUtil.get_c(unicode_s, i));
                    }
                    s_ni.s = CoreUtil.to_string_s((char)NUMBER_LEN_I);
                    type_i = KIND_NUMBER;
                    break;
                }
                // Text that matches none of these leaves type_i at KIND_NONE and goes on to name
                // lookup.
                break;
            }
        }
        // This loop also runs once. Each branch that resolves the name sets type_i above KIND_JOB
        // and breaks. Falling out with KIND_NONE, KIND_JOB or KIND_NAME sends the name to the list
        // lookup after the loop.
        while (KIND_JOB >= type_i)
        {
            // An '@' after the first character splits off a modifier such as @COUNT or @LENGTH0
            // into str_s, which is applied to the resolved value at the end. Names of two
            // characters or fewer are never split, and because the search starts at index 1, a
            // leading '@' is left for the @-name lookup.
            if (CoreUtil.length(s_name_s) > 2)
            {
                if (-1 != (i = CoreUtil.index(s_name_s, '@', 1)))
                {
                    str_s = CoreUtil.upper_s(CoreUtil.substring_s(s_name_s, i));
                    s_name_s = CoreUtil.upper_s(CoreUtil.substring_s(s_name_s, 0, i));
                }
            }
            // Names starting with '_' are reserved. The switch handles fixed names first, then
            // call forms and numbered families are tried in a fixed order, so a name resolved by
            // an exact case never reaches the prefix tests.
            if (CoreUtil.starts_with_b(s_name_s, "_"))
            {
                // Each case sets unicode_s and a kind. KIND_STR keeps type_c_ni.c as it is,
                // normally blank, while KIND_SQL_COLUMN later forces the numeric type '+'. The
                // default leaves type_i unchanged for the checks after the switch.
                switch (s_name_s)
                {
                    // Single-character names supply literal characters, including $, # and @,
                    // which would otherwise be taken as name prefixes here. _L, _R, _Q, _S, _TILDE
                    // and _YEN further down do the same for other symbols.
                    case "_": unicode_s = " "; type_i = KIND_STR; break;
                    case "_$": unicode_s = "$"; type_i = KIND_STR; break;
                    case "_#": unicode_s = "#"; type_i = KIND_STR; break;
                    case "_A": unicode_s = "@"; type_i = KIND_STR; break;
                    // _AND_SPACE wraps and_space_s as an extra AND(...) condition, or gives
                    // nothing when that field is empty.
                    case "_AND_SPACE": unicode_s = CoreUtil.equal_b(and_space_s, "") ? "" :
                        " AND(" + and_space_s + ")"; type_i = KIND_STR; break;
                    case "_ARG": unicode_s = arg_s; type_i = KIND_STR; break;
                    case "_C": unicode_s = DatabaseHelper.db_n.c_s; type_i = KIND_STR; break;
                    case "_CGI_INFO": unicode_s = CoreUtil.cgi_info_s; type_i = KIND_STR; break;
                    case "_CGI_INFO_BEGIN": unicode_s = CoreUtil.cgi_info_begin_s; type_i = KIND_STR; break;
                    case "_CGI_INFO_JOB": unicode_s = CoreUtil.cgi_info_job_s; type_i = KIND_STR; break;
                    case "_CGI_INFO_END": unicode_s = CoreUtil.cgi_info_end_s; type_i = KIND_STR; break;
                    case "_CHECK_TYPE": unicode_s = DatabaseHelper.db_n.CHECK_TYPE_S; type_i = KIND_STR; break;
                    case "_CHECK1_TYPE": unicode_s = DatabaseHelper.db_n.CHECK_TYPE_S; type_i = KIND_STR; break;
                    case "_CHECK2_TYPE1":
                        unicode_s = CoreUtil.CHECK2_TYPE1_CHAR_S + "," +
                                    CoreUtil.CHECK2_TYPE1_NCHAR_S + "," +
                                    CoreUtil.CHECK2_TYPE1_DECIMAL_S + "," +
                                    CoreUtil.CHECK2_TYPE1_DATETIME_S + "," +
                                    CoreUtil.CHECK2_TYPE1_FLOAT_S;
                        type_i = KIND_STR; break;
                    case "_CHECK2_TYPE1_CHAR": unicode_s = CoreUtil.CHECK2_TYPE1_CHAR_S; type_i = KIND_STR; break;
                    case "_CHECK2_TYPE1_NCHAR": unicode_s = CoreUtil.CHECK2_TYPE1_NCHAR_S; type_i = KIND_STR; break;
                    case "_CHECK2_TYPE1_DECIMAL": unicode_s = CoreUtil.CHECK2_TYPE1_DECIMAL_S; type_i = KIND_STR; break;
                    case "_CHECK2_TYPE1_FLOAT": unicode_s = CoreUtil.CHECK2_TYPE1_FLOAT_S; type_i = KIND_STR; break;
                    case "_CHECK2_TYPE1_DATETIME": unicode_s = CoreUtil.CHECK2_TYPE1_DATETIME_S; type_i = KIND_STR; break;
                    case "_CHECK2_TYPE1_INT": unicode_s = CoreUtil.CHECK2_TYPE1_INT_S; type_i = KIND_STR; break;
                    case "_CHECK2_TYPE2_CHAR": unicode_s = CoreUtil.CHECK2_TYPE2_CHAR_S; type_i = KIND_STR; break;
                    case "_CHECK2_TYPE2_NCHAR": unicode_s = CoreUtil.CHECK2_TYPE2_NCHAR_S; type_i = KIND_STR; break;
                    case "_CHECK2_TYPE2_DECIMAL": unicode_s = CoreUtil.CHECK2_TYPE2_DECIMAL_S; type_i = KIND_STR; break;
                    // _CL, _(C and _C( share cl_s, and _CR, _)C and _C) share cr_s. Together with
                    // _C (c_s), these are the same texts that _CONCAT uses.
                    case "_(C": case "_C(": case "_CL": unicode_s = DatabaseHelper.db_n.cl_s; type_i = KIND_STR; break;
                    case "_CODE": unicode_s = code_s; type_i = KIND_STR; break;
                    case "_CODE39": unicode_s = code39_s; type_i = KIND_STR; break;
                    case "_COMPUTER": unicode_s = CoreUtil.replace_s(CoreUtil.upper_s(CoreUtil.machine_name_s()), '-', '_'); type_i = KIND_STR; break;
                    case "_COMPUTER_NAME": unicode_s = CoreUtil.upper_s(CoreUtil.machine_name_s()); type_i = KIND_STR; break;
                    // _COUNTER reads element 0 of CoreUtil.common_a. It also copies the first
                    // letter of that element's type1_s into the type output, which KIND_STR then
                    // leaves in place.
                    case "_COUNTER": unicode_s = ((ii_data_l)(CoreUtil.get_n(CoreUtil.common_a, 0))).data_s;
                        type_c_ni.c = CoreUtil.get_c(((ii_data_l)(
                            CoreUtil.get_n(CoreUtil.common_a, 0))).type1_s, 0);
                        type_i = KIND_STR; break;
                    case "_)C": case "_C)": case "_CR": unicode_s = DatabaseHelper.db_n.cr_s; type_i = KIND_STR; break;
                    case "_CURSOR_BEGIN": unicode_s = DatabaseHelper.db_n.cursor_begin9_s; type_i = KIND_STR; break;
                    case "_CURSOR_CURSOR": unicode_s = DatabaseHelper.db_n.cursor_cursor_s; type_i = KIND_STR; break;
                    case "_CURSOR_END": unicode_s = DatabaseHelper.db_n.cursor_end0_s; type_i = KIND_STR; break;
                    case "_CURSOR_FETCH": unicode_s = DatabaseHelper.db_n.cursor_fetch_s; type_i = KIND_STR; break;
                    case "_CURSOR_LOOP": unicode_s = DatabaseHelper.db_n.cursor_loop_s; type_i = KIND_STR; break;
                    case "_CURSOR_START": unicode_s = DatabaseHelper.db_n.cursor_start_s; type_i = KIND_STR; break;
                    case "_CURSOR_STOP": unicode_s = DatabaseHelper.db_n.cursor_stop_s; type_i = KIND_STR; break;
                    case "_D": unicode_s = DatabaseHelper.db_n.d_s; type_i = KIND_STR; break;
                    // _DATA uses the current item now_n, and KIND_COMMON makes the tail return its
                    // data_s and type letter. When now_kind_b is false, the name is reported
                    // through set_data_err_b.
                    case "_DATA":
                        if (!now_kind_b())
                        {
                            return set_data_err_b(s2_si);
                        }
                        data_n = now_n;
                        type_i = KIND_COMMON;
                        break;
                    // These counts subtract 1 because element 0 of data_a is not a numbered item.
                    // _NAMEn, _SELECTn, _LEFTn and _n below accept only 1 to count-1, and _START
                    // reads element 0 directly.
                    case "_GROUP_COUNT": case "_LEFT_COUNT": case "_SELECT_COUNT": case "_DATA_COUNT":
                        unicode_s = CoreUtil.to_string_s(CoreUtil.count(data_a) - 1);
                        type_i = KIND_SQL_COLUMN;
                        break;
                    case "_DATA_ALL": unicode_s = data_all_s; type_i = KIND_STR; break;
                    case "_DATA_ALL_SQL": unicode_s = data_all_sql_s; type_i = KIND_STR; break;
                    case "_DATE": unicode_s = date_s; type_i = KIND_STR; break;
                    case "_DATE_GOOD": unicode_s = date_good_s; type_i = KIND_STR; break;
                    case "_DATETIME": unicode_s = date_time_s; type_i = KIND_STR; break;
                    case "_DATETIME_GOOD": unicode_s = date_time_good_s; type_i = KIND_STR; break;
                    case "_DIGIT11": unicode_s = digit11_s; type_i = KIND_STR; break;
                    case "_DB": unicode_s = CoreUtil.to_string_s(CoreUtil.db_c); type_i = KIND_STR; break;
                    case "_DB_ERROR": unicode_s = CoreUtil.db_error_s; type_i = KIND_STR; break;
                    // For db_c 'D' the header is just the first letter of CoreUtil.real_test_s.
                    // Otherwise it is I, a separator, system_s, a separator and that letter, where
                    // the separator is '_' for db_c 'I' and db_n.user_sep_s for other letters.
                    // db_c 'P' then lower-cases the result.
                    case "_DB_HEADER": unicode_s = ('D' == CoreUtil.db_c ? "" : "I" +
                                ('I' == CoreUtil.db_c ? "_" : DatabaseHelper.db_n.user_sep_s) +
                                CoreUtil.system_s + ('I' == CoreUtil.db_c ? "_" : DatabaseHelper.db_n.user_sep_s)) +
                                CoreUtil.substring_s(CoreUtil.real_test_s, 0, 1);
                        if ('P' == CoreUtil.db_c) unicode_s = CoreUtil.lower_s(unicode_s);
                        type_i = KIND_STR; break;
                    case "_DB_I_ERROR": unicode_s = CoreUtil.db_i_error_s; type_i = KIND_STR; break;
                    case "_DB_SOFT": unicode_s = CoreUtil.db_soft_s; type_i = KIND_STR; break;
                    case "_DRIVES": unicode_s = CoreUtil.drives_s(); type_i = KIND_STR; break;
                    case "_E": unicode_s = DatabaseHelper.db_n.e_s; type_i = KIND_STR; break;
                    case "_EC": unicode_s = DatabaseHelper.db_n.ec_s; type_i = KIND_STR; break;
                    case "_EDIT": unicode_s = edit_s; type_i = KIND_STR; break;
                    case "_EDIT_ERROR": unicode_s = edit_error_s; type_i = KIND_STR; break;
                    case "_ENVIRONMENT": unicode_s = environment_s; type_i = KIND_STR; break;
                    case "_ERROR": unicode_s = CoreUtil.err_s; type_i = KIND_STR; break;
                    case "_EXE_NAME": unicode_s = CoreUtil.exe_name_s; type_i = KIND_STR; break;
                    case "_EXE_OPTION": unicode_s = CoreUtil.exe_option_s; type_i = KIND_STR; break;
                    case "_EXE_PARAM": unicode_s = CoreUtil.exe_param_s; type_i = KIND_STR; break;
                    case "_EXE_PATH": unicode_s = CoreUtil.exe_path_s; type_i = KIND_STR; break;
                    case "_FIND_CHAR": unicode_s = find_char_s; type_i = KIND_SQL_COLUMN; break;
                    case "_FIND_CHAR_NOT": unicode_s = find_char_not_s; type_i = KIND_SQL_COLUMN; break;
                    case "_FIND_CHAR_LAST": unicode_s = find_char_last_s; type_i = KIND_SQL_COLUMN; break;
                    case "_FIND_CHAR_LAST_NOT": unicode_s = find_char_last_not_s; type_i = KIND_SQL_COLUMN; break;
                    case "_FIND_COUNT": unicode_s = find_count_s;type_i = KIND_SQL_COLUMN; break;
                    case "_FIND_REPEAT": unicode_s = find_repeat_s; type_i = KIND_SQL_COLUMN; break;
                    case "_FIND_STRING": unicode_s = find_string_s; type_i = KIND_SQL_COLUMN; break;
                    case "_FIND_STRING_NOT": unicode_s = find_string_not_s; type_i = KIND_SQL_COLUMN; break;
                    case "_FIND_STRING_LAST": unicode_s = find_string_last_s; type_i = KIND_SQL_COLUMN; break;
                    case "_FIND_STRING_LAST_NOT": unicode_s = find_string_last_not_s; type_i = KIND_SQL_COLUMN; break;
                    case "_FOR": unicode_s = DatabaseHelper.db_n.for_s; type_i = KIND_SQL_COLUMN; break;
                    case "_FROM": unicode_s = DatabaseHelper.db_n.from_s; type_i = KIND_SQL_COLUMN; break;
                    case "_PART": unicode_s = CoreUtil.part_s; type_i = KIND_STR; break;
                    case "_PI": unicode_s = "3.14159265358979"; type_i = KIND_SQL_COLUMN; break;
                    case "_SETUP": unicode_s = CoreUtil.setup_s; type_i = KIND_STR; break;
                    case "_SPACE": unicode_s = space_s; type_i = KIND_STR; break;
                    case "_SPACE_ERASE": unicode_s = space_erase_s; type_i = KIND_STR; break;
                    case "_SQL": unicode_s = CoreUtil.sql_s; type_i = KIND_STR; break;
                    case "_SQL_FILE": unicode_s = CoreUtil.job_s + CoreUtil.hh_s + CoreUtil.mm_s; type_i = KIND_STR; break;
                    case "_SQL_FILE_COUNT": unicode_s = CoreUtil.to_string_s(file_record_cnt); type_i = KIND_SQL_COLUMN; break;
                    case "_SQL_FILE_COLUMN": unicode_s = CoreUtil.to_string_s(file_column_cnt); type_i = KIND_SQL_COLUMN; break;
                    case "_SQL_OLD": unicode_s = CoreUtil.sql_old_s; type_i = KIND_STR; break;
                    case "_FONT": unicode_s = null == CoreUtil.font_org_s ? "" : CoreUtil.font_org_s; type_i = KIND_STR; break;
                    case "_FONT_SIZE": unicode_s = CoreUtil.to_string_s(DatabaseHelper.lang_font_org); type_i = KIND_SQL_COLUMN; break;
                    case "_FRAMEWORK": unicode_s = CoreUtil.to_string_s(CoreUtil.FRAMEWORK_C); type_i = KIND_STR; break;
                    case "_FROM_WORK": unicode_s = ""; type_i = KIND_SQL_COLUMN; break;
                    case "_FROM_COUNT": unicode_s = CoreUtil.to_string_s(CoreUtil.count(join_a)); type_i = KIND_SQL_COLUMN; break;
                    case "_FROM_DUAL": unicode_s = CoreUtil.replace_s(DatabaseHelper.db_n.from_dual_s,
                        "*", CoreUtil.system_s + CoreUtil.substring_s(CoreUtil.real_test_s, 0, 1)); type_i = KIND_STR; break;
                    case "_FULL_SIZE": unicode_s = full_size_s; type_i = KIND_STR; break;
                    case "_FUNC_BEGIN": unicode_s = DatabaseHelper.db_n.func_begin_s; type_i = KIND_STR; break;
                    case "_FUNC_END": unicode_s = DatabaseHelper.db_n.func_end_s; type_i = KIND_STR; break;
                    case "_FUNC_RETURNS": unicode_s = DatabaseHelper.db_n.func_returns_s; type_i = KIND_STR; break;
                    case "_HAVING": unicode_s = having_s; type_i = KIND_STR; break;
                    case "_HHMM": unicode_s = CoreUtil.hh_s + CoreUtil.mm_s; type_i = KIND_STR; break;
                    // The executable path is built from the bin path, the name without its
                    // underscore (ICHART or IPRINT), os_c, FRAMEWORK_C and .EXE.
                    case "_ICHART": case "_IPRINT": unicode_s = CoreUtil.get_bin_path_s() +
                                CoreUtil.substring_s(s_name_s, 1) + CoreUtil.os_c + CoreUtil.FRAMEWORK_C +
                                ".EXE"; type_i = KIND_STR; break;
                    case "_ICHART2": case "_IPRINT2": unicode_s = ""; type_i = KIND_STR; break;
                    case "_INP_OUT": unicode_s = CoreUtil.inp_out_s; type_i = KIND_STR; break;
                    case "_INPUT": unicode_s = CoreUtil.to_string_s(CoreUtil.input_c); type_i = KIND_STR; break;
                    // The position is made 1-based by adding 1 to keyboard_n.get_unicode().
                    case "_INPUT_POSITION": unicode_s = CoreUtil.to_string_s(keyboard_n.get_unicode() + 1); type_i = KIND_SQL_COLUMN; break;
                    case "_INSTANCE": unicode_s = CoreUtil.instance_s; type_i = KIND_STR; break;
                    case "_I": unicode_s = CoreUtil.get_bin_path_s(); type_i = KIND_STR; break;
                    case "_IDB_L": unicode_s = CoreUtil.lower_s("I_" + CoreUtil.system_s + "_" +
                                CoreUtil.real_test_s); type_i = KIND_STR; break;
                    case "_IV": unicode_s = CoreUtil.iv_s; type_i = KIND_STR; break;
                    case "_JAN": unicode_s = jan_s; type_i = KIND_STR; break;
                    case "_JOB": unicode_s = CoreUtil.job_s; type_i = KIND_STR; break;
                    case "_JOB_CGI": unicode_s = CoreUtil.job_cgi_s; type_i = KIND_STR; break;
                    case "_JOB_NAME": unicode_s = CoreUtil.job_name_s; type_i = KIND_STR; break;
                    case "_JOB_PART": unicode_s = job_part_s; type_i = KIND_STR; break;
                    case "_JOB_PERMISSION": unicode_s = job_permission_s; type_i = KIND_STR; break;
                    // _JSON gives the xml_json text of the last entry in json_a, or the text 0
                    // when the list is empty. _XML further down works the same way on xml_a.
                    case "_JSON": unicode_s = 0 == CoreUtil.count(json_a) ? "0" :
                                "" + ((ii_xml_json_l)(CoreUtil.get_n(json_a,
                                CoreUtil.count(json_a) - 1))).xml_json;
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SQL_PERMISSION": unicode_s = sql_permission_s; type_i = KIND_STR; break;
                    case "_L": unicode_s = "{"; type_i = KIND_STR; break;
                    case "_LANG": unicode_s = CoreUtil.lang_s; type_i = KIND_STR; break;
                    case "_LANG_SYSTEM": unicode_s = CoreUtil.lang_system_s; type_i = KIND_STR; break;
                    case "_CHECK2": case "_LIST_BOX_COMMENT": unicode_s = DatabaseHelper.listbox_n.comment_s; type_i = KIND_STR; break;
                    case "_LOCK1": unicode_s = DatabaseHelper.db_n.lock1_s; type_i = KIND_STR; break;
                    case "_LOCK2": unicode_s = DatabaseHelper.db_n.lock2_s; type_i = KIND_STR; break;
                    case "_LOGIN_ID": unicode_s = login_id_s; type_i = KIND_STR; break;
                    case "_LOGIN_ID_ADMIN": unicode_s = DatabaseHelper.db_n.admin_s; type_i = KIND_STR; break;
                    case "_LOWER": unicode_s = lower_s; type_i = KIND_STR; break;
                    // These cases call _pmx_s with the name, a real/test marker, an input/output
                    // marker, a permission and job_part_s. The _M forms pass an empty input/output
                    // marker. _M_REAL and _M_TEST read REAL or TEST from index 3 of the name, and
                    // the _MM_ forms read it from index 4.
                    case "_M": case "_MM": case "_MX": unicode_s = _pmx_s(s_name_s,
                                CoreUtil.real_test_s, "", job_permission_s, job_part_s); type_i = KIND_STR; break;
                    case "_M_REAL": case "_M_TEST": unicode_s = _pmx_s(s_name_s,
                                CoreUtil.substring_s(s_name_s, 3, 4), "", job_permission_s, job_part_s); type_i = KIND_STR; break;
                    case "_MM_REAL": case "_MM_TEST": unicode_s = _pmx_s(s_name_s,
                                CoreUtil.substring_s(s_name_s, 4, 4), "", job_permission_s, job_part_s); type_i = KIND_STR; break;
                    case "_MENU_KIND": unicode_s = CoreUtil.menu_kind_s; type_i = KIND_STR; break;
                    case "_MENU_PERMISSION": unicode_s = CoreUtil.menu_permission_s; type_i = KIND_STR; break;
                    case "_MENU_SECURITY": unicode_s = CoreUtil.menu_security_s; type_i = KIND_STR; break;
                    case "_N": unicode_s = DatabaseHelper.db_n.n_s; type_i = KIND_STR; break;
                    case "_NAME":
                        // _NAME resolves only when now_kind_b succeeds. Otherwise type_i stays low
                        // and the name reaches the _NAME prefix test below, which rejects it
                        // because no number follows.
                        if (now_kind_b())
                        {
                            unicode_s = now_n.name_s;
                            type_i = KIND_STR;
                        }
                        break;
                    case "_NAME_SQL":
                        // Any exception from the alias helper turns _NAME_SQL into an empty string
                        // instead of an error.
                        try
                        {
                            unicode_s = DatabaseHelper.set_alias_column_name_s(now_n.name_s);
                        }
                        catch (Exception)
                        {
                            unicode_s = "";
                        }
                        type_i = KIND_STR;
                        break;
                    case "_NEXT": unicode_s = next_s; type_i = KIND_STR; break;
                    case "_NEW_LINE": unicode_s = CoreUtil.new_line_s(); type_i = KIND_STR; break;
                    case "_NOW_DATE": unicode_s = DatabaseHelper.db_n.now_date_s; type_i = KIND_STR; break;
                    case "_NOW0": unicode_s = DatabaseHelper.db_n.now0_s; type_i = KIND_STR; break;
                    case "_NOW8": unicode_s = DatabaseHelper.db_n.now8_s; type_i = KIND_STR; break;
                    case "_NOW17": unicode_s = DatabaseHelper.db_n.now17_s; type_i = KIND_STR; break;
                    case "_O": unicode_s = o_o_s; type_i = KIND_STR; break;
                    // The insert/update forms without arguments all pass the full name to
                    // o_insert_update_s. The argument forms further down store their parameters in
                    // o_insert_update_sx before making the same call.
                    case "_O_INSERT": case "_O_INSERT2":
                    case "_O_UPDATE_ADD": case "_O_UPDATE_ADD2":
                    case "_O_UPDATE_CHANGE": case "_O_UPD_CHA":
                    case "_O_UPDATE_CHANGE2": case "_O_UPD_CHA2":
                        unicode_s = o_insert_update_s(s_name_s); type_i = KIND_STR; break;
                    case "_O_DATA": unicode_s = DatabaseHelper.db_n.o_data_s; type_i = KIND_STR; break;
                    case "_O_DATA_SQL": unicode_s = DatabaseHelper.db_n.o_data_sql_s; type_i = KIND_STR; break;
                    case "_O_DEFAULT": unicode_s = DatabaseHelper.db_n.o_default_s; type_i = KIND_STR; break;
                    case "_O_ELSE": unicode_s = DatabaseHelper.db_n.o_end_s + "  ELSE BEGIN "; type_i = KIND_STR; break;
                    case "_O_END": unicode_s = DatabaseHelper.db_n.o_end_s; type_i = KIND_STR; break;
                    case "_O_END_IF": unicode_s = DatabaseHelper.db_n.o_end_if_s; type_i = KIND_STR; break;
                    case "_O_EQUAL": unicode_s = DatabaseHelper.db_n.o_equal_s; type_i = KIND_STR; break;
                    case "_O_FD": unicode_s = DatabaseHelper.db_n.o_fd_s; type_i = KIND_STR; break;
                    case "_O_FROM": unicode_s = DatabaseHelper.db_n.o_from_s; type_i = KIND_STR; break;
                    case "_O_FS": unicode_s = DatabaseHelper.db_n.o_fs_s; type_i = KIND_STR; break;
                    case "_O_IF": unicode_s = DatabaseHelper.db_n.o_if_s; type_i = KIND_STR; break;
                    case "_O_IF_END": unicode_s = DatabaseHelper.db_n.o_end_s + " " +
                                DatabaseHelper.db_n.o_end_if_s; type_i = KIND_STR; break;
                    case "_O_IN1": unicode_s = DatabaseHelper.db_n.o_in1_s; type_i = KIND_STR; break;
                    case "_O_IN2": unicode_s = DatabaseHelper.db_n.o_in2_s; type_i = KIND_STR; break;
                    case "_O_INTO": unicode_s = o_into_s; type_i = KIND_STR; break;
                    case "_O_NEW": unicode_s = DatabaseHelper.db_n.o_new_s; type_i = KIND_STR; break;
                    case "_O_OLD": unicode_s = DatabaseHelper.db_n.o_old_s; type_i = KIND_STR; break;
                    case "_O_DECLARE": unicode_s = DatabaseHelper.db_n.o_declare_s; type_i = KIND_STR; break;
                    case "_O_SET": unicode_s = DatabaseHelper.db_n.o_set_s; type_i = KIND_STR; break;
                    case "_O_SQL": unicode_s = o_sql_s; type_i = KIND_STR; break;
                    case "_O_THEN": unicode_s = DatabaseHelper.db_n.o_then_s; type_i = KIND_STR; break;
                    case "_O_WD": unicode_s = DatabaseHelper.db_n.o_wd_s; type_i = KIND_STR; break;
                    // _O_WHERE adds the Z_CANCEL=' ' filter to o_where_s, while _O_WHERE2 returns
                    // o_where_s alone.
                    case "_O_WHERE": unicode_s = o_where_s + " AND Z_CANCEL=' '"; type_i = KIND_STR; break;
                    case "_O_WHERE2": unicode_s = o_where_s; type_i = KIND_STR; break;
                    case "_O_WS": unicode_s = DatabaseHelper.db_n.o_ws_s; type_i = KIND_STR; break;
                    case "_OBJECT_AS": unicode_s = DatabaseHelper.db_n.object_as_s; type_i = KIND_STR; break;
                    case "_OBJECT_BEGIN": unicode_s = DatabaseHelper.db_n.object_begin_s; type_i = KIND_STR; break;
                    case "_OBJECT_END": unicode_s = DatabaseHelper.db_n.object_end_s; type_i = KIND_STR; break;
                    case "_OBJECT_MAIN": unicode_s = DatabaseHelper.db_n.object_main_s; type_i = KIND_STR; break;
                    // A zero order_count falls back to the data item count, which excludes element
                    // 0 as above.
                    case "_ORDER_COUNT":
                        unicode_s = CoreUtil.to_string_s(0 == order_count ? CoreUtil.count(data_a) - 1 :
                            order_count); type_i = KIND_SQL_COLUMN; break;
                    case "_OS": unicode_s = CoreUtil.to_string_s(CoreUtil.os_c); type_i = KIND_STR; break;
                    case "_OS_DRIVE": unicode_s = CoreUtil.os_drive_s; type_i = KIND_STR; break;
                    case "_OS_VERSION": unicode_s = CoreUtil.os_ver_s; type_i = KIND_STR; break;
                    case "_P": unicode_s = CoreUtil.dir_s; type_i = KIND_STR; break;
                    // The result is two characters from offset 6 of pass_date_s, or empty when no
                    // pass date is held.
                    case "_PASS_DAY": unicode_s = CoreUtil.equal_b(DatabaseHelper.pass_date_s, "") ? "" :
                                CoreUtil.substring_s(DatabaseHelper.pass_date_s, 6, 2); type_i = KIND_STR; break;
                    case "_PASSWORD": unicode_s = CoreUtil.password_s; type_i = KIND_STR; break;
                    case "_PASSWORD64_CHECK": unicode_s = CoreUtil.password64_check_s; type_i = KIND_STR; break;
                    case "_PASSWORD_LINK": unicode_s = CoreUtil.password_s; type_i = KIND_STR; break;
                    case "_PAGE_SW": unicode_s = CoreUtil.page_sw_s; type_i = KIND_STR; break;
                    case "_PATH": unicode_s = CoreUtil.get_tmp_path_s(""); type_i = KIND_STR; break;
                    // These person values need sw_security_b. Before it is set, the lookup fails
                    // with a not ready error naming the requested name.
                    case "_PERMISSION":
                        if (!sw_security_b)
                        {
                            CoreUtil.err_s = "not ready (" + s_name_s + ")";
                            return false;
                        }
                        unicode_s = CoreUtil.person_permission_s;
                        type_i = KIND_STR;
                        break;
                    case "_PERSON":
                        if (!sw_security_b)
                        {
                            CoreUtil.err_s = "not ready (" + s_name_s + ")";
                            return false;
                        }
                        unicode_s = CoreUtil.person_s;
                        type_i = KIND_STR;
                        break;
                    case "_SECURITY":
                        if (!sw_security_b)
                        {
                            CoreUtil.err_s = "not ready (" + s_name_s + ")";
                            return false;
                        }
                        unicode_s = CoreUtil.person_security_s;
                        type_i = KIND_STR;
                        break;
                    case "_PERSON_NAME":
                        if (!sw_security_b)
                        {
                            CoreUtil.err_s = "not ready (" + s_name_s + ")";
                            return false;
                        }
                        unicode_s = CoreUtil.person_name_s;
                        type_i = KIND_STR;
                        break;
                    case "_PP": unicode_s = CoreUtil.menu_permission_s + CoreUtil.part_s; type_i = KIND_STR; break;
                    case "_PP1": unicode_s = CoreUtil.menu_permission_s; type_i = KIND_STR; break;
                    case "_PP2": unicode_s = CoreUtil.part_s; type_i = KIND_STR; break;
                    case "_PROC": unicode_s = DatabaseHelper.db_n.proc_s; type_i = KIND_STR; break;
                    case "_PROC_L": unicode_s = DatabaseHelper.db_n.proc_l_s; type_i = KIND_STR; break;
                    case "_PROC_R": unicode_s = DatabaseHelper.db_n.proc_r_s; type_i = KIND_STR; break;
                    // The two count arrays are read by slot: 0 for _SQL, 1 and 2 for _SQL1 and
                    // _SQL2, 3 for _PROGRAM_COUNT, 4 for _SQL_SET and 5 for _SQL_REPEAT.
                    case "_PROGRAM_COUNT": unicode_s = CoreUtil.to_string_s(sql_record_cnt_ix[3]);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_PROGRAM_DATA": unicode_s = program_name_data_s; type_i = KIND_STR; break;
                    case "_PROGRAM_KEY": unicode_s = program_name_key_s; type_i = KIND_STR; break;
                    case "_PROGRAM_NO": unicode_s = CoreUtil.to_string_s(CoreUtil.count(
                                DatabaseHelper.program_list_n.a)); type_i = KIND_SQL_COLUMN; break;
                    case "_Q": unicode_s = "?"; type_i = KIND_STR; break;
                    case "_R": unicode_s = "}"; type_i = KIND_STR; break;
                    case "_RAND()": unicode_s = DatabaseHelper.db_n.cast_oracle1_s + DatabaseHelper.db_n.rand_s +
                                DatabaseHelper.db_n.cast_oracle2_s; type_i = KIND_STR; break;
                    case "_RANDOM": unicode_s = DatabaseHelper.random_s(random_i); type_i = KIND_SQL_COLUMN; break;
                    case "_READ_DATA": unicode_s = program_read_data_s; type_i = KIND_STR; break;
                    case "_READ1_DATA": unicode_s = read_nx[0].read_data_s; type_i = KIND_STR; break;
                    case "_READ2_DATA": unicode_s = read_nx[1].read_data_s; type_i = KIND_STR; break;
                    case "_REAL_TEST": unicode_s = CoreUtil.real_test_s; type_i = KIND_STR; break;
                    case "_REAL_TEST_L": unicode_s = CoreUtil.lower_s(CoreUtil.real_test_s); type_i = KIND_STR; break;
                    case "_RECEIVE_LANG": unicode_s = CoreUtil.receive_lang_s; type_i = KIND_STR; break;
                    case "_RECEIVE_SYSTEM": unicode_s = CoreUtil.receive_system_s; type_i = KIND_STR; break;
                    case "_RECEIVE_JOB": unicode_s = CoreUtil.receive_job_s; type_i = KIND_STR; break;
                    case "_RECEIVE_PERSON": unicode_s = CoreUtil.receive_person_s; type_i = KIND_STR; break;
                    case "_RECEIVE_COMPUTER_NAME": unicode_s = CoreUtil.receive_computer_name_s; type_i = KIND_STR; break;
                    case "_RECEIVE": unicode_s = CoreUtil.receive_s; type_i = KIND_STR; break;
                    case "_RECEIVE_SW": unicode_s = CoreUtil.receive_sw_s; type_i = KIND_STR; break;
                    case "_REGISTRY": unicode_s = CoreUtil.registry_s; type_i = KIND_STR; break;
                    case "_REPEAT": unicode_s = DatabaseHelper.db_n.repeat_s; type_i = KIND_STR; break;
                    case "_S": unicode_s = "#"; type_i = KIND_STR; break;
                    case "_PERSON_ADMIN":
                        if (!sw_security_b)
                        {
                            CoreUtil.err_s = "not ready (" + s_name_s + ")";
                            return false;
                        }
                        // && binds tighter than ||. The security text is therefore returned for
                        // PERSON or ADMIN when the menu permission is ZZZZ or equals
                        // person_permission_s, or for GUEST with any permission; otherwise the
                        // result is empty. equal_b with several candidates is used as a match
                        // against any of them.
                        unicode_s = CoreUtil.equal_b(CoreUtil.person_security_s, "PERSON", "ADMIN") &&
                        CoreUtil.equal_b(CoreUtil.menu_permission_s, "ZZZZ", CoreUtil.person_permission_s) ||
                        CoreUtil.equal_b(CoreUtil.person_security_s, "GUEST") ?
                        CoreUtil.person_security_s : "";
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SERVER": unicode_s = CoreUtil.replace_s(CoreUtil.server_name_s, '-', '_');
                        type_i = KIND_STR; break;
                    case "_SERVER_NAME": unicode_s = CoreUtil.server_name_s; type_i = KIND_STR; break;
                    case "_SET": unicode_s = CoreUtil.set_s; type_i = KIND_STR; break;
                    case "_WHERE_COUNT": case "_SET_COUNT": unicode_s =
                                CoreUtil.to_string_s(CoreUtil.count(set_a) - 1);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SET1": unicode_s = DatabaseHelper.db_n.set1_s == null ?
                                "" : DatabaseHelper.db_n.set1_s; type_i = KIND_STR; break;
                    case "_SET2": unicode_s = DatabaseHelper.db_n.set2_s == null ?
                                "" : DatabaseHelper.db_n.set2_s; type_i = KIND_STR; break;
                    case "_SPLIT_COUNT":
                        unicode_s = CoreUtil.to_string_s(CoreUtil.split_count);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SPLIT_CHAR_COUNT":
                        unicode_s = CoreUtil.to_string_s(split_char_count);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SPLIT_FORM_COUNT":
                        unicode_s = CoreUtil.to_string_s(split_form_count);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SQL_1_UPDATE": unicode_s = CoreUtil.to_string_s(CoreUtil.db_record_cnt);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SQL_CHAR_SET": unicode_s = DatabaseHelper.db_n.sql_char_set_s;
                        type_i = KIND_STR; break;
                    case "_SQL_COUNT":
                        unicode_s = CoreUtil.to_string_s(sql_record_cnt_ix[0]);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SQL_COUNT_123":
                        unicode_s = CoreUtil.to_string_s(CoreUtil.sql_count_123);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SQL_COLUMN":
                        unicode_s = CoreUtil.to_string_s(sql_column_cnt_ix[0]);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SQL_DATETIME": unicode_s = DatabaseHelper.db_n.sql_date_time_s; type_i = KIND_STR; break;
                    case "_SQL_LENGTH": unicode_s = DatabaseHelper.db_n.sql_length_s; type_i = KIND_SQL_COLUMN; break;
                    case "_SQL_NCHAR": unicode_s = DatabaseHelper.db_n.sql_nchar_s; type_i = KIND_STR; break;
                    case "_SQL_NULL": unicode_s = DatabaseHelper.db_n.sql_null_s; type_i = KIND_STR; break;
                    case "_SQL_NVARCHAR": unicode_s = DatabaseHelper.db_n.sql_nvarchar_s; type_i = KIND_STR; break;
                    case "_SQL_REPEAT_COUNT": unicode_s = CoreUtil.to_string_s(sql_record_cnt_ix[5]);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SQL_REPEAT_COLUMN": unicode_s = CoreUtil.to_string_s(sql_column_cnt_ix[5]);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SQL_SET_COUNT": unicode_s = CoreUtil.to_string_s(sql_record_cnt_ix[4]);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SQL_SET_COLUMN": unicode_s = CoreUtil.to_string_s(sql_column_cnt_ix[4]);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SQL_VARCHAR": unicode_s = DatabaseHelper.db_n.sql_varchar_s; type_i = KIND_STR; break;
                    case "_SQL1_COUNT": unicode_s = CoreUtil.to_string_s(sql_record_cnt_ix[1]);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SQL1_COLUMN": unicode_s = CoreUtil.to_string_s(sql_column_cnt_ix[1]);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SQL2_COUNT": unicode_s = CoreUtil.to_string_s(sql_record_cnt_ix[2]);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_SQL2_COLUMN": unicode_s = CoreUtil.to_string_s(sql_column_cnt_ix[2]);
                        type_i = KIND_SQL_COLUMN; break;
                    // _START reads data_s of element 0 of data_a, the entry that the counts
                    // exclude.
                    case "_START": unicode_s = ((ii_data_l)(CoreUtil.get_n(data_a, 0))).data_s;
                        type_i = KIND_STR; break;
                    case "_STRING_0_9": unicode_s = "0123456789"; type_i = KIND_STR; break;
                    case "_STRING_A_Z": unicode_s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; type_i = KIND_STR; break;
                    case "_SUBSTR": unicode_s = DatabaseHelper.db_n.substr_s; type_i = KIND_STR; break;
                    case "_SYSTEM": unicode_s = CoreUtil.system_s; type_i = KIND_STR; break;
                    case "_SYSTEM_L": unicode_s = CoreUtil.lower_s(CoreUtil.system_s); type_i = KIND_STR; break;
                    case "_SYSTEM_NAME": unicode_s = CoreUtil.system_name_s; type_i = KIND_STR; break;
                    case "_T": unicode_s = table_alias_s; type_i = KIND_STR; break;
                    case "_TILDE": unicode_s = "~"; type_i = KIND_STR; break;
                    case "_TT": unicode_s = "~~"; type_i = KIND_STR; break;
                    // _TABLE fails through set_data_err_b when no table is set. Otherwise
                    // DatabaseHelper.edit_b expands table_s into right_ni, and that text becomes
                    // the value.
                    case "_TABLE":
                        if (CoreUtil.equal_b(table_s, ""))
                        {
                            return set_data_err_b(s2_si);
                        }
                        DatabaseHelper.edit_b(right_ni, table_s);
                        unicode_s = right_ni.s;
                        type_i = KIND_STR;
                        break;
                    case "_TIMEOUT_CONNECT": unicode_s = CoreUtil.to_string_s(CoreUtil.timeout_connect);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_TIMEOUT_SQL": unicode_s = CoreUtil.to_string_s(CoreUtil.timeout_sql);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_TMP": unicode_s = CoreUtil.get_tmp_path_s(CoreUtil.dir_s) == null ? "" :
                                CoreUtil.get_tmp_path_s(CoreUtil.dir_s); type_i = KIND_STR; break;
                    case "_TODAY": unicode_s = DatabaseHelper.sql_n.sql_date_s(); type_i = KIND_STR; break;
                    // The client-side stamps cut the formatted local time to its first 8 or 17
                    // characters, whereas _TODAY and _TODAY_TIME come from the SQL helper.
                    case "_TODAY_CLIENT": unicode_s = CoreUtil.substring_s(CoreUtil.date_time_s(
                                CoreUtil.date_time_now_s(), 0), 0, 8); type_i = KIND_STR; break;
                    case "_TODAY_TIME": unicode_s = DatabaseHelper.sql_n.sql_time_s(); type_i = KIND_STR; break;
                    case "_TODAY_TIME_CLIENT": unicode_s = CoreUtil.substring_s(
                                CoreUtil.date_time_s(CoreUtil.date_time_now_s(), 0), 0, 17); type_i = KIND_STR; break;
                    case "_TRIM": unicode_s = CoreUtil.trim_trim_s; type_i = KIND_STR; break;
                    case "_UPPER": unicode_s = upper_s; type_i = KIND_STR; break;
                    case "_URL": unicode_s = url_s; type_i = KIND_STR; break;
                    case "_URL_DECODE": unicode_s = url_decode_s; type_i = KIND_STR; break;
                    case "_URL_ENCODE": unicode_s = url_encode_s; type_i = KIND_STR; break;
                    case "_USER": unicode_s = CoreUtil.user_name_s(); type_i = KIND_STR; break;
                    case "_USER_DOMAIN": unicode_s = System.Environment.UserDomainName; type_i = KIND_STR; break;
                    case "_UTF8_GET": unicode_s = CoreUtil.to_string_s(DatabaseHelper.db_n.utf8_get);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_UTF8_SET": unicode_s = CoreUtil.to_string_s(DatabaseHelper.db_n.utf8_set);
                        type_i = KIND_SQL_COLUMN; break;
                    case "_VARIABLE": unicode_s = variable_s; type_i = KIND_STR; break;
                    case "_VERSION1": unicode_s = CoreUtil.to_string_s(ii_version_l.VERSION1); type_i = KIND_SQL_COLUMN; break;
                    case "_VERSION2": unicode_s = CoreUtil.to_string_s(ii_version_l.VERSION2); type_i = KIND_SQL_COLUMN; break;
                    case "_W": case "_WW": case "_WX": unicode_s = _pmx_s(s_name_s,
                                CoreUtil.real_test_s, CoreUtil.inp_out_s, job_permission_s, job_part_s); type_i = KIND_STR; break;
                    // The I/O character is read from index 3.
                    case "_W_I": case "_W_INP": case "_W_O": case "_W_OUT": unicode_s = _pmx_s(
                                s_name_s, CoreUtil.real_test_s, CoreUtil.substring_s(s_name_s, 3, 1), job_permission_s, job_part_s); type_i = KIND_STR; break;
                    // _W_REAL and _W_TEST read REAL or TEST from indices 3 to 6 and use the
                    // current CoreUtil.inp_out_s.
                    case "_W_REAL": case "_W_TEST": unicode_s = _pmx_s(s_name_s,
                                CoreUtil.substring_s(s_name_s, 3, 4), CoreUtil.inp_out_s, job_permission_s, job_part_s); type_i = KIND_STR; break;
                    // _W_REAL_I and the like read REAL or TEST from indices 3 to 6 and the I/O
                    // letter from index 8, since _W_REAL_ is eight characters long. The _WW_ forms
                    // below shift each position by one.
                    case "_W_REAL_I": case "_W_REAL_INP": case "_W_REAL_O": case "_W_REAL_OUT":
                    case "_W_TEST_I": case "_W_TEST_INP": case "_W_TEST_O": case "_W_TEST_OUT":
                        unicode_s = _pmx_s(s_name_s, CoreUtil.substring_s(s_name_s, 3, 4),
                                CoreUtil.substring_s(s_name_s, 8, 1), job_permission_s, job_part_s); type_i = KIND_STR; break;
                    case "_WW_I": case "_WW_INP": case "_WW_O": case "_WW_OUT": unicode_s = _pmx_s(
                                s_name_s, CoreUtil.real_test_s, CoreUtil.substring_s(s_name_s, 4, 1), job_permission_s, job_part_s); type_i = KIND_STR; break;
                    case "_WW_REAL": case "_WW_TEST": unicode_s = _pmx_s(s_name_s,
                                CoreUtil.substring_s(s_name_s, 4, 4), CoreUtil.inp_out_s, job_permission_s, job_part_s); type_i = KIND_STR; break;
                    case "_WW_REAL_I": case "_WW_REAL_INP": case "_WW_REAL_O": case "_WW_REAL_OUT":
                    case "_WW_TEST_I": case "_WW_TEST_INP": case "_WW_TEST_O": case "_WW_TEST_OUT":
                        unicode_s = _pmx_s(s_name_s, CoreUtil.substring_s(s_name_s, 4, 4),
                                CoreUtil.substring_s(s_name_s, 9, 1), job_permission_s, job_part_s); type_i = KIND_STR; break;
                    // _WHERE_AND returns the current connective and then sets it to AND. The first
                    // use after _WHERE1 or _WHERE## therefore yields WHERE, and later uses yield
                    // AND.
                    case "_WHERE_AND": unicode_s = where_and_s; where_and_s = "AND";
                        type_i = KIND_STR; break;
                    case "_WINDOW": unicode_s = DatabaseHelper.window_s; type_i = KIND_STR; break;
                    case "_WMI": unicode_s = wmi_s; type_i = KIND_STR; break;
                    case "_WORK": unicode_s = DatabaseHelper.work_s(); type_i = KIND_STR; break;
                    case "_WORK_TABLE": unicode_s = DatabaseHelper.work_table_s(); type_i = KIND_STR; break;
                    case "_X": unicode_s = CoreUtil.x_s; type_i = KIND_STR; break;
                    case "_XML": unicode_s = 0 == CoreUtil.count(xml_a) ? "0" :
                                "" + ((ii_xml_json_l)(CoreUtil.get_n(xml_a,
                                CoreUtil.count(xml_a) - 1))).xml_json;
                        type_i = KIND_SQL_COLUMN; break;
                    case "_YEN": unicode_s = "\\"; type_i = KIND_STR; break;
                    // The two _Z_ALL_NAME forms differ only in their argument: an empty string
                    // versus a single quote.
                    case "_Z_ALL_NAME": unicode_s = DatabaseHelper.z_all_name_s(""); type_i = KIND_STR; break;
                    case "_Z_ALL_NAME_VALUE": unicode_s = DatabaseHelper.z_all_name_s("'"); type_i = KIND_STR; break;
                    case "_Z_CREATE": unicode_s = DatabaseHelper.z_create_s(); type_i = KIND_STR; break;
                    case "_Z_INSERT_NAME": unicode_s = DatabaseHelper.z_insert_name_s(); type_i = KIND_STR; break;
                    case "_Z_INSERT_VALUE": unicode_s = DatabaseHelper.z_insert_value_s(); type_i = KIND_STR; break;
                    case "_Z_UPDATE_ADD": unicode_s = DatabaseHelper.z_update_s("ADD", "", ""); type_i = KIND_STR; break;
                    case "_Z_UPDATE_CANCEL": unicode_s = DatabaseHelper.z_update_s("CANCEL", "", ""); type_i = KIND_STR; break;
                    case "_Z_UPDATE_CHANGE": unicode_s = DatabaseHelper.z_update_s("CHANGE", "", ""); type_i = KIND_STR; break;
                    // _(SUBSTR gives db_n.substr_s with an opening parenthesis, and _)SUBSTR gives
                    // a lone closing parenthesis, so arguments can be written between two separate
                    // names.
                    case "_(SUBSTR": unicode_s = DatabaseHelper.db_n.substr_s + '('; type_i = KIND_STR; break;
                    case "_)SUBSTR": unicode_s = ")"; type_i = KIND_STR; break;
                    default:
                        break;
                }

                // Names the switch did not resolve are tried as database function keys and as call
                // forms.
                if (KIND_JOB >= type_i)
                {
                    string key1_s = "",
                            key2_s = "";
                    int i2 = -1,
                        right_n = 1,
                        dency_ix_i = 0;
                    // paren_i is the first '(' at index 2 or later, which is the earliest spot
                    // after '_' and a one-letter key.
                    int paren_i = CoreUtil.index(s_name_s, '(', 2);

                    // Without a parenthesis, _(KEY and _)KEY look up KEY alone, from index 2 to
                    // the end. They return only the opening or closing text for that key, so a
                    // call can be split around other content.
                    if (-1 == paren_i)
                        if (CoreUtil.starts_with_b(s_name_s, "_(") ||
                            CoreUtil.starts_with_b(s_name_s, "_)"))
                        {
                            right_n = 2;
                            paren_i = CoreUtil.length(s_name_s);
                        }
                    // The key between the prefix and '(' is looked up in db_n.k_a. For _ABS(X),
                    // paren_i is 4 and the key is the three characters ABS starting at index 1.
                    if (-1 != paren_i) i2 = CoreUtil.index(DatabaseHelper.db_n.k_a,
                                CoreUtil.substring_s(s_name_s, right_n, paren_i - right_n));

                    if (-1 != i2)
                    {
                        // The opening and closing texts come from s1_a and s2_a at the same index.
                        // When both are empty the key itself is the function name, and an empty
                        // closing text turns the pair into KEY( and ). A 1 in oracle_a wraps the
                        // call in the cast_oracle1_s/cast_oracle2_s pair.
                        key1_s = (string)CoreUtil.get_n(DatabaseHelper.db_n.s1_a, i2);
                        key2_s = (string)CoreUtil.get_n(DatabaseHelper.db_n.s2_a, i2);
                        if (CoreUtil.equal_b(key1_s + key2_s, ""))
                        {
                            key1_s = (string)CoreUtil.get_n(DatabaseHelper.db_n.k_a, i2);
                        }
                        if (CoreUtil.equal_b(key2_s, ""))
                        {
                            key1_s += "(";
                            key2_s = ")";
                        }
                        if (1 == (int)CoreUtil.get_n(DatabaseHelper.db_n.oracle_a, i2))
                        {
                            key1_s = DatabaseHelper.db_n.cast_oracle1_s + key1_s;
                            key2_s += DatabaseHelper.db_n.cast_oracle2_s;
                        }

                        // For the split forms the pair is the final result here. Call forms with
                        // arguments continue below and use key1_s and key2_s.
                        if (2 == right_n)
                        {
                            if (CoreUtil.starts_with_b(s_name_s, "_("))
                            {
                                unicode_s = key1_s;
                                type_i = KIND_STR;
                            }
                            else
                            {
                                unicode_s = key2_s;
                                type_i = KIND_STR;
                            }
                        }
                    }

                    // A name ending in ')' is a call. The chain sets start_i just past the name's
                    // '(' and records the call's shape. cnt_n is the minimum argument count,
                    // negative for the _O_IF/_O_SET/_O_SQL rewrites. NEXT_I -1 accumulates text
                    // and 1 selects the date variant. connect_i picks XML (1) or JSON (2). opt_n
                    // lower-cases (1) or capitalizes (2) tag names. S_I1 marks the 2 variants and
                    // the insert/update forms.
                    if (KIND_JOB >= type_i && CoreUtil.ends_with_b(s_name_s, ")"))
                    {
                        int start_i = 0,
                            S_I1 = 0,
                            NEXT_I = 0,
                            cnt_n = 1,
                            opt_n = 0,
                            connect_i = 0,
                            x_i;
                        string right_s = "";
                        // A known database key takes its argument count from db_n.cnt_a, and its
                        // arguments start after the same '(' found above.
                        if (-1 != i2)
                        {
                            start_i = paren_i + 1;
                            cnt_n = (int)CoreUtil.get_n(DatabaseHelper.db_n.cnt_a, i2);
                        }
                        else if (CoreUtil.starts_with_b(s_name_s, "_CONCAT(")) { start_i = 8; cnt_n = 2; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_CONTINUE(")) { start_i = 10; NEXT_I = -1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_DATE(")) { start_i = 6; NEXT_I = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_DAY_CHAR(")) { start_i = 10; cnt_n = 2; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_DAY_DATE(")) { start_i = 10; cnt_n = 2; NEXT_I = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_DIV(")) { start_i = 5; cnt_n = 2; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_FIND(")) { start_i = 6; cnt_n = 2; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_FUNC(")) { start_i = 6; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_JSON(")) { start_i = 6; connect_i = 2; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_JSON_L(")) { start_i = 8; connect_i = 2; opt_n = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_JSON_P(")) { start_i = 8; connect_i = 2; opt_n = 2; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_JSON2(")) { start_i = 7; connect_i = 2; S_I1 = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_JSON2_L(")) { start_i = 9; connect_i = 2; S_I1 = 1; opt_n = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_JSON2_P(")) { start_i = 9; connect_i = 2; S_I1 = 1; opt_n = 2; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_INPUT(")) { start_i = 7; cnt_n = 3; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_L(")) { start_i = 3; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_MOD(")) { start_i = 5; cnt_n = 2; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_O_IF(")) { start_i = 6; cnt_n = -1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_O_INSERT(")) { start_i = 10; cnt_n = 1; S_I1 = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_O_INSERT2(")) { start_i = 11; cnt_n = 1; S_I1 = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_O_INTO(")) { start_i = 8; cnt_n = 2; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_O_SET(")) { start_i = 7; cnt_n = -2; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_O_SQL(")) { start_i = 7; cnt_n = -5; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_O_UPDATE_ADD(")) { start_i = 14; cnt_n = 1; S_I1 = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_O_UPDATE_ADD2(")) { start_i = 15; cnt_n = 1; S_I1 = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_O_UPDATE_CHANGE(")) { start_i = 17; cnt_n = 1; S_I1 = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_O_UPD_CHA(")) { start_i = 11; cnt_n = 1; S_I1 = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_O_UPDATE_CHANGE2(")) { start_i = 18; cnt_n = 1; S_I1 = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_O_UPD_CHA2(")) { start_i = 12; cnt_n = 1; S_I1 = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_P(")) { start_i = 3; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_R(")) { start_i = 3; cnt_n = 3; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_REPEAT(")) { start_i = 8; cnt_n = 2; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_ROUNDUP(")) { start_i = 9; cnt_n = 2; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_SUBSTR(")) { start_i = 8; cnt_n = 3; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_WEEK_CHAR(")) { start_i = 11; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_WEEK_DATE(")) { start_i = 11; NEXT_I = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_XML(")) { start_i = 5; connect_i = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_XML_L(")) { start_i = 7; connect_i = 1; opt_n = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_XML_P(")) { start_i = 7; connect_i = 1; opt_n = 2; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_XML2(")) { start_i = 6; connect_i = 1; S_I1 = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_XML2_L(")) { start_i = 8; connect_i = 1; S_I1 = 1; opt_n = 1; }
                        else if (CoreUtil.starts_with_b(s_name_s, "_XML2_P(")) { start_i = 8; connect_i = 1; S_I1 = 1; opt_n = 2; }
                        else if (-1 != (start_i = CoreUtil.index(s_name_s, '(') + 1)) dency_ix_i = 1;

                        // Any other name ending in ')' is a generic call, with dency_ix_i = 1 and
                        // start_i one past its first '('. right_s is the text between start_i and
                        // the final ')': for _SUBSTR(A;1;2), start_i is 8, the length is 14 and
                        // right_s is the 5 characters A;1;2.
                        right_s = CoreUtil.substring_s(s_name_s, start_i,
                            CoreUtil.length(s_name_s) - start_i - 1);
                        // _L( lower-cases its argument, and _P( upper-cases the first letter and
                        // lower-cases the rest. Since s_name_s is already upper-case, _L(ABC)
                        // yields abc and _P(ABC) yields Abc. Both tests also require start_i == 3
                        // and dency_ix_i == 0, so other three-character prefixes such as _R( go
                        // down the general path.
                        if (0 == dency_ix_i && 3 == start_i && CoreUtil.starts_with_b(s_name_s, "_L("))
                        {
                            unicode_s = CoreUtil.lower_s(right_s); type_i = KIND_STR;
                        }
                        else if (0 == dency_ix_i && 3 == start_i && CoreUtil.starts_with_b(s_name_s, "_P("))
                        {
                            unicode_s = CoreUtil.upper_s(CoreUtil.substring_s(right_s, 0, 1)) + CoreUtil.lower_s(CoreUtil.substring_s(right_s, 1)); type_i = KIND_STR;
                        }
                        else
                        {
                            // An argument that is a single parenthesized name with no ';' or
                            // blank, as in _FUNC((NAME)), is first resolved through the
                            // three-argument get_data_b and replaced by its value. An empty value
                            // becomes 0 for a numeric type ('+' or '-') and a blank otherwise, so
                            // the generated text never has an empty slot.
                            if (CoreUtil.starts_with_b(right_s, "(") &&
                                CoreUtil.ends_with_b(right_s, ")") &&
                                -1 == CoreUtil.index(right_s, ';') &&
                                -1 == CoreUtil.index(right_s, ' '))
                            {
                                ValueHolder value_ni = new ValueHolder();
                                ValueHolder value_type_ni = new ValueHolder();
                                if (get_data_b(value_ni, value_type_ni,
                                         CoreUtil.substring_s(right_s, 1, CoreUtil.length(right_s) - 2)))
                                {
                                    right_s = value_ni.s;
                                    if (CoreUtil.equal_b(right_s, ""))
                                        if (CoreUtil.equal_b(value_type_ni.c, '+', '-')) right_s = "0";
                                        else right_s = " ";
                                }
                                else
                                {
                                    CoreUtil.err_s = "not found (data name) " + right_s + " (" + s_name_s + ")";
                                    return false;
                                }
                            }

                            // _CONTINUE(...) adds its argument to continue_s and outputs nothing.
                            // The next call of another form puts that saved text in front of its
                            // own argument and clears it, so _CONTINUE(A;) followed by _CONCAT(B)
                            // is processed as _CONCAT(A;B).
                            if (-1 == NEXT_I)
                            {
                                continue_s += right_s;
                                unicode_s = "";
                                type_i = KIND_STR;
                            }
                            else
                            {
                                right_s = continue_s + right_s;
                                continue_s = "";

                                // Negative counts rewrite qualified names. A C, F or W followed by
                                // '.', standing at the start or after one of the characters in
                                // list_s, is replaced: C by nothing, F by o_fd_s or o_fs_s, and W
                                // by o_wd_s or o_ws_s. _O_IF and _O_SET use the d texts and _O_SQL
                                // uses the s texts.
                                if (cnt_n < 0)
                                {
                                    string k_s,
                                           unicode1_s = "",
                                           unicode2_s = "";
                                    string list_s = " ()+-*/%=<>!,;:";
                                    int i1 = 0,
                                        list_i = 0;
                                    // _O_SQL restarts o_sql_s, so that field ends up holding this
                                    // call's rewritten text for the _O_SQL name. _O_SET first
                                    // replaces (=) with db_n.o_from_s.
                                    if (-5 == cnt_n) o_sql_s = "";
                                    if (-2 == cnt_n)
                                        right_s = CoreUtil.replace_s(right_s, "(=)", DatabaseHelper.db_n.o_from_s);

                                    for (x_i = 1; x_i < CoreUtil.length(right_s); x_i++)
                                    {
                                        if ('.' == CoreUtil.get_c(right_s, x_i))
                                        {
                                            list_i = 0;
                                            k_s = "";
                                            if (CoreUtil.equal_b(
                                                    CoreUtil.to_upper_c(CoreUtil.get_c(right_s, x_i - 1)), 'C', 'F', 'W') &&
                                                (1 == x_i || -1 != CoreUtil.index(list_s, CoreUtil.get_c(right_s, x_i - 2))))
                                            {
                                                list_i = 1;
                                                if ('F' == CoreUtil.to_upper_c(CoreUtil.get_c(right_s, x_i - 1)))
                                                    k_s = -5 < cnt_n ? DatabaseHelper.db_n.o_fd_s :
                                                        DatabaseHelper.db_n.o_fs_s;
                                                else if ('W' == CoreUtil.to_upper_c(CoreUtil.get_c(right_s, x_i - 1)))
                                                    k_s = -5 < cnt_n ? DatabaseHelper.db_n.o_wd_s :
                                                        DatabaseHelper.db_n.o_ws_s;
                                                // Text before the prefix letter is copied, then the
                                                // replacement follows, and i1 moves past the '.'.
                                                // With _O_SET(F.A=W.A), the first prefix adds
                                                // o_fd_s, the second adds A= and o_wd_s, and the
                                                // tail adds A.
                                                unicode2_s += CoreUtil.substring_s(right_s, i1, x_i - list_i - i1) + k_s;
                                                i1 = x_i + 1;
                                                // A bare prefix at the end or before a delimiter
                                                // reuses unicode1_s, the column name remembered
                                                // after the previous prefix. Otherwise the name up
                                                // to the next delimiter is remembered for such a
                                                // later use.
                                                if (x_i + 1 == CoreUtil.length(right_s) ||
                                                   -1 != CoreUtil.index(list_s, CoreUtil.get_c(right_s, x_i + 1))) unicode2_s += unicode1_s;
                                                else
                                                {
                                                    int KK_I;
                                                    for (KK_I = i1; KK_I < CoreUtil.length(right_s); KK_I++)
                                                        if (-1 != CoreUtil.index(list_s, CoreUtil.get_c(right_s, KK_I))) break;
                                                    unicode1_s = CoreUtil.substring_s(right_s, i1, KK_I - i1);
                                                }
                                            }
                                        }
                                    }
                                    unicode2_s += CoreUtil.substring_s(right_s, i1);

                                    // _O_IF gives o_if_s, the text, o_then_s and BEGIN. _O_SET
                                    // gives o_set_s, the text and ';'. _O_SQL gives the text and
                                    // also appends it, after a blank, to o_sql_s.
                                    if (-1 == cnt_n) unicode_s = DatabaseHelper.db_n.o_if_s + unicode2_s +
                                        DatabaseHelper.db_n.o_then_s + " BEGIN";
                                    else if (-2 == cnt_n) unicode_s = DatabaseHelper.db_n.o_set_s +
                                        unicode2_s + ";";
                                    else { unicode_s = unicode2_s; o_sql_s += " " + unicode2_s; }
                                    type_i = KIND_STR;
                                }

                                else
                                {
                                    // Other calls split their argument text on ';'. The split
                                    // happens after the one-name substitution above, so a
                                    // substituted value that contains ';' yields several
                                    // arguments.
                                    string[] vs = CoreUtil.split_sx(right_s, ';');
                                    int vs_n = CoreUtil.count(vs);
                                    // In the XML and JSON builders, each argument is a data name
                                    // resolved through the four-argument get_data_b with a final
                                    // 0. The part after its first '.' becomes the tag or key, so
                                    // T.ID gives ID.
                                    if (0 != connect_i)
                                    {
                                        const int EQUAL_I = 1,
                                                  XML_I = 2,
                                                  XML_P_I = 1,
                                                  XML_U_I = 2;
                                        string sep_s, rr_s, IS_NOT_NULL_S, lr2_s;
                                        IS_NOT_NULL_S = "";
                                        unicode_s = "";
                                        lr2_s = "";

                                        // JSON output opens with '{' and closes with '}', with ','
                                        // placed before every key after the first. XML starts with
                                        // no opener.
                                        if (XML_I == connect_i)
                                        {
                                            IS_NOT_NULL_S = "{";
                                            lr2_s = "}";
                                        }

                                        for (x_i = 0; x_i < vs_n; x_i++)
                                        {
                                            if (!get_data_b(right_ni, right_i_ni, vs[x_i], 0))
                                            {
                                                CoreUtil.err_s = "not found (data name) " + vs[x_i] + " (" + s_name_s + ")";
                                                return false;
                                            }
                                            sep_s = CoreUtil.substring_s(vs[x_i], CoreUtil.index(vs[x_i], '.') + 1);

                                            // opt_n 1 lower-cases the key, and opt_n 2 keeps its
                                            // first letter and lower-cases the rest. Since names
                                            // are upper-cased, _JSON_L(T.ID) gives the key id and
                                            // _JSON_P(T.ID) gives Id.
                                            if (XML_P_I == opt_n) sep_s = CoreUtil.lower_s(sep_s);
                                            else if (XML_U_I == opt_n) sep_s = CoreUtil.substring_s(sep_s, 0, 1) +
                                                                 CoreUtil.lower_s(CoreUtil.substring_s(sep_s, 1));

                                            // The plain variants escape values. JSON doubles
                                            // backslashes and escapes quotes and '/'. XML escapes
                                            // &, < and >, and also escapes quotes from the second
                                            // argument on, where values sit inside attributes. The
                                            // 2 variants (S_I1 = 1) copy values unescaped.
                                            if (0 == S_I1)
                                                if (XML_I == connect_i)
                                                    right_ni.s = CoreUtil.replace_s(CoreUtil.replace_s(CoreUtil.replace_s(
                                                        right_ni.s, "\\", "\\\\"), "\"", "\\\""), "/", "\\/");
                                                else
                                                {
                                                    right_ni.s = CoreUtil.replace_s(CoreUtil.replace_s(CoreUtil.replace_s(
                                                        right_ni.s, "&", "&amp;"), "<", "&lt;"), ">", "&gt;");
                                                    if (0 != x_i) right_ni.s = CoreUtil.replace_s(right_ni.s, "\"", "&quot;");
                                                }

                                            rr_s = "";
                                            // XML values are always quoted, and JSON values are
                                            // quoted unless the type is '+', '-' or 'E'. In the
                                            // JSON 2 variants, a value already wrapped in {...} is
                                            // left bare so that nested objects can be embedded.
                                            if (EQUAL_I == connect_i || XML_I == connect_i && !CoreUtil.equal_b(right_i_ni.c, '+', '-', 'E'))
                                                if (0 == S_I1 || EQUAL_I == connect_i || 1 > CoreUtil.length(right_ni.s) ||
                                                !CoreUtil.equal_b(CoreUtil.substring_s(right_ni.s, 0, 1), "{") ||
                                                !CoreUtil.equal_b(CoreUtil.substring_s(right_ni.s, CoreUtil.length(right_ni.s) - 1, 1), "}"))
                                                    rr_s = "\"";

                                            // In XML the first argument names the element and
                                            // supplies its content, and later arguments become
                                            // attributes. _XML(T.ROW;T.ID) with values v and 7
                                            // gives <ROW ID="7">v</ROW>, while _JSON(T.A;T.B) with
                                            // text x and number 5 gives {"A":"x","B":5}.
                                            if (0 == x_i && EQUAL_I == connect_i)
                                            {
                                                unicode_s += "<" + sep_s;
                                                lr2_s = ">" + right_ni.s + "</" + sep_s + ">";
                                            }
                                            else
                                            {
                                                unicode_s += IS_NOT_NULL_S + (EQUAL_I == connect_i ?
                                                    " " : "\"") + sep_s + (EQUAL_I == connect_i ? "=" :
                                                    "\":") + rr_s + right_ni.s + rr_s;
                                            }
                                            if (XML_I == connect_i) IS_NOT_NULL_S = ",";
                                        }
                                        unicode_s += lr2_s;
                                        type_i = KIND_STR;
                                    }

                                    else
                                    {
                                        // Too few arguments fail with a message showing both
                                        // counts, for example under (parameter count)
                                        // (1<3)(_SUBSTR(A)). Extra arguments are allowed, and
                                        // forms that read fixed positions ignore the rest.
                                        if (vs_n < cnt_n)
                                        {
                                            CoreUtil.err_s = "under (parameter count) (" +
                                                vs_n + "<" + cnt_n + ")(" + s_name_s + ")";
                                            return false;
                                        }
                                        string[] rr_s = new string[vs_n];
                                        for (x_i = 0; x_i < vs_n; x_i++)
                                        {
                                            // Each argument is trimmed. One wrapped in (...) is
                                            // replaced by the value of that data name. One wrapped
                                            // in double quotes is resolved the same way and then
                                            // emitted as a quoted SQL string through sql_string_s.
                                            // Any result that is exactly '' becomes ' ', and other
                                            // arguments are copied as written.
                                            vs[x_i] = CoreUtil.trim_s(vs[x_i]);
                                            if ((CoreUtil.starts_with_b(vs[x_i], "(") && CoreUtil.ends_with_b(vs[x_i], ")")) ||
                                                (CoreUtil.starts_with_b(vs[x_i], "\"") && CoreUtil.ends_with_b(vs[x_i], "\"")))
                                            {
                                                ValueHolder value_ni = new ValueHolder();
                                                ValueHolder value_type_ni = new ValueHolder();
                                                if (get_data_b(value_ni, value_type_ni,
                                                    CoreUtil.substring_s(vs[x_i], 1, CoreUtil.length(vs[x_i]) - 2))) rr_s[x_i] = value_ni.s;
                                                else
                                                {
                                                    CoreUtil.err_s = "not found (data name) " + vs[x_i] + " (" + s_name_s + ")";
                                                    return false;
                                                }
                                                if (CoreUtil.starts_with_b(vs[x_i], "\"") && CoreUtil.ends_with_b(vs[x_i], "\""))
                                                    rr_s[x_i] = "'" + DatabaseHelper.sql_string_s(rr_s[x_i]) + "'";
                                                if (CoreUtil.equal_b(rr_s[x_i], "''")) rr_s[x_i] = "' '";
                                            }
                                            else rr_s[x_i] = vs[x_i];

                                            // Outside _R(, an argument starting with '.' gets
                                            // table_alias_s in front, so .CODE becomes an
                                            // alias-qualified column. _R( keeps such arguments
                                            // exactly as typed.
                                            if (!CoreUtil.starts_with_b(s_name_s, "_R("))
                                                if (CoreUtil.starts_with_b(rr_s[x_i], ".")) rr_s[x_i] = table_alias_s + rr_s[x_i];
                                        }

                                        // The insert/update forms pass the argument array through
                                        // the o_insert_update_sx field and then call
                                        // o_insert_update_s with the name up to '(', so
                                        // _O_INSERT(A) is built like the bare _O_INSERT name but
                                        // with these arguments. The field has to be set before the
                                        // call.
                                        if (0 != S_I1)
                                        {
                                            o_insert_update_sx = rr_s;
                                            unicode_s = o_insert_update_s(CoreUtil.substring_s(s_name_s, 0, start_i - 1));
                                            type_i = KIND_STR;
                                        }

                                        else if (1 == dency_ix_i)
                                        {
                                            unicode_s = CoreUtil.substring_s(s_name_s, 1, start_i - 1) + rr_s[0];
                                            for (int ii = 1; ii < CoreUtil.count(rr_s); ii++)
                                                unicode_s += "," + rr_s[ii];
                                            unicode_s += ")";
                                            type_i = KIND_STR;
                                        }

                                        else
                                        {
                                            // The remaining forms are told apart by start_i, which
                                            // is the length of their prefix. 3 is _R(, which
                                            // replaces rr_s[1] with rr_s[2] inside rr_s[0]. 5 is
                                            // _DIV( or _MOD(. 6 is _FUNC(, _FIND( or _DATE(. 7 is
                                            // _INPUT(label position last), which emits the third
                                            // argument and an HTML text input whose value
                                            // get_data_s fetches for #name. A new form with a new
                                            // prefix length needs its own branch here.
                                            int VS_FROM_I = 0,
                                                VS_TO_I = 1;

                                            // A database key wraps the comma-joined arguments in
                                            // key1_s and key2_s. _ATAN2 swaps its two arguments
                                            // when db_c is 'I'.
                                            if (-1 != i2)
                                                if (CoreUtil.starts_with_b(s_name_s, "_ATAN2"))
                                                {
                                                    unicode_s = key1_s +
                                                     rr_s['I' == CoreUtil.db_c ? VS_TO_I : VS_FROM_I] + "," +
                                                     rr_s['I' == CoreUtil.db_c ? VS_FROM_I : VS_TO_I] + key2_s;
                                                }

                                                else
                                                {
                                                    unicode_s = key1_s + rr_s[0];
                                                    for (int ii = 1; ii < CoreUtil.count(rr_s); ii++)
                                                        unicode_s += "," + rr_s[ii];
                                                    unicode_s += key2_s;
                                                }

                                            else if (3 == start_i)
                                                unicode_s = CoreUtil.replace_s(rr_s[0], rr_s[1], rr_s[2]);

                                            else if (5 == start_i)
                                                if (CoreUtil.starts_with_b(s_name_s, "_DIV("))
                                                    unicode_s = DatabaseHelper.db_n.div1_s + rr_s[0] + "/" +
                                                        rr_s[1] + DatabaseHelper.db_n.div2_s;
                                                else
                                                    unicode_s = DatabaseHelper.db_n.mod1_s + rr_s[0] +
                                                        DatabaseHelper.db_n.mod2_s + rr_s[1] +
                                                        DatabaseHelper.db_n.mod3_s;

                                            else if (6 == start_i)
                                                if (0 == NEXT_I)
                                                    if (1 == cnt_n)
                                                    {
                                                        // _FUNC(F;A;B) calls the first argument by name with
                                                        // the rest comma-joined, giving F(A,B). _FIND places
                                                        // its two arguments around find1_s to find3_s,
                                                        // putting the second first for db_c D, M or P and
                                                        // the first first otherwise. _DATE passes its first
                                                        // argument to func_date_s with 0.
                                                        unicode_s = rr_s[0] + "(";
                                                        for (int ii = 1; ii < vs_n; ii++)
                                                            unicode_s += (1 == ii ? "" : ",") +
                                                                rr_s[ii];
                                                        unicode_s += ")";
                                                    }
                                                    else
                                                        unicode_s = DatabaseHelper.db_n.find1_s +
                                                            (CoreUtil.equal_b(CoreUtil.db_c, 'D', 'M', 'P') ?
                                                            rr_s[VS_TO_I] : rr_s[VS_FROM_I]) +
                                                            DatabaseHelper.db_n.find2_s +
                                                            (CoreUtil.equal_b(CoreUtil.db_c, 'D', 'M', 'P') ?
                                                            rr_s[VS_FROM_I] : rr_s[VS_TO_I]) +
                                                                DatabaseHelper.db_n.find3_s;
                                                else
                                                    unicode_s = func_date_s(rr_s[0], 0);

                                            else if (7 == start_i)
                                                unicode_s = rr_s[2] + " <input type=\"text\" name=\"" +
                                                    CoreUtil.lower_s(rr_s[0]) + "\" value=\"" +
                                                    get_data_s("#" + rr_s[0]) + "\" size=\"" +
                                                    rr_s[1] + "\" maxlength=\"" + rr_s[1] + "\">";

                                            else if (8 == start_i)
                                                if (CoreUtil.starts_with_b(s_name_s, "_REPEAT("))
                                                {
                                                    // _REPEAT(A;N) becomes REPLICATE(A,N) for db_c 'M',
                                                    // REPEAT(A,N) for other letters except 'O', and
                                                    // RPAD(A,LENGTH(A)*N,A) for 'O'. The ternary holds
                                                    // the whole RPAD prefix in its false branch, and the
                                                    // next statement supplies the final A and ')',
                                                    // leaving out ,N for 'O'.
                                                    string left0_s =
                                                        'O' != CoreUtil.db_c ?
                                                             ('M' == CoreUtil.db_c ? "REPLICATE" : "REPEAT") +
                                                                "(" : "RPAD(" + rr_s[0] +
                                                                ",LENGTH(" + rr_s[0] + ")*" +
                                                                rr_s[1] + ",";
                                                    unicode_s = left0_s + rr_s[0] +
                                                        ('O' == CoreUtil.db_c ? "" : "," + rr_s[1]) + ")";
                                                }
                                                else if (3 == cnt_n)
                                                    unicode_s = DatabaseHelper.db_n.substr_s + "(" +
                                                        rr_s[0] + DatabaseHelper.db_n.from_s + rr_s[1] +
                                                        DatabaseHelper.db_n.for_s + rr_s[2] + ")";

                                                else if (CoreUtil.starts_with_b(s_name_s, "_CONCAT("))
                                                {
                                                    // _SUBSTR(A;B;C), just above, gives substr_s(A
                                                    // from_s B for_s C). _CONCAT joins all of its
                                                    // arguments with the cl_s, c_s and cr_s texts.
                                                    unicode_s = DatabaseHelper.db_n.cl_s + rr_s[0];
                                                    for (x_i = 1; x_i < vs_n; x_i++)
                                                        unicode_s += DatabaseHelper.db_n.c_s + rr_s[x_i];
                                                    unicode_s += DatabaseHelper.db_n.cr_s;
                                                }

                                                else
                                                {
                                                    // The last 8-prefix form is _O_INTO, which reads its
                                                    // arguments as name;value pairs. A W. prefix is
                                                    // stripped and keeps o_ws_s, while F. is stripped
                                                    // and switches to o_fs_s. A missing or empty value
                                                    // falls back to the name.
                                                    o_into_s = "";
                                                    unicode_s = "";
                                                    for (x_i = 0; x_i < vs_n; x_i += 2)
                                                    {
                                                        string k1_s = DatabaseHelper.db_n.o_ws_s;
                                                        if (CoreUtil.starts_with_b(CoreUtil.upper_s(rr_s[x_i]), "W."))
                                                            rr_s[x_i] = CoreUtil.substring_s(rr_s[x_i], 2);
                                                        else if (CoreUtil.starts_with_b(CoreUtil.upper_s(rr_s[x_i]), "F."))
                                                        {
                                                            rr_s[x_i] = CoreUtil.substring_s(rr_s[x_i], 2);
                                                            k1_s = DatabaseHelper.db_n.o_fs_s;
                                                        }
                                                        // For db_c 'M', each pair becomes prefix+name=value.
                                                        // For other letters only the values are listed, and
                                                        // the prefixed names are gathered into o_into_s as
                                                        // INTO a,b.
                                                        unicode_s += (CoreUtil.equal_b(unicode_s, "") ? "" : ",") +
                                                            ('M' == CoreUtil.db_c ? k1_s + rr_s[x_i] + "=" : "") +
                                                            (x_i + 1 < vs_n && !CoreUtil.equal_b(rr_s[x_i + 1], "") ?
                                                            rr_s[x_i + 1] : rr_s[x_i]);
                                                        if (!('M' == CoreUtil.db_c))
                                                            o_into_s += (CoreUtil.equal_b(o_into_s, "") ? "INTO " : ",") +
                                                            k1_s + rr_s[x_i];
                                                    }
                                                    // Letters other than D and M append the INTO clause
                                                    // right away and then clear it. For D the clause
                                                    // stays in o_into_s for a later _O_INTO name, and
                                                    // for M it is never built.
                                                    if ('D' != CoreUtil.db_c && 'M' != CoreUtil.db_c)
                                                    {
                                                        unicode_s += " " + o_into_s;
                                                        o_into_s = "";
                                                    }
                                                }

                                            else if (9 == start_i)
                                                unicode_s = "CASE WHEN " + rr_s[1] + "<0 THEN " +
                                                    DatabaseHelper.db_n.ceil_s + "((" + rr_s[0] +
                                                        ")/POWER(10,0-(" + rr_s[1] + ")))*POWER(10,0-(" +
                                                        rr_s[1] + ")) ELSE " + DatabaseHelper.db_n.ceil_s + "((" +
                                                        rr_s[0] + ")*POWER(10," + rr_s[1] + "))/POWER(10," +
                                                        rr_s[1] +") END";

                                            else if (10 == start_i)
                                                unicode_s = DatabaseHelper.db_n.day1_s + (
                                                    CoreUtil.equal_b(CoreUtil.db_c, 'D', 'M') ? rr_s[VS_TO_I] :
                                                    func_date_s(rr_s[0], NEXT_I)) +
                                                        DatabaseHelper.db_n.day2_s + (CoreUtil.equal_b(CoreUtil.db_c, 'D', 'M') ?
                                                        func_date_s(rr_s[0], NEXT_I) : rr_s[VS_TO_I]) +
                                                        DatabaseHelper.db_n.day3_s;

                                            else
                                                unicode_s = DatabaseHelper.db_n.week1_s +
                                                        func_date_s(rr_s[0], NEXT_I) +
                                                        DatabaseHelper.db_n.week2_s;
                                            // The 9, 10 and 11 prefixes above work as follows.
                                            // _ROUNDUP(X;D) builds a CASE expression that computes
                                            // ceil(X*10^D)/10^D, so X=1.231 with D=2 gives
                                            // ceil(123.1)/100 = 1.24; a negative D divides first
                                            // and multiplies back instead. The _DAY_ and _WEEK_
                                            // forms wrap func_date_s of the first argument, and
                                            // for db_c D and M the _DAY_ forms put the second
                                            // argument first. Every arm gives text, so the kind is
                                            // KIND_STR.
                                            type_i = KIND_STR;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Past this point the '_' name was neither a fixed name nor a call. The prefix
                // families below are checked in order, and each success breaks out with its kind
                // set.
                if (KIND_JOB < type_i) break;
                i = 1;
                if (0 < CoreUtil.index(s_name_s, '&'))
                {
                    lr_s = "";
                    data_kind_i = -5;
                    if (i >= CoreUtil.length(s_name_s)) return set_data_err_b(s2_si);
                    if (CoreUtil.equal_b(CoreUtil.get_c(s_name_s, i), 'L', 'I', 'E'))
                    {
                        data_value_s = "?";
                        and_s = " LIKE ";
                        lr_s = CoreUtil.to_string_s(CoreUtil.get_c(s_name_s, i));
                    }
                    else if ('N' == CoreUtil.get_c(s_name_s, i)) data_kind_i = 0;
                    else if ('V' == CoreUtil.get_c(s_name_s, i)) data_value_s = "?";
                    else return set_data_err_b(s2_si);
                    if (++i >= CoreUtil.length(s_name_s)) return set_data_err_b(s2_si);

                    // R, allowed only when N was not given, trims the left side to the part after
                    // the last '.'. C drops the left side entirely, leaving only the operator and
                    // the right side.
                    if ('R' == CoreUtil.get_c(s_name_s, i))
                        if (-5 == data_kind_i)
                        {
                            data_kind_i = 0;
                            i++;
                        }
                        else return set_data_err_b(s2_si);
                    if ('C' == CoreUtil.get_c(s_name_s, i))
                    {
                        data_kind_i = -9;
                        i++;
                    }

                    if (i > CoreUtil.length(s_name_s)) return set_data_err_b(s2_si);
                    // Without LIKE, the next letters pick the operator: E is =, G is > and GE is
                    // >=, L is < and LE is <=, and LG is <>. Having none is also accepted and
                    // leaves no operator. For example, _VGE&T.A yields the aliased T.A, then >=,
                    // then the SQL form of the value found for T.A.
                    if (CoreUtil.equal_b(and_s, ""))
                        if ('E' == CoreUtil.get_c(s_name_s, i))
                        {
                            and_s = "=";
                            i++;
                        }
                        else if ('G' == CoreUtil.get_c(s_name_s, i))
                        {
                            and_s = ">";
                            if (++i < CoreUtil.length(s_name_s))
                                if ('E' == CoreUtil.get_c(s_name_s, i))
                                {
                                    equal_s = "=";
                                    i++;
                                }
                        }
                        else if ('L' == CoreUtil.get_c(s_name_s, i))
                        {
                            and_s = "<";
                            if (++i < CoreUtil.length(s_name_s))
                                if ('E' == CoreUtil.get_c(s_name_s, i))
                                {
                                    equal_s = "=";
                                    i++;
                                }
                                else if ('G' == CoreUtil.get_c(s_name_s, i))
                                {
                                    equal_s = ">";
                                    i++;
                                }
                        }
                    // A '&' must follow the option letters. The text after it is both the
                    // displayed column (name_view_s) and, before lookup, the bind name.
                    if (i >= CoreUtil.length(s_name_s)) return set_data_err_b(s2_si);
                    if (!('&' == CoreUtil.get_c(s_name_s, i))) return set_data_err_b(s2_si);
                    i++;
                    string name_view_s = CoreUtil.substring_s(s_name_s, i),
                           bind_name_s = CoreUtil.substring_s(s_name_s, i);
                    if (0 == data_kind_i)
                        data_kind_i = CoreUtil.last_index(name_view_s, '.');
                    int find_find_i = 0;

                    // For value forms, the name is looked up as $old data first, then in data_a,
                    // set_a and work_a, and finally in the saved old data; failing all of them is
                    // an error. A found item supplies data_n, the type letter and, through
                    // sql_data_s, the SQL text of its value.
                    if (CoreUtil.equal_b(data_value_s, "?"))
                    {
                        if (CoreUtil.starts_with_b(name_view_s, "$"))
                            if (set_old_data_data_b(CoreUtil.substring_s(name_view_s, 1))) find_find_i = 1;
                        if (0 == find_find_i)
                            if (set_data_data_b(name_view_s, data_a)) find_find_i = 1;
                            else if (set_data_data_b(name_view_s, set_a)) find_find_i = 1;
                            else if (set_data_data_b(name_view_s, work_a)) find_find_i = 1;
                            else if (set_old_data_data_b(name_view_s)) find_find_i = 1;
                            else return set_data_err_b(s2_si);
                    }
                    else bind_name_s = DatabaseHelper.set_alias_column_name_s(bind_name_s);

                    if (1 == find_find_i)
                    {
                        data_n = set_data_data_n;
                        bind_name_s = set_data_data_s;
                        type_c_ni.c = set_data_type_c;
                        bind_name_s = DatabaseHelper.sql_data_s(data_n, lr_s);
                    }
                    // -5 means no N, R or C was given, so the left side is the alias-qualified
                    // column. With a last-'.' index, only the part after that '.' is kept;
                    // last_index gives -1 when there is no '.', so the whole name is kept. -9
                    // omits the left side.
                    if (-5 == data_kind_i)
                        name_view_s = DatabaseHelper.set_alias_column_name_s(name_view_s);
                    unicode_s = (-9 != data_kind_i ? CoreUtil.substring_s(name_view_s,
                        -1 <= data_kind_i ? data_kind_i + 1 : 0) : "") + and_s + equal_s + bind_name_s;
                    // KIND_VALUE skips the list lookup and type copy in the tail but still
                    // receives the position and the @ modifier.
                    type_i = KIND_VALUE;
                    break;
                }

                // _A_X, with a single letter, gives that letter's alphabet position as a number,
                // so _A_C gives 3. Other shapes fail.
                if (CoreUtil.starts_with_b(s_name_s, "_A_"))
                {
                    unicode_s = "";
                    if (4 == CoreUtil.length(s_name_s))
                        if ('A' <= CoreUtil.get_c(s_name_s, 3) && 'Z' >= CoreUtil.get_c(s_name_s, 3))
                        {
                            unicode_s = CoreUtil.to_string_s(CoreUtil.get_c(s_name_s, 3) - 'A' + 1);
                            type_i = KIND_SQL_COLUMN;
                            break;
                        }
                    return set_data_err_b(s2_si);
                }

                // _A followed by 1 to 26 gives the matching capital letter, so _A3 gives C. This
                // test runs after _A_, so those names never reach it, and the bare _A is handled
                // in the switch.
                if (CoreUtil.starts_with_b(s_name_s, "_A") && 2 < CoreUtil.length(s_name_s))
                {
                    unicode_s = "";
                    i = CoreUtil.to_int(CoreUtil.substring_s(s_name_s, 2), '-', 0, 1);
                    if (CoreUtil.length(s_name_s) > 2 && CoreUtil.return_b)
                        if (0 < i && 27 > i)
                        {
                            unicode_s = CoreUtil.to_string_s((char)('A' + i - 1));
                            type_i = KIND_STR;
                            break;
                        }
                    return set_data_err_b(s2_si);
                }

                // _NAMEn returns the name of data item n and is valid for 1 to count-1. _NAME##
                // and _NAME$$ give an empty string, and _NAME without a number fails here.
                if (CoreUtil.starts_with_b(s_name_s, "_NAME"))
                {
                    if (CoreUtil.equal_b(s_name_s, "_NAME##", "_NAME$$"))
                    {
                        unicode_s = "";
                        type_i = KIND_STR;
                        break;
                    }
                    i = CoreUtil.to_int(CoreUtil.substring_s(s_name_s, 5), '-', 0, 1);
                    if (CoreUtil.length(s_name_s) > 5 && CoreUtil.return_b)
                    {
                        if (1 > i || CoreUtil.count(data_a) <= i)
                        {
                            CoreUtil.err_s = "bad number count[" + i + "]";
                            return false;
                        }
                    }
                    else return set_data_err_b(s2_si);
                    unicode_s = ((ii_data_l)(CoreUtil.get_n(data_a, i))).name_s;
                    type_i = KIND_STR;
                    break;
                }

                // _SELECT1 starts a SELECT, adding the edited sql_select_s when it is set, and
                // each later _SELECTn adds a comma instead. Both then append select_s of item n.
                // _SELECT## and _SELECT$$ give the placeholder SELECT ' '.
                if (CoreUtil.starts_with_b(s_name_s, "_SELECT"))
                {
                    if (CoreUtil.equal_b(s_name_s, "_SELECT##", "_SELECT$$"))
                    {
                        unicode_s = "SELECT ' '";
                        type_i = KIND_STR;
                        break;
                    }
                    i = CoreUtil.to_int(CoreUtil.substring_s(s_name_s, 7), '-', 0, 1);
                    if (CoreUtil.length(s_name_s) > 7 && CoreUtil.return_b)
                    {
                        if (1 > i || CoreUtil.count(data_a) <= i)
                        {
                            CoreUtil.err_s = "bad number count[" + i + "]";
                            return false;
                        }
                    }
                    else return set_data_err_b(s2_si);
                    unicode_s = (CoreUtil.equal_b(s_name_s, "_SELECT1") ? "SELECT " +
                             (CoreUtil.equal_b(sql_select_s, "") ? "" : DatabaseHelper.edit_s(sql_select_s) + " ") : ",")
                                + select_s((ii_data_l)(CoreUtil.get_n(data_a, i)));
                    type_i = KIND_STR;
                    break;
                }

                // _O_TABLEn is 1-based into o_table_sx. An index outside that range yields ?????
                // instead of failing.
                if (CoreUtil.starts_with_b(s_name_s, "_O_TABLE"))
                {
                    i = CoreUtil.to_int(CoreUtil.substring_s(s_name_s, 8), '-', 0, 1) - 1;

                    if (0 > i || CoreUtil.count(o_table_sx) <= i) unicode_s = "?????";
                    else unicode_s = o_table_sx[i];
                    type_i = KIND_STR;
                    break;
                }

                string s1_s;
                // _TEXTn accepts 1 to 6, indexes text_sx with n directly, and expands the entry
                // through edit_b.
                if (CoreUtil.starts_with_b(s_name_s, "_TEXT"))
                {
                    unicode_s = "";
                    i = CoreUtil.to_int(CoreUtil.substring_s(s_name_s, 5), '-', 0, 1);
                    if (CoreUtil.length(s_name_s) > 5 && CoreUtil.return_b)
                        if (0 < i && 7 > i)
                        {
                            DatabaseHelper.edit_b(right_ni, text_sx[i]);
                            unicode_s = right_ni.s;
                            type_i = KIND_STR;
                            break;
                        }
                    return set_data_err_b(s2_si);
                }

                // _EXE_PARAMETERn is 1-based into CoreUtil.parameter_sx. A missing list, a bad
                // number or an index past the end all give an empty string.
                if (CoreUtil.starts_with_b(s_name_s, "_EXE_PARAMETER"))
                {
                    unicode_s = "";
                    i = CoreUtil.to_int(CoreUtil.substring_s(s_name_s, 14), '-', 0, 1);
                    if (CoreUtil.return_b)
                        if (0 < i && null != CoreUtil.parameter_sx &&
                            i - 1 < CoreUtil.count(CoreUtil.parameter_sx)) unicode_s =
                                CoreUtil.parameter_sx[i - 1];
                    type_i = KIND_STR;
                    break;
                }

                // This test comes before _ORDER because the two share a prefix. _ORDER_BY1 starts
                // the clause with column 1, _ORDER_BY## and $$ give a blank, and any other suffix
                // is appended after a comma, so _ORDER_BY2 gives ,2.
                if (CoreUtil.starts_with_b(s_name_s, "_ORDER_BY"))
                {
                    unicode_s = CoreUtil.equal_b(s_name_s, "_ORDER_BY1") ? "ORDER BY 1" :
                        CoreUtil.equal_b(s_name_s, "_ORDER_BY##", "_ORDER_BY$$") ? " " :
                        "," + CoreUtil.substring_s(s_name_s, 9);
                    type_i = KIND_STR;
                    break;
                }

                // _ORDER## resets order_by_s. _ORDERn emits order_by_s, the number n and DESC when
                // item n has mark3_s D, then sets order_by_s to ','. _ORDER1 always restarts with
                // ORDER BY. For items 1 and 2 with item 2 marked D, the sequence gives ORDER BY 1
                // then ,2 DESC. An item marked C gives nothing and leaves the comma state alone.
                if (CoreUtil.starts_with_b(s_name_s, "_ORDER"))
                {
                    if (CoreUtil.equal_b(s_name_s, "_ORDER##", "_ORDER$$"))
                    {
                        unicode_s = " ";
                        order_by_s = "ORDER BY ";
                        type_i = KIND_STR;
                        break;
                    }
                    i = CoreUtil.to_int(CoreUtil.substring_s(s_name_s, 6), '-', 0, 1);
                    if (CoreUtil.length(s_name_s) > 6 && CoreUtil.return_b)
                    {
                        // While a grouping has set cube_rollup_s, the _ORDER names do not sort:
                        // _ORDER1 emits the closing text kept in cube_rollup_s, and other numbers
                        // emit nothing.
                        if (CoreUtil.equal_b(cube_rollup_s, ""))
                        {
                            if (1 == i)
                            {
                                order_by_s = "ORDER BY ";
                            }
                            s1_s = "";
                            if (CoreUtil.count(data_a) > i)
                            {
                                if (CoreUtil.equal_b(((ii_data_l)
                                    (CoreUtil.get_n(data_a, i))).mark3_s, "C"))
                                {
                                    unicode_s = "";
                                    type_i = KIND_STR;
                                    break;
                                }
                                if (CoreUtil.equal_b(((ii_data_l)
                                    (CoreUtil.get_n(data_a, i))).mark3_s, "D"))
                                    s1_s = " DESC";
                            }
                            unicode_s = order_by_s + CoreUtil.substring_s(s_name_s, 6) + s1_s;
                            order_by_s = ",";
                        }
                        else unicode_s = 1 == i ? cube_rollup_s : "";
                        type_i = KIND_STR;
                        break;
                    }
                }

                // _GROUP1 restarts GROUP BY and clears cube_rollup_s. With CONTROL_IX[C_CUBE] or
                // [C_ROLLUP] set, it adds cube1_s( or rollup1_s( when that text is non-empty. It
                // then keeps the closing text in cube_rollup_s for _ORDER1: cube2_s or rollup2_s
                // plus a blank, or ')' when that text is empty. In a statement, the _GROUP names
                // therefore come before _ORDER1.
                if (CoreUtil.starts_with_b(s_name_s, "_GROUP"))
                {
                    if (CoreUtil.equal_b(s_name_s, "_GROUP##", "_GROUP$$"))
                    {
                        unicode_s = " ";
                        group_by_s = "GROUP BY ";
                        type_i = KIND_STR;
                        break;
                    }
                    i = CoreUtil.to_int(CoreUtil.substring_s(s_name_s, 6), '-', 0, 1);
                    if (CoreUtil.length(s_name_s) > 6 && CoreUtil.return_b)
                    {
                        if (1 == i)
                        {
                            cube_rollup_s = "";
                            group_by_s = "GROUP BY ";
                            if (1 == CONTROL_IX[C_CUBE])
                            {
                                group_by_s += CoreUtil.equal_b(DatabaseHelper.db_n.cube1_s, "") ? "" : DatabaseHelper.db_n.cube1_s + "(";
                                cube_rollup_s = CoreUtil.equal_b(DatabaseHelper.db_n.cube2_s, "") ? ")" : DatabaseHelper.db_n.cube2_s + " ";
                            }
                            else if (1 == CONTROL_IX[C_ROLLUP])
                            {
                                group_by_s += CoreUtil.equal_b(DatabaseHelper.db_n.rollup1_s, "") ? "" : DatabaseHelper.db_n.rollup1_s + "(";
                                cube_rollup_s = CoreUtil.equal_b(DatabaseHelper.db_n.rollup2_s, "") ? ")" : DatabaseHelper.db_n.rollup2_s + " ";
                            }
                        }
                        // Only items with mark4_s G are grouped. Others give an empty string and
                        // leave group_by_s unchanged, so the first grouped item still gets GROUP
                        // BY.
                        if (CoreUtil.count(data_a) > i)
                            if (!CoreUtil.equal_b(((ii_data_l)(CoreUtil.get_n(data_a, i))).mark4_s, "G"))
                            {
                                unicode_s = "";
                                type_i = KIND_STR;
                                break;
                            }
                        unicode_s = group_by_s + select_s((ii_data_l)(CoreUtil.get_n(data_a, i)));
                        group_by_s = ",";
                        type_i = KIND_STR;
                        break;
                    }
                }

                // _SQL_VALUE_n reads sql0_a as a flat, row-by-row list and is 1-based; beyond the
                // end it gives an empty string. The type comes from the data item for its column:
                // with 3 columns, _SQL_VALUE_5 reads index 4, and 1 + 4 % 3 = 2 selects data item
                // 2.
                if (CoreUtil.starts_with_b(s_name_s, "_SQL_VALUE_"))
                {
                    i = CoreUtil.to_int(CoreUtil.substring_s(s_name_s, 11), '-', 0, 1);
                    if (CoreUtil.length(s_name_s) > 11 && CoreUtil.return_b)
                    {
                        if (1 > i)
                        {
                            CoreUtil.err_s = "bad _SQL_VALUE_[" + i + "]";
                            return false;
                        }
                    }
                    else return set_data_err_b(s2_si);
                    if (CoreUtil.count(sql0_a) < i) unicode_s = "";
                    else unicode_s = (string)CoreUtil.get_n(sql0_a, --i);
                    i = 1 + i % sql_column_cnt_ix[0];
                    if (CoreUtil.count(data_a) > i) type_c_ni.c =
                        CoreUtil.get_c(((ii_data_l)(CoreUtil.get_n(data_a, i))).type1_s, 0);
                    type_i = KIND_STR;
                    break;
                }

                if (CoreUtil.starts_with_b(s_name_s, "_MP_") ||
                    CoreUtil.starts_with_b(s_name_s, "_MX_") ||
                    CoreUtil.starts_with_b(s_name_s, "_WP_") ||
                    CoreUtil.starts_with_b(s_name_s, "_WX_"))
                {
                    if (8 == CoreUtil.length(s_name_s))
                    {
                        unicode_s = _pmx_s(s_name_s, CoreUtil.real_test_s, CoreUtil.inp_out_s,
                            CoreUtil.substring_s(s_name_s, 4, 4), job_part_s);
                        type_i = KIND_STR;
                        break;
                    }
                    if (13 == CoreUtil.length(s_name_s) && '_' == CoreUtil.get_c(s_name_s, 8))
                    {
                        unicode_s = _pmx_s(s_name_s, CoreUtil.substring_s(s_name_s, 4, 4),
                            CoreUtil.inp_out_s, CoreUtil.substring_s(s_name_s, 9, 4), job_part_s);
                        type_i = KIND_STR;
                        break;
                    }
                    if ('M' == CoreUtil.get_c(s_name_s, 2))
                        return set_data_err_b(s2_si);
                    if (10 == CoreUtil.length(s_name_s) && '_' == CoreUtil.get_c(s_name_s, 5))
                    {
                        unicode_s = _pmx_s(s_name_s, CoreUtil.real_test_s, CoreUtil.substring_s(s_name_s, 4, 1),
                            CoreUtil.substring_s(s_name_s, 6, 4), job_part_s);
                        type_i = KIND_STR;
                        break;
                    }
                    if (12 == CoreUtil.length(s_name_s) && '_' == CoreUtil.get_c(s_name_s, 7))
                    {
                        unicode_s = _pmx_s(s_name_s, CoreUtil.real_test_s, CoreUtil.substring_s(s_name_s, 4, 3),
                            CoreUtil.substring_s(s_name_s, 8, 4), job_part_s);
                        type_i = KIND_STR;
                        break;
                    }
                    if (15 == CoreUtil.length(s_name_s) && '_' == CoreUtil.get_c(s_name_s, 8) &&
                        '_' == CoreUtil.get_c(s_name_s, 10))
                    {
                        unicode_s = _pmx_s(s_name_s, CoreUtil.substring_s(s_name_s, 4, 4),
                            CoreUtil.substring_s(s_name_s, 9, 1), CoreUtil.substring_s(s_name_s, 11, 4), job_part_s);
                        type_i = KIND_STR;
                        break;
                    }
                    if (17 == CoreUtil.length(s_name_s) && '_' == CoreUtil.get_c(s_name_s, 8) &&
                        '_' == CoreUtil.get_c(s_name_s, 12))
                    {
                        unicode_s = _pmx_s(s_name_s, CoreUtil.substring_s(s_name_s, 4, 4),
                            CoreUtil.substring_s(s_name_s, 9, 3), CoreUtil.substring_s(s_name_s, 13, 4), job_part_s);
                        type_i = KIND_STR;
                        break;
                    }
                    return set_data_err_b(s2_si);
                }

                // _MA_ reads SYSTEM_ETC for the current menu permission and part, using the name
                // after _MA_ as the second key. A nonzero rc or an empty result fails with a
                // message naming the keys. The first four characters of the value are passed to
                // _pmx_s as the permission with _MP, and the next two characters are appended to
                // its result.
                if (CoreUtil.starts_with_b(s_name_s, "_MA_"))
                {
                    rc =
                    DatabaseHelper.sql_n.sql_dbo_zzzz("SELECT SYSTEM_ETC FROM " +
                        DatabaseHelper.sql_n.m_real_dbo_zzzzzz_s() +
                        "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_PART2:" +
                        DatabaseHelper.sql_string_s(CoreUtil.menu_permission_s + CoreUtil.part_s) +
                              "' AND SYSTEM_KEY2='" + DatabaseHelper.sql_string_s(CoreUtil.substring_s(s_name_s, 4)) +
                              "' AND Z_CANCEL=' '");
                    if (0 != rc || 0 == CoreUtil.count(DatabaseHelper.sql_n.sql_a))
                    {
                        CoreUtil.err_s = "(" + s_name_s + ") not found " +
                             "ZZZZZZ_ETC_TABLE/ZZZZZZ_PART2:" + CoreUtil.menu_permission_s + CoreUtil.part_s + "/" +
                                CoreUtil.substring_s(s_name_s, 4);
                        return false;
                    }
                    string SYSTEM_ETC_S = (string)CoreUtil.get_n(DatabaseHelper.sql_n.sql_a, 0);
                    unicode_s = _pmx_s("_MP", CoreUtil.real_test_s, "",
                             CoreUtil.substring_s(SYSTEM_ETC_S, 0, 4), job_part_s) +
                             CoreUtil.substring_s(SYSTEM_ETC_S, 4, 2);
                    type_i = KIND_STR;
                    break;
                }

                // This test comes before _UNION. The first member of a union chain (_UNION_ALL1,
                // ## or $$) emits nothing, and every later number emits UNION ALL, so statements
                // can be joined without a leading connective.
                if (CoreUtil.starts_with_b(s_name_s, "_UNION_ALL"))
                {
                    unicode_s = CoreUtil.equal_b(s_name_s, "_UNION_ALL1", "_UNION_ALL##", "_UNION_ALL$$") ? "" :
                        "UNION ALL";
                    type_i = KIND_STR;
                    break;
                }

                if (CoreUtil.starts_with_b(s_name_s, "_UNION"))
                {
                    unicode_s = CoreUtil.equal_b(s_name_s, "_UNION1", "_UNION##", "_UNION$$") ? "" : "UNION";
                    type_i = KIND_STR;
                    break;
                }

                // _FROMn takes join n, for n from 1 to count(join_a). It sets CoreUtil.x_s to the
                // alias of join_alias_my_a[n-1] before edit_b expands join_a[n-1], and _X later
                // returns that alias.
                if (CoreUtil.starts_with_b(s_name_s, "_FROM"))
                {
                    if (CoreUtil.equal_b(s_name_s, "_FROM##", "_FROM$$"))
                    {
                        unicode_s = " ";
                        type_i = KIND_STR;
                        break;
                    }
                    i = CoreUtil.to_int(CoreUtil.substring_s(s_name_s, 5), '-', 0, 1);
                    if (CoreUtil.length(s_name_s) > 5 && CoreUtil.return_b)
                    {
                        if (1 > i || CoreUtil.count(join_a) < i)
                        {
                            CoreUtil.err_s = "over (_FROM" + i + " > _FROM_COUNT(" + CoreUtil.count(join_a) + "))";
                            return false;
                        }
                        CoreUtil.x_s = DatabaseHelper.alias_s((string)CoreUtil.get_n(join_alias_my_a, i - 1));
                        unicode_s = (string)CoreUtil.get_n(join_a, i - 1);
                        DatabaseHelper.edit_b(right_ni, unicode_s);
                        unicode_s = right_ni.s;
                        type_i = KIND_STR;
                        break;
                    }
                }

                // _WHERE## resets the connective to WHERE. _WHEREn, for 1 to count(set_a)-1, wraps
                // set item n's where_s in parentheses after the current connective and then
                // switches the connective to AND. _WHERE1 always restarts with WHERE. Items with a
                // blank where_s emit nothing, so when item 1 is blank and item 2 is set, item 2's
                // output still starts with WHERE.
                if (CoreUtil.starts_with_b(s_name_s, "_WHERE"))
                {
                    if (CoreUtil.equal_b(s_name_s, "_WHERE##", "_WHERE$$"))
                    {
                        unicode_s = " ";
                        where_and_s = "WHERE";
                        type_i = KIND_STR;
                        break;
                    }
                    i = CoreUtil.to_int(CoreUtil.substring_s(s_name_s, 6), '-', 0, 1);
                    if (CoreUtil.length(s_name_s) > 6 && CoreUtil.return_b)
                    {
                        if (1 > i || CoreUtil.count(set_a) <= i)
                        {
                            CoreUtil.err_s = "over (_WHERE" + i + " > _SET_COUNT(" + (CoreUtil.count(set_a) - 1) + "))";
                            return false;
                        }
                        if (1 == i) where_and_s = "WHERE";
                        if (CoreUtil.equal_b(CoreUtil.trim_s(((ii_data_l)(CoreUtil.get_n(set_a, i))).where_s), ""))
                            unicode_s = "";
                        else
                        {
                            unicode_s = " " + where_and_s + (CoreUtil.equal_b(where_and_s, "AND") ? "  " : "") +
                                  "(" + CoreUtil.trim_s(((ii_data_l)(CoreUtil.get_n(set_a, i))).where_s) + ")";
                            where_and_s = "AND";
                        }
                        type_i = KIND_STR;
                        break;
                    }
                }

                // _LEFTn builds a LEFT OUTER JOIN for data item n only when alias_s reports no
                // conditions, tag or name and a nonzero in_not_like value, and the item's
                // dictionary_check_s starts with SECTION2, SELECT2 or LISTBOX2; otherwise it gives
                // an empty string. alias_s also sets CoreUtil.x_s, and edit_b then expands the
                // join text together with its ?_X? markers.
                if (CoreUtil.starts_with_b(s_name_s, "_LEFT"))
                {
                    if (CoreUtil.equal_b(s_name_s, "_LEFT##", "_LEFT$$"))
                    {
                        unicode_s = " ";
                        type_i = KIND_STR;
                        break;
                    }
                    i = CoreUtil.to_int(CoreUtil.substring_s(s_name_s, 5), '-', 0, 1);
                    if (CoreUtil.length(s_name_s) > 5 && CoreUtil.return_b)
                    {
                        if (1 > i || CoreUtil.count(data_a) <= i)
                        {
                            CoreUtil.err_s = "over (_LEFT" + i + " > _DATA_COUNT(" + (CoreUtil.count(data_a) - 1) + "))";
                            return false;
                        }
                        ValueHolder name_s = new ValueHolder();
                        ValueHolder tag_s = new ValueHolder();
                        ValueHolder conditions_s = new ValueHolder();
                        ValueHolder in_not_like_s = new ValueHolder();
                        CoreUtil.x_s = DatabaseHelper.alias_s(name_s, tag_s, conditions_s,
                             in_not_like_s, (ii_data_l)(CoreUtil.get_n(data_a, i)));
                        if (0 != conditions_s.i || 0 == in_not_like_s.i || 0 != tag_s.i || 0 != name_s.i)
                        {
                            unicode_s = "";
                            type_i = KIND_STR;
                            break;
                        }
                        if (!CoreUtil.starts_with_b(((ii_data_l)(CoreUtil.get_n(data_a, i))).dictionary_check_s, "SECTION2") &&
                          !CoreUtil.starts_with_b(((ii_data_l)(CoreUtil.get_n(data_a, i))).dictionary_check_s, "SELECT2") &&
                          !CoreUtil.starts_with_b(((ii_data_l)(CoreUtil.get_n(data_a, i))).dictionary_check_s, "LISTBOX2"))
                        {
                            unicode_s = "";
                            type_i = KIND_STR;
                            break;
                        }
                        unicode_s = "LEFT OUTER JOIN " +
                                       ((ii_data_l)(CoreUtil.get_n(data_a, i))).dictionary_table_s + " ?_X?" +
                                             CoreUtil.new_line_s() + " ON  " +
                                 DatabaseHelper.set_alias_s(CoreUtil.trim_s(((ii_data_l)(CoreUtil.get_n(data_a, i))).name_s)) +
                                             "." + CoreUtil.dot_string_s(((ii_data_l)(CoreUtil.get_n(data_a, i))).name_s) +
                                             "=?_X?." +
                                             ((ii_data_l)(CoreUtil.get_n(data_a, i))).dictionary_left_s;

                        DatabaseHelper.edit_b(right_ni, unicode_s);
                        unicode_s = right_ni.s;
                        type_i = KIND_STR;
                        break;
                    }
                }

                // The last '_' form is _n on its own, which gives the aliased column name of data
                // item n and is valid from 1 to count-1.
                i = CoreUtil.to_int(CoreUtil.substring_s(s_name_s, 1), '-', 0, 1);
                if (CoreUtil.length(s_name_s) > 1 && CoreUtil.return_b)
                {
                    if (1 > i || CoreUtil.count(data_a) <= i)
                    {
                        CoreUtil.err_s = "bad (data count[" + i + "])";
                        return false;
                    }
                    unicode_s = DatabaseHelper.set_alias_column_name_s(((ii_data_l)(CoreUtil.get_n(data_a, i))).name_s);
                    type_i = KIND_STR;
                    break;
                }
            }
            // i is reset to 0 before it is handed to find_name_b through find_name_i.
            i = 0;
            // Names of a single character skip the prefix tests and go to the data list lookup
            // after the loop.
            if (CoreUtil.length(s_name_s) < 2)
            {
                type_i = KIND_NAME;
                break;
            }
            int starts_with_minus = 0;
            // A ^name is rewritten into an @ZZZZZZ_LINK_ name, which the @ branch then looks up in
            // CoreUtil.fix_a. ^ABC becomes @ZZZZZZ_LINK_ABC_ followed by the first letter of
            // real_test_s, '_' and job_permission_s, while ^ABC_XYZ puts XYZ in place of the
            // permission. A '_' at index 1 or at the end counts as no '_'.
            if (CoreUtil.starts_with_b(s_name_s, "^"))
            {
                starts_with_minus = 1;
                int left_minus_pos_i;
                if (2 > (left_minus_pos_i = CoreUtil.index(s_name_s, '_')) ||
                    left_minus_pos_i + 1 == CoreUtil.length(s_name_s))
                    s_name_s = "@ZZZZZZ_LINK_" + CoreUtil.substring_s(s_name_s, 1) +
                        "_" + CoreUtil.substring_s(CoreUtil.real_test_s, 0, 1) + '_' +
                        job_permission_s;
                else
                    s_name_s = "@ZZZZZZ_LINK_" + CoreUtil.substring_s(s_name_s, 1, left_minus_pos_i - 1) +
                        "_" + CoreUtil.substring_s(CoreUtil.real_test_s, 0, 1) + '_' +
                        CoreUtil.substring_s(s_name_s, left_minus_pos_i + 1);
            }

            // @names are looked up in CoreUtil.fix_a, except under program_c 'F', where they are
            // refused. A hit returns the item's value (KIND_COMMON), or, for a rewritten ^name,
            // the text I_, system_s, '_' and the item's data_s. A miss gives an empty string when
            // CONTROL_IX[C_ERROR] is nonzero and an error otherwise.
            if (CoreUtil.starts_with_b(s_name_s, "@"))
            {
                if ('F' == DatabaseHelper.program_c)
                {
                    CoreUtil.err_s = "bad (data name file-job @..) (" + s2_si + ")";
                    return false;
                }
                // find_name_b exchanges its position through the find_name_i field and returns its
                // item in find_name_data_n, so both are copied right after the call.
                find_name_i = i;
                bool return_b = find_name_b(CoreUtil.substring_s(s_name_s, 1),
                                CoreUtil.fix_a);
                i = find_name_i;
                data_n = find_name_data_n;
                if (return_b)
                {
                    if (1 == starts_with_minus)
                    {
                        unicode_s = "I_" + CoreUtil.system_s + "_" + data_n.data_s;
                        type_i = KIND_STR;
                    }
                    else type_i = KIND_COMMON;
                    break;
                }
                if (0 != CONTROL_IX[C_ERROR])
                {
                    unicode_s = "";
                    type_i = KIND_STR;
                    break;
                }
                return set_data_err_b(s2_si);
            }
            // &names are looked up in table_a. &.COL gets table_alias_s inserted after the '&', so
            // with alias T it becomes &T.COL.
            if (CoreUtil.starts_with_b(s_name_s, "&"))
            {
                find_name_i = i;
                bool return_b = find_name_b(CoreUtil.starts_with_b(s_name_s, "&.") ?
                    "&" + table_alias_s + CoreUtil.substring_s(s_name_s, 1) : s_name_s, table_a);
                i = find_name_i;
                data_n = find_name_data_n;
                if (return_b)
                {
                    type_i = KIND_COMMON;
                    break;
                }
                else return set_data_err_b(s2_si);
            }
            // $names read saved old data through set_old_data_data_b and are refused under
            // program_c 'T'. The value text and type letter come from the set_data_data_s and
            // set_data_type_c fields.
            if (CoreUtil.starts_with_b(s_name_s, "$"))
            {
                if ('T' == DatabaseHelper.program_c)
                {
                    CoreUtil.err_s = "bad (data name time-job $..) (" + s2_si + ")";
                    return false;
                }
                bool return_b = set_old_data_data_b(CoreUtil.substring_s(s_name_s, 1));
                unicode_s = set_data_data_s;
                type_c_ni.c = set_data_type_c;
                if (return_b)
                {
                    type_i = KIND_STR;
                    break;
                }
                // When that lookup misses, $_SQL_COUNT, $_SQL_COLUMN and $_SQL_VALUE_n read the
                // SQL results of earlier entries in program_list_n.a. The search runs from the
                // second-to-last entry back to the first and skips entries whose program_s is NOT,
                // and the first entry examined answers. When no entry is left, the counts default
                // to 0 and the value to empty.
                if (CoreUtil.equal_b(s_name_s, "$_SQL_COUNT", "$_SQL_COLUMN") ||
                    CoreUtil.starts_with_b(s_name_s, "$_SQL_VALUE_"))
                {
                    if (CoreUtil.equal_b(s_name_s, "$_SQL_COUNT", "$_SQL_COLUMN"))
                    {
                        unicode_s = "0";
                        type_i = KIND_SQL_COLUMN;
                    }
                    else
                    {
                        unicode_s = "";
                        type_i = KIND_STR;
                    }

                    int program_i = CoreUtil.count(DatabaseHelper.program_list_n.a) - 2;
                    while (0 <= program_i)
                    {
                        if (CoreUtil.equal_b(((ii_program_l)
                            (CoreUtil.get_n(DatabaseHelper.program_list_n.a, program_i))).program_s, "NOT"))
                        {
                            program_i--;
                            continue;
                        }

                        if (CoreUtil.starts_with_b(s_name_s, "$_SQL_VALUE_"))
                        {
                            // The value form follows _SQL_VALUE_n above, but uses that entry's
                            // sql0_a, column count and data_a.
                            i = CoreUtil.to_int(CoreUtil.substring_s(s_name_s, 12), '-', 0, 1);
                            if (CoreUtil.length(s_name_s) > 12 && CoreUtil.return_b)
                            {
                                if (1 > i) return set_data_err_b(s2_si);
                            }
                            else return set_data_err_b(s2_si);
                            if (CoreUtil.count(((ii_program_l)(
                                CoreUtil.get_n(DatabaseHelper.program_list_n.a, program_i))).sql0_a) < i)
                                unicode_s = "";
                            else
                                unicode_s = (string)CoreUtil.get_n(((ii_program_l)(
                                    CoreUtil.get_n(DatabaseHelper.program_list_n.a, program_i))).sql0_a, --i);
                            i = 1 + i % ((ii_program_l)(
                                CoreUtil.get_n(DatabaseHelper.program_list_n.a, program_i))).sql_column_cnt_ix[0];
                            if (CoreUtil.count(((ii_program_l)(CoreUtil.get_n(
                                DatabaseHelper.program_list_n.a, program_i))).data_a) > i)
                                type_c_ni.c = CoreUtil.get_c(((ii_data_l)(CoreUtil.get_n(
                                    ((ii_program_l)(CoreUtil.get_n(
                                    DatabaseHelper.program_list_n.a, program_i))).data_a,
                                    i))).type1_s, 0);
                            break;
                        }
                        if (CoreUtil.equal_b(s_name_s, "$_SQL_COUNT"))
                        {
                            unicode_s = CoreUtil.to_string_s(((ii_program_l)(
                                CoreUtil.get_n(DatabaseHelper.program_list_n.a, program_i))).sql_record_cnt_ix[0]);
                            type_i = KIND_SQL_COLUMN;
                            break;
                        }
                        if (CoreUtil.equal_b(s_name_s, "$_SQL_COLUMN"))
                        {
                            unicode_s = CoreUtil.to_string_s(((ii_program_l)(
                                CoreUtil.get_n(DatabaseHelper.program_list_n.a, program_i))).sql_column_cnt_ix[0]);
                            type_i = KIND_SQL_COLUMN;
                            break;
                        }
                        program_i--;
                    }
                    break;
                }
                return set_data_err_b(s2_si);
            }
            // #names come from CoreUtil.common_a and are refused under program_c 'T' unless
            // CoreUtil.sw_cgi is nonzero. A missing name is an error only when sw_ii is 1;
            // otherwise it resolves to an empty string.
            if (CoreUtil.starts_with_b(s_name_s, "#"))
            {
                if ('T' == DatabaseHelper.program_c && 0 == CoreUtil.sw_cgi)
                {
                    CoreUtil.err_s = "bad (data name time-job #..) (" + s2_si + ")";
                    return false;
                }
                find_name_i = i;
                bool return_b = find_name_b(s_name_s, CoreUtil.common_a);
                i = find_name_i;
                data_n = find_name_data_n;
                if (return_b)
                {
                    type_i = KIND_COMMON;
                    break;
                }
                if (1 == sw_ii)
                {
                    CoreUtil.err_s = "not found (data name) (#" + s2_si + ")";
                    return false;
                }
                unicode_s = "";
                type_i = KIND_STR;
                break;
            }
            // !names are refused under program_c 'T' and while now_kind_s starts with STOP.
            // get_keep fills DatabaseHelper.sql_n.sql_a. A result of exactly two entries with an
            // empty second entry gives the first entry as the value, and any other shape gives an
            // empty string.
            if (CoreUtil.starts_with_b(s_name_s, "!"))
            {
                if ('T' == DatabaseHelper.program_c)
                {
                    CoreUtil.err_s = "bad (data name time-job !..) (" + s2_si + ")";
                    return false;
                }
                if (CoreUtil.starts_with_b(now_kind_s, "STOP"))
                {
                    CoreUtil.err_s = "bad (data name STOP.. !..) (" + s2_si + ")";
                    return false;
                }
                get_keep(CoreUtil.substring_s(s_name_s, 1));
                if (2 == CoreUtil.count(DatabaseHelper.sql_n.sql_a) &&
                    CoreUtil.equal_b((string)CoreUtil.get_n(DatabaseHelper.sql_n.sql_a, 1), ""))
                    unicode_s = (string)CoreUtil.get_n(DatabaseHelper.sql_n.sql_a, 0);
                else unicode_s = "";
                type_i = KIND_STR;
                break;
            }
            // Anything else leaves type_i at KIND_NONE, KIND_JOB or KIND_NAME for the list lookup
            // below.
            break;
        }
        // Plain names are searched in data_a, then set_a, then work_a. The first list that holds
        // the name wins, and a name found in none of them is an error.
        if (KIND_NAME >= type_i)
        {
            if (set_data_data_b(s_name_s, data_a)) type_i = KIND_DATA;
            else if (set_data_data_b(s_name_s, set_a)) type_i = KIND_DATA;
            else if (set_data_data_b(s_name_s, work_a)) type_i = KIND_DATA;
            else return set_data_err_b(s2_si);
        }
        // set_data_data_b leaves its item, value text and type letter in the set_data_data_*
        // fields, which are copied here.
        if (KIND_DATA >= type_i)
        {
            data_n = set_data_data_n;
            unicode_s = set_data_data_s;
            type_c_ni.c = set_data_type_c;
            type_i = KIND_VALUE;
        }
        // Common items give their data_s and the first letter of type1_s, or a blank when type1_s
        // is empty.
        if (KIND_COMMON >= type_i)
        {
            unicode_s = data_n.data_s;
            type_c_ni.c = 1 > CoreUtil.length(data_n.type1_s) ? ' ' : CoreUtil.get_c(data_n.type1_s, 0);
            type_i = KIND_VALUE;
        }
        // Lower kinds have already become KIND_VALUE above, so only KIND_SQL_COLUMN can still
        // reach this step, and only the numeric reserved names get type '+'.
        if (KIND_SQL_COLUMN >= type_i)
            type_c_ni.c = '+';
        // Only KIND_STR and KIND_SQL_COLUMN results drop data_n, so item modifiers such as
        // @LENGTH0 or @TITLE later fail for them through set_data_err2_b.
        if (KIND_STR >= type_i)
            data_n = null;
        if (KIND_VALUE >= type_i)
        {
            // Without a position suffix the value is returned as it is. With one,
            // CoreUtil.set_unicode_s receives the first number, the second number (-1 for NAME[p])
            // and kind_i.
            if (-1 == i_i.i)
            {
                s_ni.s = unicode_s;
            }
            else
            {
                s_ni.s = CoreUtil.set_unicode_s(unicode_s, i_i.i, j_i.i, kind_i);
            }

            // The @ modifier split off earlier is applied after the position, so NAME[2;3]@LENGTH
            // gives the length of the extracted part. Most text modifiers set the type to ' ', and
            // counting ones set '+'.
            if (!CoreUtil.equal_b(str_s, ""))
            {
                if (CoreUtil.equal_b(str_s, "@COUNT"))
                {
                    s_ni.s = CoreUtil.to_string_s(CoreUtil.unicode_length(s_ni.s));
                    type_c_ni.c = '+';
                }
                else if (CoreUtil.equal_b(str_s, "@FORM_LENGTH"))
                {
                    s_ni.s = CoreUtil.to_string_s(CoreUtil.form_length(s_ni.s));
                    type_c_ni.c = '+';
                }
                else if (CoreUtil.equal_b(str_s, "@LENGTH"))
                {
                    s_ni.s = CoreUtil.to_string_s(CoreUtil.length(s_ni.s));
                    type_c_ni.c = '+';
                }
                else if (CoreUtil.equal_b(str_s, "@LOWER"))
                {
                    s_ni.s = CoreUtil.lower_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (CoreUtil.equal_b(str_s, "@UPPER"))
                {
                    s_ni.s = CoreUtil.upper_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (CoreUtil.equal_b(str_s, "@ARG"))
                {
                    s_ni.s = CoreUtil.arg_set_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (CoreUtil.equal_b(str_s, "@CODE"))
                {
                    // @CODE of an empty value gives 1; otherwise it gives kind_code of the first
                    // character.
                    s_ni.s = CoreUtil.equal_b(s_ni.s, "") ? "1" :
                        CoreUtil.to_string_s(CoreUtil.kind_code(CoreUtil.get_c(s_ni.s, 0)));
                    type_c_ni.c = '+';
                }
                else if (CoreUtil.equal_b(str_s, "@CODE39"))
                {
                    s_ni.s = CoreUtil.code39_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (CoreUtil.equal_b(str_s, "@DATE_GOOD"))
                {
                    s_ni.s = CoreUtil.date_good_s(s_ni.s, 0);
                    type_c_ni.c = ' ';
                }
                else if (CoreUtil.equal_b(str_s, "@DATETIME"))
                {
                    s_ni.s = CoreUtil.date_time_edit_s(s_ni.s, 2);
                    type_c_ni.c = ' ';
                }
                else if (CoreUtil.equal_b(str_s, "@DATETIME_GOOD"))
                {
                    s_ni.s = CoreUtil.date_time_good_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (CoreUtil.equal_b(str_s, "@DIGIT11"))
                {
                    s_ni.s = CoreUtil.digit11_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (CoreUtil.equal_b(str_s, "@EDIT_ERROR"))
                {
                    DatabaseHelper.edit_b(s_ni, s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (CoreUtil.equal_b(str_s, "@FULL_SIZE"))
                {
                    s_ni.s = CoreUtil.full_size_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (CoreUtil.equal_b(str_s, "@JAN"))
                {
                    s_ni.s = CoreUtil.jan_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (CoreUtil.equal_b(str_s, "@NEXT"))
                {
                    s_ni.s = CoreUtil.next_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (CoreUtil.equal_b(str_s, "@SPACE"))
                {
                    // @SPACE turns each character below blank into a blank and keeps the type that
                    // was already set.
                    string space_org_s = s_ni.s;
                    s_ni.s = "";
                    for (i = 0; i < CoreUtil.length(space_org_s); i++)
                        s_ni.s += ' ' > CoreUtil.get_c(space_org_s, i) ? ' ' : CoreUtil.get_c(space_org_s, i);
                }
                else if (CoreUtil.equal_b(str_s, "@SPACE_ERASE"))
                {
                    s_ni.s = CoreUtil.replace_s(s_ni.s, " ", "");
                    type_c_ni.c = ' ';
                }
                else if (CoreUtil.equal_b(str_s, "@TRIM"))
                {
                    s_ni.s = CoreUtil.trim_s(s_ni.s);
                    type_c_ni.c = ' ';
                }
                else if (CoreUtil.equal_b(str_s, "@URL_DECODE"))
                {
                    s_ni.s = CoreUtil.url_decode_s(s_ni.s, url_encode_decode_s);
                    type_c_ni.c = ' ';
                }
                else if (CoreUtil.equal_b(str_s, "@URL_ENCODE"))
                {
                    s_ni.s = CoreUtil.url_encode_s(s_ni.s, url_encode_decode_s);
                    type_c_ni.c = ' ';
                }

                else
                {
                    // The remaining modifiers read attributes of the data item itself and need
                    // data_n, which only item lookups keep. @OLD returns the saved value together
                    // with the item's type letter.
                    if (null == data_n) return set_data_err2_b(str_s);
                    if (CoreUtil.equal_b(str_s, "@LENGTH0"))
                    {
                        s_ni.s = CoreUtil.to_string_s(data_n.length0);
                        type_c_ni.c = '+';
                    }
                    else if (CoreUtil.equal_b(str_s, "@LENGTH1"))
                    {
                        s_ni.s = CoreUtil.to_string_s(data_n.length1);
                        type_c_ni.c = '+';
                    }
                    else if (CoreUtil.equal_b(str_s, "@LENGTH2"))
                    {
                        s_ni.s = CoreUtil.to_string_s(data_n.length2);
                        type_c_ni.c = '+';
                    }
                    else if (CoreUtil.equal_b(str_s, "@MARK1"))
                    {
                        s_ni.s = CoreUtil.to_string_s(data_n.mark1_c);
                        type_c_ni.c = ' ';
                    }
                    else if (CoreUtil.equal_b(str_s, "@MARK2"))
                    {
                        s_ni.s = CoreUtil.to_string_s(data_n.mark2_c);
                        type_c_ni.c = ' ';
                    }
                    else if (CoreUtil.equal_b(str_s, "@MARK3"))
                    {
                        s_ni.s = data_n.mark3_s;
                        type_c_ni.c = ' ';
                    }
                    else if (CoreUtil.equal_b(str_s, "@MARK4"))
                    {
                        s_ni.s = data_n.mark4_s;
                        type_c_ni.c = ' ';
                    }
                    else if (CoreUtil.equal_b(str_s, "@OLD"))
                    {
                        s_ni.s = data_n.data_save_s;
                        type_c_ni.c = 1 > CoreUtil.length(data_n.type1_s) ? ' ' : CoreUtil.get_c(data_n.type1_s, 0);
                    }
                    else if (CoreUtil.equal_b(str_s, "@SELECT"))
                    {
                        s_ni.s = data_n.select_s;
                        type_c_ni.c = ' ';
                    }
                    else if (CoreUtil.equal_b(str_s, "@TITLE"))
                    {
                        s_ni.s = data_n.title_s;
                        type_c_ni.c = ' ';
                    }
                    else if (CoreUtil.equal_b(str_s, "@TYPE1"))
                    {
                        s_ni.s = data_n.type1_s;
                        type_c_ni.c = ' ';
                    }
                    else if (CoreUtil.equal_b(str_s, "@TYPE2"))
                    {
                        s_ni.s = CoreUtil.to_string_s(data_n.type2_c);
                        type_c_ni.c = ' ';
                    }
                    else if (CoreUtil.equal_b(str_s, "@WHERE"))
                    {
                        s_ni.s = data_n.where_s;
                        type_c_ni.c = ' ';
                    }

                    else return set_data_err2_b(str_s);
                }
            }
        }
        if (0 == amp_i) return true;
        s_ni.s = str1_s + s_equal_s + (CoreUtil.equal_b(s_amp_s, "'") ? DatabaseHelper.db_n.n_s : "") +
              s_amp_s + amp_s + (CoreUtil.equal_b(s_amp_s, "") && CoreUtil.equal_b(s_ni.s, "") ? "0" : "") +
              s_ni.s + amp2_s + s_amp_s;
        return true;
    }
}
