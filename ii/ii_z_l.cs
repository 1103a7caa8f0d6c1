// ii_z_l: the utility object z_n: text, number, date, list and CSV helpers, the parse cursor over
// the current program line, and the session state of one run.
using System;
using System.Collections;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;

public class ii_z_l {
    // ---- constants ----
    public readonly int  SW_OFF  = 0;   // no error (z_mt_n.sw_err, set data results)
    public readonly int  SW_ERROR = 1;  // an error rc: any non-zero rc is an error, 9 is kept for hard aborts
    public readonly int  SW_ABORT = 2;
    public readonly int  SW_ON   = 3;
    public readonly int  NOT_TRANSACTION = 0;
    public readonly int  COMMIT   = 1;
    public readonly int  ROLLBACK = 2;
    public readonly int  X_MAX = 80;    // screen columns
    public readonly int  Y_MAX = 24;    // screen lines
    public readonly char FRAMEWORK_C = '4';   // I<name><os_c>4.EXE
    // kind_code values
    public readonly int  SURROGATE = 3;
    public readonly int  UNION     = 4;
    // Column type names by kind, read by scripts as _CHECK2_TYPE*.
    public readonly string CHECK2_TYPE1_CHAR_S     = "CHAR";
    public readonly string CHECK2_TYPE1_NCHAR_S    = "NCHAR";
    public readonly string CHECK2_TYPE1_DECIMAL_S  = "DECIMAL";
    public readonly string CHECK2_TYPE1_DATETIME_S = "DATETIME";
    public readonly string CHECK2_TYPE1_FLOAT_S    = "FLOAT";
    public readonly string CHECK2_TYPE1_INT_S      = "INT";
    public readonly string CHECK2_TYPE2_CHAR_S     = "VARCHAR";
    public readonly string CHECK2_TYPE2_NCHAR_S    = "NVARCHAR";
    public readonly string CHECK2_TYPE2_DECIMAL_S  = "NUMERIC";

    // ---- parse cursor: prog_s_n.s is the current text, prog_n.i the read position ----
    public ii_zz_l prog_n   = new ii_zz_l();
    public ii_zz_l prog_s_n = new ii_zz_l();
    public ii_zz_l prog_c_n = new ii_zz_l();   // delimiter found by the last prog_word_b
    public string  prog_save_s = "";

    // ---- results of the conversion helpers and of the last SQL ----
    public bool   return_b        = false;
    public string err_s           = "";
    public string err2_s          = "";
    public string err3_s          = "";
    public string err11_s         = "";
    public string err21_s         = "";
    public string equal_err_s     = "not equal (value)";
    public string db_error_s      = "";
    public string db_i_error_s    = "";
    public int    db_record_cnt   = 0;
    public int    db_column_cnt   = 0;
    public int    db_affected_cnt = 0;
    public int    db_cancel       = -1;
    public int    sql_count_123   = 0;
    public int    sql_limit       = 0;
    public int    split_count     = 0;
    public string sql_s           = "";
    public string sql_old_s       = "";

    // ---- lists ----
    public ArrayList program_a        = new ArrayList();  // (file number, sequence, text) per line
    public int       program_a_max    = 0;
    public ArrayList program_name_a   = new ArrayList();
    public ArrayList copy_etc_name_a  = new ArrayList();
    public ArrayList copy_etc_start_a = new ArrayList();
    public ArrayList copy_etc_end_a   = new ArrayList();
    public ArrayList sw_a       = new ArrayList();
    public ArrayList fix_a      = new ArrayList();
    public ArrayList common_a   = new ArrayList();  // [0] _COUNTER, [1] the shared "!" slot
    public ArrayList security_a = new ArrayList();
    public ArrayList lang_a     = new ArrayList();
    public string[]  parameter_sx = new string[0];

    // ---- session ----
    public char   os_c;
    public string dir_s;
    public string os_drive_s;
    public string os_ver_s;
    public char   db_c          = ' ';
    public string db_soft_s     = "";
    public string server_name_s = "";
    public string system_s      = "";
    public string system_name_s = "";
    public string instance_s    = "";
    public string setup_s       = "";
    public int    sw_setup      = 0;
    public string lang_s        = "";
    public string lang_system_s = "";
    public string main_program_s = "";
    public string job_s         = "";
    public string job_name_s    = "";
    public string job_cgi_s     = "";
    public string title_s       = "";
    public char   head_c        = 'N';
    public char   input_c       = ' ';
    public string part_s        = "";
    public string x_s           = "";
    public string set_s         = "";
    public string page_sw_s     = "";
    public string trim_trim_s   = "";
    public string inp_out_s     = "";
    public string test_s        = "REAL";
    public string real_test_s   = "REAL";
    public string menu_kind_s   = "";
    public string menu_permission_s = "";
    public string menu_security_s   = "";
    public string person_s          = "";
    public string person_name_s     = "";
    public string person_security_s = "";
    public string person_permission_s = "";
    public string person_cgi_s      = "";
    public string password_s        = "";
    public string password_cgi_s    = "";
    public string password_real_s   = "";
    public string password_test_s   = "";
    public string password_link_s   = "";
    public string password64_check_s = "";
    public string computer_s;
    public string exe_name_s   = "";
    public string exe_path_s   = "";
    public string exe_param_s  = "";
    public string exe_option_s = "";
    public string hh_s;
    public string mm_s;
    public string iv_s         = "";
    public string registry_s     = "";
    public string registry_key_s = "";
    public string cgi_info_s       = "";
    public string cgi_info_begin_s = "";
    public string cgi_info_job_s   = "";
    public string cgi_info_end_s   = "";
    public bool   cgi_password_b   = false;
    public string receive_s      = "";
    public string receive_sw_s   = "";
    public string receive_job_s  = "";
    public string receive_lang_s = "";
    public string receive_person_s = "";
    public string receive_system_s = "";
    public string receive_computer_name_s = "";
    public int    sw_cgi        = 0;
    public int    sw_program    = -1;
    public int    sw_return_sql = 0;
    public int    sw_beep       = 0;
    public bool   sw_click_b    = false;
    public string sw_trace_s    = "0";
    public int    timeout_connect = 15;
    public int    timeout_sql     = 30;
    public string font_s;
    public string font_org_s;

