using System.Diagnostics;
using System.IO;
using Xunit;

// A time job ('T') run as a user runs it: ii.exe as its own process, on the example settings and job.
public class BatchTests
{
    // Lays out <root>/I/BIN with the example settings and <root>/I/TMP with the given input.
    static string make_root(string in_csv)
    {
        string root = Root.temp_dir();
        Directory.CreateDirectory(Path.Combine(root, "I", "BIN"));
        Directory.CreateDirectory(Path.Combine(root, "I", "TMP"));
        File.Copy(Path.Combine(Root.dir, "examples", "I", "BIN", "LOCALHOST_II.I"), Path.Combine(root, "I", "BIN", "LOCALHOST_II.I"));
        if (in_csv != null) File.WriteAllText(Path.Combine(root, "I", "TMP", "IN.CSV"), in_csv);
        return root;
    }

    static int run_ii(string root, string job, out string err)
    {
        string exe = Path.Combine(Root.dir, "ii", "bin", "Debug", "net48", "ii.exe");
        string settings = Path.Combine(root, "I", "BIN", "LOCALHOST_II.I");
        var psi = new ProcessStartInfo("mono", "\"" + exe + "\" T \"" + settings + "\" \"" + job + "\"") { UseShellExecute = false, RedirectStandardError = true };
        using (var p = Process.Start(psi))
        {
            err = p.StandardError.ReadToEnd();
            p.WaitForExit();
            return p.ExitCode;
        }
    }

    [Fact]
    public void the_example_job_reads_computes_and_writes()
    {
        string root = make_root("A1,apple,50\nB2,banana,150\nC3,\"cherry, red\",300\n");
        string err;
        Assert.Equal(0, run_ii(root, Path.Combine(Root.dir, "examples", "COPYJOB.TXT"), out err));
        Assert.Equal("1,A1,APPLE,50\n2,B2,BANANA,150\n3,C3,\"CHERRY, RED\",300\nTOTAL,3,2\n",
                     File.ReadAllText(Path.Combine(root, "I", "TMP", "OUT.CSV")));
    }

    [Fact]
    public void a_missing_input_file_or_an_unknown_name_fails_with_its_error()
    {
        string err;
        Assert.Equal(1, run_ii(make_root(null), Path.Combine(Root.dir, "examples", "COPYJOB.TXT"), out err));
        Assert.Contains("IN.CSV", err.Split('\n')[0]);

        string root = make_root("A1,apple,50\n");
        string job = Path.Combine(root, "BADJOB.TXT");
        File.WriteAllText(job, File.ReadAllText(Path.Combine(Root.dir, "examples", "COPYJOB.TXT")).Replace("NAME@UPPER", "NAMEX"));
        Assert.Equal(1, run_ii(root, job, out err));
        Assert.Equal("not found (data name) (NAMEX) ", err.Split('\n')[0]);
    }
}
