// ii_data_l: one data item of a program (name, value, type, lengths, marks, section texts, colours).
using System.Drawing;

public class ii_data_l {
    ii_z_l z_n = null;

    public string name_s     = "";
    public string data_s     = "";
    public string data_save_s = "";
    public string title_s    = "";
    public string alias_s    = "";
    public string select_s   = "";
    public string where_s    = "";
    // type1_s: ' ' text, '+' unsigned number, '-' signed number, 'D' date, 'T'/'E' date-time, 'F' float.
    public string type1_s    = " ";
    public char   type2_c    = ' ';
    public int    length0    = 0;   // display width
    public int    length1    = 0;   // length (0: no limit)
    public int    length2    = 0;   // decimals
    public int    line       = 0;
    public int    column     = 0;
    public int    filler     = 0;
    public int    left_cnt   = -1;
    public char   mark1_c    = ' ';
    public char   mark2_c    = ' ';
    public string mark3_s    = "";
    public string mark4_s    = "";
    public int    mark5      = 0;
    public string check_s    = "";
    public string check2_s   = "";
    public string message_s  = "";
    public string dictionary_check_s = "";
    public string dictionary_table_s = "";
    public string dictionary_left_s  = "";
    public string section1_s = "";
    public string section2_s = "";
    public string click_s    = "";
    public string input_s    = "";
    public string font_s     = "";

    Font  font_n      = null;
    Brush org_brush_n = null;
    Brush brush_n     = null;
    public Brush save_Brush_n = null;

    public ii_data_l() {
    }
    public ii_data_l(ii_z_l z_ni) {
        z_n    = z_ni;
        font_s = z_ni.font_s;
    }
    public ii_data_l(string name_si, ii_z_l z_ni) : this(z_ni) {
        name_s = name_si;
    }
    public ii_data_l(string name_si, string data_si, string type1_si,
                     int line_ii, int column_ii, int length0_ii, int length1_ii, int length2_ii, ii_z_l z_ni) : this(name_si, z_ni) {
        data_s  = data_si;
        type1_s = type1_si;
        line    = line_ii;
        column  = column_ii;
        length0 = length0_ii;
        length1 = length1_ii;
        length2 = length2_ii;
    }

    // Fonts and brushes are made on first use, so batch jobs never touch GDI+.
    public Font Font_n {
        // An item made with the parameterless constructor has no z_n, so its font stays null until
        // it is set.
        get { if (null == font_n && null != z_n) font_n = z_n.Font_n; return font_n; }
        set { font_n = value; }
    }
    public Brush org_Brush_n {
        get { if (null == org_brush_n && null != z_n) org_brush_n = z_n.Brush_n('N'); return org_brush_n; }
        set { org_brush_n = value; }
    }
    public Brush Brush_n {
        // The working brush is a clone, so recolouring it leaves org_Brush_n as the value to go
        // back to. It is null while there is no original.
        get { if (null == brush_n && null != org_Brush_n) brush_n = (Brush)org_Brush_n.Clone(); return brush_n; }
        set { brush_n = value; }
    }

    public void color_v(string color_si, ii_z_l z_ni) {
        // Only the first character of the trimmed, upper-cased colour text picks the brush.
        Brush_n = z_ni.Brush_n(z_ni.get_c(z_ni.upper_s(z_ni.trim_s(color_si)), 0));
    }
    public void org_color_v(string color_si, ii_z_l z_ni) {
        org_Brush_n = z_ni.Brush_n(z_ni.get_c(z_ni.upper_s(z_ni.trim_s(color_si)), 0));
        // The clone keeps the original brush and the working brush apart, as in the Brush_n
        // getter.
        Brush_n     = (Brush)org_Brush_n.Clone();
    }

