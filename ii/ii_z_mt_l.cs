using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Text;

// ii_z_mt_l: the engine (z_mt_n): the program stack and service objects, the text editor edit_b, switches, aliases, permissions, Z_ columns and SQL literals.
public class ii_z_mt_l {
    public ii_z_l z_n;

    //------------------------------------------------------------
    //  objects
    //------------------------------------------------------------
    public ii_db_l db_n;                    // SQL fragments of z_n.db_c (set_db_v)
    public ii_sql_l sql_n;                  // SQL layer of z_n.db_c (set_db_v)
    public ii_program_l program_n;          // top of program_list_n (set by ii_program_list_l)
    public ii_program_list_l program_list_n; // the program stack, created by the start
    public ii_url_l url_n;
    public ii_socket_l socket_n;
    public ii_cgi_l cgi_n;
    public ii_zip_l zip_n;
    public ii_listbox_l listbox_n;
    public ii_sc_l sc_n;                    // host window, set by the window start
    public ii_sc_l form_n;                  // the same window as sc_n (repaint_v)
    public object mouse_paint_n = null;
    public ArrayList read_a = new ArrayList();   // named READ_OPEN files
    public ArrayList write_a = new ArrayList();  // named WRITE_OPEN files
    public ii_data_l get_name_data_n = null;     // entry found or made by the get_name_* / set_name_* calls

    //------------------------------------------------------------
    //  state
    //------------------------------------------------------------
    public char program_c = ' ';            // 'T' time job, 'M' menu, 'F' file job, 'J' job from the menu
    public int sw_err;                      // SW_OFF, SW_ERROR or SW_ABORT
    public int sw_exit = 0;
    public int sw_keyboard = 0;
    public int sw_on_keyboard = 0;
    public int sw_use_job = 0;
    public string restore_db_s = "";
    public string pass_date_s = "";
    public string time_s = "";
    public string window_s = "";            // this window's number (process id), used in work names
    public int form_x_desktop;              // desktop size in columns and lines (window start may change)
    public int form_y_desktop;
    public float lang_font_org = 0f;        // font size of the language (window start)
    public readonly int BACKCOLOR = 0;      // index into z_n.Brush_nx for the '=' rules

    //------------------------------------------------------------
    //  message numbers: positions in z_n.lang_a
    //------------------------------------------------------------
    public readonly int txt_run = 0;
    public readonly int txt_person = 1;
    public readonly int txt_password = 2;
    public readonly int txt_ok_0 = 3;
    public readonly int txt_ok_1 = 4;
    public readonly int txt_ok_2 = 5;
    public readonly int txt_ok_3 = 6;
    public readonly int txt_ng_1 = 7;
    public readonly int txt_ng_data = 8;
    public readonly int txt_ng_find = 9;
    public readonly int txt_ng_none = 10;
    public readonly int txt_ng_same = 11;
    public readonly int txt_ng_xxxx = 12;
    public readonly int txt_xx_1 = 13;
    // The texts at those positions (put into an empty lang_a). The results of a record start
    // with its state: '2' the row is there (cancel and change may follow), '1' it is not.
    static readonly string[] LANG_SX = {
        "Running ...", "Person", "Password",
        "2OK", "1Cancelled", "2Added", "2Changed",
        "1NG cancel", "2NG other", "2NG exists", "1NG none", "2NG same", "2NG error",
        "2" };
    public int txt_person_cnt { get { return lang_width_i(txt_person); } }
    public int txt_password_cnt { get { return lang_width_i(txt_password); } }

    // Z_ columns (the same in ii/sql): name, type, and the session value of the add and last groups.
    static readonly string[] Z_NAME_SX = { "Z_CANCEL", "Z_ADD", "Z_ADD_PERSON", "Z_ADD_COMPUTER", "Z_ADD_JOB",
                                           "Z_LAST", "Z_LAST_PERSON", "Z_LAST_COMPUTER", "Z_LAST_JOB" };
    static readonly string[] Z_TYPE_SX = { "CHAR(1)", "CHAR(17)", "VARCHAR(20)", "VARCHAR(30)", "CHAR(10)",
                                           "CHAR(17)", "VARCHAR(20)", "VARCHAR(30)", "CHAR(10)" };
    static readonly int[] Z_WIDTH_IX = { 1, 17, 20, 30, 10, 17, 20, 30, 10 };