    // Colour codes, in the order of Brush_nx.
    readonly string COLOR_S = "NWRLGYCMS";
    Font    font_n   = null;
    Brush[] brush_nx = null;

    public ii_z_l() {
        bool windows_b = (Path.DirectorySeparatorChar == '\\');
        os_c       = windows_b ? 'W' : 'U';
        dir_s      = "" + Path.DirectorySeparatorChar;
        // The work tree is <os_drive_s>/I: the system drive on Windows, the home folder elsewhere.
        os_drive_s = windows_b ? trim_end_s(Path.GetPathRoot(Environment.SystemDirectory)).TrimEnd('\\')
                               : Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        os_ver_s   = Environment.OSVersion.ToString();
        computer_s = replace_s(upper_s(machine_name_s()), '-', '_');
        hh_s       = DateTime.Now.ToString("HH");
        mm_s       = DateTime.Now.ToString("mm");
        font_org_s = font_s = windows_b ? "MS Gothic" : FontFamily.GenericMonospace.Name;
        ii_data_l counter_n = new ii_data_l("_COUNTER", this);
        counter_n.type1_s = "+";
        counter_n.data_s  = "1";
        add_v(common_a, counter_n);
        add_v(common_a, new ii_data_l("!", this));
    }

    // ================= comparison and text =================

    /// <summary>True when the first value equals any one of the others.</summary>
    public bool equal_b(string s_si, params string[] a_sxi) {
        foreach (string a_s in a_sxi) if (string.Equals(s_si ?? "", a_s ?? "", StringComparison.Ordinal)) return true;
        return false;
    }
    public bool equal_b(char c_ci, params char[] a_cxi) {
        foreach (char a_c in a_cxi) if (c_ci == a_c) return true;
        return false;
    }
    public bool equal_b(int i_ii, params int[] a_ixi) {
        foreach (int a_i in a_ixi) if (i_ii == a_i) return true;
        return false;
    }

    /// <summary>
    /// Compares v2 with v1 by the type mark and returns 0 when the relation is one of those asked
    /// (lt: v2 less, eq: equal, gt: v2 greater), 1 when not, 9 when a number is not numeric.
    /// op_ni.s gets the operator text for the trace.
    /// </summary>
    public int compare(ii_zz_l op_ni, string v1_si, char type_ci, int lt_ii, int eq_ii, int gt_ii, string v2_si) {
        op_ni.s = (0 != gt_ii ? ">" : "") + (0 != lt_ii ? "<" : "") + (0 != eq_ii ? "=" : "");
        if ("<>" == op_ni.s) op_ni.s = "!=";
        int cmp_i;
        if (equal_b(type_ci, '+', '-', 'F')) {
            decimal d1 = to_decimal_d(equal_b(trim_s(v1_si), "") ? "0" : v1_si, '-', 0m, 0);
            bool    b1 = return_b;
            decimal d2 = to_decimal_d(equal_b(trim_s(v2_si), "") ? "0" : v2_si, '-', 0m, 0);
            if (b1 && return_b) {
                cmp_i = d2.CompareTo(d1);
            } else {
                double o1 = to_double_o(equal_b(trim_s(v1_si), "") ? "0" : v1_si, 0d, 0);
                b1 = return_b;
                double o2 = to_double_o(equal_b(trim_s(v2_si), "") ? "0" : v2_si, 0d, 0);
                if (!b1 || !return_b) {
                    err_s = "not numeric (" + (b1 ? v2_si : v1_si) + ")";
                    return 9;
                }
                cmp_i = o2.CompareTo(o1);
            }
        } else {
            cmp_i = string.CompareOrdinal(v2_si ?? "", v1_si ?? "");
        }
        if ((cmp_i < 0 && 0 != lt_ii) || (cmp_i == 0 && 0 != eq_ii) || (cmp_i > 0 && 0 != gt_ii)) return 0;
        return 1;
    }

    public bool starts_with_b(string s_si, string s2_si) { return (s_si ?? "").StartsWith(s2_si ?? "", StringComparison.Ordinal); }
    public bool ends_with_b(string s_si, string s2_si)   { return (s_si ?? "").EndsWith(s2_si ?? "", StringComparison.Ordinal); }
    public bool find_char_b(char c_ci, string s_si)      { return -1 != (s_si ?? "").IndexOf(c_ci); }

    public int length(string s_si) { return null == s_si ? 0 : s_si.Length; }
    public int length(byte[] b_bxi) { return null == b_bxi ? 0 : b_bxi.Length; }

    /// <summary>Character at a position; a blank outside the text.</summary>
    public char get_c(string s_si, int i_ii) {
        if (null == s_si || 0 > i_ii || s_si.Length <= i_ii) return ' ';
        return s_si[i_ii];
    }
    public string substring_s(string s_si, int start_ii) {
        return substring_s(s_si, start_ii, length(s_si));
    }
    /// <summary>Like Substring, but a start or length past the text is cut to it.</summary>
    public string substring_s(string s_si, int start_ii, int length_ii) {
        if (null == s_si) return "";
        if (0 > start_ii) start_ii = 0;
        if (start_ii >= s_si.Length || 0 >= length_ii) return "";
        if (length_ii > s_si.Length - start_ii) length_ii = s_si.Length - start_ii;
        return s_si.Substring(start_ii, length_ii);
    }
    public string trim_s(string s_si)     { return (s_si ?? "").Trim(); }
    public string trim_end_s(string s_si) { return (s_si ?? "").TrimEnd(' '); }
    public string upper_s(string s_si)    { return (s_si ?? "").ToUpperInvariant(); }
    public string lower_s(string s_si)    { return (s_si ?? "").ToLowerInvariant(); }
    public char to_upper_c(char c_ci)     { return char.ToUpperInvariant(c_ci); }
    public string replace_s(string s_si, string old_si, string new_si) {
        if (null == s_si) return "";
        if (string.IsNullOrEmpty(old_si)) return s_si;
        return s_si.Replace(old_si, new_si ?? "");
    }
    public string replace_s(string s_si, char old_ci, char new_ci) { return (s_si ?? "").Replace(old_ci, new_ci); }
    /// <summary>Each CR and each LF becomes c_ci.</summary>
    public string replace_rn_s(string s_si, char c_ci) { return (s_si ?? "").Replace('\r', c_ci).Replace('\n', c_ci); }
    public string[] split_sx(string s_si, char c_ci) { return (s_si ?? "").Split(c_ci); }
    public string new_line_s() { return ('W' == os_c) ? "\r\n" : "\n"; }
    public string pad_start_s(string s_si, int width_ii) { return pad_start_s(s_si, width_ii, ' '); }
    public string pad_start_s(string s_si, int width_ii, char c_ci) { return (s_si ?? "").PadLeft(Math.Max(0, width_ii), c_ci); }
    public string pad_end_s(string s_si, int width_ii) { return pad_end_s(s_si, width_ii, ' '); }
    public string pad_end_s(string s_si, int width_ii, char c_ci) { return (s_si ?? "").PadRight(Math.Max(0, width_ii), c_ci); }