    /// <summary>
    /// True when s_si is the saved value: numbers compare by value, other types without trailing
    /// blanks.
    /// </summary>
    public bool compare_save_b(string s_si, ii_z_l z_ni) {
        if (z_ni.equal_b(type1_s, "+", "-", "F")) {
            // A blank value counts as 0, so "" equals "0", and "1.50" equals "1.5".
            decimal d1 = z_ni.to_decimal_d(z_ni.equal_b(z_ni.trim_s(s_si), "") ? "0" : s_si, '-', 0m, 0);
            // return_b is kept here because the next to_decimal_d call overwrites it.
            bool    b1 = z_ni.return_b;
            decimal d2 = z_ni.to_decimal_d(z_ni.equal_b(z_ni.trim_s(data_save_s), "") ? "0" : data_save_s, '-', 0m, 0);
            // If either side does not parse as a number, both fall through to the text comparison.
            if (b1 && z_ni.return_b) return d1 == d2;
        }
        return z_ni.equal_b(z_ni.trim_end_s(s_si), z_ni.trim_end_s(data_save_s));
    }

    /// <summary>
    /// Sets data_s after checking the value against the type and lengths. Returns 0, or 1 with
    /// err_s set.
    /// </summary>
    public int set_i(string s_si, ii_z_l z_ni) {
        if (null == s_si) s_si = "";
        char   type_c = z_ni.get_c(type1_s, 0);
        string t_s    = z_ni.trim_s(s_si);
        if ('+' == type_c || '-' == type_c) {
            if (!z_ni.equal_b(t_s, "")) {
                // The parse only checks the value. data_s keeps the trimmed text, not the parsed
                // number.
                z_ni.to_decimal_d(t_s, type_c, 0m, 0);
                if (!z_ni.return_b) {
                    z_ni.err_s = "not numeric (" + name_s + "=" + s_si + ")";
                    return 1;
                }
                if (0 < length1) {
                    // Integer digits may not pass length1-length2, decimals may not pass length2.
                    string n_s  = z_ni.replace_s(z_ni.replace_s(t_s, "-", ""), "+", "");
                    int    dot  = z_ni.index(n_s, '.');
                    string i_s  = (-1 == dot) ? n_s : z_ni.substring_s(n_s, 0, dot);
                    string f_s  = (-1 == dot) ? "" : z_ni.substring_s(n_s, dot + 1);
                    // Leading integer zeros and trailing decimal zeros are not counted. With
                    // length1=5 and length2=2, "007.500" passes (7 and 5), but "1234.5" fails
                    // because 4 integer digits exceed 3.
                    i_s = i_s.TrimStart('0');
                    f_s = f_s.TrimEnd('0');
                    if (z_ni.length(i_s) > length1 - length2 || z_ni.length(f_s) > length2) {
                        z_ni.err_s = "over (length) (" + name_s + "=" + s_si + ")(" + length1 + "," + length2 + ")";
                        return 1;
                    }
                }
            }
            // A blank number is stored as "". Without a positive length1, only the numeric check
            // applies.
            data_s = t_s;
            return 0;
        }
        if ('D' == type_c || 'T' == type_c || 'E' == type_c) {
            if (!z_ni.equal_b(t_s, "")) {
                // The normalised date text is the one stored. An empty result from the date check
                // is treated as bad.
                string d_s = ('D' == type_c) ? z_ni.date_good_s(t_s, 0) : z_ni.date_time_good_s(t_s);
                if (z_ni.equal_b(d_s, "")) {
                    z_ni.err_s = "bad (date) (" + name_s + "=" + s_si + ")";
                    return 1;
                }
                t_s = d_s;
            }
            data_s = t_s;
            return 0;
        }
        if ('F' == type_c) {
            if (!z_ni.equal_b(t_s, "")) {
                z_ni.to_double_o(t_s, 0d, 0);
                if (!z_ni.return_b) {
                    z_ni.err_s = "not numeric (" + name_s + "=" + s_si + ")";
                    return 1;
                }
            }
            // F values get no length check; the trimmed text is stored.
            data_s = t_s;
            return 0;
        }
        // Text: the length counts display columns, so a full-width character counts two.
        if (0 < length1 && z_ni.form_length(s_si) > length1) {
            z_ni.err_s = "over (length) (" + name_s + "=" + s_si + ")(" + z_ni.form_length(s_si) + ">" + length1 + ")";
            return 1;
        }
        data_s = s_si;
        return 0;
    }
}
