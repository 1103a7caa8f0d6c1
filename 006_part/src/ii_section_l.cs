/*
 * Interprets one SET{...} statement: a comma-separated list of name=expr or name+=expr assignments
 * ended by '}'. A target is either a reserved system name or a named data item. Reserved names
 * update interpreter or program state and sometimes call the host (registry, WMI, database, title
 * bar). A data item may carry an @property, which changes its attributes instead of its value. A
 * staged loop shares the w1, w2, w3 and w_s buffers: resolve the name, seed the value, read and
 * join terms, apply, trace, then advance. Hard failures set sw and return at once, while soft
 * failures collect in sw_error and error_s and come back through rc at '}'.
 */
using System;
using System.Data;

public partial class ii_section_l
{
    /// <summary>
    /// Every exit returns false. The outcome travels in sw (ABORT, ABORT_SET, ERR or CHECK_RC), rc
    /// and z_n.err_s. When set_bi is true, a name not followed by '=' or '+' is an error; otherwise
    /// that name is skipped.
    /// </summary>
    private bool set_set_b(bool set_bi)
    {
        int i, j;
        object value_o;
        // The continuation flag is cleared at the start of every statement.
        sw_continue_b = false;
        // Soft-error state for the whole statement. Cases that fail without aborting set these
        // two, and they are handed back as rc only when the closing '}' is reached.
        sw_error = z_n.SW_OFF;
        error_s = "";
        // Reads names into w1 until one is followed by '+' or '='. A name ended by ',' is ignored
        // unless set_bi demands an assignment. Reaching '}' first ends the statement with the
        // collected soft-error status.
        while (true)
        {
            if (!edit_word_b(w1_s_n, "+=,}")) { sw = ABORT; return false; }
            if (z_n.equal_b(edit_c, '+', '=')) break;
            if (set_bi) { z_n.err_s = "'=' not found"; sw = ABORT; return false; }
            if (z_n.equal_b(edit_c, '}')) { rc = sw_error; z_n.err_s = error_s; sw = CHECK_RC; sw_continue_b = true; return false; }
        }

        // Stage numbers for the loop below. A stage block runs when its number is at least
        // switch_case_i, so starting from 0 runs every stage in order. Setting switch_case_i to a
        // later stage and continuing works as a jump that skips the earlier blocks; for example,
        // _SET runs only the trace and the advance to the next assignment.
        const int _NAME1 = 1;
        const int _DATA_INIT = 2;
        const int _DATA_GET = 3;
        const int _SET = 4;
        const int _CLEAR = 5;
        int switch_case_i = 0;
        // SET{WWWW=セット名[@プロパティ]}
        while (true)
        {
            // Name stage: decides whether w1 is a reserved name or a data target. It sets sw_set
            // to the index in the reserved table, or -1 for data targets.
            if (_NAME1 >= switch_case_i)
            {
                property_s = "";
                sw_set = i = z_n.index(RESERV_SX, z_n.upper_s(w1_s_n.s));
                if (i != -1)
                { switch_case_i = _DATA_INIT; continue; }
                // Names from the second reserved table are accepted only while program_c is 'F'.
                // Elsewhere they end the statement with ABORT_SET rather than ABORT.
                sw_set = i = z_n.index(RESERV2_SX, z_n.upper_s(w1_s_n.s));
                if (i != -1)
                {
                    if (z_mt_n.program_c == 'F')
                    { switch_case_i = _DATA_INIT; continue; }
                    sw = ABORT_SET; sw_continue_b = true; return false;
                }
                if (!z_n.equal_b(w1_s_n.s, ""))
                {
                    // The search for '@' starts at position 1, so a leading '@' is never taken as
                    // the separator. The property keeps its '@': "ABC@WHERE" gives set_s "ABC" and
                    // property_s "@WHERE", which match the "@..." cases further down.
                    j = z_n.index(w1_s_n.s, '@', 1);
                    if (j != -1)
                    {
                        property_s = z_n.substring_s(w1_s_n.s, j);
                        set_s = z_n.substring_s(w1_s_n.s, 0, j);
                    }
                    else
                    {
                        set_s = w1_s_n.s;
                    }
                }
                else
                {
                    set_s = w1_s_n.s;
                }
                // "_DATA" addresses the current input data item instead of looking up a name. It
                // is accepted in DATA and SET statements, and in START statements only together
                // with a property.
                if (z_n.equal_b(set_s, "_DATA"))
                {
                    // SET文でない場合、エラーになる (SET..@はエラーにならない)
                    if (z_n.equal_b(z_mt_n.program_n.now_kind_s, "DATA", "SET")
                            || z_n.equal_b(z_mt_n.program_n.now_kind_s, "START") && !z_n.equal_b(property_s, ""))
                    {
                        w_data_n = in_data_n;
                        w_kind_s = z_mt_n.program_n.now_kind_s;
                    }
                    else
                    {
                        sw = ABORT; sw_continue_b = true; return false;
                    }
                }
                else if (!w_set_name_b(set_s))
                { sw = ABORT; sw_continue_b = true; return false; }
                // SETしたはずなのに見つからなかった場合はエラーとする
                // DATAを作成する場合と@がある場合(FORM_CHECK)は除く。STOPは後データを参照する
                if (!z_n.equal_b(z_mt_n.program_n.program_s, "NOT")
                        && z_n.equal_b(w_kind_s, "DATA")
                        && !z_n.equal_b(z_mt_n.program_n.now_kind_s, "DATA", "START", "SQL")
                        && !z_n.starts_with_b(z_mt_n.program_n.now_kind_s, "STOP")
                        && !z_n.equal_b(in_kind_s, "COLOR")
                        && z_n.equal_b(property_s, ""))
                {
                    // Reached when w_kind_s reports the target as a DATA item and every other test
                    // passes: the program is not "NOT", the statement kind is not DATA, START, SQL
                    // or a STOP variant, the input kind is not COLOR, and no property was given.
                    // The assignment then aborts and names the item.
                    z_n.err_s = "not set \"" + w_data_n.name_s + "\"";
                    sw = ABORT; sw_continue_b = true; return false;
                }
                // DATAのPROCESS-NAMEを使用する (READ_DATA_FILE..@NAMEは除く)
                w1_s_n.s = w_data_n.name_s;
            }

            // Value stage: w2 accumulates the value. With '+=' the remaining '=' is consumed and
            // w2 starts from the target's current data, so SET{A+=X} appends X to A; with '=' it
            // starts empty.
            if (_DATA_INIT >= switch_case_i)
            {
                w2_s_n.s = "";
                if (edit_c == '+')
                {
                    if (!edit_left_b("="))
                    { sw = ABORT; sw_continue_b = true; return false; }
                    w2_s_n.s = w_data_n.data_s;
                }
                else
                {
                    w2_s_n.s = "";
                }
            }

            // Term stage: each term up to '+', ',' or '}' is evaluated by get_data_b into w_s, and
            // its type char is kept in type_cx[0].
            if (_DATA_GET >= switch_case_i)
            {
                if (!edit_word_b(w_s_n, "+,}"))
                { sw = ABORT; sw_continue_b = true; return false; }
                if (!get_data_b(w_s_n, w_type_c_n, w_s_n.s))
                { sw = ABORT; sw_continue_b = true; return false; }
                type_cx[0] = w_type_c_n.c;
                // On '+' the term is appended and the loop re-enters this stage directly; stages 1
                // and 2 are skipped because their numbers are below 3. For A+B+C, w2 ends up
                // holding A+B and w_s holds C when ',' or '}' is met.
                if (edit_c == '+')
                {
                    w2_s_n.s += w_s_n.s;
                    switch_case_i = _DATA_GET;
                    continue;
                }
                // These names treat w2 (every term before the last) and w_s (the last term) as two
                // operands, such as haystack and needle for the _FIND cases, or path and property
                // for _WMI. Each case puts its result in w3 and jumps to the trace stage. A
                // failing check breaks out of the switch with sw_continue_b set, and the test
                // after the switch then returns.
                switch (z_n.upper_s(w1_s_n.s))
                {
                    case "_PART":
                        // _PART is valid only in 'F' programs and needs a last term of exactly two
                        // characters.
                        if (z_mt_n.program_c != 'F'
                                || z_n.length(w_s_n.s) != 2)
                        {
                            sw = ABORT; sw_continue_b = true;
                            break;
                        }
                        w3_s_n.s = z_n.part_s = w_s_n.s;
                        switch_case_i = _SET;
                        continue;

                    case "_JOB_PART":
                        // The part and permission checkers get a prefix rebuilt from cmd2_s and
                        // the upper-cased name. A refusal sets ERR, not ABORT.
                        if (!z_mt_n.check_part_b(w_s_n.s, cmd2_s + "{" + z_n.upper_s(w1_s_n.s) + "="))
                        { sw = ERR; sw_continue_b = true; break; }
                        w3_s_n.s = z_mt_n.program_n.job_part_s = w_s_n.s;
                        switch_case_i = _SET;
                        continue;

                    case "_JOB_PERMISSION":
                        if (!z_mt_n.check_permission_b(w_s_n.s, cmd2_s + "{" + z_n.upper_s(w1_s_n.s) + "="))
                        { sw = ERR; sw_continue_b = true; break; }
                        w3_s_n.s = z_mt_n.program_n.job_permission_s = w_s_n.s;
                        switch_case_i = _SET;
                        continue;

                    case "_SQL_PERMISSION":
                        if (!z_mt_n.check_permission_b(w_s_n.s, cmd2_s + "{" + z_n.upper_s(w1_s_n.s) + "="))
                        { sw = ERR; sw_continue_b = true; break; }
                        w3_s_n.s = z_mt_n.program_n.sql_permission_s = w_s_n.s;
                        switch_case_i = _SET;
                        continue;

                    case "_WMI":
                        try
                        {
                            // The WMI lookup uses w2 as the management object path and w_s as the
                            // property name. Any exception yields an empty result, not an error.
                            w3_s_n.s = new System.Management.ManagementObject(w2_s_n.s)[w_s_n.s].ToString();
                        }
                        catch (Exception)
                        {
                            w3_s_n.s = "";
                        }
                        z_mt_n.program_n.wmi_s = w3_s_n.s;
                        switch_case_i = _SET;
                        continue;

                    case "_REGISTRY":
                        try
                        {
                            // Reads value w_s from key w2 under Registry.LocalMachine; a missing
                            // value defaults to "". Any exception becomes a soft error carrying
                            // its message, and the key path kept below is cleared.
                            Microsoft.Win32.RegistryKey r_key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(w2_s_n.s);
                            w3_s_n.s = z_n.registry_s = r_key.GetValue(w_s_n.s, "").ToString();
                            if (w3_s_n.s == null)
                            {
                                w3_s_n.s = z_n.registry_s = "";
                            }
                        }
                        catch (Exception E)
                        {
                            sw_error = z_n.SW_ERROR;
                            error_s = E.Message;
                            w2_s_n.s = "";
                        }
                        // The key path kept in z_n.registry_key_s is the key that _REGISTRY_WRITE
                        // later creates or opens.
                        z_n.registry_key_s = w2_s_n.s;
                        switch_case_i = _SET;
                        continue;

                    case "_REGISTRY_WRITE":
                        // Registry writes are allowed only in setup mode (sw_setup == 1).
                        if (z_n.sw_setup != 1)
                        {
                            z_n.err_s = "not use (setup)";
                            sw = ABORT; sw_continue_b = true; break;
                        }
                        w3_s_n.s = w2_s_n.s + "+" + w_s_n.s;
                        i = 0;
                        // The last term is written as an int when it parses as Int32, otherwise as
                        // a string: "123" is stored as a number and "12a" as text. w2 supplies the
                        // value name.
                        try
                        {
                            value_o = Convert.ToInt32(w_s_n.s);
                        }
                        catch (Exception)
                        {
                            value_o = w_s_n.s;
                        }
                        try
                        {
                            Microsoft.Win32.RegistryKey r_key = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(z_n.registry_key_s);
                            r_key.SetValue(w2_s_n.s, value_o);
                        }
                        catch (Exception E)
                        {
                            sw_error = z_n.SW_ERROR;
                            error_s = E.Message;
                        }
                        switch_case_i = _SET;
                        continue;

                    case "_UPPER":
                        // Both operands are upper-cased separately and then joined; _LOWER does
                        // the same with lower case.
                        w3_s_n.s = z_mt_n.program_n.upper_s = z_n.upper_s(w2_s_n.s) + z_n.upper_s(w_s_n.s);
                        switch_case_i = _SET;
                        continue;

                    case "_URL_DECODE":
                        // The encoding setting comes from program_n.url_encode_decode_s, which
                        // _URL_ENCODE_DECODE sets.
                        w3_s_n.s = z_mt_n.program_n.url_decode_s = z_n.url_decode_s(w2_s_n.s + w_s_n.s, z_mt_n.program_n.url_encode_decode_s);
                        switch_case_i = _SET;
                        continue;

                    case "_URL_ENCODE":
                        w3_s_n.s = z_mt_n.program_n.url_encode_s = z_n.url_encode_s(w2_s_n.s + w_s_n.s, z_mt_n.program_n.url_encode_decode_s);
                        switch_case_i = _SET;
                        continue;

                    case "_URL_ENCODE_DECODE":
                        // A candidate encoding is tested by URL-encoding a fixed non-ASCII sample.
                        // If the sample comes back unchanged, the candidate is rejected as a soft
                        // error and the previous setting is kept.
                        if (z_n.equal_b(z_n.url_encode_s("日本", w2_s_n.s + w_s_n.s), "日本"))
                        {
                            sw_error = z_n.SW_ERROR;
                            error_s = "_URL_ENCODE_DECODE";
                            switch_case_i = _SET;
                            continue;
                        }
                        w3_s_n.s = z_mt_n.program_n.url_encode_decode_s = w2_s_n.s + w_s_n.s;
                        switch_case_i = _SET;
                        continue;

                    case "_LOWER":
                        w3_s_n.s = z_mt_n.program_n.lower_s = z_n.lower_s(w2_s_n.s) + z_n.lower_s(w_s_n.s);
                        switch_case_i = _SET;
                        continue;

                    case "_PERSON":
                        w3_s_n.s = z_n.person_s = w_s_n.s;
                        switch_case_i = _SET;
                        continue;

                    case "_PASSWORD":
                        // A password is produced only after an "OK" from _PASSWORD64_CHECK
                        // (sw_ok_password_b) or for the two listed job codes. Otherwise the stored
                        // password is cleared.
                        if (sw_ok_password_b || z_n.equal_b(z_n.job_s, "ZZZZ010121", "ZZZZ010124"))// SETUP
                            w3_s_n.s = z_n.password_s = ii_password_l.pwd_s(w2_s_n.s, z_n.setup_s, w_s_n.s, z_n);
                        else
                            w3_s_n.s = z_n.password_s = "";
                        switch_case_i = _SET;
                        continue;

                    case "_LANG_SYSTEM":
                        w3_s_n.s = z_n.lang_system_s = w2_s_n.s + w_s_n.s;
                        switch_case_i = _SET;
                        continue;

                    case "_FIND_CHAR":
                        // Gives the 1-based position in w2 of the first char that occurs in w_s,
                        // or 0. On a match the inner loop leaves j below w_s's length. Example: w2
                        // "abc", w_s "xc" matches at i=2, giving "3". With no match, i ends at
                        // w2's length, is turned into -1, and gives "0".
                        for (i = 0; z_n.length(w2_s_n.s) > i; i++)
                        {
                            for (j = 0; z_n.length(w_s_n.s) > j; j++)
                            {
                                if (z_n.get_c(w2_s_n.s, i) == z_n.get_c(w_s_n.s, j)) break;
                            }
                            if (z_n.length(w_s_n.s) > j) break;
                        }
                        if (z_n.length(w2_s_n.s) == i) i = -1;
                        w3_s_n.s = z_mt_n.program_n.find_char_s = z_n.to_string_s(i + 1);
                        switch_case_i = _SET;
                        continue;

                    case "_FIND_CHAR_NOT":
                        // Same scan, but it stops at the first char of w2 that is absent from w_s.
                        // For w2 "aab" and w_s "a" the result is "3"; if every char is in w_s the
                        // result is "0".
                        for (i = 0; z_n.length(w2_s_n.s) > i; i++)
                        {
                            for (j = 0; z_n.length(w_s_n.s) > j; j++)
                            {
                                if (z_n.get_c(w2_s_n.s, i) == z_n.get_c(w_s_n.s, j)) break;
                            }
                            if (z_n.length(w_s_n.s) == j) break;
                        }
                        if (z_n.length(w2_s_n.s) == i) i = -1;
                        w3_s_n.s = z_mt_n.program_n.find_char_not_s = z_n.to_string_s(i + 1);
                        switch_case_i = _SET;
                        continue;

                    case "_FIND_CHAR_LAST":
                        // Scans from the end. With no match the loop leaves i at -1, so the result
                        // is "0" without further adjustment. Example: w2 "abcb", w_s "b" stops at
                        // i=3, giving "4".
                        for (i = z_n.length(w2_s_n.s) - 1; 0 <= i; i--)
                        {
                            for (j = 0; z_n.length(w_s_n.s) > j; j++)
                            {
                                if (z_n.get_c(w2_s_n.s, i) == z_n.get_c(w_s_n.s, j)) break;
                            }
                            if (z_n.length(w_s_n.s) > j) break;
                        }
                        w3_s_n.s = z_mt_n.program_n.find_char_last_s = z_n.to_string_s(i + 1);
                        switch_case_i = _SET;
                        continue;

                    case "_FIND_CHAR_LAST_NOT":
                        // Last char of w2 not found in w_s, scanning from the end: w2 "abb" with
                        // w_s "b" gives "1".
                        for (i = z_n.length(w2_s_n.s) - 1; 0 <= i; i--)
                        {
                            for (j = 0; z_n.length(w_s_n.s) > j; j++)
                            {
                                if (z_n.get_c(w2_s_n.s, i) == z_n.get_c(w_s_n.s, j)) break;
                            }
                            if (z_n.length(w_s_n.s) == j) break;
                        }
                        w3_s_n.s = z_mt_n.program_n.find_char_last_not_s = z_n.to_string_s(i + 1);
                        switch_case_i = _SET;
                        continue;

                    case "_FIND_COUNT":
                        // Counts non-overlapping occurrences, since each search resumes after the
                        // previous match: "aaaa" with "aa" gives 2. Either operand empty gives 0.
                        i = 0;
                        if (!z_n.equal_b(w_s_n.s, "") && !z_n.equal_b(w2_s_n.s, ""))
                        {
                            j = 0;
                            while ((j = z_n.index(w2_s_n.s, w_s_n.s, j)) >= 0)
                            {
                                i++; j += z_n.length(w_s_n.s);
                            }
                        }
                        w3_s_n.s = z_mt_n.program_n.find_count_s = "" + i;
                        switch_case_i = _SET;
                        continue;

                    case "_FIND_STRING":
                        // 1-based position of the first occurrence. Either operand empty gives 0,
                        // and an index of -1 also becomes 0.
                        w3_s_n.s = z_mt_n.program_n.find_string_s = z_n.to_string_s(z_n.equal_b(w_s_n.s, "") || z_n.equal_b(w2_s_n.s, "") ? 0 : z_n.index(w2_s_n.s, w_s_n.s) + 1);
                        switch_case_i = _SET;
                        continue;

                    case "_FIND_STRING_NOT":
                        // Steps through w2 in chunks of w_s's length and gives the 1-based start
                        // of the first chunk that differs from w_s. Example: w2 "ababx", w_s "ab":
                        // chunks at 0 and 2 match, the loop stops at i=4 because j=4, giving "5".
                        // For w2 "abab", i reaches 4, equal to the length, giving "0". Empty w2
                        // gives "0"; an empty w_s, or one longer than w2, gives "1".
                        if (z_n.equal_b(w2_s_n.s, ""))
                        {
                            i = -1;
                        }
                        else if (z_n.equal_b(w_s_n.s, "") || z_n.length(w_s_n.s) > z_n.length(w2_s_n.s))
                        {
                            i = 0;
                        }
                        else
                        {
                            j = z_n.length(w2_s_n.s) - z_n.length(w_s_n.s) + 1;
                            for (i = 0; j > i; i += z_n.length(w_s_n.s))
                            {
                                if (!z_n.equal_b(z_n.substring_s(w2_s_n.s, i, z_n.length(w_s_n.s)), w_s_n.s)) break;
                            }
                            if (z_n.length(w2_s_n.s) == i)
                            {
                                i = -1;
                            }
                            else if (z_n.length(w2_s_n.s) < i)
                            {
                                i -= z_n.length(w_s_n.s);
                            }
                        }
                        w3_s_n.s = z_mt_n.program_n.find_string_not_s = z_n.to_string_s(i + 1);
                        switch_case_i = _SET;
                        continue;

                    case "_FIND_STRING_LAST":
                        w3_s_n.s = z_mt_n.program_n.find_string_last_s = z_n.to_string_s(z_n.equal_b(w_s_n.s, "") || z_n.equal_b(w2_s_n.s, "") ? 0 : z_n.last_index(w2_s_n.s, w_s_n.s) + 1);
                        switch_case_i = _SET;
                        continue;

                    case "_FIND_STRING_LAST_NOT":
                        // Mirror of the previous case, stepping back from the end in chunks of
                        // w_s's length. For w2 "abxab", w_s "ab": i=3 matches and i=1 gives "bx",
                        // so the result is "2". For "abab", i reaches -2 and i+length is 0, giving
                        // "0". For "xabab", i reaches -1 and is clamped to 0, giving "1". Empty
                        // w_s gives w2's length; empty w2 always gives "0".
                        if (z_n.equal_b(w_s_n.s, ""))
                        {
                            i = z_n.length(w2_s_n.s) - 1;
                        }
                        else if (z_n.length(w_s_n.s) > z_n.length(w2_s_n.s))
                        {
                            i = 0;
                        }
                        else
                        {
                            for (i = z_n.length(w2_s_n.s) - z_n.length(w_s_n.s); 0 <= i; i -= z_n.length(w_s_n.s))
                            {
                                if (z_n.substring_s(w2_s_n.s, i, z_n.length(w_s_n.s)) != w_s_n.s) break;
                            }
                            if (i + z_n.length(w_s_n.s) == 0)
                            {
                                i = -1;
                            }
                            else if (0 > i)
                            {
                                i = 0;
                            }
                        }
                        w3_s_n.s = z_mt_n.program_n.find_string_last_not_s = z_n.to_string_s(z_n.equal_b(w2_s_n.s, "") ? 0 : i + 1);
                        switch_case_i = _SET;
                        continue;
                }
                // Set when a failing case above broke out of the switch.
                if (sw_continue_b) return false;

                // The last term is appended, so from here w2 holds the full value.
                w2_s_n.s += w_s_n.s;
                // sw_set of -1 means the target is a data item, not a reserved name.
                if (sw_set == -1)
                {
                    // SET文以外のエラー
                    if (z_n.equal_b(property_s, ""))
                    {
                        // A plain value is stored through w_set_data. A nonzero return becomes a
                        // soft error only if none was recorded yet, so the first failure's message
                        // is the one reported. The jump to _CLEAR skips the trace for plain data
                        // assignments.
                        if (w_set_data(w2_s_n.s) != 0
                                && z_n.SW_OFF == sw_error)
                        {
                            sw_error = z_n.SW_ERROR;
                            error_s = z_n.err_s;
                        }
                        switch_case_i = _CLEAR;
                        continue;
                    }
                    // set文(AS_SET)のプロパティ
                    w3_s_n.s = w2_s_n.s;
                    // Property assignments change the item's attributes. w3 starts as the raw
                    // value so the trace shows it unless a case overrides it.
                    switch (z_n.upper_s(property_s))
                    {
                        case "@MARK2":
                            // @MARK2 accepts only "", " ", "/", "!" or "O", and is refused once
                            // mark2 is 'N'. An empty value is stored as ' ', since only the first
                            // char is kept.
                            if (w_data_n.mark2_c == 'N' || !z_n.equal_b(w2_s_n.s, "", " ", "/", "!", "O"))
                            {
                                z_n.err_s = "mark2='N' or " + z_n.equal_err_s + " (SET{..@MARK2=..})"; sw = ABORT; sw_continue_b = true; return false;
                            }
                            w3_s_n.s = !z_n.equal_b(w2_s_n.s, "") ? w2_s_n.s : " ";
                            w_data_n.mark2_c = z_n.get_c(w3_s_n.s, 0);
                            switch_case_i = _SET;
                            continue;

                        case "@MARK3":
                            // @MARK3 accepts only the listed comparison operators; " " is stored
                            // as "". @MARK4 follows the same pattern with "G".
                            if (!z_n.equal_b(w2_s_n.s, "", " ", "=", "<", ">", "<=", ">=", "<>"))
                            {
                                z_n.err_s = z_n.equal_err_s + " (SET{..@MARK3=..})"; sw = ABORT; sw_continue_b = true; return false;
                            }
                            w3_s_n.s = !z_n.equal_b(w2_s_n.s, " ") ? w2_s_n.s : "";
                            w_data_n.mark3_s = w3_s_n.s;
                            switch_case_i = _SET;
                            continue;

                        case "@MARK4":
                            if (!z_n.equal_b(w2_s_n.s, "", " ", "G"))
                            {
                                z_n.err_s = z_n.equal_err_s + " (SET{..@MARK4=..})"; sw = ABORT; sw_continue_b = true; return false;
                            }
                            w3_s_n.s = !z_n.equal_b(w2_s_n.s, " ") ? w2_s_n.s : "";
                            w_data_n.mark4_s = w3_s_n.s;
                            switch_case_i = _SET;
                            continue;

                        case "@TYPE1":
                            // An empty type1 is stored as " ".
                            w3_s_n.s = !z_n.equal_b(w2_s_n.s, "") ? w2_s_n.s : " ";
                            w_data_n.type1_s = w3_s_n.s;
                            switch_case_i = _SET;
                            continue;

                        case "@TYPE2":
                            w3_s_n.s = !z_n.equal_b(w2_s_n.s, "") ? w2_s_n.s : " ";
                            // When type1 begins with '+' or '-', type2 may change only within {'
                            // ','Z'} or within {'C','E'}: 'Z' to ' ' passes, 'Z' to 'C' aborts.
                            // For any other type1 the new char must be one of " ILRK*X". Only the
                            // first char is stored.
                            if (z_n.find_char_b(z_n.get_c(w_data_n.type1_s, 0), "+-"))
                            {
                                if (!z_n.find_char_b(w_data_n.type2_c, " Z") || !z_n.find_char_b(z_n.get_c(w3_s_n.s, 0), " Z"))
                                {
                                    if (!z_n.find_char_b(w_data_n.type2_c, "CE") || !z_n.find_char_b(z_n.get_c(w3_s_n.s, 0), "CE"))
                                    {
                                        z_n.err_s = "not set (SET{..@TYPE2='" + w3_s_n.s + "')";
                                        sw = ABORT; sw_continue_b = true; return false;
                                    }
                                }
                            }
                            else
                            {
                                if (!z_n.find_char_b(z_n.get_c(w3_s_n.s, 0), " ILRK*X"))
                                {
                                    z_n.err_s = "not set (SET{..@TYPE2='" + w3_s_n.s + "')";
                                    sw = ABORT; sw_continue_b = true; return false;
                                }
                            }
                            w_data_n.type2_c = z_n.get_c(w3_s_n.s, 0);
                            switch_case_i = _SET;
                            continue;

                        case "@LENGTH0":
                            // @LENGTH0 and @LENGTH1 are allowed only for items whose name starts
                            // with "W". Conversion failures from to_int are reported through
                            // z_n.return_b and abort.
                            if (!z_n.starts_with_b(w_data_n.name_s, "W"))
                            {
                                z_n.err_s = "not use (W..@LENGTH0) (" + w_data_n.name_s + "@LENGTH0)";
                                sw = ABORT; sw_continue_b = true; return false;
                            }
                            w_data_n.length0 = z_n.to_int(w2_s_n.s, '+', 0, 1);
                            if (!z_n.return_b)
                            { sw = ABORT; sw_continue_b = true; return false; }
                            switch_case_i = _SET;
                            continue;

                        case "@LENGTH1":
                            if (!z_n.starts_with_b(w_data_n.name_s, "W"))
                            {
                                z_n.err_s = "not use (W..@LENGTH1) (" + w_data_n.name_s + "@LENGTH1)";
                                sw = ABORT; sw_continue_b = true; return false;
                            }
                            w_data_n.length1 = z_n.to_int(w2_s_n.s, '+', 0, 1);
                            if (!z_n.return_b)
                            { sw = ABORT; sw_continue_b = true; return false; }
                            switch_case_i = _SET;
                            continue;

                        case "@LENGTH2":
                            // @LENGTH2 is refused when type1 is exactly "+" or "-".
                            if (z_n.equal_b(w_data_n.type1_s, "+", "-"))
                            {
                                z_n.err_s = "not use (type1!='+','-') (" + w_data_n.name_s + "@LENGTH2)";
                                sw = ABORT; sw_continue_b = true; return false;
                            }
                            w_data_n.length2 = z_n.to_int(w2_s_n.s, '+', 0, 1);
                            if (!z_n.return_b)
                            { sw = ABORT; sw_continue_b = true; return false; }
                            switch_case_i = _SET;
                            continue;

                        case "@COLOR":
                            // MENUではMENUのみ,EXE,SQLでの_DATAは除く
                            if (z_n.equal_b(z_n.main_program_s, "MENU")
                                    && z_n.equal_b(w_kind_s, "SET", "DATA"))
                            {
                                // The colour is applied and the item redrawn only in a MENU main
                                // program for SET or DATA targets. In other cases the value is
                                // ignored but still traced.
                                w_data_n.color_v(w2_s_n.s, z_n);
                                z_mt_n.program_n.display_v(2, w_data_n, w_kind_s);
                            }
                            switch_case_i = _SET;
                            continue;

                        case "@WHERE":
                            w_data_n.where_s = w2_s_n.s;
                            switch_case_i = _SET;
                            continue;

                        case "@SELECT":
                            w_data_n.select_s = w2_s_n.s;
                            switch_case_i = _SET;
                            continue;
                    }
                    // Any property without a case here aborts the statement.
                    z_n.err_s = "bad (propaty) \"" + property_s + "\"";
                    sw = ABORT; sw_continue_b = true; return false;
                }

                // 文字型
                switch (z_n.upper_s(w1_s_n.s))
                {
                    // Reserved names with plain string values. Each stores w2, or a converted form
                    // of it, and most also copy it into w3 for the trace.
                    case "_AND_SPACE":
                        w3_s_n.s = z_mt_n.program_n.and_space_s = w2_s_n.s;
                        break;

                    case "_CLICK":
                        w3_s_n.s = w2_s_n.s;
                        // _CLICK feeds the value to the keyboard's automatic input. When the input
                        // kind is CLICK it also raises z_n.sw_click_b.
                        z_mt_n.program_n.keyboard_n.auto_v(1, w2_s_n.s);
                        if (z_n.equal_b(in_kind_s, "CLICK")) z_n.sw_click_b = true;
                        break;

                    case "_CODE":
                        // An empty value yields "1"; otherwise only the first char is passed to
                        // kind_code.
                        w3_s_n.s = z_mt_n.program_n.code_s = (!z_n.equal_b(w2_s_n.s, "") ? "" + z_n.kind_code(z_n.get_c(w2_s_n.s, 0)) : "1");
                        break;

                    case "_CODE39":
                        w3_s_n.s = z_mt_n.program_n.code39_s = z_n.code39_s(w2_s_n.s);
                        break;

                    case "_DIGIT11":
                        w3_s_n.s = z_mt_n.program_n.digit11_s = z_n.digit11_s(w2_s_n.s);
                        break;

                    case "_DATE":
                        w3_s_n.s = z_mt_n.program_n.date_s = z_n.date_good_s(w2_s_n.s, 0);
                        break;

                    case "_DATE_GOOD":
                        w3_s_n.s = z_mt_n.program_n.date_good_s = z_n.date_good_s(w2_s_n.s, 0);
                        break;

                    case "_DATETIME":
                        w3_s_n.s = z_mt_n.program_n.date_time_s = z_n.date_time_edit_s(w2_s_n.s, 2);
                        break;

                    case "_DATETIME_GOOD":
                        w3_s_n.s = z_mt_n.program_n.date_time_good_s = z_n.date_time_good_s(w2_s_n.s);
                        break;

                    case "_EDIT":
                        // An edit failure becomes a soft error. _EDIT_ERROR runs the same edit but
                        // ignores its outcome.
                        if (!z_mt_n.edit_b(w3_s_n, w2_s_n.s))
                        {
                            sw_error = z_n.SW_ERROR;
                            error_s = z_n.err_s;
                        }
                        z_mt_n.program_n.edit_s = w3_s_n.s;
                        break;

                    case "_EDIT_ERROR":
                        z_mt_n.edit_b(w3_s_n, w2_s_n.s);
                        z_mt_n.program_n.edit_error_s = w3_s_n.s;
                        break;

                    case "_ENVIRONMENT":
                        z_mt_n.program_n.environment_s = w3_s_n.s = z_n.environment_s(w2_s_n.s);
                        break;

                    case "_ESC":
                        // Only the exact value "1" turns the flag on; anything else turns it off.
                        // _RETURN_SQL follows the same rule.
                        z_mt_n.program_n.sw_esc_b = z_n.equal_b(w2_s_n.s, "1") ? true : false;
                        w3_s_n.s = w2_s_n.s;
                        break;

                    case "_FULL_SIZE":
                        w3_s_n.s = z_mt_n.program_n.full_size_s = z_n.full_size_s(w2_s_n.s);
                        break;

                    case "_VARIABLE":
                        z_mt_n.program_n.variable_s = w2_s_n.s;
                        break;

                    case "_RANDOM":
                        i = z_n.to_int(w2_s_n.s);
                        // If to_int yields a value below 1, a soft error is recorded and random_i
                        // keeps its old value.
                        if (1 > i)
                        {
                            sw_error = z_n.SW_ERROR;
                            error_s = w2_s_n.s + " is bad(_RANDOM)";
                        }
                        else
                        {
                            z_mt_n.program_n.random_i = i;
                        }
                        break;

                    case "_RETURN_SQL":
                        z_n.sw_return_sql = z_n.equal_b(w2_s_n.s, "1") ? 1 : 0;
                        w3_s_n.s = w2_s_n.s;
                        break;

                    case "_SPACE":
                        w3_s_n.s = "";
                        // Every char below ' ' is replaced by a space, so "a\tb" becomes "a b".
                        for (i = 0; i < z_n.length(w2_s_n.s); i++)
                            w3_s_n.s += (' ' <= z_n.get_c(w2_s_n.s, i) ? z_n.get_c(w2_s_n.s, i) : ' ');
                        z_mt_n.program_n.space_s = w3_s_n.s;
                        break;

                    case "_SPACE_ERASE":
                        z_mt_n.program_n.space_erase_s = w3_s_n.s = z_n.replace_s(w2_s_n.s, " ", "");
                        break;

                    case "_HAVING":
                        // SQL以外でも存在
                        w2_s_n.s = z_n.trim_s(w2_s_n.s);
                        // Adds the "HAVING " prefix unless the trimmed value is empty or already
                        // has it: "  SUM(X)>0 " becomes "HAVING SUM(X)>0", and "" stays "".
                        w3_s_n.s = z_mt_n.program_n.having_s = (!z_n.equal_b(w2_s_n.s, "") && !z_n.starts_with_b(w2_s_n.s, "HAVING ") ? "HAVING " : "") + w2_s_n.s;
                        break;

                    case "_JAN":
                        w3_s_n.s = z_mt_n.program_n.jan_s = z_n.jan_s(w2_s_n.s);
                        break;

                    case "_NEXT":
                        w3_s_n.s = z_mt_n.program_n.next_s = z_n.next_s(w2_s_n.s);
                        break;

                    case "_REAL_TEST":
                        // "ALTER" flips test_s between REAL and TEST only for the one listed job,
                        // then re-runs init_fix_b. Other values need one of the listed job
                        // prefixes, setup mode or "ZZZZ" menu permission. "REAL" is accepted only
                        // when test_s is already REAL; any other value selects TEST.
                        if (z_n.equal_b(w2_s_n.s, "ALTER"))
                        {
                            if (z_n.equal_b(z_n.job_s, "ZZZZ010220"))
                            {
                                if (z_n.equal_b(z_n.test_s, "REAL")) w3_s_n.s = z_n.real_test_s = z_n.test_s = "TEST";
                                else w3_s_n.s = z_n.real_test_s = z_n.test_s = "REAL";
                                z_mt_n.init_fix_b();
                            }
                        }
                        else if (z_n.starts_with_b(z_n.job_s, "ZZZZ01")
                                      || z_n.starts_with_b(z_n.job_s, "ZZZZ99")
                                      || z_n.sw_setup == 1
                                      || z_n.equal_b(z_n.menu_permission_s, "ZZZZ"))
                        {
                            if (z_n.equal_b(w2_s_n.s, "REAL"))
                            {
                                if (z_n.equal_b(z_n.test_s, "REAL")) w3_s_n.s = z_n.real_test_s = "REAL";
                            }
                            else
                            {
                                w3_s_n.s = z_n.real_test_s = "TEST";
                            }
                        }
                        break;

                    case "_RESTORE_DB":
                        z_mt_n.program_n.restore_db_s = w2_s_n.s;
                        break;

                    case "_SQL_LIMIT":
                        // The limit is stored as the number to_int returns, while w3 keeps the raw
                        // text for the trace.
                        z_mt_n.program_n.sql_limit_org = z_n.to_int(w2_s_n.s, '+', 0, 0);
                        w3_s_n.s = w2_s_n.s;
                        break;

                    case "_TRACE":
                        // Only real switches happen: "1" while tracing is off, or "0" while it is
                        // on. Any other value leaves tracing unchanged and sets w3 to "".
                        if (z_n.equal_b(z_n.sw_trace_s, "0") && z_n.equal_b(w2_s_n.s, "1"))
                            w3_s_n.s = z_n.sw_trace_s = "1";
                        else if (z_n.equal_b(z_n.sw_trace_s, "1") && z_n.equal_b(w2_s_n.s, "0"))
                            w3_s_n.s = z_n.sw_trace_s = "0";
                        else
                            w3_s_n.s = "";
                        break;

                    case "_TRIM":
                        z_n.trim_trim_s = z_n.trim_s(w2_s_n.s);
                        break;

                    case "_JOB_CGI":
                        w3_s_n.s = z_n.job_cgi_s = w2_s_n.s;
                        break;

                    case "_JOB":
                        // _JOB is allowed only in 'M' or 'F' programs, where it refreshes the
                        // title bar; elsewhere it aborts. _HEAD and _TITLE instead do nothing in
                        // other programs.
                        if (z_n.equal_b(z_mt_n.program_c, 'M', 'F'))
                        {
                            w3_s_n.s = z_n.job_s = w2_s_n.s;
                            z_mt_n.title_bar_v();
                        }
                        else
                        {
                            z_n.err_s = "not use (not menu-job,file-job) \"_JOB\"";
                            sw = ABORT; sw_continue_b = true; return false;
                        }
                        break;

                    case "_HEAD":
                        if (z_n.equal_b(z_mt_n.program_c, 'M', 'F'))
                        {
                            w3_s_n.s = z_n.job_name_s = w2_s_n.s;
                            z_mt_n.title_bar_v();
                        }
                        break;

                    case "_PAGE_SW":
                        w3_s_n.s = z_n.page_sw_s = w2_s_n.s;
                        break;

                    case "_TITLE":
                        if (z_n.equal_b(z_mt_n.program_c, 'M', 'F'))
                        {
                            w3_s_n.s = z_n.title_s = w2_s_n.s;
                            z_mt_n.title_bar_v();
                            // The title is also drawn in brackets through display_v.
                            z_mt_n.program_n.display_v("[" + z_n.title_s + "]", 1, 28, 34, z_n.head_c);// SYSTEMで使用しているタイトル
                        }
                        break;

                    case "_ARG":// コピーされる。コピーする値を変更可能
                        // The result of arg_set_s becomes both the program argument and the traced
                        // value.
                        z_mt_n.program_n.arg_s = w3_s_n.s = z_n.arg_set_s(w2_s_n.s);
                        break;

                    case "_SETUP":
                        if (z_n.sw_setup == 1)
                            w3_s_n.s = z_n.setup_s = w2_s_n.s;
                        break;

                    case "_DB_SOFT":
                        w3_s_n.s = w2_s_n.s;
                        z_mt_n.set_db_soft_v(w3_s_n.s);
                        break;

                    case "_INSTANCE":
                        w3_s_n.s = z_n.instance_s = w2_s_n.s;
                        // Changing the instance closes the current SQL session with the COMMIT
                        // option.
                        z_mt_n.sql_n.sql_close_v(z_n.COMMIT, 0);
                        break;

                    case "_LOGIN_PASSWORD":
                        w3_s_n.s = z_mt_n.program_n.login_password_s = w2_s_n.s;
                        break;

                    case "_LOGIN_ID":
                        w3_s_n.s = z_mt_n.program_n.login_id_s = w2_s_n.s;
                        break;

                    case "_SERVER_NAME":
                        w3_s_n.s = z_n.server_name_s = w2_s_n.s;
                        // A server or system change re-runs set_db_v. _SYSTEM also rebuilds
                        // exe_option_s: exe_param "-a", server "S1" and system "AB" give "-a
                        // S1_AB.I".
                        z_mt_n.set_db_v();
                        break;

                    case "_SYSTEM":
                        w3_s_n.s = z_n.system_s = w2_s_n.s;
                        z_mt_n.set_db_v();
                        if (z_n.equal_b(z_mt_n.program_c, 'M', 'F'))
                        {
                            z_mt_n.title_bar_v();
                        }
                        z_n.exe_option_s = z_n.exe_param_s + " " + z_n.server_name_s + "_" + z_n.system_s + ".I";
                        break;

                    case "_SYSTEM_NAME":
                        w3_s_n.s = z_n.system_name_s = w2_s_n.s;
                        break;

                    case "_PASSWORD_LINK":
                        // The three database passwords are taken only in setup mode, converted by
                        // pwddb_s together with the reserved name. Outside setup, w3 is emptied
                        // and the stored value is left as it was.
                        if (z_n.sw_setup == 1)
                            w3_s_n.s = z_n.password_link_s = ii_password_l.pwddb_s(w2_s_n.s, w1_s_n.s, z_n, "IN");
                        else
                            w3_s_n.s = "";
                        break;

                    case "_PASSWORD_REAL":
                        if (z_n.sw_setup == 1)
                            w3_s_n.s = z_n.password_real_s = ii_password_l.pwddb_s(w2_s_n.s, w1_s_n.s, z_n, "IN");
                        else
                            w3_s_n.s = "";
                        break;

                    case "_PASSWORD_TEST":
                        if (z_n.sw_setup == 1)
                            w3_s_n.s = z_n.password_test_s = ii_password_l.pwddb_s(w2_s_n.s, w1_s_n.s, z_n, "IN");
                        else
                            w3_s_n.s = "";
                        break;

                    case "_PASSWORD64_CHECK":
                        // The result is "NG" outside setup mode or for empty input. Otherwise the
                        // value is padded to 64 chars and checked. An "OK" result sets
                        // sw_ok_password_b, which this method never clears, and that flag enables
                        // _PASSWORD.
                        w3_s_n.s = z_n.password64_check_s = (z_n.sw_setup != 1 || z_n.equal_b(w2_s_n.s, "") ? "NG" : ii_password_l.pwd64_s(z_n.pad_end_s(w2_s_n.s, 64), z_n));
                        if (z_n.equal_b(z_n.password64_check_s, "OK")) sw_ok_password_b = true;
                        break;

                    case "_X":
                        w3_s_n.s = z_n.x_s = w2_s_n.s;
                        break;

                    case "_SET":
                        w3_s_n.s = z_n.set_s = w2_s_n.s;
                        break;

                    default:
                        // A reserved name without a case here aborts the statement.
                        z_n.err_s = "program error \"" + z_n.upper_s(w1_s_n.s) + "\"";
                        sw = ABORT; sw_continue_b = true; return false;
                }
            }

            if (sw_continue_b) return false;

            if (_SET >= switch_case_i)
            {
                // Values of names containing "PASSWORD" are masked in the trace, so _PASSWORD_REAL
                // shows "********". A property is appended upper-cased, giving for example ":" +
                // prefix + "A@WHERE=\"...\"".
                string trace_value_s = (z_n.upper_s(w1_s_n.s) ?? "").Contains("PASSWORD") ? "********" : w3_s_n.s;
                if (property_s == "")
                {
                    z_mt_n.trace_v(0, ":" + w_name_top_s + w1_s_n.s + "=\"" + trace_value_s + "\"");
                }
                else
                {
                    z_mt_n.trace_v(0, ":" + w_name_top_s + w1_s_n.s + z_n.upper_s(property_s) + "=\"" + trace_value_s + "\"");
                }
            }

            if (_CLEAR >= switch_case_i)
            {
                // '}' ends the statement: rc gets the soft-error status, z_n.err_s gets its
                // message, and sw becomes CHECK_RC.
                if (edit_c == '}')
                {
                    rc = sw_error;
                    z_n.err_s = error_s;
                    sw = CHECK_RC;
                    sw_continue_b = true; return false;
                }
                // Reads the next name after ',' using the same rules as the opening loop.
                while (true)
                {
                    if (!edit_word_b(w1_s_n, "+=,}")) { sw = ABORT; return false; }
                    if (z_n.equal_b(edit_c, '+', '=')) break;
                    if (set_bi) { z_n.err_s = "'=' not found"; sw = ABORT; return false; }
                    if (z_n.equal_b(edit_c, '}'))
                    {
                        rc = sw_error;
                        z_n.err_s = error_s;
                        sw = CHECK_RC;
                        sw_continue_b = true; return false;
                    }
                }
                // An empty name, as in ",=X", skips the name stage, so sw_set, property_s and
                // w_data_n carry over from the previous assignment. A non-empty name starts again
                // at _NAME1.
                switch_case_i = z_n.equal_b(w1_s_n.s, "") ? _DATA_INIT : _NAME1;
            }
        }
    }// SET..処理
}