    public int index(string s_si, char c_ci)                 { return (s_si ?? "").IndexOf(c_ci); }
    public int index(string s_si, char c_ci, int start_ii)   { return (null == s_si || start_ii >= s_si.Length) ? -1 : s_si.IndexOf(c_ci, Math.Max(0, start_ii)); }
    public int index(string s_si, string s2_si)              { return (s_si ?? "").IndexOf(s2_si ?? "", StringComparison.Ordinal); }
    public int index(string s_si, string s2_si, int start_ii) { return (null == s_si || start_ii > s_si.Length) ? -1 : s_si.IndexOf(s2_si ?? "", Math.Max(0, start_ii), StringComparison.Ordinal); }
    public int index(ArrayList a_ai, string s_si)            { return null == a_ai ? -1 : a_ai.IndexOf(s_si); }
    public int index(string[] a_sxi, string s_si)            { return null == a_sxi ? -1 : Array.IndexOf(a_sxi, s_si); }
    public int index_any(string s_si, char[] c_cxi)          { return (s_si ?? "").IndexOfAny(c_cxi); }
    public int index_any(string s_si, char[] c_cxi, int start_ii) { return (null == s_si || start_ii >= s_si.Length) ? -1 : s_si.IndexOfAny(c_cxi, Math.Max(0, start_ii)); }
    public int last_index(string s_si, char c_ci)            { return (s_si ?? "").LastIndexOf(c_ci); }
    public int last_index(string s_si, string s2_si)         { return (s_si ?? "").LastIndexOf(s2_si ?? "", StringComparison.Ordinal); }

    /// <summary>The column part of a dotted name: the text after the first '.'.</summary>
    public string dot_string_s(string s_si) { return substring_s(s_si, index(s_si, '.') + 1); }

    /// <summary>Splits a comma list; commas inside single quotes or parentheses do not split.</summary>
    public ArrayList split_comma_a(string s_si) {
        ArrayList a_a = new ArrayList();
        string    t_s = s_si ?? "";
        int level_i = 0, start_i = 0;
        bool quote_b = false;
        for (int i = 0; i < t_s.Length; i++) {
            char c = t_s[i];
            if ('\'' == c) quote_b = !quote_b;
            else if (!quote_b && '(' == c) level_i++;
            else if (!quote_b && ')' == c && 0 < level_i) level_i--;
            else if (!quote_b && 0 == level_i && ',' == c) {
                a_a.Add(trim_s(t_s.Substring(start_i, i - start_i)));
                start_i = i + 1;
            }
        }
        a_a.Add(trim_s(t_s.Substring(start_i)));
        return a_a;
    }

    /// <summary>"A=1,B+='x',C" gives "A,B,C": the names of a name=value list.</summary>
    public string name_only_s(string s_si) {
        string out_s = "";
        ArrayList a_a = split_comma_a(replace_s(replace_s(s_si, "\r", ""), "\n", ""));
        for (int i = 0; i < count(a_a); i++) {
            string item_s = (string)get_n(a_a, i);
            int    x      = index_any(item_s, new char[] { '=', '+' });
            out_s += (0 == i ? "" : ",") + trim_s(-1 == x ? item_s : substring_s(item_s, 0, x));
        }
        return out_s;
    }

    /// <summary>The type mark of a database column type: ' ' text, '/' national text, 'E' date-time, '-' number.</summary>
    public string type_s(string type_si) {
        string t_s = upper_s(trim_s(type_si));
        if (starts_with_b(t_s, "N") && (-1 != index(t_s, "CHAR") || -1 != index(t_s, "TEXT"))) return "/";
        if (-1 != index(t_s, "NATIONAL")) return "/";
        if (-1 != index(t_s, "CHAR") || -1 != index(t_s, "TEXT") || -1 != index(t_s, "CLOB") || -1 != index(t_s, "STRING")) return " ";
        if (-1 != index(t_s, "DATE") || -1 != index(t_s, "TIME")) return "E";
        return "-";
    }

    // ================= numbers =================

    /// <summary>
    /// Parses an int. Sign mode '-' takes any sign, '+' no negative, '0' only values above zero.
    /// return_b tells success; on failure default_ii is returned and, with err_sw_ii 1, err_s set.
    /// </summary>
    public int to_int(string s_si, char sign_ci, int default_ii, int err_sw_ii) {
        long   l;
        string t_s = trim_s(s_si);
        return_b = false;
        bool ok_b = 0 < t_s.Length;
        for (int i = 0; ok_b && i < t_s.Length; i++)
            if (!(char.IsDigit(t_s[i]) && t_s[i] < 128) && !(0 == i && 1 < t_s.Length && ('+' == t_s[i] || '-' == t_s[i]))) ok_b = false;
        if (!ok_b || !long.TryParse(t_s, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out l) || l > int.MaxValue || l < int.MinValue) {
            if (1 == err_sw_ii) err_s = "not numeric (" + s_si + ")";
            return default_ii;
        }
        if (('+' == sign_ci && 0 > l) || ('0' == sign_ci && 0 >= l)) {
            if (1 == err_sw_ii) err_s = ('0' == sign_ci ? "not over zero (" : "not plus (") + s_si + ")";
            return default_ii;
        }
        return_b = true;
        return (int)l;
    }
    public int to_int(string s_si) { return to_int(s_si, '-', 0, 0); }
    public int to_int(char c_ci) {
        return_b = ('0' <= c_ci && '9' >= c_ci);
        return return_b ? c_ci - '0' : 0;
    }

