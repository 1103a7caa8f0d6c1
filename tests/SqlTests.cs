// The SQL layer as the engine calls it (z_mt_n.sql_n), on the PostgreSQL and MariaDB servers and the system II
// accounts that .ci/run sets up, and the Oracle provider through its stand-in in stubs/.
using System;
using System.Collections;
using System.IO;
using Xunit;

public class SqlTests
{
    /// <summary>
    /// An unset variable and an empty one both fall back to default_si.
    /// </summary>
    static string env_s(string name_si, string default_si)
    {
        string s = Environment.GetEnvironmentVariable(name_si);
        return string.IsNullOrEmpty(s) ? default_si : s;
    }

    // z_n and z_mt_n as the start sets them up for a system file of system II on this machine.
    static ii_z_mt_l engine(char db_c)
    {
        ii_z_l z_n = new ii_z_l();
        z_n.db_c = db_c;
        z_n.server_name_s = "localhost";
        z_n.system_s = "II";
        z_n.instance_s = db_c == 'D' ? "/srv/ii" : "i_ii";    // D: the folder of .ci/run's Firebird database
        z_n.real_test_s = "REAL";
        z_n.password_real_s = env_s("II_PASSWORD_REAL", "ii_real_pw");
        z_n.password_test_s = env_s("II_PASSWORD_TEST", "ii_test_pw");
        z_n.password_link_s = env_s("II_PASSWORD_LINK", "ii_link_pw");
        // set_db_v runs only after every z_n field above is set, and each test builds its own
        // engine, so no connection is shared between cases.
        ii_z_mt_l z_mt_n = new ii_z_mt_l(z_n);
        z_mt_n.set_db_v();
        return z_mt_n;
    }

    /// <summary>
    /// sql_a holds row after row with the columns in order, so two rows of two columns give
    /// [k1][e1][k2][e2], and an empty list gives an empty string.
    /// </summary>
    static string rows_s(ArrayList a)
    {
        string s = "";
        foreach (object o in a) s += "[" + o + "]";
        return s;
    }

    // A scratch table of the REAL schema, dropped again after the test.
    static void with_table_v(ii_z_mt_l z_mt_n, Action<string> test_v)
    {
        // Schema prefix plus "_T", eight upper-case hex digits of a new GUID and "_TABLE" (for
        // example _T1A2B3C4D_TABLE), so runs never reuse a table name.
        string t = z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_T" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper() + "_TABLE";
        // The table gets more than the two listed columns: the Firebird and ODBC test reads a
        // Z_CANCEL column from it.
        int rc = z_mt_n.sql_n.create_table(t, "CODE CHAR(10) NOT NULL,PRICE DECIMAL(9,2)", "", "", "DBO", "CREATE_TABLE");
        Assert.True(rc == 0, z_mt_n.z_n.err_s);
        // The finally drops the table and closes with COMMIT even when an assertion in test_v
        // throws.
        try { test_v(t); }
        finally { z_mt_n.sql_n.sql_usr("DROP TABLE " + t, "DBO"); z_mt_n.sql_n.sql_close_v(z_mt_n.z_n.COMMIT, 0); }
    }

