using System;
using System.Collections;

// ii_format_l: the screen layout of a program that has no FORM lines (fields side by side under their titles, wrapped at X_MAX).
public static class ii_format_l {

    /// <summary>
    /// Lays out the DATA fields of z_mt_n.program_n as fetch_b does for FORM lines. INPUT and
    /// OUTPUT programs get a record list: a title line (or lines) over one line (or lines) per
    /// record between '=' rules, as many records as fit. The menu and NOT programs get one record:
    /// "title field" pairs below the SET area.
    /// </summary>
    public static void format(ii_z_l z_n, ii_z_mt_l z_mt_n) {
        ii_program_l p = z_mt_n.program_n;
        int x_max = z_n.X_MAX;
        bool list_b = 'M' != z_mt_n.program_c && !z_n.equal_b(p.program_s, "NOT");
        int first_column = z_n.equal_b(p.program_s, "INPUT") ? 13
                         : (z_n.equal_b(p.program_s, "OUTPUT") && 0 != p.CONTROL_IX[p.C_0]) ? 2 : 1;
        ArrayList field_a = new ArrayList();
        ArrayList title_a = new ArrayList();
        ArrayList title_column_a = new ArrayList();
        int row = 0, column = first_column, width_max = 0;

        for (int i = 1; i < p.data_a.Count; i++) {
            ii_data_l data_n = (ii_data_l)p.data_a[i];
            if ('N' == data_n.mark2_c) continue;
            // A field declared without a length gets 10 columns.
            if (0 == data_n.length0) data_n.length0 = data_n.length1 = 10;
            ii_zz_l title_n = new ii_zz_l();
            z_mt_n.edit_b(title_n, data_n.title_s);
            string title_s = title_n.s;
            int title_width = z_n.form_length(title_s);
            int width = list_b ? Math.Max(title_width, data_n.length0) : title_width + 1 + data_n.length0;
            if (column > first_column && column + width - 1 > x_max) {
                row++;
                column = first_column;
            }
            field_a.Add(data_n);
            title_a.Add(title_s);
            title_column_a.Add(column);
            data_n.line = row;
            data_n.column = list_b ? column : column + title_width + 1;
            column += width + 1 + data_n.filler;
            width_max = Math.Max(width_max, column - 1);
        }
        int rows = row + 1;
        if (width_max > p.form_x_max) form_width_v(z_mt_n, p, width_max);

        if (list_b) {
            // Title lines, then the record lines: a field's line counts from the title lines.
            for (int i = 0; i < field_a.Count; i++) ((ii_data_l)field_a[i]).line += rows;
            ((ii_data_l)p.data_a[0]).line = rows;
            p.sw_y_scroll = 2;
            p.sw_resize_b = true;
            p.y_largechange = p.y_maximum = 0;
            p.line_offset = rows;
            p.line_start = 4 > p.click_set_bottom ? 5 : p.click_set_bottom + 2;
            p.click_data_top = p.line_start - 1;
            p.line_occurs = ((0 != p.CONTROL_IX[p.C_HIGH] ? p.form_y_max : z_mt_n.form_y_desktop)
                            - p.click_data_top - 1 - rows) / rows;
            if (0 != p.line_default && p.line_occurs > p.line_default) p.line_occurs = p.line_default;
            if (1 > p.line_occurs) p.line_occurs = 1;
            for (int i = 0; i < field_a.Count; i++) {
                ii_data_l data_n = (ii_data_l)field_a[i];
                p.display_v((string)title_a[i], p.line_start + data_n.line - rows, (int)title_column_a[i],
                            z_n.form_length((string)title_a[i]), 'N');
            }
            string rule_s = z_n.pad_end_s("", x_max, '=');
            int bottom = p.line_start + p.line_occurs * rows + rows;
            p.paint_list_n.add_v(rule_s, p.click_data_top, 1, x_max, z_n.font_s, z_n.Font_n, z_n.Brush_nx[z_mt_n.BACKCOLOR], z_n, z_mt_n);
            p.form_y_max = bottom + 1;
            p.click_data_bottom = bottom;
            p.paint_list_n.add_v(rule_s, bottom, 1, x_max, z_n.font_s, z_n.Font_n, z_n.Brush_nx[z_mt_n.BACKCOLOR], z_n, z_mt_n);
            p.column_occurs = 1;
            return;
        }

        // One record, drawn once, starting a line below the SET fields.
        int base_line = p.line_offset + p.line_start - 1;
        int first_row = p.click_set_bottom >= base_line ? p.click_set_bottom - base_line + 2 : 0;
        p.scroll_y_line_top = 4;
        for (int i = 0; i < field_a.Count; i++) {
            ii_data_l data_n = (ii_data_l)field_a[i];
            data_n.line += first_row;
            p.display_v((string)title_a[i], base_line + data_n.line, (int)title_column_a[i],
                        z_n.form_length((string)title_a[i]), 'N');
        }
        p.line_max = p.line_start + first_row + rows - 1;
        if (p.line_max > p.form_y_max) form_high_v(z_mt_n, p, p.line_max);
        else if (0 == p.CONTROL_IX[p.C_HIGH]) {
            p.form_y_max = p.line_max;
            p.sw_resize_b = true;
        }
        for (int i = 0; i < field_a.Count; i++) p.display_v(1, (ii_data_l)field_a[i], base_line, p.column_offset);
    }

    // As ii_program_l.form_high_v: a height over the desktop is cut to it and scrolls.
    static void form_high_v(ii_z_mt_l z_mt_n, ii_program_l p, int high_ii) {
        if (0 == p.CONTROL_IX[p.C_HIGH]) {
            p.sw_resize_b = true;
            if (z_mt_n.form_y_desktop >= high_ii) {
                p.form_y_max = high_ii;
                return;
            }
            p.form_y_max = z_mt_n.form_y_desktop;
        }
        p.sw_y_scroll = 1;
    }

    // As ii_program_l.form_width_v.
    static void form_width_v(ii_z_mt_l z_mt_n, ii_program_l p, int width_ii) {
        if (0 == p.CONTROL_IX[p.C_WIDTH]) {
            p.sw_resize_b = true;
            if (z_mt_n.form_x_desktop >= width_ii) {
                p.form_x_max = width_ii;
                return;
            }
            p.form_x_max = z_mt_n.form_x_desktop;
        }
        p.sw_x_scroll = 1;
        p.form_right_max = width_ii;
    }
}
