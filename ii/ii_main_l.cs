// ii_main_l: the start of the interpreter. Reads the command line and the settings file, connects,
// loads the job script and runs it: BEGIN for a time job ('T'), the window for the other modes.
using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Windows.Forms;

public class ii_main_l {
    /// <summary>
    /// ii.exe T|M|F|J &lt;settings file&gt; &lt;job script&gt; [parameter ...] [REAL|TEST], or ii.exe VERSION VERSION.
    /// The settings file is the one WRITE_SYSTEM writes (&lt;os_drive&gt;/I/BIN/&lt;server&gt;_&lt;system&gt;.I);
    /// the job is the script file's name. Returns 0 when the job ran through, 1 when it failed.
    /// </summary>
    [STAThread]
    public static int Main(string[] arg_sxi) {
        int rc = 0;
        ii_z_mt_l z_mt_n = start_n(arg_sxi, ref rc);
        if (null == z_mt_n) return rc;
        ii_z_l z_n = z_mt_n.z_n;
        bool ok_b = false;
        try {
            ok_b = z_n.SW_ABORT != z_mt_n.sw_err;
            if (ok_b && null == z_mt_n.sc_n) {
                z_mt_n.program_n.section("BEGIN", z_mt_n.program_n.BEGIN);
            }
            else if (ok_b) {
                Application.Run(z_mt_n.sc_n);
            }
            ok_b = ok_b && z_n.SW_ABORT != z_mt_n.sw_err && z_n.SW_ERROR != z_mt_n.sw_err;
        }
        finally {
            // The end of the job closes the files its programs left open, as the window does.
            while (null != z_mt_n.program_n) z_mt_n.program_list_n.del_last_v();
            foreach (ii_write_l write_n in z_mt_n.write_a) write_n.write_close_v();
            if (null != z_mt_n.sql_n) z_mt_n.sql_n.sql_close_v(ok_b ? z_n.COMMIT : z_n.ROLLBACK, 0);
        }
        return ok_b ? 0 : fail_i(z_n);
    }

    /// <summary>
    /// The start up to the first program read (fetch_b): the engine from the command line and the
    /// settings file, the program stack, and in the modes M, F and J the host window (z_mt_n.sc_n),
    /// on which fetch_b has drawn the form or the login. Null when the start stops before that
    /// (rc_io 0 after VERSION VERSION, 2 for a bad command line, 1 for an error, reported on stderr);
    /// after an error in fetch_b z_mt_n.sw_err is SW_ABORT.
    /// </summary>
    public static ii_z_mt_l start_n(string[] arg_sxi, ref int rc_io) {
        ii_z_l z_n = new ii_z_l();
        char mode_c = 0 < arg_sxi.Length && 1 == arg_sxi[0].Length ? char.ToUpperInvariant(arg_sxi[0][0]) : ' ';
        z_n.main_program_s = 'T' == mode_c ? "TIME" : "MENU";
        z_n.sw_setup = 'F' == mode_c ? 1 : 0;      // the setup mode: only a file job sets the setup names
        rc_io = 0;
        if (ii_version_l.version_b(arg_sxi, z_n)) return null;
        if (3 > arg_sxi.Length || !z_n.equal_b(mode_c, 'T', 'M', 'F', 'J')) {
            Console.Error.WriteLine("usage: ii.exe T|M|F|J <settings file> <job script> [parameter ...] [REAL|TEST]");
            Console.Error.WriteLine("       ii.exe VERSION VERSION");
            rc_io = 2;
            return null;
        }
        rc_io = 1;

        string settings_s = Path.GetFullPath(arg_sxi[1]);
        // A settings file in <root>/I/BIN makes <root> the drive of the work tree (TMP, BIN).
        string bin_s = Path.GetDirectoryName(settings_s);
        string i_s = Path.GetDirectoryName(bin_s);
        if (z_n.equal_b(z_n.upper_s(Path.GetFileName(bin_s)), "BIN") && null != i_s
            && z_n.equal_b(z_n.upper_s(Path.GetFileName(i_s)), "I"))
            z_n.os_drive_s = Path.GetDirectoryName(i_s);
        string script_s = Path.GetFullPath(arg_sxi[2]);

        z_n.exe_path_s = AppDomain.CurrentDomain.BaseDirectory;
        z_n.exe_name_s = Path.GetFileName(System.Reflection.Assembly.GetExecutingAssembly().Location);
        z_n.exe_param_s = mode_c + "";
        z_n.exe_option_s = z_n.exe_param_s + " " + Path.GetFileName(settings_s);
        z_n.job_s = z_n.upper_s(Path.GetFileNameWithoutExtension(script_s));
        int param_cnt = arg_sxi.Length - 3;
        if (0 < param_cnt && z_n.equal_b(z_n.upper_s(arg_sxi[arg_sxi.Length - 1]), "REAL", "TEST")) {
            z_n.test_s = z_n.real_test_s = z_n.upper_s(arg_sxi[arg_sxi.Length - 1]);
            param_cnt--;
        }
        z_n.parameter_sx = new string[param_cnt];
        Array.Copy(arg_sxi, 3, z_n.parameter_sx, 0, param_cnt);

        ii_z_mt_l z_mt_n = new ii_z_mt_l(z_n);
        z_mt_n.program_c = mode_c;
        if (!settings_b(z_n, z_mt_n, settings_s)) {
            fail_i(z_n);
            return null;
        }
        z_mt_n.program_list_n = new ii_program_list_l(z_n, z_mt_n);
        bool ok_b = true;
        try {
            if ('T' != mode_c) new ii_sc_l(z_n, z_mt_n);
        }
        catch (Exception e) {
            for (; null != e.InnerException; e = e.InnerException) {}
            z_n.err_s = "no window (" + e.Message + ")";
            ok_b = false;
        }
        ok_b = ok_b && z_mt_n.program_n.read_etc_b() && load_b(z_n, script_s);
        bool cgi_b = null != Environment.GetEnvironmentVariable("GATEWAY_INTERFACE");
        if (ok_b && ('T' != mode_c || cgi_b)) menu_entry_v(z_n, z_mt_n);
        if (ok_b && cgi_b) cgi_v(z_n, z_mt_n);
        if (ok_b && !z_mt_n.program_n.fetch_b()) z_mt_n.sw_err = z_n.SW_ABORT;
        if (!ok_b) {
            if (null != z_mt_n.sql_n) z_mt_n.sql_n.sql_close_v(z_n.ROLLBACK, 0);
            fail_i(z_n);
            return null;
        }
        return z_mt_n;
    }