    static Random random_n = new Random();

    public ii_z_mt_l(ii_z_l z_ni) {
        z_n = z_ni;
        sw_err = z_n.SW_OFF;
        form_x_desktop = z_n.X_MAX;
        form_y_desktop = z_n.Y_MAX;
        window_s = "" + Process.GetCurrentProcess().Id;
        url_n = new ii_url_l(z_n, this);
        socket_n = new ii_socket_l();
        cgi_n = new ii_cgi_l(z_n);
        zip_n = new ii_zip_l(z_n);
        listbox_n = new ii_listbox_l();
        if (0 == z_n.lang_a.Count) z_n.lang_a.AddRange(LANG_SX);
        if ('\0' != z_n.db_c && ' ' != z_n.db_c) set_db_v();
    }

    //============================================================
    //  database
    //============================================================
    /// <summary>
    /// (Re)creates db_n and sql_n for z_n.db_c; an open SQL session is first closed with COMMIT.
    /// </summary>
    public void set_db_v() {
        if (null != sql_n) sql_n.sql_close_v(z_n.COMMIT, 0);
        db_n = new ii_db_l(z_n);
        sql_n = new ii_sql_l(z_n, this);
    }

    /// <summary>
    /// Sets the database software: db_soft_s, and db_c from it (a letter as it is, or a product
    /// name), then switches db_n and sql_n.
    /// </summary>
    public void set_db_soft_v(string db_soft_si) {
        string s = (db_soft_si ?? "").Trim().ToUpperInvariant();
        z_n.db_soft_s = db_soft_si ?? "";
        char c = 0 == s.Length ? ' ' : s[0];
        switch (s.Replace(" ", "")) {
            case "SQLSERVER": case "MSSQL":      c = 'M'; break;
            case "ORACLE":                       c = 'O'; break;
            case "POSTGRESQL": case "POSTGRES":  c = 'P'; break;
            case "MARIADB": case "MYSQL":        c = 'L'; break;
            case "DB2":                          c = 'I'; break;
            case "HIRDB":                        c = 'H'; break;
            case "SYMFOWARE":                    c = 'F'; break;
            case "FIREBIRD":                     c = 'D'; break;
            case "ODBC":                         c = 'X'; break;
        }
        z_n.db_c = c;
        set_db_v();
    }

    /// <summary>
    /// Password text for a login: REAL, TEST and LINK give the stored account password of the
    /// system file, LOGIN the _LOGIN_PASSWORD of the program; any other text is the password
    /// itself.
    /// </summary>
    public string password_s(string login_si) {
        switch ((login_si ?? "").Trim().ToUpperInvariant()) {
            case "REAL":  return z_n.password_real_s;
            case "TEST":  return z_n.password_test_s;
            case "LINK":  return z_n.password_link_s;
            case "LOGIN": return null == program_n ? "" : program_n.login_password_s;
        }
        return login_si ?? "";
    }

    /// <summary>
    /// Reads the switches kept in the ETC table (SYSTEM_KEY1='ZZZZZZ_SW', SYSTEM_KEY2 name,
    /// SYSTEM_ETC '+' or '-') into z_n.sw_a, which starts empty (an unknown switch counts as '+').
    /// </summary>
    public bool init_sw_b() {
        z_n.sw_a.Clear();
        return etc_read_b("ZZZZZZ_SW", z_n.sw_a);
    }

    /// <summary>
    /// Reads the fix data (@names) kept in the ETC table (SYSTEM_KEY1='ZZZZZZ_FIX', SYSTEM_KEY2
    /// name, SYSTEM_ETC value) into z_n.fix_a.
    /// </summary>
    public bool init_fix_b() {
        z_n.fix_a.Clear();
        return etc_read_b("ZZZZZZ_FIX", z_n.fix_a);
    }

