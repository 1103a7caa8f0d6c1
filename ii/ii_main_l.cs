// ii_main_l: the start of the interpreter. Reads the command line and the settings file, connects,
// loads the job script and runs it: BEGIN for a time job ('T'), the window for the other modes.
using System;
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
        ii_z_l z_n = new ii_z_l();
        char mode_c = 0 < arg_sxi.Length && 1 == arg_sxi[0].Length ? char.ToUpperInvariant(arg_sxi[0][0]) : ' ';
        z_n.main_program_s = 'T' == mode_c ? "TIME" : "MENU";
        if (ii_version_l.version_b(arg_sxi, z_n)) return 0;
        if (3 > arg_sxi.Length || !z_n.equal_b(mode_c, 'T', 'M', 'F', 'J')) {
            Console.Error.WriteLine("usage: ii.exe T|M|F|J <settings file> <job script> [parameter ...] [REAL|TEST]");
            Console.Error.WriteLine("       ii.exe VERSION VERSION");
            return 2;
        }

        string settings_s = Path.GetFullPath(arg_sxi[1]);
        string script_s = Path.GetFullPath(arg_sxi[2]);
        // A settings file in <root>/I/BIN makes <root> the drive of the work tree (TMP, BIN).
        string bin_s = Path.GetDirectoryName(settings_s);
        string i_s = Path.GetDirectoryName(bin_s);
        if (z_n.equal_b(z_n.upper_s(Path.GetFileName(bin_s)), "BIN") && null != i_s
            && z_n.equal_b(z_n.upper_s(Path.GetFileName(i_s)), "I"))
            z_n.os_drive_s = Path.GetDirectoryName(i_s);

        z_n.exe_path_s = AppDomain.CurrentDomain.BaseDirectory;
        z_n.exe_name_s = Path.GetFileName(System.Reflection.Assembly.GetEntryAssembly().Location);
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
        if (!settings_b(z_n, z_mt_n, settings_s)) return fail_i(z_n);

        bool ok_b = false;
        try {
            z_mt_n.program_list_n = new ii_program_list_l(z_n, z_mt_n);
            ii_program_l program_n = z_mt_n.program_n;
            ii_sc_l sc_n = 'T' == mode_c ? null : new ii_sc_l(z_n, z_mt_n);
            ok_b = program_n.read_etc_b() && load_b(z_n, script_s) && program_n.fetch_b();
            if (ok_b && null == sc_n) {
                program_n.section("BEGIN", program_n.BEGIN);
            }
            else if (ok_b && z_n.SW_ABORT != z_mt_n.sw_err) {
                Application.Run(sc_n);
            }
            ok_b = ok_b && z_n.SW_ABORT != z_mt_n.sw_err && z_n.SW_ERROR != z_mt_n.sw_err;
        }
        finally {
            if (null != z_mt_n.sql_n) z_mt_n.sql_n.sql_close_v(ok_b ? z_n.COMMIT : z_n.ROLLBACK, 0);
        }
        return ok_b ? 0 : fail_i(z_n);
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

    static int fail_i(ii_z_l z_n) {
        foreach (string s in new string[] { z_n.err_s, z_n.err2_s, z_n.err3_s })
            if (!z_n.equal_b(s, "")) Console.Error.WriteLine(s);
        return 1;
    }
}
