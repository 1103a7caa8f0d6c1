// The menu/data-entry window ('J') driven through its own key handlers (ii_sc_l.key_v/char_v -> ii_keyboard_l ->
// main_v) on the example job examples/I/BIN/ITEM010000.TXT over ITEM_TABLE of the PostgreSQL set-up. Needs an X
// display: run under `xvfb-run -a dotnet test ii.sln`.
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class WindowTests
{
    static readonly Random random_n = new Random();

    internal static string settings_s()
    {
        Assert.False(string.IsNullOrEmpty(Environment.GetEnvironmentVariable("DISPLAY")), "needs a display: xvfb-run -a dotnet test ii.sln");
        string root = Root.temp_dir();
        Directory.CreateDirectory(Path.Combine(root, "I", "BIN"));
        Directory.CreateDirectory(Path.Combine(root, "I", "TMP"));
        string s = Path.Combine(root, "I", "BIN", "LOCALHOST_II.I");
        File.Copy(Path.Combine(Root.dir, "examples", "I", "BIN", "LOCALHOST_II.I"), s);
        File.WriteAllText(Path.Combine(root, "NOP.TXT"), "* a job that does nothing: the tests' own connection\n");
        return s;
    }

    // A person made by the example job ZZZZ010124 (the program's own password function), run as the user runs it.
    internal static string person_s(string settings, string password, string mark = "PERSON")
    {
        string person = "WT" + random_n.Next(100000, 999999);
        string exe = Path.Combine(Root.dir, "ii", "bin", "Debug", "net48", "ii.exe");
        string job = Path.Combine(Root.dir, "examples", "ZZZZ010124.TXT");
        var psi = new ProcessStartInfo("mono", "\"" + exe + "\" T \"" + settings + "\" \"" + job + "\" " + person + " \"" + password
                                               + "\" \"Window Test\" " + mark + " ZZZZ") { UseShellExecute = false, RedirectStandardError = true };
        using (var p = Process.Start(psi))
        {
            string err = p.StandardError.ReadToEnd();
            p.WaitForExit();
            Assert.True(0 == p.ExitCode, err);
        }
        return person;
    }

    // The rows of a query, on a connection of its own, as "[v1|v2|..]" per row.
    internal static string rows_s(string settings, string sql)
    {
        int rc = 0;
        ii_z_mt_l z_mt_n = ii_main_l.start_n(new[] { "T", settings, Path.Combine(settings, "..", "..", "..", "NOP.TXT") }, ref rc);
        Assert.NotNull(z_mt_n);
        try
        {
            Assert.True(0 == z_mt_n.sql_n.sql_dbo_zzzz(sql), z_mt_n.z_n.err_s);
            string s = "";
            ArrayList a = z_mt_n.sql_n.sql_a;
            int n = z_mt_n.z_n.db_column_cnt;
            for (int i = 0; 0 < n && i < a.Count; i += n) s += "[" + string.Join("|", a.GetRange(i, n).ToArray()) + "]";
            return s;
        }
        finally { z_mt_n.sql_n.sql_close_v(z_mt_n.z_n.COMMIT, 0); }
    }

    // The job's window as the start opens it, shown, at the login prompt.
    internal static ii_z_mt_l open_n(string settings, string job = "ITEM010000", params string[] arg_sx)
    {
        int rc = 0;
        var a = new System.Collections.Generic.List<string> { "J", settings, Path.Combine(Root.dir, "examples", "I", "BIN", job + ".TXT") };
        a.AddRange(arg_sx);
        ii_z_mt_l z_mt_n = ii_main_l.start_n(a.ToArray(), ref rc);
        Assert.NotNull(z_mt_n);
        Assert.True(z_mt_n.z_n.SW_ABORT != z_mt_n.sw_err, z_mt_n.z_n.err_s + " " + z_mt_n.z_n.err2_s);
        z_mt_n.sc_n.Show();
        Application.DoEvents();
        Assert.Equal("PASSWORD", z_mt_n.program_n.now_kind_s);
        return z_mt_n;
    }

    internal static void close_v(ii_z_mt_l z_mt_n)
    {
        z_mt_n.sc_n.Close();
        z_mt_n.sc_n.Dispose();
        z_mt_n.sql_n.sql_close_v(z_mt_n.z_n.COMMIT, 0);
    }

    // Keys as the user types them: text, then Enter (or the key given).
    internal static void type_v(ii_z_mt_l z_mt_n, string text, Keys key = Keys.Enter)
    {
        foreach (char c in text) z_mt_n.sc_n.char_v(c);
        if (Keys.None != key) z_mt_n.sc_n.key_v(key, false);
        Application.DoEvents();
    }

    internal static void login_v(ii_z_mt_l z_mt_n, string person, string password)
    {
        type_v(z_mt_n, person, Keys.Tab);
        type_v(z_mt_n, password);
    }

    [Fact]
    public void a_wrong_password_is_refused_and_counted_the_right_one_opens_the_job()
    {
        string settings = settings_s();
        string person = person_s(settings, "pw 1234");
        string count_sql = "SELECT SYSTEM_ERROR_COUNT FROM ZZZZZZ_I_SECURITY_TABLE WHERE SYSTEM_PERSON='" + person + "'";
        ii_z_mt_l z_mt_n = open_n(settings);
        try
        {
            login_v(z_mt_n, person, "pw 123");
            Assert.Equal("PASSWORD", z_mt_n.program_n.now_kind_s);
            Assert.Equal("[1]", rows_s(settings, count_sql));

            type_v(z_mt_n, "");                  // from the person on to the password
            type_v(z_mt_n, "pw 1234");
            Assert.Equal("SET", z_mt_n.program_n.now_kind_s);
            Assert.Equal("Window Test", z_mt_n.z_n.person_name_s);
            Assert.Equal("[0]", rows_s(settings, count_sql));
        }
        finally
        {
            close_v(z_mt_n);
            rows_s(settings, "DELETE FROM ZZZZZZ_I_SECURITY_TABLE WHERE SYSTEM_PERSON='" + person + "'");
        }
    }

    [Fact]
    public void a_record_is_added_changed_and_cancelled_in_the_table()
    {
        string settings = settings_s();
        string person = person_s(settings, "secret");
        string code = "W" + random_n.Next(100000, 999999);
        string row_sql = "SELECT ITEM_NAME,ITEM_PRICE,Z_CANCEL,Z_ADD_PERSON FROM ITEM_TABLE WHERE ITEM_CODE='" + code + "'";
        ii_z_mt_l z_mt_n = open_n(settings);
        try
        {
            login_v(z_mt_n, person, "secret");
            type_v(z_mt_n, code);                // search from the code (none yet)
            type_v(z_mt_n, "", Keys.Left);       // into the list
            Assert.Equal("START", z_mt_n.program_n.now_kind_s);

            type_v(z_mt_n, "2");                 // add
            type_v(z_mt_n, code);
            type_v(z_mt_n, "Bolt M6");
            type_v(z_mt_n, "12.50");
            Assert.Equal("[Bolt M6|12.50||" + person + "]", rows_s(settings, row_sql));

            type_v(z_mt_n, "3");                 // change: the key is kept, the name changed, the price kept
            type_v(z_mt_n, "Bolt M6 zinc");
            type_v(z_mt_n, "");
            Assert.Equal("[Bolt M6 zinc|12.50||" + person + "]", rows_s(settings, row_sql));

            type_v(z_mt_n, "1");                 // cancel, confirmed with 1
            type_v(z_mt_n, "1");
            Assert.Equal("[Bolt M6 zinc|12.50|1|" + person + "]", rows_s(settings, row_sql));
        }
        finally
        {
            close_v(z_mt_n);
            rows_s(settings, "DELETE FROM ITEM_TABLE WHERE ITEM_CODE='" + code + "'");
            rows_s(settings, "DELETE FROM ZZZZZZ_I_SECURITY_TABLE WHERE SYSTEM_PERSON='" + person + "'");
        }
    }

    // A field's value in the program now on the screen, as the job reads it.
    static string field_s(ii_z_mt_l z_mt_n, string name)
    {
        ii_zz_l s_n = new ii_zz_l();
        Assert.True(z_mt_n.program_n.get_data_b(s_n, new ii_zz_l(), name), z_mt_n.z_n.err_s);
        return s_n.s;
    }

    // The example menu (mode M): its entries from _I_MENU_TABLE; a number that is not one of them is refused with the
    // job's message (in the program's trace); one that is starts its job from BIN in a J process of its own (EXE_I).
    [Fact]
    public void the_menu_lists_its_entries_refuses_another_number_and_starts_the_job_of_one()
    {
        string settings = settings_s();
        File.Copy(Path.Combine(Root.dir, "examples", "I", "BIN", "ITEM010000.TXT"), Path.Combine(settings, "..", "ITEM010000.TXT"));
        int rc = 0;
        ii_z_mt_l z_mt_n = ii_main_l.start_n(new[] { "M", settings, Path.Combine(Root.dir, "examples", "ITEM000000.TXT") }, ref rc);
        Assert.NotNull(z_mt_n);
        try
        {
            z_mt_n.sc_n.Show();
            Application.DoEvents();
            Assert.Equal("01  Item master", field_s(z_mt_n, "L1"));
            Assert.Equal("", field_s(z_mt_n, "L2"));
            type_v(z_mt_n, "02");
            Assert.Contains("not in the menu (02)", File.ReadAllText(Path.Combine(settings, "..", "..", "TMP", "TRACE_ITEM000000.TXT")));
            type_v(z_mt_n, "", Keys.Delete);
            type_v(z_mt_n, "", Keys.Delete);
            type_v(z_mt_n, "01");
            int pid = 0;
            for (int i = 0; i < 50 && 0 == pid; i++, System.Threading.Thread.Sleep(200))
                pid = SetupTests.job_pid_i("J " + settings + " " + Path.GetFullPath(Path.Combine(settings, "..", "ITEM010000.TXT")));
            Assert.NotEqual(0, pid);
            Process.Start("kill", "" + pid).WaitForExit();
        }
        finally { close_v(z_mt_n); }
    }

    // Two PROGRAM= blocks: the end of the first one's input starts the second, which reads $CODE of the first in its
    // BEGIN; EXIT{1} in its first field ends it (its END) and returns to the first.
    [Fact]
    public void a_second_program_reads_the_first_ones_data_and_returns_to_it()
    {
        string settings = settings_s(), root = Path.Combine(settings, "..", "..", "..");
        File.WriteAllText(Path.Combine(root, "NEST.TXT"), "PROGRAM=NOT\nDATA=CODE{10}\nFORM=    Code @@@@@@@@@@\n"
            + "PROGRAM=NOT\nDATA=COPY{10}\n=EXIT{1};\nDATA=MORE{5}\nFORM=    Copy @@@@@@@@@@ More @@@@@\nBEGIN\n=SET{COPY=$CODE+'-2'};\n"
            + "END\n=WRITE_OPEN{OUT,N.CSV,OT,U,UTF-8};\n=WRITE{OUT,COPY};\n=WRITE_CLOSE{OUT};\n");
        int rc = 0;
        ii_z_mt_l z_mt_n = ii_main_l.start_n(new[] { "F", settings, Path.Combine(root, "NEST.TXT") }, ref rc);
        Assert.NotNull(z_mt_n);
        try
        {
            z_mt_n.sc_n.Show();
            Application.DoEvents();
            type_v(z_mt_n, "A1");
            Assert.Equal(2, z_mt_n.program_list_n.a.Count);
            Assert.Equal("A1-2", field_s(z_mt_n, "COPY"));
            type_v(z_mt_n, "");
            Assert.Equal(1, z_mt_n.program_list_n.a.Count);
            Assert.Equal("A1", field_s(z_mt_n, "CODE"));
            Assert.Equal("A1-2\n", File.ReadAllText(Path.Combine(root, "I", "TMP", "N.CSV")));
        }
        finally { close_v(z_mt_n); }
    }
}