    bool etc_read_b(string key1_si, ArrayList a_ai) {
        if (null == sql_n) {
            z_n.err_s = "not ready (db soft) ZZZZZZ_ETC_TABLE/" + key1_si;
            return false;
        }
        if (0 != sql_n.sql_dbo_zzzz("SELECT SYSTEM_KEY2,SYSTEM_ETC FROM " + sql_n.m_real_dbo_zzzzzz_s()
            + "_ETC_TABLE WHERE SYSTEM_KEY1='" + key1_si + "' AND Z_CANCEL=' ' ORDER BY SYSTEM_KEY2")) {
            z_n.err_s = "bad (sql) ZZZZZZ_ETC_TABLE/" + key1_si + " " + z_n.err_s;
            return false;
        }
        ArrayList row_a = sql_n.sql_a;
        for (int i = 0; i + 1 < row_a.Count; i += 2) {
            string name_s = ((string)row_a[i]).Trim().ToUpperInvariant();
            if (0 == name_s.Length) continue;
            ii_data_l data_n = new ii_data_l(name_s, z_n);
            data_n.data_s = ((string)row_a[i + 1]).TrimEnd();
            a_ai.Add(data_n);
        }
        return true;
    }

    //============================================================
    //  text editor
    //============================================================
    /// <summary>
    /// Edits a text: every "?name?" is replaced by the value of name as program_n.get_data_b gives
    /// it (e.g. ?_X? the alias in z_n.x_s, ?_Q? a '?', ?_L? '{', ?_TABLE?, ?_WHERE1? ...). The
    /// result goes to s_ni.s. On an unknown name or an unclosed '?' it is false with err_s set, and
    /// s_ni.s holds the text edited so far followed by the rest unedited.
    /// </summary>
    public bool edit_b(ii_zz_l s_ni, string s_si) {
        string text_s = s_si ?? "";
        StringBuilder out_n = new StringBuilder();
        int pos = 0;
        while (pos < text_s.Length) {
            int begin_i = text_s.IndexOf('?', pos);
            if (-1 == begin_i) {
                out_n.Append(text_s, pos, text_s.Length - pos);
                break;
            }
            out_n.Append(text_s, pos, begin_i - pos);
            int end_i = text_s.IndexOf('?', begin_i + 1);
            if (-1 == end_i) {
                z_n.err_s = "not found \"?\" (" + text_s.Substring(begin_i) + ")";
                s_ni.s = out_n.ToString() + text_s.Substring(begin_i);
                return false;
            }
            ii_zz_l value_n = new ii_zz_l();
            ii_zz_l type_n = new ii_zz_l();
            string name_s = text_s.Substring(begin_i + 1, end_i - begin_i - 1);
            if (null == program_n || !program_n.get_data_b(value_n, type_n, name_s)) {
                if (null == program_n) z_n.err_s = "not found (data name) (" + name_s + ")";
                s_ni.s = out_n.ToString() + text_s.Substring(begin_i);
                return false;
            }
            out_n.Append(value_n.s);
            pos = end_i + 1;
        }
        s_ni.s = out_n.ToString();
        return true;
    }

    public string edit_s(string s_si) {
        ii_zz_l s_n = new ii_zz_l();
        edit_b(s_n, s_si);
        return s_n.s;
    }

    /// <summary>
    /// Cuts the blanks (spaces, tabs, full-width spaces) out of s_ni.s.
    /// </summary>
    public void space_cut_v(ii_zz_l s_ni) {
        StringBuilder sb_n = new StringBuilder();
        foreach (char c in s_ni.s ?? "") {
            if (' ' != c && '\t' != c && '\u3000' != c) sb_n.Append(c);
        }
        s_ni.s = sb_n.ToString();
    }

