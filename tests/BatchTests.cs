/*
 * Runs ii.exe under mono as a child process against a fresh temporary root and checks what it
 * writes to I/TMP, its exit code and the first line of its standard error. make_root builds the
 * folder tree, job_i writes a script to JOB.TXT, and run_ii starts the process and waits for it.
 * Each test makes its own root, so tests share no files. Success is exit code 0, and a job that
 * stops with an error gives exit code 1.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

// A time job ('T') run as a user runs it: ii.exe as its own process, on the example settings and job.
public class BatchTests
{
    // Lays out <root>/I/BIN with the example settings and <root>/I/TMP with the given input.
    internal static string make_root(string in_csv)
    {
        string root = Root.temp_dir();
        Directory.CreateDirectory(Path.Combine(root, "I", "BIN"));
        Directory.CreateDirectory(Path.Combine(root, "I", "TMP"));
        File.Copy(Path.Combine(Root.dir, "examples", "I", "BIN", "LOCALHOST_II.I"), Path.Combine(root, "I", "BIN", "LOCALHOST_II.I"));
        // A null in_csv leaves IN.CSV absent, which the missing-input test relies on.
        if (in_csv != null) File.WriteAllText(Path.Combine(root, "I", "TMP", "IN.CSV"), in_csv);
        return root;
    }

    internal static int run_ii(string root, string job, out string err, string args = "", string mode = "T")
    {
        string exe = Path.Combine(Root.dir, "ii", "bin", "Debug", "net48", "ii.exe");
        string settings = Path.Combine(root, "I", "BIN", "LOCALHOST_II.I");
        // The command line is mono, then the exe, mode, settings and job, each quoted so that a
        // path with spaces stays one argument. args is appended unquoted, so one string can carry
        // several space-separated parameters, as the three-parameter login setup passes.
        var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + mode + " \"" + settings + "\" \"" + job + "\" " + args) { UseShellExecute = false, RedirectStandardError = true };
        using (var p = Process.Start(psi))
        {
            // Standard error is read to its end before WaitForExit, so a child that fills the pipe
            // cannot block while the parent waits.
            err = p.StandardError.ReadToEnd();
            p.WaitForExit();
            return p.ExitCode;
        }
    }

    [Fact]
    public void the_example_job_reads_computes_and_writes()
    {
        // The third row quotes a field that holds a comma, so the expected output checks that such
        // a field keeps its quotes and comma after upper-casing.
        string root = make_root("A1,apple,50\nB2,banana,150\nC3,\"cherry, red\",300\n");
        string err;
        Assert.Equal(0, run_ii(root, Path.Combine(Root.dir, "examples", "COPYJOB.TXT"), out err));
        Assert.Equal("1,A1,APPLE,50\n2,B2,BANANA,150\n3,C3,\"CHERRY, RED\",300\nTOTAL,3,2\n",
                     File.ReadAllText(Path.Combine(root, "I", "TMP", "OUT.CSV")));
        // err is passed as the assertion message so that a failure shows the job's error; 1.5 plus
        // 2.25 gives the expected 3.75.
        Assert.True(0 == job_i(root, "=SET{WFA=1.5};\n=COMPUTE{WFA+=2.25};\n=WRITE_OPEN{OUT,F.CSV,OT,U,UTF-8};\n=WRITE{OUT,WFA};\n=WRITE_CLOSE{OUT};\n", out err), err);
        Assert.Equal("3.75\n", tmp_s(root, "F.CSV"));
    }

    [Fact]
    public void a_missing_input_file_or_an_unknown_name_fails_with_its_error()
    {
        string err;
        Assert.Equal(1, run_ii(make_root(null), Path.Combine(Root.dir, "examples", "COPYJOB.TXT"), out err));
        // Only the first stderr line is checked, and it must name the missing IN.CSV.
        Assert.Contains("IN.CSV", err.Split('\n')[0]);

        string root = make_root("A1,apple,50\n");
        string job = Path.Combine(root, "BADJOB.TXT");
        // The example job is copied with NAME@UPPER replaced by the unknown NAMEX, so the run
        // fails on that data name.
        File.WriteAllText(job, File.ReadAllText(Path.Combine(Root.dir, "examples", "COPYJOB.TXT")).Replace("NAME@UPPER", "NAMEX"));
        Assert.Equal(1, run_ii(root, job, out err));
        Assert.Equal("not found (data name) (NAMEX) ", err.Split('\n')[0]);
    }

    // Writes the job script JOB.TXT into root and runs it.
    internal static int job_i(string root, string script, out string err, string args = "", string mode = "T")
    {
        string job = Path.Combine(root, "JOB.TXT");
        File.WriteAllText(job, script);
        return run_ii(root, job, out err, args, mode);
    }

    static string tmp_s(string root, string file) { return File.ReadAllText(Path.Combine(root, "I", "TMP", file)); }

    [Fact]
    public void a_name_block_runs_where_it_stands_and_copy_repeats_it()
    {
        string root = make_root(null), err;
        // The NAME=HDR block writes HEAD where it stands, NAME= ends the block, BODY follows, and
        // COPY=HDR runs the block again, giving HEAD, BODY, HEAD.
        string script = "=WRITE_OPEN{OUT,N.CSV,OT,U,UTF-8};\nNAME=HDR\n=WRITE{OUT,'HEAD'};\nNAME=\n=WRITE{OUT,'BODY'};\nCOPY=HDR\n=WRITE_CLOSE{OUT};\n";
        Assert.Equal(0, job_i(root, script, out err));
        Assert.Equal("HEAD\nBODY\nHEAD\n", tmp_s(root, "N.CSV"));
        Assert.Equal(1, job_i(root, script.Replace("COPY=HDR", "COPY=NOPE"), out err));
        Assert.Equal("not found (NAME? =NOPE)", err.Split('\n')[0]);
    }

    [Fact]
    public void file_commands_refuse_a_folder_in_the_name_and_give_their_error()
    {
        string root = make_root("x\n"), err;
        // The target ../MOVED.CSV would leave TMP; it is refused at the slash, and the next two
        // checks show that IN.CSV stayed and nothing arrived one folder up.
        Assert.Equal(1, job_i(root, "=RENAME_FILE{../MOVED.CSV,IN.CSV};\n", out err));
        Assert.Equal("bad file char \"/\"", err.Split('\n')[0]);
        Assert.True(File.Exists(Path.Combine(root, "I", "TMP", "IN.CSV")));
        Assert.False(File.Exists(Path.Combine(root, "I", "MOVED.CSV")));
        Assert.Equal(1, job_i(root, "=ZIP{NOPE};\n", out err));
        Assert.StartsWith("ZIP{", err.Split('\n')[0]);
        Assert.Equal(1, job_i(root, "=ERASE_DIR{..};\n", out err));
        Assert.Equal("bad dir char \"/\"", err.Split('\n')[0]);
        // The settings file sits one level above TMP, so its presence shows ERASE_DIR{..} removed
        // nothing.
        Assert.True(File.Exists(Path.Combine(root, "I", "BIN", "LOCALHOST_II.I")));
        // READ_OPEN with only a handle and no file operand fails with this error.
        Assert.Equal(1, job_i(root, "=READ_OPEN{IN};\n", out err));
        Assert.Equal("file name not found", err.Split('\n')[0]);
    }

    [Fact]
    public void an_if_chain_compares_the_last_right_operand_next_and_a_zero_divide_fails()
    {
        string root = make_root(null), err;
        // With WA=5, WB=1 and WC=3, 5<1 is false, and the chain then compares WB against WC, 1<3.
        // The expected TRUE shows the whole condition holds.
        Assert.True(0 == job_i(root, "=SET{WA=5,WB=1,WC=3};\n=WRITE_OPEN{OUT,I.CSV,OT,U,UTF-8};\n=IF{WA<WB,<WC}WRITE{OUT,'TRUE'};\n=WRITE_CLOSE{OUT};\n", out err), err);
        Assert.Equal("TRUE\n", tmp_s(root, "I.CSV"));
        // WA/WZ is 4/0, and the error quotes the divided expression.
        Assert.Equal(1, job_i(root, "=SET{WS='abcdef',WA=4,WZ=0};\n=SET{WR=WS[WA/WZ]};\n", out err));
        Assert.Equal("zero divide (WA/WZ)", err.Split('\n')[0]);
    }

    // On the PostgreSQL set-up: the job's name goes quoted into the audit column, and a bad operand stops
    // DROP_OBJECT and GRANT before they reach the database.
    [Fact]
    public void database_commands_quote_the_session_values_and_stop_at_a_bad_operand()
    {
        // An 8-hex-digit code from a GUID keeps rows and the view name distinct between runs on a
        // shared database.
        string root = make_root(null), err, code = "Q" + System.Guid.NewGuid().ToString("N").Substring(0, 8), view = "QV" + code;
        // The job file name carries an apostrophe, and the audit column must store it unchanged as
        // O'K.
        string settings = Path.Combine(root, "I", "BIN", "LOCALHOST_II.I"), job = Path.Combine(root, "O'K.TXT");
        File.WriteAllText(Path.Combine(root, "NOP.TXT"), "*\n");
        File.WriteAllText(Path.Combine(root, "I", "TMP", "I.CSV"), code + ",quoted\n");
        File.WriteAllText(job, "=INSERT_FILE{ITEM_TABLE,I.CSV,UTF-8,ITEM_CODE,ITEM_NAME};\n");
        Assert.True(0 == run_ii(root, job, out err), err);
        Assert.Equal("[O'K]", WindowTests.rows_s(settings, "SELECT Z_LAST_JOB FROM ITEM_TABLE WHERE ITEM_CODE='" + code + "'"));
        // Removes the inserted row so that the database is left as found.
        WindowTests.rows_s(settings, "DELETE FROM ITEM_TABLE WHERE ITEM_CODE='" + code + "'");

        // The view is created first, then DROP_OBJECT gets an operand with a space, " CASCADE",
        // and must refuse it with exit 1.
        Assert.Equal(1, job_i(root, "=SQL{CREATE VIEW " + view + " AS SELECT 1 AS A};\n=DROP_OBJECT{" + view + " CASCADE,VIEW};\n", out err));
        Assert.Equal("find (parameter1) (' ')", err.Split('\n')[0]);
        // Selecting from the view proves it survived the refused drop, and the plain-name drop
        // then removes it.
        Assert.True(0 == job_i(root, "=SQL1{SELECT A FROM " + view + "};\n=DROP_OBJECT{" + view + ",VIEW};\n", out err), err);
        // BOGUS is not an accepted privilege value, so GRANT stops with "not equal (value)".
        Assert.Equal(1, job_i(root, "=GRANT{ITEM_TABLE,PUBLIC,BOGUS};\n", out err));
        Assert.Equal("not equal (value)", err.Split('\n')[0]);
    }

    [Fact]
    public void files_left_open_keep_their_lines_when_the_job_stops()
    {
        string root = make_root(null), err;
        // Two files are opened by the two open forms and written, then ERROR stops the job with
        // exit 1 before any close.
        Assert.Equal(1, job_i(root, "=WRITE_OPEN{OUT,A.CSV,OT,U,UTF-8};\n=WRITE1_OPEN{B.CSV}{OT}{UTF-8,U};\n=WRITE{OUT,1,2};\n=WRITE1{3,4};\n=ERROR{stop};\n", out err));
        Assert.Equal("1,2\n", tmp_s(root, "A.CSV"));
        Assert.Equal("3,4\n", tmp_s(root, "B.CSV"));
    }
}
