// The engine's rules as the jobs use them: edit_b on table names and operands, switches,
// the Z_ audit columns, login passwords and directory listings (DIR{}/DIR_NEXT).
using System.Collections;
using System.IO;
using Xunit;

public class EngineTests
{
    // z_n and z_mt_n of system II on PostgreSQL, with the root program pushed (no connection is opened).
    static ii_z_mt_l engine()
    {
        ii_z_l z_n = new ii_z_l();
        z_n.db_c = 'P';
        z_n.system_s = "II";
        z_n.real_test_s = "REAL";
        // The apostrophe in the person name is there to show it doubled inside SQL literals, as
        // 'O''NEIL' in the Z_ column test.
        z_n.person_s = "O'NEIL";
        z_n.computer_s = "PC1";
        z_n.job_s = "JOB1";
        ii_z_mt_l z_mt_n = new ii_z_mt_l(z_n);
        z_mt_n.set_db_v();
        // The edit_b test reads z_mt_n.program_n, which is only there once this list has pushed
        // the root program.
        z_mt_n.program_list_n = new ii_program_list_l(z_n, z_mt_n);
        return z_mt_n;
    }

    [Fact]
    public void edit_b_replaces_data_names_in_table_names_and_operands()
    {
        ii_z_mt_l z_mt_n = engine();
        ii_program_l p = z_mt_n.program_n;
        ii_data_l code_n = new ii_data_l("CODE", z_mt_n.z_n);
        code_n.data_s = "A1";
        p.work_a.Add(code_n);
        p.table_s = "?_DB_HEADER?.ITEM_TABLE";
        // x_s is what ?_X? edits to, so D1 becomes the table alias in the edited statement.
        z_mt_n.z_n.x_s = "D1";
        ii_zz_l s_n = new ii_zz_l();

        // For system II in REAL on PostgreSQL, ?_DB_HEADER? edits to i_ii_r.
        Assert.True(z_mt_n.edit_b(s_n, p.table_s));
        Assert.Equal("i_ii_r.ITEM_TABLE", s_n.s);
        // ?_TABLE? gives the program's table_s and ?CODE? a work field's value. ?_Q? gives a
        // literal '?', so a question mark can stay in the text.
        Assert.True(z_mt_n.edit_b(s_n, "SELECT ?_X?.CODE FROM ?_TABLE? ?_X? WHERE ?_X?.CODE='?CODE?' AND NOTE LIKE '?_Q?'"));
        Assert.Equal("SELECT D1.CODE FROM i_ii_r.ITEM_TABLE D1 WHERE D1.CODE='A1' AND NOTE LIKE '?'", s_n.s);
        // Text with no '?' comes back unchanged.
        Assert.Equal("no names here", z_mt_n.edit_s("no names here"));

        // An unknown name or an unclosed '?' fails, keeping the text edited so far and the rest as written.
        Assert.False(z_mt_n.edit_b(s_n, "WHERE CODE='?CODE?' AND ?NO_SUCH?=1"));
        Assert.Contains("NO_SUCH", z_mt_n.z_n.err_s);
        Assert.Equal("WHERE CODE='A1' AND ?NO_SUCH?=1", s_n.s);
        // The second ?CODE has no closing '?': the first one is edited and the rest is kept as
        // written.
        Assert.False(z_mt_n.edit_b(s_n, "?CODE? AND ?CODE"));
        Assert.Equal("A1 AND ?CODE", s_n.s);
    }

    [Fact]
    public void switches_set_by_plus_and_minus_are_found_by_name()
    {
        ii_z_mt_l z_mt_n = engine();
        ArrayList sw_a = z_mt_n.z_n.sw_a;
        Assert.False(z_mt_n.get_name_b(sw_a, "DEBUG"));   // never set: %DEBUG+ lines are kept

        z_mt_n.set_name_data_b(sw_a, "DEBUG", "-");       // MINUS=%DEBUG
        // Lookup ignores case and trailing blanks, so "debug " finds DEBUG. get_name_data_n is the
        // entry found.
        Assert.True(z_mt_n.get_name_b(sw_a, "debug "));
        Assert.Equal("-", z_mt_n.get_name_data_n.data_s);

        z_mt_n.set_name_data_b(sw_a, "DEBUG", "+");       // PLUS=%DEBUG changes the same entry
        z_mt_n.set_name_data_b(sw_a, "OTHER", "-");
        Assert.True(z_mt_n.get_name_b(sw_a, "DEBUG"));
        Assert.Equal("+", z_mt_n.get_name_data_n.data_s);
        // Two names give two entries, because setting an existing name does not add another.
        Assert.Equal(2, sw_a.Count);
    }