    // Reads the settings file: one tab-separated line of lang, server, system, db_soft, setup,
    // instance, system_name, password_real, password_test, password_link, pwd32set.
    static bool settings_b(ii_z_l z_n, ii_z_mt_l z_mt_n, string file_si) {
        ii_read_l read_n = new ii_read_l(z_n);
        if (!read_n.open_b(file_si, "UTF-8")) return false;
        int rc = read_n.read();
        read_n.read_close_v();
        if (0 != rc) {
            if (1 == rc) z_n.err_s = "no settings (" + file_si + ")";
            return false;
        }
        string[] field_sx = (read_n.read_data_s + "\t\t\t\t\t\t\t\t\t\t").Split('\t');
        z_n.lang_s = field_sx[0];
        z_n.server_name_s = field_sx[1];
        z_n.system_s = field_sx[2];
        z_n.setup_s = field_sx[4];
        z_n.instance_s = field_sx[5];
        z_n.system_name_s = field_sx[6];
        z_n.password_real_s = field_sx[7];
        z_n.password_test_s = field_sx[8];
        z_n.password_link_s = field_sx[9];
        z_mt_n.set_db_soft_v(field_sx[3]);
        return true;
    }

    // Loads the script into program_a as (file number, sequence, text) triples; file number 1 is
    // this script, named in program_name_a[1].
    static bool load_b(ii_z_l z_n, string file_si) {
        ii_read_l read_n = new ii_read_l(z_n);
        if (!read_n.open_b(file_si, "UTF-8")) return false;
        int rc, seq = 0;
        while (0 == (rc = read_n.read())) {
            z_n.add_v(z_n.program_a, "1");
            z_n.add_v(z_n.program_a, z_n.to_string_s(++seq));
            z_n.add_v(z_n.program_a, read_n.read_data_s);
        }
        read_n.read_close_v();
        z_n.program_a_max = z_n.count(z_n.program_a);
        z_n.add_v(z_n.program_name_a, "");
        z_n.add_v(z_n.program_name_a, Path.GetFileName(file_si));
        return 1 == rc;
    }