    //============================================================
    //  names: switches (z_n.sw_a) and common data (z_n.common_a)
    //============================================================
    /// <summary>
    /// Finds name_si (upper case) in a_ai; true and get_name_data_n set when found.
    /// </summary>
    public bool get_name_b(ArrayList a_ai, string name_si) {
        string name_s = (name_si ?? "").Trim().ToUpperInvariant();
        foreach (ii_data_l data_n in a_ai) {
            if (data_n.name_s == name_s) {
                get_name_data_n = data_n;
                return true;
            }
        }
        get_name_data_n = null;
        return false;
    }

    /// <summary>
    /// Finds name_si in a_ai, adding it (empty) when missing; get_name_data_n is the entry.
    /// </summary>
    public bool get_name_add_b(ArrayList a_ai, string name_si) {
        if (!get_name_b(a_ai, name_si)) {
            get_name_data_n = new ii_data_l((name_si ?? "").Trim().ToUpperInvariant(), z_n);
            a_ai.Add(get_name_data_n);
        }
        return true;
    }

    /// <summary>
    /// Sets the data of name_si in a_ai (added when missing), e.g. a switch to "+" or "-".
    /// </summary>
    public bool set_name_data_b(ArrayList a_ai, string name_si, string data_si) {
        get_name_add_b(a_ai, name_si);
        get_name_data_n.data_s = data_si ?? "";
        return true;
    }

    /// <summary>
    /// The entry of a common ("#") name in z_n.common_a, made with data data_si when missing.
    /// </summary>
    public ii_data_l common_set_data_n(string name_si, string data_si) {
        if (!get_name_b(z_n.common_a, name_si)) {
            get_name_add_b(z_n.common_a, name_si);
            get_name_data_n.data_s = data_si ?? "";
        }
        return get_name_data_n;
    }

    //============================================================
    //  aliases
    //============================================================
    /// <summary>
    /// A table alias as SQL uses it: without a leading '&amp;' or trailing '.', upper case.
    /// </summary>
    public string alias_s(string name_si) {
        string s = (name_si ?? "").Trim();
        if (s.StartsWith("&")) s = s.Substring(1);
        if (s.EndsWith(".")) s = s.Substring(0, s.Length - 1);
        return s.Trim().ToUpperInvariant();
    }

    /// <summary>
    /// The alias of a data item, from its alias mark {marks,alias,...}: the marks '/', '@', '*' set
    /// slash_ni.i, at_ni.i, ast_ni.i; a table alias written in it ("&amp;D1" or "D1") sets
    /// amp_ni.i and is returned. Without one the result is "" and amp_ni.i 0.
    /// </summary>
    public string alias_s(ii_zz_l slash_ni, ii_zz_l at_ni, ii_zz_l ast_ni, ii_zz_l amp_ni, ii_data_l data_ni) {
        slash_ni.i = at_ni.i = ast_ni.i = amp_ni.i = 0;
        string name_s = "";
        foreach (char c in null == data_ni ? "" : (data_ni.alias_s ?? "")) {
            if ('/' == c) slash_ni.i = 1;
            else if ('@' == c) at_ni.i = 1;
            else if ('*' == c) ast_ni.i = 1;
            else name_s += c;
        }
        name_s = alias_s(name_s);
        if (0 < name_s.Length) amp_ni.i = 1;
        return name_s;
    }

    /// <summary>
    /// The alias part of a column name: "A.COL" gives A, "COL" the program's table alias ("" when
    /// the program has no table).
    /// </summary>
    public string set_alias_s(string name_si) {
        string s = (name_si ?? "").Trim();
        if (s.StartsWith("&")) s = s.Substring(1);
        int dot_i = s.LastIndexOf('.');
        if (0 <= dot_i) return alias_s(s.Substring(0, dot_i));
        if (null == program_n || 0 == (program_n.table_s ?? "").Trim().Length) return "";
        return alias_s(program_n.table_alias_s);
    }

    /// <summary>
    /// A column name with its alias: "A.COL" gives A.COL, "COL" the program's table alias + ".COL"
    /// or just COL when there is no alias.
    /// </summary>
    public string set_alias_column_name_s(string name_si) {
        string s = (name_si ?? "").Trim();
        if (s.StartsWith("&")) s = s.Substring(1);
        string alias2_s = set_alias_s(s);
        string column_s = s.Substring(s.LastIndexOf('.') + 1);
        return 0 == alias2_s.Length ? column_s : alias2_s + "." + column_s;
    }