    [Fact]
    public void z_columns_stamp_the_person_computer_and_job_for_insert_change_and_cancel()
    {
        ii_z_mt_l z_mt_n = engine();
        string now_s = z_mt_n.db_n.now17_s;
        // The apostrophe of O'NEIL is doubled inside the SQL literal.
        string last_s = "Z_LAST=" + now_s + ",Z_LAST_PERSON='O''NEIL',Z_LAST_COMPUTER='PC1',Z_LAST_JOB='JOB1'";

        Assert.Equal("Z_CANCEL,Z_ADD,Z_ADD_PERSON,Z_ADD_COMPUTER,Z_ADD_JOB,Z_LAST,Z_LAST_PERSON,Z_LAST_COMPUTER,Z_LAST_JOB",
                     z_mt_n.z_insert_name_s());
        string group_s = now_s + ",'O''NEIL','PC1','JOB1'";
        // Z_CANCEL starts as a blank. The ADD and LAST groups get the same time and the same three
        // names.
        Assert.Equal("' '," + group_s + "," + group_s, z_mt_n.z_insert_value_s());

        // A change stamps only the LAST group. A cancel also sets Z_CANCEL to '1'.
        Assert.Equal(last_s, z_mt_n.z_update_s("CHANGE", "", ""));
        Assert.Equal("Z_CANCEL='1'," + last_s, z_mt_n.z_update_s("CANCEL", "", ""));

        // A person longer than the column is cut to its 20 characters.
        z_mt_n.z_n.person_s = new string('P', 25);
        // 25 P's come out as 20, the column's width.
        Assert.Contains("Z_LAST_PERSON='" + new string('P', 20) + "',", z_mt_n.z_update_s("CHANGE", "", ""));
    }

    [Fact]
    public void pwd_s_depends_on_person_setup_and_password()
    {
        ii_z_l z_n = new ii_z_l();
        string pwd_s = ii_password_l.pwd_s("TARO", "II", "secret", z_n);
        // The result is 16 characters here. A second new ii_z_l gives the same value, and changing
        // the password, the person or the system each changes it.
        Assert.Equal(16, pwd_s.Length);
        Assert.Equal(pwd_s, ii_password_l.pwd_s("TARO", "II", "secret", new ii_z_l()));
        Assert.NotEqual(pwd_s, ii_password_l.pwd_s("TARO", "II", "secret2", z_n));
        Assert.NotEqual(pwd_s, ii_password_l.pwd_s("HANA", "II", "secret", z_n));
        Assert.NotEqual(pwd_s, ii_password_l.pwd_s("TARO", "XX", "secret", z_n));
    }

    static string list_s(ii_dir_l dir_n)
    {
        // ';' marks an entry that has a last-write time and '?' one without, so the listing also
        // checks that the time is filled.
        string s = "";
        while (dir_n.next_b()) s += dir_n.dir_file_s + (0 < dir_n.last_write_time_s.Length ? ";" : "?");
        return s;
    }

    [Fact]
    public void dir_lists_the_files_or_the_sub_folders_of_a_folder_in_name_order()
    {
        ii_z_mt_l z_mt_n = engine();
        string d = Root.temp_dir();
        File.WriteAllText(Path.Combine(d, "B.CSV"), "b");
        File.WriteAllText(Path.Combine(d, "A.CSV"), "a");
        File.WriteAllText(Path.Combine(d, "X.TXT"), "x");
        Directory.CreateDirectory(Path.Combine(d, "SUB2"));
        Directory.CreateDirectory(Path.Combine(d, "SUB1"));
        ii_dir_l dir_n = new ii_dir_l(z_mt_n.z_n);

        // Mode 'F' lists only the files, so SUB1 and SUB2 are left out. Names come sorted even
        // though B.CSV was written before A.CSV.
        Assert.True(dir_n.open_b(z_mt_n.get_tmp_file_s(d), 'F'));
        Assert.Equal("A.CSV;B.CSV;X.TXT;", list_s(dir_n));
        // Once the last entry is past, next_b stays false.
        Assert.False(dir_n.next_b());
        Assert.True(dir_n.open_b(Path.Combine(d, "*.CSV"), 'F'));
        Assert.Equal("A.CSV;B.CSV;", list_s(dir_n));
        // Mode 'D' lists the sub folders instead, sorted even though SUB2 was made first.
        Assert.True(dir_n.open_b(d, 'D'));
        Assert.Equal("SUB1;SUB2;", list_s(dir_n));

        // A missing folder fails open_b and puts its name in err_s.
        Assert.False(dir_n.open_b(Path.Combine(d, "NONE"), 'F'));
        Assert.Contains("NONE", z_mt_n.z_n.err_s);
    }
}
