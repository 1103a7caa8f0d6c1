// The host window behind z_mt_n.sc_n (also z_mt_n.form_n): a grid of fixed-width cells that paints the current program's paint list, holds the scroll bars of ii_scroll_l and hands keys and clicks to the program.
using System;
using System.Drawing;
using System.Windows.Forms;

public class ii_sc_l : Form {
    ii_z_l z_n;
    ii_z_mt_l z_mt_n;
    public ii_scroll_l x_scroll_n;
    public ii_scroll_l y_scroll_n;

    internal Font grid_Font_n;            // the fixed-width font of the grid
    internal int cell_x_i = 8;            // pixels of one cell
    internal int cell_y_i = 16;
    internal Graphics paint_Graphics_n = null;   // set while a Paint event runs
    bool sw_fin_b = false;                // the window is ended (fin_v)

    public ii_sc_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        z_n = z_ni;
        z_mt_n = z_mt_ni;
        z_mt_n.sc_n = z_mt_n.form_n = this;

        Font font_n = z_n.Font_n as Font;
        grid_Font_n = null != font_n ? font_n : new Font(FontFamily.GenericMonospace, 10f);
        // The cell is as wide as the widest letter, so every character fits its cell.
        using (Bitmap bitmap_n = new Bitmap(1, 1))
        using (Graphics g_n = Graphics.FromImage(bitmap_n)) {
            SizeF size_n = g_n.MeasureString("MMMMMMMMMM", grid_Font_n, PointF.Empty, StringFormat.GenericTypographic);
            cell_x_i = Math.Max(1, (int)Math.Ceiling(size_n.Width / 10));
            cell_y_i = Math.Max(1, (int)Math.Ceiling(grid_Font_n.GetHeight(g_n)));
        }

        Font = grid_Font_n;
        BackColor = Color.White;
        DoubleBuffered = true;
        KeyPreview = true;
        FormBorderStyle = FormBorderStyle.FixedSingle;
        MaximizeBox = false;
        StartPosition = FormStartPosition.CenterScreen;

        x_scroll_n = new ii_scroll_l('X', z_mt_n, z_n);
        y_scroll_n = new ii_scroll_l('Y', z_mt_n, z_n);
        x_scroll_n.scroll_n.TabStop = false;
        y_scroll_n.scroll_n.TabStop = false;
        // The list box of the fields' CHECK2 lists is drawn on this window.
        z_mt_n.listbox_n = new ii_listbox_l(z_n, z_mt_n);
        // The PERSON and PASSWORD fields of the login (z_n.security_a) on line 2, where fetch_b draws
        // their labels at columns 4 and 14 + the person label: each a blank after its label, the
        // person up to the password label, the password shown as '*'.
        if (0 == z_n.count(z_n.security_a)) {
            int person_cnt_i = z_mt_n.txt_person_cnt;
            int password_column_i = 14 + person_cnt_i + z_mt_n.txt_password_cnt + 1;
            z_n.add_v(z_n.security_a, new ii_data_l("_PERSON", "", " ", 2, 4 + person_cnt_i + 1, 8, 8, 0, z_n));
            ii_data_l password_n = new ii_data_l("_PASSWORD", "", " ", 2, password_column_i, 12, 12, 0, z_n);
            password_n.type2_c = '*';
            z_n.add_v(z_n.security_a, password_n);
        }