    /// <summary>Parses a decimal (sign and point, no exponent); same sign modes as to_int.</summary>
    public decimal to_decimal_d(string s_si, char sign_ci, decimal default_di, int err_sw_ii) {
        decimal d;
        string  t_s = trim_s(s_si);
        return_b = false;
        if (0 == t_s.Length || -1 != index_any(t_s, new char[] { ',', ' ' }) ||
            !decimal.TryParse(t_s, NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint, CultureInfo.InvariantCulture, out d)) {
            if (1 == err_sw_ii) err_s = "not numeric (" + s_si + ")";
            return default_di;
        }
        if (('+' == sign_ci && 0m > d) || ('0' == sign_ci && 0m >= d)) {
            if (1 == err_sw_ii) err_s = "not plus (" + s_si + ")";
            return default_di;
        }
        return_b = true;
        return d;
    }
    public decimal decimal_d(int i_ii) { return i_ii; }

    /// <summary>Parses a double (exponent allowed); return_b tells success.</summary>
    public double to_double_o(string s_si, double default_oi, int err_sw_ii) {
        double o;
        return_b = double.TryParse(trim_s(s_si), NumberStyles.Float, CultureInfo.InvariantCulture, out o)
                   && !double.IsNaN(o) && !double.IsInfinity(o);
        if (!return_b) {
            if (1 == err_sw_ii) err_s = "not numeric (" + s_si + ")";
            return default_oi;
        }
        return o;
    }

    public string to_string_s(int i_ii)     { return i_ii.ToString(CultureInfo.InvariantCulture); }
    /// <summary>The number written in digits_ii digits, zeros in front.</summary>
    public string to_string_s(int i_ii, int digits_ii) { return (0 > i_ii ? "-" : "") + Math.Abs((long)i_ii).ToString(CultureInfo.InvariantCulture).PadLeft(Math.Max(0, digits_ii), '0'); }
    public string to_string_s(char c_ci)    { return c_ci.ToString(); }
    public string to_string_s(double o_oi)  { return o_oi.ToString("R", CultureInfo.InvariantCulture); }
    public string to_string_s(decimal d_di) { return d_di.ToString(CultureInfo.InvariantCulture); }
    public string to_string_s(byte b_bi)    { return b_bi.ToString(CultureInfo.InvariantCulture); }

    /// <summary>Value of a hexadecimal digit, -1 for any other character.</summary>
    public int hex(char c_ci) {
        if ('0' <= c_ci && '9' >= c_ci) return c_ci - '0';
        if ('A' <= c_ci && 'F' >= c_ci) return c_ci - 'A' + 10;
        if ('a' <= c_ci && 'f' >= c_ci) return c_ci - 'a' + 10;
        return -1;
    }
    public int max_value() { return int.MaxValue; }

    // ================= lists =================

    public int count(ICollection a_ai) { return null == a_ai ? 0 : a_ai.Count; }
    public object get_n(ArrayList a_ai, int i_ii) { return (null == a_ai || 0 > i_ii || a_ai.Count <= i_ii) ? null : a_ai[i_ii]; }
    public void add_v(ArrayList a_ai, object n_ni) { a_ai.Add(n_ni); }
    public void insert_v(ArrayList a_ai, int i_ii, object n_ni) { a_ai.Insert(i_ii, n_ni); }
    public void remove_v(ArrayList a_ai, int i_ii) { if (0 <= i_ii && a_ai.Count > i_ii) a_ai.RemoveAt(i_ii); }
    public void clear_v(ArrayList a_ai) { a_ai.Clear(); }
    public void set_v(ArrayList a_ai, int i_ii, object n_ni) {
        if (a_ai.Count == i_ii) a_ai.Add(n_ni);
        else a_ai[i_ii] = n_ni;
    }

    // ================= parse cursor =================

    /// <summary>
    /// True when the program text, after blanks and line breaks at prog_n.i, starts with s_si
    /// (any case); prog_n.i then moves past it. A failed test leaves prog_n.i as it was.
    /// </summary>
    public bool prog_left_b(string s_si) {
        ii_zz_l i_n = new ii_zz_l();
        i_n.i = prog_n.i;
        if (!equal_left_b(i_n, s_si, prog_s_n.s)) return false;
        prog_n.i = i_n.i;
        return true;
    }
    /// <summary>Like prog_left_b, on any text and position holder.</summary>
    public bool equal_left_b(ii_zz_l i_ni, string s_si, string text_si) {
        string t_s = text_si ?? "";
        int    i   = Math.Max(0, i_ni.i);
        while (i < t_s.Length && ' ' >= t_s[i]) i++;
        if (i + length(s_si) > t_s.Length ||
            0 != string.Compare(t_s, i, s_si, 0, length(s_si), StringComparison.OrdinalIgnoreCase)) return false;
        i_ni.i = i + length(s_si);
        return true;
    }

    /// <summary>
    /// Reads the program text from prog_n.i up to the first of the delimiter characters: the
    /// trimmed word goes to word_ni.s, the delimiter to prog_c_n.c, and prog_n.i moves past it.
    /// With no delimiter the rest of the text goes to word_ni.s, prog_n.i stays, and it is false.
    /// </summary>
    public bool prog_word_b(ii_zz_l word_ni, string delimiter_si) {
        string t_s = prog_s_n.s ?? "";
        int    i   = Math.Max(0, prog_n.i);
        int    p   = (i < t_s.Length) ? t_s.IndexOfAny(delimiter_si.ToCharArray(), i) : -1;
        if (-1 == p) {
            word_ni.s    = trim_s(substring_s(t_s, i));
            prog_c_n.c   = ' ';
            return false;
        }
        word_ni.s  = trim_s(t_s.Substring(i, p - i));
        prog_c_n.c = t_s[p];
        prog_n.i   = p + 1;
        return true;
    }

