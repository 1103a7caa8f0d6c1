// Setup (F) jobs, kept values, the change-password job ZZZZ010121 and ZZ_ADDLOGIN, run as a user runs them:
// ii.exe as its own process (F opens a window: run under xvfb-run), and the login windows through their key handlers.
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

public class SetupTests
{
    // A root with the example settings (on db_c), and a file job that runs its lines in BEGIN and ends.
    static int file_job_i(string root, string lines, out string err, string args = "", char db_c = 'P')
    {
        string settings = Path.Combine(root, "I", "BIN", "LOCALHOST_II.I");
        string[] f = File.ReadAllText(settings).Split('\t');
        f[3] = "" + db_c;
        File.WriteAllText(settings, string.Join("\t", f));
        // The lines are wrapped in a minimal program with one dummy data name and a closing
        // EXIT{0}, and run in mode F.
        return BatchTests.job_i(root, "PROGRAM=NOT\nDATA=DUMMY{1}\nBEGIN\n" + lines + "=EXIT{0};\n", out err, args, "F");
    }

    [Fact]
    public void a_file_job_sets_the_setup_names_and_the_registry_and_the_key_check_refuses()
    {
        string root = BatchTests.make_root(null), err;
        File.WriteAllText(Path.Combine(root, "I", "BIN", "NEWHOST_II.CFG"), "");
        string name = "II_TEST_" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        // A value is stored under a GUID-named key and read back as "blue", the 64-character key
        // check reads back as NG, and a never-written key reads back empty. WRITE_SYSTEM then gets
        // the same 64 A's as its key.
        Assert.True(0 == file_job_i(root, "=SET{_SETUP='S1',_PASSWORD64_CHECK='" + new string('A', 64) + "'};\n=SET{_REGISTRY_WRITE='" + name
            + "'+'blue'};\n=SET{_REGISTRY=''+'" + name + "'};\n=WRITE_OPEN{OUT,S.CSV,OT,U,UTF-8};\n=WRITE{OUT,_SETUP,_REGISTRY,_PASSWORD64_CHECK};\n"
            + "=SET{_REGISTRY=''+'" + name + "_NONE'};\n=WRITE{OUT,'[',_REGISTRY,']'};\n=WRITE_CLOSE{OUT};\n=SET{_SERVER_NAME='NEWHOST'};\n=WRITE_SYSTEM{" + new string('A', 64) + "};\n", out err), err);
        // "[,,]" is the brackets around the empty value, with WRITE putting a comma between each
        // pair of fields.
        Assert.Equal("S1,blue,NG\n[,,]\n", File.ReadAllText(Path.Combine(root, "I", "TMP", "S.CSV")));
        // No NEWHOST_II.I was written, so WRITE_SYSTEM refused the key.
        Assert.False(File.Exists(Path.Combine(root, "I", "BIN", "NEWHOST_II.I")));
    }

    [Fact]
    public void a_kept_value_is_read_back_by_the_next_job()
    {
        string root = BatchTests.make_root(null), err, value = Guid.NewGuid().ToString("N").Substring(0, 10);
        // The ! name is set in one process and read by a second run in a new process, so the value
        // must have been kept outside the process.
        Assert.True(0 == file_job_i(root, "=SET{!II_TEST_KEEP='" + value + "'};\n", out err), err);
        Assert.True(0 == file_job_i(root, "=WRITE_OPEN{OUT,K.CSV,OT,U,UTF-8};\n=WRITE{OUT,!II_TEST_KEEP};\n=WRITE_CLOSE{OUT};\n", out err), err);
        Assert.Equal(value + "\n", File.ReadAllText(Path.Combine(root, "I", "TMP", "K.CSV")));
    }

