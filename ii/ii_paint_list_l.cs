// The list of texts one program shows in the host window: each text sits at a grid cell (line, column) with its length, font and brush, and the window paints the list.
using System.Collections;
using System.Drawing;

public class ii_paint_list_l {
    // One text of the list.
    class item_l {
        public string s;
        public int line, column, length;
        public string font_s;
        public Font Font_n;
        public Brush Brush_n;
    }

    ArrayList a = new ArrayList();
    ii_z_mt_l z_mt_n = null;   // the engine of the last add_v, for repaints asked by remove_v

    public ii_paint_list_l() {}

    /// <summary>
    /// Adds a text at (line, column), length cells wide (0 or less: the width of the text). A text
    /// already at the same cell, or lying inside the new cells of the same line, is replaced, so a
    /// field painted again does not pile up.
    /// </summary>
    public void add_v(string s_si, int line_ii, int column_ii, int length_ii,
                      string font_si, Font Font_ni, Brush Brush_ni,
                      ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        if (null == s_si) s_si = "";
        if (0 >= length_ii) length_ii = z_ni.form_length(s_si);
        for (int i_i = a.Count - 1; 0 <= i_i; i_i--) {
            item_l w_n = (item_l)a[i_i];
            if (w_n.line != line_ii) continue;
            if (w_n.column == column_ii
             || (w_n.column >= column_ii && w_n.column + w_n.length <= column_ii + length_ii)) {
                a.RemoveAt(i_i);
            }
        }
        item_l n = new item_l();
        n.s = s_si; n.line = line_ii; n.column = column_ii; n.length = length_ii;
        n.font_s = font_si; n.Font_n = Font_ni; n.Brush_n = Brush_ni;
        a.Add(n);
        z_mt_n = z_mt_ni;
        if (null != z_mt_n && null != z_mt_n.sc_n) z_mt_n.sc_n.Invalidate();
    }

    /// <summary>
    /// Removes every text of a line (after the login, line 2 with the PERSON/PASSWORD prompt).
    /// </summary>
    public void remove_v(int line_ii, ii_z_l z_ni) {
        for (int i_i = a.Count - 1; 0 <= i_i; i_i--) {
            if (((item_l)a[i_i]).line == line_ii) a.RemoveAt(i_i);
        }
        if (null != z_mt_n && null != z_mt_n.sc_n) z_mt_n.sc_n.Invalidate();
    }

    /// <summary>
    /// Paints the list on the host window at the scrolled cells (program_n.scroll_set_b); a text
    /// scrolled out of sight is skipped. Called outside the window's Paint event (after a scroll),
    /// it asks the window for a repaint.
    /// </summary>
    public void on_paint_v(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        z_mt_n = z_mt_ni;
        ii_sc_l sc_n = z_mt_ni.sc_n;
        if (null == sc_n) return;
        Graphics g_n = sc_n.paint_Graphics_n;
        if (null == g_n) {
            sc_n.Invalidate();
            return;
        }
        ii_program_l program_n = z_mt_ni.program_n;
        ii_zz_l x_n = new ii_zz_l();
        ii_zz_l y_n = new ii_zz_l();
        foreach (item_l n in a) {
            x_n.i = n.column;
            y_n.i = n.line;
            if (null != program_n && !program_n.scroll_set_b(x_n, y_n)) continue;
            sc_n.text_v(g_n, n.s, y_n.i, x_n.i, n.length, n.Font_n, n.Brush_n, null);
        }
    }
}