    [Theory]
    [InlineData('P')]
    [InlineData('L')]
    public void select_fills_sql_a_with_the_rows_and_counts(char db_c)
    {
        ii_z_mt_l z_mt_n = engine(db_c);
        // sql_dbo_zzzz takes no schema argument, while sql_usr is given "DBO".
        int rc = z_mt_n.sql_n.sql_dbo_zzzz("SELECT SYSTEM_KEY2,SYSTEM_ETC FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
            + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_FIX' AND Z_CANCEL=' ' ORDER BY SYSTEM_KEY2");
        Assert.True(rc == 0, z_mt_n.z_n.err_s);
        // The two ZZZZZZ_FIX rows come back key, value, key, value, in SYSTEM_KEY2 order, and the
        // call sets both db_record_cnt and db_column_cnt.
        Assert.Equal("[ZZZZZZ_VERSION1][26][ZZZZZZ_VERSION2][1]", rows_s(z_mt_n.sql_n.sql_a));
        Assert.Equal(2, z_mt_n.z_n.db_record_cnt);
        Assert.Equal(2, z_mt_n.z_n.db_column_cnt);
        z_mt_n.sql_n.sql_close_v(z_mt_n.z_n.COMMIT, 0);
    }

    [Theory]
    [InlineData('P')]
    [InlineData('L')]
    public void insert_update_and_transactions_show_in_the_data(char db_c)
    {
        ii_z_mt_l z_mt_n = engine(db_c);
        ii_sql_l q = z_mt_n.sql_n;
        with_table_v(z_mt_n, t =>
        {
            Assert.Equal(0, q.sql_usr("INSERT INTO " + t + "(CODE,PRICE)VALUES('A1',10)", "DBO"));
            // db_affected_cnt follows the last statement: 1 after one insert, 2 after the update
            // touches A1 and B2.
            Assert.Equal(1, z_mt_n.z_n.db_affected_cnt);
            q.sql_usr("INSERT INTO " + t + "(CODE,PRICE)VALUES('B2',20)", "DBO");
            Assert.Equal(0, q.sql_usr("UPDATE " + t + " SET PRICE=PRICE+1", "DBO"));
            Assert.Equal(2, z_mt_n.z_n.db_affected_cnt);

            // Transaction statements go through sql_usr as plain text: C3 is committed, while the
            // D4 insert and the A1 delete are rolled back.
            q.sql_usr("BEGIN TRANSACTION", "DBO");
            q.sql_usr("INSERT INTO " + t + "(CODE,PRICE)VALUES('C3',30)", "DBO");
            q.sql_usr("COMMIT TRANSACTION", "DBO");
            q.sql_usr("BEGIN TRANSACTION", "DBO");
            q.sql_usr("INSERT INTO " + t + "(CODE,PRICE)VALUES('D4',40)", "DBO");
            q.sql_usr("DELETE FROM " + t + " WHERE CODE='A1'", "DBO");
            q.sql_usr("ROLLBACK TRANSACTION", "DBO");
            // The unique check is deferred, so the duplicate B2 insert succeeds and only the
            // commit fails; B2 keeps its price of 21.00.
            if (db_c == 'P')
            {
                // A commit that the server refuses is an error.
                q.sql_usr("ALTER TABLE " + t + " ADD UNIQUE (CODE) DEFERRABLE INITIALLY DEFERRED", "DBO");
                q.sql_usr("BEGIN TRANSACTION", "DBO");
                q.sql_usr("INSERT INTO " + t + "(CODE,PRICE)VALUES('B2',50)", "DBO");
                Assert.NotEqual(0, q.sql_usr("COMMIT TRANSACTION", "DBO"));
            }

            Assert.Equal(0, q.sql_usr("SELECT CODE,PRICE FROM " + t + " ORDER BY CODE", "DBO"));
            // 10+1 and 20+1 after the update, with C3 unchanged; DECIMAL(9,2) prints two decimals.
            Assert.Equal("[A1][11.00][B2][21.00][C3][30.00]", rows_s(q.sql_a));
        });
    }

    [Theory]
    [InlineData('P', "P42P01")]
    [InlineData('L', "L1146")]
    public void a_bad_statement_gives_the_error_texts_and_a_non_zero_result(char db_c, string db_error_s)
    {
        ii_z_mt_l z_mt_n = engine(db_c);
        string sql_s = "SELECT * FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_NO_SUCH_TABLE";
        int rc = z_mt_n.sql_n.sql_usr(sql_s, "DBO");
        // On failure the call fills four fields: db_error_s with the provider letter before the
        // server code, db_i_error_s with a class shared by providers, err_s with the server
        // message, and err3_s with the statement text.
        Assert.NotEqual(0, rc);
        Assert.Equal(db_error_s, z_mt_n.z_n.db_error_s);
        Assert.Equal("NOT_EXIST", z_mt_n.z_n.db_i_error_s);
        Assert.Contains("NO_SUCH_TABLE", z_mt_n.z_n.err_s.ToUpper());
        Assert.Equal(sql_s, z_mt_n.z_n.err3_s);
        z_mt_n.sql_n.sql_close_v(z_mt_n.z_n.COMMIT, 0);

        // A connection that could not be opened is opened again on the next call.
        string password_s = z_mt_n.z_n.password_real_s;
        // A wrong password makes the open fail; restoring it lets the same sql_n connect on the
        // next call.
        z_mt_n.z_n.password_real_s = "wrong";
        Assert.NotEqual(0, z_mt_n.sql_n.sql_dbo_zzzz("SELECT 1"));
        z_mt_n.z_n.password_real_s = password_s;
        Assert.True(0 == z_mt_n.sql_n.sql_dbo_zzzz("SELECT 1"), z_mt_n.z_n.err_s);
        z_mt_n.sql_n.sql_close_v(z_mt_n.z_n.COMMIT, 0);
    }

    [Theory]
    [InlineData('P')]
    [InlineData('L')]
    public void sql_file_writes_the_rows_through_csv_out_s(char db_c)
    {
        ii_z_mt_l z_mt_n = engine(db_c);
        ii_sql_l q = z_mt_n.sql_n;
        with_table_v(z_mt_n, t =>
        {
            q.sql_usr("INSERT INTO " + t + "(CODE,PRICE)VALUES('A1',1.5),('B,2',20)", "DBO");
            string file_s = Path.Combine(Root.temp_dir(), "OUT.CSV");
            // "FILE" writes the rows to file_s rather than only to sql_a, and db_record_cnt still
            // counts them.
            int rc = q.sql(q.sql_a, "FILE", "REAL", "DBO", "", "SELECT CODE,PRICE FROM " + t + " ORDER BY CODE", file_s, "OT", "UTF-8,U");
            Assert.True(rc == 0, z_mt_n.z_n.err_s);
            Assert.Equal(2, z_mt_n.z_n.db_record_cnt);
            // The .CSV name gives a comma separator, the field holding a comma is quoted, there is
            // no header line, and 1.5 comes out as 1.50.
            Assert.Equal("A1,1.50\n\"B,2\",20.00\n", File.ReadAllText(file_s));
        });
    }

    // Firebird (D, the database file under /srv/ii) and ODBC (X, unixODBC's data source DEFAULT on MariaDB) as .ci/run sets them up.
    [Theory]
    [InlineData('D', "D-204")]
    [InlineData('X', "X1146")]
    public void firebird_and_odbc_select_insert_and_give_the_error_code(char db_c, string db_error_s)
    {
        ii_z_mt_l z_mt_n = engine(db_c);
        ii_sql_l q = z_mt_n.sql_n;
        // With no Z_CANCEL filter, only the SYSTEM_ETC values are read, still in key order.
        Assert.Equal(0, q.sql_dbo_zzzz("SELECT SYSTEM_ETC FROM " + q.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_FIX' ORDER BY SYSTEM_KEY2"));
        Assert.Equal("[26][1]", rows_s(q.sql_a));
        with_table_v(z_mt_n, t =>
        {
            Assert.Equal(0, q.sql_usr("INSERT INTO " + t + "(CODE,PRICE)VALUES('A1',10)", "DBO"));
            Assert.Equal(0, q.sql_usr("SELECT CODE,Z_CANCEL FROM " + t, "DBO"));
            // Z_CANCEL of a row inserted without it comes back as an empty string.
            Assert.Equal("[A1][]", rows_s(q.sql_a));
        });
        // This runs after with_table_v has committed, on the same q, and the code has the same
        // letter-plus-server-code form as the other providers.
        Assert.NotEqual(0, q.sql_usr("SELECT * FROM " + q.m_real_dbo_zzzzzz_s() + "_NO_SUCH_TABLE", "DBO"));
        Assert.Equal(db_error_s, z_mt_n.z_n.db_error_s);
        q.sql_close_v(z_mt_n.z_n.COMMIT, 0);
    }

    [Fact]
    public void the_oracle_provider_runs_through_its_stand_in()
    {
        ii_z_mt_l z_mt_n = engine('O');
        int rc = z_mt_n.sql_n.sql_dbo_zzzz("SELECT SYSTEM_ETC FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
            + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_FIX' ORDER BY SYSTEM_KEY2");
        Assert.True(rc == 0, z_mt_n.z_n.err_s);
        Assert.Equal("[26][1]", rows_s(z_mt_n.sql_n.sql_a));
        // The Oracle provider maps its server error to the same NOT_EXIST class as the others.
        Assert.NotEqual(0, z_mt_n.sql_n.sql_dbo_zzzz("SELECT * FROM I_II_R.NO_SUCH_TABLE"));
        Assert.Equal("O942", z_mt_n.z_n.db_error_s);
        Assert.Equal("NOT_EXIST", z_mt_n.z_n.db_i_error_s);
        z_mt_n.sql_n.sql_close_v(z_mt_n.z_n.COMMIT, 0);
    }

    [Fact]
    public void a_date_column_on_postgresql_gives_8_digits()
    {
        ii_z_mt_l z_mt_n = engine('P');
        Assert.Equal(0, z_mt_n.sql_n.sql_dbo_zzzz("SELECT CAST('2024-01-31' AS DATE),CAST('2024-01-31 10:20:30' AS TIMESTAMP)"));
        // A DATE comes back as eight digits yyyyMMdd and a TIMESTAMP as seventeen: yyyyMMddHHmmss
        // plus three millisecond digits.
        Assert.Equal("[20240131][20240131102030000]", rows_s(z_mt_n.sql_n.sql_a));
        z_mt_n.sql_n.sql_close_v(z_mt_n.z_n.COMMIT, 0);
    }

    [Fact]
    public void sql_real_test_after_another_command_changes_real_and_test()
    {
        // The random "R" code lets the SELECT find only the row this run inserted.
        string root = BatchTests.make_root(null), err, code = "R" + Guid.NewGuid().ToString("N").Substring(0, 8);
        // =SQL_REAL_TEST runs the INSERT once for each schema, filling ?_DB_HEADER? and
        // ?_REAL_TEST? for it, so each schema's row names its own schema.
        string sql = "=SQL_REAL_TEST{INSERT INTO ?_DB_HEADER?.ITEM_TABLE(ITEM_CODE,ITEM_NAME) VALUES('" + code + "','?_REAL_TEST?')};\n";
        Assert.True(0 == BatchTests.job_i(root, "=WRITE_OPEN{OUT,J7.CSV,OT,U,UTF-8};\n" + sql, out err, "REAL"), err);
        foreach (string real_test_s in new string[] { "REAL", "TEST" })
        {
            ii_z_mt_l z_mt_n = engine('P');
            z_mt_n.z_n.real_test_s = real_test_s;
            // sql_dbo_zzzz_real_test reads from the schema chosen by real_test_s.
            Assert.Equal(0, z_mt_n.sql_n.sql_dbo_zzzz_real_test("SELECT ITEM_NAME FROM ITEM_TABLE WHERE ITEM_CODE='" + code + "'"));
            Assert.Equal("[" + real_test_s + "]", rows_s(z_mt_n.sql_n.sql_a));
            z_mt_n.sql_n.sql_close_v(z_mt_n.z_n.COMMIT, 0);
        }
    }
}