    [Theory]
    [InlineData('P', "i_ii_admin")]
    [InlineData('L', "I_II_ADMIN")]
    public void zz_addlogin_creates_a_login_that_connects(char db_c, string admin)
    {
        // The login name is lower-case for PostgreSQL and upper-case for MySQL, with six hex
        // digits to keep it unique.
        string root = BatchTests.make_root(null), err, login = (db_c == 'P' ? "i_ii_x" : "I_II_X") + Guid.NewGuid().ToString("N").Substring(0, 6);
        string admin_pw = Environment.GetEnvironmentVariable("II_PASSWORD_ADMIN") ?? "ii_admin_pw";
        // The args string splits into three executable parameters: the admin id and password
        // become the login credentials, and the third is the name of the login to create.
        Assert.True(0 == file_job_i(root, "=SET{_LOGIN_ID=_EXE_PARAMETER1,_LOGIN_PASSWORD=_EXE_PARAMETER2};\n=LOGIN_ZZ_ADDLOGIN{TEST}{?_EXE_PARAMETER3?}{};\n",
            out err, admin + " " + admin_pw + " " + login, db_c), err);
        string pw = Environment.GetEnvironmentVariable("II_PASSWORD_TEST") ?? "ii_test_pw";
        // The new login must accept the II_PASSWORD_TEST password, or its default, on the database
        // that db_c selected.
        using (System.Data.IDbConnection c = db_c == 'P' ? (System.Data.IDbConnection)new Npgsql.NpgsqlConnection("Host=localhost;Database=i_ii;Username=" + login + ";Password=" + pw)
                                                          : new MySql.Data.MySqlClient.MySqlConnection("Server=localhost;User ID=" + login + ";Password=" + pw))
        {
            c.Open();
            Assert.Equal(System.Data.ConnectionState.Open, c.State);
        }
    }

    // The process id of the ii.exe whose command line holds text_si, or 0.
    internal static int job_pid_i(string text_si)
    {
        // Each /proc entry is a process directory; cmdline holds NUL-separated arguments, turned
        // into spaces so that a multi-word text_si can match.
        foreach (string d in Directory.GetDirectories("/proc"))
        {
            int pid;
            // Non-numeric entries fail TryParse and are passed over, and a process that exits
            // during the scan throws IOException, which the catch skips.
            try { string s = File.ReadAllText(d + "/cmdline").Replace('\0', ' '); if (s.Contains("ii.exe") && s.Contains(text_si) && int.TryParse(Path.GetFileName(d), out pid)) return pid; }
            catch (IOException) { }
        }
        return 0;
    }

    [Fact]
    public void a_locked_person_gets_the_change_password_job_and_logs_in_with_the_new_password()
    {
        string settings = WindowTests.settings_s();
        File.Copy(Path.Combine(Root.dir, "examples", "I", "BIN", "ZZZZ010121.TXT"), Path.Combine(settings, "..", "ZZZZ010121.TXT"));
        string person = WindowTests.person_s(settings, "old pw"), admin = WindowTests.person_s(settings, "admin pw", "ADMIN");
        // An error count of 5 locks the person, so the next login must lead to the change-password
        // job.
        WindowTests.rows_s(settings, "UPDATE ZZZZZZ_I_SECURITY_TABLE SET SYSTEM_ERROR_COUNT=5 WHERE SYSTEM_PERSON='" + person + "'");
        try
        {
            ii_z_mt_l z_mt_n = WindowTests.open_n(settings);
            WindowTests.login_v(z_mt_n, person, "old pw");
            Assert.Equal("PASSWORD", z_mt_n.program_n.now_kind_s);
            WindowTests.close_v(z_mt_n);
            int pid = 0;
            // Polls up to 50 times at 200 ms, about ten seconds, for the ZZZZ010121 process the
            // login started.
            for (int i = 0; i < 50 && 0 == pid; i++, System.Threading.Thread.Sleep(200))
                pid = job_pid_i("ZZZZ010121.TXT ZZZZZZ_ARG_PERSON=" + person + " REAL");
            Assert.NotEqual(0, pid);
            // That process is killed so that the test drives the same job itself in a window of
            // its own.
            Process.Start("kill", "" + pid).WaitForExit();

            z_mt_n = WindowTests.open_n(settings, "ZZZZ010121", "ZZZZZZ_ARG_PERSON=" + person, "REAL");
            WindowTests.login_v(z_mt_n, admin, "admin pw");
            WindowTests.type_v(z_mt_n, "new pw");
            WindowTests.close_v(z_mt_n);
            // A count of 0 shows the admin's run of the job unlocked the person.
            Assert.Equal("[0]", WindowTests.rows_s(settings, "SELECT SYSTEM_ERROR_COUNT FROM ZZZZZZ_I_SECURITY_TABLE WHERE SYSTEM_PERSON='" + person + "'"));

            z_mt_n = WindowTests.open_n(settings);
            WindowTests.login_v(z_mt_n, person, "new pw");
            // SET after logging in with the new password shows an ordinary login again, not the
            // PASSWORD step.
            Assert.Equal("SET", z_mt_n.program_n.now_kind_s);
            WindowTests.close_v(z_mt_n);
        }
        finally
        {
            WindowTests.rows_s(settings, "DELETE FROM ZZZZZZ_I_SECURITY_TABLE WHERE SYSTEM_PERSON IN('" + person + "','" + admin + "')");
        }
    }
}