    // The menu entry of the job (job code MENU0(4) MENU1(2) MENU2(2) MENU3(2) in _I_MENU_TABLE, in the
    // session's language): its text is the job name of the header (and the title of a menu), its
    // security and permission are those the login checks the person against. No entry leaves them empty.
    static void menu_entry_v(ii_z_l z_n, ii_z_mt_l z_mt_n) {
        if (10 != z_n.length(z_n.job_s) || 0 != z_mt_n.sql_n.sql_dbo_zzzz("SELECT " + z_mt_n.db_n.cl_s + "SYSTEM_LANG" + z_mt_n.db_n.c_s
            + "SYSTEM_MENU0" + z_mt_n.db_n.c_s + "SYSTEM_MENU1" + z_mt_n.db_n.c_s + "SYSTEM_MENU2" + z_mt_n.db_n.c_s
            + "SYSTEM_MENU3" + z_mt_n.db_n.cr_s + ",SYSTEM_MENU,SYSTEM_SECURITY,SYSTEM_PERMISSION FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
            + "_I_MENU_TABLE WHERE Z_CANCEL=' '")) return;
        ArrayList a = z_mt_n.sql_n.sql_a;
        for (int i = 0; i + 3 < z_n.count(a); i += 4) {
            if (!z_n.equal_b(z_n.replace_s((string)z_n.get_n(a, i), " ", ""), z_n.lang_s + z_n.job_s)) continue;
            z_n.job_name_s = z_n.trim_s((string)z_n.get_n(a, i + 1));
            z_n.menu_security_s = z_n.trim_s((string)z_n.get_n(a, i + 2));
            z_n.menu_permission_s = z_n.trim_s((string)z_n.get_n(a, i + 3));
            if ('M' == z_mt_n.program_c) z_n.title_s = z_n.job_name_s;
            return;
        }
    }

    // A web server runs the job as a CGI script: the fields of the request (QUERY_STRING, and for a POST
    // CONTENT_LENGTH bytes of standard input) become common data (#NAME), but the password, which goes to
    // password_cgi_s as the person to person_cgi_s; cgi_password_b is what the login (password_b) says of
    // them. _CGI_INFO is the script's address (SCRIPT_NAME), split around the job's name into
    // _CGI_INFO_BEGIN, _CGI_INFO_JOB (also _JOB_CGI) and _CGI_INFO_END.
    static void cgi_v(ii_z_l z_n, ii_z_mt_l z_mt_n) {
        z_n.sw_cgi = 1;
        string query_s = Environment.GetEnvironmentVariable("QUERY_STRING") ?? "";
        int length_i = z_n.to_int(Environment.GetEnvironmentVariable("CONTENT_LENGTH"), '0', 0, 0);
        if (0 < length_i) {
            byte[] bx = new byte[length_i];
            Stream in_n = Console.OpenStandardInput();
            int n = 0;
            for (int i; n < length_i && 0 < (i = in_n.Read(bx, n, length_i - n)); n += i) {}
            query_s += ("" == query_s ? "" : "&") + Encoding.ASCII.GetString(bx, 0, n);
        }
        foreach (string pair_s in query_s.Split('&')) {
            int i = pair_s.IndexOf('=');
            string name_s = z_n.upper_s(z_n.url_decode_s(0 > i ? pair_s : pair_s.Substring(0, i), "UTF-8"));
            string value_s = 0 > i ? "" : z_n.url_decode_s(pair_s.Substring(i + 1), "UTF-8");
            if ("" == name_s) continue;
            if ("PASSWORD" == name_s) { z_n.password_cgi_s = value_s; continue; }
            if ("PERSON" == name_s) z_n.person_cgi_s = value_s;
            z_mt_n.common_set_data_n("#" + name_s, value_s).data_s = value_s;
        }
        z_n.cgi_info_s = z_n.cgi_info_begin_s = Environment.GetEnvironmentVariable("SCRIPT_NAME") ?? "";
        int job_i = z_n.upper_s(z_n.cgi_info_s).LastIndexOf(z_n.job_s, StringComparison.Ordinal);
        if (0 <= job_i) {
            z_n.cgi_info_begin_s = z_n.cgi_info_s.Substring(0, job_i);
            z_n.job_cgi_s = z_n.cgi_info_job_s = z_n.cgi_info_s.Substring(job_i, z_n.job_s.Length);
            z_n.cgi_info_end_s = z_n.cgi_info_s.Substring(job_i + z_n.job_s.Length);
        }
        z_n.cgi_password_b = !z_n.equal_b(z_n.person_cgi_s, "") && z_mt_n.program_n.password_b(0);
    }

    static int fail_i(ii_z_l z_n) {
        foreach (string s in new string[] { z_n.err_s, z_n.err2_s, z_n.err3_s })
            if (!z_n.equal_b(s, "")) Console.Error.WriteLine(s);
        return 1;
    }
}
