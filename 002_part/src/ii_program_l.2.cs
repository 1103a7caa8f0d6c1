/*
 * Turns one data reference from the program's expression text into a string value in s_ni.s and a
 * one-character type mark in type_c_ni.c, and returns false on failure, with messages written to
 * z_n.err_s by the checks shown here. The input is tried in a fixed order: empty and quoted
 * literals, a NAME[position;length] suffix, numbers and 0x codes, an @modifier, underscore
 * keywords, function calls that build SQL or markup text, prefixed lookups (^, @, &, $, #, !) and
 * finally the data, set and work lists. A stage number picks which finishing steps run. Several
 * keywords read or advance shared fields such as where_and_s, order_by_s, group_by_s and
 * continue_s, so the order of calls matters.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

public partial class ii_program_l
{
    //-OBJ----------------------------------------------------------------
    private bool get_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni, string s1_si, string s2_si, int sw_ii)
    {     // error OUT s_ni

        //--SET--
        string s = s1_si + s2_si;

        //--DATA--
        s_ni.s = "";
        // Both outputs start blank. s_ni.s is written again only on a success path or in the final
        // block, so a false return from any earlier step leaves it empty. The type mark stays a
        // space unless a later step assigns one.
        type_c_ni.c = ' ';

        // data_n holds the data entry whose value is returned. The lookup stages replace it, and
        // the keyword stages set it to null so that @ modifiers which need an entry can tell that
        // there is none.
        ii_data_l data_n = new ii_data_l();
        ii_zz_l wk_ni = new ii_zz_l();
        ii_zz_l wk2_ni = new ii_zz_l();
        // -1 means that no [position] or ;length part was parsed. The final block tests wk_ni.i
        // against -1 before calling set_unicode_s, and wk2_ni.i stays -1 when only a position is
        // written, as in NAME[3].
        wk_ni.i = -1;
        wk2_ni.i = -1;
        // length2_i is passed to set_unicode_s as its last argument. It starts at 1 and becomes 0
        // only when a second ';' follows the position, as in NAME[3;;5]. s3_s receives the
        // @modifier split off the name and stays empty when there is none.
        int length2_i = 1; string data_s = ""; string s3_s = "";

        // While the bracket text is scanned, index_ni.i is the position in s that scanning
        // continues from. The code reads the scanned word from word_ni.s and tests the stop
        // character in word_c_ni.c.
        string string_s; ii_zz_l index_ni = new ii_zz_l(); ii_zz_l word_ni = new ii_zz_l(); ii_zz_l word_c_ni = new ii_zz_l();

        data_n = new ii_data_l();
        // These values serve the comparison form _xx&NAME. mark_s becomes "?" when the right side
        // is resolved as a data value, and mark3_s and mark4_s build the operator. left_i chooses
        // how much of the column name is kept: -5 the full aliased name, 0 or a dot position a
        // trimmed name, -9 none.
        int left_i = -5; string mark_s = ""; string mark2_s = ""; string mark3_s = ""; string mark4_s = "";

        //--TEST--
        if (z_n.equal_b(s, "")) { s_ni.s = ""; return true; }

        //--QUOTED--
        if (z_n.length(s) > 1 && z_n.get_c(s, 0) == '\'' && z_n.get_c(s, z_n.length(s) - 1) == '\'') { s_ni.s = z_n.replace_s(z_n.substring_s(s, 1, z_n.length(s) - 2), "''", "'"); return true; }

        // Keywords and names are matched in upper case with surrounding blanks removed, so _today
        // and _TODAY resolve alike. The untouched s is still used by the bracket scan, the number
        // tests and the hexadecimal test.
        string_s = z_n.trim_s(z_n.upper_s(s));

        // The pass numbers are entry points into the finishing blocks at the end, and each block
        // runs only when pass_i is at most its number. Pass 8 skips them all, 7 applies only
        // position and modifier, 6 also drops data_n, and 5 first marks the value numeric. Pass 4
        // copies value and type from data_n, 3 copies them from the set_data_data fields, and 2
        // first searches the lists. Passes 3 and 4 raise pass_i to 7, so the steps for 5 and 6 are
        // then skipped.
        int pass_1_i = 1; int pass_2_i = 2; int pass_3_i = 3; int pass_4_i = 4;
        int pass_5_i = 5; int pass_6_i = 6; int pass_7_i = 7; int pass_8_i = 8;
        // pass_i 0 means nothing is decided yet and 1 means a NAME[...] suffix was parsed; both
        // let the main resolution loop run. Because not_blank_i is 0, the bracket branch needs a
        // '[' after at least one character.
        int pass_i = 0; int not_blank_i = 0;
        // index_i is reused for several values: the '[' position, the '@' position, the keyword
        // number from the table and scan positions in the comparison form.
        int index_i;

        //--NAME[POSITION;LENGTH]
        index_ni.i = index_i = z_n.index(s, '[');
        // The branch runs only when a '[' is found past position 0, as in CODE[2;3]. A leading
        // '[', or none at all, leaves pass_i at 0.
        if (not_blank_i < index_i)
        {
            // This for(;;) is a block that runs once and is left by break, so the blank-name case
            // can bail out early.
            for (; ; )
            {
                // string_s becomes the upper-case name before '['. For "code[2;3]" it is "CODE",
                // and index_ni.i moves from the '[' at 4 to 5, where the position text starts.
                string_s = z_n.upper_s(z_n.trim_s(z_n.substring_s(s, 0, index_ni.i)));
                index_ni.i++;
                if (z_n.equal_b(string_s, ""))
                {
                    // When only blanks precede '[', the bracket text is not treated as a position.
                    // The whole trimmed text is restored as the name, the scan position is reset
                    // and pass_i stays 0, so the number and hexadecimal tests still run.
                    string_s = z_n.trim_s(z_n.upper_s(s));
                    index_ni.i = 0;
                    break;
                }

                //--DATANAME
                if (!z_n.word_b(word_ni, index_ni, word_c_ni, s, ";]", 1)) { return false; }

                // A ';' stop character means a length follows. Characters whose code is below ' '
                // are skipped first (the space itself is not), and an immediate second ';'
                // switches length2_i to 0 before the length is read.
                if (word_c_ni.c == ';')
                {
                    for (; ; )
                    {
                        // The loop stops at the end of s or at the first character whose code is a
                        // space or higher.
                        if (z_n.length(s) > index_ni.i && ' ' > z_n.get_c(s, index_ni.i)) { index_ni.i++; } else { break; }
                    }
                    if (z_n.length(s) > index_ni.i && z_n.get_c(s, index_ni.i) == ';')
                    {
                        length2_i = 0;
                        index_ni.i++;
                    }
                }
                // compute_b evaluates the position text into wk_ni.i, and its failure is passed up
                // unchanged. A result of 0 is refused with a "bad (position)" message that quotes
                // the word.
                if (!compute_b(wk_ni, word_ni.s)) { return false; }
                if (wk_ni.i == 0) { z_n.err_s = "bad (position) (" + word_ni.s + ") "; return false; }

                // Only a ';' stop means a length was written; with ']' right after the position,
                // wk2_ni.i stays -1. If compute_b yields 2 and 3, CODE[2;3] leaves wk_ni.i at 2
                // and wk2_ni.i at 3, while CODE[2] leaves 2 and -1.
                if (word_c_ni.c == ';')
                {
                    //--LENGTH2
                    if (!z_n.word_b(word_ni, index_ni, word_c_ni, s, "]", 1)) { return false; }

                    if (!compute_b(wk2_ni, word_ni.s)) { return false; }
                }

                // pass_i 1 skips the number and hexadecimal tests but still lets the main loop
                // resolve the name CODE. The cut by position happens in the final block.
                pass_i = pass_1_i;
                break;
            }
        }

        // Only a text without a usable NAME[...] suffix is tried as a literal number or code. A
        // match ends at pass 8, which returns the text as written and skips modifiers and
        // positions.
        if (pass_i == 0)
        {
            // hex_i collects the character code of a 0x literal.
            int hex_i = 0;
            // This is a breakable block; if nothing matches, it is left with pass_i still 0.
            for (; ; )
            {
                //--NUMBER
                z_n.to_decimal_d(s, '-', z_n.decimal_d(0), 0);
                // to_decimal_d and to_double_o report success through z_n.return_b, and only that
                // flag is used. The original s, not the upper-case copy, becomes the value with
                // type mark '-'.
                if (z_n.return_b) { s_ni.s = s; type_c_ni.c = '-'; pass_i = pass_8_i; break; }

                // A text that fails the decimal test is retried as a double and, on success,
                // accepted the same way.
                z_n.to_double_o(s, 0.0, 0);
                if (z_n.return_b) { s_ni.s = s; type_c_ni.c = '-'; pass_i = pass_8_i; break; }

                //--HEXDECIMAL
                data_s = z_n.upper_s(s);
                // A 0x literal of total length 3 to 6 becomes a single character with that code.
                // "0x41" gives hex_i 4*16+1 = 65, and the value is the character with code 65.
                // Digits are read until the first non-hex character, so "0x4G" yields the
                // character with code 4.
                if (z_n.starts_with_b(data_s, "0X") && 3 <= z_n.length(data_s) && 6 >= z_n.length(data_s))
                {
                    // The field i serves as the digit index, starting right after "0X".
                    i = 2;
                    while (z_n.length(data_s) > i)
                    {
                        if (z_n.hex(z_n.get_c(data_s, i)) == -1) { break; }
                        hex_i = hex_i * 16 + z_n.hex(z_n.get_c(data_s, i));
                        i++;
                    }
                    s_ni.s = z_n.to_string_s((char)hex_i);
                    // Pass 8 bypasses every finishing block, so no @modifier or position applies
                    // and the type mark stays the initial space.
                    pass_i = pass_8_i;
                    break;
                }
                // A non-hex text leaves pass_i at 0, but data_s now holds the upper-case input.
                // Later paths that do not assign data_s, such as the ! prefix, return it as it
                // stands.
                break;
            }
        }

        // The while runs at most once, for pass_i 0 or 1, and is left by break. Each branch
        // returns, sets pass_i and breaks, or falls through to the next prefix test; the last step
        // is the list lookup of pass 2.
        while (pass_1_i >= pass_i)
        {
            //--NAME@MODIFIER
            if (z_n.length(string_s) > 2)
            {
                // The modifier is looked for from position 1, so a leading '@' (the lookup prefix)
                // is never taken as one, and only names longer than two characters are split.
                // "#CODE@LENGTH" becomes string_s "#CODE" and s3_s "@LENGTH", which the final
                // block applies to the resolved value.
                i = index_i = z_n.index(string_s, '@', 1);
                if (index_i != -1)
                {
                    s3_s = z_n.upper_s(z_n.substring_s(string_s, i));
                    string_s = z_n.upper_s(z_n.substring_s(string_s, 0, i));
                }
            }

            // An underscore name is tried in turn as a fixed keyword, a function call, a
            // comparison, and a series of numbered or prefixed forms. A name matching none of them
            // leaves this branch with pass_i unchanged and reaches the list lookup.
            if (z_n.starts_with_b(string_s, "_"))
            {
                //--KEYWORD
                if (string_s != null)
                {
                    // The keyword table is built only while m is null and then kept in m, so later
                    // calls reuse it.
                    if (m == null)
                    {
                        // Several spellings map to one number; for example _(C, _C( and _CL all
                        // give 21. Dictionary.Add throws on a duplicate key, so each new keyword
                        // needs a unique string, and its number must match a case of the switch
                        // below.
                        Dictionary<string, int> d_m = new Dictionary<string, int>(321);
                        d_m.Add("_", 0); d_m.Add("_A", 1); d_m.Add("_AND_SPACE", 2); d_m.Add("_ARG", 3); d_m.Add("_C", 4);
                        d_m.Add("_CGI_INFO", 5); d_m.Add("_CGI_INFO_BEGIN", 6); d_m.Add("_CGI_INFO_JOB", 7); d_m.Add("_CGI_INFO_END", 8);
                        d_m.Add("_CHECK_TYPE", 9); d_m.Add("_CHECK1_TYPE", 10); d_m.Add("_CHECK2_TYPE1", 11);
                        d_m.Add("_CHECK2_TYPE1_CHAR", 12); d_m.Add("_CHECK2_TYPE1_NCHAR", 13); d_m.Add("_CHECK2_TYPE1_DECIMAL", 14);
                        d_m.Add("_CHECK2_TYPE1_FLOAT", 15); d_m.Add("_CHECK2_TYPE1_DATETIME", 16); d_m.Add("_CHECK2_TYPE1_INT", 17);
                        d_m.Add("_CHECK2_TYPE2_CHAR", 18); d_m.Add("_CHECK2_TYPE2_NCHAR", 19); d_m.Add("_CHECK2_TYPE2_DECIMAL", 20);
                        d_m.Add("_(C", 21); d_m.Add("_C(", 21); d_m.Add("_CL", 21); d_m.Add("_CODE", 22); d_m.Add("_CODE39", 23);
                        d_m.Add("_COMPUTER", 24); d_m.Add("_COMPUTER_NAME", 25); d_m.Add("_COUNTER", 26);
                        d_m.Add("_)C", 27); d_m.Add("_C)", 27); d_m.Add("_CR", 27);
                        d_m.Add("_CURSOR_BEGIN", 28); d_m.Add("_CURSOR_CURSOR", 29); d_m.Add("_CURSOR_END", 30); d_m.Add("_CURSOR_FETCH", 31);
                        d_m.Add("_CURSOR_LOOP", 32); d_m.Add("_CURSOR_START", 33); d_m.Add("_CURSOR_STOP", 34);
                        d_m.Add("_DATE", 35); d_m.Add("_DATE_GOOD", 36); d_m.Add("_DATETIME", 37); d_m.Add("_DATETIME_GOOD", 38); d_m.Add("_DIGIT11", 39);
                        d_m.Add("_DB", 40); d_m.Add("_DB_ERROR", 41); d_m.Add("_DB_HEADER", 42); d_m.Add("_DB_I_ERROR", 43); d_m.Add("_DB_SOFT", 44);
                        d_m.Add("_DRIVES", 45); d_m.Add("_E", 46); d_m.Add("_EC", 47); d_m.Add("_EDIT", 48); d_m.Add("_EDIT_ERROR", 49);
                        d_m.Add("_ENVIRONMENT", 50); d_m.Add("_ERROR", 51); d_m.Add("_EXE_NAME", 52); d_m.Add("_EXE_OPTION", 53);
                        d_m.Add("_EXE_PARAM", 54); d_m.Add("_EXE_PATH", 55);
                        d_m.Add("_FIND_CHAR", 56); d_m.Add("_FIND_CHAR_NOT", 57); d_m.Add("_FIND_CHAR_LAST", 58); d_m.Add("_FIND_CHAR_LAST_NOT", 59);
                        d_m.Add("_FIND_COUNT", 60); d_m.Add("_FIND_REPEAT", 61); d_m.Add("_FIND_STRING", 62); d_m.Add("_FIND_STRING_NOT", 63);
                        d_m.Add("_FIND_STRING_LAST", 64); d_m.Add("_FIND_STRING_LAST_NOT", 65); d_m.Add("_FOR", 66); d_m.Add("_FROM", 67);
                        d_m.Add("_PART", 68); d_m.Add("_PI", 69); d_m.Add("_SETUP", 70); d_m.Add("_SPACE", 71); d_m.Add("_SPACE_ERASE", 72);
                        d_m.Add("_SQL", 73); d_m.Add("_SQL_FILE", 74); d_m.Add("_SQL_FILE_COUNT", 75); d_m.Add("_SQL_FILE_COLUMN", 76); d_m.Add("_SQL_OLD", 77);
                        d_m.Add("_FRAMEWORK", 78); d_m.Add("_FROM_WORK", 79); d_m.Add("_FROM_COUNT", 80); d_m.Add("_FROM_DUAL", 81); d_m.Add("_FULL_SIZE", 82);
                        d_m.Add("_FUNC_BEGIN", 83); d_m.Add("_FUNC_END", 84); d_m.Add("_FUNC_RETURNS", 85); d_m.Add("_HAVING", 86); d_m.Add("_HHMM", 87);
                        d_m.Add("_ICHART", 88); d_m.Add("_IPRINT", 88); d_m.Add("_ICHART2", 89); d_m.Add("_IPRINT2", 89);
                        d_m.Add("_INP_OUT", 90); d_m.Add("_INSTANCE", 91); d_m.Add("_I", 92); d_m.Add("_IDB_L", 93); d_m.Add("_IV", 94);
                        d_m.Add("_JAN", 95); d_m.Add("_JOB", 96); d_m.Add("_JOB_CGI", 97); d_m.Add("_JOB_NAME", 98); d_m.Add("_JOB_PART", 99);
                        d_m.Add("_JOB_PERMISSION", 100); d_m.Add("_JSON", 101); d_m.Add("_SQL_PERMISSION", 102); d_m.Add("_L", 103);
                        d_m.Add("_LANG", 104); d_m.Add("_LANG_SYSTEM", 105); d_m.Add("_LOCK1", 106); d_m.Add("_LOCK2", 107);
                        d_m.Add("_LOGIN_ID", 108); d_m.Add("_LOGIN_ID_ADMIN", 109); d_m.Add("_LOWER", 110);
                        d_m.Add("_M", 111); d_m.Add("_MM", 111); d_m.Add("_MX", 111); d_m.Add("_M_REAL", 112); d_m.Add("_M_TEST", 112);
                        d_m.Add("_MM_REAL", 113); d_m.Add("_MM_TEST", 113); d_m.Add("_MENU_KIND", 114); d_m.Add("_MENU_PERMISSION", 115);
                        d_m.Add("_MENU_SECURITY", 116); d_m.Add("_N", 117); d_m.Add("_NEXT", 118); d_m.Add("_NEW_LINE", 119);
                        d_m.Add("_NOW_DATE", 120); d_m.Add("_NOW0", 121); d_m.Add("_NOW8", 122); d_m.Add("_NOW17", 123); d_m.Add("_O", 124);
                        d_m.Add("_O_INSERT", 125); d_m.Add("_O_INSERT2", 125); d_m.Add("_O_UPDATE_ADD", 125); d_m.Add("_O_UPDATE_ADD2", 125);
                        d_m.Add("_O_UPDATE_CHANGE", 125); d_m.Add("_O_UPD_CHA", 125); d_m.Add("_O_UPDATE_CHANGE2", 125); d_m.Add("_O_UPD_CHA2", 125);
                        d_m.Add("_O_DATA", 126); d_m.Add("_O_DATA_SQL", 127); d_m.Add("_O_DEFAULT", 128); d_m.Add("_O_ELSE", 129); d_m.Add("_O_END", 130);
                        d_m.Add("_O_END_IF", 131); d_m.Add("_O_EQUAL", 132); d_m.Add("_O_FD", 133); d_m.Add("_O_FROM", 134); d_m.Add("_O_FS", 135);
                        d_m.Add("_O_IF", 136); d_m.Add("_O_IF_END", 137); d_m.Add("_O_IN1", 138); d_m.Add("_O_IN2", 139); d_m.Add("_O_INTO", 140);
                        d_m.Add("_O_NEW", 141); d_m.Add("_O_OLD", 142); d_m.Add("_O_DECLARE", 143); d_m.Add("_O_SET", 144); d_m.Add("_O_SQL", 145);
                        d_m.Add("_O_THEN", 146); d_m.Add("_O_WD", 147); d_m.Add("_O_WHERE", 148); d_m.Add("_O_WHERE2", 149); d_m.Add("_O_WS", 150);
                        d_m.Add("_OBJECT_AS", 151); d_m.Add("_OBJECT_BEGIN", 152); d_m.Add("_OBJECT_END", 153); d_m.Add("_OBJECT_MAIN", 154);
                        d_m.Add("_ORDER_COUNT", 155); d_m.Add("_OS", 156); d_m.Add("_OS_DRIVE", 157); d_m.Add("_OS_VERSION", 158); d_m.Add("_P", 159);
                        d_m.Add("_PASS_DAY", 160); d_m.Add("_PASSWORD", 161); d_m.Add("_PASSWORD64_CHECK", 162); d_m.Add("_PASSWORD_LINK", 163);
                        d_m.Add("_PAGE_SW", 164); d_m.Add("_PATH", 165); d_m.Add("_PERMISSION", 166); d_m.Add("_PERSON", 167); d_m.Add("_SECURITY", 168);
                        d_m.Add("_PERSON_NAME", 169); d_m.Add("_PP", 170); d_m.Add("_PP1", 171); d_m.Add("_PP2", 172);
                        d_m.Add("_PROC", 173); d_m.Add("_PROC_L", 174); d_m.Add("_PROC_R", 175); d_m.Add("_PROGRAM_COUNT", 176); d_m.Add("_PROGRAM_NO", 177);
                        d_m.Add("_Q", 178); d_m.Add("_R", 179); d_m.Add("_RAND()", 180); d_m.Add("_RANDOM", 181);
                        d_m.Add("_READ_DATA", 182); d_m.Add("_READ1_DATA", 183); d_m.Add("_READ2_DATA", 184); d_m.Add("_REAL_TEST", 185); d_m.Add("_REAL_TEST_L", 186);
                        d_m.Add("_RECEIVE_LANG", 187); d_m.Add("_RECEIVE_SYSTEM", 188); d_m.Add("_RECEIVE_JOB", 189); d_m.Add("_RECEIVE_PERSON", 190);
                        d_m.Add("_RECEIVE_COMPUTER_NAME", 191); d_m.Add("_RECEIVE", 192); d_m.Add("_RECEIVE_SW", 193); d_m.Add("_REGISTRY", 194);
                        d_m.Add("_REPEAT", 195); d_m.Add("_S", 196); d_m.Add("_PERSON_ADMIN", 197); d_m.Add("_SERVER", 198); d_m.Add("_SERVER_NAME", 199);
                        d_m.Add("_SET", 200); d_m.Add("_SET1", 201); d_m.Add("_SET2", 202); d_m.Add("_SPLIT_COUNT", 203); d_m.Add("_SPLIT_CHAR_COUNT", 204);
                        d_m.Add("_SPLIT_FORM_COUNT", 205); d_m.Add("_SQL_1_UPDATE", 206); d_m.Add("_SQL_CHAR_SET", 207); d_m.Add("_SQL_COUNT", 208);
                        d_m.Add("_SQL_COUNT_123", 209); d_m.Add("_SQL_COLUMN", 210); d_m.Add("_SQL_DATETIME", 211); d_m.Add("_SQL_LENGTH", 212);
                        d_m.Add("_SQL_NCHAR", 213); d_m.Add("_SQL_NULL", 214); d_m.Add("_SQL_NVARCHAR", 215); d_m.Add("_SQL_REPEAT_COUNT", 216);
                        d_m.Add("_SQL_REPEAT_COLUMN", 217); d_m.Add("_SQL_SET_COUNT", 218); d_m.Add("_SQL_SET_COLUMN", 219); d_m.Add("_SQL_VARCHAR", 220);
                        d_m.Add("_SQL1_COUNT", 221); d_m.Add("_SQL1_COLUMN", 222); d_m.Add("_SQL2_COUNT", 223); d_m.Add("_SQL2_COLUMN", 224);
                        d_m.Add("_START", 225); d_m.Add("_STRING_0_9", 226); d_m.Add("_STRING_A_Z", 227); d_m.Add("_SUBSTR", 228);
                        d_m.Add("_SYSTEM", 229); d_m.Add("_SYSTEM_L", 230); d_m.Add("_SYSTEM_NAME", 231); d_m.Add("_T", 232); d_m.Add("_TILDE", 233);
                        d_m.Add("_TT", 234); d_m.Add("_TABLE", 235); d_m.Add("_TIMEOUT_CONNECT", 236); d_m.Add("_TIMEOUT_SQL", 237); d_m.Add("_TMP", 238);
                        d_m.Add("_TODAY", 239); d_m.Add("_TODAY_CLIENT", 240); d_m.Add("_TODAY_TIME", 241); d_m.Add("_TODAY_TIME_CLIENT", 242);
                        d_m.Add("_TRIM", 243); d_m.Add("_UPPER", 244); d_m.Add("_URL", 245); d_m.Add("_URL_DECODE", 246); d_m.Add("_URL_ENCODE", 247);
                        d_m.Add("_USER", 248); d_m.Add("_USER_DOMAIN", 249); d_m.Add("_UTF8_GET", 250); d_m.Add("_UTF8_SET", 251);
                        d_m.Add("_VARIABLE", 252); d_m.Add("_VERSION1", 253); d_m.Add("_VERSION2", 254);
                        d_m.Add("_W", 255); d_m.Add("_WW", 255); d_m.Add("_WX", 255);
                        d_m.Add("_W_I", 256); d_m.Add("_W_INP", 256); d_m.Add("_W_O", 256); d_m.Add("_W_OUT", 256);
                        d_m.Add("_W_REAL", 257); d_m.Add("_W_TEST", 257);
                        d_m.Add("_W_REAL_I", 258); d_m.Add("_W_REAL_INP", 258); d_m.Add("_W_REAL_O", 258); d_m.Add("_W_REAL_OUT", 258);
                        d_m.Add("_W_TEST_I", 258); d_m.Add("_W_TEST_INP", 258); d_m.Add("_W_TEST_O", 258); d_m.Add("_W_TEST_OUT", 258);
                        d_m.Add("_WW_I", 259); d_m.Add("_WW_INP", 259); d_m.Add("_WW_O", 259); d_m.Add("_WW_OUT", 259);
                        d_m.Add("_WW_REAL", 260); d_m.Add("_WW_TEST", 260);
                        d_m.Add("_WW_REAL_I", 261); d_m.Add("_WW_REAL_INP", 261); d_m.Add("_WW_REAL_O", 261); d_m.Add("_WW_REAL_OUT", 261);
                        d_m.Add("_WW_TEST_I", 261); d_m.Add("_WW_TEST_INP", 261); d_m.Add("_WW_TEST_O", 261); d_m.Add("_WW_TEST_OUT", 261);
                        d_m.Add("_WHERE_AND", 262); d_m.Add("_WINDOW", 263); d_m.Add("_WMI", 264); d_m.Add("_WORK", 265); d_m.Add("_WORK_TABLE", 266);
                        d_m.Add("_X", 267); d_m.Add("_XML", 268); d_m.Add("_YEN", 269);
                        d_m.Add("_Z_ALL_NAME", 270); d_m.Add("_Z_ALL_NAME_VALUE", 271); d_m.Add("_Z_CREATE", 272); d_m.Add("_Z_INSERT_NAME", 273);
                        d_m.Add("_Z_INSERT_VALUE", 274); d_m.Add("_Z_UPDATE_ADD", 275); d_m.Add("_Z_UPDATE_CANCEL", 276); d_m.Add("_Z_UPDATE_CHANGE", 277);
                        d_m.Add("_(SUBSTR", 278); d_m.Add("_)SUBSTR", 279);
                        m = d_m;
                    }
                    // TryGetValue sets index_i to the keyword's case number, or to 0 when the name
                    // is absent. A miss leaves pass_i unchanged, so the function-call parsing
                    // below gets the name.
                    if (m.TryGetValue(string_s, out index_i))
                    {
                        // Each case stores its text in data_s and picks pass 5 for values marked
                        // numeric (type '+') or pass 6 for plain text. Both passes clear data_n
                        // later, so entry modifiers such as @TITLE fail on keyword results.
                        switch (index_i)
                        {
                            case 0: data_s = " "; pass_i = pass_6_i; break;
                            case 1: data_s = "@"; pass_i = pass_6_i; break;
                            // _AND_SPACE wraps and_space_s as " AND(...)" and yields an empty
                            // string when and_space_s is empty, so the result can be appended to a
                            // condition either way.
                            case 2: data_s = !z_n.equal_b(and_space_s, "") ? " AND(" + and_space_s + ")" : ""; pass_i = pass_6_i; break;
                            case 3: data_s = arg_s; pass_i = pass_6_i; break;
                            case 4: data_s = z_mt_n.db_n.c_s; pass_i = pass_6_i; break;
                            case 5: data_s = z_n.cgi_info_s; pass_i = pass_6_i; break;
                            case 6: data_s = z_n.cgi_info_begin_s; pass_i = pass_6_i; break;
                            case 7: data_s = z_n.cgi_info_job_s; pass_i = pass_6_i; break;
                            case 8: data_s = z_n.cgi_info_end_s; pass_i = pass_6_i; break;
                            case 9: data_s = z_mt_n.db_n.CHECK_TYPE_S; pass_i = pass_6_i; break;
                            // _CHECK1_TYPE returns the same text as _CHECK_TYPE.
                            case 10: data_s = z_mt_n.db_n.CHECK_TYPE_S; pass_i = pass_6_i; break;
                            // _CHECK2_TYPE1 joins five TYPE1 lists with commas in the order char,
                            // nchar, decimal, datetime, float. The INT list has its own keyword
                            // (17) and is not included.
                            case 11: data_s = z_n.CHECK2_TYPE1_CHAR_S + "," + z_n.CHECK2_TYPE1_NCHAR_S + "," + z_n.CHECK2_TYPE1_DECIMAL_S + "," + z_n.CHECK2_TYPE1_DATETIME_S + "," + z_n.CHECK2_TYPE1_FLOAT_S; pass_i = pass_6_i; break;
                            case 12: data_s = z_n.CHECK2_TYPE1_CHAR_S; pass_i = pass_6_i; break;
                            case 13: data_s = z_n.CHECK2_TYPE1_NCHAR_S; pass_i = pass_6_i; break;
                            case 14: data_s = z_n.CHECK2_TYPE1_DECIMAL_S; pass_i = pass_6_i; break;
                            case 15: data_s = z_n.CHECK2_TYPE1_FLOAT_S; pass_i = pass_6_i; break;
                            case 16: data_s = z_n.CHECK2_TYPE1_DATETIME_S; pass_i = pass_6_i; break;
                            case 17: data_s = z_n.CHECK2_TYPE1_INT_S; pass_i = pass_6_i; break;
                            case 18: data_s = z_n.CHECK2_TYPE2_CHAR_S; pass_i = pass_6_i; break;
                            case 19: data_s = z_n.CHECK2_TYPE2_NCHAR_S; pass_i = pass_6_i; break;
                            case 20: data_s = z_n.CHECK2_TYPE2_DECIMAL_S; pass_i = pass_6_i; break;
                            case 21: data_s = z_mt_n.db_n.cl_s; pass_i = pass_6_i; break;
                            case 22: data_s = code_s; pass_i = pass_6_i; break;
                            case 23: data_s = code39_s; pass_i = pass_6_i; break;
                            // _COMPUTER is the upper-case machine name with '-' turned into '_',
                            // while _COMPUTER_NAME keeps the hyphens.
                            case 24: data_s = z_n.replace_s(z_n.upper_s(z_n.machine_name_s()), '-', '_'); pass_i = pass_6_i; break;
                            case 25: data_s = z_n.upper_s(z_n.machine_name_s()); pass_i = pass_6_i; break;
                            // _COUNTER reads entry 0 of z_n.common_a and takes its type mark from
                            // the first character of that entry's type1_s.
                            case 26: data_s = ((ii_data_l)z_n.get_n(z_n.common_a, 0)).data_s; type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(z_n.common_a, 0)).type1_s, 0); pass_i = pass_6_i; break;
                            case 27: data_s = z_mt_n.db_n.cr_s; pass_i = pass_6_i; break;
                            case 28: data_s = z_mt_n.db_n.cursor_begin9_s; pass_i = pass_6_i; break;
                            case 29: data_s = z_mt_n.db_n.cursor_cursor_s; pass_i = pass_6_i; break;
                            case 30: data_s = z_mt_n.db_n.cursor_end0_s; pass_i = pass_6_i; break;
                            case 31: data_s = z_mt_n.db_n.cursor_fetch_s; pass_i = pass_6_i; break;
                            case 32: data_s = z_mt_n.db_n.cursor_loop_s; pass_i = pass_6_i; break;
                            case 33: data_s = z_mt_n.db_n.cursor_start_s; pass_i = pass_6_i; break;
                            case 34: data_s = z_mt_n.db_n.cursor_stop_s; pass_i = pass_6_i; break;
                            case 35: data_s = date_s; pass_i = pass_6_i; break;
                            case 36: data_s = date_good_s; pass_i = pass_6_i; break;
                            case 37: data_s = date_time_s; pass_i = pass_6_i; break;
                            case 38: data_s = date_time_good_s; pass_i = pass_6_i; break;
                            case 39: data_s = digit11_s; pass_i = pass_6_i; break;
                            // _DB returns the one-character z_n.db_c as a string.
                            case 40: data_s = "" + z_n.db_c; pass_i = pass_6_i; break;
                            case 41: data_s = z_n.db_error_s; pass_i = pass_6_i; break;
                            // For any db_c other than 'D', the text starts with "I" followed by
                            // the system name between two separators (db_n.user_sep_s, or "_" when
                            // db_c is 'I'). In every case it ends with the first character of
                            // real_test_s, and for db_c 'P' the whole text is lowered. With db_c
                            // 'I', system_s "AB" and real_test_s "REAL" it is "I_AB_R"; with 'D'
                            // it is just "R".
                            case 42: data_s = (z_n.db_c != 'D' ? "I" + (z_n.db_c != 'I' ? z_mt_n.db_n.user_sep_s : "_") + z_n.system_s + (z_n.db_c != 'I' ? z_mt_n.db_n.user_sep_s : "_") : "") + z_n.substring_s(z_n.real_test_s, 0, 1); if (z_n.db_c == 'P') { data_s = z_n.lower_s(data_s); } pass_i = pass_6_i; break;
                            case 43: data_s = z_n.db_i_error_s; pass_i = pass_6_i; break;
                            case 44: data_s = z_n.db_soft_s; pass_i = pass_6_i; break;
                            case 45: data_s = z_n.drives_s(); pass_i = pass_6_i; break;
                            case 46: data_s = z_mt_n.db_n.e_s; pass_i = pass_6_i; break;
                            case 47: data_s = z_mt_n.db_n.ec_s; pass_i = pass_6_i; break;
                            case 48: data_s = edit_s; pass_i = pass_6_i; break;
                            case 49: data_s = edit_error_s; pass_i = pass_6_i; break;
                            case 50: data_s = environment_s; pass_i = pass_6_i; break;
                            case 51: data_s = z_n.err_s; pass_i = pass_6_i; break;
                            case 52: data_s = z_n.exe_name_s; pass_i = pass_6_i; break;
                            case 53: data_s = z_n.exe_option_s; pass_i = pass_6_i; break;
                            case 54: data_s = z_n.exe_param_s; pass_i = pass_6_i; break;
                            case 55: data_s = z_n.exe_path_s; pass_i = pass_6_i; break;
                            // The _FIND_* keywords return stored strings but use pass 5, so their
                            // results carry the numeric type mark '+'.
                            case 56: data_s = find_char_s; pass_i = pass_5_i; break;
                            case 57: data_s = find_char_not_s; pass_i = pass_5_i; break;
                            case 58: data_s = find_char_last_s; pass_i = pass_5_i; break;
                            case 59: data_s = find_char_last_not_s; pass_i = pass_5_i; break;
                            case 60: data_s = find_count_s; pass_i = pass_5_i; break;
                            case 61: data_s = find_repeat_s; pass_i = pass_5_i; break;
                            case 62: data_s = find_string_s; pass_i = pass_5_i; break;
                            case 63: data_s = find_string_not_s; pass_i = pass_5_i; break;
                            case 64: data_s = find_string_last_s; pass_i = pass_5_i; break;
                            case 65: data_s = find_string_last_not_s; pass_i = pass_5_i; break;
                            case 66: data_s = z_mt_n.db_n.for_s; pass_i = pass_5_i; break;
                            case 67: data_s = z_mt_n.db_n.from_s; pass_i = pass_5_i; break;
                            case 68: data_s = z_n.part_s; pass_i = pass_6_i; break;
                            case 69: data_s = "3.14159265358979"; pass_i = pass_5_i; break;
                            case 70: data_s = z_n.setup_s; pass_i = pass_6_i; break;
                            case 71: data_s = space_s; pass_i = pass_6_i; break;
                            case 72: data_s = space_erase_s; pass_i = pass_6_i; break;
                            case 73: data_s = z_n.sql_s; pass_i = pass_6_i; break;
                            // _SQL_FILE concatenates job_s, hh_s and mm_s with no separators.
                            case 74: data_s = z_n.job_s + z_n.hh_s + z_n.mm_s; pass_i = pass_6_i; break;
                            case 75: data_s = "" + file_record_cnt; pass_i = pass_5_i; break;
                            case 76: data_s = "" + file_column_cnt; pass_i = pass_5_i; break;
                            case 77: data_s = z_n.sql_old_s; pass_i = pass_6_i; break;
                            case 78: data_s = "" + z_n.FRAMEWORK_C; pass_i = pass_6_i; break;
                            // _FROM_WORK yields an empty value with the numeric mark.
                            case 79: data_s = ""; pass_i = pass_5_i; break;
                            case 80: data_s = "" + z_n.count(join_a); pass_i = pass_5_i; break;
                            // _FROM_DUAL replaces '*' in db_n.from_dual_s with the system name
                            // followed by the first character of real_test_s.
                            case 81: data_s = z_n.replace_s(z_mt_n.db_n.from_dual_s, "*", z_n.system_s + z_n.substring_s(z_n.real_test_s, 0, 1)); pass_i = pass_6_i; break;
                            case 82: data_s = full_size_s; pass_i = pass_6_i; break;
                            case 83: data_s = z_mt_n.db_n.func_begin_s; pass_i = pass_6_i; break;
                            case 84: data_s = z_mt_n.db_n.func_end_s; pass_i = pass_6_i; break;
                            case 85: data_s = z_mt_n.db_n.func_returns_s; pass_i = pass_6_i; break;
                            case 86: data_s = having_s; pass_i = pass_6_i; break;
                            case 87: data_s = z_n.hh_s + z_n.mm_s; pass_i = pass_6_i; break;
                            case 88: data_s = "mono"; pass_i = pass_6_i; break;
                            // _ICHART2 and _IPRINT2 take characters 1 to 6 of the keyword itself,
                            // "ICHART" or "IPRINT". That text is placed between the bin path and
                            // "U" + FRAMEWORK_C + ".EXE".
                            case 89: data_s = z_n.get_bin_path_s() + z_n.substring_s(string_s, 1, 6) + "U" + z_n.FRAMEWORK_C + ".EXE"; pass_i = pass_6_i; break;
                            case 90: data_s = z_n.inp_out_s; pass_i = pass_6_i; break;
                            case 91: data_s = z_n.instance_s; pass_i = pass_6_i; break;
                            case 92: data_s = z_n.get_bin_path_s(); pass_i = pass_6_i; break;
                            // _IDB_L is "I_" + system_s + "_" + real_test_s, all in lower case.
                            case 93: data_s = z_n.lower_s("I_" + z_n.system_s + "_" + z_n.real_test_s); pass_i = pass_6_i; break;
                            case 94: data_s = z_n.iv_s; pass_i = pass_6_i; break;
                            case 95: data_s = jan_s; pass_i = pass_6_i; break;
                            case 96: data_s = z_n.job_s; pass_i = pass_6_i; break;
                            case 97: data_s = z_n.job_cgi_s; pass_i = pass_6_i; break;
                            case 98: data_s = z_n.job_name_s; pass_i = pass_6_i; break;
                            case 99: data_s = job_part_s; pass_i = pass_6_i; break;
                            case 100: data_s = job_permission_s; pass_i = pass_6_i; break;
                            // _JSON returns the xml_json value of the last entry in json_a, or "0"
                            // when json_a is empty; _XML (case 268) does the same with xml_a.
                            case 101: data_s = z_n.count(json_a) != 0 ? "" + ((ii_xml_json_l)z_n.get_n(json_a, z_n.count(json_a) - 1)).xml_json : "0"; pass_i = pass_5_i; break;
                            case 102: data_s = sql_permission_s; pass_i = pass_6_i; break;
                            // _L gives a literal "{" and _R (case 179) gives "}".
                            case 103: data_s = "{"; pass_i = pass_6_i; break;
                            case 104: data_s = z_n.lang_s; pass_i = pass_6_i; break;
                            case 105: data_s = z_n.lang_system_s; pass_i = pass_6_i; break;
                            case 106: data_s = z_mt_n.db_n.lock1_s; pass_i = pass_6_i; break;
                            case 107: data_s = z_mt_n.db_n.lock2_s; pass_i = pass_6_i; break;
                            case 108: data_s = login_id_s; pass_i = pass_6_i; break;
                            case 109: data_s = z_mt_n.db_n.admin_s; pass_i = pass_6_i; break;
                            case 110: data_s = lower_s; pass_i = pass_6_i; break;
                            // _M, _MM and _MX call _pmx_s with the keyword, real_test_s and an
                            // empty third argument. Cases 112 and 113 instead take four characters
                            // of the keyword, from index 3 or 4, as the second argument: "_M_REAL"
                            // passes "REAL" and "_MM_TEST" passes "TEST".
                            case 111: data_s = _pmx_s(string_s, z_n.real_test_s, "", job_permission_s, job_part_s); pass_i = pass_6_i; break;
                            case 112: data_s = _pmx_s(string_s, z_n.substring_s(string_s, 3, 4), "", job_permission_s, job_part_s); pass_i = pass_6_i; break;
                            case 113: data_s = _pmx_s(string_s, z_n.substring_s(string_s, 4, 4), "", job_permission_s, job_part_s); pass_i = pass_6_i; break;
                            case 114: data_s = z_n.menu_kind_s; pass_i = pass_6_i; break;
                            case 115: data_s = z_n.menu_permission_s; pass_i = pass_6_i; break;
                            case 116: data_s = z_n.menu_security_s; pass_i = pass_6_i; break;
                            case 117: data_s = z_mt_n.db_n.n_s; pass_i = pass_6_i; break;
                            case 118: data_s = next_s; pass_i = pass_6_i; break;
                            case 119: data_s = z_n.new_line_s(); pass_i = pass_6_i; break;
                            case 120: data_s = z_mt_n.db_n.now_date_s; pass_i = pass_6_i; break;
                            case 121: data_s = z_mt_n.db_n.now0_s; pass_i = pass_6_i; break;
                            case 122: data_s = z_mt_n.db_n.now8_s; pass_i = pass_6_i; break;
                            case 123: data_s = z_mt_n.db_n.now17_s; pass_i = pass_6_i; break;
                            case 124: data_s = o_o_s; pass_i = pass_6_i; break;
                            // Every _O_INSERT and _O_UPDATE keyword spelling goes to
                            // o_insert_update_s with the keyword as written. The call forms with
                            // arguments are handled in the function section, which fills
                            // o_insert_update_sx first.
                            case 125: data_s = o_insert_update_s(string_s); pass_i = pass_6_i; break;
                            case 126: data_s = z_mt_n.db_n.o_data_s; pass_i = pass_6_i; break;
                            case 127: data_s = z_mt_n.db_n.o_data_sql_s; pass_i = pass_6_i; break;
                            case 128: data_s = z_mt_n.db_n.o_default_s; pass_i = pass_6_i; break;
                            // _O_ELSE appends "  ELSE BEGIN " to db_n.o_end_s; _O_IF_END (case
                            // 137) gives o_end_s and o_end_if_s separated by a space.
                            case 129: data_s = z_mt_n.db_n.o_end_s + "  ELSE BEGIN "; pass_i = pass_6_i; break;
                            case 130: data_s = z_mt_n.db_n.o_end_s; pass_i = pass_6_i; break;
                            case 131: data_s = z_mt_n.db_n.o_end_if_s; pass_i = pass_6_i; break;
                            case 132: data_s = z_mt_n.db_n.o_equal_s; pass_i = pass_6_i; break;
                            case 133: data_s = z_mt_n.db_n.o_fd_s; pass_i = pass_6_i; break;
                            case 134: data_s = z_mt_n.db_n.o_from_s; pass_i = pass_6_i; break;
                            case 135: data_s = z_mt_n.db_n.o_fs_s; pass_i = pass_6_i; break;
                            case 136: data_s = z_mt_n.db_n.o_if_s; pass_i = pass_6_i; break;
                            case 137: data_s = z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s; pass_i = pass_6_i; break;
                            case 138: data_s = z_mt_n.db_n.o_in1_s; pass_i = pass_6_i; break;
                            case 139: data_s = z_mt_n.db_n.o_in2_s; pass_i = pass_6_i; break;
                            case 140: data_s = o_into_s; pass_i = pass_6_i; break;
                            case 141: data_s = z_mt_n.db_n.o_new_s; pass_i = pass_6_i; break;
                            case 142: data_s = z_mt_n.db_n.o_old_s; pass_i = pass_6_i; break;
                            case 143: data_s = z_mt_n.db_n.o_declare_s; pass_i = pass_6_i; break;
                            case 144: data_s = z_mt_n.db_n.o_set_s; pass_i = pass_6_i; break;
                            case 145: data_s = o_sql_s; pass_i = pass_6_i; break;
                            case 146: data_s = z_mt_n.db_n.o_then_s; pass_i = pass_6_i; break;
                            case 147: data_s = z_mt_n.db_n.o_wd_s; pass_i = pass_6_i; break;
                            // _O_WHERE adds the condition Z_CANCEL=' ' to o_where_s, while
                            // _O_WHERE2 returns o_where_s alone.
                            case 148: data_s = o_where_s + " AND Z_CANCEL=' '"; pass_i = pass_6_i; break;
                            case 149: data_s = o_where_s; pass_i = pass_6_i; break;
                            case 150: data_s = z_mt_n.db_n.o_ws_s; pass_i = pass_6_i; break;
                            case 151: data_s = z_mt_n.db_n.object_as_s; pass_i = pass_6_i; break;
                            case 152: data_s = z_mt_n.db_n.object_begin_s; pass_i = pass_6_i; break;
                            case 153: data_s = z_mt_n.db_n.object_end_s; pass_i = pass_6_i; break;
                            case 154: data_s = z_mt_n.db_n.object_main_s; pass_i = pass_6_i; break;
                            // _ORDER_COUNT is order_count when it is non-zero, otherwise the size
                            // of data_a minus 1. Entry 0 of data_a is not counted, matching the
                            // numbered forms, which accept 1 up to that size minus 1.
                            case 155: data_s = "" + (order_count != 0 ? order_count : z_n.count(data_a) - 1); pass_i = pass_5_i; break;
                            case 156: data_s = "" + z_n.os_c; pass_i = pass_6_i; break;
                            case 157: data_s = z_n.os_drive_s; pass_i = pass_6_i; break;
                            case 158: data_s = z_n.os_ver_s; pass_i = pass_6_i; break;
                            case 159: data_s = z_n.dir_s; pass_i = pass_6_i; break;
                            // _PASS_DAY takes two characters from index 6 of pass_date_s, or gives
                            // an empty string when pass_date_s is empty.
                            case 160: data_s = !z_n.equal_b(z_mt_n.pass_date_s, "") ? z_n.substring_s(z_mt_n.pass_date_s, 6, 2) : ""; pass_i = pass_6_i; break;
                            case 161: data_s = z_n.password_s; pass_i = pass_6_i; break;
                            case 162: data_s = z_n.password64_check_s; pass_i = pass_6_i; break;
                            case 163: data_s = z_n.password_s; pass_i = pass_6_i; break;
                            case 164: data_s = z_n.page_sw_s; pass_i = pass_6_i; break;
                            case 165: data_s = z_n.get_tmp_path_s(""); pass_i = pass_6_i; break;
                            // The person keywords (cases 166 to 169 and 197) fail with "not ready"
                            // while sw_security_b is false.
                            case 166: if (!sw_security_b) { z_n.err_s = "not ready (" + string_s + ")"; return false; } data_s = z_n.person_permission_s; pass_i = pass_6_i; break;
                            case 167: if (!sw_security_b) { z_n.err_s = "not ready (" + string_s + ")"; return false; } data_s = z_n.person_s; pass_i = pass_6_i; break;
                            case 168: if (!sw_security_b) { z_n.err_s = "not ready (" + string_s + ")"; return false; } data_s = z_n.person_security_s; pass_i = pass_6_i; break;
                            case 169: if (!sw_security_b) { z_n.err_s = "not ready (" + string_s + ")"; return false; } data_s = z_n.person_name_s; pass_i = pass_6_i; break;
                            case 170: data_s = z_n.menu_permission_s + z_n.part_s; pass_i = pass_6_i; break;
                            case 171: data_s = z_n.menu_permission_s; pass_i = pass_6_i; break;
                            case 172: data_s = z_n.part_s; pass_i = pass_6_i; break;
                            case 173: data_s = z_mt_n.db_n.proc_s; pass_i = pass_6_i; break;
                            case 174: data_s = z_mt_n.db_n.proc_l_s; pass_i = pass_6_i; break;
                            case 175: data_s = z_mt_n.db_n.proc_r_s; pass_i = pass_6_i; break;
                            // _PROGRAM_COUNT uses slot 3 of sql_record_cnt_ix. The _SQL_* count
                            // keywords below read slots 0, 1, 2, 4 and 5 of the record and column
                            // count arrays.
                            case 176: data_s = "" + sql_record_cnt_ix[3]; pass_i = pass_5_i; break;
                            // _PROGRAM_NO is the number of entries in program_list_n.a.
                            case 177: data_s = "" + z_n.count(z_mt_n.program_list_n.a); pass_i = pass_5_i; break;
                            case 178: data_s = "?"; pass_i = pass_6_i; break;
                            case 179: data_s = "}"; pass_i = pass_6_i; break;
                            case 180: data_s = z_mt_n.db_n.cast_oracle1_s + z_mt_n.db_n.rand_s + z_mt_n.db_n.cast_oracle2_s; pass_i = pass_6_i; break;
                            // _RANDOM passes random_i to random_s and marks the result numeric.
                            case 181: data_s = z_mt_n.random_s(random_i); pass_i = pass_5_i; break;
                            case 182: data_s = program_read_data_s; pass_i = pass_6_i; break;
                            // _READ1_DATA and _READ2_DATA read entries 0 and 1 of read_nx.
                            case 183: data_s = read_nx[0].read_data_s; pass_i = pass_6_i; break;
                            case 184: data_s = read_nx[1].read_data_s; pass_i = pass_6_i; break;
                            case 185: data_s = z_n.real_test_s; pass_i = pass_6_i; break;
                            case 186: data_s = z_n.lower_s(z_n.real_test_s); pass_i = pass_6_i; break;
                            case 187: data_s = z_n.receive_lang_s; pass_i = pass_6_i; break;
                            case 188: data_s = z_n.receive_system_s; pass_i = pass_6_i; break;
                            case 189: data_s = z_n.receive_job_s; pass_i = pass_6_i; break;
                            case 190: data_s = z_n.receive_person_s; pass_i = pass_6_i; break;
                            case 191: data_s = z_n.receive_computer_name_s; pass_i = pass_6_i; break;
                            case 192: data_s = z_n.receive_s; pass_i = pass_6_i; break;
                            case 193: data_s = z_n.receive_sw_s; pass_i = pass_6_i; break;
                            case 194: data_s = z_n.registry_s; pass_i = pass_6_i; break;
                            case 195: data_s = z_mt_n.db_n.repeat_s; pass_i = pass_6_i; break;
                            case 196: data_s = "#"; pass_i = pass_6_i; break;
                            // _PERSON_ADMIN returns person_security_s in two cases: when it is
                            // PERSON or ADMIN while menu_permission_s equals ZZZZ or
                            // person_permission_s, and when it is GUEST. Otherwise the value is an
                            // empty string.
                            case 197: if (!sw_security_b) { z_n.err_s = "not ready (" + string_s + ")"; return false; } if ((z_n.equal_b(z_n.person_security_s, "PERSON", "ADMIN") && z_n.equal_b(z_n.menu_permission_s, "ZZZZ", z_n.person_permission_s)) || z_n.equal_b(z_n.person_security_s, "GUEST")) { data_s = z_n.person_security_s; } else { data_s = ""; } pass_i = pass_5_i; break;
                            // _SERVER treats server_name_s the way _COMPUTER treats the machine
                            // name: hyphens become underscores.
                            case 198: data_s = z_n.replace_s(z_n.server_name_s, '-', '_'); pass_i = pass_6_i; break;
                            case 199: data_s = z_n.server_name_s; pass_i = pass_6_i; break;
                            case 200: data_s = z_n.set_s; pass_i = pass_6_i; break;
                            case 201: data_s = "" + z_mt_n.db_n.set1_s; pass_i = pass_6_i; break;
                            case 202: data_s = "" + z_mt_n.db_n.set2_s; pass_i = pass_6_i; break;
                            case 203: data_s = "" + z_n.split_count; pass_i = pass_5_i; break;
                            case 204: data_s = "" + split_char_count; pass_i = pass_5_i; break;
                            case 205: data_s = "" + split_form_count; pass_i = pass_5_i; break;
                            case 206: data_s = "" + z_n.db_record_cnt; pass_i = pass_5_i; break;
                            case 207: data_s = z_mt_n.db_n.sql_char_set_s; pass_i = pass_6_i; break;
                            case 208: data_s = "" + sql_record_cnt_ix[0]; pass_i = pass_5_i; break;
                            case 209: data_s = "" + z_n.sql_count_123; pass_i = pass_5_i; break;
                            case 210: data_s = "" + sql_column_cnt_ix[0]; pass_i = pass_5_i; break;
                            case 211: data_s = z_mt_n.db_n.sql_date_time_s; pass_i = pass_6_i; break;
                            case 212: data_s = z_mt_n.db_n.sql_length_s; pass_i = pass_5_i; break;
                            case 213: data_s = z_mt_n.db_n.sql_nchar_s; pass_i = pass_6_i; break;
                            case 214: data_s = z_mt_n.db_n.sql_null_s; pass_i = pass_6_i; break;
                            case 215: data_s = z_mt_n.db_n.sql_nvarchar_s; pass_i = pass_6_i; break;
                            case 216: data_s = "" + sql_record_cnt_ix[5]; pass_i = pass_5_i; break;
                            case 217: data_s = "" + sql_column_cnt_ix[5]; pass_i = pass_5_i; break;
                            case 218: data_s = "" + sql_record_cnt_ix[4]; pass_i = pass_5_i; break;
                            case 219: data_s = "" + sql_column_cnt_ix[4]; pass_i = pass_5_i; break;
                            case 220: data_s = z_mt_n.db_n.sql_varchar_s; pass_i = pass_6_i; break;
                            case 221: data_s = "" + sql_record_cnt_ix[1]; pass_i = pass_5_i; break;
                            case 222: data_s = "" + sql_column_cnt_ix[1]; pass_i = pass_5_i; break;
                            case 223: data_s = "" + sql_record_cnt_ix[2]; pass_i = pass_5_i; break;
                            case 224: data_s = "" + sql_column_cnt_ix[2]; pass_i = pass_5_i; break;
                            // _START returns the data_s of entry 0 of data_a, the entry that the
                            // numbered forms skip.
                            case 225: data_s = ((ii_data_l)z_n.get_n(data_a, 0)).data_s; pass_i = pass_6_i; break;
                            case 226: data_s = "0123456789"; pass_i = pass_6_i; break;
                            case 227: data_s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; pass_i = pass_6_i; break;
                            case 228: data_s = z_mt_n.db_n.substr_s; pass_i = pass_6_i; break;
                            case 229: data_s = z_n.system_s; pass_i = pass_6_i; break;
                            case 230: data_s = z_n.lower_s(z_n.system_s); pass_i = pass_6_i; break;
                            case 231: data_s = z_n.system_name_s; pass_i = pass_6_i; break;
                            case 232: data_s = table_alias_s; pass_i = pass_6_i; break;
                            case 233: data_s = "~"; pass_i = pass_6_i; break;
                            case 234: data_s = "~~"; pass_i = pass_6_i; break;
                            // _TABLE fails through set_data_err_b when table_s is empty. Otherwise
                            // table_s goes through z_mt_n.edit_b, and the text left in word_ni.s
                            // becomes the value.
                            case 235: if (z_n.equal_b(table_s, "")) { return set_data_err_b(s2_si); } z_mt_n.edit_b(word_ni, table_s); data_s = word_ni.s; pass_i = pass_6_i; break;
                            case 236: data_s = "" + z_n.timeout_connect; pass_i = pass_5_i; break;
                            case 237: data_s = "" + z_n.timeout_sql; pass_i = pass_5_i; break;
                            case 238: data_s = "" + z_n.get_tmp_path_s(z_n.dir_s); pass_i = pass_6_i; break;
                            case 239: data_s = z_mt_n.sql_n.sql_date_s(); pass_i = pass_6_i; break;
                            // _TODAY_CLIENT takes the first 8 characters and _TODAY_TIME_CLIENT
                            // (case 242) the first 17 of date_time_s applied to the current time.
                            // _TODAY and _TODAY_TIME ask sql_n instead.
                            case 240: data_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 8); pass_i = pass_6_i; break;
                            case 241: data_s = z_mt_n.sql_n.sql_time_s(); pass_i = pass_6_i; break;
                            case 242: data_s = z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(), 0), 0, 17); pass_i = pass_6_i; break;
                            case 243: data_s = z_n.trim_trim_s; pass_i = pass_6_i; break;
                            case 244: data_s = upper_s; pass_i = pass_6_i; break;
                            case 245: data_s = url_s; pass_i = pass_6_i; break;
                            case 246: data_s = url_decode_s; pass_i = pass_6_i; break;
                            case 247: data_s = url_encode_s; pass_i = pass_6_i; break;
                            case 248: data_s = z_n.user_name_s(); pass_i = pass_6_i; break;
                            // _USER_DOMAIN comes straight from Environment.UserDomainName.
                            case 249: data_s = System.Environment.UserDomainName; pass_i = pass_6_i; break;
                            case 250: data_s = z_n.to_string_s(z_mt_n.db_n.utf8_get); pass_i = pass_5_i; break;
                            case 251: data_s = z_n.to_string_s(z_mt_n.db_n.utf8_set); pass_i = pass_5_i; break;
                            case 252: data_s = variable_s; pass_i = pass_6_i; break;
                            case 253: data_s = "" + ii_version_l.VERSION1; pass_i = pass_5_i; break;
                            case 254: data_s = "" + ii_version_l.VERSION2; pass_i = pass_5_i; break;
                            // The _W and _WW families pass the third _pmx_s argument from
                            // inp_out_s or from one letter of the keyword. "_W_I" passes "I" from
                            // index 3, "_W_REAL_O" passes "REAL" and "O" from indexes 3 and 8, and
                            // the _WW forms shift each index by one.
                            case 255: data_s = _pmx_s(string_s, z_n.real_test_s, z_n.inp_out_s, job_permission_s, job_part_s); pass_i = pass_6_i; break;
                            case 256: data_s = _pmx_s(string_s, z_n.real_test_s, z_n.substring_s(string_s, 3, 1), job_permission_s, job_part_s); pass_i = pass_6_i; break;
                            case 257: data_s = _pmx_s(string_s, z_n.substring_s(string_s, 3, 4), z_n.inp_out_s, job_permission_s, job_part_s); pass_i = pass_6_i; break;
                            case 258: data_s = _pmx_s(string_s, z_n.substring_s(string_s, 3, 4), z_n.substring_s(string_s, 8, 1), job_permission_s, job_part_s); pass_i = pass_6_i; break;
                            case 259: data_s = _pmx_s(string_s, z_n.real_test_s, z_n.substring_s(string_s, 4, 1), job_permission_s, job_part_s); pass_i = pass_6_i; break;
                            case 260: data_s = _pmx_s(string_s, z_n.substring_s(string_s, 4, 4), z_n.inp_out_s, job_permission_s, job_part_s); pass_i = pass_6_i; break;
                            case 261: data_s = _pmx_s(string_s, z_n.substring_s(string_s, 4, 4), z_n.substring_s(string_s, 9, 1), job_permission_s, job_part_s); pass_i = pass_6_i; break;
                            // _WHERE_AND returns the current connector and then sets it to "AND".
                            // Its value therefore depends on earlier _WHERE## and _WHEREn calls,
                            // which also set where_and_s.
                            case 262: data_s = where_and_s; where_and_s = "AND"; pass_i = pass_6_i; break;
                            case 263: data_s = z_mt_n.window_s; pass_i = pass_6_i; break;
                            case 264: data_s = wmi_s; pass_i = pass_6_i; break;
                            case 265: data_s = z_mt_n.work_s(); pass_i = pass_6_i; break;
                            case 266: data_s = z_mt_n.work_table_s(); pass_i = pass_6_i; break;
                            case 267: data_s = z_n.x_s; pass_i = pass_6_i; break;
                            case 268: data_s = z_n.count(xml_a) != 0 ? "" + ((ii_xml_json_l)z_n.get_n(xml_a, z_n.count(xml_a) - 1)).xml_json : "0"; pass_i = pass_5_i; break;
                            case 269: data_s = "\\"; pass_i = pass_6_i; break;
                            // _Z_ALL_NAME and _Z_ALL_NAME_VALUE differ only in the quote argument
                            // passed to z_all_name_s: none, or a single quote.
                            case 270: data_s = z_mt_n.z_all_name_s(""); pass_i = pass_6_i; break;
                            case 271: data_s = z_mt_n.z_all_name_s("'"); pass_i = pass_6_i; break;
                            case 272: data_s = z_mt_n.z_create_s(); pass_i = pass_6_i; break;
                            case 273: data_s = z_mt_n.z_insert_name_s(); pass_i = pass_6_i; break;
                            case 274: data_s = z_mt_n.z_insert_value_s(); pass_i = pass_6_i; break;
                            // The three _Z_UPDATE_ keywords call z_update_s with ADD, CANCEL or
                            // CHANGE.
                            case 275: data_s = z_mt_n.z_update_s("ADD", "", ""); pass_i = pass_6_i; break;
                            case 276: data_s = z_mt_n.z_update_s("CANCEL", "", ""); pass_i = pass_6_i; break;
                            case 277: data_s = z_mt_n.z_update_s("CHANGE", "", ""); pass_i = pass_6_i; break;
                            // _(SUBSTR gives the opening substr_s + "(" and _)SUBSTR the closing
                            // ")", so other text can be written between them.
                            case 278: data_s = z_mt_n.db_n.substr_s + "("; pass_i = pass_6_i; break;
                            case 279: data_s = ")"; pass_i = pass_6_i; break;
                        }
                    }
                }

                // Underscore names that are still unresolved are tried as calls written
                // NAME(args). The for(;;) is a breakable block, and a break without a new pass
                // leaves the name to the later forms.
                if (pass_1_i >= pass_i)
                {
                    for (; ; )
                    {   //--FUNCTION(
                        // left_s and right_s hold the text placed around the arguments of a
                        // database function, and func_i is its index in db_n.k_a. start_i is where
                        // the function name starts in string_s: 1 after the underscore, 2 after
                        // "_(" or "_)".
                        string left_s = ""; string right_s = ""; int func_i = -1; int start_i = 1;
                        // jsonall_i selects the record builder (1 XML, 2 JSON) and json_control_i
                        // the name case (1 lower, 2 first letter upper). json_control2_i selects
                        // the variant that skips escaping and, for JSON, lets {...} values through
                        // unquoted.
                        int jsonall_i = 0; int json_control2_i = 0; int json_control_i = 0;
                        // The '(' is searched from index 2, so a call name needs at least one
                        // character after the underscore. "_(NAME" and "_)NAME" have no later '('
                        // and are handled with start_i 2 and the rest of the text as the name.
                        int paren_i = z_n.index(string_s, '(', 2);
                        if (paren_i == -1)
                        {
                            if (z_n.starts_with_b(string_s, "_(") || z_n.starts_with_b(string_s, "_)")) { start_i = 2; paren_i = z_n.length(string_s); }
                        }
                        // func_i is the index of the name in db_n.k_a, or -1. The same index
                        // selects the matching entries of s1_a, s2_a, oracle_a and cnt_a.
                        if (paren_i != -1) { func_i = z_n.index(z_mt_n.db_n.k_a, z_n.substring_s(string_s, start_i, paren_i - start_i)); }
                        if (func_i != -1)
                        {
                            left_s = (string)z_n.get_n(z_mt_n.db_n.s1_a, func_i);
                            right_s = (string)z_n.get_n(z_mt_n.db_n.s2_a, func_i);
                            // With no stored left or right text the function name itself is used,
                            // and an empty right text means plain NAME(...) wrapping. A name FN
                            // with both texts empty gives left "FN(" and right ")".
                            if (z_n.equal_b(left_s + right_s, "")) { left_s = (string)z_n.get_n(z_mt_n.db_n.k_a, func_i); }
                            if (z_n.equal_b(right_s, "")) { left_s += "("; right_s = ")"; }
                            // An oracle_a flag of 1 wraps the call in db_n.cast_oracle1_s and
                            // cast_oracle2_s.
                            if ((int)z_n.get_n(z_mt_n.db_n.oracle_a, func_i) == 1)
                            {   //CAST
                                left_s = z_mt_n.db_n.cast_oracle1_s + left_s;
                                right_s += z_mt_n.db_n.cast_oracle2_s;
                            }
                            // For "_(NAME" only the opening text is returned and for "_)NAME" only
                            // the closing text, so a call can be split around text written between
                            // them.
                            if (start_i == 2)
                            {   //_( _)
                                data_s = z_n.starts_with_b(string_s, "_(") ? left_s : right_s;
                                pass_i = pass_6_i; break;
                            }
                        }

                        // Without a closing ')' the name is not a call; break leaves pass_i as it
                        // was, so the later prefix forms are tried.
                        if (!z_n.ends_with_b(string_s, ")")) { break; }

                        // open_i is the index just after '(' and equals the prefix length, e.g. 8
                        // for "_CONCAT(". param_count_i is the minimum argument count, or a
                        // negative code for _O_IF (-1), _O_SET (-2) and _O_SQL (-5). kind_i -1
                        // marks _CONTINUE and 1 marks date input, insert_i marks the _O_INSERT and
                        // _O_UPDATE calls, and free_i marks an unlisted name.
                        int open_i = 0; int kind_i = 0; int param_count_i = 1; int free_i = 0; int insert_i = 0;
                        // The prefix tests run only when the database-function lookup failed, so a
                        // name found in db_n.k_a never reaches them. An unlisted name still counts
                        // as a call when it contains '(' (free_i 1); otherwise the block is left.
                        if (func_i != -1) { open_i = paren_i + 1; param_count_i = (int)z_n.get_n(z_mt_n.db_n.cnt_a, func_i); }
                        else if (z_n.starts_with_b(string_s, "_CONCAT(")) { open_i = 8; param_count_i = 2; }
                        else if (z_n.starts_with_b(string_s, "_CONTINUE(")) { open_i = 10; kind_i = -1; }
                        else if (z_n.starts_with_b(string_s, "_DATE(")) { open_i = 6; kind_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_DAY_CHAR(")) { open_i = 10; param_count_i = 2; }
                        else if (z_n.starts_with_b(string_s, "_DAY_DATE(")) { open_i = 10; param_count_i = 2; kind_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_DIV(")) { open_i = 5; param_count_i = 2; }
                        else if (z_n.starts_with_b(string_s, "_FIND(")) { open_i = 6; param_count_i = 2; }
                        else if (z_n.starts_with_b(string_s, "_FUNC(")) { open_i = 6; }
                        else if (z_n.starts_with_b(string_s, "_JSON(")) { open_i = 6; jsonall_i = 2; }
                        else if (z_n.starts_with_b(string_s, "_JSON_L(")) { open_i = 8; jsonall_i = 2; json_control_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_JSON_P(")) { open_i = 8; jsonall_i = 2; json_control_i = 2; }
                        else if (z_n.starts_with_b(string_s, "_JSON2(")) { open_i = 7; jsonall_i = 2; json_control2_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_JSON2_L(")) { open_i = 9; jsonall_i = 2; json_control2_i = 1; json_control_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_JSON2_P(")) { open_i = 9; jsonall_i = 2; json_control2_i = 1; json_control_i = 2; }
                        else if (z_n.starts_with_b(string_s, "_INPUT(")) { open_i = 7; param_count_i = 3; }
                        else if (z_n.starts_with_b(string_s, "_L(")) { open_i = 3; }
                        else if (z_n.starts_with_b(string_s, "_MOD(")) { open_i = 5; param_count_i = 2; }
                        else if (z_n.starts_with_b(string_s, "_O_IF(")) { open_i = 6; param_count_i = -1; }
                        else if (z_n.starts_with_b(string_s, "_O_INSERT(")) { open_i = 10; param_count_i = 1; insert_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_O_INSERT2(")) { open_i = 11; param_count_i = 1; insert_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_O_INTO(")) { open_i = 8; param_count_i = 2; }
                        else if (z_n.starts_with_b(string_s, "_O_SET(")) { open_i = 7; param_count_i = -2; }
                        else if (z_n.starts_with_b(string_s, "_O_SQL(")) { open_i = 7; param_count_i = -5; }
                        else if (z_n.starts_with_b(string_s, "_O_UPDATE_ADD(")) { open_i = 14; param_count_i = 1; insert_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_O_UPDATE_ADD2(")) { open_i = 15; param_count_i = 1; insert_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_O_UPDATE_CHANGE(")) { open_i = 17; param_count_i = 1; insert_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_O_UPD_CHA(")) { open_i = 11; param_count_i = 1; insert_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_O_UPDATE_CHANGE2(")) { open_i = 18; param_count_i = 1; insert_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_O_UPD_CHA2(")) { open_i = 12; param_count_i = 1; insert_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_P(")) { open_i = 3; }
                        else if (z_n.starts_with_b(string_s, "_R(")) { open_i = 3; param_count_i = 3; }
                        else if (z_n.starts_with_b(string_s, "_REPEAT(")) { open_i = 8; param_count_i = 2; }
                        else if (z_n.starts_with_b(string_s, "_ROUNDUP(")) { open_i = 9; param_count_i = 2; }
                        else if (z_n.starts_with_b(string_s, "_SUBSTR(")) { open_i = 8; param_count_i = 3; }
                        else if (z_n.starts_with_b(string_s, "_WEEK_CHAR(")) { open_i = 11; }
                        else if (z_n.starts_with_b(string_s, "_WEEK_DATE(")) { open_i = 11; kind_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_XML(")) { open_i = 5; jsonall_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_XML_L(")) { open_i = 7; jsonall_i = 1; json_control_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_XML_P(")) { open_i = 7; jsonall_i = 1; json_control_i = 2; }
                        else if (z_n.starts_with_b(string_s, "_XML2(")) { open_i = 6; jsonall_i = 1; json_control2_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_XML2_L(")) { open_i = 8; jsonall_i = 1; json_control2_i = 1; json_control_i = 1; }
                        else if (z_n.starts_with_b(string_s, "_XML2_P(")) { open_i = 8; jsonall_i = 1; json_control2_i = 1; json_control_i = 2; }
                        else if ((open_i = z_n.index(string_s, '(') + 1) != 0) { free_i = 1; }
                        else { break; }

                        // args_s is the already upper-cased text between '(' and the final ')',
                        // e.g. "A;B" for "_MOD(A;B)". Nested parentheses stay inside it.
                        string args_s = z_n.substring_s(string_s, open_i, z_n.length(string_s) - open_i - 1);

                        //--_L(&_P(
                        if (free_i == 0 && open_i == 3)
                        {
                            // _L( and _P( work on the raw argument text and run before the
                            // ((NAME)) resolution. _L lowers the text and _P raises its first
                            // character and lowers the rest, so _P(ABC) gives "Abc". _R( also has
                            // open_i 3 and falls through.
                            if (z_n.starts_with_b(string_s, "_L("))
                            {
                                data_s = z_n.lower_s(args_s);
                                pass_i = pass_6_i; break;
                            }
                            if (z_n.starts_with_b(string_s, "_P("))
                            {
                                data_s = z_n.upper_s(z_n.substring_s(args_s, 0, 1)) + z_n.lower_s(z_n.substring_s(args_s, 1));
                                pass_i = pass_6_i; break;
                            }
                        }

                        //--((NAME))
                        if (z_n.starts_with_b(args_s, "(") && z_n.ends_with_b(args_s, ")") && z_n.index(args_s, ';') == -1 && z_n.index(args_s, ' ') == -1)
                        {
                            // When the whole argument is one parenthesised name without ';' or
                            // spaces, the name is resolved recursively and its value replaces
                            // args_s before splitting, so _WEEK_CHAR((#D)) works on the value of
                            // #D.
                            ii_zz_l string_value_n = new ii_zz_l(); ii_zz_l type_c_n = new ii_zz_l();
                            if (get_data_b(string_value_n, type_c_n, z_n.substring_s(args_s, 1, z_n.length(args_s) - 2)))
                            {
                                args_s = string_value_n.s;
                            }
                            else { z_n.err_s = "not found (data name) " + args_s + " (" + string_s + ")"; return false; }
                        }

                        //--_CONTINUE(
                        if (kind_i == -1)
                        {
                            // _CONTINUE only buffers its argument text in continue_s and returns
                            // an empty value. A later call that reaches this point prepends the
                            // buffer to its own arguments, so _CONTINUE(A;) followed by _CONCAT(B)
                            // works on "A;B".
                            continue_s += args_s; data_s = ""; pass_i = pass_6_i; break;
                        }

                        // The buffer is consumed and cleared here, so buffered text reaches only
                        // the next call that gets this far.
                        args_s = continue_s + args_s;
                        continue_s = "";

                        //--CALC
                        if (param_count_i < 0)
                        {
                            // The calc forms rewrite the argument as one expression. Each C., F.
                            // or W. qualifier at the start of a word is replaced by a column
                            // prefix, and all other text, ';' included, is kept.
                            string last_name_s = ""; string calc_s = ""; string prefix_s = ""; string separator_s = " ()+-*/%=<>!,;:";
                            // from_i marks the start of text not yet copied into calc_s; dot_i is
                            // 1 when a qualifier letter must be dropped together with its dot.
                            int from_i = 0; int dot_i = 0;
                            // _O_SQL restarts o_sql_s, so after the call it holds only this
                            // expression, which the _O_SQL keyword (case 145) returns later.
                            if (param_count_i == -5) { o_sql_s = ""; }

                            //_O_SET
                            if (param_count_i == -2)
                            {
                                // For _O_SET the marker (=) becomes db_n.o_from_s before the
                                // qualifiers are rewritten.
                                args_s = z_n.replace_s(args_s, "(=)", z_mt_n.db_n.o_from_s);
                            }
                            // The scan starts at 1 because a qualifier dot needs its letter before
                            // it.
                            for (int pos_i = 1; pos_i < z_n.length(args_s); pos_i++)
                            {
                                if (z_n.get_c(args_s, pos_i) == '.')
                                {   // C. F. W. TO TABLE PREFIX
                                    dot_i = 0; prefix_s = "";
                                    // A dot counts only when the letter before it is C, F or W in
                                    // either case and that letter begins the text or follows a
                                    // separator. T.X or AF.X are copied unchanged.
                                    if (!z_n.equal_b(z_n.to_upper_c(z_n.get_c(args_s, pos_i - 1)), 'C', 'F', 'W')
                                        || (pos_i != 1 && z_n.index(separator_s, z_n.get_c(args_s, pos_i - 2)) == -1)) { continue; }

                                    dot_i = 1;
                                    // For _O_SQL (param_count_i -5), F. becomes o_fs_s and W.
                                    // becomes o_ws_s; for _O_IF and _O_SET they become o_fd_s and
                                    // o_wd_s. C. gets no prefix, so it is simply removed.
                                    if (z_n.to_upper_c(z_n.get_c(args_s, pos_i - 1)) == 'F') { prefix_s = -5 >= param_count_i ? z_mt_n.db_n.o_fs_s : z_mt_n.db_n.o_fd_s; }
                                    else if (z_n.to_upper_c(z_n.get_c(args_s, pos_i - 1)) == 'W') { prefix_s = -5 >= param_count_i ? z_mt_n.db_n.o_ws_s : z_mt_n.db_n.o_wd_s; }

                                    // calc_s takes the text from from_i up to the qualifier
                                    // letter, then the prefix; pos_i - dot_i - from_i is that
                                    // length.
                                    calc_s = calc_s + z_n.substring_s(args_s, from_i, pos_i - dot_i - from_i) + prefix_s;
                                    from_i = pos_i + 1;
                                    // A bare qualifier (a dot at the end or before a separator)
                                    // repeats last_name_s, the name that followed the previous
                                    // qualifier; otherwise the name that follows is remembered.
                                    // For _O_SET(F.QTY+W.), calc_s becomes o_fd_s + "QTY+" +
                                    // o_wd_s + "QTY".
                                    if (pos_i + 1 == z_n.length(args_s) || z_n.index(separator_s, z_n.get_c(args_s, pos_i + 1)) != -1)
                                    {
                                        calc_s += last_name_s;
                                    }
                                    else
                                    {
                                        int end_i = from_i;
                                        // The name after the dot ends at the next separator or at
                                        // the end of the text.
                                        for (; end_i < z_n.length(args_s); end_i++)
                                        {
                                            if (z_n.index(separator_s, z_n.get_c(args_s, end_i)) != -1) { break; }
                                        }
                                        last_name_s = z_n.substring_s(args_s, from_i, end_i - from_i);
                                    }
                                }
                            }
                            // Text after the last qualifier is copied unchanged.
                            calc_s += z_n.substring_s(args_s, from_i);

                            //IF THEN BEGIN
                            if (param_count_i == -1)
                            {
                                // _O_IF wraps the expression as o_if_s + expression + o_then_s + "
                                // BEGIN"; _O_SET appends ";" after o_set_s + expression.
                                data_s = z_mt_n.db_n.o_if_s + calc_s + z_mt_n.db_n.o_then_s + " BEGIN";
                            }
                            else if (param_count_i == -2)
                            {   //O_SET
                                data_s = z_mt_n.db_n.o_set_s + calc_s + ";";
                            }
                            else
                            {
                                data_s = calc_s;
                                o_sql_s = o_sql_s + " " + calc_s;
                            }
                            pass_i = pass_6_i; break;
                        }

                        // The remaining calls take ';'-separated arguments.
                        string[] arg_sx = z_n.split_sx(args_s, ';');
                        int arg_count_i = z_n.count(arg_sx);

                        //--JSON/XML
                        if (jsonall_i != 0)
                        {
                            int xml_i = 1; int json_i = 2; int lower_i = 1; int proper_i = 2;
                            data_s = "";
                            ii_zz_l value_ni = new ii_zz_l(); ii_zz_l value_c_ni = new ii_zz_l();
                            string json_sep_s = ""; string json_end_s = ""; string quote_s = "";
                            // JSON records open with '{' and close with '}', and after the first
                            // field the separator becomes ','. XML leaves json_sep_s empty and
                            // builds its closing part from the first argument.
                            if (json_i == jsonall_i) { json_sep_s = "{"; json_end_s = "}"; }
                            for (int k = 0; k < arg_count_i; k++)
                            {
                                // Each argument is a data name resolved through get_data_b; an
                                // unknown name aborts the whole call with a "not found" message.
                                if (!get_data_b(value_ni, value_c_ni, arg_sx[k], 0))
                                {
                                    z_n.err_s = "not found (data name) " + arg_sx[k] + " (" + string_s + ")"; return false;
                                }

                                // The field name is the text after the first '.', e.g. T.CODE
                                // gives CODE. Because string_s is upper-case, names stay
                                // upper-case unless an _L or _P variant changes them.
                                string name_s = z_n.substring_s(arg_sx[k], z_n.index(arg_sx[k], '.') + 1);
                                if (lower_i == json_control_i) //LOWER
                                {
                                    name_s = z_n.lower_s(name_s);
                                }
                                else if (proper_i == json_control_i) //PROPER
                                {
                                    // The _P variants keep the first character, which is already
                                    // upper-case, and lower the rest, so CODE becomes Code.
                                    name_s = z_n.substring_s(name_s, 0, 1) + z_n.lower_s(z_n.substring_s(name_s, 1));
                                }
                                // Only the forms without "2" escape the values; the "2" variants
                                // insert them as they are.
                                if (json_control2_i == 0)
                                {
                                    if (json_i == jsonall_i) //{}
                                    {
                                        // JSON escaping doubles backslashes first and then escapes
                                        // quotes and '/', so the value a"b/c becomes a\"b\/c.
                                        value_ni.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(value_ni.s, "\\", "\\\\"), "\"", "\\\""), "/", "\\/");
                                    }
                                    else //<>
                                    {
                                        // XML escaping turns & into &amp; first, so the &lt; and
                                        // &gt; added next are not escaped again. Quotes become
                                        // &quot; only for k above 0, the attribute values, and not
                                        // in the element text.
                                        value_ni.s = z_n.replace_s(z_n.replace_s(z_n.replace_s(value_ni.s, "&", "&amp;"), "<", "&lt;"), ">", "&gt;");
                                        if (k != 0)
                                        {
                                            value_ni.s = z_n.replace_s(value_ni.s, "\"", "&quot;");
                                        }
                                    }
                                }

                                quote_s = "";
                                // XML values are always quoted; JSON values are quoted unless
                                // their type mark is '+', '-' or 'E', so numbers are written bare.
                                // In the "2" variants a JSON value that begins with '{' and ends
                                // with '}' is also written bare, so a value that is itself a {...}
                                // record can be embedded.
                                if (xml_i == jsonall_i || (json_i == jsonall_i && !z_n.equal_b(value_c_ni.c, '+', '-', 'E')))
                                {
                                    if (json_control2_i == 0 || xml_i == jsonall_i || z_n.length(value_ni.s) == 0 || !z_n.equal_b(z_n.substring_s(value_ni.s, 0, 1), "{") || !z_n.equal_b(z_n.substring_s(value_ni.s, z_n.length(value_ni.s) - 1, 1), "}"))
                                    {
                                        quote_s = "\"";
                                    }
                                }

                                // For XML the first argument becomes the element: its name opens
                                // the tag, and its value with the closing tag waits in json_end_s
                                // until the end. Later arguments become attributes, so
                                // _XML(T.ROW;T.ID) with values v and 1 gives <ROW ID="1">v</ROW>.
                                if (k == 0 && xml_i == jsonall_i)
                                {
                                    data_s = data_s + "<" + name_s; json_end_s = ">" + value_ni.s + "</" + name_s + ">";
                                }
                                else
                                {
                                    // For JSON each field is written as "NAME":value, so
                                    // _JSON(T.A;T.B) with A the text x and B a '+' value 5 gives
                                    // {"A":"x","B":5}.
                                    data_s = data_s + json_sep_s + (xml_i != jsonall_i ? "\"" : " ") + name_s + (xml_i != jsonall_i ? "\":" : "=") + quote_s + value_ni.s + quote_s;
                                }
                                if (json_i == jsonall_i)
                                {
                                    json_sep_s = ",";
                                }
                            }
                            // The closing part is appended once, after all fields.
                            data_s += json_end_s;
                            pass_i = pass_6_i; break;
                        }

                        // Other calls need at least param_count_i arguments, and extra arguments
                        // are not rejected. _MOD(A) fails with "under (parameter count) (1<2)"
                        // followed by the name.
                        if (arg_count_i < param_count_i) { z_n.err_s = "under (parameter count) (" + arg_count_i + "<" + param_count_i + ")(" + string_s + ")"; return false; }

                        // After trimming, an argument in parentheses is resolved as a data name.
                        // One in double quotes is resolved and then written as a quoted SQL string
                        // with sql_string_s, and any other argument is used literally.
                        string[] value_sx = new string[arg_count_i];
                        for (int k = 0; k < arg_count_i; k++)
                        {
                            // A value starting with '.' gets table_alias_s in front, so .CODE
                            // becomes the alias + ".CODE". The exception is _R(, whose values keep
                            // the leading dot.
                            arg_sx[k] = z_n.trim_s(arg_sx[k]);
                            if ((z_n.starts_with_b(arg_sx[k], "(") && z_n.ends_with_b(arg_sx[k], ")"))
                                || (z_n.starts_with_b(arg_sx[k], "\"") && z_n.ends_with_b(arg_sx[k], "\"")))
                            {
                                ii_zz_l value_ni = new ii_zz_l(); ii_zz_l value_c_ni = new ii_zz_l();
                                // The quotes or parentheses are stripped before the inner name is
                                // resolved; a failure reports the argument with its delimiters.
                                if (get_data_b(value_ni, value_c_ni, z_n.substring_s(arg_sx[k], 1, z_n.length(arg_sx[k]) - 2)))
                                {
                                    value_sx[k] = value_ni.s;
                                }
                                else { z_n.err_s = "not found (data name) " + arg_sx[k] + " (" + string_s + ")"; return false; }

                                //--SQLMARK
                                if (z_n.starts_with_b(arg_sx[k], "\"") && z_n.ends_with_b(arg_sx[k], "\"")) { value_sx[k] = "'" + z_mt_n.sql_string_s(value_sx[k]) + "'"; }
                            }
                            else { value_sx[k] = arg_sx[k]; }

                            //--TABLE.
                            if (!z_n.starts_with_b(string_s, "_R(") && z_n.starts_with_b(value_sx[k], ".")) { value_sx[k] = table_alias_s + value_sx[k]; }
                        }

                        //--_O_INSERT
                        if (insert_i != 0)
                        {
                            // _O_INSERT and _O_UPDATE calls store their values in
                            // o_insert_update_sx and then pass the name before '(', e.g.
                            // "_O_INSERT", to o_insert_update_s.
                            o_insert_update_sx = value_sx; data_s = o_insert_update_s(z_n.substring_s(string_s, 0, open_i - 1));
                        }
                        else if (free_i == 1)
                        {
                            // An unlisted name is passed on as a function call with the underscore
                            // dropped and the ';' separators turned into ',', so _MYFN(A;B) gives
                            // MYFN(A,B).
                            data_s = z_n.substring_s(string_s, 1, open_i - 1) + value_sx[0];
                            for (int j = 1; j < z_n.count(value_sx); j++) { data_s = data_s + "," + value_sx[j]; }
                            data_s += ")";
                        }

                        //--DB FUNCTION
                        else if (func_i != -1)
                        {
                            // _ATAN2 swaps its two values when db_c is 'I'; every other database
                            // function joins its values with commas between left_s and right_s.
                            if (z_n.starts_with_b(string_s, "_ATAN2"))
                            {
                                data_s = left_s + value_sx[z_n.db_c != 'I' ? 0 : 1] + "," + value_sx[z_n.db_c == 'I' ? 0 : 1] + right_s;
                            }
                            else
                            {
                                data_s = left_s + value_sx[0];
                                for (int j = 1; j < z_n.count(value_sx); j++) { data_s = data_s + "," + value_sx[j]; }
                                data_s += right_s;
                            }
                        }

                        //--_R(
                        else if (open_i == 3) { data_s = z_n.replace_s(value_sx[0], value_sx[1], value_sx[2]); }

                        //--_DIV( _MOD(
                        else if (open_i == 5)
                        {
                            // _DIV and _MOD wrap their two values in the db_n div and mod texts.
                            // The _R( branch just above replaces value 1 with value 2 inside value
                            // 0.
                            if (z_n.starts_with_b(string_s, "_DIV(")) { data_s = z_mt_n.db_n.div1_s + value_sx[0] + "/" + value_sx[1] + z_mt_n.db_n.div2_s; }
                            else { data_s = z_mt_n.db_n.mod1_s + value_sx[0] + z_mt_n.db_n.mod2_s + value_sx[1] + z_mt_n.db_n.mod3_s; }
                        }

                        //--_FUNC( _FIND( _DATE(
                        else if (open_i == 6)
                        {
                            // _FUNC(NAME;A;B) gives NAME(A,B). _FIND passes its two values to
                            // find1_s, find2_s and find3_s, swapping their order for db_c D, M and
                            // P. _DATE formats value 0 through func_date_s.
                            if (kind_i == 0)
                            {
                                if (param_count_i == 1)
                                {
                                    data_s = value_sx[0] + "(";
                                    // j != 1 puts a comma only between arguments, not after the
                                    // opening parenthesis.
                                    for (int j = 1; j < arg_count_i; j++) { data_s = data_s + (j != 1 ? "," : "") + value_sx[j]; }
                                    data_s += ")";
                                }
                                else { data_s = z_mt_n.db_n.find1_s + (z_n.equal_b(z_n.db_c, 'D', 'M', 'P') ? value_sx[1] : value_sx[0]) + z_mt_n.db_n.find2_s + (!z_n.equal_b(z_n.db_c, 'D', 'M', 'P') ? value_sx[1] : value_sx[0]) + z_mt_n.db_n.find3_s; }
                            }
                            else { data_s = func_date_s(value_sx[0], 0); }
                        }

                        //--_INPUT(
                        else if (open_i == 7) { data_s = value_sx[2] + " <input type=\"text\" name=\"" + z_n.lower_s(value_sx[0]) + "\" value=\"" + get_data_s("#" + value_sx[0]) + "\" size=\"" + value_sx[1] + "\" maxlength=\"" + value_sx[1] + "\">"; }

                        //--_REPEAT( _SUBSTR( _CONCAT( _O_INTO(
                        else if (open_i == 8)
                        {
                            // _REPEAT builds REPEAT(v0,v1), or REPLICATE(v0,v1) for db_c 'M'. For
                            // db_c 'O' it builds RPAD(v0,LENGTH(v0)*v1,v0).
                            if (z_n.starts_with_b(string_s, "_REPEAT(")) { data_s = (z_n.db_c != 'O' ? (z_n.db_c != 'M' ? "REPEAT" : "REPLICATE") + "(" : "RPAD(" + value_sx[0] + ",LENGTH(" + value_sx[0] + ")*" + value_sx[1] + ",") + value_sx[0] + (z_n.db_c != 'O' ? "," + value_sx[1] : "") + ")"; }
                            else if (param_count_i == 3) { data_s = z_mt_n.db_n.substr_s + "(" + value_sx[0] + z_mt_n.db_n.from_s + value_sx[1] + z_mt_n.db_n.for_s + value_sx[2] + ")"; }
                            else if (z_n.starts_with_b(string_s, "_CONCAT(")) { data_s = z_mt_n.db_n.cl_s + value_sx[0]; for (int j = 1; j < arg_count_i; j++) { data_s = data_s + z_mt_n.db_n.c_s + value_sx[j]; } data_s += z_mt_n.db_n.cr_s; }
                            else
                            {
                                // The remaining open_i 8 call is _O_INTO, read as name;value
                                // pairs. A W. or F. qualifier is stripped and chooses o_ws_s or
                                // o_fs_s as the prefix, and an empty or missing value falls back
                                // to the name itself.
                                o_into_s = ""; data_s = "";
                                for (int j = 0; j < arg_count_i; j += 2)
                                {
                                    string alias_prefix_s = z_mt_n.db_n.o_ws_s;
                                    if (z_n.starts_with_b(z_n.upper_s(value_sx[j]), "W."))
                                    {
                                        value_sx[j] = z_n.substring_s(value_sx[j], 2);
                                    }
                                    else if (z_n.starts_with_b(z_n.upper_s(value_sx[j]), "F."))
                                    {
                                        value_sx[j] = z_n.substring_s(value_sx[j], 2); alias_prefix_s = z_mt_n.db_n.o_fs_s;
                                    }

                                    // For db_c 'M' each pair becomes prefix + name + "=" + value.
                                    // Otherwise only the values are listed, and the names are
                                    // collected in o_into_s as "INTO " + prefix + name, ....
                                    data_s = data_s + (!z_n.equal_b(data_s, "") ? "," : "")
                                              + (z_n.db_c != 'M' ? "" : alias_prefix_s + value_sx[j] + "=")
                                              + (j + 1 < arg_count_i && !z_n.equal_b(value_sx[j + 1], "") ? value_sx[j + 1] : value_sx[j]);
                                    if (z_n.db_c != 'M') { o_into_s = o_into_s + (!z_n.equal_b(o_into_s, "") ? "," : "INTO ") + alias_prefix_s + value_sx[j]; }
                                }
                                // Except for db_c D and M, the INTO list is appended at once and
                                // cleared; for D it stays in o_into_s for the _O_INTO keyword
                                // (case 140). Outside D and M, _O_INTO(F.A;X;B) gives "X,B INTO "
                                // + o_fs_s + "A," + o_ws_s + "B".
                                if (z_n.db_c != 'D' && z_n.db_c != 'M')
                                { // !D,M
                                    data_s = data_s + " " + o_into_s; o_into_s = "";
                                }
                            }
                        }

                        //--_ROUNDUP(
                        else if (open_i == 9) { data_s = "CASE WHEN " + value_sx[1] + "<0 THEN " + z_mt_n.db_n.ceil_s + "((" + value_sx[0] + ")/POWER(10,0-(" + value_sx[1] + ")))*POWER(10,0-(" + value_sx[1] + ")) ELSE " + z_mt_n.db_n.ceil_s + "((" + value_sx[0] + ")*POWER(10," + value_sx[1] + "))/POWER(10," + value_sx[1] + ") END"; }

                        //--_DAY_
                        else if (open_i == 10) { data_s = z_mt_n.db_n.day1_s + (z_n.equal_b(z_n.db_c, 'D', 'M') ? value_sx[1] : func_date_s(value_sx[0], kind_i)) + z_mt_n.db_n.day2_s + (!z_n.equal_b(z_n.db_c, 'D', 'M') ? value_sx[1] : func_date_s(value_sx[0], kind_i)) + z_mt_n.db_n.day3_s; }

                        //--_WEEK_
                        else { data_s = z_mt_n.db_n.week1_s + func_date_s(value_sx[0], kind_i) + z_mt_n.db_n.week2_s; }
                        // Every call that reaches the end of the chain yields text with pass 6.
                        // That includes _ROUNDUP, which scales value 0 by POWER(10, value 1)
                        // around db_n.ceil_s with a CASE on the sign of value 1, and _DAY_ and
                        // _WEEK_, which wrap func_date_s results in db_n texts.
                        pass_i = pass_6_i;
                        break;
                    }
                }
                // A keyword or call result ends the loop here; otherwise the name goes on to the
                // comparison and numbered forms.
                if (pass_1_i < pass_i) { break; }

                //--FIND4 _?..&NAME
                i = 1;
                // A '&' after the first character marks the comparison form, such as _VE&T.CODE or
                // _NGE&T.QTY. Its flags are read one character at a time from index 1, using the
                // field i.
                if (0 < z_n.index(string_s, '&'))
                {
                    // left_i starts at -5, which means the whole column name passes through
                    // set_alias_column_name_s.
                    left_i = -5;
                    if (i >= z_n.length(string_s)) { return set_data_err_b(s2_si); }
                    if (z_n.equal_b(z_n.get_c(string_s, i), 'L', 'I', 'E'))
                    {
                        mark_s = "?";
                        mark3_s = " LIKE ";
                        mark2_s = "" + z_n.get_c(string_s, i);
                    }
                    else if (z_n.get_c(string_s, i) == 'N') { left_i = 0; }
                    else if (z_n.get_c(string_s, i) == 'V') { mark_s = "?"; }
                    else { return set_data_err_b(s2_si); }
                    i = index_i = i + 1;
                    if (index_i >= z_n.length(string_s)) { return set_data_err_b(s2_si); }
                    // An optional R, allowed only when N has not already set left_i, also trims
                    // the column to the part after its last dot. An optional C drops the left side
                    // entirely.
                    if (z_n.get_c(string_s, i) == 'R')
                    {  //RTRIM
                        if (left_i == -5) { left_i = 0; i++; } else { return set_data_err_b(s2_si); }
                    }
                    if (z_n.get_c(string_s, i) == 'C') { left_i = -9; i++; }

                    //--FIND4(EQUAL)
                    if (i > z_n.length(string_s)) { return set_data_err_b(s2_si); }
                    // Without LIKE the operator comes next: E gives =, G gives > or >=, and L
                    // gives <, <= or <>. _NGE&T.QTY therefore uses >=.
                    if (z_n.equal_b(mark3_s, ""))
                    {
                        if (z_n.get_c(string_s, i) == 'E') { mark3_s = "="; i++; }
                        else if (z_n.get_c(string_s, i) == 'G')
                        {
                            mark3_s = ">"; i = index_i = i + 1;
                            if (index_i < z_n.length(string_s) && z_n.get_c(string_s, i) == 'E') { mark4_s = "="; i++; }
                        }
                        else if (z_n.get_c(string_s, i) == 'L')
                        {
                            mark3_s = "<"; i = index_i = i + 1;
                            if (index_i < z_n.length(string_s))
                            {
                                if (z_n.get_c(string_s, i) == 'E') { mark4_s = "="; i++; }
                                else if (z_n.get_c(string_s, i) == 'G') { mark4_s = ">"; i++; }
                            }
                        }
                    }
                    // The operator must be followed directly by '&'; anything else, or the end of
                    // the name, is an error.
                    if (i >= z_n.length(string_s)) { return set_data_err_b(s2_si); }
                    if (z_n.get_c(string_s, i) != '&') { return set_data_err_b(s2_si); }
                    i++;
                    // Both sides start as the text after '&': the column on the left and the name
                    // to look up or alias on the right.
                    string position_s = z_n.substring_s(string_s, i); string value_s = z_n.substring_s(string_s, i);
                    // With N or R, left_i becomes the last dot position, so T.CODE keeps CODE. A
                    // result of -1 also leads to index 0 in the substring below.
                    if (left_i == 0) { left_i = z_n.last_index(position_s, '.'); }

                    //-TABLE.DATANAME
                    int found_i = 0;
                    if (z_n.equal_b(mark_s, "?"))
                    {
                        // For a resolved value, a name with a $ prefix is tried first among old
                        // data. Otherwise the name is searched in data_a, set_a, work_a and then
                        // old data, in that order, and a miss is an error.
                        if (z_n.starts_with_b(position_s, "$") && set_old_data_data_b(z_n.substring_s(position_s, 1))) { found_i = 1; }
                        if (found_i == 0)
                        {
                            if (set_data_data_b(position_s, data_a)) { found_i = 1; }
                            else if (set_data_data_b(position_s, set_a)) { found_i = 1; }
                            else if (set_data_data_b(position_s, work_a)) { found_i = 1; }
                            else if (set_old_data_data_b(position_s)) { found_i = 1; }
                            else { return set_data_err_b(s2_si); }
                        }
                    }
                    else { value_s = z_mt_n.set_alias_column_name_s(value_s); }
                    if (found_i == 1)
                    {
                        // The found entry supplies the type mark, and sql_data_s turns the entry's
                        // value into SQL text using the LIKE letter, if any.
                        data_n = set_data_data_n; value_s = set_data_data_s; type_c_ni.c = set_data_type_c; value_s = z_mt_n.sql_data_s(data_n, mark2_s);
                    }
                    if (left_i == -5) { position_s = z_mt_n.set_alias_column_name_s(position_s); }

                    // The result is left side + operator + value. A left_i of -9 gives no left
                    // side, and a left_i of 0 or more keeps the column from left_i + 1. For
                    // _NE&T.CODE, left_i is 1, so the text is "CODE=" followed by the aliased
                    // T.CODE.
                    data_s = (left_i == -9 ? "" : z_n.substring_s(position_s, -1 > left_i ? 0 : left_i + 1)) + mark3_s + mark4_s + value_s;
                    // Pass 7 skips the type and data_n steps and goes to the final block.
                    pass_i = pass_7_i; break;
                }

                //--FIND1
                if (z_n.starts_with_b(string_s, "_A_"))
                {
                    // _A_ followed by one letter A-Z gives that letter's position, so _A_C yields
                    // 3 with the numeric mark; any other _A_ form is an error.
                    data_s = "";
                    if (z_n.length(string_s) == 4 && 'A' <= z_n.get_c(string_s, 3) && 'Z' >= z_n.get_c(string_s, 3)) { data_s = z_n.to_string_s(z_n.get_c(string_s, 3) - 'A' + 1); pass_i = pass_5_i; break; }
                    return set_data_err_b(s2_si);
                }
                if (z_n.starts_with_b(string_s, "_A") && 2 < z_n.length(string_s))
                {
                    // _A followed by a number 1-26 gives the letter, so _A3 yields C. This test
                    // comes after _A_, so that form is never read as a number.
                    data_s = ""; i = z_n.to_int(z_n.substring_s(string_s, 2), '-', 0, 1);
                    if (z_n.length(string_s) > 2 && z_n.return_b && 0 < i && 27 > i) { data_s = "" + (char)('A' + i - 1); pass_i = pass_6_i; break; }
                    return set_data_err_b(s2_si);
                }
                // _NAMEn returns the name_s of data_a entry n, with n from 1 to the list size
                // minus 1; _NAME## and _NAME$$ give an empty string.
                if (z_n.starts_with_b(string_s, "_NAME"))
                {
                    if (z_n.equal_b(string_s, "_NAME##", "_NAME$$")) { data_s = ""; pass_i = pass_6_i; break; }
                    i = z_n.to_int(z_n.substring_s(string_s, 5), '-', 0, 1);
                    if (z_n.length(string_s) > 5 && z_n.return_b)
                    {
                        if (1 > i || z_n.count(data_a) <= i) { z_n.err_s = "bad number count[" + i + "]"; return false; }
                    }
                    else { return set_data_err_b(s2_si); }
                    data_s = ((ii_data_l)z_n.get_n(data_a, i)).name_s;
                    pass_i = pass_6_i; break;
                }

                //--FIND1(MAIN)
                if (z_n.starts_with_b(string_s, "_SELECT"))
                {
                    // _SELECT1 opens the list with "SELECT ", the edited sql_select_s if it is
                    // set, and the select_s text of entry 1. Every other _SELECTn prepends a comma
                    // to its select_s text, and _SELECT## gives SELECT ' '.
                    if (z_n.equal_b(string_s, "_SELECT##", "_SELECT$$")) { data_s = "SELECT ' '"; pass_i = pass_6_i; break; }
                    i = z_n.to_int(z_n.substring_s(string_s, 7), '-', 0, 1);
                    if (z_n.length(string_s) > 7 && z_n.return_b)
                    {
                        if (1 > i || z_n.count(data_a) <= i) { z_n.err_s = "bad number count[" + i + "]"; return false; }
                    }
                    else { return set_data_err_b(s2_si); }
                    data_s = (!z_n.equal_b(string_s, "_SELECT1") ? "," : "SELECT " + (!z_n.equal_b(sql_select_s, "") ? z_mt_n.edit_s(sql_select_s) + " " : "")) + select_s((ii_data_l)z_n.get_n(data_a, i));
                    pass_i = pass_6_i; break;
                }
                // _O_TABLEn is 1-based into o_table_sx and gives ????? when n is outside it.
                if (z_n.starts_with_b(string_s, "_O_TABLE")) //O_TABLE
                {
                    i = z_n.to_int(z_n.substring_s(string_s, 8), '-', 0, 1) - 1;
                    if (0 > i || z_n.count(o_table_sx) <= i) { data_s = "?????"; }
                    else { data_s = o_table_sx[i]; }
                    pass_i = pass_6_i; break;
                }

                //--FIND2
                ii_zz_l edit_ni = new ii_zz_l();
                // _TEXT1 to _TEXT6 return text_sx[n] after z_mt_n.edit_b; any n outside 1 to 6 is
                // an error.
                if (z_n.starts_with_b(string_s, "_TEXT"))
                {
                    data_s = ""; i = z_n.to_int(z_n.substring_s(string_s, 5), '-', 0, 1);
                    if (z_n.length(string_s) > 5 && z_n.return_b && 0 < i && 7 > i) { z_mt_n.edit_b(edit_ni, text_sx[i]); data_s = edit_ni.s; pass_i = pass_6_i; break; }
                    return set_data_err_b(s2_si);
                }

                //--EXE_PARAMETER
                if (z_n.starts_with_b(string_s, "_EXE_PARAMETER"))
                {
                    // _EXE_PARAMETERn is 1-based into parameter_sx. It yields an empty string, not
                    // an error, when n is out of range or parameter_sx is null.
                    data_s = ""; i = z_n.to_int(z_n.substring_s(string_s, 14), '-', 0, 1);
                    if (z_n.return_b && 0 < i && z_n.parameter_sx != null && i - 1 < z_n.count(z_n.parameter_sx)) { data_s = z_n.parameter_sx[i - 1]; }
                    pass_i = pass_6_i; break;
                }

                //--FIND3
                if (z_n.starts_with_b(string_s, "_ORDER_BY"))
                {
                    // _ORDER_BY1 gives "ORDER BY 1", _ORDER_BY## and _ORDER_BY$$ give a space, and
                    // any other suffix gives a comma plus that suffix. _ORDER_BY1 and _ORDER_BY3
                    // together give ORDER BY 1,3. This form is tested before _ORDER because it
                    // shares the prefix.
                    data_s = !z_n.equal_b(string_s, "_ORDER_BY1") ? !z_n.equal_b(string_s, "_ORDER_BY##", "_ORDER_BY$$") ? "," + z_n.substring_s(string_s, 9) : " " : "ORDER BY 1";
                    pass_i = pass_6_i; break;
                }
                if (z_n.starts_with_b(string_s, "_ORDER"))
                {
                    // _ORDER## resets order_by_s, so the next item starts a new clause.
                    if (z_n.equal_b(string_s, "_ORDER##", "_ORDER$$")) { data_s = " "; order_by_s = "ORDER BY "; pass_i = pass_6_i; break; }
                    i = z_n.to_int(z_n.substring_s(string_s, 6), '-', 0, 1);
                    if (z_n.length(string_s) > 6 && z_n.return_b)
                    {
                        // Without a cube or rollup grouping, _ORDER1 starts "ORDER BY " and each
                        // later item adds "," + its number. mark3_s C on the data entry omits the
                        // item, leaving order_by_s unchanged, and D appends DESC. _ORDER1 and then
                        // _ORDER2 marked D give "ORDER BY 1" and ",2 DESC".
                        if (z_n.equal_b(cube_rollup_s, ""))
                        {
                            if (i == 1) { order_by_s = "ORDER BY "; }
                            string desc_s = "";
                            if (z_n.count(data_a) > i)
                            {
                                if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i)).mark3_s, "C")) { data_s = ""; pass_i = pass_6_i; break; }
                                if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i)).mark3_s, "D")) { desc_s = " DESC"; }
                            }
                            data_s = order_by_s + z_n.substring_s(string_s, 6) + desc_s; order_by_s = ",";
                        }
                        else
                        {
                            // When _GROUP1 has set cube_rollup_s, _ORDER1 emits that closing text
                            // instead and the other _ORDERn emit nothing, so _GROUP1 must come
                            // before _ORDER1.
                            data_s = i != 1 ? "" : cube_rollup_s;
                        }
                        pass_i = pass_6_i; break;
                    }
                }
                // _GROUP1 restarts "GROUP BY " and clears cube_rollup_s. When CONTROL_IX[C_CUBE]
                // is 1, or failing that CONTROL_IX[C_ROLLUP], it opens cube1_s( or rollup1_s( and
                // stores the matching close text: cube2_s or rollup2_s plus a space, or ")" when
                // that text is empty.
                if (z_n.starts_with_b(string_s, "_GROUP"))
                {
                    if (z_n.equal_b(string_s, "_GROUP##", "_GROUP$$")) { data_s = " "; group_by_s = "GROUP BY "; pass_i = pass_6_i; break; }
                    i = z_n.to_int(z_n.substring_s(string_s, 6), '-', 0, 1);
                    if (z_n.length(string_s) > 6 && z_n.return_b)
                    {
                        if (i == 1)
                        {
                            cube_rollup_s = "";
                            group_by_s = "GROUP BY ";
                            if (CONTROL_IX[C_CUBE] == 1) { group_by_s += !z_n.equal_b(z_mt_n.db_n.cube1_s, "") ? z_mt_n.db_n.cube1_s + "(" : ""; cube_rollup_s = !z_n.equal_b(z_mt_n.db_n.cube2_s, "") ? z_mt_n.db_n.cube2_s + " " : ")"; }
                            else if (CONTROL_IX[C_ROLLUP] == 1) { group_by_s += !z_n.equal_b(z_mt_n.db_n.rollup1_s, "") ? z_mt_n.db_n.rollup1_s + "(" : ""; cube_rollup_s = !z_n.equal_b(z_mt_n.db_n.rollup2_s, "") ? z_mt_n.db_n.rollup2_s + " " : ")"; }
                        }
                        // An entry whose mark4_s is not G is left out. Included entries are joined
                        // through group_by_s, which becomes "," after the first one written.
                        if (z_n.count(data_a) > i && !z_n.equal_b(((ii_data_l)z_n.get_n(data_a, i)).mark4_s, "G")) { data_s = ""; pass_i = pass_6_i; break; }
                        data_s = group_by_s + select_s((ii_data_l)z_n.get_n(data_a, i)); group_by_s = ",";
                        pass_i = pass_6_i; break;
                    }
                }

                //--FIND5
                if (z_n.starts_with_b(string_s, "_SQL_VALUE_"))
                {
                    // _SQL_VALUE_n returns entry n-1 of sql0_a, or an empty string when n is
                    // beyond it. Its type comes from the data column the value falls in, counted
                    // by sql_column_cnt_ix[0]: with 3 columns, n 5 gives index 4 and column 1 + 4
                    // % 3 = 2.
                    i = z_n.to_int(z_n.substring_s(string_s, 11), '-', 0, 1);
                    if (z_n.length(string_s) > 11 && z_n.return_b)
                    {
                        if (1 > i) { z_n.err_s = "bad _SQL_VALUE_[" + i + "]"; return false; }
                    }
                    else { return set_data_err_b(s2_si); }
                    if (z_n.count(sql0_a) < i) { data_s = ""; }
                    else { data_s = (string)z_n.get_n(sql0_a, --i); }
                    i = 1 + i % sql_column_cnt_ix[0];
                    if (z_n.count(data_a) > i) { type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(data_a, i)).type1_s, 0); }
                    pass_i = pass_6_i; break;
                }

                //--FIND6
                if (z_n.starts_with_b(string_s, "_MP_") || z_n.starts_with_b(string_s, "_MX_") || z_n.starts_with_b(string_s, "_WP_") || z_n.starts_with_b(string_s, "_WX_"))
                {
                    // The _MP_, _MX_, _WP_ and _WX_ forms are split into _pmx_s arguments by total
                    // length and '_' positions. A length-8 name such as _MP_ABCD passes ABCD as
                    // the fourth argument, with real_test_s and inp_out_s as the second and third.
                    if (z_n.length(string_s) == 8) { data_s = _pmx_s(string_s, z_n.real_test_s, z_n.inp_out_s, z_n.substring_s(string_s, 4, 4), job_part_s); pass_i = pass_6_i; break; }
                    // Length 13 with '_' at 8, as in _MP_REAL_ABCD, passes REAL as the second
                    // argument and ABCD as the fourth.
                    if (z_n.length(string_s) == 13 && z_n.get_c(string_s, 8) == '_') { data_s = _pmx_s(string_s, z_n.substring_s(string_s, 4, 4), z_n.inp_out_s, z_n.substring_s(string_s, 9, 4), job_part_s); pass_i = pass_6_i; break; }
                    // The M forms accept only those two shapes. The W forms also allow a one- or
                    // three-character third argument, with or without a four-character second one
                    // (lengths 10, 12, 15 and 17).
                    if (z_n.get_c(string_s, 2) == 'M') { return set_data_err_b(s2_si); }
                    if (z_n.length(string_s) == 10 && z_n.get_c(string_s, 5) == '_') { data_s = _pmx_s(string_s, z_n.real_test_s, z_n.substring_s(string_s, 4, 1), z_n.substring_s(string_s, 6, 4), job_part_s); pass_i = pass_6_i; break; }
                    if (z_n.length(string_s) == 12 && z_n.get_c(string_s, 7) == '_') { data_s = _pmx_s(string_s, z_n.real_test_s, z_n.substring_s(string_s, 4, 3), z_n.substring_s(string_s, 8, 4), job_part_s); pass_i = pass_6_i; break; }
                    if (z_n.length(string_s) == 15 && z_n.get_c(string_s, 8) == '_' && z_n.get_c(string_s, 10) == '_') { data_s = _pmx_s(string_s, z_n.substring_s(string_s, 4, 4), z_n.substring_s(string_s, 9, 1), z_n.substring_s(string_s, 11, 4), job_part_s); pass_i = pass_6_i; break; }
                    if (z_n.length(string_s) == 17 && z_n.get_c(string_s, 8) == '_' && z_n.get_c(string_s, 12) == '_') { data_s = _pmx_s(string_s, z_n.substring_s(string_s, 4, 4), z_n.substring_s(string_s, 9, 3), z_n.substring_s(string_s, 13, 4), job_part_s); pass_i = pass_6_i; break; }
                    // A W form of any other length or '_' layout is an error.
                    return set_data_err_b(s2_si);
                }

                //--FIND7
                if (z_n.starts_with_b(string_s, "_MA_"))
                {
                    // _MA_ looks up one row whose second key is the text after _MA_ and whose
                    // first key is built from menu_permission_s and part_s, both escaped with
                    // sql_string_s. A non-zero rc or an empty sql_a is reported as not found.
                    rc = z_mt_n.sql_n.sql_dbo_zzzz("SELECT SYSTEM_ETC FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_PART2:" + z_mt_n.sql_string_s(z_n.menu_permission_s + z_n.part_s) + "' AND SYSTEM_KEY2='" + z_mt_n.sql_string_s(z_n.substring_s(string_s, 4)) + "' AND Z_CANCEL=' '");
                    if (rc != 0 || z_n.count(z_mt_n.sql_n.sql_a) == 0) { z_n.err_s = "(" + string_s + ") not found ZZZZZZ_ETC_TABLE/ZZZZZZ_PART2:" + z_n.menu_permission_s + z_n.part_s + "/" + z_n.substring_s(string_s, 4); return false; }
                    // The first 4 characters of the first result value become the fourth _pmx_s
                    // argument, and its characters 4 and 5 are appended after the _pmx_s result.
                    string etc_s = (string)z_n.get_n(z_mt_n.sql_n.sql_a, 0);
                    data_s = _pmx_s("_MP", z_n.real_test_s, "", z_n.substring_s(etc_s, 0, 4), job_part_s) + z_n.substring_s(etc_s, 4, 2);
                    pass_i = pass_6_i; break;
                }

                //--UNION
                if (z_n.starts_with_b(string_s, "_UNION_ALL"))
                {
                    // _UNION_ALL is tested before _UNION because it shares the prefix. The 1, ##
                    // and $$ forms give nothing, and any other suffix, such as _UNION_ALL2, gives
                    // UNION ALL.
                    if (z_n.equal_b(string_s, "_UNION_ALL1", "_UNION_ALL##", "_UNION_ALL$$")) { data_s = ""; } else { data_s = "UNION ALL"; }
                    pass_i = pass_6_i; break;
                }
                if (z_n.starts_with_b(string_s, "_UNION"))
                {
                    if (z_n.equal_b(string_s, "_UNION1", "_UNION##", "_UNION$$")) { data_s = ""; } else { data_s = "UNION"; }
                    pass_i = pass_6_i; break;
                }

                //--FROM
                if (z_n.starts_with_b(string_s, "_FROM"))
                {
                    // _FROMn returns entry n-1 of join_a after edit_b, with n from 1 to the size
                    // of join_a, the value _FROM_COUNT reports.
                    if (z_n.equal_b(string_s, "_FROM##", "_FROM$$")) { data_s = " "; pass_i = pass_6_i; break; }
                    i = z_n.to_int(z_n.substring_s(string_s, 5), '-', 0, 1);
                    if (z_n.length(string_s) > 5 && z_n.return_b)
                    {
                        if (1 > i || z_n.count(join_a) < i) { z_n.err_s = "over (_FROM" + i + " > _FROM_COUNT(" + z_n.count(join_a) + "))"; return false; }
                        // z_n.x_s is set from join_alias_my_a before edit_b handles the join text,
                        // and the _X keyword (case 267) returns that value later.
                        z_n.x_s = z_mt_n.alias_s((string)z_n.get_n(join_alias_my_a, i - 1));
                        data_s = (string)z_n.get_n(join_a, i - 1);
                        z_mt_n.edit_b(edit_ni, data_s);
                        data_s = edit_ni.s;
                        pass_i = pass_6_i; break;
                    }
                }

                //--WHERE
                if (z_n.starts_with_b(string_s, "_WHERE"))
                {
                    // _WHERE## resets the connector to WHERE and yields a space.
                    if (z_n.equal_b(string_s, "_WHERE##", "_WHERE$$")) { data_s = " "; where_and_s = "WHERE"; pass_i = pass_6_i; break; }
                    i = z_n.to_int(z_n.substring_s(string_s, 6), '-', 0, 1);
                    if (z_n.length(string_s) > 6 && z_n.return_b)
                    {
                        // n runs from 1 to the size of set_a minus 1; entry 0 is not used here.
                        if (1 > i || z_n.count(set_a) <= i) { z_n.err_s = "over (_WHERE" + i + " > _SET_COUNT(" + (z_n.count(set_a) - 1) + "))"; return false; }
                        if (i == 1) { where_and_s = "WHERE"; }
                        // A blank where_s gives nothing and leaves the connector as it is.
                        // Otherwise the condition is wrapped in parentheses after the connector,
                        // which then becomes AND. _WHERE1 with A=1 and _WHERE2 with B=2 give "
                        // WHERE(A=1)" and " AND  (B=2)".
                        if (z_n.equal_b(z_n.trim_s(((ii_data_l)z_n.get_n(set_a, i)).where_s), "")) { data_s = ""; }
                        else { data_s = " " + where_and_s + (!z_n.equal_b(where_and_s, "AND") ? "" : "  ") + "(" + z_n.trim_s(((ii_data_l)z_n.get_n(set_a, i)).where_s) + ")"; where_and_s = "AND"; }
                        pass_i = pass_6_i; break;
                    }
                }

                //--LEFT
                if (z_n.starts_with_b(string_s, "_LEFT"))
                {
                    // _LEFTn builds an outer join for data entry n only when the conditions below
                    // hold; otherwise it yields an empty string.
                    if (z_n.equal_b(string_s, "_LEFT##", "_LEFT$$")) { data_s = " "; pass_i = pass_6_i; break; }
                    i = z_n.to_int(z_n.substring_s(string_s, 5), '-', 0, 1);
                    if (z_n.length(string_s) > 5 && z_n.return_b)
                    {
                        if (1 > i || z_n.count(data_a) <= i) { z_n.err_s = "over (_LEFT" + i + " > _DATA_COUNT(" + (z_n.count(data_a) - 1) + "))"; return false; }

                        ii_zz_l alias1_ni = new ii_zz_l(); ii_zz_l alias2_ni = new ii_zz_l();
                        ii_zz_l alias3_ni = new ii_zz_l(); ii_zz_l alias4_ni = new ii_zz_l();
                        // z_n.x_s receives the alias_s result, and the four objects passed in are
                        // then read as flags. The join is built only when alias4 is set and alias1
                        // to alias3 are all zero.
                        z_n.x_s = z_mt_n.alias_s(alias1_ni, alias2_ni, alias3_ni, alias4_ni, (ii_data_l)z_n.get_n(data_a, i));
                        if (alias3_ni.i != 0 || alias4_ni.i == 0 || alias2_ni.i != 0 || alias1_ni.i != 0) { data_s = ""; pass_i = pass_6_i; break; }

                        // The entry's dictionary_check_s must also start with SECTION2, SELECT2 or
                        // LISTBOX2.
                        if (!z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a, i)).dictionary_check_s, "SECTION2")
                            && !z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a, i)).dictionary_check_s, "SELECT2")
                            && !z_n.starts_with_b(((ii_data_l)z_n.get_n(data_a, i)).dictionary_check_s, "LISTBOX2"))
                        {
                            data_s = ""; pass_i = pass_6_i; break;
                        }

                        // The text joins dictionary_table_s under the marker ?_X?, on the entry's
                        // aliased table and column equal to ?_X?.dictionary_left_s. Like the _FROM
                        // text, it then goes through edit_b.
                        data_s = "LEFT OUTER JOIN " + ((ii_data_l)z_n.get_n(data_a, i)).dictionary_table_s
                            + " ?_X?" + z_n.new_line_s()
                            + " ON  " + z_mt_n.set_alias_s(z_n.trim_s(((ii_data_l)z_n.get_n(data_a, i)).name_s)) + "." + z_n.dot_string_s(((ii_data_l)z_n.get_n(data_a, i)).name_s)
                            + "=?_X?." + ((ii_data_l)z_n.get_n(data_a, i)).dictionary_left_s;

                        z_mt_n.edit_b(edit_ni, data_s);
                        data_s = edit_ni.s;
                        pass_i = pass_6_i; break;
                    }
                }

                //--FIND1->T.NAME
                i = z_n.to_int(z_n.substring_s(string_s, 1), '-', 0, 1);
                // A remaining underscore name followed by a number, such as _3, returns the
                // aliased column name of data_a entry 3; n must be from 1 to the size of data_a
                // minus 1.
                if (z_n.length(string_s) > 1 && z_n.return_b)
                {
                    if (1 > i || z_n.count(data_a) <= i) { z_n.err_s = "bad (data count[" + i + "])"; return false; }
                    data_s = z_mt_n.set_alias_column_name_s(((ii_data_l)z_n.get_n(data_a, i)).name_s);
                    pass_i = pass_6_i; break;
                }
            }
            // i is reset to 0 before the prefix lookups. Each find_name_b call below loads
            // find_name_i from i beforehand and copies it back afterwards.
            i = 0;

            // A name shorter than two characters skips the prefix forms and goes straight to the
            // list lookup of pass 2.
            if (z_n.length(string_s) < 2) { pass_i = pass_2_i; break; }

            //--LINK
            int link_i = 0;
            // ^NAME is rewritten into an @ lookup of a generated link name and flagged, so a hit
            // returns "I_" + system_s + "_" + the entry's data_s.
            if (z_n.starts_with_b(string_s, "^"))
            {
                link_i = 1;
                int underscore_i = z_n.index(string_s, '_');
                // Without an '_' after the first name character, or with one at the very end, the
                // name becomes "@ZZZZZZ_LINK_" + the rest + "_" + the first letter of real_test_s
                // + "_" + job_permission_s. Otherwise the part after the '_' takes the place of
                // job_permission_s, so ^AB_CD with real_test_s REAL becomes @ZZZZZZ_LINK_AB_R_CD.
                if (2 > underscore_i || underscore_i + 1 == z_n.length(string_s)) { string_s = "@ZZZZZZ_LINK_" + z_n.substring_s(string_s, 1) + "_" + z_n.substring_s(z_n.real_test_s, 0, 1) + '_' + job_permission_s; }
                else { string_s = "@ZZZZZZ_LINK_" + z_n.substring_s(string_s, 1, underscore_i - 1) + "_" + z_n.substring_s(z_n.real_test_s, 0, 1) + '_' + z_n.substring_s(string_s, underscore_i + 1); }
            }

            //--@FIND
            if (z_n.starts_with_b(string_s, "@"))
            {
                // @NAME is refused when z_mt_n.program_c is 'F'; otherwise NAME is looked up in
                // z_n.fix_a.
                if (z_mt_n.program_c == 'F') { z_n.err_s = "bad (data name file-job @..) (" + s2_si + ")"; return false; }
                // find_name_b starts from find_name_i and leaves the entry it finds in
                // find_name_data_n, which becomes data_n.
                find_name_i = i;
                bool found_b = find_name_b(z_n.substring_s(string_s, 1), z_n.fix_a);
                i = find_name_i;
                data_n = find_name_data_n;
                if (found_b)
                {
                    if (link_i == 1) { data_s = "I_" + z_n.system_s + "_" + data_n.data_s; pass_i = pass_6_i; break; }
                    // A hit goes to pass 4, which returns the entry's data_s and the first
                    // character of its type1_s, and keeps data_n for the modifiers.
                    pass_i = pass_4_i; break;
                }
                // When CONTROL_IX[C_ERROR] is non-zero, an unknown @ name resolves to an empty
                // string instead of an error.
                if (CONTROL_IX[C_ERROR] != 0) { data_s = ""; pass_i = pass_6_i; break; }
                return set_data_err_b(s2_si);
            }

            //--&FIND
            if (z_n.starts_with_b(string_s, "&"))
            {
                find_name_i = i;
                // &NAME is looked up in table_a as written, while &.NAME first gets table_alias_s
                // inserted, so &.CODE becomes "&" + alias + ".CODE".
                bool found_b = find_name_b(!z_n.starts_with_b(string_s, "&.") ? string_s : "&" + table_alias_s + z_n.substring_s(string_s, 1), table_a);
                i = find_name_i;
                data_n = find_name_data_n;
                if (found_b) { pass_i = pass_4_i; break; }
                return set_data_err_b(s2_si);
            }

            //--$FIND
            if (z_n.starts_with_b(string_s, "$"))
            {
                // $NAME is refused when program_c is 'T'. Otherwise set_old_data_data_b is asked
                // for NAME, and its value and type are copied out before the hit is checked.
                if (z_mt_n.program_c == 'T') { z_n.err_s = "bad (data name time-job $..) (" + s2_si + ")"; return false; }

                bool found_b = set_old_data_data_b(z_n.substring_s(string_s, 1));
                data_s = set_data_data_s; type_c_ni.c = set_data_type_c;
                if (found_b) { pass_i = pass_6_i; break; }

                // On a miss, $_SQL_COUNT, $_SQL_COLUMN and $_SQL_VALUE_n are answered from another
                // entry of z_mt_n.program_list_n.a. They default to "0" with the numeric mark, or
                // to an empty text.
                if (z_n.equal_b(string_s, "$_SQL_COUNT", "$_SQL_COLUMN") || z_n.starts_with_b(string_s, "$_SQL_VALUE_"))
                {
                    if (z_n.equal_b(string_s, "$_SQL_COUNT", "$_SQL_COLUMN")) { data_s = "0"; pass_i = pass_5_i; } else { data_s = ""; pass_i = pass_6_i; }
                    // The search runs backwards from the second-to-last entry, so the last entry
                    // is never consulted. Entries whose program_s is NOT are skipped, and only the
                    // first remaining entry is used.
                    for (int k = z_n.count(z_mt_n.program_list_n.a) - 2; 0 <= k; k--)
                    {
                        if (z_n.equal_b(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, k)).program_s, "NOT")) { continue; }

                        if (z_n.starts_with_b(string_s, "$_SQL_VALUE_"))
                        {
                            // n follows the same rules as in _SQL_VALUE_n but reads that entry's
                            // sql0_a, sql_column_cnt_ix and data_a.
                            i = z_n.to_int(z_n.substring_s(string_s, 12), '-', 0, 1);
                            if (z_n.length(string_s) > 12 && z_n.return_b)
                            {
                                if (1 > i) { return set_data_err_b(s2_si); }
                            }
                            else { return set_data_err_b(s2_si); }

                            if (z_n.count(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, k)).sql0_a) >= i) { data_s = (string)z_n.get_n(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, k)).sql0_a, --i); }
                            i = 1 + i % ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, k)).sql_column_cnt_ix[0];
                            if (z_n.count(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, k)).data_a) > i) { type_c_ni.c = z_n.get_c(((ii_data_l)z_n.get_n(((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, k)).data_a, i)).type1_s, 0); }
                            break;
                        }
                        if (z_n.equal_b(string_s, "$_SQL_COUNT")) { data_s = "" + ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, k)).sql_record_cnt_ix[0]; pass_i = pass_5_i; break; }
                        if (z_n.equal_b(string_s, "$_SQL_COLUMN")) { data_s = "" + ((ii_program_l)z_n.get_n(z_mt_n.program_list_n.a, k)).sql_column_cnt_ix[0]; pass_i = pass_5_i; break; }
                    }
                    // break leaves the main loop with the pass chosen above, even when every entry
                    // was skipped.
                    break;
                }
                // Any other $ name that is not found is an error.
                return set_data_err_b(s2_si);
            }

            //--#FIND
            if (z_n.starts_with_b(string_s, "#"))
            {
                // #NAME is looked up in z_n.common_a; it is refused for program_c 'T' unless
                // z_n.sw_cgi is non-zero.
                if (z_mt_n.program_c == 'T' && z_n.sw_cgi == 0) { z_n.err_s = "bad (data name time-job #..) (" + s2_si + ")"; return false; }
                find_name_i = i;
                bool found_b = find_name_b(string_s, z_n.common_a);
                i = find_name_i;
                data_n = find_name_data_n;
                if (found_b) { pass_i = pass_4_i; break; }
                // A miss is an error only when sw_ii is 1; otherwise the value is an empty string.
                if (sw_ii == 1) { z_n.err_s = "not found (data name) (#" + s2_si + ")"; return false; }
                data_s = ""; pass_i = pass_6_i; break;
            }

            //--!FIND
            if (z_n.starts_with_b(string_s, "!"))
            {
                // !NAME is refused for program_c 'T' and while now_kind_s starts with STOP.
                // Otherwise it resolves to data_s as it stands, which for a name without brackets
                // is the upper-case input kept by the hexadecimal test, so !abc gives !ABC.
                if (z_mt_n.program_c == 'T') { z_n.err_s = "bad (data name time-job !..) (" + s2_si + ")"; return false; }
                if (z_n.starts_with_b(now_kind_s, "STOP")) { z_n.err_s = "bad (data name STOP.. !..) (" + s2_si + ")"; return false; }
                pass_i = pass_6_i; break;
            }
            // A name matching no prefix leaves the loop with pass_i unchanged and is searched in
            // the lists below.
            break;
        }

        //--FIND1PASS2
        if (pass_2_i >= pass_i)
        {
            // The name is searched in data_a, then set_a, then work_a, and the first list that has
            // it wins. The entry, value and type are then read from the set_data_data fields by
            // pass 3.
            if (set_data_data_b(string_s, data_a)) { pass_i = pass_3_i; }
            else if (set_data_data_b(string_s, set_a)) { pass_i = pass_3_i; }
            else if (set_data_data_b(string_s, work_a)) { pass_i = pass_3_i; }
            else { return set_data_err_b(s2_si); }
        }

        //--FIND1PASS3
        if (pass_3_i >= pass_i)
        {
            // Pass 3 copies the entry, value and type from those fields and jumps to pass 7, so
            // the steps for passes 4 to 6 do not run.
            data_n = set_data_data_n; data_s = set_data_data_s; type_c_ni.c = set_data_type_c;
            pass_i = pass_7_i;
        }

        //--FIND1PASS4
        if (pass_4_i >= pass_i)
        {
            // Pass 4 uses the entry in data_n; an empty type1_s gives a space as the type mark.
            data_s = data_n.data_s; type_c_ni.c = 1 <= z_n.length(data_n.type1_s) ? z_n.get_c(data_n.type1_s, 0) : ' ';
            pass_i = pass_7_i;
        }

        //--FIND1PASS5
        if (pass_5_i >= pass_i)
        {
            // Pass 5 only marks the value numeric; the pass 6 step then runs as well.
            type_c_ni.c = '+';
        }

        //--FIND1PASS6
        if (pass_6_i >= pass_i)
        {
            // With data_n set to null, the entry-based modifiers below fail through
            // set_data_err2_b for keyword and call results.
            data_n = null;
        }

        //--FIND1END
        if (pass_7_i >= pass_i)
        {
            // A parsed position and length are applied first with set_unicode_s, so the modifiers
            // see the cut text. A modifier written before the bracket, as in CODE@LENGTH[2;3],
            // therefore measures the cut part.
            if (wk_ni.i == -1) { s_ni.s = data_s; } else { s_ni.s = z_n.set_unicode_s(data_s, wk_ni.i, wk2_ni.i, length2_i); }
            // The modifiers in this group work on the value alone and set the type mark to '+' for
            // counts or to a space for text. @SPACE replaces characters below ' ' with spaces and
            // leaves the type mark unchanged.
            if (!z_n.equal_b(s3_s, ""))
            {
                // @COUNT, @FORM_LENGTH and @LENGTH give the measures of unicode_length,
                // form_length and length.
                if (z_n.equal_b(s3_s, "@COUNT")) { s_ni.s = z_n.to_string_s(z_n.unicode_length(s_ni.s)); type_c_ni.c = '+'; }
                else if (z_n.equal_b(s3_s, "@FORM_LENGTH")) { s_ni.s = z_n.to_string_s(z_n.form_length(s_ni.s)); type_c_ni.c = '+'; }
                else if (z_n.equal_b(s3_s, "@LENGTH")) { s_ni.s = z_n.to_string_s(z_n.length(s_ni.s)); type_c_ni.c = '+'; }
                else if (z_n.equal_b(s3_s, "@LOWER")) { s_ni.s = z_n.lower_s(s_ni.s); type_c_ni.c = ' '; }
                else if (z_n.equal_b(s3_s, "@UPPER")) { s_ni.s = z_n.upper_s(s_ni.s); type_c_ni.c = ' '; }
                else if (z_n.equal_b(s3_s, "@ARG")) { s_ni.s = z_n.arg_set_s(s_ni.s); type_c_ni.c = ' '; }
                else if (z_n.equal_b(s3_s, "@CODE")) { s_ni.s = !z_n.equal_b(s_ni.s, "") ? "" + z_n.kind_code(z_n.get_c(s_ni.s, 0)) : "1"; type_c_ni.c = '+'; }
                else if (z_n.equal_b(s3_s, "@CODE39")) { s_ni.s = z_n.code39_s(s_ni.s); type_c_ni.c = ' '; }
                else if (z_n.equal_b(s3_s, "@DATE_GOOD")) { s_ni.s = z_n.date_good_s(s_ni.s, 0); type_c_ni.c = ' '; }
                else if (z_n.equal_b(s3_s, "@DATETIME")) { s_ni.s = z_n.date_time_edit_s(s_ni.s, 2); type_c_ni.c = ' '; }
                else if (z_n.equal_b(s3_s, "@DATETIME_GOOD")) { s_ni.s = z_n.date_time_good_s(s_ni.s); type_c_ni.c = ' '; }
                else if (z_n.equal_b(s3_s, "@DIGIT11")) { s_ni.s = z_n.digit11_s(s_ni.s); type_c_ni.c = ' '; }
                else if (z_n.equal_b(s3_s, "@EDIT_ERROR")) { z_mt_n.edit_b(s_ni, s_ni.s); type_c_ni.c = ' '; }
                else if (z_n.equal_b(s3_s, "@FULL_SIZE")) { s_ni.s = z_n.full_size_s(s_ni.s); type_c_ni.c = ' '; }
                else if (z_n.equal_b(s3_s, "@JAN")) { s_ni.s = z_n.jan_s(s_ni.s); type_c_ni.c = ' '; }
                else if (z_n.equal_b(s3_s, "@NEXT")) { s_ni.s = z_n.next_s(s_ni.s); type_c_ni.c = ' '; }
                else if (z_n.equal_b(s3_s, "@SPACE")) { string space_value_s = s_ni.s; s_ni.s = ""; i = 0; while (i < z_n.length(space_value_s)) { s_ni.s += (' ' <= z_n.get_c(space_value_s, i)) ? z_n.get_c(space_value_s, i) : ' '; i++; } }
                else if (z_n.equal_b(s3_s, "@SPACE_ERASE")) { s_ni.s = z_n.replace_s(s_ni.s, " ", ""); type_c_ni.c = ' '; }
                else if (z_n.equal_b(s3_s, "@TRIM")) { s_ni.s = z_n.trim_s(s_ni.s); type_c_ni.c = ' '; }
                else if (z_n.equal_b(s3_s, "@URL_DECODE")) { s_ni.s = z_n.url_decode_s(s_ni.s, url_encode_decode_s); type_c_ni.c = ' '; }
                else if (z_n.equal_b(s3_s, "@URL_ENCODE")) { s_ni.s = z_n.url_encode_s(s_ni.s, url_encode_decode_s); type_c_ni.c = ' '; }
                else
                {
                    // The remaining modifiers read fields of data_n, so they need a result from a
                    // list or prefix lookup. Keyword and call results have no entry, and an
                    // unknown modifier also fails through set_data_err2_b.
                    if (data_n == null) { return set_data_err2_b(s3_s); }
                    // @OLD returns data_save_s with the entry's type mark. The other entry
                    // modifiers return lengths with the numeric mark, and marks and texts with a
                    // space.
                    if (z_n.equal_b(s3_s, "@LENGTH0")) { s_ni.s = z_n.to_string_s(data_n.length0); type_c_ni.c = '+'; }
                    else if (z_n.equal_b(s3_s, "@LENGTH1")) { s_ni.s = z_n.to_string_s(data_n.length1); type_c_ni.c = '+'; }
                    else if (z_n.equal_b(s3_s, "@LENGTH2")) { s_ni.s = z_n.to_string_s(data_n.length2); type_c_ni.c = '+'; }
                    else if (z_n.equal_b(s3_s, "@MARK1")) { s_ni.s = z_n.to_string_s(data_n.mark1_c); type_c_ni.c = ' '; }
                    else if (z_n.equal_b(s3_s, "@MARK2")) { s_ni.s = z_n.to_string_s(data_n.mark2_c); type_c_ni.c = ' '; }
                    else if (z_n.equal_b(s3_s, "@MARK3")) { s_ni.s = data_n.mark3_s; type_c_ni.c = ' '; }
                    else if (z_n.equal_b(s3_s, "@MARK4")) { s_ni.s = data_n.mark4_s; type_c_ni.c = ' '; }
                    else if (z_n.equal_b(s3_s, "@OLD")) { s_ni.s = data_n.data_save_s; type_c_ni.c = 1 <= z_n.length(data_n.type1_s) ? z_n.get_c(data_n.type1_s, 0) : ' '; }
                    else if (z_n.equal_b(s3_s, "@SELECT")) { s_ni.s = data_n.select_s; type_c_ni.c = ' '; }
                    else if (z_n.equal_b(s3_s, "@TITLE")) { s_ni.s = data_n.title_s; type_c_ni.c = ' '; }
                    else if (z_n.equal_b(s3_s, "@TYPE1")) { s_ni.s = data_n.type1_s; type_c_ni.c = ' '; }
                    else if (z_n.equal_b(s3_s, "@TYPE2")) { s_ni.s = z_n.to_string_s(data_n.type2_c); type_c_ni.c = ' '; }
                    else if (z_n.equal_b(s3_s, "@WHERE")) { s_ni.s = data_n.where_s; type_c_ni.c = ' '; }
                    else { return set_data_err2_b(s3_s); }
                }
            }
        }
        // The final value and type are now in s_ni.s and type_c_ni.c. s2_si is the text the error
        // helpers receive, while s1_si only contributes to s.
        return true;
    }
}
