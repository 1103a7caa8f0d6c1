/*
 * Drives a form-based record program: it registers the base table, runs the BEGIN section, and
 * then puts the cursor in DATA or SET mode. It runs the SQL select into sql0_a and lays the rows
 * out page by page on the form, with horizontal and vertical scrolling. It also performs add,
 * change and cancel updates inside transactions that are wrapped by the STOP_BEFORE and STOP_AFTER
 * sections. The methods share cursor state (now_kind_s, now_cnt, now_a, line, column) and paging
 * state (record_start_cnt, page_now, line_now, sql_cnt_ix). They also share sw_tran and sw_msg.
 * run_sql_b must fill sql0_a and the record and column counts before form_data_b or scroll_y_v
 * read them.
 */
using System.Collections;
using System.Windows.Forms;
using System.Web.UI.WebControls;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using Oracle.DataAccess.Client;
using System.Drawing;

public partial class ii_program_l {
    /// <summary>
    /// Registers the base table as the first join entry. An alias beginning with "S" is rejected,
    /// with err_s set and false returned, and an empty alias becomes "X1". The five join lists are
    /// appended together, so one index refers to the same join in each; the base table gets an
    /// empty "other" alias and a plain FROM clause. It also fails when sql_n.set_table returns
    /// nonzero.
    /// </summary>
    private bool set_table_b() {
        if (z_n.starts_with_b(table_alias_s, "S")) {
            z_n.err_s = "bad (alias name S..) (" + table_alias_s + ")";
            return false;
        }
        if (z_n.equal_b(table_alias_s, "")) {
            table_alias_s = "X1";
        }
        z_n.add_v(join_alias_my_a, table_alias_s);
        z_n.add_v(join_alias_other_a, "");
        z_n.add_v(join_a, "FROM " + table_s + " " + table_alias_s);
        z_n.add_v(keep_alias_a, table_alias_s);
        z_n.add_v(keep_table_a, table_s);
        if (z_mt_n.sql_n.set_table(table_a, "&" + table_alias_s, z_mt_n.edit_s(table_s), z_n.inp_out_s, 0) != 0) {
            return false;
        }
        // A first returned value of "0" makes the program set Z_CANCEL_WHERE to "-" in sw_a.
        if (z_n.equal_b(z_mt_n.sql_n.z_value_sx[0], "0")) {
            z_mt_n.set_name_data_b(z_n.sw_a, "Z_CANCEL_WHERE", "-");
        }
        return true;
    }

    /// <summary>
    /// Fits the form to a needed height i_ii. When CONTROL_IX[C_HIGH] is 0, a height that fits the
    /// desktop becomes form_y_max and the method returns with resizing flagged and no scrolling. A
    /// taller height is clamped to the desktop height, and vertical scrolling is also enabled. For
    /// example, desktop 40 and i_ii 60 give form_y_max 40 and sw_y_scroll 1. When C_HIGH is
    /// nonzero, only scrolling is enabled.
    /// </summary>
    private void form_high_v(int i_ii) {
        if (CONTROL_IX[C_HIGH] == 0) {
            if (z_mt_n.form_y_desktop < i_ii) {
                form_y_max = z_mt_n.form_y_desktop;
                sw_resize_b = true;
            } else {
                form_y_max = i_ii;
                sw_resize_b = true;
                return;
            }
        }
        sw_y_scroll = 1;
    }

    /// <summary>
    /// Same rule as form_high_v for the width. When horizontal scrolling is enabled, form_right_max
    /// keeps the full width i_ii so the scroll range covers it.
    /// </summary>
    private void form_width_v(int i_ii) {
        if (CONTROL_IX[C_WIDTH] == 0) {
            if (z_mt_n.form_x_desktop < i_ii) {
                form_x_max = z_mt_n.form_x_desktop;
                sw_resize_b = true;
            } else {
                form_x_max = i_ii;
                sw_resize_b = true;
                return;
            }
        }
        sw_x_scroll = 1;
        form_right_max = i_ii;
    }

    private void form_display_v(int begin_ii, int end_ii, int line_ii) {
        i = 0;
        while (z_n.count(form_data_a) > i) {
            if (((ii_data_l)z_n.get_n(form_data_a, i)).line >= begin_ii && ((ii_data_l)z_n.get_n(form_data_a, i)).line <= end_ii) {
                display_v(((ii_data_l)z_n.get_n(form_data_a, i)).data_s, line_ii + ((ii_data_l)z_n.get_n(form_data_a, i)).line, ((ii_data_l)z_n.get_n(form_data_a, i)).column, z_n.form_length(((ii_data_l)z_n.get_n(form_data_a, i)).data_s), 'N');
            }
            i++;
        }
    }

    /// <summary>
    /// Runs the BEGIN section from begin_line, and a failure aborts the program. It returns early
    /// when sw_program is -2, or when sw_program is non-negative and differs from the program list
    /// count. Otherwise it enters DATA mode for program_c 'M' or program "NOT", and SET mode for
    /// the rest, then starts the key loop.
    /// </summary>
    public void begin2_v() {
        line = begin_line;
        if (section("BEGIN", BEGIN) != 0) {
            z_mt_n.sw_err = z_n.SW_ABORT;
            return;
        }
        if (z_n.sw_program == -2) {
            return;
        }
        if (0 <= z_n.sw_program && z_n.sw_program != z_n.count(z_mt_n.program_list_n.a)) {
            return;
        }
        if (z_mt_n.program_c == 'M' || z_n.equal_b(program_s, "NOT")) {
            begin_data_v();
            data_save_v("DATA");
        } else {
            if (set_start == 0) {
                // The first set entry is shown only when the set input starts at index 0.
                display_v(0, (ii_data_l)z_n.get_n(set_a, 0), "SET");
            }
            begin_set_b(1);
        }
        // Keys.None starts the loop without a key. It is passed only when C_BEGIN_ENTER is 0 and
        // the program is "NOT", or the list holds one program, or set_input_end_cnt is not -1. In
        // every other case an Enter key is passed.
        main_v(CONTROL_IX[C_BEGIN_ENTER] == 0 && (z_n.equal_b(program_s, "NOT") || z_n.count(z_mt_n.program_list_n.a) == 1 || set_input_end_cnt != -1) ? Keys.None : Keys.Enter, false, 0);
    }

