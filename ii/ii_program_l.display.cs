/*
 * Formats record fields for the screen and queues them on paint_list_n with a position, font and
 * brush; it also builds SQL join clauses into join_a. Every display_v overload ends in
 * paint_list_n.add_v. The four-argument one applies numeric editing (zero blanking, fixed
 * decimals, thousands commas, right alignment) or date editing when edit_ii is nonzero; the other
 * overloads only pick the record and offsets. display_page_v builds an 80-column status line in
 * msg_data_n and sends it through that path. join_after_v consumes the pending join_cmd_s,
 * join_key_s, join_on_s and key lists, then clears them for the next join.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Management;

public partial class ii_program_l {

    public void display_page_v() {
        msg_data_n.org_Brush_n = z_n.Brush_n('N');
        // The line reads {page_s page_now(line_now)/page_max
        // record_cnt/record_max}{length1,length2,type1_s[,type2_c]}{edited check_s}title. The
        // first group stays {} when page_s is empty, and a zero length2 or a blank type2_c is left
        // out.
        msg_data_n.data_s =
            "{" +
            (z_n.equal_b(page_s, "") ?
                 "" : page_s
                + " " + page_now
                + "(" + line_now + ")"
                + "/" + page_max
                + " " + record_cnt
                + "/" + record_max
            ) +
            "}" +
            "{" + now_n.length1
            + "," + (now_n.length2 != 0 ? z_n.to_string_s(now_n.length2) : "")
            + "," + now_n.type1_s
            + (now_n.type2_c != ' ' ? "," + z_n.to_string_s(now_n.type2_c) : "")
            + "}" +
            "{" + z_mt_n.edit_s(now_n.check_s) + "}" +
            now_n.title_s;
        // Appends spaces until form_length reports 80; text already 80 or wider is left unchanged.
        for (int ii = 80 - z_n.form_length(msg_data_n.data_s); 0 < ii; ii--) {
            msg_data_n.data_s += " ";
        }
        display_v(0, msg_data_n, 3, 1);
    }

    public void display_v(int edit_ii, ii_data_l data_ni, string kind_si) {
        // Only the DATA and START kinds are placed relative to this.line and this.column; any
        // other kind is drawn at the item's own line and column.
        display_v(edit_ii, data_ni,
                  !z_n.equal_b(kind_si, "DATA", "START") ? 0 : this.line,
                  !z_n.equal_b(kind_si, "DATA", "START") ? 0 : this.column);
    }

    public void display_v(string s_si,
                          int line_ii, int column_ii, int length0_ii, char color_ci) {
        // Skips per-item formatting: the text goes straight to the paint list with the shared font
        // and a brush chosen by color_ci.
        paint_list_n.add_v(s_si,
                           line_ii, column_ii, length0_ii,
                            z_n.font_s, z_n.Font_n, z_n.Brush_n(color_ci),
                            z_n, z_mt_n);
    }

    public void display_v(int edit_ii) {
        display_v(edit_ii, now_n, this.line, this.column);
    }

    public void display_v(int edit_ii,
                          ii_data_l data_ni, int line_ii, int column_ii) {
        if (data_ni == null) { return; }
        int ii, kk;
        string s_ti = data_ni.data_s;

        // Nothing is drawn for a null item or for one whose mark2_c is 'N'.
        if (data_ni.mark2_c == 'N') { return; }
        // Editing runs only when edit_ii is nonzero; with 0 the raw data_s is shown, only cut to
        // length0.
        if (edit_ii != 0) {
            if (z_n.equal_b(s_ti, "")) {
            } else if (z_n.equal_b(data_ni.type1_s, "+", "-")) {
                // Unless type2_c is Z or E, a value made only of '0', '.' and '-' counts as zero
                // and is blanked, so "0.00" becomes empty.
                if (!z_n.equal_b(data_ni.type2_c, 'Z', 'E')) {
                    for (ii = 0; ii < z_n.length(s_ti); ii++) {
                        if (z_n.equal_b(z_n.get_c(s_ti, ii), '0', '.', '-')) { continue; }
                        break;
                    }
                    if (ii == z_n.length(s_ti)) { s_ti = ""; }
                }
                if (!z_n.equal_b(s_ti, "")) {
                    // After this block ii holds the index of the decimal point, or the string
                    // length when there is none, which is the count of integer characters.
                    ii = z_n.last_index(s_ti, '.');
                    if (data_ni.length2 != 0) {     // 小数部あり。
                        if (ii == -1) {             // 少数部無し。
                            ii = z_n.length(s_ti);
                            s_ti += ".";
                        }
                        // Pads or cuts the fraction to exactly length2 digits. With length2 2,
                        // "12.5" becomes "12.50" and "12.345" becomes "12.34", cut rather than
                        // rounded.
                        if (z_n.length(s_ti) - ii - 1 < data_ni.length2) {
                            s_ti += z_n.pad_end_s("", data_ni.length2 - (z_n.length(s_ti) - ii - 1), '0');
                        } else if (z_n.length(s_ti) - ii - 1 > data_ni.length2) {
                            s_ti = z_n.substring_s(s_ti, 0, data_ni.length2 + ii + 1);
                        }
                    } else if (ii != -1) {           // 小数部無し。
                        // With no decimals the fraction is dropped without rounding, so "7.9"
                        // shows as "7".
                        s_ti = z_n.substring_s(s_ti, 0, ii);
                    } else {
                        ii = z_n.length(s_ti);
                    }
                    if (!z_n.equal_b(data_ni.type2_c, 'C', 'E')) {
                        // A leading minus is not a digit, so ii becomes the digit count and
                        // kk=(ii-1)/3 the number of commas. The commas are added only if length0
                        // leaves that many spare columns.
                        if (z_n.length(s_ti) > 1 && z_n.get_c(s_ti, 0) == '-') { ii--; }
                        kk = (ii - 1) / 3;
                        if (kk > 0 && data_ni.length0 - z_n.length(s_ti) >= kk) {
                            // kk starts as the size of the first group. For "-1234567.50", ii=7
                            // and kk=1, giving -1,234,567; grouping stops (kk=-1) at the last
                            // character or the one before '.', so the result is "-1,234,567.50".
                            kk = ii % 3;
                            if (kk == 0) { kk = 3; }
                            string s1_ti = s_ti; s_ti = ""; ii = 0;
                            for (; z_n.length(s1_ti) > ii; ii++) {
                                s_ti += z_n.get_c(s1_ti, ii);
                                if ((ii + 1 == z_n.length(s1_ti))
                                 || (z_n.get_c(s1_ti, ii + 1) == '.')) { kk = -1; }
                                if (kk != -1 && z_n.get_c(s1_ti, ii) != '-') { kk--; }
                                if (kk == 0) {
                                    s_ti += ",";
                                    kk = 3;
                                }
                            }
                        }
                    }
                }
                // Right-aligns to length0. A value still wider than the field is replaced by '?'
                // padding of width length0 instead of a cut-off number.
                s_ti = z_n.pad_start_s(s_ti, data_ni.length0);  // 右寄せ
                if (data_ni.length0 < z_n.length(s_ti)) {
                    s_ti = z_n.pad_start_s("", data_ni.length0, '?');
                } else if ((ii = z_n.last_index(s_ti, '.')) != -1) {
                    ii = z_n.length(s_ti) - 1;
                    for (; 0 < ii; ii--) {
                        if (z_n.get_c(s_ti, ii) == '0') {
                            s_ti = z_n.substring_s(s_ti, 0, ii);
                        } else if (z_n.get_c(s_ti, ii) == '.') {
                            s_ti = z_n.substring_s(s_ti, 0, ii);
                            break;
                        } else {
                            break;
                        }
                    }
                }
            }
            // Date editing applies only to D, T and E items of 8, 12, 14 or 17 characters; a D
            // item of 17 characters is cut to its first 8.
            if (z_n.equal_b(data_ni.type1_s, "D", "T", "E")
             && z_n.equal_b(z_n.length(s_ti), 8, 12, 14, 17)) {
                ii = 0;
                if (z_n.equal_b(data_ni.type1_s, "D") && z_n.length(s_ti) == 17) {
                    s_ti = z_n.substring_s(s_ti, 0, 8);
                }
                // The flag is 1 only when length0 fits the edited form for that length: 8 needs
                // 10, 12 needs 16, 14 needs 19 and 17 needs 23. Otherwise date_time_edit_s gets 0.
                if ((z_n.length(s_ti) == 8 && 10 <= data_ni.length0)
                 || (z_n.length(s_ti) == 12 && 16 <= data_ni.length0)
                 || (z_n.length(s_ti) == 14 && 19 <= data_ni.length0)
                 || (z_n.length(s_ti) == 17 && 23 <= data_ni.length0)) { ii = 1; }
                s_ti = z_n.date_time_edit_s(s_ti, ii);
            }
        }
        // Except in mode 2, which keeps the current brush, Brush_n is reset to a clone of
        // org_Brush_n, so later changes to Brush_n leave the original untouched.
        if (edit_ii != 2) { data_ni.Brush_n = (Brush)data_ni.org_Brush_n.Clone(); }

        // This final cut also bounds unedited and date-edited text.
        if (z_n.length(s_ti) > data_ni.length0) {
            s_ti = z_n.substring_s(s_ti, 0, data_ni.length0);
        }
        // The position is the caller's offset plus the item's own line and column.
        paint_list_n.add_v(z_n.set_display_s(data_ni.type2_c, s_ti),
                          line_ii + data_ni.line, column_ii + data_ni.column, data_ni.length0,
                          data_ni.font_s, data_ni.Font_n, data_ni.Brush_n,
                          z_n, z_mt_n);

    }

    private void join_after_v() {
        // The two spaces after ON make it as wide as " AND ", which replaces it after the first
        // condition.
        string ss_ti = " ON  ";
        // Non-blank entries of the comma list overwrite the other-side key at the same index,
        // while blank entries keep it, so "A, ,C" changes only positions 0 and 2. The fields i and
        // sx serve as scratch.
        this.sx = this.z_n.split_sx(this.join_key_s, ',');
        for (this.i = 0; this.i < this.z_n.count(this.sx); this.i += 1) {
            if (!this.z_n.equal_b(this.z_n.trim_s(this.sx[this.i]), "")) {
                this.z_n.remove_v(this.join_key_othor_a, this.i);
                this.z_n.insert_v(this.join_key_othor_a, this.i, this.z_n.trim_s(this.sx[this.i]));
            }
        }
        // The last alias pair is used. The alias lists are not cleared here, so each join reads
        // the newest entry.
        this.j = this.z_n.count(this.join_alias_my_a) - 1;
        string xi_s = (string)this.z_n.get_n(this.join_alias_my_a, this.j);
        // A trailing "2" is stripped from the join type and suppresses the Z_CANCEL condition
        // below.
        this.w_s_n.s = !this.z_n.ends_with_b(this.join_cmd_s, "2") ? this.join_cmd_s : this.z_n.substring_s(this.join_cmd_s, 0, this.z_n.length(this.join_cmd_s) - 1);
        // COMMA yields ",table alias"; other types yield, for example, "LEFT OUTER JOIN T b", and
        // INNER gets no OUTER.
        this.w_s_n.s = (!this.z_n.equal_b(this.join_cmd_s, "COMMA") ? this.w_s_n.s + (z_n.equal_b(this.w_s_n.s, "INNER") ? "" : " OUTER") + " JOIN " : ",") + this.join_table_s + " " + xi_s + this.z_n.new_line_s();
        if (!this.z_n.equal_b(this.join_cmd_s, "COMMA")) {
            // Keys pair by index: my key ID, other key AID and aliases b and a give " ON
            // b.ID=a.AID", and each further key adds an " AND " line.
            for (this.i = 0; this.i < this.z_n.count(this.join_key_my_a); this.i += 1) {
                this.w_s_n.s += (ss_ti + (string)this.z_n.get_n(this.join_alias_my_a, this.j) + "." + (string)this.z_n.get_n(this.join_key_my_a, this.i) + "=" + (string)this.z_n.get_n(this.join_alias_other_a, this.j) + "." + (string)this.z_n.get_n(this.join_key_othor_a, this.i) + this.z_n.new_line_s());
                ss_ti = " AND ";
            }
            if (!this.z_n.equal_b(this.z_n.trim_s(this.join_on_s), "")) {
                this.w_s_n.s += (ss_ti + "(" + this.join_on_s + ")" + this.z_n.new_line_s());
                ss_ti = " AND ";
            }
            if (!this.z_n.ends_with_b(this.join_cmd_s, "2")) {
                // Z_CANCEL=' ' on this table's alias is required unless the join type ended in 2.
                this.w_s_n.s += (ss_ti + (string)this.z_n.get_n(this.join_alias_my_a, this.j) + ".Z_CANCEL=' '" + this.z_n.new_line_s());
            }
        }
        // The fragment is stored, then the per-join inputs are reset so the next join starts
        // empty.
        this.z_n.add_v(this.join_a, this.w_s_n.s);
        this.join_cmd_s = "";
        this.join_key_s = "";
        this.join_on_s = "";
        this.z_n.clear_v(this.join_key_my_a);
        this.z_n.clear_v(this.join_key_othor_a);
    }
}
