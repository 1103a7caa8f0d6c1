// Field editor of one program: main_v hands it the field to edit (keyboard_v); it edits the field's text at the caret from the keys and calls main_v when the user leaves the field.
using System;
using System.Windows.Forms;

public class ii_keyboard_l {
    ii_z_l z_n;
    ii_z_mt_l z_mt_n;
    ii_data_l data_n = null;    // the field being edited
    int line_i = 0;             // offset of the field's record (program_n.line, program_n.column)
    int column_i = 0;
    string kind_s = "";         // now_kind_s of the field
    int caret_i = 0;            // caret, in characters from the start of the text
    bool sw_new_b = true;       // the first character typed replaces the text
    bool sw_insert_b = true;    // false: typing overwrites

    public ii_keyboard_l() {}

    public ii_keyboard_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        z_n = z_ni;
        z_mt_n = z_mt_ni;
    }

    /// <summary>
    /// Takes the field main_v waits on: data_ni at the record offset (line_ii, column_ii). The
    /// caret starts at the beginning, where the first key typed replaces the text, unless
    /// caret_keep_ii asks to keep the caret in the same field (a refused input).
    /// </summary>
    public void keyboard_v(ii_data_l data_ni, int line_ii, int column_ii, int sw_ii, int caret_keep_ii, string kind_si) {
        bool sw_same_b = data_ni == data_n && line_ii == line_i && column_ii == column_i;
        data_n = data_ni;
        line_i = line_ii;
        column_i = column_ii;
        kind_s = null != kind_si ? kind_si : "";
        if (null == data_n) return;
        if (null == data_n.data_s) data_n.data_s = "";
        if (0 == caret_keep_ii || !sw_same_b) {
            caret_i = 0;
            sw_new_b = true;
        }
        if (caret_i > data_n.data_s.Length) caret_i = data_n.data_s.Length;
        z_mt_n.sw_on_keyboard = 1;
        display_v();
    }

    /// <summary>
    /// Puts the caret at character ii of the field.
    /// </summary>
    public void caret_v(int ii) {
        caret_i = 0 > ii ? 0 : ii;
        if (null != data_n && null != data_n.data_s && caret_i > data_n.data_s.Length) caret_i = data_n.data_s.Length;
    }

    /// <summary>
    /// The caret position in characters (0 at the start); _INPUT_POSITION is this plus 1.
    /// </summary>
    public int get_unicode() {
        return caret_i;
    }

    /// <summary>
    /// Automatic input into the field being edited. sw_ii 1: the field's text becomes s_si (the
    /// caret stays; the next key typed replaces the text). sw_ii 0: s_si is typed at the caret,
    /// one character at a time, as from the keyboard.
    /// </summary>
    public void auto_v(int sw_ii, string s_si) {
        if (null == data_n && null != z_mt_n.program_n) data_n = z_mt_n.program_n.now_n;
        if (null == data_n || null == s_si) return;
        if (1 == sw_ii) {
            data_n.data_s = s_si;
            if (caret_i > s_si.Length) caret_i = s_si.Length;
            sw_new_b = true;
            z_mt_n.sw_keyboard = 1;
            display_v();
            return;
        }
        foreach (char c in s_si) {
            type_b(c);
            if (z_n.SW_ABORT == z_mt_n.sw_err) break;
        }
    }

    /// <summary>
    /// One key. Back, Delete, Insert, and Left/Right/Home/End inside the text edit the field and
    /// return 1 (the field stays). The keys that leave the field (Enter, Tab, Up, Down, Escape,
    /// Left at the start, Right at the end, Home/End outside SET/DATA/PASSWORD, and Keys.None)
    /// first go to the open list box, then the field's text is checked against its type and
    /// length: a refused text returns 1. Otherwise with main_bi the program goes on with
    /// main_v(key, shift, 1), and 0 is returned.
    /// </summary>
    public int key_down_v(Keys keys_ni, bool shift_bi, bool main_bi) {
        ii_program_l program_n = z_mt_n.program_n;
        string s = null != data_n && null != data_n.data_s ? data_n.data_s : "";
        bool sw_edit_b = z_n.equal_b(kind_s, "SET", "DATA", "PASSWORD");
        switch (keys_ni) {
        case Keys.Back:
            if (null != data_n && 0 < caret_i && caret_i <= s.Length) {
                data_n.data_s = s.Remove(caret_i - 1, 1);
                caret_i--;
                changed_v();
            }
            sw_new_b = false;
            return 1;
        case Keys.Delete:
            if (null != data_n && caret_i < s.Length) {
                data_n.data_s = s.Remove(caret_i, 1);
                changed_v();
            }
            sw_new_b = false;
            return 1;
        case Keys.Insert:
            sw_insert_b = !sw_insert_b;
            display_v();
            return 1;
        case Keys.Left:
            if (null != data_n && 0 < caret_i) {
                caret_i--;
                sw_new_b = false;
                display_v();
                return 1;
            }
            break;
        case Keys.Right:
            if (null != data_n && caret_i < s.Length) {
                caret_i++;
                sw_new_b = false;
                display_v();
                return 1;
            }
            break;
        case Keys.Home:
        case Keys.End:
            if (null != data_n && sw_edit_b) {
                caret_i = Keys.Home == keys_ni ? 0 : s.Length;
                sw_new_b = false;
                display_v();
                return 1;
            }
            break;
        case Keys.PageUp:
        case Keys.PageDown:
            if (null != z_mt_n.listbox_n && 0 != z_mt_n.listbox_n.sw) z_mt_n.listbox_n.key_down_b(keys_ni);
            return 1;
        case Keys.Enter:
        case Keys.Tab:
        case Keys.Up:
        case Keys.Down:
        case Keys.Escape:
        case Keys.None:
            break;
        default:
            return 1;
        }

        // The field is left: an open list box takes the key first; in START, where the list shows
        // the choices of the record, Up and Down move to another record (main_v).
        if (main_bi && null != z_mt_n.listbox_n && 0 != z_mt_n.listbox_n.sw
         && Keys.Escape != keys_ni && Keys.Left != keys_ni && !(Keys.Tab == keys_ni && shift_bi)
         && !(z_n.equal_b(kind_s, "START") && (Keys.Up == keys_ni || Keys.Down == keys_ni))) {
            if (!z_mt_n.listbox_n.key_down_b(keys_ni)) return 1;
        }
        if (Keys.Escape != keys_ni && !check_b()) return 1;
        if (main_bi && null != program_n) {
            program_n.main_v(keys_ni, shift_bi, 1);
            if (null != z_mt_n.sc_n) z_mt_n.sc_n.program_v();
        }
        return 0;
    }

    // Where the window draws the caret: the cell of the caret in the field being edited.
    internal bool caret_b(out int line_io, out int column_io, out bool sw_insert_bo) {
        line_io = column_io = 0;
        sw_insert_bo = sw_insert_b;
        if (null == data_n || null == z_mt_n || null == z_mt_n.program_n) return false;
        if (data_n != z_mt_n.program_n.now_n || 'N' == data_n.mark2_c || 0 >= data_n.length0) return false;
        string s = null != data_n.data_s ? data_n.data_s : "";
        int width_i = z_n.form_length(s.Substring(0, Math.Min(caret_i, s.Length)));
        int length0_i = data_n.length0;
        if (width_i > length0_i) width_i = length0_i;
        line_io = line_i + data_n.line;
        column_io = column_i + data_n.column + width_i;
        return true;
    }

    // One typed character: refused when the field's type or length does not take it.
    bool type_b(char c) {
        if (' ' > c) return false;
        string s = null != data_n.data_s ? data_n.data_s : "";
        if (sw_new_b) {
            if (0 == caret_i) s = "";
            sw_new_b = false;
        }
        if (caret_i > s.Length) caret_i = s.Length;
        char type_c = null != data_n.type1_s && 0 < data_n.type1_s.Length ? data_n.type1_s[0] : ' ';
        int length2_i = data_n.length2;
        switch (type_c) {
        case '+':
            if (!char.IsDigit(c) && ',' != c && !('.' == c && 0 < length2_i)) return false;
            break;
        case '-':
            if (!char.IsDigit(c) && ',' != c && !('.' == c && 0 < length2_i) && !('-' == c && 0 == caret_i)) return false;
            break;
        case 'F':
            if (!char.IsDigit(c) && -1 == ".-+eE".IndexOf(c)) return false;
            break;
        case 'D':
        case 'T':
        case 'E':
            if (!char.IsDigit(c) && -1 == "/-: .".IndexOf(c)) return false;
            break;
        }
        string t = sw_insert_b || caret_i >= s.Length
            ? s.Insert(caret_i, c.ToString())
            : s.Remove(caret_i, 1).Insert(caret_i, c.ToString());
        int length0_i = data_n.length0;
        int length1_i = data_n.length1;
        if (' ' == type_c || -1 == "+-FDTE".IndexOf(type_c)) {
            if (0 < length1_i && z_n.form_length(t) > length1_i) return false;
        } else if (t.Length > Math.Max(length0_i, length1_i + 2)) {
            return false;
        }
        data_n.data_s = t;
        caret_i++;
        z_n.input_c = c;
        changed_v();
        // A field with an INPUT= section runs it for each character (_INPUT, _INPUT_POSITION).
        if (!z_n.equal_b(data_n.input_s, "") && null != z_mt_n.program_n) {
            z_mt_n.program_n.section_n.section("INPUT", data_n, 0);
            if (null == data_n.data_s) data_n.data_s = "";
            if (caret_i > data_n.data_s.Length) caret_i = data_n.data_s.Length;
            display_v();
            if (null != z_mt_n.sc_n) z_mt_n.sc_n.program_v();
        }
        return true;
    }

    void changed_v() {
        z_mt_n.sw_keyboard = 1;
        display_v();
    }

    /// <summary>
    /// Checks the text of the field as it is left against its type and lengths (ii_data_l.set_i,
    /// which also stores it: dates as digits), numbers without their separators. A refused text
    /// stays in the field and its error is shown on the message line.
    /// </summary>
    bool check_b() {
        if (null == data_n) return true;
        string s = null != data_n.data_s ? data_n.data_s : "";
        if (z_n.equal_b(z_n.get_c(data_n.type1_s, 0), '+', '-')) s = s.Replace(",", "");
        if (0 == data_n.set_i(s, z_n)) return true;
        if (null != z_mt_n.program_n) z_mt_n.program_n.display_msg_v(z_n.err_s);
        sw_new_b = false;
        display_v();
        return false;
    }

    // Paints the text being edited, as typed (display_v of main_v formats it again once left).
    void display_v() {
        if (null == data_n || null == z_mt_n || null == z_mt_n.program_n) return;
        if ('N' == data_n.mark2_c || 0 >= data_n.length0) return;
        string s = z_n.set_display_s(data_n.type2_c, null != data_n.data_s ? data_n.data_s : "");
        if (null == s) s = "";
        System.Drawing.Brush brush_n = data_n.Brush_n;
        if (null == brush_n) brush_n = data_n.org_Brush_n;
        z_mt_n.program_n.paint_list_n.add_v(s, line_i + data_n.line, column_i + data_n.column, data_n.length0,
                                            data_n.font_s, data_n.Font_n, brush_n, z_n, z_mt_n);
    }
}