    private void begin_data_v() {
        now_kind_s = "DATA";
        now_cnt = data_start;
        keyboard_start_cnt = -1;
        now_a = data_a;
        line = line_offset + (0 >= line_start ? 0 : line_start - 1);
        column = column_offset;
    }

    /// <summary>
    /// Puts the cursor on the set list at start_ii. It also snapshots the set values so
    /// data_cancel_v("SET") can restore them.
    /// </summary>
    private void begin_set_b(int start_ii) {
        now_kind_s = "SET";
        now_cnt = start_ii;
        keyboard_start_cnt = -1;
        now_a = set_a;
        keyboard_cnt = set_input_start;
        line = column = 0;
        data_save_v("SET");
    }

    /// <summary>
    /// Builds an UPDATE for the current key. CHANGE and ADD put the data columns (mode ' ') into
    /// SET, while CANCEL puts in only the z_update_s columns. The WHERE clause joins the key
    /// columns ('K') with AND. A CHANGE that yields no data columns sets sw_msg to txt_ng_same and
    /// returns "", which program_change detects through sw_msg.
    /// </summary>
    private string update_s(string s_si) {
        string data_s = "";
        if (!z_n.equal_b(s_si, "CANCEL")) {
            data_s = sql_data_all_s(",", ' ', 1, s_si);
        }
        if (z_n.equal_b(s_si, "CHANGE") && z_n.equal_b(data_s, "")) {
            sw_msg = z_mt_n.txt_ng_same;
            return "";
        }
        return "UPDATE " + table_edit_s + " SET " + (!z_n.equal_b(s_si, "CANCEL") ? data_s + program_name_data_sep_s : "") + z_mt_n.z_update_s(s_si, "", "") + " WHERE " + sql_data_all_s(" AND ", 'K', 1, "");
    }

