/*
 * Holds helpers of the program class for record and line counters, nested section runs,
 * scroll-adjusted coordinates, a per-computer key/value table, one-operator integer expressions
 * and version checks. Section runs swap now_kind_s, now_a and now_cnt for the length of the call
 * and restore them afterwards. section also records a resume point when sw_program is -2, and
 * passes it to the next run. Errors are reported by returning false and setting z_n.err_s.
 */
using System.Windows.Forms;

public partial class ii_program_l {

    void set_record_cnt_v (int sw_ii) {
        // Example: form_max 10, page_now 3, line_now 4 gives 24; with sw_ii nonzero, line_cnt 2,
        // column_cnt 3 and line_occurs 5 add 1 + 10, giving 35.
        record_cnt = form_max * (page_now-1) + line_now;
        if (0==sw_ii)   line_cnt = column_cnt = 1;
        else            record_cnt += line_cnt-1 + (column_cnt-1)* line_occurs;
    }
    public int section_color () {
        // Only DATA, SQL and START sections get a COLOR pass; any other kind returns 0.
        if (! z_n.equal_b(now_kind_s,"DATA","SQL","START"))   return 0;
        string save_now_kind_s = now_kind_s;
        string save_real_test_s = z_n.real_test_s;
        string save_sw_trace_s  = z_n.sw_trace_s;
        now_kind_s  = "COLOR";
        z_n.sw_trace_s = "0";
        // The COLOR run uses etc_a[COLOR] with trace switched off; kind, real_test_s and trace
        // switch are put back afterwards, so changes the run makes to them do not persist.
        int ii = section_n.section("COLOR",(ii_data_l)z_n.get_n(etc_a,COLOR),0);
        now_kind_s = save_now_kind_s;
        z_n.real_test_s = save_real_test_s;
        z_n.sw_trace_s  = save_sw_trace_s;
        return ii;
    }
    /// <summary>
    /// Shifts x_ni and y_ni in place by the scroll offsets and returns false when the point falls
    /// in a scrolled-out area. Rows above scroll_y_line_top are fixed and are not shifted. X is
    /// only shifted below click_set_bottom.
    /// </summary>
    public bool scroll_set_b(ii_zz_l x_ni,ii_zz_l y_ni) {
        if (1==sw_y_scroll) {
            if (y_ni.i < scroll_y_line_top) {return true;}
            y_ni.i -= scroll_y_offset;
            if (y_ni.i < scroll_y_line_top) {return false;}
        }
        if (0==sw_x_scroll || y_ni.i <= click_set_bottom) {return true;}
        x_ni.i -= scroll_x_offset;
        if (x_ni.i > form_x_max)  {return false;}
        return true;
    }
    public int get_keep (string name_si) {
        return z_mt_n.sql_n.sql_dbo_zzzz_real_test(
               "SELECT SYSTEM_KEEP,Z_CANCEL FROM "
               + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
               + "_KEEP_TABLE WHERE SYSTEM_COMPUTER="
               + z_mt_n.sql_char_s(z_n.computer_s)
               + " AND SYSTEM_NAME="
               + z_mt_n.sql_nchar_s(name_si)
               );
    }
    public bool set_keep_b (string name_si,string data_si) {
        if (z_n.form_length(name_si) > 30) {
            z_n.err_s = "over (from length(NAME)>30) (!"+name_si+")";
            return false;
        }
        if (z_n.form_length(data_si) > 80) {
            z_n.err_s = "over (from length(VALUE)>80) (!"+name_si+")";
            return false;
        }
        get_keep(name_si);
        // With two entries in sql_a, the existing row is updated; otherwise a new row is inserted.
        if (2 == z_n.count(z_mt_n.sql_n.sql_a)) {

            if (0 != z_mt_n.sql_n.sql_dbo_zzzz_real_test(
                "UPDATE "
                + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
                + "_KEEP_TABLE SET "
                + z_mt_n.z_update_s((z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,1),""))?"CHANGE":"ADD","","")
                + ",SYSTEM_KEEP="
                + z_mt_n.sql_nchar_s(data_si)
                + " WHERE SYSTEM_COMPUTER="
                + z_mt_n.sql_char_s(z_n.computer_s)
                + " AND SYSTEM_NAME="
                + z_mt_n.sql_nchar_s(name_si)
               )) {return false;}
        } else {
            if (0 != z_mt_n.sql_n.sql_dbo_zzzz_real_test(
                "INSERT INTO "
                + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
                + "_KEEP_TABLE("
                + z_mt_n.z_insert_name_s()
                + ",SYSTEM_COMPUTER,SYSTEM_NAME,SYSTEM_KEEP)VALUES("
                + z_mt_n.z_insert_value_s()
                + ","+z_mt_n.sql_char_s(z_n.computer_s)
                + ","+z_mt_n.sql_nchar_s(name_si)
                + ","+z_mt_n.sql_nchar_s(data_si)
                + ")"
                )) {return false;}
        }
        return true;
    }
    public bool compute_b(ii_zz_l i_ni, string s_si) {
        char[] f_ca = new char[]{'+','-','*','/','%'};
        int ii = 0;
        int i1 = 0;
        int i2 = 0;

        string[] part_ax  = new string [] {"",""};
        ii_zz_l s_nl      = new ii_zz_l()             ;
        ii_zz_l  t_nl      = new ii_zz_l()             ;

        // Only the first operator is located, and a second one anywhere after it is rejected. This
        // makes the split below yield exactly two operand names.
        if (-1 != (ii = z_n.index_any(s_si,f_ca))) {
            if (-1 != z_n.index_any(z_n.substring_s(s_si,ii+1),f_ca)) {
                z_n.err_s = "only one (+-*/%)";
                return false;
            }
            part_ax = z_n.split_sx(s_si,z_n.get_c(s_si,ii));
            if (! get_data_b(s_nl,t_nl,part_ax[0])) {
                z_n.err_s = "not found (data name) ("+part_ax[0]+") ";
                return false;
            }
            i1 = z_n.to_int(z_n.trim_s(s_nl.s),'-',0,0);
            if (!z_n.return_b) {
                z_n.err_s = "not numeric ("+z_n.trim_s(s_nl.s)+")";
                return false;
            }
            if (! get_data_b(s_nl,t_nl,part_ax[1])) {
                z_n.err_s = "not found (data name) ("+part_ax[1]+") ";
                return false;
            }
            i2 = z_n.to_int(z_n.trim_s(s_nl.s),'-',0,0);
            if (!z_n.return_b) {
                z_n.err_s = "not numeric ("+z_n.trim_s(s_nl.s)+")";
                return false;
            }
                 // Example: "A*B" with A=6 and B=7 gives 42. The zero test sits after +, - and *,
                 // so only / and % reach it.
                 if ('+' == z_n.get_c(s_si,ii)) {i1 += i2;}
            else if ('-' == z_n.get_c(s_si,ii)) {i1 -= i2;}
            else if ('*' == z_n.get_c(s_si,ii)) {i1 *= i2;}
            else if (0 == i2)                   {z_n.err_s = "zero divide ("+s_si+")"; return false;}
            else if ('%' == z_n.get_c(s_si,ii)) {i1 %= i2;}
            else                                      {i1 /= i2;}
        } else {
            if (! get_data_b(s_nl,t_nl,s_si)) {
                z_n.err_s = "not found (data name) ("+s_si+") ";
                return false;
            }
            i1 = z_n.to_int(z_n.trim_s(s_nl.s),'-',0,0);
            if (!z_n.return_b) {
                z_n.err_s = "not numeric ("+z_n.trim_s(s_nl.s)+")";
                return false;
            }
        }
        // Negative results are rejected; "A-B" with A=3 and B=5 fails with -2.
        if (0 > i1) {
            z_n.err_s = "not plus ("+s_si+"="+ i1 +")";
            return false;
        }
        i_ni.i = i1;
        return true;
    }
    public int section(string kind_si,int cnt_ii) {
        int ii = 0;
        string save_now_kind_s = now_kind_s;
        // These are saved to fields rather than locals.
        save_now_a      = now_a;
        save_now_cnt    = now_cnt;
        now_kind_s      = kind_si;
        now_a           = etc_a;
        now_cnt         = cnt_ii;
        // Trace is written only when the kind changes from the previous call.
        if (! z_n.equal_b(section_nld_kind_s,now_kind_s)) {
            z_mt_n.trace_v(0,"*=(" + z_n.to_string_s(z_n.count(z_mt_n.program_list_n.a))
                             + "," + now_kind_s                                           + ")=*");
            section_nld_kind_s = now_kind_s;
        }
        z_n.set_s = (z_n.equal_b(now_kind_s,"SET"))?"S":"";
        // The pending resume value is consumed by this run and cleared. It is set again only if
        // the run ends with sw_program -2.
        ii = section_n.section(modori_prog);
        modori_prog = 0;
        if (-2 == z_n.sw_program) {
            modori_prog = z_n.prog_n.i;
            modori_now_kind_s = kind_si;
        }
        now_kind_s = save_now_kind_s;
        now_a      = save_now_a     ;
        now_cnt    = save_now_cnt   ;
        return ii;
    }
    public void set_line_column_v() {
            line   = line_start  + line_offset*(line_cnt-1);
            column = column_offset*(column_cnt-1);
    }
    public bool read_etc_b()  {
        int ii = 0;

        find_name_i = 0;
        if (! z_mt_n.init_sw_b()) {return false;}
        if (! z_mt_n.init_fix_b()) {return false;}
        if (! find_name_b("ZZZZZZ_VERSION1",z_n.fix_a)) {
            z_n.err_s = "not found (data name) (@ZZZZZZ_VERSION1)";
            return false;
        }
        ii = z_n.to_int(find_name_data_n.data_s,'+',0,0);
        if (!z_n.return_b) {
            z_n.err_s = "not numeric (@ZZZZZZ_VERSION1)";
            return false;
        }
        // VERSION1 must match exactly, while VERSION2 below may be equal or older.
        if (ii != ii_version_l.VERSION1) {
            z_n.err_s = "not equal (@ZZZZZZ_VERSION1("+ii+") != "+ii_version_l.VERSION1+")";
            return false;
        }

        // The four listed jobs skip the VERSION2 check entirely.
        if (! z_n.equal_b(z_n.job_s,"ZZZZ010511","ZZZZ010531","ZZZZ010121","ZZZZ010137")) {
            if (! find_name_b("ZZZZZZ_VERSION2",z_n.fix_a)) {
                z_n.err_s = "not found (data name) (@ZZZZZZ_VERSION2)";
                return false;
            }
            ii = z_n.to_int(find_name_data_n.data_s,'+',0,0);
            if (!z_n.return_b) {
                z_n.err_s = "not numeric (@ZZZZZZ_VERSION2)";
                return false;
            }
            if (ii > ii_version_l.VERSION2) {
                z_n.err_s = "over (version) (@ZZZZZZ_VERSION2("+ii+") > "+ii_version_l.VERSION2+") old version ok (ZZZZ010121,ZZZZ010137,ZZZZ010511,ZZZZ010531)";
                return false;
            }
        }

        return true;
    }
}
