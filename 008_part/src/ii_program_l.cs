public partial class ii_program_l {
    /// <summary>
    /// Parses the loaded program lines into fields of this object using a step-driven state
    /// machine. It returns true once the lines and every pending loop are exhausted. On failure it
    /// returns false, with the error located in Tools.err2_s and SessionTools.sw_err set to
    /// Tools.SW_ABORT. Lines come from Tools.program_a as triples, and program_cnt moves through
    /// them three entries at a time. It also jumps back for REPEAT loops and into recorded ranges
    /// for COPY.
    /// </summary>
    public bool fetch_b () {
        // Step codes are ordered, and each block below runs when its code is >= step. Setting step
        // and continuing therefore enters the loop at that block and falls through every later
        // block whose code is also >= step. Codes from STEP_ERROR upward leave the loop and select
        // the error message after it.
        int STEP_LINE = 1;
        int STEP_COMMENT = 2;
        int STEP_CONDITION = 3;
        int STEP_CONDITION_TRUE = 4;
        int STEP_CONDITION_FALSE = 5;
        int STEP_COMMAND = 6;
        int STEP_BAD_COMMAND = 7;
        int STEP_DATA_MARK = 8;
        int STEP_DATA_NAME = 9;
        int STEP_DATA_CHECK = 10;
        int STEP_SECTION_BEGIN = 11;
        int STEP_SECTION = 12;
        int STEP_DATA_END = 13;
        int STEP_NEXT = 14;
        int STEP_COPY_END = 15;
        int STEP_REPEAT = 16;
        int STEP_REPEAT0 = 17;
        int STEP_REPEAT2 = 18;
        int STEP_END = 19;
        int STEP_ERROR = 21;
        int STEP_ERROR_NAME = 22;
        int STEP_ERROR_TYPE1 = 23;
        int STEP_ERROR_TYPE2 = 24;
        int STEP_ERROR_MARK = 25;
        int STEP_ERROR_FILLER = 26;
        string name_dot_s = "";
        ResultBox dummy_n = new ResultBox ();
        ResultBox type_n = new ResultBox ();
        // OR-chain state for condition prefixes. 0 means no pending '|'. 1 means a false condition
        // was followed by '|'. 2 means a true condition was followed by '|', so a later false
        // condition in the chain does not drop the line.
        int sw_or = 0;
        // Sign characters that end a '%' switch name; the sign found is compared with the switch's
        // stored value.
        char [] sign_cx = new char [] {'+', '-'};
        string file_no_s = "";
        string switch_s = "";
        int ix = 0;
        int control_no = 0;
        // Resets the parse state kept in fields, so a call starts at begin_line with no loops,
        // names, comment flags, scroll positions or input counters carried over.
        Tools.prog_save_s = "";
        sw_data = SW_NON;
        sw_comment = 0;
        sw_comment2 = 0;
        column = 0;
        line = begin_line;
        name_start = 0;
        name2_start = 0;
        repeat_start = 0;
        repeat_max = 0;
        repeat_cnt = 0;
        repeat2_start = 0;
        repeat2_max = 0;
        repeat2_cnt = 0;
        repeat0_start = 0;
        repeat0_max = 0;
        repeat0_cnt = 0;
        program_cnt = 0;
        set_input_start = 0;
        keyboard_start_cnt = keyboard_cnt = -1;
        now_cnt = 0;
        sw_program_next = 0;
        set_input_end_cnt = data_input_end_cnt = data_key_cnt = -1;
        set_input_start = 0;
        click_set_top = -1;
        click_set_bottom = -1;
        click_data_top = -1;
        click_data_bottom = -1;
        sw_x_scroll = 0;
        line_start = 4;
        line_occurs = 0;
        line_offset = 1;
        column_max = 0;
        column_occurs = 0;
        form_column_offset = 0;
        column_offset = 0;
        scroll_cnt_start = 0;
        scroll_x_line_top = Tools.max_value ();
        scroll_y_line_top = Tools.max_value ();
        record_max = sw_y_scroll = 0;
        record_cnt = record_start_cnt = 1;
        sw_set_input_b = sw_set_key_input_b = false;
        page_now = page_max = 0;
        line_now = 1;
        form_y_max = line_max = Tools.Y_MAX;
        scroll_cnt_max =
        form_right_max =
        form_x_max =
        column_max = Tools.X_MAX;
        program_s = "";
        w_data_dummy_s_n.s = "";
        wmi_s = "";
        code39_s = "";
        digit11_s = "";
        jan_s = "";
        full_size_s = "";
        page_s = "";
        Tools.sw_program = -1;
        int section_end = 0;
        int pos = 0;
        int section_start = 0;
        // A time-job ('T') run gets its permissions, part and BEGIN item preset, and program_s
        // fixed to "NOT". Lines gated on a non-empty program_s therefore work without a PROGRAM=
        // line, which this mode refuses.
        if (SessionTools.program_c == 'T') {
            job_permission_default_s =
            job_permission_s =
            sql_permission_s = Tools.menu_permission_s;
            job_part_s = Tools.part_s;
            sw_data = SW_ETC;
            w_data_n = section_data_n = (ii_data_l) Tools.get_n (OtherItems, BEGIN);
            program_s = "NOT";
        }
        // Step 0 is below every code, so the first pass runs STEP_LINE and then falls through into
        // the later blocks.
        int step = 0;
        while (true) {
            if (STEP_LINE >= step) {
                sw_or = 0;
                // The program ends when no COPY is active and program_cnt reaches
                // Tools.program_a_max. Lines that COPY appended beyond that mark are reached only
                // while copy_end_a holds a range.
                if (Tools.count (copy_end_a) == 0 &&
                    program_cnt >= Tools.program_a_max) {
                    // A join still open at the end is closed through join_after_v, just as the
                    // next non-join command would close it.
                    if (! Tools.equal_b (join_cmd_s, "")) {
                        join_after_v ();
                    }
                    Tools.prog_s_n.s = "";
                    seq_s = "";
                    file_no_s = "";
                    step = STEP_END;
                    continue;
                }
                // Guards against reading beyond program_a; the position is treated as a finished
                // line, so STEP_NEXT advances and the COPY end check can unwind.
                if (program_cnt >= Tools.count (Tools.program_a)) {
                    step = STEP_NEXT;
                    continue;
                }
                // Each program line is three consecutive entries: file number, sequence text and
                // the line text itself.
                file_no_s = (string) Tools.get_n (Tools.program_a, program_cnt);
                seq_s = Tools.trim_s ((string) Tools.get_n (
                    Tools.program_a, program_cnt + 1));
                Tools.prog_s_n.s = Tools.trim_s ((string) Tools.get_n (
                    Tools.program_a, program_cnt + 2));
                // Inside REPEAT0 (or REPEAT2 when repeat0_cnt is zero), '$$', '$-' and '$+' become
                // the counter, counter minus one and counter plus one. With repeat0_cnt 4,
                // "A$$B$+" becomes "A4B$+" and then "A4B5".
                if (0 != repeat0_cnt) {
                    Tools.prog_s_n.s = Tools.replace_s (Tools.replace_s (
                        Tools.replace_s (Tools.prog_s_n.s, "$$", "" + repeat0_cnt),
                        "$-", "" + (repeat0_cnt - 1)), "$+", "" +
                        (repeat0_cnt + 1));
                }
                else if (0 != repeat2_cnt) {
                    Tools.prog_s_n.s = Tools.replace_s (Tools.replace_s (
                        Tools.replace_s (Tools.prog_s_n.s, "$$", "" + repeat2_cnt),
                        "$-", "" + (repeat2_cnt - 1)), "$+", "" +
                        (repeat2_cnt + 1));
                }
                // REPEAT counters use '#' the same way and apply independently of the '$' forms,
                // so one line can carry both. With repeat_cnt 3, "X#-" becomes "X2".
                if (0 != repeat_cnt) {
                    Tools.prog_s_n.s = Tools.replace_s (Tools.replace_s (
                        Tools.replace_s (Tools.prog_s_n.s, "##", "" + repeat_cnt),
                        "#-", "" + (repeat_cnt - 1)), "#+", "" + (repeat_cnt + 1));
                }
                // '~~' becomes the menu permission, '~+' the menu permission followed by the part,
                // and '~-' the part alone, replaced in that order.
                Tools.prog_s_n.s = Tools.replace_s (Tools.prog_s_n.s, "~~", Tools.menu_permission_s);
                Tools.prog_s_n.s = Tools.replace_s (Tools.prog_s_n.s, "~+", Tools.menu_permission_s + Tools.part_s);
                Tools.prog_s_n.s = Tools.replace_s (Tools.prog_s_n.s, "~-", Tools.part_s);
                // Each line is scanned from its start. prog_left_b and prog_word_b move this
                // cursor past what they match, which is why the data-check code rewinds it after a
                // failed probe.
                Tools.prog_n.i = 0;
            }
            // A leading '*' makes a one-line comment. COMMENT_BEGIN and COMMENT2_BEGIN set block
            // flags; COMMENT_END clears both flags, while COMMENT2_END clears only the second.
            if (STEP_COMMENT >= step) {
                if (Tools.prog_left_b ("*")) {
                    step = STEP_NEXT;
                    continue;
                }
                if (Tools.prog_left_b ("COMMENT_BEGIN")) {
                    sw_comment = 1;
                    step = STEP_NEXT;
                    continue;
                }
                if (Tools.prog_left_b ("COMMENT2_BEGIN")) {
                    sw_comment2 = 1;
                    step = STEP_NEXT;
                    continue;
                }
                if (Tools.prog_left_b ("COMMENT_END")) {
                    sw_comment = sw_comment2 = 0;
                    step = STEP_NEXT;
                    continue;
                }
                if (Tools.prog_left_b ("COMMENT2_END")) {
                    sw_comment2 = 0;
                    step = STEP_NEXT;
                    continue;
                }
                // Inside a comment block the line still goes through condition parsing. A
                // conditioned marker, such as a '%' switch followed by COMMENT_END, returns here
                // after its condition and can close the block. Anything else is dropped where the
                // comment flags are rechecked after the conditions.
                if (sw_comment == 1 || sw_comment2 == 1) {
                    step = STEP_CONDITION;
                    continue;
                }
                // An '=' line appends the rest of its text plus a newline to section2_s of the
                // current section item. It is ignored before PROGRAM= and is an error while
                // sw_data is still SW_NON.
                if (Tools.prog_left_b ("=")) {
                    if (Tools.equal_b (program_s, "")) {
                        step = STEP_NEXT;
                        continue;
                    }
                    if (SW_NON == sw_data) {
                        Tools.err_s = "not after (DATA=,SET=,SQL=,START,STOP_BEFORE,STOP_AFTER,BEGIN_END,END)";
                        step = STEP_ERROR;
                        break;
                    }
                    section_data_n.section2_s += Tools.substring_s (Tools.prog_s_n.s,
                                                                    Tools.prog_n.i) + Tools.new_line_s ();
                    // A BEGIN_END section also feeds the same text to the END item, so both items
                    // receive identical lines.
                    if (SW_BEGIN_END == sw_data) {
                        ii_data_l end_data_n = (ii_data_l) Tools.get_n (OtherItems, END);
                        end_data_n.section2_s = end_data_n.section2_s + Tools.substring_s (Tools.prog_s_n.s, Tools.prog_n.i) + Tools.new_line_s ();
                    }
                    step = STEP_NEXT;
                    continue;
                }
            }
            if (STEP_CONDITION >= step) {
                // '%NAME+' or '%NAME-' tests a switch in Tools.sw_a. The name runs from the cursor
                // to the first '+' or '-'; a missing sign or an empty name is an error.
                if (Tools.prog_left_b ("%")) {
                    ix = Tools.index_any (Tools.prog_s_n.s, sign_cx, Tools.prog_n.i);
                    if (Tools.equal_b (ix, -1, Tools.prog_n.i)) {
                        step = STEP_ERROR;
                        break;
                    }
                    switch_s = Tools.substring_s (Tools.prog_s_n.s, Tools.prog_n.i, ix - Tools.prog_n.i);
                    // A stored "-" keeps its sign, while any other stored value, or a switch never
                    // set, counts as "+". After MINUS=%DEBUG, for example, "%DEBUG-" is true and
                    // "%DEBUG+" is false.
                    if (SessionTools.get_name_b (Tools.sw_a, switch_s)) {
                        switch_s = SessionTools.get_name_data_n.data_s;
                        if (! Tools.equal_b (switch_s, "-")) {
                            switch_s = "+";
                        }
                    }
                    else {
                        switch_s = "+";
                    }
                    // The cursor moves past the sign, so the next condition or the command starts
                    // right after it.
                    Tools.prog_n.i = ix + 1;
                    if (Tools.get_c (Tools.prog_s_n.s, ix) == Tools.get_c (switch_s, 0)) {
                        step = STEP_CONDITION_TRUE;
                    }
                    else {
                        step = STEP_CONDITION_FALSE;
                    }
                    continue;
                }
                // A bare run of digits tests repeat_cnt, rendered by to_string_s with the digit
                // count as width. sw_check_b returns 2 for a true condition and 1 for a false one;
                // any other value means this form does not apply, and the next form is tried.
                ix = Tools.prog_n.i;
                while (Tools.length (Tools.prog_s_n.s) > ix && '0' <= Tools.get_c (Tools.prog_s_n.s, ix) && '9' >= Tools.get_c (Tools.prog_s_n.s, ix)) {
                    ix++;
                }
                if (ix != Tools.prog_n.i) {
                    if (2 == (ix = sw_check_b (ix - Tools.prog_n.i, "" + Tools.to_string_s (repeat_cnt, ix - Tools.prog_n.i), ""))) {
                        step = STEP_CONDITION_TRUE;
                        continue;
                    }
                    if (1 == ix) {
                        step = STEP_CONDITION_FALSE;
                        continue;
                    }
                }
                // '$' followed by digits does the same against repeat0_cnt while that loop runs,
                // and otherwise against repeat2_cnt.
                if (Tools.prog_left_b ("$")) {
                    ix = Tools.prog_n.i;
                    while (Tools.length (Tools.prog_s_n.s) > ix && '0' <= Tools.get_c (Tools.prog_s_n.s, ix) && '9' >= Tools.get_c (Tools.prog_s_n.s, ix)) {
                        ix++;
                    }
                    if (ix != Tools.prog_n.i) {
                        if (0 != repeat0_cnt) {
                            if (2 == (ix = sw_check_b (
                                ix - Tools.prog_n.i, "" + Tools.to_string_s (repeat0_cnt, ix - Tools.prog_n.i), ""))) {
                                step = STEP_CONDITION_TRUE;
                                continue;
                            }
                        }
                        else {
                            if (2 == (ix = sw_check_b (
                                ix - Tools.prog_n.i, "" + Tools.to_string_s (repeat2_cnt, ix - Tools.prog_n.i), ""))) {
                                step = STEP_CONDITION_TRUE;
                                continue;
                            }
                        }
                        if (1 == ix) {
                            step = STEP_CONDITION_FALSE;
                            continue;
                        }
                    }
                }
                // Each remaining form passes sw_check_b a kind code and the value to compare: OS
                // and database characters, language, program_s, test text, and the menu kind
                // prefixed with "MENU_". The first form returning 1 or 2 decides the branch.
                if (2 == (ix = sw_check_b (1, "" + Tools.os_c, "" + Tools.db_c))) {
                    step = STEP_CONDITION_TRUE;
                    continue;
                }
                else if (1 == ix) {
                    step = STEP_CONDITION_FALSE;
                    continue;
                }
                if (2 == (ix = sw_check_b (2, Tools.lang_s, ""))) {
                    step = STEP_CONDITION_TRUE;
                    continue;
                }
                else if (1 == ix) {
                    step = STEP_CONDITION_FALSE;
                    continue;
                }
                if (2 == (ix = sw_check_b (3, program_s, ""))) {
                    step = STEP_CONDITION_TRUE;
                    continue;
                }
                else if (1 == ix) {
                    step = STEP_CONDITION_FALSE;
                    continue;
                }
                if (2 == (ix = sw_check_b (4, Tools.test_s, ""))) {
                    step = STEP_CONDITION_TRUE;
                    continue;
                }
                else if (1 == ix) {
                    step = STEP_CONDITION_FALSE;
                    continue;
                }
                if (2 == (ix = sw_check_b (5, program_s, ""))) {
                    step = STEP_CONDITION_TRUE;
                    continue;
                }
                else if (1 == ix) {
                    step = STEP_CONDITION_FALSE;
                    continue;
                }
                if (2 == (ix = sw_check_b (6, program_s, ""))) {
                    step = STEP_CONDITION_TRUE;
                    continue;
                }
                else if (1 == ix) {
                    step = STEP_CONDITION_FALSE;
                    continue;
                }
                if (2 == (ix = sw_check_b (10, "MENU_" + Tools.menu_kind_s, ""))) {
                    step = STEP_CONDITION_TRUE;
                    continue;
                }
                else if (1 == ix) {
                    step = STEP_CONDITION_FALSE;
                    continue;
                }
                if (2 == (ix = sw_check_b (11, "MENU_" + Tools.menu_kind_s, ""))) {
                    step = STEP_CONDITION_TRUE;
                    continue;
                }
                else if (1 == ix) {
                    step = STEP_CONDITION_FALSE;
                    continue;
                }
                // With no further conditions, the line is skipped if it lies inside a comment
                // block. It is also skipped if an OR chain ended with a false condition followed
                // by '|' and nothing after it. Otherwise the command is parsed.
                if (sw_comment == 1 || sw_comment2 == 1 ||
                    sw_or == 1) {
                    step = STEP_NEXT;
                    continue;
                }
                step = STEP_COMMAND;
                continue;
            }
            else if (STEP_CONDITION_TRUE >= step) {
                if (Tools.prog_left_b ("|")) {
                    sw_or = 2;
                }
                else {
                    sw_or = 0;
                }
                while (Tools.prog_n.i < Tools.length (Tools.prog_s_n.s)) {
                    if (' ' != Tools.get_c (Tools.prog_s_n.s, Tools.prog_n.i)) {
                        break;
                    }
                    Tools.prog_n.i++;
                }
                step = STEP_COMMENT;
                continue;
            }
            else if (STEP_CONDITION_FALSE >= step) {
                if (Tools.prog_left_b ("|")) {
                    if (0 == sw_or) {
                        sw_or = 1;
                    }
                    while (Tools.prog_n.i < Tools.length (Tools.prog_s_n.s)) {
                        if (' ' != Tools.get_c (Tools.prog_s_n.s, Tools.prog_n.i)) {
                            break;
                        }
                        Tools.prog_n.i++;
                    }
                    step = STEP_COMMENT;
                    continue;
                }
                if (2 == sw_or) {
                    sw_or = 0;
                    step = STEP_COMMENT;
                    continue;
                }
                step = STEP_NEXT;
                continue;
            }
            // Reads the command word up to '='. cmd_s keeps whatever was read even when no '=' was
            // found, and the bad-command check uses it.
            if (STEP_COMMAND >= step) {
                bool sw_word = Tools.prog_word_b (w_s_n, "=");
                cmd_s = w_s_n.s;
                // Without an '=', the line is passed over before PROGRAM=; after it, the line goes
                // to the bad-command check, which lets an empty command pass.
                if (! sw_word) {
                    if (Tools.equal_b (program_s, "")) {
                        step = STEP_NEXT;
                        continue;
                    }
                    step = STEP_BAD_COMMAND;
                    continue;
                }
                cmd_s = Tools.upper_s (cmd_s);
                // JOIN_KEY=, JOIN_ON= and JOIN_WHERE= add to the join opened by the last
                // FULL/LEFT/RIGHT/INNER line and do not close it. They are refused while no join
                // is open or after COMMA.
                if (Tools.equal_b (cmd_s, "JOIN_KEY")) {
                    if (Tools.equal_b (program_s, "")) {
                        step = STEP_NEXT;
                        continue;
                    }
                    if (Tools.equal_b (join_cmd_s, "", "COMMA")) {
                        Tools.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
                        step = STEP_ERROR;
                        break;
                    }
                    join_key_s += Tools.trim_s (Tools.substring_s (Tools.prog_s_n.s,
                     Tools.prog_n.i));
                    sx = Tools.split_sx (join_key_s, ',');
                    // The accumulated key list may not name more columns than the join index
                    // supplied. With two index columns, "A,B,C" fails with "over (index) (3>2)".
                    if (Tools.count (sx) > Tools.count (join_key_my_a)) {
                        Tools.err_s = "over (index) (" + Tools.count (sx) + ">" +
                                      Tools.count (join_key_my_a) + ")";
                        step = STEP_ERROR;
                        break;
                    }
                    step = STEP_NEXT;
                    continue;
                }
                // ON/WHERE text from several lines is kept one entry per line in join_on_s.
                if (Tools.equal_b (cmd_s, "JOIN_ON", "JOIN_WHERE")) {
                    if (Tools.equal_b (program_s, "")) {
                        step = STEP_NEXT;
                        continue;
                    }
                    if (Tools.equal_b (join_cmd_s, "", "COMMA")) {
                        Tools.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
                        step = STEP_ERROR;
                        break;
                    }
                    join_on_s += (Tools.equal_b (join_on_s, "") ?
                                  "" : Tools.new_line_s ()) +
                                 Tools.substring_s (Tools.prog_s_n.s, Tools.prog_n.i);
                    step = STEP_NEXT;
                    continue;
                }
                // Any other command first closes an open join. JOIN_KEY, JOIN_ON and JOIN_WHERE
                // lines must therefore come before any other command that follows their join line.
                if (! Tools.equal_b (join_cmd_s, "")) {
                    join_after_v ();
                }
                // STEP_COMMAND works as a not-handled marker. Cases below move step elsewhere; if
                // it is unchanged after both switches, the command falls into the bad-command
                // check.
                step = STEP_COMMAND;
                switch (cmd_s) {
                // COPY= replays the lines recorded under a NAME, a NAME2 or a stored copy name.
                // Names starting with '@' that the program does not define are loaded once from
                // the _ETC_TABLE rows keyed ZZZZZZ_COPY and cached in copy_etc_name_a.
                case "COPY":
                    if (! data_set_b (name_copy_s_n, 2)) {
                        step = STEP_ERROR;
                        break;
                    }
                    if (Tools.equal_b (name_copy_s_n.s, "")) {
                        Tools.err_s = "COPY is null";
                        step = STEP_ERROR;
                        break;
                    }
                    if (-1 == (ix = Tools.index (name_a, name_copy_s_n.s))) {
                        if (Tools.starts_with_b (name_copy_s_n.s, "@")) {
                            if (-1 == (ix = Tools.index (Tools.copy_etc_name_a, name_copy_s_n.s))) {
                                // Matches the trimmed first 25 characters of SYSTEM_KEY2 against
                                // the name after '@', with quotes doubled. It skips cancelled rows
                                // and orders by the selected sequence. The three selected columns
                                // line up with the file number, sequence and text that STEP_LINE
                                // reads per line.
                                if (0 != SessionTools.sql_n.sql_dbo_zzzz (
                                    "SELECT '9',"+
                                    SessionTools.db_n.substr_s+"(SYSTEM_KEY2"+
                                    SessionTools.db_n.from_s+"26"+
                                    SessionTools.db_n.for_s+"5),SYSTEM_ETC FROM "+
                                    SessionTools.sql_n.m_real_dbo_zzzzzz_s () +
                                    "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_COPY' AND "+
                                    ('F' != Tools.db_c ? "R" : "" ) + "TRIM("+
                                    SessionTools.db_n.substr_s+"(SYSTEM_KEY2"+
                                    SessionTools.db_n.from_s+"1"+SessionTools.db_n.for_s+"25))='"+
                                    Tools.replace_s (Tools.substring_s (name_copy_s_n.s, 1), "'", "''")+
                                    "' AND Z_CANCEL=' ' ORDER BY 2")) {
                                    Tools.err_s = "bad (program) ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" +
                                                  Tools.substring_s (name_copy_s_n.s, 1) + ")";
                                    step = STEP_ERROR;
                                    break;
                                }
                                if (0 == Tools.count (SessionTools.sql_n.sql_a)) {
                                    Tools.err_s = "not found ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" +
                                                  Tools.substring_s (name_copy_s_n.s, 1) + ")";
                                    step = STEP_ERROR;
                                    break;
                                }
                                // The fetched rows are appended after the current end of
                                // program_a, and their start and end positions are remembered. A
                                // later COPY of the same name then reuses them without another
                                // query.
                                Tools.add_v (Tools.copy_etc_name_a, name_copy_s_n.s);
                                Tools.add_v (Tools.copy_etc_start_a, Tools.count (Tools.program_a));
                                for (ix = 0; ix < Tools.count (SessionTools.sql_n.sql_a); ix++) {
                                    Tools.add_v (Tools.program_a, Tools.get_n (SessionTools.sql_n.sql_a, ix));
                                }
                                Tools.clear_v (SessionTools.sql_n.sql_a);
                                Tools.add_v (Tools.copy_etc_end_a, Tools.count (Tools.program_a));
                                ix = Tools.count (Tools.copy_etc_end_a) - 1;
                            }
                            // Registers the stored copy as a program name too, so later lookups in
                            // name_a find it directly.
                            Tools.add_v (name_a, Tools.get_n (
                                Tools.copy_etc_name_a, ix));
                            Tools.add_v (name_start_a, Tools.get_n (
                                Tools.copy_etc_start_a, ix));
                            Tools.add_v (name_end_a, Tools.get_n (Tools.copy_etc_end_a, ix));
                            ix = Tools.count (name_end_a) - 1;
                        }
                        else {
                            Tools.err_s = "not found (NAME? =" +
                                          name_copy_s_n.s + ")";
                            step = STEP_ERROR;
                            break;
                        }
                    }
                    // An empty range copies nothing, and the COPY line is simply passed.
                    if ((int) Tools.get_n (name_end_a, ix) <= (int) Tools.get_n (name_start_a, ix)) {
                        step = STEP_NEXT;
                        break;
                    }
                    // Pushes the line after COPY= as the return point and the range end as the
                    // stop, then jumps to the range start. The COPY end check pops both once
                    // program_cnt reaches the end, and the stacks let copies nest.
                    Tools.add_v (copy_save_a, program_cnt + 3);
                    Tools.add_v (copy_end_a, (int) Tools.get_n (name_end_a, ix));
                    program_cnt = (int) Tools.get_n (name_start_a, ix);
                    step = STEP_LINE;
                    break;
                case "DICTIONARY":
                    if (Tools.equal_b (program_s, "")) {
                        step = STEP_NEXT;
                        break;
                    }
                    if (! data_set_b (w_s_n)) {
                        step = STEP_ERROR;
                        break;
                    }
                    if (0 != SessionTools.sql_n.set_dictionary (table_a, w_s_n.s,
                        Tools.inp_out_s,
                        job_permission_s)) {
                        step = STEP_ERROR;
                        break;
                    }
                    step = STEP_NEXT;
                    break;
                // NAME= closes any open NAME2 and NAME range at this line, so a range runs up to,
                // but not including, the next NAME= line. A range with no lines is an error.
                case "NAME":
                    if (0 != name2_start) {
                        if (name2_start == program_cnt) {
                            Tools.err_s =
                                "program is null (NAME2=" + name2_name_n.s + ")";
                            step = STEP_ERROR;
                            break;
                        }
                        Tools.add_v (name_a, name2_name_n.s);
                        Tools.add_v (name_start_a, name2_start);
                        Tools.add_v (name_end_a, program_cnt);
                        name2_start = 0;
                    }
                    if (0 != name_start) {
                        if (name_start == program_cnt) {
                            Tools.err_s = "program is null (NAME=" +
                                          name_name_n.s + ")";
                            step = STEP_ERROR;
                            break;
                        }
                        Tools.add_v (name_a, name_name_n.s);
                        Tools.add_v (name_start_a, name_start);
                        Tools.add_v (name_end_a, program_cnt);
                        name_start = 0;
                    }
                    if (! data_set_b (name_name_n, 1)) {
                        step = STEP_ERROR;
                        break;
                    }
                    // Names share one list with NAME2 and stored copies, so any repeated name is
                    // rejected.
                    if (-1 != Tools.index (name_a, name_name_n.s)) {
                        Tools.err_s = "same (NAME) (NAME?=" + name_name_n.s + ")";
                        step = STEP_ERROR;
                        break;
                    }
                    // A non-empty name opens a range starting at the next line, while an empty
                    // name only closes the previous ranges.
                    if (! Tools.equal_b (name_name_n.s, "")) {
                        name_start = program_cnt + 3;
                    }
                    step = STEP_NEXT;
                    break;
                // NAME2= works like NAME= but closes only the NAME2 range, so it can sit inside a
                // NAME range.
                case "NAME2":
                    // NAME2= lines are passed over while a COPY replay is running.
                    if (0 < Tools.count (copy_save_a)) {
                        step = STEP_NEXT;
                        break;
                    }
                    if (0 != name2_start) {
                        if (name2_start == program_cnt) {
                            Tools.err_s = "program is null (NAME2=" + name2_name_n.s + ")";
                            step = STEP_ERROR;
                            break;
                        }
                        Tools.add_v (name_a, name2_name_n.s);
                        Tools.add_v (name_start_a, name2_start);
                        Tools.add_v (name_end_a, program_cnt);
                        name2_start = 0;
                    }
                    if (! data_set_b (name2_name_n, 1)) {
                        step = STEP_ERROR;
                        break;
                    }
                    // A NAME2 name may not repeat a registered name or equal the NAME currently
                    // open.
                    if (-1 != Tools.index (name_a, name2_name_n.s) ||
                        ! Tools.equal_b (name2_name_n.s, "") && Tools.equal_b (name_name_n.s, name2_name_n.s)) {
                        Tools.err_s = "find (same name) (NAME?=" + name2_name_n.s + ")";
                        step = STEP_ERROR;
                        break;
                    }
                    if (! Tools.equal_b (name2_name_n.s, "")) {
                        name2_start = program_cnt + 3;
                    }
                    step = STEP_NEXT;
                    break;
                // JOB_PART= takes effect only after PROGRAM= and is refused for 'M' and 'T' runs.
                // SessionTools checks the value before it replaces job_part_s.
                case "JOB_PART":
                    if (Tools.equal_b (program_s, "")) {
                        step = STEP_NEXT;
                        break;
                    }
                    if ('M' == SessionTools.program_c) {
                        Tools.err_s = "not use (i?_menu.txt)";
                        step = STEP_ERROR;
                        break;
                    }
                    if ('T' == SessionTools.program_c) {
                        Tools.err_s = "not use (time-job)";
                        step = STEP_ERROR;
                        break;
                    }
                    if (! data_set_b (w_s_n, 2)) {
                        step = STEP_ERROR;
                        break;
                    }
                    if (! SessionTools.check_part_b (w_s_n.s, cmd_s + "=")) {
                        step = STEP_ERROR;
                        break;
                    }
                    job_part_s = w_s_n.s;
                    step = STEP_NEXT;
                    break;
                // PERMISSION= and JOB_PERMISSION= follow the same gating, and a checked value
                // replaces all three permission fields at once.
                case "PERMISSION":
                case "JOB_PERMISSION":
                    {
                        if (Tools.equal_b (program_s, "")) {
                            step = STEP_NEXT;
                            break;
                        }
                        if ('M' == SessionTools.program_c) {
                            Tools.err_s = "not use (i?_menu.txt)";
                            step = STEP_ERROR;
                            break;
                        }
                        if ('T' == SessionTools.program_c) {
                            Tools.err_s = "not use (time-job)";
                            step = STEP_ERROR;
                            break;
                        }
                        if (! data_set_b (w_s_n, 2)) {
                            step = STEP_ERROR;
                            break;
                        }
                        if (! SessionTools.check_permission_b (w_s_n.s, cmd_s + "=")) {
                            step = STEP_ERROR;
                            break;
                        }
                        job_permission_default_s =
                        job_permission_s =
                        sql_permission_s = w_s_n.s;
                        step = STEP_NEXT;
                        break;
                    }
                // FROM=alias,table sets the main table and is refused for 'M' and 'J' runs. With
                // fewer than two comma parts the line is accepted but changes nothing.
                case "FROM":
                    {
                        if ('M' == SessionTools.program_c) {
                            Tools.err_s = "not use (i?_menu.txt)";
                            step = STEP_ERROR;
                            break;
                        }
                        if ('J' == SessionTools.program_c) {
                            Tools.err_s = "not use (MENU)";
                            step = STEP_ERROR;
                            break;
                        }
                        // TABLE and join lines also add to keep_alias_a, so FROM= fails after any
                        // of them as well as after a second FROM=.
                        if (0 < Tools.count (keep_alias_a)) {
                            Tools.err_s = "only one (FROM)";
                            step = STEP_ERROR;
                            break;
                        }
                        sx = Tools.split_sx (Tools.substring_s (Tools.prog_s_n.s,
                                             Tools.prog_n.i), ',');
                        if (1 < Tools.count (sx)) {
                            table_alias_s =
                            SessionTools.alias_s (Tools.trim_s (sx [0]));
                            table_s = Tools.trim_s (sx [1]);
                            if (! set_table_b ()) {
                                step = STEP_ERROR;
                                break;
                            }
                        }
                        step = STEP_NEXT;
                        break;
                    }
                // PROGRAM= is refused for 'M' and 'T' runs. It resets permissions and part to the
                // menu's and opens the BEGIN item as the current section.
                case "PROGRAM":
                    {
                        if ('M' == SessionTools.program_c) {
                            Tools.err_s = "not use (i?_menu.txt)";
                            step = STEP_ERROR;
                            break;
                        }
                        if ('T' == SessionTools.program_c) {
                            Tools.err_s = "not use (time-job)";
                            step = STEP_ERROR;
                            break;
                        }
                        job_permission_default_s =
                        job_permission_s = sql_permission_s = Tools.menu_permission_s;
                        job_part_s = Tools.part_s;
                        sx = Tools.split_sx (Tools.substring_s (Tools.prog_s_n.s,
                                             Tools.prog_n.i), ',');
                        program_s = Tools.upper_s (Tools.trim_s (sx [0]));
                        // An empty first part takes the menu kind, and the result must be OUTPUT,
                        // INPUT or NOT.
                        if (Tools.equal_b (program_s, "")) {
                            program_s = Tools.menu_kind_s;
                        }
                        if (! Tools.equal_b (program_s, "OUTPUT", "INPUT",
                            "NOT")) {
                            Tools.err_s = Tools.equal_err_s;
                            step = STEP_ERROR;
                            break;
                        }
                        sw_data = SW_ETC;
                        w_data_n = section_data_n = (ii_data_l) Tools.get_n (
                            OtherItems, BEGIN);
                        sel_s = Tools.inp_out_s;
                        // Z_CANCEL_SELECT is "+" and Z_CANCEL_WHERE is "-" for INPUT and NOT,
                        // while OUTPUT gets the reverse. Every SQL clause switch starts as "+".
                        SessionTools.set_name_data_b (Tools.sw_a, "Z_CANCEL_SELECT",
                                                      !Tools.equal_b (program_s, "OUTPUT") ? "+" : "-");
                        SessionTools.set_name_data_b (Tools.sw_a, "Z_CANCEL_WHERE",
                                                      !Tools.equal_b (program_s, "OUTPUT") ? "-" : "+");
                        SessionTools.set_name_data_b (Tools.sw_a, "ZZZZZZ_SQL_SELECT", "+");
                        SessionTools.set_name_data_b (Tools.sw_a, "ZZZZZZ_SQL_FROM", "+");
                        SessionTools.set_name_data_b (Tools.sw_a, "ZZZZZZ_SQL_LEFT", "+");
                        SessionTools.set_name_data_b (Tools.sw_a, "ZZZZZZ_SQL_WHERE", "+");
                        SessionTools.set_name_data_b (Tools.sw_a, "ZZZZZZ_SQL_GROUP", "+");
                        SessionTools.set_name_data_b (Tools.sw_a, "ZZZZZZ_SQL_HAVING", "+");
                        SessionTools.set_name_data_b (Tools.sw_a, "ZZZZZZ_SQL_ORDER", "+");
                        // Optional second and third parts give the main table alias and name,
                        // handled as in FROM=.
                        if (2 < Tools.count (sx)) {
                            table_alias_s =
                            SessionTools.alias_s (Tools.trim_s (sx [1]));
                            table_s = Tools.trim_s (sx [2]);
                            if (! set_table_b ()) {
                                step = STEP_ERROR;
                                break;
                            }
                        }
                        step = STEP_NEXT;
                        break;
                    }
                // REPEAT loops nest as REPEAT0 outside REPEAT outside REPEAT2. A REPEAT= line
                // first closes the innermost loop still running: if REPEAT2 or REPEAT has
                // iterations left, control jumps back to its start. Otherwise both are cleared and
                // the line opens a new REPEAT.
                case "REPEAT":
                    if (repeat2_cnt < repeat2_max) {
                        step = STEP_REPEAT2;
                        break;
                    }
                    repeat2_cnt = repeat2_max = repeat2_start = 0;
                    if (repeat_cnt < repeat_max) {
                        step = STEP_REPEAT;
                        break;
                    }
                    repeat_cnt = repeat_max = repeat_start = 0;
                    // repeat_set_b yields the bound in ComputedValueHolder.i and the first value
                    // in j_n.i. With first value 1 and bound 3, the body runs with repeat_cnt 1,
                    // and the closing REPEAT= raises it to 2 and then 3. At 3 that line clears the
                    // loop and is read as a new opener. A bound below the first value opens no
                    // loop.
                    if (! repeat_set_b (ComputedValueHolder, j_n)) {
                        step = STEP_ERROR;
                        break;
                    }
                    if (ComputedValueHolder.i >= j_n.i) {
                        repeat_max = ComputedValueHolder.i;
                        repeat_cnt = j_n.i;
                        repeat_start = program_cnt + 3;
                    }
                    step = STEP_NEXT;
                    break;
                // REPEAT0= also closes a running REPEAT2 or REPEAT before its own loop, which
                // makes it the outermost level.
                case "REPEAT0":
                    if (repeat2_cnt < repeat2_max) {
                        step = STEP_REPEAT2;
                        break;
                    }
                    repeat2_cnt = repeat2_max = repeat2_start = 0;
                    if (repeat_cnt < repeat_max) {
                        step = STEP_REPEAT;
                        break;
                    }
                    repeat_cnt = repeat_max = repeat_start = 0;
                    if (repeat0_cnt < repeat0_max) {
                        step = STEP_REPEAT0;
                        break;
                    }
                    repeat0_cnt = repeat0_max = repeat0_start = 0;
                    if (! repeat_set_b (ComputedValueHolder, j_n)) {
                        step = STEP_ERROR;
                        break;
                    }
                    if (ComputedValueHolder.i >= j_n.i) {
                        repeat0_max = ComputedValueHolder.i;
                        repeat0_cnt = j_n.i;
                        repeat0_start = program_cnt + 3;
                    }
                    step = STEP_NEXT;
                    break;
                // REPEAT2= only closes or opens the innermost loop.
                case "REPEAT2":
                    if (repeat2_cnt < repeat2_max) {
                        step = STEP_REPEAT2;
                        break;
                    }
                    repeat2_cnt = repeat2_max = repeat2_start = 0;
                    if (! repeat_set_b (ComputedValueHolder, j_n)) {
                        step = STEP_ERROR;
                        break;
                    }
                    if (ComputedValueHolder.i >= j_n.i) {
                        repeat2_max = ComputedValueHolder.i;
                        repeat2_cnt = j_n.i;
                        repeat2_start = program_cnt + 3;
                    }
                    step = STEP_NEXT;
                    break;
                // TABLE= adds an aliased table. The join commands do the same and also open a
                // join, and they require table_alias_s as set by PROGRAM= or FROM=. The value is
                // alias,table[,other alias[,index number]].
                case "FULL":
                case "FULL2":
                case "LEFT":
                case "LEFT2":
                case "RIGHT":
                case "RIGHT2":
                case "INNER2":
                case "INNER":
                case "COMMA":
                case "TABLE":
                    {
                        if (Tools.equal_b (program_s, "")) {
                            step = STEP_NEXT;
                            break;
                        }
                        if (! Tools.equal_b (cmd_s, "TABLE")) {
                            join_cmd_s = cmd_s;
                            if (Tools.equal_b (table_alias_s, "")) {
                                Tools.err_s = "not after(PROGRAM=...TABLE)";
                                step = STEP_ERROR;
                                break;
                            }
                        }
                        // At least an alias and a table are required.
                        sx = Tools.split_sx (Tools.substring_s (
                            Tools.prog_s_n.s, Tools.prog_n.i), ',');
                        if (2 > Tools.count (sx)) {
                            Tools.err_s = "not found (,)";
                            step = STEP_ERROR;
                            break;
                        }
                        w_s_n.s = SessionTools.alias_s (Tools.trim_s (sx [0]));
                        // Aliases starting with 'S' are refused, and each alias may appear only
                        // once across TABLE and join lines.
                        if (Tools.starts_with_b (w_s_n.s, "S")) {
                            Tools.err_s = "bad (alias name S..) (" + w_s_n.s + ") ";
                            step = STEP_ERROR;
                            break;
                        }
                        for (ix = 0; ix < Tools.count (keep_alias_a); ix++) {
                            if (Tools.equal_b (w_s_n.s, (string) Tools.get_n (keep_alias_a, ix))) {
                                Tools.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
                                step = STEP_ERROR;
                                break;
                            }
                        }
                        if (STEP_ERROR == step) {
                            break;
                        }
                        Tools.add_v (keep_alias_a, w_s_n.s);
                        Tools.add_v (keep_table_a, Tools.trim_s (sx [1]));
                        // Registers the table in table_a under "&" plus the alias, the same form
                        // STEP_DATA_END uses for its "&alias.TABLE" lookup.
                        if (0 != SessionTools.sql_n.set_table (table_a, "&" + w_s_n.s, SessionTools.edit_s (Tools.trim_s (sx [1])), Tools.inp_out_s, 0)) {
                            step = STEP_ERROR;
                            break;
                        }
                        if (! Tools.equal_b (join_cmd_s, "")) {
                            for (ix = 0; ix < Tools.count (join_alias_my_a); ix++) {
                                if (Tools.equal_b (w_s_n.s, (string) Tools.get_n (join_alias_my_a, ix))) {
                                    Tools.err_s = "find (same alias name) \"&" + w_s_n.s + "\"";
                                    step = STEP_ERROR;
                                    break;
                                }
                            }
                            Tools.add_v (join_alias_my_a, w_s_n.s);
                            join_table_s = Tools.trim_s (sx [1]);
                            // The other side of the join defaults to the first join alias
                            // recorded; a named other alias must already be in join_alias_my_a.
                            w_s_n.s = 2 >= Tools.count (sx) ? "" :
                                      SessionTools.alias_s (Tools.trim_s (sx [2]));
                            if (Tools.equal_b (w_s_n.s, "")) {
                                w_s_n.s = (string) Tools.get_n (join_alias_my_a, 0);
                            }
                            else {
                                for (ix = 0; ix < Tools.count (join_alias_my_a); ix++) {
                                    if (Tools.equal_b (w_s_n.s,
                                        (string) Tools.get_n (join_alias_my_a, ix))) {
                                        break;
                                    }
                                }
                                if (ix == Tools.count (join_alias_my_a)) {
                                    Tools.err_s = "not found (alias name) (&" + w_s_n.s + ") ";
                                    step = STEP_ERROR;
                                    break;
                                }
                            }
                            if (STEP_ERROR == step) {
                                break;
                            }
                            Tools.add_v (join_alias_other_a, w_s_n.s);
                            // The fourth part picks an index number, default "0", which must parse
                            // as a plus number no greater than 9. "*" or a COMMA join takes no key
                            // columns.
                            w_s_n.s = 3 >= Tools.count (sx) ? "0" :
                                      Tools.trim_s (sx [3]);
                            if (! (Tools.equal_b (w_s_n.s, "*") ||
                                Tools.equal_b (join_cmd_s, "COMMA"))) {
                                if (Tools.equal_b (w_s_n.s, "")) {
                                    w_s_n.s = "0";
                                }
                                ix = Tools.to_int (w_s_n.s, '+', 0, 0);
                                if (! Tools.return_b) {
                                    Tools.err_s = "bad (index not plus) index(" + w_s_n.s + ")";
                                    step = STEP_ERROR;
                                    break;
                                }
                                if (9 < ix) {
                                    Tools.err_s = "over (index) (" + w_s_n.s + ">9)";
                                    step = STEP_ERROR;
                                    break;
                                }
                                // index_a is read in groups of three: the first entry is compared
                                // with the index number, and the third is collected as a key
                                // column for both sides. At least one column must be found.
                                for (ix = 0; ix < Tools.count (SessionTools.sql_n.index_a); ix += 3) {
                                    if (Tools.equal_b (w_s_n.s,
                                        (string) Tools.get_n (SessionTools.sql_n.index_a, ix))) {
                                        Tools.add_v (join_key_my_a, Tools.get_n (SessionTools.sql_n.index_a, ix + 2));
                                        Tools.add_v (join_key_othor_a, Tools.get_n (SessionTools.sql_n.index_a, ix + 2));
                                    }
                                }
                                if (0 == Tools.count (join_key_my_a)) {
                                    Tools.err_s = "not found (index) (" + w_s_n.s + ")";
                                    step = STEP_ERROR;
                                    break;
                                }
                            }
                        }
                        step = STEP_NEXT;
                        break;
                    }
                // MINUS=%NAME and PLUS=%NAME store "-" or "+" for switch NAME, which '%'
                // conditions read later. After spaces are cut, the value must be '%' followed by
                // at least one character.
                case "MINUS":
                    {
                        if (! data_set_b (w_s_n, 2)) {
                            step = STEP_ERROR;
                            break;
                        }
                        SessionTools.space_cut_v (w_s_n);
                        if (2 > Tools.length (w_s_n.s) ||
                            '%' != Tools.get_c (w_s_n.s, 0)) {
                            step = STEP_ERROR;
                            break;
                        }
                        SessionTools.set_name_data_b (Tools.sw_a,
                                                      Tools.substring_s (w_s_n.s, 1), "-");
                        step = STEP_NEXT;
                        break;
                    }
                case "PLUS":
                    {
                        if (! data_set_b (w_s_n, 2)) {
                            step = STEP_ERROR;
                            break;
                        }
                        SessionTools.space_cut_v (w_s_n);
                        if (2 > Tools.length (w_s_n.s) ||
                            '%' != Tools.get_c (w_s_n.s, 0)) {
                            step = STEP_ERROR;
                            break;
                        }
                        SessionTools.set_name_data_b (Tools.sw_a, Tools.substring_s (w_s_n.s, 1), "+");
                        step = STEP_NEXT;
                        break;
                    }
                }
                // A break inside a case leaves only the switch, so errors are caught here. Any
                // other changed step, including the REPEAT and COPY jumps, restarts the loop at
                // that step.
                if (STEP_ERROR <= step) {
                    break;
                }
                if (STEP_COMMAND != step) {
                    continue;
                }
                // WORK, CONTROL and unknown commands need PROGRAM= first; before it such lines are
                // passed over.
                if (Tools.equal_b (program_s, "")) {
                    step = STEP_NEXT;
                    continue;
                }
                switch (cmd_s) {
                // WORK= creates a new item in work_a and parses it like a data line. The saved
                // sw_data is restored at the end of STEP_DATA_END.
                case "WORK":
                    {
                        sw_data_save = sw_data;
                        sw_data = SW_WORK;
                        Tools.add_v (work_a, w_data_n = new ii_data_l (Tools));
                        step = STEP_DATA_MARK;
                        break;
                    }
                // CONTROL= takes a comma list up to the first tab, and blank entries are skipped.
                // Each name must be in CONTROL_SX and sets its CONTROL_IX flag to 1.
                case "CONTROL":
                    {
                        SessionTools.edit_b (Tools.prog_s_n, Tools.prog_s_n.s);
                        Tools.prog_word_b (w_s_n, "\t");
                        sx = Tools.split_sx (Tools.upper_s (w_s_n.s), ',');
                        for (ix = 0; ix < Tools.count (sx); ix++) {
                            if (Tools.equal_b (Tools.trim_s (sx [ix]), "")) {
                                continue;
                            }
                            if (-1 == (control_no = Tools.index (CONTROL_SX,
                                Tools.trim_s (sx [ix])))) {
                                Tools.err_s = "bad (control) (" +
                                              Tools.trim_s (sx [ix]) + ")";
                                step = STEP_ERROR;
                                break;
                            }
                            CONTROL_IX [control_no] = 1;
                            // The SQL controls also need a menu check. DBO and D set sel_s to
                            // "DBO", OUT and O set "OUT", LOGIN sets "LOGIN", and TEST sets
                            // sel_test_s.
                            if (Tools.equal_b (control_no, C_SQL_DBO, C_SQL_D, C_SQL_OUT,
                                               C_SQL_O, C_SQL_LOGIN, C_SQL_TEST)) {
                                if (! SessionTools.menu_check_b ("CONTROL=" +
                                    Tools.trim_s (sx [ix]))) {
                                    step = STEP_ERROR;
                                    break;
                                }
                                if (Tools.equal_b (control_no, C_SQL_DBO, C_SQL_D)) {
                                    sel_s = "DBO";
                                }
                                else if (Tools.equal_b (control_no, C_SQL_OUT, C_SQL_O)) {
                                    sel_s = "OUT";
                                }
                                else if (C_SQL_LOGIN == control_no) {
                                    sel_s = "LOGIN";
                                }
                                else if (C_SQL_TEST == control_no) {
                                    sel_test_s = "TEST";
                                }
                            }
                        }
                        if (STEP_ERROR != step) {
                            step = STEP_NEXT;
                        }
                        break;
                    }
                }
                if (STEP_COMMAND > step) {
                    continue;
                }
                if (STEP_ERROR <= step) {
                    break;
                }
            }
            // An empty command, or one starting with a NUL character, is passed over; any other
            // unmatched command is reported as bad.
            if (STEP_BAD_COMMAND >= step) {
                if (Tools.equal_b (cmd_s, "") ||
                    (0 < Tools.length (cmd_s) && 0 == Tools.get_c (cmd_s, 0))) {
                    step = STEP_NEXT;
                    continue;
                }
                Tools.err_s = "bad (command) (" + cmd_s + ")";
                step = STEP_ERROR;
                break;
            }
            // A data line may start with an optional "{marks,alias,filler,colour}" group, which is
            // read up to '}' and edited before being split.
            if (STEP_DATA_MARK >= step) {
                SessionTools.edit_b (Tools.prog_s_n, Tools.prog_s_n.s);
                if (! Tools.prog_left_b ("{")) {
                    sx = Tools.split_sx ("", ',');
                    step = STEP_DATA_NAME;
                    continue;
                }
                if (! Tools.prog_word_b (w_s_n, "}")) {
                    step = STEP_ERROR;
                    break;
                }
                if (! SessionTools.edit_b (w_s_n, w_s_n.s)) {
                    step = STEP_ERROR;
                    break;
                }
                sx = Tools.split_sx (w_s_n.s, ',');
            }
            if (STEP_DATA_NAME >= step) {
                w_s_n.s = Tools.replace_s (Tools.upper_s (Tools.trim_s (sx [0])), " ", "");
                if (! Tools.equal_b (Tools.trim_s (sx [0]), "")) {
                    // Each mark character may fill its slot once. K or * fills mark1_c; O, N, /, !
                    // or # fills mark2_c, and O also sets colour "L"; G fills mark4_s; a digit 1-9
                    // fills mark5.
                    for (ix = 0; ix < Tools.length (w_s_n.s); ix++) {
                        if (Tools.equal_b (Tools.get_c (w_s_n.s, ix), 'K', '*')) {
                            if (' ' == w_data_n.mark1_c) {
                                w_data_n.mark1_c = Tools.get_c (w_s_n.s, ix);
                            }
                            else {
                                step = STEP_ERROR_MARK;
                                break;
                            }
                        }
                        else
                          if (Tools.equal_b (Tools.get_c (w_s_n.s, ix), 'O', 'N', '/', '!',
                                             '#')) {
                            if (' ' == w_data_n.mark2_c) {
                                w_data_n.mark2_c = Tools.get_c (w_s_n.s, ix);
                                if ('O' == Tools.get_c (w_s_n.s, ix)) {
                                    w_data_n.org_color_v ("L", Tools);
                                }
                            }
                            else {
                                step = STEP_ERROR_MARK;
                                break;
                            }
                        }
                        else
                          if ('=' == Tools.get_c (w_s_n.s, ix)) {
                            // mark3_s is built as a comparison: '<', L, I, E, A, C or D only as
                            // its first character; '>' after nothing or '<'; '=' after nothing,
                            // '<' or '>'. So "K<>2" gives K, "<>" and 2, while "=>" is a mark
                            // error.
                            if (Tools.equal_b (w_data_n.mark3_s, "", "<",
                                               ">")) {
                                w_data_n.mark3_s += Tools.get_c (w_s_n.s, ix);
                            }
                            else {
                                step = STEP_ERROR_MARK;
                                break;
                            }
                        }
                        else
                          if ('>' == Tools.get_c (w_s_n.s, ix)) {
                            if (Tools.equal_b (w_data_n.mark3_s, "", "<")) {
                                w_data_n.mark3_s += Tools.get_c (w_s_n.s, ix);
                            }
                            else {
                                step = STEP_ERROR_MARK;
                                break;
                            }
                        }
                        else
                          if (Tools.equal_b (Tools.get_c (w_s_n.s, ix), '<', 'L', 'I', 'E', 'A', 'C', 'D')) {
                            if (Tools.equal_b (w_data_n.mark3_s, "")) {
                                w_data_n.mark3_s += Tools.get_c (w_s_n.s, ix);
                            }
                            else {
                                step = STEP_ERROR_MARK;
                                break;
                            }
                        }
                        else
                          if ('G' == Tools.get_c (w_s_n.s, ix)) {
                            if (Tools.equal_b (w_data_n.mark4_s, "")) {
                                w_data_n.mark4_s += Tools.get_c (w_s_n.s, ix);
                            }
                            else {
                                step = STEP_ERROR_MARK;
                                break;
                            }
                        }
                        else
                          if ('1' <= Tools.get_c (w_s_n.s, ix) &&
                              '9' >= Tools.get_c (w_s_n.s, ix)) {
                            if (0 == w_data_n.mark5) {
                                w_data_n.mark5 = Tools.to_int (
                                    Tools.get_c (w_s_n.s, ix));
                            }
                            else {
                                step = STEP_ERROR_MARK;
                                break;
                            }
                        }
                        else {
                            step = STEP_ERROR_MARK;
                            break;
                        }
                    }
                }
                if (STEP_ERROR_MARK == step) {
                    break;
                }
                // The second to fourth parts give the alias, a filler count (numeric and not below
                // 1, else a filler error) and a colour.
                if (1 < Tools.count (sx) &&
                    ! Tools.equal_b (Tools.trim_s (sx [1]), "")) {
                    w_data_n.alias_s = Tools.trim_s (sx [1]);
                }
                if (2 < Tools.count (sx) &&
                    ! Tools.equal_b (Tools.trim_s (sx [2]), "")) {
                    w_data_n.filler = Tools.to_int (Tools.trim_s (sx [2]), '+', 0, 1);
                    if (! Tools.return_b) {
                        step = STEP_ERROR_FILLER;
                        break;
                    }
                }
                if (3 < Tools.count (sx) &&
                    ! Tools.equal_b (Tools.trim_s (sx [3]), "")) {
                    w_data_n.org_color_v (Tools.trim_s (sx [3]), Tools);
                }
                // The data name runs up to the next '{'. When no '{' follows, the rest of the line
                // becomes the name and the cursor moves to its end.
                if (! Tools.prog_word_b (w_s_n, "{") &&
                    Tools.length (Tools.prog_s_n.s) > Tools.prog_n.i) {
                    w_s_n.s = Tools.substring_s (Tools.prog_s_n.s,
                                                 Tools.prog_n.i);
                    Tools.prog_n.i = Tools.length (Tools.prog_s_n.s);
                }
                w_s_n.s = Tools.upper_s (w_s_n.s);
                int sw_not_first = 0;
                // A name may not start with a digit and may not contain '-' anywhere, so "1AB"
                // fails at position 1 and "A-B" at position 2.
                for (int char_no = 0; char_no < Tools.length (w_s_n.s); char_no++) {
                    if (0 == sw_not_first && ('0' <= Tools.get_c (w_s_n.s, char_no) &&
                        '9' >= Tools.get_c (w_s_n.s, char_no)) || '-' == Tools.get_c (
                          w_s_n.s, char_no)) {
                        Tools.err_s = "bad (data name) [" + (char_no + 1) + "]='" +
                                      Tools.get_c (w_s_n.s, char_no) + "'";
                        step = STEP_ERROR;
                        break;
                    }
                    sw_not_first = 1;
                }
                if (STEP_ERROR == step) {
                    break;
                }
                // These leading characters are refused in data names.
                if (Tools.starts_with_b (w_s_n.s, "_") ||
                    Tools.starts_with_b (w_s_n.s, "#") ||
                    Tools.starts_with_b (w_s_n.s, "&") ||
                    Tools.starts_with_b (w_s_n.s, "@") ||
                    Tools.starts_with_b (w_s_n.s, "!") ||
                    Tools.starts_with_b (w_s_n.s, "^")) {
                    Tools.err_s = "bad (data name _..,#..,&..,@..,!..,^..) (" + w_s_n.s + ") ";
                    step = STEP_ERROR;
                    break;
                }
                // A '$' name reuses an existing definition, copying its data and type from
                // set_data_data_s and set_data_type_c. This is allowed for DATA under PROGRAM=NOT
                // and for every other command. A failed lookup is a name error when more than one
                // program is listed; a successful one adds SET{name=$name}; to the BEGIN item's
                // section1_s.
                if (Tools.starts_with_b (w_s_n.s, "$")) {
                    w_s_n.s = Tools.trim_s (Tools.substring_s (w_s_n.s, 1));
                    if (Tools.equal_b (program_s, "NOT") &&
                        Tools.equal_b (cmd_s, "DATA") ||
                        ! Tools.equal_b (cmd_s, "DATA")) {
                        bool sw_old = set_old_data_data_b (w_s_n.s);
                        w_data_n.data_s = set_data_data_s;
                        type_n.c = set_data_type_c;
                        if (! sw_old) {
                            if (1 < Tools.count (SessionTools.program_list_n.a)) {
                                step = STEP_ERROR_NAME;
                                break;
                            }
                        }
                        else {
                            ii_data_l begin_data_n = (ii_data_l) Tools.get_n (OtherItems,
                                                                              BEGIN);
                            begin_data_n.section1_s =
                                begin_data_n.section1_s + "SET{" + w_s_n.s + "=$" + w_s_n.s + "};";
                        }
                    }
                    else {
                        step = STEP_ERROR_NAME;
                        break;
                    }
                }
                if (Tools.equal_b (w_s_n.s, "")) {
                    Tools.err_s = "data name is null";
                    step = STEP_ERROR;
                    break;
                }
                // find_name_b rejects a name that is already defined.
                if (find_name_b (w_s_n.s)) {
                    Tools.err_s = "same (data name) \"" + w_s_n.s + "\"";
                    step = STEP_ERROR;
                    break;
                }
                w_data_n.name_s = w_s_n.s;
                // The title defaults to the dotted name after its first '_'. Without a '_', index
                // gives -1, so the whole dotted name is kept. Trailing text on the line replaces
                // the title in STEP_DATA_END.
                name_dot_s = Tools.dot_string_s (w_data_n.name_s);
                ix = Tools.index (name_dot_s, '_');
                w_data_n.title_s = Tools.substring_s (name_dot_s, ix + 1);
                // The next brace group is "{length1,length2,type1,type2}". Entries starting with
                // '$' are replaced by that data's value before parsing, and an unknown name is an
                // error.
                if (! Tools.prog_word_b (w_s_n, "}")) {
                    step = STEP_ERROR;
                    break;
                }
                if (! SessionTools.edit_b (w_s_n, w_s_n.s)) {
                    step = STEP_ERROR;
                    break;
                }
                sx = Tools.split_sx (w_s_n.s, ',');
                for (ix = 0; Tools.count (sx) > ix; ix++) {
                    w_s_n.s = Tools.trim_s (sx [ix]);
                    if (! Tools.equal_b (w_s_n.s, "") &&
                        '$' == Tools.get_c (w_s_n.s, 0)) {
                        ResultBox value_n = new ResultBox ();
                        bool sw_found = get_data_b (value_n, dummy_n, w_s_n.s);
                        sx [ix] = value_n.s;
                        if (! sw_found) {
                            step = STEP_ERROR;
                            break;
                        }
                    }
                }
                if (STEP_ERROR == step) {
                    break;
                }
                // Both lengths go through to_int, which reports failure through Tools.return_b;
                // length2 is optional.
                w_data_n.length1 = Tools.to_int (Tools.trim_s (sx [0]), '+', 0, 1);
                if (! Tools.return_b) {
                    step = STEP_ERROR;
                    break;
                }
                if (1 < Tools.count (sx)) {
                    w_data_n.length2 = Tools.to_int (Tools.trim_s (sx [1]), '+', 0, 1);
                    if (! Tools.return_b) {
                        step = STEP_ERROR;
                        break;
                    }
                }
                // An empty type1 becomes a single space. A type1 longer than one character may not
                // contain +, -, D, F, T or E, so those kinds exist only as single characters.
                if (2 < Tools.count (sx)) {
                    w_data_n.type1_s = ! Tools.equal_b (Tools.trim_s (sx [2]), "") ?
                                       Tools.trim_s (sx [2]) : " ";
                    if (1 < Tools.length (w_data_n.type1_s)) {
                        if (-1 != Tools.index (w_data_n.type1_s, '+')) {
                            step = STEP_ERROR_TYPE1;
                            break;
                        }
                        if (-1 != Tools.index (w_data_n.type1_s, '-')) {
                            step = STEP_ERROR_TYPE1;
                            break;
                        }
                        if (-1 != Tools.index (w_data_n.type1_s, 'D')) {
                            step = STEP_ERROR_TYPE1;
                            break;
                        }
                        if (-1 != Tools.index (w_data_n.type1_s, 'F')) {
                            step = STEP_ERROR_TYPE1;
                            break;
                        }
                        if (-1 != Tools.index (w_data_n.type1_s, 'T')) {
                            step = STEP_ERROR_TYPE1;
                            break;
                        }
                        if (-1 != Tools.index (w_data_n.type1_s, 'E')) {
                            step = STEP_ERROR_TYPE1;
                            break;
                        }
                    }
                }
                // type2 is checked against type1: signed numeric types ('+' or '-') take C, Z or
                // E, and all others take I, L, K, X, *, # or R.
                if (3 < Tools.count (sx)) {
                    w_s_n.s = Tools.upper_s (Tools.trim_s (sx [3]));
                    if (! Tools.equal_b (w_s_n.s, "")) {
                        if (Tools.equal_b (w_data_n.type1_s, "+", "-")) {
                            if (Tools.equal_b (w_s_n.s, "C", "Z", "E")) {
                                w_data_n.type2_c = Tools.get_c (w_s_n.s, 0);
                            }
                            else {
                                step = STEP_ERROR_TYPE2;
                                break;
                            }
                        }
                        else
                          if (Tools.equal_b (w_s_n.s, "I", "L", "K", "X", "*",
                                             "#", "R")) {
                            w_data_n.type2_c = Tools.get_c (w_s_n.s, 0);
                        }
                        else {
                            step = STEP_ERROR_TYPE2;
                            break;
                        }
                    }
                }
                // mark5 widens length1, and length0 becomes the display width. A zero length skips
                // the width rules and goes straight to the check groups.
                w_data_n.length1 += w_data_n.mark5;
                w_data_n.length0 = w_data_n.length1;
                if (0 == w_data_n.length0) {
                    step = STEP_DATA_CHECK;
                    continue;
                }
                // Widths above 80 are cut to 80 unless mark2_c is 'N'. The numeric additions come
                // after this cut, so a numeric field can end up wider than 80.
                if ('N' != w_data_n.mark2_c && 80 < w_data_n.length1) {
                    w_data_n.length0 = 80;
                }
                // Numeric width adds one for a '-' sign and one when there are decimals. It adds
                // one separator per three integer digits unless type2 is C or E, and one more when
                // all digits are decimals. With type1 "-", length1 7 and length2 2: 7 + 1 + 1 + (7
                // - 1 - 2) / 3 = 10.
                switch (Tools.get_c (w_data_n.type1_s, 0)) {
                case '-':
                case '+':
                    {
                        if ('-' == Tools.get_c (w_data_n.type1_s, 0)) {
                            w_data_n.length0++;
                        }
                        if (0 < w_data_n.length2) {
                            w_data_n.length0 += 1;
                        }
                        if (! Tools.equal_b (w_data_n.type2_c, 'C', 'E')) {
                            w_data_n.length0 += (w_data_n.length1 - 1 -
                                                 w_data_n.length2) / 3;
                        }
                        if (w_data_n.length1 == w_data_n.length2) {
                            w_data_n.length0 += 1;
                        }
                        break;
                    }
                // Dates of 8 or 9 characters widen to 10.
                case 'D':
                    {
                        if (7 < w_data_n.length0 && 10 > w_data_n.length0) {
                            w_data_n.length0 = 10;
                        }
                        break;
                    }
                // E and T widths round up to fixed sizes: 8-9 to 10, 12-13 to 16, 14-16 to 19 and
                // 17-22 to 23. Other widths stay as they are.
                case 'E':
                case 'T':
                    {
                        if (7 < w_data_n.length0 && 10 > w_data_n.length0) {
                            w_data_n.length0 = 10;
                        }
                        if (11 < w_data_n.length0 && 14 > w_data_n.length0) {
                            w_data_n.length0 = 16;
                        }
                        else
                          if (13 < w_data_n.length0 && 17 > w_data_n.length0) {
                            w_data_n.length0 = 19;
                        }
                        else
                          if (16 < w_data_n.length0 && 23 > w_data_n.length0) {
                            w_data_n.length0 = 23;
                        }
                        break;
                    }
                }
            }
            // Up to six single-brace groups follow in fixed order: check_s, check2_s, message_s,
            // dictionary_check_s, dictionary_table_s and dictionary_left_s. A group opening with
            // "{{" starts the section instead, leaving the later fields unread. Otherwise the
            // cursor is put back after the first '{' and the field is read up to '}'.
            if (STEP_DATA_CHECK >= step) {
                if (Tools.prog_left_b ("{")) {
                    section_start = Tools.prog_n.i;
                    if (Tools.prog_left_b ("{")) {
                        step = STEP_SECTION_BEGIN;
                        continue;
                    }
                    Tools.prog_n.i = section_start;
                    if (! Tools.prog_word_b (w_s_n, "}")) {
                        step = STEP_ERROR;
                        break;
                    }
                    w_data_n.check_s = w_s_n.s;
                }
                if (Tools.prog_left_b ("{")) {
                    section_start = Tools.prog_n.i;
                    if (Tools.prog_left_b ("{")) {
                        step = STEP_SECTION_BEGIN;
                        continue;
                    }
                    Tools.prog_n.i = section_start;
                    if (! Tools.prog_word_b (w_s_n, "}")) {
                        step = STEP_ERROR;
                        break;
                    }
                    w_data_n.check2_s = w_s_n.s;
                }
                if (Tools.prog_left_b ("{")) {
                    section_start = Tools.prog_n.i;
                    if (Tools.prog_left_b ("{")) {
                        step = STEP_SECTION_BEGIN;
                        continue;
                    }
                    Tools.prog_n.i = section_start;
                    if (! Tools.prog_word_b (w_s_n, "}")) {
                        step = STEP_ERROR;
                        break;
                    }
                    w_data_n.message_s = w_s_n.s;
                }
                if (Tools.prog_left_b ("{")) {
                    section_start = Tools.prog_n.i;
                    if (Tools.prog_left_b ("{")) {
                        step = STEP_SECTION_BEGIN;
                        continue;
                    }
                    Tools.prog_n.i = section_start;
                    if (! Tools.prog_word_b (w_s_n, "}")) {
                        step = STEP_ERROR;
                        break;
                    }
                    w_data_n.dictionary_check_s = w_s_n.s;
                }
                if (Tools.prog_left_b ("{")) {
                    section_start = Tools.prog_n.i;
                    if (Tools.prog_left_b ("{")) {
                        step = STEP_SECTION_BEGIN;
                        continue;
                    }
                    Tools.prog_n.i = section_start;
                    if (! Tools.prog_word_b (w_s_n, "}")) {
                        step = STEP_ERROR;
                        break;
                    }
                    w_data_n.dictionary_table_s = w_s_n.s;
                }
                if (Tools.prog_left_b ("{")) {
                    section_start = Tools.prog_n.i;
                    if (Tools.prog_left_b ("{")) {
                        step = STEP_SECTION_BEGIN;
                        continue;
                    }
                    Tools.prog_n.i = section_start;
                    if (! Tools.prog_word_b (w_s_n, "}")) {
                        step = STEP_ERROR;
                        break;
                    }
                    w_data_n.dictionary_left_s = w_s_n.s;
                }
                // After the six groups, "{{" opens the section; otherwise the cursor is rewound
                // and the line ends with an optional title.
                section_start = Tools.prog_n.i;
                if (Tools.prog_left_b ("{") && Tools.prog_left_b ("{")) {
                    step = STEP_SECTION_BEGIN;
                }
                else {
                    Tools.prog_n.i = section_start;
                    step = STEP_DATA_END;
                }
                continue;
            }
            // STEP_SECTION_BEGIN marks the text just after "{{", and STEP_SECTION reads up to each
            // '}' until a second '}' follows, so single braces may appear inside. For "{{A}B}}",
            // the first read stops after "A}", and 'B' is not '}'. The second read stops after
            // "B}", the next '}' closes, and section1_s becomes "A}B".
            if (STEP_SECTION_BEGIN >= step) {
                section_start = Tools.prog_n.i;
            }
            if (STEP_SECTION >= step) {
                if (! Tools.prog_word_b (w_s_n, "}")) {
                    step = STEP_ERROR;
                    break;
                }
                section_end = Tools.prog_n.i;
                if (! Tools.prog_left_b ("}")) {
                    step = STEP_SECTION;
                    continue;
                }
                w_data_n.section1_s = Tools.trim_s (Tools.substring_s (Tools.prog_s_n.s, section_start, section_end - section_start - 1));
            }
            // Any text left on the line becomes the title.
            if (STEP_DATA_END >= step) {
                if (Tools.length (Tools.prog_s_n.s) >
                    Tools.prog_n.i) {
                    w_data_n.title_s = Tools.
                                       substring_s (Tools.prog_s_n.s,
                                                    Tools.prog_n.i);
                }
                // Names starting with "Z_" default to mark '*' and, when no second mark was given,
                // to 'O'.
                if (' ' == w_data_n.mark1_c &&
                    Tools.starts_with_b (name_dot_s, "Z_")) {
                    w_data_n.mark1_c = '*';
                    if (' ' == w_data_n.mark2_c) {
                        w_data_n.mark2_c = 'O';
                    }
                }
                // Key-marked items other than WORK add their dotted name, comma-separated, to
                // program_name_key_s, and a DATA key also records the last index of data_a. Plain
                // DATA items go to program_name_data_s and turn a CONTROL_IX[C_3] value of 2 back
                // to 0.
                if ('K' == w_data_n.mark1_c && ! Tools.equal_b (cmd_s, "WORK")) {
                    if (Tools.equal_b (cmd_s, "DATA")) {
                        data_key_cnt = Tools.count (data_a)
                                       - 1;
                    }
                    program_name_key_s += program_name_key_sep_s + name_dot_s;
                    program_name_key_sep_s = ",";
                }
                else
                  if (' ' == w_data_n.mark1_c &&
                      Tools.equal_b (cmd_s, "DATA")) {
                    program_name_data_s += program_name_data_sep_s + name_dot_s;
                    program_name_data_sep_s = ",";
                    if (CONTROL_IX [C_3] == 2) {
                        CONTROL_IX [C_3] = 0;
                    }
                }
                // Each DATA item is listed both by name and by its aliased SQL column name,
                // comma-separated.
                if (Tools.equal_b (cmd_s, "DATA")) {
                    data_all_s += (! Tools.equal_b (data_all_s, "") ?
                                   "," : "") + w_data_n.name_s;
                    data_all_sql_s += (! Tools.equal_b (data_all_sql_s, "") ?
                                       "," : "") + SessionTools.set_alias_column_name_s (w_data_n.name_s);
                }
                // Items whose mark2_c is blank, '/', '!' or '#' extend the input range by
                // recording the last index of data_a or set_a.
                if (Tools.equal_b (w_data_n.mark2_c, ' ', '/', '!', '#')) {
                    if (Tools.equal_b (cmd_s, "DATA")) {
                        data_input_end_cnt = Tools.count (data_a) - 1;
                    }
                    else if (Tools.equal_b (cmd_s, "SET")) {
                        set_input_end_cnt =
                            Tools.count (
                                set_a) - 1;
                    }
                }
                int sw_clear = 0;
                ResultBox alias1_n = new ResultBox ();
                ResultBox alias2_n = new ResultBox ();
                ResultBox alias3_n = new ResultBox ();
                ResultBox alias4_n = new ResultBox ();
                // alias_s returns the item's alias in Tools.x_s and fills the .i values of four
                // result boxes; those flags decide which check and section texts are dropped
                // below.
                Tools.x_s = SessionTools.alias_s (alias1_n, alias2_n, alias3_n, alias4_n, w_data_n);
                ResultBox dictionary_table_n = new ResultBox ();
                ResultBox table_n = new ResultBox ();
                ResultBox alias_table_n = new ResultBox ();
                ResultBox alias_dummy_n = new ResultBox ();
                // For dictionary checks of kind SECTION1, SECTION2, SELECT… or LISTBOX…, the
                // edited dictionary table is compared with the edited main table.
                if (Tools.equal_b (w_data_n.dictionary_check_s, "SECTION1", "SECTION2") ||
                    Tools.starts_with_b (w_data_n.dictionary_check_s, "SELECT") ||
                    Tools.starts_with_b (w_data_n.dictionary_check_s, "LISTBOX")) {
                    SessionTools.edit_b (dictionary_table_n, w_data_n.dictionary_table_s);
                    SessionTools.edit_b (table_n, table_s);
                    // The condition reads as (same table and C_SAME unset) or alias4 flag zero.
                    // Either way, section1_s is cleared here, and check2_s and check_s are cleared
                    // through sw_clear.
                    if (Tools.equal_b (dictionary_table_n.s, table_n.s) &&
                        CONTROL_IX [C_SAME] == 0 ||
                        0 == alias4_n.i) {
                        sw_clear = 9;
                        w_data_n.section1_s = "";
                    }
                    else if (get_data_b (alias_table_n, alias_dummy_n, "&" + Tools.x_s + ".TABLE")) {
                        SessionTools.edit_b (table_n, alias_table_n.s);
                        if (! Tools.equal_b (dictionary_table_n.s, table_n.s)) {
                            Tools.err_s =
                                "not equal (table name) (&" + Tools.x_s +
                                ")!='" + Tools.dot_string_s (dictionary_table_n.s) + "'";
                            step = STEP_ERROR;
                            break;
                        }
                        // When alias flag 1 or 3 is set or mark2_c is O or N, SELECT and LISTBOX
                        // checks and O/N items lose section1_s. A SECTION2 check whose section
                        // starts "SQL_SET{" instead loses only the text inside its first braces.
                        if (0 != alias3_n.i || 0 != alias1_n.i || Tools.equal_b (w_data_n.mark2_c, 'O', 'N')) {
                            if (Tools.starts_with_b (w_data_n.dictionary_check_s, "SELECT") || Tools.starts_with_b (w_data_n.dictionary_check_s, "LISTBOX")
                            || Tools.equal_b (w_data_n.mark2_c, 'O', 'N'))
                                w_data_n.section1_s = "";
                            else if (Tools.equal_b (w_data_n.dictionary_check_s, "SECTION2")
                              && Tools.starts_with_b (w_data_n.section1_s, "SQL_SET{")) {
                                // For example, "SQL_SET{A,B}X" keeps its first 8 characters plus
                                // the text from the '}' onward, giving "SQL_SET{}X".
                                if (7 < (pos = Tools.index (w_data_n.section1_s, '}')))
                                    w_data_n.section1_s = Tools.substring_s (
                                        w_data_n.section1_s, 0, 8) + Tools.substring_s (
                                        w_data_n.section1_s, pos);
                            }
                        }
                    }
                }
                else {
                    // Without a dictionary check, a check2_s beginning "SELECT " is dropped, and
                    // alias flag 2 drops check2_s, check_s and section1_s.
                    if (Tools.starts_with_b (Tools.trim_s (Tools.upper_s (w_data_n.check2_s)),
                                             "SELECT ")) {
                        w_data_n.check2_s = "";
                    }
                    if (0 != alias2_n.i) {
                        w_data_n.check2_s = "";
                        w_data_n.check_s = "";
                        w_data_n.section1_s = "";
                    }
                }
                if (sw_clear == 9) {
                    w_data_n.section1_s = "";
                    w_data_n.check2_s = "";
                    w_data_n.check_s = "";
                }
                // WORK parsing ends here, so the section mode saved by WORK= is restored.
                if (Tools.equal_b (cmd_s, "WORK")) {
                    sw_data = sw_data_save;
                }
            }
            // Passed, skipped and fully parsed lines all move on by one triple.
            if (STEP_NEXT >= step) {
                program_cnt += 3;
            }
            // After each advance, a COPY range whose end has been reached returns to its saved
            // line. Step stays STEP_COPY_END, so nested copies ending at the same line unwind one
            // per pass before reading resumes.
            if (STEP_COPY_END >= step) {
                if (Tools.count (copy_end_a) > 0 &&
                    (int) Tools.get_n (copy_end_a, Tools.count (copy_end_a) - 1) <= program_cnt) {
                    program_cnt = (int) Tools.get_n (copy_save_a, Tools.count (copy_save_a) - 1);
                    Tools.remove_v (copy_end_a, Tools.count (copy_end_a) - 1);
                    Tools.remove_v (copy_save_a, Tools.count (copy_save_a) - 1);
                    step = STEP_COPY_END;
                }
                else {
                    step = STEP_LINE;
                }
            }
            else if (STEP_REPEAT >= step) {
                // A loop jump does not advance past the closing line: the counter rises, and
                // reading restarts at the line after the loop's opener.
                repeat_cnt++;
                program_cnt = repeat_start;
                step = STEP_LINE;
            }
            else if (STEP_REPEAT0 >= step) {
                repeat0_cnt++;
                program_cnt = repeat0_start;
                step = STEP_LINE;
            }
            else if (STEP_REPEAT2 >= step) {
                repeat2_cnt++;
                program_cnt = repeat2_start;
                step = STEP_LINE;
            }
            else if (STEP_END >= step) {
                // At program end, loops still running are resumed innermost first, so a loop with
                // no closing line repeats up to the end of the program. Parsing succeeds only when
                // no loop is left.
                if (repeat2_cnt < repeat2_max) {
                    step = STEP_REPEAT2;
                }
                else if (repeat_cnt < repeat_max) {
                    step = STEP_REPEAT;
                }
                else if (repeat0_cnt < repeat0_max) {
                    step = STEP_REPEAT0;
                }
                else {
                    return true;
                }
            }
        }
        // Errors that need the offending text build their message here from w_s_n or the sx part
        // that failed; the others set Tools.err_s where they occurred.
        if (STEP_ERROR_NAME == step) {
            Tools.err_s = "bad name \"" + w_s_n.s + "\"";
        }
        else if (STEP_ERROR_TYPE1 == step) {
            Tools.err_s = "bad type1 \"" + Tools.trim_s (sx [2]) + "\"";
        }
        else if (STEP_ERROR_TYPE2 == step) {
            Tools.err_s = "bad type2 \"" + Tools.trim_s (sx [3]) + "\"";
        }
        else if (STEP_ERROR_MARK == step) {
            Tools.err_s = "bad mark \"" + Tools.get_c (sx [0], ix) + "\"";
        }
        else if (STEP_ERROR_FILLER == step) {
            Tools.err_s = "not numeric or < 1 filler \"" + Tools.trim_s (sx [2]) + "\"";
        }
        // Tools.err2_s locates the error with the program name picked by file number, the sequence
        // padded to six digits and the expanded line; seq "12" shows as "[000012]".
        if (STEP_ERROR <= step) {
            if (Tools.equal_b (file_no_s, "")) {
                Tools.err2_s = "";
            }
            else {
                // File number 0 is reported under index 9, and a number beyond program_name_a
                // gives an empty program name.
                ix = Tools.to_int (file_no_s);
                if (0 == ix) {
                    ix = 9;
                }
                Tools.err2_s = (Tools.count (Tools.program_name_a) <= ix ? "" :
                                (string) Tools.get_n (Tools.program_name_a, ix)) +
                                " [" + Tools.pad_start_s (seq_s, 6, '0') + "] " + Tools.prog_s_n.s;
            }
            Tools.err3_s = "";
            // The session is flagged to abort before false is returned.
            SessionTools.sw_err = Tools.SW_ABORT;
            return false;
        }
        return false;
    }
}
