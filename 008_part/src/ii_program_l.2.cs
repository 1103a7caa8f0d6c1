/*
 * Registers a table alias for building FROM clauses, normalizes data words, and looks up named
 * entries across the data, set, work and table lists. find_name_b shares state with its callers:
 * find_name_i is both the start index and the index it returns, and find_name_data_n holds the
 * match. get_data_b retries the five-argument lookup with "$" when the program list holds several
 * entries. The offset helpers return a scroll offset only past a threshold line.
 */
using System.Collections;
using System.Windows.Forms;

public partial class ii_program_l {
    private bool set_table_b() {
        // An alias starting with "S" is rejected with a message in Tools.err_s, and an empty alias
        // becomes "X1".
        if (Tools.starts_with_b(this.table_alias_s, "S")) {
            Tools.err_s = "bad (alias name S..) (" + this.table_alias_s + ")";
            return false;
        }
        if (Tools.equal_b(this.table_alias_s, "")) {
            this.table_alias_s = "X1";
        }
        // Each of these five lists gets one entry here; the other-alias slot stays empty for the
        // base table.
        Tools.add_v(this.join_alias_my_a, this.table_alias_s);
        Tools.add_v(this.join_alias_other_a, "");
        Tools.add_v(this.join_a, "FROM " + this.table_s + " " + this.table_alias_s);
        Tools.add_v(this.keep_alias_a, this.table_alias_s);
        Tools.add_v(this.keep_table_a, this.table_s);
        // A nonzero result from set_table fails the call, but the entries added above stay in
        // place.
        if (this.SessionTools.sql_n.set_table(this.table_a, "&" + this.table_alias_s, this.SessionTools.edit_s(this.table_s), this.Tools.inp_out_s, 0) != 0) {
            return false;
        }
        if (Tools.equal_b(this.SessionTools.sql_n.z_value_sx[0], "0")) {
            this.SessionTools.set_name_data_b(this.Tools.sw_a, "Z_CANCEL_WHERE", "-");
        }
        return true;
    }
    private bool data_set_b(ResultBox s_ni) {
        return data_set_b(s_ni, 0);
    }
    /// <summary>
    /// With sw_ii at 0 no spaces are cut, at 1 they are cut, and at 2 the text is trimmed first. An
    /// empty word counts as success, a leading '$' is resolved through get_data_b, and the result
    /// is uppercased.
    /// </summary>
    private bool data_set_b(ResultBox s_ni, int sw_ii) {
        ResultBox zz_l;

        zz_l = new ResultBox();
        Tools.prog_word_b(s_ni, "\t");
        SessionTools.edit_b(s_ni, s_ni.s);
        if (sw_ii != 0) {
            if (sw_ii == 2) {
                s_ni.s = Tools.trim_s(s_ni.s);
            }
            SessionTools.space_cut_v(s_ni);
        }
        if (Tools.equal_b(s_ni.s, "")) {
            return true;
        }
        // edit_b runs twice, and only this second result can fail the call.
        if (!SessionTools.edit_b(s_ni, s_ni.s)) {
            return false;
        }
        if (Tools.equal_b(s_ni.s, "")) {
            return true;
        }
        if (Tools.get_c(s_ni.s, 0) == '$' && !get_data_b(s_ni, zz_l, s_ni.s)) {
            return false;
        }
        s_ni.s = Tools.upper_s(s_ni.s);
        return true;
    }
    public bool exit_b(string s_si, string cmd_si) {
        // The search starts at now_cnt. A match at a later index is accepted, and a match at
        // now_cnt itself is accepted only for "EXIT".
        if (Tools.equal_b(now_kind_s, "SET", "DATA", "START")) {
            find_name_i = now_cnt;
            if (find_name_b(s_si, now_a)) {
                if (find_name_i != now_cnt || Tools.equal_b(cmd_si, "EXIT")) {
                    exit_cnt = find_name_i;
                    return true;
                }
            }
        }
        Tools.err_s = "not found (data name) " + cmd_si + "[" + s_si + "]";
        return false;
    }
    public bool find_name_b(string s_si) {
        // The data list is searched from index 1 and the others from 0. After a full miss,
        // find_name_kind_s stays "TABLE" and find_name_i is -1.
        find_name_i = 1;
        find_name_kind_s = "DATA";
        if (find_name_b(s_si, this.data_a)) {
            return true;
        }
        find_name_i = 0;
        find_name_kind_s = "SET";
        if (find_name_b(s_si, this.set_a)) {
            return true;
        }
        find_name_i = 0;
        find_name_kind_s = "WORK";
        if (find_name_b(s_si, this.work_a)) {
            return true;
        }
        find_name_i = 0;
        find_name_kind_s = "TABLE";
        if (find_name_b(s_si, this.table_a)) {
            return true;
        }
        return false;
    }
    /// <summary>
    /// The caller must set find_name_i before calling. The name is uppercased, but stored names are
    /// compared as they are.
    /// </summary>
    public bool find_name_b(string s_si, ArrayList a_ai) {
        s_si = Tools.upper_s(s_si);
        while (Tools.count(a_ai) > find_name_i) {
            if (Tools.equal_b(((ii_data_l) Tools.get_n(a_ai, find_name_i)).name_s, s_si)) {
                find_name_data_n = (ii_data_l) Tools.get_n(a_ai, find_name_i);
                return true;
            }
            find_name_i++;
        }
        find_name_i = -1;
        find_name_data_n = null;
        return false;
    }
    public int offset_x_i(int line_ii) {
        if (this.sw_x_scroll == 1 && line_ii > this.click_set_bottom) {
            return this.scroll_x_offset;
        }
        return 0;
    }
    public int offset_y_i(int line_ii, int column_ii) {
        if (this.sw_y_scroll == 1 && line_ii >= this.scroll_y_line_top) {
            return this.scroll_y_offset;
        }
        return 0;
    }
    /// <summary>
    /// Unlike find_name_b, the name is not uppercased. The type character is the first character of
    /// type1_s, or a space when it is empty.
    /// </summary>
    public bool set_data_data_b(string name_si, ArrayList a_ai) {
        for (int a = 0; Tools.count(a_ai) > a; a++) {
            if (Tools.equal_b(((ii_data_l) Tools.get_n(a_ai, a)).name_s, name_si)) {
                this.set_data_data_n = (ii_data_l) Tools.get_n(a_ai, a);
                this.set_data_data_s = this.set_data_data_n.data_s;
                this.set_data_type_c = 1 <= Tools.length(this.set_data_data_n.type1_s) ? Tools.get_c(this.set_data_data_n.type1_s, 0) : ' ';
                return true;
            }
        }
        this.set_data_data_n = null;
        this.set_data_data_s = "";
        this.set_data_type_c = ' ';
        return false;
    }
    public string func_date_s(string si, int sw_date) {
        if (sw_date == 1) {
            return si;
        }
        // If date2_s and date3_s are both empty, the result is date1_s + si + date4_s; each
        // non-empty middle part adds another copy of si.
        return SessionTools.db_n.date1_s + si + (!Tools.equal_b(SessionTools.db_n.date2_s, "") ? SessionTools.db_n.date2_s + si : "") + (!Tools.equal_b(SessionTools.db_n.date3_s, "") ? SessionTools.db_n.date3_s + si : "") + SessionTools.db_n.date4_s;
    }
    public string get_data_s(string s_si) {
        ResultBox l1 = new ResultBox();
        ResultBox l2 = new ResultBox();
        // Failure returns "", the same as an empty value.
        if (get_data_b(l1, l2, s_si, 0)) {
            return l1.s;
        }
        return "";
    }
    public bool get_data_b(ResultBox s_ni, ResultBox type_c_ni, string s_si) {
        return get_data_b(s_ni, type_c_ni, s_si, 0);
    }
    public bool get_data_b(ResultBox s_ni, ResultBox type_c_ni, string s_si, int sw_ii) {
        if (get_data_b(s_ni, type_c_ni, "", s_si, sw_ii)) {
            return true;
        }
        // A leading '$' succeeds only when the program list has exactly one entry. Other names are
        // retried with "$" only when there is more than one entry.
        if (SessionTools.program_c == 'T' || Tools.equal_b(Tools.get_c(s_si, 0), '%', '_', '#', '!', '@', '^', ' ')) {
            return false;
        }
        if (Tools.get_c(s_si, 0) == '$') {
            if (Tools.count(SessionTools.program_list_n.a) == 1) {
                return true;
            }
            return false;
        }
        if (1 >= Tools.count(SessionTools.program_list_n.a)) {
            return false;
        }
        if (get_data_b(s_ni, type_c_ni, "$", s_si, sw_ii)) {
            return true;
        }
        return false;
    }
}