    /// <summary>
    /// Reads the word of text_si at pos_ni.i up to one of the delimiters: the trimmed word to
    /// word_ni.s, the delimiter to delimiter_ni.c, and pos_ni.i past it. With quote_sw_ii 1 a
    /// delimiter inside '...' does not count. False, with err_s, when no delimiter follows.
    /// </summary>
    public bool word_b(ii_zz_l word_ni, ii_zz_l pos_ni, ii_zz_l delimiter_ni, string text_si, string delimiter_si, int quote_sw_ii) {
        string t_s = text_si ?? "";
        int    i   = Math.Max(0, pos_ni.i);
        bool quote_b = false;
        int  p = i;
        for (; p < t_s.Length; p++) {
            if (1 == quote_sw_ii && '\'' == t_s[p]) quote_b = !quote_b;
            else if (!quote_b && -1 != delimiter_si.IndexOf(t_s[p])) break;
        }
        if (p >= t_s.Length) {
            word_ni.s      = trim_s(substring_s(t_s, i));
            delimiter_ni.c = ' ';
            err_s = "not found \"" + delimiter_si + "\" (" + t_s + ")";
            return false;
        }
        word_ni.s      = trim_s(t_s.Substring(i, p - i));
        delimiter_ni.c = t_s[p];
        pos_ni.i       = p + 1;
        return true;
    }

    // ================= dates =================

