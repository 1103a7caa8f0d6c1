// The list box of the field being edited: the entries of its CHECK2 ("code,comment,..." or a SELECT run through the SQL layer), drawn under the field; Up/Down choose an entry and Enter puts its code into the field.
using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

public class ii_listbox_l {
    ii_z_l z_n;
    ii_z_mt_l z_mt_n;
    public int sw = 0;                           // 0 no list, 1 a list written in CHECK2, 2 the rows of a SELECT in CHECK2
    public ArrayList data_a = new ArrayList();   // the entries, offset values each: the code, then the comment
    public int offset = 0;                       // values per entry
    public string comment_s = "";                // comment of the entry the field took (_LIST_BOX_COMMENT)

    ii_data_l data_n = null;                     // the field the list belongs to
    int line_i = 0, column_i = 0;                // its cell
    int select_i = -1;                           // the chosen entry, -1 none
    int top_i = 0;                               // first entry shown
    const int ROW_MAX = 10;                      // entries shown at once
    // where the list was last drawn (screen cells), for clicks
    int box_line_i = 0, box_column_i = 0, box_rows_i = 0, box_width_i = 0;

    public ii_listbox_l() {}

    public ii_listbox_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        z_n = z_ni;
        z_mt_n = z_mt_ni;
    }

    /// <summary>
    /// Opens the list of the current field (program_n.now_n at the record offset line_ii,
    /// column_ii) from its CHECK2: a SELECT gives sw 2 with one entry per row (offset = columns),
    /// other text gives sw 1 with "code,comment" pairs. A field without CHECK2 closes the list.
    /// Returns 9 when the SELECT fails (z_n.err_s says why), otherwise 0. Opened again on the same
    /// field with the same entries, the chosen entry is kept.
    /// </summary>
    public int listbox(int line_ii, int column_ii, Keys keys_ni) {
        if (null == z_n || null == z_mt_n.program_n || null == z_mt_n.program_n.now_n) {
            clear_v();
            return 0;
        }
        ii_data_l now_n = z_mt_n.program_n.now_n;
        string s = null != now_n.check2_s ? now_n.check2_s : "";
        if (z_n.equal_b(s.Trim(), "") || 'N' == now_n.mark2_c) {
            clear_v();
            return 0;
        }
        ArrayList a = new ArrayList();
        int offset_i, sw_i;
        if (s.Trim().ToUpper().StartsWith("SELECT ")) {
            if (0 != z_mt_n.sql_n.sql_usr(z_mt_n.edit_s(s), z_n.inp_out_s)) {
                clear_v();
                return 9;
            }
            a.AddRange(z_mt_n.sql_n.sql_a);
            int column_cnt_i = z_n.db_column_cnt;
            offset_i = Math.Max(1, column_cnt_i);
            sw_i = 2;
        } else {
            foreach (string item_s in s.Split(',')) a.Add(item_s.Trim());
            if (1 == a.Count % 2) a.Add("");
            offset_i = 2;
            sw_i = 1;
        }
        bool sw_same_b = now_n == data_n && sw_i == sw && offset_i == offset && a.Count == data_a.Count;
        for (int i_i = 0; sw_same_b && i_i < a.Count; i_i++) {
            if (!object.Equals(a[i_i], data_a[i_i])) sw_same_b = false;
        }
        data_a.Clear();
        data_a.AddRange(a);
        offset = offset_i;
        sw = sw_i;
        data_n = now_n;
        line_i = line_ii + now_n.line;
        column_i = column_ii + now_n.column;
        if (!sw_same_b) {
            select_i = find_i(now_n.data_s);
            top_i = 0;
        }
        show_v();
        return 0;
    }

    /// <summary>
    /// A key while the list is open. Up/Down/PageUp/PageDown move the chosen entry and return
    /// false (the field stays); Up above the first entry returns true. The other keys take the
    /// chosen entry into the field, or check the typed code against a CHECK2 list (sw 1), and
    /// return true; a code not in the list is refused (false).
    /// </summary>
    public bool key_down_b(Keys keys_ni) {
        int count_i = entry_count_i();
        switch (keys_ni) {
        case Keys.Up:
            if (-1 == select_i) return true;
            select_i--;
            show_v();
            return false;
        case Keys.Down:
            if (select_i < count_i - 1) select_i++;
            show_v();
            return false;
        case Keys.PageUp:
            select_i = Math.Max(-1 < select_i ? 0 : -1, select_i - ROW_MAX);
            show_v();
            return false;
        case Keys.PageDown:
            select_i = Math.Min(count_i - 1, select_i + ROW_MAX);
            show_v();
            return false;
        }
        if (null == data_n) return true;
        if (0 <= select_i && select_i < count_i) {
            comment_s = entry_comment_s(select_i);
            if (null != z_mt_n.program_n) {
                z_mt_n.program_n.keyboard_n.caret_v(0);
                z_mt_n.program_n.keyboard_n.auto_v(1, (string)data_a[select_i * offset]);
            }
            return true;
        }
        string s = null != data_n.data_s ? data_n.data_s.Trim() : "";
        int i = find_i(s);
        if (0 <= i) {
            comment_s = entry_comment_s(i);
            return true;
        }
        comment_s = "";
        if (1 == sw && !z_n.equal_b(s, "") && 0 < count_i) {
            if (null != z_mt_n.program_n) z_mt_n.program_n.display_msg_v("not in list (" + s + ")");
            return false;
        }
        return true;
    }

    /// <summary>
    /// Closes the list. comment_s stays for the sections that run next.
    /// </summary>
    public void clear_v() {
        sw = 0;
        data_a.Clear();
        offset = 0;
        select_i = -1;
        top_i = 0;
        data_n = null;
        box_rows_i = 0;
        if (null != z_mt_n && null != z_mt_n.sc_n) z_mt_n.sc_n.Invalidate();
    }

    int entry_count_i() {
        return 0 < offset ? data_a.Count / offset : 0;
    }

    string entry_comment_s(int i_ii) {
        if (1 >= offset) return Convert.ToString(data_a[i_ii * offset]);
        string s = "";
        for (int k = 1; k < offset; k++) s += (1 < k ? " " : "") + Convert.ToString(data_a[i_ii * offset + k]);
        return s;
    }

    int find_i(string s_si) {
        string s = null != s_si ? s_si.Trim() : "";
        if (z_n.equal_b(s, "")) return -1;
        for (int i_i = 0; i_i < entry_count_i(); i_i++) {
            if (z_n.equal_b(Convert.ToString(data_a[i_i * offset]).Trim(), s)) return i_i;
        }
        return -1;
    }

    void show_v() {
        if (select_i < top_i) top_i = Math.Max(0, select_i);
        if (select_i >= top_i + ROW_MAX) top_i = select_i - ROW_MAX + 1;
        if (null != z_mt_n && null != z_mt_n.sc_n) z_mt_n.sc_n.Invalidate();
    }

    // The window chooses an entry (a click on it).
    internal void select_v(int i_ii) {
        select_i = i_ii;
        show_v();
    }

    // The entry under a screen cell, -1 when the cell is not on the list.
    internal int hit_i(int line_ii, int column_ii) {
        if (0 == sw || 0 == box_rows_i) return -1;
        if (line_ii < box_line_i || line_ii >= box_line_i + box_rows_i) return -1;
        if (column_ii < box_column_i || column_ii >= box_column_i + box_width_i) return -1;
        int i = top_i + line_ii - box_line_i;
        return i < entry_count_i() ? i : -1;
    }

    // Draws the open list under the field (above it when there is no room below).
    internal void paint_v(Graphics g_ni, ii_sc_l sc_ni) {
        box_rows_i = 0;
        int count_i = entry_count_i();
        if (0 == sw || 0 == count_i || null == data_n) return;
        int line_s, column_s;
        if (!sc_ni.screen_b(line_i, column_i, out line_s, out column_s)) return;
        int rows_i = Math.Min(ROW_MAX, count_i - top_i);
        int lines_i = sc_ni.ClientSize.Height / sc_ni.cell_y_i;
        int columns_i = sc_ni.ClientSize.Width / sc_ni.cell_x_i;
        int width_i = 4;
        string[] text_sx = new string[rows_i];
        for (int k = 0; k < rows_i; k++) {
            int i = top_i + k;
            string code_s = Convert.ToString(data_a[i * offset]);
            text_sx[k] = 1 < offset ? code_s + " " + entry_comment_s(i) : code_s;
            width_i = Math.Max(width_i, z_n.form_length(text_sx[k]));
        }
        width_i++;    // a blank cell before the frame, so the last letter is not cut by it
        if (0 < columns_i) width_i = Math.Min(width_i, columns_i);
        int top_line_i = line_s + 1;
        if (top_line_i + rows_i - 1 > lines_i && line_s - rows_i >= 1) top_line_i = line_s - rows_i;
        int left_i = column_s;
        if (0 < columns_i && left_i + width_i - 1 > columns_i) left_i = Math.Max(1, columns_i - width_i + 1);
        for (int k = 0; k < rows_i; k++) {
            bool sw_select_b = top_i + k == select_i;
            sc_ni.text_v(g_ni, text_sx[k], top_line_i + k, left_i, width_i, null,
                         sw_select_b ? SystemBrushes.HighlightText : Brushes.Black,
                         sw_select_b ? SystemBrushes.Highlight : Brushes.LightYellow);
        }
        g_ni.DrawRectangle(Pens.Gray, (left_i - 1) * sc_ni.cell_x_i, (top_line_i - 1) * sc_ni.cell_y_i,
                           width_i * sc_ni.cell_x_i - 1, rows_i * sc_ni.cell_y_i - 1);
        box_line_i = top_line_i;
        box_column_i = left_i;
        box_rows_i = rows_i;
        box_width_i = width_i;
    }
}