    /// <summary>
    /// The search condition of a SET item: column (its select text, else the aliased name), the
    /// operator of mark3 ('=' default, &lt; &gt; &lt;= &gt;= &lt;&gt;, L/I/E as LIKE value%, %value%,
    /// %value, A as &gt;=, D as &lt;=, C as =) and the value as an SQL literal.
    /// </summary>
    public string set_where_s(ii_data_l data_ni) {
        string column_s = 0 < (data_ni.select_s ?? "").Trim().Length ? edit_s(data_ni.select_s.Trim())
                                                                     : set_alias_column_name_s(data_ni.name_s);
        string mark_s = (data_ni.mark3_s ?? "").Trim();
        switch (mark_s) {
            case "L": case "I": case "E": return column_s + " LIKE " + sql_data_s(data_ni, mark_s);
            case "A": mark_s = ">="; break;
            case "D": mark_s = "<="; break;
            case "": case "C": mark_s = "="; break;
        }
        return column_s + mark_s + sql_data_s(data_ni, "");
    }

    //============================================================
    //  permissions and parts
    //============================================================
    /// <summary>
    /// Whether elevated SQL (a DBO_/LOGIN_/OUT_ command, CONTROL=SQL_DBO ...) may be used: not in
    /// the menu program itself and not for a menu entry of security X.
    /// </summary>
    public bool menu_check_b(string s_si) {
        if ('M' == program_c || z_n.equal_b(z_n.menu_security_s, "X")) {
            z_n.err_s = "menu not use (" + s_si + ")";
            return false;
        }
        return true;
    }

    /// <summary>
    /// A permission (4 letters or digits) may be taken when it is the menu's, the person's or the
    /// program's own permission, or when one of those is ZZZZ.
    /// </summary>
    public bool check_permission_b(string permission_si, string cmd_si) {
        string s = (permission_si ?? "").Trim();
        string program_s = null == program_n ? "" : program_n.job_permission_default_s;
        if (4 != s.Length || !letter_digit_b(s)) {
            z_n.err_s = "bad (permission) " + cmd_si + s;
            return false;
        }
        if (z_n.equal_b(s, z_n.menu_permission_s, z_n.person_permission_s, program_s)
         || z_n.equal_b("ZZZZ", z_n.menu_permission_s, z_n.person_permission_s, program_s)) return true;
        z_n.err_s = "not permission " + cmd_si + s;
        return false;
    }

    /// <summary>
    /// A part is 2 letters or digits.
    /// </summary>
    public bool check_part_b(string part_si, string cmd_si) {
        string s = (part_si ?? "").Trim();
        if (2 != s.Length || !letter_digit_b(s)) {
            z_n.err_s = "bad (part) " + cmd_si + s;
            return false;
        }
        return true;
    }

    static bool letter_digit_b(string s_si) {
        foreach (char c in s_si) {
            if (!('A' <= c && 'Z' >= c) && !('0' <= c && '9' >= c)) return false;
        }
        return true;
    }

    //============================================================
    //  Z_ columns
    //============================================================
    /// <summary>
    /// All Z_ column names joined by ',', each between quote_si ("" or "'" for a list of literals).
    /// </summary>
    public string z_all_name_s(string quote_si) {
        string s = "";
        foreach (string name_s in Z_NAME_SX) s += (0 == s.Length ? "" : ",") + quote_si + name_s + quote_si;
        return s;
    }

    /// <summary>
    /// Column definitions of the Z_ columns for CREATE TABLE.
    /// </summary>
    public string z_create_s() {
        string s = "";
        for (int i = 0; i < Z_NAME_SX.Length; i++) {
            s += (0 == i ? "" : ",") + Z_NAME_SX[i] + " " + Z_TYPE_SX[i] + " DEFAULT ' ' NOT NULL";
        }
        return s;
    }