        // Columns and rows that fit the desktop, unless the engine has set them.
        Rectangle area_n = Screen.PrimaryScreen.WorkingArea;
        Size frame_n = SizeFromClientSize(new Size(0, 0));
        if (0 == z_mt_n.form_x_desktop) {
            z_mt_n.form_x_desktop = Math.Max(1, (area_n.Width - frame_n.Width - SystemInformation.VerticalScrollBarWidth) / cell_x_i);
        }
        if (0 == z_mt_n.form_y_desktop) {
            z_mt_n.form_y_desktop = Math.Max(1, (area_n.Height - frame_n.Height - SystemInformation.HorizontalScrollBarHeight) / cell_y_i);
        }
        int x_max_i = z_n.X_MAX;
        int y_max_i = z_n.Y_MAX;
        ClientSize = new Size(x_max_i * cell_x_i, y_max_i * cell_y_i);
        // The window takes the first number 1..99 (_WINDOW) whose SEND port is free on this computer and
        // takes the messages sent to it from now on.
        for (int no_i = 1; 99 >= no_i; no_i++) {
            if (!z_mt_n.socket_n.receive_b(no_i, delegate { if (IsHandleCreated) BeginInvoke(new MethodInvoker(receive_v)); })) continue;
            z_mt_n.window_s = z_n.to_string_s(no_i, 2);
            break;
        }
    }

    /// <summary>
    /// Fits the window to the current program's form (form_x_max columns, form_y_max rows) and
    /// shows the scroll bars it scrolls with: the vertical one beside the scrolled rows, the
    /// horizontal one under the grid with the whole width (form_right_max) as its range. With
    /// sw_ii 0 only the bars are laid out.
    /// </summary>
    public void resize_v(int sw_ii) {
        ii_program_l program_n = z_mt_n.program_n;
        int x_max_i = z_n.X_MAX;
        int y_max_i = z_n.Y_MAX;
        int columns_i = null != program_n && 0 < program_n.form_x_max ? program_n.form_x_max : x_max_i;
        int lines_i = null != program_n && 0 < program_n.form_y_max ? program_n.form_y_max : y_max_i;
        bool sw_x_b = null != program_n && 0 != program_n.sw_x_scroll;
        bool sw_y_b = null != program_n && 0 != program_n.sw_y_scroll;
        int width_i = columns_i * cell_x_i;
        int height_i = lines_i * cell_y_i;
        int bar_x_i = SystemInformation.VerticalScrollBarWidth;
        int bar_y_i = SystemInformation.HorizontalScrollBarHeight;

        if (sw_y_b) {
            int top_i = 0;
            // A tall form scrolls only the rows from scroll_y_line_top down.
            if (1 == program_n.sw_y_scroll && 0 < program_n.scroll_y_line_top && program_n.scroll_y_line_top <= lines_i) {
                top_i = (program_n.scroll_y_line_top - 1) * cell_y_i;
                if (0 < program_n.y_maximum) y_scroll_n.set_max_large_v(program_n.y_maximum, program_n.y_largechange);
            }
            y_scroll_n.scroll_n.SetBounds(width_i, top_i, bar_x_i, height_i - top_i);
            y_scroll_n.show_v();
        } else {
            y_scroll_n.hide_v();
        }
        if (sw_x_b) {
            x_scroll_n.set_max_large_v(Math.Max(program_n.form_right_max, columns_i), columns_i);
            x_scroll_n.scroll_n.SetBounds(0, height_i, width_i, bar_y_i);
            x_scroll_n.show_v();
        } else {
            x_scroll_n.hide_v();
        }
        if (0 != sw_ii) {
            ClientSize = new Size(width_i + (sw_y_b ? bar_x_i : 0), height_i + (sw_x_b ? bar_y_i : 0));
        }
        Invalidate();
    }

    /// <summary>
    /// Scrolls so that the field the keyboard edits (program_n.now_n at program_n.line/column) is in
    /// sight: vertically for a form taller than the desktop (sw_y_scroll 1), horizontally below
    /// the SET area for a form wider than it.
    /// </summary>
    public void keyboard_scroll_v() {
        ii_program_l program_n = z_mt_n.program_n;
        if (null == program_n || null == program_n.now_n) return;
        int line_i = program_n.line + program_n.now_n.line;
        int column_i = program_n.column + program_n.now_n.column;
        int length_i = program_n.now_n.length0;
        if (1 > length_i) length_i = 1;

        if (1 == program_n.sw_y_scroll && line_i >= program_n.scroll_y_line_top) {
            int offset_i = program_n.scroll_y_offset;
            if (line_i - offset_i > program_n.form_y_max) {
                offset_i = line_i - program_n.form_y_max;
            } else if (line_i - offset_i < program_n.scroll_y_line_top) {
                offset_i = line_i - program_n.scroll_y_line_top;
            }
            if (offset_i != program_n.scroll_y_offset) program_n.scroll_y_v(offset_i + 1, 0);
        }
        int screen_line_i = line_i;
        if (1 == program_n.sw_y_scroll && line_i >= program_n.scroll_y_line_top) screen_line_i -= program_n.scroll_y_offset;
        if (1 == program_n.sw_x_scroll && screen_line_i > program_n.click_set_bottom) {
            int offset_i = program_n.scroll_x_offset;
            if (column_i + length_i - 1 - offset_i > program_n.form_x_max) {
                offset_i = column_i + length_i - 1 - program_n.form_x_max;
            }
            if (column_i - offset_i < 1) offset_i = column_i - 1;
            if (offset_i != program_n.scroll_x_offset) program_n.scroll_x_v(offset_i);
        }
        Invalidate();
    }

    /// <summary>
    /// Ends the window (after an abort). Before the window is shown it closes as soon as it shows.
    /// </summary>
    public void fin_v() {
        sw_fin_b = true;
        if (IsHandleCreated && Visible) Close();
    }

    /// <summary>
    /// Paints the window again (z_mt_n.form_n is this window).
    /// </summary>
    public void repaint_v() {
        Invalidate();
    }

    /// <summary>
    /// Acts on what main_v leaves for the host: an abort ends the window; sw_program -2 starts the
    /// next PROGRAM= block of the script; sw_program n (fewer than the programs on the stack) ends
    /// the programs above n (their END sections) and resumes program n, and 0 ends the window.
    /// </summary>
    internal void program_v() {
        for (;;) {
            if (sw_fin_b) return;
            if (z_n.SW_ABORT == z_mt_n.sw_err || null == z_mt_n.program_n) {
                fin_v();
                return;
            }
            int count_i = z_n.count(z_mt_n.program_list_n.a);
            int sw_program_i = z_n.sw_program;
            if (-2 == sw_program_i) {
                z_mt_n.program_list_n.add_last_v();
                if (!z_mt_n.program_n.fetch_b()) {
                    z_mt_n.sw_err = z_n.SW_ABORT;
                    fin_v();
                    return;
                }
                resize_v(1);
                continue;
            }
            if (0 <= sw_program_i && sw_program_i < count_i) {
                while (z_n.count(z_mt_n.program_list_n.a) > sw_program_i) {
                    z_mt_n.program_n.end_b();
                    z_mt_n.program_list_n.del_last_v();
                }
                z_n.sw_program = -1;
                if (null == z_mt_n.program_n) {
                    fin_v();
                    return;
                }
                resize_v(1);
                z_mt_n.title_bar_v();
                z_mt_n.program_n.main_v(Keys.None, false, 0);
                continue;
            }
            if (0 <= sw_program_i) z_n.sw_program = -1;
            break;
        }
        Invalidate();
    }

    /// <summary>
    /// Paints one text at a grid cell, one character per cell (two for a wide character), over
    /// its length in cells filled with the background (or back_Brush_ni).
    /// </summary>
    internal void text_v(Graphics g_ni, string s_si, int line_ii, int column_ii, int length_ii,
                         Font Font_ni, Brush Brush_ni, Brush back_Brush_ni) {
        if (null == s_si) s_si = "";
        int x_i = (column_ii - 1) * cell_x_i;
        int y_i = (line_ii - 1) * cell_y_i;
        if (0 >= length_ii) length_ii = z_n.form_length(s_si);
        if (null == back_Brush_ni) {
            using (SolidBrush back_n = new SolidBrush(BackColor)) {
                g_ni.FillRectangle(back_n, x_i, y_i, length_ii * cell_x_i, cell_y_i);
            }
        } else {
            g_ni.FillRectangle(back_Brush_ni, x_i, y_i, length_ii * cell_x_i, cell_y_i);
        }
        Font font_n = null != Font_ni ? Font_ni : grid_Font_n;
        Brush brush_n = null != Brush_ni ? Brush_ni : Brushes.Black;
        int cell_i = 0;
        for (int i_i = 0; i_i < s_si.Length && cell_i < length_ii; i_i++) {
            string c_s = s_si.Substring(i_i, 1);
            int width_i = z_n.form_length(c_s);
            if (1 > width_i) width_i = 1;
            if (' ' != s_si[i_i]) {
                g_ni.DrawString(c_s, font_n, brush_n, x_i + cell_i * cell_x_i, y_i, StringFormat.GenericTypographic);
            }
            cell_i += width_i;
        }
    }

    // The screen cell of a logical one (program_n.scroll_set_b); false when scrolled out of sight.
    internal bool screen_b(int line_ii, int column_ii, out int line_io, out int column_io) {
        line_io = line_ii;
        column_io = column_ii;
        ii_program_l program_n = z_mt_n.program_n;
        if (null == program_n) return true;
        ii_zz_l x_n = new ii_zz_l();
        ii_zz_l y_n = new ii_zz_l();
        x_n.i = column_ii;
        y_n.i = line_ii;
        bool b = program_n.scroll_set_b(x_n, y_n);
        line_io = y_n.i;
        column_io = x_n.i;
        return b;
    }

    protected override void OnPaint(PaintEventArgs e) {
        base.OnPaint(e);
        ii_program_l program_n = z_mt_n.program_n;
        if (null == program_n) return;
        paint_Graphics_n = e.Graphics;
        try {
            program_n.paint_list_n.on_paint_v(z_n, z_mt_n);
            caret_v(e.Graphics, program_n);
            if (null != z_mt_n.listbox_n) z_mt_n.listbox_n.paint_v(e.Graphics, this);
        } finally {
            paint_Graphics_n = null;
        }
    }

    // The caret of the field editor: a bar before the cell when inserting, a line under it when overwriting.
    void caret_v(Graphics g_ni, ii_program_l program_ni) {
        int line_i, column_i;
        bool sw_insert_b;
        if (!program_ni.keyboard_n.caret_b(out line_i, out column_i, out sw_insert_b)) return;
        if (!screen_b(line_i, column_i, out line_i, out column_i)) return;
        int x_i = (column_i - 1) * cell_x_i;
        int y_i = (line_i - 1) * cell_y_i;
        if (sw_insert_b) g_ni.FillRectangle(Brushes.Black, x_i, y_i, 2, cell_y_i);
        else g_ni.FillRectangle(Brushes.Black, x_i, y_i + cell_y_i - 2, cell_x_i, 2);
    }

    // The keys that leave or move in a field; letters and digits come through OnKeyPress.
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
        if (0 != (keyData & (Keys.Control | Keys.Alt))) return base.ProcessCmdKey(ref msg, keyData);
        Keys key_n = keyData & Keys.KeyCode;
        switch (key_n) {
        case Keys.Enter: case Keys.Tab: case Keys.Escape:
        case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
        case Keys.Home: case Keys.End: case Keys.PageUp: case Keys.PageDown:
        case Keys.Back: case Keys.Delete: case Keys.Insert:
            key_v(key_n, 0 != (keyData & Keys.Shift));
            return true;
        }
        return base.ProcessCmdKey(ref msg, keyData);
    }

    /// <summary>
    /// A key that moves in or leaves a field (the KeyDown side of the window): to the field editor.
    /// </summary>
    public void key_v(Keys key_ni, bool shift_bi) {
        if (sw_fin_b || null == z_mt_n.program_n) return;
        z_mt_n.program_n.keyboard_n.key_down_v(key_ni, shift_bi, true);
        Invalidate();
    }

    /// <summary>
    /// A typed character (the KeyPress side of the window): into the field being edited.
    /// </summary>
    public void char_v(char c_ci) {
        if (sw_fin_b || null == z_mt_n.program_n) return;
        if (' ' > c_ci || 127 == c_ci) return;
        z_mt_n.program_n.keyboard_n.auto_v(0, c_ci.ToString());
        Invalidate();
    }

    protected override void OnKeyPress(KeyPressEventArgs e) {
        base.OnKeyPress(e);
        if (' ' > e.KeyChar || 127 == e.KeyChar) return;
        char_v(e.KeyChar);
        e.Handled = true;
    }

    /// <summary>
    /// A click on the list box takes that entry; a click on a field with a CLICK= section runs
    /// it (and leaves the field with Enter when it set _CLICK); a click on a record of the START
    /// list selects that record (click_line_cnt/click_column_cnt, sw_click_program_b).
    /// </summary>
    protected override void OnMouseDown(MouseEventArgs e) {
        base.OnMouseDown(e);
        ii_program_l program_n = z_mt_n.program_n;
        if (sw_fin_b || null == program_n || MouseButtons.Left != e.Button) return;
        int screen_line_i = e.Y / cell_y_i + 1;
        int screen_column_i = e.X / cell_x_i + 1;

        int entry_i = z_mt_n.listbox_n.hit_i(screen_line_i, screen_column_i);
        if (0 <= entry_i) {
            z_mt_n.listbox_n.select_v(entry_i);
            program_n.keyboard_n.key_down_v(Keys.Enter, false, true);
            Invalidate();
            return;
        }

        // The logical cell, undoing scroll_set_b.
        int line_i = screen_line_i;
        int column_i = screen_column_i;
        if (1 == program_n.sw_y_scroll && screen_line_i >= program_n.scroll_y_line_top) line_i += program_n.scroll_y_offset;
        if (0 != program_n.sw_x_scroll && screen_line_i > program_n.click_set_bottom) column_i += program_n.scroll_x_offset;

        ii_data_l data_n = click_data_n(program_n, line_i, column_i);
        if (null != data_n) {
            z_n.sw_click_b = false;
            program_n.section_n.section("CLICK", data_n, 0);
            if (z_n.SW_ABORT == z_mt_n.sw_err) {
                fin_v();
                return;
            }
            if (z_n.sw_click_b) {
                z_n.sw_click_b = false;
                program_n.keyboard_n.key_down_v(Keys.Enter, false, true);
            }
            program_v();
            Invalidate();
            return;
        }

        if (z_n.equal_b(program_n.now_kind_s, "START") && record_b(program_n, line_i, column_i)) {
            program_n.sw_click_program_b = true;
            program_n.keyboard_n.key_down_v(Keys.None, false, true);
            Invalidate();
        }
    }

    // The SET field, or DATA field of the current record, under a cell that has a CLICK= section.
    ii_data_l click_data_n(ii_program_l program_ni, int line_ii, int column_ii) {
        for (int i_i = 1; i_i < z_n.count(program_ni.set_a); i_i++) {
            ii_data_l data_n = (ii_data_l)z_n.get_n(program_ni.set_a, i_i);
            if (in_b(data_n, 0, 0, line_ii, column_ii)) return data_n;
        }
        for (int i_i = 1; i_i < z_n.count(program_ni.data_a); i_i++) {
            ii_data_l data_n = (ii_data_l)z_n.get_n(program_ni.data_a, i_i);
            if (in_b(data_n, program_ni.line, program_ni.column, line_ii, column_ii)) return data_n;
        }
        return null;
    }

    bool in_b(ii_data_l data_ni, int line_ii, int column_ii, int click_line_ii, int click_column_ii) {
        if (null == data_ni || z_n.equal_b(data_ni.click_s, "") || 'N' == data_ni.mark2_c) return false;
        int column_i = column_ii + data_ni.column;
        return line_ii + data_ni.line == click_line_ii
            && column_i <= click_column_ii && click_column_ii < column_i + Math.Max(1, (int)data_ni.length0);
    }

    // The record of the START list under a cell: sets click_line_cnt and click_column_cnt.
    bool record_b(ii_program_l program_ni, int line_ii, int column_ii) {
        int top_i = int.MaxValue, bottom_i = int.MinValue;
        for (int i_i = 1; i_i < z_n.count(program_ni.data_a); i_i++) {
            ii_data_l data_n = (ii_data_l)z_n.get_n(program_ni.data_a, i_i);
            if ('N' == data_n.mark2_c) continue;
            int data_line_i = data_n.line;
            top_i = Math.Min(top_i, data_line_i);
            bottom_i = Math.Max(bottom_i, data_line_i);
        }
        if (top_i > bottom_i) return false;
        for (int line_cnt_i = 1; line_cnt_i <= Math.Max(1, program_ni.line_occurs); line_cnt_i++) {
            for (int column_cnt_i = 1; column_cnt_i <= Math.Max(1, program_ni.column_occurs); column_cnt_i++) {
                int base_line_i = program_ni.line_start + program_ni.line_offset * (line_cnt_i - 1);
                if (line_ii < base_line_i + top_i || line_ii > base_line_i + bottom_i) continue;
                if (1 < program_ni.column_occurs && 0 < program_ni.column_offset) {
                    int left_i = program_ni.column_offset * (column_cnt_i - 1) + 1;
                    if (column_ii < left_i || column_ii >= left_i + program_ni.column_offset) continue;
                }
                program_ni.click_line_cnt = line_cnt_i;
                program_ni.click_column_cnt = column_cnt_i;
                return true;
            }
        }
        return false;
    }

    protected override void OnShown(EventArgs e) {
        base.OnShown(e);
        if (sw_fin_b) {
            Close();
            return;
        }
        receive_v();   // a message that came before the window was shown
        // What the start's fetch_b left (a nested program to start, an abort) is acted on now.
        program_v();
    }

    // A SEND message has come: it is handed to the program as the _RECEIVE names.
    void receive_v() {
        if (sw_fin_b || null == z_mt_n.socket_n) return;
        if (z_mt_n.socket_n.take_b(z_n)) Invalidate();
    }

    protected override void OnFormClosed(FormClosedEventArgs e) {
        sw_fin_b = true;
        if (null != z_mt_n.socket_n) z_mt_n.socket_n.receive_stop_v();
        base.OnFormClosed(e);
    }
}
