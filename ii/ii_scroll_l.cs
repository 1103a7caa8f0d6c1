/*
 * Wraps one WinForms scrollbar, horizontal for 'X' and vertical otherwise, anchored to the
 * matching edges of sc_n. User scrolling is forwarded to the controller's current program. show_v
 * and hide_v add it to and remove it from sc_n's controls. The other members read or set its value
 * and range.
 */
using System;
using System.Windows.Forms;

public class ii_scroll_l {
    ii_z_mt_l scroll_z_mt_n = null;
    ii_z_l    scroll_z_n    = null;
    char xy_c = 'X';

    public ScrollBar scroll_n = null;
    
    public ii_scroll_l(char xy_ci,ii_z_mt_l z_mt_ni,ii_z_l z_ni) {
        xy_c           = xy_ci;
        scroll_z_mt_n  = z_mt_ni;
        scroll_z_n     = z_ni;
        if ('X' == xy_c) {
            scroll_n = new HScrollBar();
            scroll_n.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
        } else {
            scroll_n = new VScrollBar();
            scroll_n.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Right  );
        }
        scroll_n.Scroll += new ScrollEventHandler(scroll_v);
    }
    public void show_v() {
        scroll_z_mt_n.sc_n.Controls.Add(scroll_n);
    }
    public void hide_v() {
        try {
            scroll_z_mt_n.sc_n.Controls.Remove(scroll_n);
            // Hiding also zeroes the range, and any exception from this sequence is swallowed.
            scroll_n.LargeChange = 0;
            scroll_n.Maximum     = 0;
        } catch (Exception) {}
    }
    public void set_value_v(int ii) {
        // WinForms throws ArgumentOutOfRangeException when the value lies outside
        // Minimum..Maximum.
        scroll_n.Value = ii;
    }
    public void set_max_large_v(int max_ii,int large_ii) {
        scroll_n.Maximum     = max_ii;
        scroll_n.LargeChange = large_ii;
    }
    public int get_value() {
        return scroll_n.Value;
    }
    public int get_large() {
        return scroll_n.LargeChange;
    }
    public int get_max() {
        return scroll_n.Maximum;
    }
    void scroll_v(object o_ni,ScrollEventArgs e_ni) {
        if ('X' == xy_c) {
            scroll_z_mt_n.program_n.scroll_x_v(get_value());
        } else {
            // The vertical value is passed plus one, with mode 2, and an abort state closes the
            // screen through fin_v.
            scroll_z_mt_n.program_n.scroll_y_v(get_value()+1,2);
            if (scroll_z_n.SW_ABORT == scroll_z_mt_n.sw_err) {
                scroll_z_mt_n.sc_n.fin_v();
            }
        }
    }
}