    public string z_insert_name_s() {
        return z_all_name_s("");
    }

    /// <summary>
    /// Values of the Z_ columns for a new row: live, added and last written now by this person,
    /// computer and job.
    /// </summary>
    public string z_insert_value_s() {
        return "' '," + z_group_value_s(1) + "," + z_group_value_s(5);
    }

    /// <summary>
    /// SET part for the Z_ columns. CHANGE stamps the last write; CANCEL also sets Z_CANCEL='1';
    /// ADD revives a row (Z_CANCEL blank, added now). ADD_CHANGE and ADD_CHANGE_PROGRAM revive a
    /// cancelled row as added and stamp a live one as changed; prefix_si qualifies the old values
    /// (e.g. "O."). ADD_CHANGE1 / ADD_CHANGE2 give its column list and value list for the
    /// (columns)=(SELECT values ...) form.
    /// </summary>
    public string z_update_s(string kind_si, string prefix_si, string person_si) {
        string p = prefix_si ?? "";
        string last_s = z_set_s(5, 8, null);
        switch (kind_si) {
            case "CANCEL":
                return "Z_CANCEL='1'," + last_s;
            case "ADD":
                return "Z_CANCEL=' '," + z_set_s(1, 4, null) + "," + last_s;
            case "ADD_CHANGE":
            case "ADD_CHANGE_PROGRAM":
                // Z_CANCEL is set last: MariaDB reads earlier assignments of the same row.
                return z_set_s(1, 4, p) + "," + last_s + ",Z_CANCEL=' '";
            case "ADD_CHANGE1":
                return string.Join(",", Z_NAME_SX, 1, 8) + ",Z_CANCEL";
            case "ADD_CHANGE2":
                return z_value_s(1, p) + "," + z_value_s(2, p) + "," + z_value_s(3, p) + "," + z_value_s(4, p)
                     + "," + z_group_value_s(5) + ",' '";
        }
        return last_s;
    }

    // "NAME=value,..." for the Z_ columns from_ii..to_ii (see z_value_s for case_prefix_si).
    string z_set_s(int from_ii, int to_ii, string case_prefix_si) {
        string s = "";
        for (int i = from_ii; i <= to_ii; i++) {
            s += (i == from_ii ? "" : ",") + Z_NAME_SX[i] + "=" + z_value_s(i, case_prefix_si);
        }
        return s;
    }

    // Values of one group: time, person, computer, job (from_ii 1 add, 5 last).
    string z_group_value_s(int from_ii) {
        return z_value_s(from_ii, null) + "," + z_value_s(from_ii + 1, null) + ","
             + z_value_s(from_ii + 2, null) + "," + z_value_s(from_ii + 3, null);
    }

    // Value of Z_ column i: the time now or the session's person, computer or job, cut to its
    // width. With case_prefix_si (not null) a live row keeps its old value:
    // CASE WHEN <prefix>Z_CANCEL=' ' THEN <prefix>column ELSE value END.
    string z_value_s(int i_ii, string case_prefix_si) {
        string value_s;
        if (1 == i_ii % 4) value_s = null == db_n ? "' '" : db_n.now17_s;
        else {
            string s = 2 == i_ii % 4 ? z_n.person_s : 3 == i_ii % 4 ? z_n.computer_s : z_n.job_s;
            s = (s ?? "").Trim();
            if (s.Length > Z_WIDTH_IX[i_ii]) s = s.Substring(0, Z_WIDTH_IX[i_ii]);
            value_s = sql_char_s(s);
        }
        if (null == case_prefix_si) return value_s;
        return "CASE WHEN " + case_prefix_si + "Z_CANCEL=' ' THEN " + case_prefix_si + Z_NAME_SX[i_ii] + " ELSE " + value_s + " END";
    }

    //============================================================
    //  SQL literals
    //============================================================
    /// <summary>
    /// A value made safe inside '...': quotes doubled, and on MariaDB backslashes doubled.
    /// </summary>
    public string sql_string_s(string s_si) {
        string s = (s_si ?? "").Replace("'", "''");
        if ('L' == z_n.db_c) s = s.Replace("\\", "\\\\");
        return s;
    }