    /// <summary>
    /// Applies a change to the current row. For INPUT with sw_ii 0 it first checks each editable
    /// item (mark1_c ' ') against the freshly selected row in sql_a, both walked from index 1. A
    /// mismatch gives txt_ng_data and result 1.
    /// </summary>
    private int program_change(int sw_ii) {
        int index, sql_index;
        int result = 0;
        if (z_n.equal_b(program_s, "INPUT") && sw_ii == 0) {
            index = 1;
            sql_index = 1;
            for (; index < z_n.count(data_a); index++) {
                if (((ii_data_l)z_n.get_n(data_a, index)).mark1_c == ' ') {
                    if (!((ii_data_l)z_n.get_n(data_a, index)).compare_save_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, sql_index++), z_n)) {
                        sw_msg = z_mt_n.txt_ng_data;
                        return 1;
                    }
                }
            }
        }
        // -1 is a sentinel, so any message update_s sets shows that no SQL was built. With sw_ii 0
        // that returns 1. Otherwise the UPDATE is skipped and result stays 0, so txt_ok_3 is
        // reported.
        sw_msg = -1;
        string sql_s = update_s("CHANGE");
        if (sw_msg != -1) {
            if (sw_ii == 0) {
                return 1;
            }
        } else {
            result = z_mt_n.sql_n.sql_usr(sql_s, z_n.inp_out_s);
        }
        if (result == 0) {
            sw_msg = z_mt_n.txt_ok_3;
        } else {
            sw_msg = z_mt_n.txt_ng_xxxx;
        }
        return result;
    }

    /// <summary>
    /// Runs the CANCEL update and reports txt_ok_1 on a zero result, txt_ng_xxxx otherwise. The
    /// result is returned as is.
    /// </summary>
    private int program_cancel() {
        int result = z_mt_n.sql_n.sql_usr(update_s("CANCEL"), z_n.inp_out_s);
        if (result == 0) {
            sw_msg = z_mt_n.txt_ok_1;
        } else {
            sw_msg = z_mt_n.txt_ng_xxxx;
        }
        return result;
    }

    /// <summary>
    /// db_record_cnt comes from the select just run in program_i. With no row, it inserts the key
    /// columns, data columns and z_insert columns, in matching name and value order. With a row
    /// present, it updates that row through update_s("ADD").
    /// </summary>
    private int program_add_v() {
        int result;
        string sql_s;
        if (z_n.db_record_cnt == 0) {
            sql_s = "INSERT INTO " + table_edit_s + "(" + program_name_key_s + program_name_data_sep_s + program_name_data_s + "," + z_mt_n.z_insert_name_s() + ")VALUES(" + sql_data_all_s(",", 'K', 0, "") + program_name_data_sep_s + sql_data_all_s(",", ' ', 0, "") + "," + z_mt_n.z_insert_value_s() + ")";
        } else {
            sql_s = update_s("ADD");
        }
        result = z_mt_n.sql_n.sql_usr(sql_s, z_n.inp_out_s);
        if (result == 0) {
            sw_msg = z_mt_n.txt_ok_2;
        } else {
            sw_msg = z_mt_n.txt_ng_xxxx;
        }
        return result;
    }

    /// <summary>
    /// Performs one add ("2"), change ("3") or cancel ("1") request, chosen by data_a[0], as an
    /// ordered set of steps. Each stage runs only while step is at most its own number, so setting
    /// step to a later value skips every stage before it; step 0 runs from the top. The method
    /// returns 0 after a commit, or after a section reports sw_program -2. It returns 1 after a
    /// rollback, with err_s filled.
    /// </summary>
    private int program_i(int sw_ii, string real_test_si) {
        int result;
        string kind_s = ((ii_data_l)z_n.get_n(data_a, 0)).data_s;
        z_n.err_s = "";
        z_n.real_test_s = real_test_si;
        int step_stop_before = 1;
        int step_program = 2;
        int step_ok = 3;
        int step_stop_after = 4;
        int step_commit = 5;
        int step_error = 6;
        int step_rollback = 7;
        int step = 0;
        // When modori_prog is positive, the run resumes straight at STOP_BEFORE or at STOP_AFTER,
        // chosen by modori_now_kind_s.
        if (modori_prog > 0) {
            if (z_n.starts_with_b(modori_now_kind_s, "STOP_BEFORE")) {
                step = step_stop_before;
            } else {
                step = step_stop_after;
            }
        }
        // A transaction is opened up front only when STOP_BEFORE has content, so the section runs
        // inside it. Otherwise the program stage opens it later, just before its select.
        if (step == 0) {
            if (z_n.equal_b(((ii_data_l)z_n.get_n(etc_a, STOP_BEFORE)).section1_s, "") && z_n.equal_b(((ii_data_l)z_n.get_n(etc_a, STOP_BEFORE)).section2_s, "")) {
                step = step_program;
            } else if (z_mt_n.sql_n.sql_usr("BEGIN TRANSACTION", z_n.inp_out_s) != 0) {
                step = step_rollback;
            } else {
                sw_tran = 1;
            }
        }
        // A section failure moves to rollback. When sw_program is -2 after the section, the method
        // returns 0 with sw_tran unchanged; otherwise real_test_s is reset to the argument.
        if (step_stop_before >= step) {
            if (section("STOP_BEFORE", STOP_BEFORE) != 0) {
                sw_msg = z_mt_n.txt_ng_xxxx;
                step = step_rollback;
            } else {
                if (z_n.sw_program == -2) {
                    return 0;
                }
                z_n.real_test_s = real_test_si;
            }
        }
        if (step_program >= step) {
            // A single-pass loop: each break leaves with step set to ok, error or rollback.
            for (; ; ) {
                // Nothing is updated when there is no table or key, or when the control switch for
                // all kinds, or for this kind, is set.
                if (z_n.equal_b(table_s, "") || z_n.equal_b(program_name_key_s, "") || CONTROL_IX[C_PROGRAM] != 0) {
                    step = step_ok;
                    break;
                }
                if (CONTROL_IX[C_1_PROGRAM] != 0 && z_n.equal_b(kind_s, "1")) {
                    step = step_ok;
                    break;
                }
                if (CONTROL_IX[C_2_PROGRAM] != 0 && z_n.equal_b(kind_s, "2")) {
                    step = step_ok;
                    break;
                }
                if (CONTROL_IX[C_3_PROGRAM] != 0 && z_n.equal_b(kind_s, "3")) {
                    step = step_ok;
                    break;
                }
                if (z_n.equal_b(kind_s, "3", "2", "1")) {
                    z_mt_n.trace_v(0, "*==(PROGRAM(" + kind_s + ")[" + z_n.real_test_s + "])==*");
                }
                if (sw_tran == 0 && z_mt_n.sql_n.sql_usr("BEGIN TRANSACTION", z_n.inp_out_s) != 0) {
                    step = step_rollback;
                    break;
                }
                sw_tran = 1;
                // Selects Z_CANCEL (and, for a change, the data columns) for the key row, which
                // fills db_record_cnt and sql_a. A failed select aborts only when sw_ii is 0.
                if (z_mt_n.sql_n.sql_usr(get_sql_select_s("Z_CANCEL" + (z_n.equal_b(kind_s, "3") && !z_n.equal_b(program_name_data_s, "") ? "," + program_name_data_s : ""), 1), z_n.inp_out_s) != 0 && sw_ii == 0) {
                    step = step_rollback;
                    break;
                }
                // An add is refused with txt_ng_find when the row exists and its first selected
                // column, Z_CANCEL, is empty.
                if (z_n.equal_b(kind_s, "2")) {
                    if (z_n.db_record_cnt != 0 && 0 < z_n.count(z_mt_n.sql_n.sql_a) && z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), "") && sw_ii == 0) {
                        sw_msg = z_mt_n.txt_ng_find;
                        step = step_error;
                        break;
                    }
                } else if (z_n.equal_b(0, z_n.db_record_cnt, z_n.count(z_mt_n.sql_n.sql_a))) {
                    if (sw_ii == 0) {
                        sw_msg = z_mt_n.txt_ng_none;
                        step = step_error;
                        break;
                    }
                    if (z_n.equal_b(kind_s, "1")) {
                        step = step_ok;
                        break;
                    }
                    if (z_n.equal_b(kind_s, "3")) {
                        kind_s = "2";
                    } else {
                        kind_s = "";
                    }
                } else if (!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0), "")) {
                    if (sw_ii == 0) {
                        sw_msg = z_mt_n.txt_ng_1;
                        step = step_error;
                        break;
                    }
                    if (z_n.equal_b(kind_s, "1")) {
                        step = step_ok;
                        break;
                    }
                    if (z_n.equal_b(kind_s, "3")) {
                        kind_s = "2";
                    } else {
                        kind_s = "";
                    }
                }
                if (z_n.equal_b(kind_s, "3")) {
                    result = program_change(sw_ii);
                } else if (z_n.equal_b(kind_s, "1")) {
                    result = program_cancel();
                } else if (z_n.equal_b(kind_s, "2")) {
                    result = program_add_v();
                } else {
                    result = 0;
                }
                if (result != 0) {
                    step = step_error;
                    break;
                }
                break;
            }
        }
        // The success message follows the original kind in data_a[0], not a fallback. A
        // transaction is kept or opened here only when STOP_AFTER has content.
        if (step_ok >= step) {
            if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "2")) {
                sw_msg = z_mt_n.txt_ok_2;
            } else if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "3")) {
                sw_msg = z_mt_n.txt_ok_3;
            } else if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "1")) {
                sw_msg = z_mt_n.txt_ok_1;
            } else if (z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s, "0")) {
                sw_msg = z_mt_n.txt_ok_0;
            }
            if (z_n.equal_b(((ii_data_l)z_n.get_n(etc_a, STOP_AFTER)).section1_s, "") && z_n.equal_b(((ii_data_l)z_n.get_n(etc_a, STOP_AFTER)).section2_s, "")) {
                step = step_commit;
            } else if (sw_tran == 0 && z_mt_n.sql_n.sql_usr("BEGIN TRANSACTION", z_n.inp_out_s) != 0) {
                step = step_rollback;
            } else {
                sw_tran = 1;
            }
        }
        if (step_stop_after >= step) {
            if (section("STOP_AFTER", STOP_AFTER) != 0) {
                sw_msg = z_mt_n.txt_ng_xxxx;
                step = step_rollback;
            } else {
                if (z_n.sw_program == -2) {
                    return 0;
                }
                z_n.real_test_s = real_test_si;
            }
        }
        // Commits only when a transaction was opened, then copies the inputs back into sql0_a.
        if (step_commit >= step) {
            if (sw_tran == 1) {
                z_mt_n.sql_n.sql_usr("COMMIT TRANSACTION", z_n.inp_out_s);
                sw_tran = 0;
            }
            data_to_sql0_v();
            return 0;
        }
        // The message text comes from lang_a[sw_msg] with its first character dropped. It is used
        // only when nothing has set err_s already.
        if (step_error >= step && z_n.equal_b(z_n.err_s, "")) {
            z_n.err_s = z_n.substring_s((string)z_n.get_n(z_n.lang_a, sw_msg), 1);
        }
        if (sw_tran == 1) {
            z_mt_n.sql_n.sql_usr("ROLLBACK TRANSACTION", z_n.inp_out_s);
            sw_tran = 0;
        }
        data_to_sql0_v();
        return 1;
    }

    /// <summary>
    /// Writes the current data items back into record_cnt's row of the flat sql0_a buffer. For
    /// example, record_cnt 3 with 4 columns starts at index 8, and data_a[1..4] fill indexes 8 to
    /// 11.
    /// </summary>
    private void data_to_sql0_v() {
        if (z_n.equal_b(program_s, "INPUT")) {
            int index;
            int sql_index = (record_cnt - 1) * sql_column_cnt_ix[0];
            index = 1;
            while (sql_column_cnt_ix[0] >= index && z_n.count(data_a) > index) {
                z_n.set_v(sql0_a, sql_index, ((ii_data_l)z_n.get_n(data_a, index)).data_s);
                index++;
                sql_index++;
            }
        }
    }

    /// <summary>
    /// Prepares and runs the form's select, then sets up paging. The clause prefixes are reset, and
    /// sql_limit takes sql_limit_org once before it is cleared to 0. When output_record_cnt is
    /// nonzero, no SQL runs and the preset counts are used instead. It returns false when sw_err
    /// ends up not SW_OFF, or when form_data_b fails.
    /// </summary>
    private bool run_sql_b() {
        int pos;
        int cnt = 0;
        ii_zz_l sql_n = new ii_zz_l();
        string sql_text_s = "";
        where_and_s = "WHERE";
        order_by_s = "ORDER BY ";
        group_by_s = "GROUP BY ";
        z_n.sql_limit = sql_limit_org;
        sql_limit_org = 0;
        z_n.err2_s = "SQL=";
        z_n.err21_s = "";
        z_mt_n.trace_v(0, "*=(" + z_n.to_string_s(z_n.count(z_mt_n.program_list_n.a)) + ",SQL=)=*");
        if (!z_mt_n.edit_b(sql_n, sql_s)) {
            z_mt_n.sw_err = z_n.SW_ERROR;
            return false;
        }
        int sw_end = 0;
        // Collapses each run of newlines into one. For example, "A", three newlines and "B" become
        // "A", one newline and "B". Trailing newlines that reach the end are dropped after the
        // first.
        for (; ; ) {
            pos = z_n.index(sql_n.s, z_n.new_line_s(), cnt);
            if (pos != -1) {
                sql_text_s += z_n.substring_s(sql_n.s, cnt, pos - cnt + z_n.length(z_n.new_line_s()));
                while (z_n.starts_with_b(z_n.substring_s(sql_n.s, pos), z_n.new_line_s())) {
                    pos += z_n.length(z_n.new_line_s());
                    if (pos >= z_n.length(sql_n.s)) {
                        sw_end = 1;
                        break;
                    }
                }
                if (sw_end == 1) {
                    break;
                }
                cnt = pos;
            } else {
                sql_text_s += z_n.substring_s(sql_n.s, cnt);
                break;
            }
        }
        sql_cnt_ix[0] = 0;
        if (output_record_cnt == 0) {
            display_time_v();
            display_msg_v((string)z_n.get_n(z_n.lang_a, z_mt_n.txt_run));
            if (z_n.equal_b(CONTROL_IX[C_RESTORE_DB], 1)) {
                z_mt_n.restore_db_s = restore_db_s;
            }
            if (z_mt_n.sql_n.sql_sel(sql0_a, sel_s, sel_test_s, sql_text_s) != 0) {
                if (CONTROL_IX[C_ERROR_SQL] == 0) {
                    z_mt_n.sw_err = z_n.SW_ABORT;
                } else {
                    z_mt_n.sw_err = z_n.SW_ERROR;
                }
            }
        } else {
            z_n.db_record_cnt = output_record_cnt;
            z_n.db_column_cnt = output_column_cnt;
            z_n.db_affected_cnt = 0;
            z_n.db_cancel = -1;
        }
        display_msg_v("");
        if (z_n.SW_OFF != z_mt_n.sw_err) {
            return false;
        }
        sql_record_cnt_ix[0] = z_n.db_record_cnt;
        sql_column_cnt_ix[0] = z_n.db_column_cnt;
        z_n.sql_count_123 = z_n.db_affected_cnt;
        page_now = 1;
        line_now = 1;
        // page_max is the count of record pages rounded up: 25 records with form_max 10 give
        // page_max 3.
        page_max = z_n.db_record_cnt / form_max;
        z_n.clear_v(msg_a);
        z_n.add_v(msg_a, (object)0);
        cancel = z_n.db_cancel;
        record_start_cnt = record_cnt = 1;
        if (z_n.db_record_cnt % form_max != 0) {
            page_max++;
        }
        // record_limit is rounded up to a page end. For 25 records, 25 + (10 - 5) gives 30. When
        // the count is an exact multiple, pos equals form_max, so 20 gives 30.
        record_down_limit = record_limit = record_max = z_n.db_record_cnt;
        pos = form_max - record_max % form_max;
        record_limit += pos;
        line_cnt = column_cnt = 1;
        // An INPUT form without C_2 or C_MAX gets an extra blank page for new rows. sql0_a is
        // padded with form_max × column count × 3 empty strings so those rows can be read and
        // written.
        if (z_n.equal_b(program_s, "INPUT") && CONTROL_IX[C_2] == 0 && CONTROL_IX[C_MAX] == 0) {
            record_limit += form_max;
            record_down_limit = record_limit;
            page_max++;
            if (1 > pos) {
                record_limit++;
                page_max++;
            }
            cnt = form_max * sql_column_cnt_ix[0] * 3;
            pos = 0;
            for (; cnt > pos; pos++) {
                z_n.add_v(sql0_a, "");
            }
        }
        if (!form_data_b(1)) {
            return false;
        }
        if (z_n.equal_b(page_s, "")) {
            page_s = "PAGE";
        }
        // The scrollbar counts records: with 3 pages and form_max 10, the large change is 10 and
        // the maximum is 29. With fewer than 2 pages, both are based on 1.
        y_largechange = 2 <= page_max ? form_max : 1;
        y_maximum = (1 <= page_max ? page_max : 1) * y_largechange - 1;
        z_mt_n.sc_n.y_scroll_n.set_max_large_v(y_maximum, y_largechange);
        return true;
    }

    /// <summary>
    /// Horizontal page moves step by the visible width plus one. Moves to the right go through
    /// scroll_x_check_b, which stops at the last full view.
    /// </summary>
    public void scroll_x_page_down_v() {
        scroll_x_check_b(scroll_x_offset + form_x_max + 1);
    }

    public void scroll_x_page_up_v() {
        scroll_x_v(scroll_x_offset - form_x_max - 1);
    }

    public void scroll_x_line_down_v() {
        scroll_x_check_b(scroll_x_offset + 1);
    }

    public void scroll_x_line_up_v() {
        scroll_x_v(scroll_x_offset - 1);
    }

    /// <summary>
    /// Acts only while the current view's right edge is within the scroll maximum. The target is
    /// capped so the last view still fills the form: max 120 and form_x_max 80 cap it at 40.
    /// </summary>
    public void scroll_x_check_b(int i_ii) {
        if (scroll_x_offset + form_x_max + 1 <= z_mt_n.sc_n.x_scroll_n.get_max()) {
            int limit = z_mt_n.sc_n.x_scroll_n.get_max() - form_x_max;
            scroll_x_v(i_ii >= limit ? limit : i_ii);
        }
    }

    /// <summary>
    /// Does nothing without horizontal scrolling. It clamps the offset to 0..max and repaints only
    /// when the offset actually changes.
    /// </summary>
    public void scroll_x_v(int i_ii) {
        if (sw_x_scroll == 0) {
            return;
        }
        if (0 > i_ii) {
            i_ii = 0;
        } else if (z_mt_n.sc_n.x_scroll_n.get_max() < i_ii) {
            i_ii = z_mt_n.sc_n.x_scroll_n.get_max();
        }
        if (i_ii != scroll_x_offset) {
            z_mt_n.sc_n.x_scroll_n.set_value_v(scroll_x_offset = i_ii);
            paint_list_n.on_paint_v(z_n, z_mt_n);
        }
    }

    /// <summary>
    /// Vertical moves are given as 1-based record numbers for the top line of the form.
    /// </summary>
    public void scroll_y_page_down_v(int sw_ii) {
        scroll_y_v(record_start_cnt + form_max, sw_ii);
    }

    public void scroll_y_page_up_v(int sw_ii) {
        scroll_y_v(record_start_cnt - form_max, sw_ii);
    }

    public void scroll_y_line_down_v(int sw_ii) {
        scroll_y_v(record_start_cnt + 1, sw_ii);
    }

    public void scroll_y_line_up_v(int sw_ii) {
        scroll_y_v(record_start_cnt - 1, sw_ii);
    }

    /// <summary>
    /// Makes record i_ii the top record. The zero-based offset is clamped so the last page still
    /// fills the scroll range, and nothing happens when the top record does not change.
    /// </summary>
    public void scroll_y_v(int i_ii, int sw_ii) {
        if (sw_y_scroll == 0 || z_mt_n.sc_n.y_scroll_n.get_max() == 0) {
            return;
        }
        if (1 > i_ii) {
            i_ii = 1;
        }
        int offset = i_ii - 1;
        if (0 > offset) {
            offset = 0;
        } else if (offset > z_mt_n.sc_n.y_scroll_n.get_max() - z_mt_n.sc_n.y_scroll_n.get_large() + 1) {
            offset = z_mt_n.sc_n.y_scroll_n.get_max() - z_mt_n.sc_n.y_scroll_n.get_large() + 1;
        }
        if (record_start_cnt == offset + 1) {
            return;
        }
        // With sw_ii 2 in START mode, a Left key is processed first, before the top record
        // changes.
        if (sw_ii == 2 && z_n.equal_b(now_kind_s, "START")) {
            main_v(Keys.Left, false, 1);
        }
        record_start_cnt = offset + 1;
        // When sw_y_scroll is 1, as set by form_high_v, the form itself is taller than the
        // desktop. The offset is then only a paint shift, so no rows are reloaded.
        if (sw_y_scroll == 1) {
            z_mt_n.sc_n.y_scroll_n.set_value_v(scroll_y_offset = offset);
            z_mt_n.form_n.repaint_v();
            return;
        }
        // A nonzero sw_ii also moves the cursor to the new top record's first line and column.
        if (sw_ii != 0) {
            record_cnt = record_start_cnt;
            line_cnt = column_cnt = 1;
        }
        // The page and line are rebuilt from the top record. With form_max 10, record 15 gives
        // page_now 2 and line_now 5, and the SQL index starts at 14 × column count.
        sql_cnt_ix[0] = (record_start_cnt - 1) * sql_column_cnt_ix[0];
        if (1 >= form_max) {
            page_now = record_start_cnt;
        } else {
            page_now = record_start_cnt / form_max + 1;
        }
        line_now = record_start_cnt - form_max * (page_now - 1);
        form_data_b(1);
        display_page_v();
        z_mt_n.sc_n.y_scroll_n.set_value_v(offset);
    }

    /// <summary>
    /// Fills every slot of the column_occurs × line_occurs grid from sql0_a, starting at
    /// sql_cnt_ix[0]. sw_ii 0 blanks all values. The cursor state is saved first and restored at
    /// the end, because the SQL section and coloring change it. A section failure returns false at
    /// once, before that restore.
    /// </summary>
    public bool form_data_b(int sw_ii) {
        int sw_data, column_i, line_i, data_i;
        int sql_i = sql_cnt_ix[0];
        // The record number of the first slot: form_max 10, page_now 2, line_now 5 give 15.
        int record_i = form_max * (page_now - 1) + line_now;
        int msg_i = -1;
        string save_kind_s = now_kind_s;
        int save_cnt = now_cnt;
        int save_line = line;
        int save_column = column;
        System.Collections.ArrayList save_a = new System.Collections.ArrayList(now_a);
        z_n.page_sw_s = "";
        column_i = column = 0;
        while (column_occurs > column_i) {
            line_i = 0;
            line = line_start;
            while (line_occurs > line_i) {
                if (z_n.equal_b(program_s, "INPUT")) {
                    if (sw_ii == 0) {
                        msg_i = -1;
                    } else if (z_n.count(msg_a) > record_i) {
                        msg_i = (int)z_n.get_n(msg_a, record_i);
                    } else if (cancel == -1 || sql_i + cancel >= z_n.count(sql0_a) || z_n.equal_b((string)z_n.get_n(sql0_a, sql_i + cancel), "")) {
                        if (record_max < record_i) {
                            msg_i = -1;
                        } else {
                            msg_i = -2;
                        }
                    } else {
                        msg_i = z_mt_n.txt_xx_1;
                    }
                    // An INPUT row shows its status text, 10 characters wide, at column 1, and
                    // each new status is cached in msg_a by record number.
                    display_v(0 <= msg_i ? z_n.substring_s((string)z_n.get_n(z_n.lang_a, msg_i), 1) : "", line + ((ii_data_l)z_n.get_n(data_a, 0)).line, 1 + column, 10, 'L');
                    if (z_n.count(msg_a) <= record_i) {
                        z_n.add_v(msg_a, (object)msg_i);
                    }
                    display_v("", line + ((ii_data_l)z_n.get_n(data_a, 0)).line, column + 12, 1, 'W');
                }
                if (z_n.equal_b(program_s, "OUTPUT") && CONTROL_IX[C_0] != 0) {
                    display_v("", line + ((ii_data_l)z_n.get_n(data_a, 0)).line, column + 1, 1, 'W');
                }
                for (data_i = 1; z_n.count(data_a) > data_i; data_i++) {
                    w_data_n = (ii_data_l)z_n.get_n(data_a, data_i);
                    // A value is blanked when clearing, when its item has no matching SQL column,
                    // when the buffer is too short, or when the slot is past the records with no
                    // status.
                    if (sw_ii == 0 || sql_column_cnt_ix[0] < data_i || z_n.count(sql0_a) < sql_i + data_i || record_max < record_i && 0 > msg_i) {
                        w_data_n.data_s = "";
                        sw_data = 0;
                    } else {
                        w_data_n.data_s = (string)z_n.get_n(sql0_a, sql_i + data_i - 1);
                        sw_data = 1;
                    }
                    if (w_data_n.mark2_c != 'N' && w_data_n.length0 != 0) {
                        display_v(sw_data, w_data_n, line, column);
                    }
                }
                // The SQL section and coloring run only for slots that hold a real record.
                if (sw_ii != 0 && record_max >= record_i) {
                    if (section("SQL", SQL) != 0) {
                        return false;
                    }
                    now_kind_s = "SQL";
                    if (section_color() != 0) {
                        return false;
                    }
                }
                sql_i += sql_column_cnt_ix[0];
                record_i++;
                line_i++;
                line += line_offset;
            }
            column_i++;
            column += column_offset;
        }
        now_kind_s = save_kind_s;
        now_cnt = save_cnt;
        now_a = save_a;
        line = save_line;
        column = save_column;
        return true;
    }

    private bool data_set_b(ii_zz_l s_ni) {
        return data_set_b(s_ni, 0);
    }

    /// <summary>
    /// Normalizes s_ni in place. sw_ii 1 cuts spaces and 2 also trims first. A value starting with
    /// "$" is replaced by the referenced data, and the result is uppercased. An empty value returns
    /// true at any point, and only failed editing or lookup returns false.
    /// </summary>
    private bool data_set_b(ii_zz_l s_ni, int sw_ii) {
        ii_zz_l type_n = new ii_zz_l();
        z_n.prog_word_b(s_ni, "\t");
        z_mt_n.edit_b(s_ni, s_ni.s);
        if (sw_ii != 0) {
            if (sw_ii == 2) {
                s_ni.s = z_n.trim_s(s_ni.s);
            }
            z_mt_n.space_cut_v(s_ni);
        }
        if (z_n.equal_b(s_ni.s, "")) {
            return true;
        }
        if (!z_mt_n.edit_b(s_ni, s_ni.s)) {
            return false;
        }
        if (z_n.equal_b(s_ni.s, "")) {
            return true;
        }
        if (z_n.get_c(s_ni.s, 0) == '$' && !get_data_b(s_ni, type_n, s_ni.s)) {
            return false;
        }
        s_ni.s = z_n.upper_s(s_ni.s);
        return true;
    }

    /// <summary>
    /// Snapshots each item's value and brush so data_cancel_v can restore them. For DATA the
    /// brushes are first reset from org_Brush_n and the section colors applied again. The brushes
    /// are cloned so later recoloring cannot change the snapshot.
    /// </summary>
    public void data_save_v(string s_si) {
        System.Collections.ArrayList list_a = !z_n.equal_b(s_si, "SET") ? data_a : set_a;
        if (z_n.equal_b(s_si, "DATA")) {
            for (int index = 0; z_n.count(data_a) > index; index++) {
                ((ii_data_l)z_n.get_n(list_a, index)).Brush_n = (System.Drawing.Brush)((ii_data_l)z_n.get_n(list_a, index)).org_Brush_n.Clone();
            }
            section_color();
        }
        for (int index = 0; z_n.count(list_a) > index; index++) {
            ((ii_data_l)z_n.get_n(list_a, index)).data_save_s = ((ii_data_l)z_n.get_n(list_a, index)).data_s;
            ((ii_data_l)z_n.get_n(list_a, index)).save_Brush_n = (System.Drawing.Brush)((ii_data_l)z_n.get_n(list_a, index)).Brush_n.Clone();
        }
    }

    /// <summary>
    /// Restores values and brushes from the snapshot starting at index 1, so item 0 keeps its
    /// current value. Each item is redisplayed and the colors applied again.
    /// </summary>
    public void data_cancel_v(string s_si) {
        System.Collections.ArrayList list_a = !z_n.equal_b(s_si, "SET") ? data_a : set_a;
        for (int index = 1; z_n.count(list_a) > index; index++) {
            ((ii_data_l)z_n.get_n(list_a, index)).data_s = ((ii_data_l)z_n.get_n(list_a, index)).data_save_s;
            ((ii_data_l)z_n.get_n(list_a, index)).Brush_n = (System.Drawing.Brush)((ii_data_l)z_n.get_n(list_a, index)).save_Brush_n.Clone();
            display_v(2, (ii_data_l)z_n.get_n(list_a, index), now_kind_s);
        }
        section_color();
    }

    /// <summary>
    /// Runs the END section and returns false only when it reports an error.
    /// </summary>
    public bool end_b() {
        if (section("END", END) != 0) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Looks up s_si only in SET, DATA or START mode, scanning now_a from the current item onward.
    /// The jump target goes in exit_cnt and the method succeeds only for a different item, unless
    /// cmd_si is "EXIT". In every other case err_s is set.
    /// </summary>
    public bool exit_b(string s_si, string cmd_si) {
        if (z_n.equal_b(now_kind_s, "SET", "DATA", "START")) {
            find_name_i = now_cnt;
            if (find_name_b(s_si, now_a)) {
                if (find_name_i != now_cnt || z_n.equal_b(cmd_si, "EXIT")) {
                    exit_cnt = find_name_i;
                    return true;
                }
            }
        }
        z_n.err_s = "not found (data name) " + cmd_si + "[" + s_si + "]";
        return false;
    }

    /// <summary>
    /// Searches DATA (from index 1), then SET, WORK and TABLE, and stops at the first match.
    /// find_name_kind_s names the list that matched. After a full miss it is left as "TABLE", with
    /// find_name_i at -1.
    /// </summary>
    public bool find_name_b(string s_si) {
        find_name_i = 1;
        find_name_kind_s = "DATA";
        if (find_name_b(s_si, data_a)) {
            return true;
        }
        find_name_i = 0;
        find_name_kind_s = "SET";
        if (find_name_b(s_si, set_a)) {
            return true;
        }
        find_name_i = 0;
        find_name_kind_s = "WORK";
        if (find_name_b(s_si, work_a)) {
            return true;
        }
        find_name_i = 0;
        find_name_kind_s = "TABLE";
        if (find_name_b(s_si, table_a)) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scans from the current find_name_i, so callers set the start index first. The name is
    /// uppercased before an exact compare, and a miss leaves find_name_i at -1 and find_name_data_n
    /// null.
    /// </summary>
    public bool find_name_b(string s_si, System.Collections.ArrayList a_ai) {
        s_si = z_n.upper_s(s_si);
        while (z_n.count(a_ai) > find_name_i) {
            if (z_n.equal_b(((ii_data_l)z_n.get_n(a_ai, find_name_i)).name_s, s_si)) {
                find_name_data_n = (ii_data_l)z_n.get_n(a_ai, find_name_i);
                return true;
            }
            find_name_i++;
        }
        find_name_i = -1;
        find_name_data_n = null;
        return false;
    }

    /// <summary>
    /// Only lines below the set area move with horizontal scrolling; the lines above it stay fixed.
    /// </summary>
    public int offset_x_i(int line_ii) {
        if (sw_x_scroll == 1 && line_ii > click_set_bottom) {
            return scroll_x_offset;
        }
        return 0;
    }

    /// <summary>
    /// Lines from scroll_y_line_top down move by the vertical offset, and only in form-scroll mode
    /// (sw_y_scroll 1).
    /// </summary>
    public int offset_y_i(int line_ii, int column_ii) {
        if (sw_y_scroll == 1 && line_ii >= scroll_y_line_top) {
            return scroll_y_offset;
        }
        return 0;
    }

    /// <summary>
    /// Finds the first item whose name matches exactly and caches the item, its value and the first
    /// character of type1_s (or a space). A miss resets all three.
    /// </summary>
    public bool set_data_data_b(string name_si, System.Collections.ArrayList a_ai) {
        for (int index = 0; z_n.count(a_ai) > index; index++) {
            if (z_n.equal_b(((ii_data_l)z_n.get_n(a_ai, index)).name_s, name_si)) {
                set_data_data_n = (ii_data_l)z_n.get_n(a_ai, index);
                set_data_data_s = set_data_data_n.data_s;
                set_data_type_c = 1 <= z_n.length(set_data_data_n.type1_s) ? z_n.get_c(set_data_data_n.type1_s, 0) : ' ';
                return true;
            }
        }
        set_data_data_n = null;
        set_data_data_s = "";
        set_data_type_c = ' ';
        return false;
    }

    /// <summary>
    /// sw_date 1 returns si unchanged. Otherwise si is wrapped in the database's date parts and
    /// repeated after date2 and date3 when they are non-empty. For example, parts P, empty, Q, R
    /// give P + si + Q + si + R.
    /// </summary>
    public string func_date_s(string si, int sw_date) {
        if (sw_date == 1) {
            return si;
        }
        return z_mt_n.db_n.date1_s + si + (!z_n.equal_b(z_mt_n.db_n.date2_s, "") ? z_mt_n.db_n.date2_s + si : "") + (!z_n.equal_b(z_mt_n.db_n.date3_s, "") ? z_mt_n.db_n.date3_s + si : "") + z_mt_n.db_n.date4_s;
    }

    /// <summary>
    /// Returns the resolved value, or "" when it cannot be resolved.
    /// </summary>
    public string get_data_s(string s_si) {
        ii_zz_l s_n = new ii_zz_l();
        ii_zz_l type_n = new ii_zz_l();
        if (get_data_b(s_n, type_n, s_si, 0)) {
            return s_n.s;
        }
        return "";
    }

    public bool get_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni, string s_si) {
        return get_data_b(s_ni, type_c_ni, s_si, 0);
    }

    /// <summary>
    /// Tries the name without a prefix first. On a miss it gives up in mode 'T' or for the listed
    /// prefix characters. A "$" name counts as found only when the program list holds one program.
    /// Any other name is retried with a "$" prefix, and only when more than one program is listed.
    /// </summary>
    public bool get_data_b(ii_zz_l s_ni, ii_zz_l type_c_ni, string s_si, int sw_ii) {
        if (get_data_b(s_ni, type_c_ni, "", s_si, sw_ii)) {
            return true;
        }
        if (z_mt_n.program_c == 'T' || z_n.equal_b(z_n.get_c(s_si, 0), '%', '_', '#', '!', '@', '^', ' ')) {
            return false;
        }
        if (z_n.get_c(s_si, 0) == '$') {
            if (z_n.count(z_mt_n.program_list_n.a) == 1) {
                return true;
            }
            return false;
        }
        return 1 < z_n.count(z_mt_n.program_list_n.a) && get_data_b(s_ni, type_c_ni, "$", s_si, sw_ii);
    }
}