    /// <summary>Now as yyyyMMddHHmmssfff.</summary>
    public string date_time_now_s() { return DateTime.Now.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture); }

    /// <summary>
    /// A date-time text as digits yyyyMMdd[HHmm[ss[fff]]] when it is a valid date-time, else "".
    /// Separators '/', '-', ':', '.', 'T' and blanks are allowed, with parts one or two digits long.
    /// </summary>
    public string date_time_good_s(string s_si) {
        string t_s = trim_s(s_si), d_s = "";
        if (0 == t_s.Length) return "";
        bool digits_b = true;
        foreach (char c in t_s) if (!('0' <= c && '9' >= c)) digits_b = false;
        if (digits_b) d_s = t_s;
        else {
            string[] p_sx = t_s.Split(new char[] { '/', '-', ':', '.', ' ', 'T' }, StringSplitOptions.RemoveEmptyEntries);
            if (3 > p_sx.Length || 7 < p_sx.Length || 4 != length(p_sx[0])) return "";
            for (int i = 0; i < p_sx.Length; i++) {
                foreach (char c in p_sx[i]) if (!('0' <= c && '9' >= c)) return "";
                if (0 == i) d_s = p_sx[0];
                else if (6 == i) d_s += substring_s(p_sx[6] + "000", 0, 3);
                else if (2 < length(p_sx[i])) return "";
                else d_s += p_sx[i].PadLeft(2, '0');
            }
        }
        string format_s;
        switch (length(d_s)) {
        case 8:  format_s = "yyyyMMdd"; break;
        case 12: format_s = "yyyyMMddHHmm"; break;
        case 14: format_s = "yyyyMMddHHmmss"; break;
        case 17: format_s = "yyyyMMddHHmmssfff"; break;
        default: return "";
        }
        DateTime dt;
        return DateTime.TryParseExact(d_s, format_s, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt) ? d_s : "";
    }
    /// <summary>The date yyyyMMdd of a date or date-time text, "" when it is not valid.</summary>
    public string date_good_s(string s_si, int mode_ii) {
        string d_s = substring_s(date_time_good_s(s_si), 0, 8);
        return (1 == mode_ii) ? date_time_edit_s(d_s, 1) : d_s;
    }
    /// <summary>
    /// Mode 0 leaves the text; 1 edits it for display (yyyy/MM/dd HH:mm:ss.fff, as long as the
    /// digits go); 2 as a SQL date-time (yyyy-MM-dd HH:mm:ss.fff). A text that is no date stays.
    /// </summary>
    public string date_time_edit_s(string s_si, int mode_ii) {
        string d_s = date_time_good_s(s_si);
        if (0 == mode_ii || equal_b(d_s, "")) return s_si ?? "";
        char   sep_c = (1 == mode_ii) ? '/' : '-';
        string out_s = substring_s(d_s, 0, 4) + sep_c + substring_s(d_s, 4, 2) + sep_c + substring_s(d_s, 6, 2);
        if (12 <= length(d_s)) out_s += " " + substring_s(d_s, 8, 2) + ":" + substring_s(d_s, 10, 2);
        if (14 <= length(d_s)) out_s += ":" + substring_s(d_s, 12, 2);
        if (17 == length(d_s)) out_s += "." + substring_s(d_s, 14, 3);
        return out_s;
    }
    /// <summary>Mode 0: yyyyMMddHHmmssfff; other modes as date_time_edit_s.</summary>
    public string date_time_s(DateTime dt_i, int mode_ii) {
        string d_s = dt_i.ToString("yyyyMMddHHmmssfff", CultureInfo.InvariantCulture);
        return (0 == mode_ii) ? d_s : date_time_edit_s(d_s, mode_ii);
    }
    public string date_time_s(string s_si, int mode_ii) {
        string d_s = date_time_good_s(s_si);
        if (equal_b(d_s, "")) return "";
        d_s = d_s.PadRight(17, '0');
        return (0 == mode_ii) ? d_s : date_time_edit_s(d_s, mode_ii);
    }

    // ================= widths and kinds of characters =================

    /// <summary>0 control, 1 half width, 2 full width, SURROGATE, UNION (combining mark).</summary>
    public int kind_code(char c_ci) {
        if (char.IsSurrogate(c_ci)) return SURROGATE;
        UnicodeCategory u = char.GetUnicodeCategory(c_ci);
        if (UnicodeCategory.NonSpacingMark == u || UnicodeCategory.SpacingCombiningMark == u ||
            UnicodeCategory.EnclosingMark == u || ('\uFE00' <= c_ci && '\uFE0F' >= c_ci) || '\u200D' == c_ci) return UNION;
        if (' ' > c_ci || '\u007F' == c_ci) return 0;
        return (0x100 > c_ci || ('\uFF61' <= c_ci && '\uFF9F' >= c_ci)) ? 1 : 2;
    }
    /// <summary>Display columns of one character: 1 half width, 2 full width, 0 for marks joined to the one before.</summary>
    public int form_length(char c_ci) {
        if (char.IsLowSurrogate(c_ci)) return 0;
        if (char.IsHighSurrogate(c_ci)) return 2;
        int k = kind_code(c_ci);
        return (UNION == k) ? 0 : (2 == k ? 2 : 1);
    }
    public int form_length(string s_si) {
        int n = 0;
        foreach (char c in s_si ?? "") n += form_length(c);
        return n;
    }
    /// <summary>Number of characters as the user sees them (surrogate pairs and combined marks count one).</summary>
    public int unicode_length(string s_si) { return new StringInfo(s_si ?? "").LengthInTextElements; }

    /// <summary>
    /// The part of s_si from the 1-based position for count_ii units (-1: to the end). Units are
    /// characters as seen (unicode_sw_ii 1) or display columns as Shift_JIS bytes (0); a
    /// character is taken only when it lies wholly inside.
    /// </summary>
    public string set_unicode_s(string s_si, int from_ii, int count_ii, int unicode_sw_ii) {
        string t_s = s_si ?? "";
        if (1 > from_ii) from_ii = 1;
        StringBuilder b_n = new StringBuilder();
        TextElementEnumerator e_n = StringInfo.GetTextElementEnumerator(t_s);
        int pos_i = 1;
        while (e_n.MoveNext()) {
            string el_s  = e_n.GetTextElement();
            int    len_i = (1 == unicode_sw_ii) ? 1 : Math.Max(1, form_length(el_s));
            if (pos_i >= from_ii && (-1 == count_ii || pos_i + len_i <= from_ii + count_ii)) b_n.Append(el_s);
            pos_i += len_i;
            if (-1 != count_ii && pos_i >= from_ii + count_ii) break;
        }
        return b_n.ToString();
    }

    /// <summary>Display form for a type2 mark: '*' hides the value.</summary>
    public string set_display_s(char type2_ci, string s_si) {
        if ('*' == type2_ci) {
            StringBuilder b_n = new StringBuilder();
            foreach (char c in s_si ?? "") b_n.Append(' ' == c ? ' ' : '*');
            return b_n.ToString();
        }
        return s_si ?? "";
    }

    /// <summary>Half-width letters, digits, signs, blanks and katakana as full width.</summary>
    public string full_size_s(string s_si) {
        const string half_s = "｡｢｣､･ｦｧｨｩｪｫｬｭｮｯｰｱｲｳｴｵｶｷｸｹｺｻｼｽｾｿﾀﾁﾂﾃﾄﾅﾆﾇﾈﾉﾊﾋﾌﾍﾎﾏﾐﾑﾒﾓﾔﾕﾖﾗﾘﾙﾚﾛﾜﾝﾞﾟ";
        const string full_s = "。「」、・ヲァィゥェォャュョッーアイウエオカキクケコサシスセソタチツテトナニヌネノハヒフヘホマミムメモヤユヨラリルレロワン゛゜";
        string t_s = s_si ?? "";
        StringBuilder b_n = new StringBuilder();
        for (int i = 0; i < t_s.Length; i++) {
            char c = t_s[i];
            int  x = half_s.IndexOf(c);
            if (' ' == c) b_n.Append('\u3000');
            else if ('!' <= c && '~' >= c) b_n.Append((char)(c + 0xFEE0));
            else if (-1 != x) {
                char f = full_s[x];
                char n = get_c(t_s, i + 1);
                // A voiced mark after the letter joins it: ｶﾞ gives ガ, ﾊﾟ gives パ, ｳﾞ gives ヴ.
                if ('ﾞ' == n && 'ウ' == f) { f = 'ヴ'; i++; }
                else if ('ﾞ' == n && -1 != "カキクケコサシスセソタチツテトハヒフヘホ".IndexOf(f)) { f = (char)(f + 1); i++; }
                else if ('ﾟ' == n && -1 != "ハヒフヘホ".IndexOf(f)) { f = (char)(f + 2); i++; }
                b_n.Append(f);
            }
            else b_n.Append(c);
        }
        return b_n.ToString();
    }

    // ================= codes =================

    /// <summary>Code 39 text with its start and stop marks; "" when a character has no code.</summary>
    public string code39_s(string s_si) {
        string t_s = upper_s(s_si);
        foreach (char c in t_s) if (-1 == "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ-. $/+%".IndexOf(c)) return "";
        return "*" + t_s + "*";
    }
    /// <summary>JAN (EAN-13 or EAN-8) with its check digit: 12 or 7 digits get it added, 13 or 8 recomputed.</summary>
    public string jan_s(string s_si) {
        string t_s = trim_s(s_si);
        foreach (char c in t_s) if (!('0' <= c && '9' >= c)) return "";
        if (equal_b(length(t_s), 13, 8)) t_s = substring_s(t_s, 0, length(t_s) - 1);
        if (!equal_b(length(t_s), 12, 7)) return "";
        int sum = 0;
        // Weights 3,1,3,1... from the rightmost digit.
        for (int i = 0; i < t_s.Length; i++) sum += (t_s[t_s.Length - 1 - i] - '0') * (0 == i % 2 ? 3 : 1);
        return t_s + (char)('0' + (10 - sum % 10) % 10);
    }
    /// <summary>The digits with a modulus 11 check digit (weights 2..7 from the right; 10 and 11 give 0).</summary>
    public string digit11_s(string s_si) {
        string t_s = trim_s(s_si);
        if (0 == t_s.Length) return "";
        foreach (char c in t_s) if (!('0' <= c && '9' >= c)) return "";
        int sum = 0;
        for (int i = 0; i < t_s.Length; i++) sum += (t_s[t_s.Length - 1 - i] - '0') * (2 + i % 6);
        int d = 11 - sum % 11;
        return t_s + (char)('0' + (10 <= d ? 0 : d));
    }
    /// <summary>The next value: the last letter or digit counts up with carry ("A09" gives "A10", "AZ" "BA", "99" "100").</summary>
    public string next_s(string s_si) {
        char[] c_cx = (s_si ?? "").ToCharArray();
        int i = c_cx.Length - 1;
        while (0 <= i && !alnum_b(c_cx[i])) i--;
        if (0 > i) return s_si ?? "";
        for (;;) {
            if      ('9' == c_cx[i]) c_cx[i] = '0';
            else if ('Z' == c_cx[i]) c_cx[i] = 'A';
            else if ('z' == c_cx[i]) c_cx[i] = 'a';
            else { c_cx[i]++; return new string(c_cx); }
            if (0 == i || !alnum_b(c_cx[i - 1])) {
                // The carry runs off the front: "9" gives "10", "Z" gives "AA".
                string t_s = new string(c_cx);
                return t_s.Substring(0, i) + ('0' == c_cx[i] ? '1' : c_cx[i]) + t_s.Substring(i);
            }
            i--;
        }
    }
    bool alnum_b(char c_ci) { return ('0' <= c_ci && '9' >= c_ci) || ('A' <= c_ci && 'Z' >= c_ci) || ('a' <= c_ci && 'z' >= c_ci); }
    /// <summary>A value as one command-line argument: quoted when empty or holding blanks or quotes.</summary>
    public string arg_set_s(string s_si) {
        string t_s = s_si ?? "";
        if (0 < t_s.Length && -1 == t_s.IndexOfAny(new char[] { ' ', '\t', '"' })) return t_s;
        return "\"" + t_s.Replace("\"", "\\\"") + "\"";
    }

    // ================= encodings, URL, CSV =================

    /// <summary>
    /// Encoding by name. "" is UTF-8, "/" the platform default ('W') or UTF-8; null for an unknown
    /// name.
    /// </summary>
    public Encoding encoding_n(string name_si) {
        string t_s = upper_s(trim_s(name_si));
        if (equal_b(t_s, "", "UTF-8", "UTF8")) return new UTF8Encoding(false);
        if (equal_b(t_s, "/")) return ('W' == os_c) ? Encoding.Default : new UTF8Encoding(false);
        if (equal_b(t_s, "SJIS", "SHIFT-JIS", "SHIFT_JIS", "MS932", "CP932")) t_s = "shift_jis";
        else if (equal_b(t_s, "EUC", "EUC-JP", "EUCJP")) t_s = "euc-jp";
        else if (equal_b(t_s, "JIS")) t_s = "iso-2022-jp";
        else if (equal_b(t_s, "UNICODE")) t_s = "utf-16";
        try {
            return Encoding.GetEncoding(t_s);
        } catch (Exception) {
            return null;
        }
    }
    /// <summary>URL-encodes with the named encoding; the text comes back unchanged for an unknown name.</summary>
    public string url_encode_s(string s_si, string encoding_si) {
        Encoding e_n = encoding_n(encoding_si);
        return (null == e_n) ? (s_si ?? "") : System.Web.HttpUtility.UrlEncode(s_si ?? "", e_n);
    }
    public string url_decode_s(string s_si, string encoding_si) {
        Encoding e_n = encoding_n(encoding_si);
        return (null == e_n) ? (s_si ?? "") : System.Web.HttpUtility.UrlDecode(s_si ?? "", e_n);
    }

    // Files named *.TXT, *.TSV or *.TAB are tab separated; others comma separated.
    char csv_separator_c(string file_si) {
        string t_s = upper_s(trim_s(file_si));
        return (ends_with_b(t_s, ".TXT") || ends_with_b(t_s, ".TSV") || ends_with_b(t_s, ".TAB")) ? '\t' : ',';
    }
    /// <summary>
    /// One field for a line of file_si: quoted, with quotes doubled, when it holds the separator,
    /// a quote, a line break or outer blanks. sep_ni.s gets the separator for before the next field.
    /// </summary>
    public string csv_out_s(ii_zz_l sep_ni, string s_si, string file_si) {
        char   sep_c = csv_separator_c(file_si);
        string t_s   = s_si ?? "";
        sep_ni.s = "" + sep_c;
        if (-1 != t_s.IndexOfAny(new char[] { sep_c, '"', '\r', '\n' }) ||
            (0 < t_s.Length && (' ' == t_s[0] || ' ' == t_s[t_s.Length - 1])))
            return "\"" + t_s.Replace("\"", "\"\"") + "\"";
        return t_s;
    }
    /// <summary>Splits one line written by csv_out_s back into its fields.</summary>
    public void csv_in_v(ArrayList a_ai, string s_si, string file_si) {
        char   sep_c = csv_separator_c(file_si);
        string t_s   = s_si ?? "";
        StringBuilder b_n = new StringBuilder();
        bool quote_b = false;
        clear_v(a_ai);
        for (int i = 0; i < t_s.Length; i++) {
            char c = t_s[i];
            if (quote_b) {
                if ('"' != c) b_n.Append(c);
                else if ('"' == get_c(t_s, i + 1) && i + 1 < t_s.Length) { b_n.Append('"'); i++; }
                else quote_b = false;
            }
            else if ('"' == c) quote_b = true;
            else if (sep_c == c) { add_v(a_ai, b_n.ToString()); b_n.Length = 0; }
            else b_n.Append(c);
        }
        add_v(a_ai, b_n.ToString());
    }

    // ================= messages, colours, fonts =================

    public string message_s(Exception e_ni) { return null == e_ni ? "" : e_ni.Message; }
    /// <summary>A line to the console; not in CGI mode, where the console is the page.</summary>
    public void console_write_v(string s_si) { if (0 == sw_cgi) Console.WriteLine(s_si); }

    /// <summary>Fixed texts of the JUDGE and START choices in the session language.</summary>
    public string lang_find_s(string key_si) {
        bool ja_b = equal_b(upper_s(lang_s), "JA", "JP");
        switch (key_si) {
        case "START_0": return ja_b ? "戻る" : "Back";
        case "START_1":
        case "STOP_1":  return ja_b ? "取消" : "Cancel";
        case "START_2":
        case "STOP_2":  return ja_b ? "追加" : "Add";
        case "START_3":
        case "STOP_3":  return ja_b ? "変更" : "Change";
        }
        return key_si;
    }

    /// <summary>Brush of a colour code: N black, W white, R red, L blue, G green, Y yellow, C cyan, M magenta, S grey.</summary>
    public Brush Brush_n(char color_ci) {
        switch (to_upper_c(color_ci)) {
        case 'W': return new SolidBrush(Color.White);
        case 'R': return new SolidBrush(Color.Red);
        case 'L': return new SolidBrush(Color.Blue);
        case 'G': return new SolidBrush(Color.Green);
        case 'Y': return new SolidBrush(Color.Yellow);
        case 'C': return new SolidBrush(Color.Cyan);
        case 'M': return new SolidBrush(Color.Magenta);
        case 'S': return new SolidBrush(Color.Gray);
        }
        return new SolidBrush(Color.Black);
    }
    /// <summary>The brushes of the colour codes "NWRLGYCMS", in that order.</summary>
    public Brush[] Brush_nx {
        get {
            if (null == brush_nx) {
                brush_nx = new Brush[COLOR_S.Length];
                for (int i = 0; i < COLOR_S.Length; i++) brush_nx[i] = Brush_n(COLOR_S[i]);
            }
            return brush_nx;
        }
    }
    public Font Font_n {
        get { if (null == font_n) font_n = new Font(font_s, 12f, GraphicsUnit.Pixel); return font_n; }
    }

    // ================= machine, paths, files, programs =================

    public string machine_name_s() { return Environment.MachineName; }
    public string user_name_s()    { return Environment.UserName; }
    public string environment_s(string name_si) { return Environment.GetEnvironmentVariable(name_si ?? "") ?? ""; }
    public string drives_s()       { return string.Join(",", Directory.GetLogicalDrives()); }
    public void sleep_v(int ms_ii) { if (0 < ms_ii) System.Threading.Thread.Sleep(ms_ii); }
    public void beep_v() {
        try { Console.Beep(); } catch (Exception) { }
    }

    /// <summary>The work directory &lt;os_drive_s&gt;/I/TMP, followed by dir_si ("" or the separator).</summary>
    public string get_tmp_path_s(string dir_si) { return server_file_path_s() + dir_s + "TMP" + dir_si; }
    /// <summary>The root &lt;os_drive_s&gt;/I, which holds BIN and TMP.</summary>
    public string server_file_path_s()          { return os_drive_s + dir_s + "I"; }
    /// <summary>&lt;os_drive_s&gt;/I/BIN/, where the programs are.</summary>
    public string get_bin_path_s()              { return server_file_path_s() + dir_s + "BIN" + dir_s; }

    /// <summary>False, with err_s, when the path climbs with "..".</summary>
    public bool dot_dot_check_b(string s_si) {
        if (-1 == index(s_si, "..")) return true;
        err_s = "find \"..\" (" + s_si + ")";
        return false;
    }
    public bool copy_file_b(string from_si, string to_si, string cmd_si) {
        try { File.Copy(from_si, to_si, true); return true; }
        catch (Exception e) { err_s = cmd_si + from_si + "," + to_si + "} " + message_s(e); return false; }
    }
    /// <summary>Renames a file; names without a folder are in the work directory.</summary>
    public bool rename_file_b(string from_si, string to_si, string cmd_si) {
        try {
            File.Move(Path.IsPathRooted(from_si) ? from_si : get_tmp_path_s(dir_s) + from_si,
                      Path.IsPathRooted(to_si)   ? to_si   : get_tmp_path_s(dir_s) + to_si);
            return true;
        }
        catch (Exception e) { err_s = cmd_si + from_si + "," + to_si + "} " + message_s(e); return false; }
    }
    public bool delete_file_b(string file_si, string cmd_si) {
        try { File.Delete(file_si); return true; }
        catch (Exception e) { err_s = cmd_si + file_si + "} " + message_s(e); return false; }
    }
    /// <summary>Deletes a directory with all it holds.</summary>
    public bool delete_dir_b(string dir_si, string cmd_si) {
        try { Directory.Delete(dir_si, true); return true; }
        catch (Exception e) { err_s = cmd_si + dir_si + "} " + message_s(e); return false; }
    }
    public bool make_directory_b(string dir_si, string cmd_si) {
        try { Directory.CreateDirectory(dir_si); return true; }
        catch (Exception e) { err_s = cmd_si + dir_si + "} " + message_s(e); return false; }
    }

    // Runs a command line through the shell and waits; the exit code, or SW_ERROR with err_s.
    int shell_i(string command_si, string work_dir_si, string input_si) {
        try {
            ProcessStartInfo p_n = ('W' == os_c)
                ? new ProcessStartInfo("cmd.exe", "/c " + command_si)
                : new ProcessStartInfo("/bin/sh", "-c \"" + (command_si ?? "").Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"");
            p_n.UseShellExecute = false;
            p_n.CreateNoWindow  = true;
            if (!equal_b(work_dir_si, "")) p_n.WorkingDirectory = work_dir_si;
            p_n.RedirectStandardInput = (null != input_si);
            using (Process process_n = Process.Start(p_n)) {
                if (null != input_si) {
                    process_n.StandardInput.WriteLine(input_si);
                    process_n.StandardInput.Close();
                }
                process_n.WaitForExit();
                return process_n.ExitCode;
            }
        } catch (Exception e) {
            err_s = message_s(e) + " (" + command_si + ")";
            return SW_ERROR;
        }
    }
    /// <summary>Runs a command line and returns its exit code.</summary>
    public int command(string command_si) { return shell_i(command_si, "", null); }
    /// <summary>Runs a command line that asks for a password, giving it on its input.</summary>
    public int command2(string command_si, string password_si) { return shell_i(command_si, "", password_si ?? ""); }
    /// <summary>Runs a server batch line (BAT_SERVER of the run with work key work_si) in the work folder TMP;
    /// a non-zero exit code is an error (SW_ERROR, err_s "BAT_SERVER rc=n").</summary>
    public int server_bat(string work_si, string command_si) {
        err_s = "";
        int rc_i = shell_i(command_si, get_tmp_path_s(""), null);
        if (0 != rc_i && equal_b(err_s, "")) err_s = "BAT_SERVER rc=" + rc_i;
        return (0 == rc_i) ? 0 : SW_ERROR;
    }
    /// <summary>Starts a program; with wait_bi it waits and gives the exit code, otherwise 0.</summary>
    public int process(string file_si, string argument_si, bool wait_bi) {
        try {
            using (Process process_n = Process.Start(file_si, argument_si ?? "")) {
                if (!wait_bi || null == process_n) return 0;
                process_n.WaitForExit();
                return process_n.ExitCode;
            }
        } catch (Exception e) {
            err_s = message_s(e) + " (" + file_si + ")";
            return SW_ERROR;
        }
    }
}