    /// <summary>
    /// A character literal; an empty value is a single blank, as the tables keep it.
    /// </summary>
    public string sql_char_s(string s_si) {
        return "'" + (string.IsNullOrEmpty(s_si) ? " " : sql_string_s(s_si)) + "'";
    }

    public string sql_nchar_s(string s_si) {
        return (null == db_n ? "" : db_n.n_s) + sql_char_s(s_si);
    }

    /// <summary>
    /// The value of a data item as an SQL literal by its type: numbers plain (empty as 0), E
    /// date-times edited (empty as NULL), '/' national, other text quoted. like_kind_si L, I or E
    /// makes a LIKE pattern value%, %value% or %value.
    /// </summary>
    public string sql_data_s(ii_data_l data_ni, string like_kind_si) {
        string type_s = data_ni.type1_s ?? " ";
        string data_s = data_ni.data_s ?? "";
        bool nchar_b = 0 <= type_s.IndexOf('/');
        switch (like_kind_si) {
            case "L": data_s = data_s.Trim() + "%"; break;
            case "I": data_s = "%" + data_s.Trim() + "%"; break;
            case "E": data_s = "%" + data_s.Trim(); break;
            default:
                if (type_s.StartsWith("+") || type_s.StartsWith("-") || type_s.StartsWith("F")) {
                    data_s = data_s.Trim().Replace(",", "");
                    return 0 == data_s.Length ? "0" : data_s;
                }
                if (type_s.StartsWith("E")) {
                    if (0 == data_s.Trim().Length) return "NULL";
                    return sql_char_s(z_n.date_time_edit_s(data_s.Trim(), 2));
                }
                break;
        }
        return nchar_b ? sql_nchar_s(data_s) : sql_char_s(data_s);
    }

    //============================================================
    //  files, work names, other jobs
    //============================================================
    /// <summary>
    /// A file name in the TMP directory; a name with a drive or a rooted path stays as it is.
    /// </summary>
    public string get_tmp_file_s(string name_si) {
        string s = name_si ?? "";
        if (0 <= s.IndexOf(':') || s.StartsWith("/") || s.StartsWith("\\")) return s;
        return z_n.get_tmp_path_s(z_n.dir_s) + s;
    }

    /// <summary>
    /// This run's work key: the computer name (letters and digits, at most 15) and the window.
    /// </summary>
    public string work_s() {
        string s = "";
        foreach (char c in (z_n.computer_s ?? "").ToUpperInvariant()) {
            if (('A' <= c && 'Z' >= c) || ('0' <= c && '9' >= c)) s += c;
        }
        if (15 < s.Length) s = s.Substring(0, 15);
        return (0 == s.Length ? "PC" : s) + "_" + window_s;
    }

    /// <summary>
    /// Name of this run's work objects (tables, procedures) in the work area of the database.
    /// </summary>
    public string work_table_s() {
        return db_n.db_s("__W", z_n.real_test_s, z_n.inp_out_s, "", "", z_n.db_c, z_n) + work_s();
    }

    /// <summary>
    /// Parameters put between a server batch and its own arguments: the program options
    /// (_EXE_OPTION, e.g. the system file), set off by blanks.
    /// </summary>
    public string bat_param_s() {
        string s = (z_n.exe_option_s ?? "").Trim();
        return 0 == s.Length ? " " : " " + s + " ";
    }

    /// <summary>
    /// Starts another job without waiting: [mono] &lt;this exe&gt; J &lt;system file&gt; BIN/&lt;job&gt;.TXT
    /// &lt;args (ZZZZZZ_ARG_NAME=value ...)&gt; &lt;REAL|TEST&gt;. 0 when started, 1 with err_s.
    /// </summary>
    public int process_i(string job_si, string args_si, string real_test_si) {
        string exe_s = exe_file_s();
        string system_file_s = z_n.get_bin_path_s() + z_n.server_name_s + "_" + z_n.system_s + ".I";
        string arg_s = "J " + quote_s(system_file_s) + " " + quote_s(z_n.get_bin_path_s() + (job_si ?? "").Trim() + ".TXT");
        foreach (string a in (args_si ?? "").Split(new char[] { ',', ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries)) {
            arg_s += " " + a;
        }
        string real_test_s = (real_test_si ?? "").Trim();
        arg_s += " " + (0 == real_test_s.Length ? z_n.test_s : real_test_s);
        try {
            ProcessStartInfo info_n = 'W' == z_n.os_c ? new ProcessStartInfo(exe_s, arg_s)
                                                       : new ProcessStartInfo("mono", quote_s(exe_s) + " " + arg_s);
            info_n.UseShellExecute = false;
            trace_v(0, ":process(" + info_n.FileName + " " + info_n.Arguments + ")");
            Process.Start(info_n);
        }
        catch (Exception e) {
            z_n.err_s = "process error (" + job_si + ") " + e.Message;
            return 1;
        }
        return 0;
    }

    // This program (ii.exe), also when the engine runs inside another process.
    string exe_file_s() {
        string s = System.Reflection.Assembly.GetExecutingAssembly().Location;
        return string.IsNullOrEmpty(s) ? z_n.exe_path_s + z_n.exe_name_s : s;
    }

    static string quote_s(string s_si) {
        return 0 <= s_si.IndexOf(' ') ? "\"" + s_si + "\"" : s_si;
    }

    /// <summary>
    /// Time-job log: one tab-separated line (time, the four texts) added to TMP/TIME_LOG.TXT.
    /// </summary>
    public void insert_time_log(string s1_si, string job_si, string s3_si, string message_si) {
        string line_s = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss") + "\t" + s1_si + "\t" + job_si
                      + "\t" + s3_si + "\t" + message_si;
        trace_v(0, ":time_log(" + line_s + ")");
        append_v(z_n.get_tmp_path_s(z_n.dir_s) + "TIME_LOG.TXT", line_s);
    }

    /// <summary>
    /// Trace line, added to TMP/TRACE_&lt;job&gt;.TXT: level 0 only while _TRACE is 1, other levels
    /// (errors) always.
    /// </summary>
    public void trace_v(int level_ii, string s_si) {
        if (0 == level_ii && !z_n.equal_b(z_n.sw_trace_s, "1")) return;
        try {
            append_v(z_n.get_tmp_path_s(z_n.dir_s) + "TRACE_" + z_n.job_s + ".TXT",
                     DateTime.Now.ToString("HH:mm:ss.fff") + " " + level_ii + " " + s_si);
        }
        catch (Exception) {
            // tracing never stops a job
        }
    }

    static void append_v(string file_si, string line_si) {
        try {
            File.AppendAllText(file_si, line_si + Environment.NewLine, Encoding.UTF8);
        }
        catch (IOException) {
        }
        catch (UnauthorizedAccessException) {
        }
    }

    /// <summary>
    /// Window title: system name, then [title] in the menu or the job and its name, and TEST.
    /// </summary>
    public void title_bar_v() {
        if (null == sc_n) return;
        string s = (string)z_n.system_name_s;
        if (string.IsNullOrEmpty(s)) s = z_n.system_s;
        s += 'M' == program_c ? " [" + z_n.title_s + "]" : " " + z_n.job_s + " (" + z_n.job_name_s + ")";
        if (z_n.equal_b(z_n.test_s, "TEST")) s += " [TEST]";
        sc_n.Text = s;
    }

    /// <summary>
    /// A random whole number from 0 to count_ii-1 (_RANDOM).
    /// </summary>
    public string random_s(int count_ii) {
        lock (random_n) {
            return "" + random_n.Next(1 > count_ii ? 1 : count_ii);
        }
    }

    // Display width of a message of z_n.lang_a (the person and password prompts).
    int lang_width_i(int i_ii) {
        if (null == z_n.lang_a || i_ii >= z_n.lang_a.Count) return 10;
        return z_n.form_length((string)z_n.lang_a[i_ii]);
    }
}
