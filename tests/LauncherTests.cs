/*
 * Starts the built ixroot.exe under mono with the given arguments and checks what it prints. The
 * tests also check that it runs the program named in its arguments with the remaining arguments
 * and returns only after that program has ended. The helper asserts exit code 0 for every call,
 * including the call with no arguments.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

public class LauncherTests
{
    // Runs the built launcher under Mono as a user runs it; returns its output lines.
    static string[] run_ixroot(string args)
    {
        string exe = Path.Combine(Root.dir, "ixroot", "bin", "Debug", "net48", "ixroot.exe");
        // The arguments are appended unquoted, so the launcher receives them split on spaces.
        var psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + args) { UseShellExecute = false, RedirectStandardOutput = true };
        using (var p = Process.Start(psi))
        {
            string o = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
            // Trailing newlines are trimmed first so the last line does not produce an empty
            // element.
            return o.TrimEnd('\n').Split('\n');
        }
    }

    [Fact]
    public void starts_the_program_with_the_rest_of_the_arguments_and_waits()
    {
        string dir = Root.temp_dir();
        string script = Path.Combine(dir, "job.sh"), done = Path.Combine(dir, "done.txt");
        // The script sleeps one second before writing done.txt, so the file exists only if the
        // launcher waited for it.
        File.WriteAllText(script, "sleep 1\necho \"$1 $2\" > \"" + done + "\"\n");
        string[] lines = run_ixroot("/bin/sh " + script + " a b");
        // The single output line repeats every argument, each followed by one space.
        Assert.Equal(new[] { "I?ROOT??.EXE /bin/sh " + script + " a b " }, lines);
        Assert.True(File.Exists(done), "the started program had not finished when the launcher returned");
        Assert.Equal("a b\n", File.ReadAllText(done));
    }

    [Fact]
    public void with_no_argument_prints_only_the_error_message()
    {
        string[] lines = run_ixroot("");
        // With nothing to run, the output is the bare name line followed by one non-blank error
        // line.
        Assert.Equal(2, lines.Length);
        Assert.Equal("I?ROOT??.EXE  ", lines[0]);
        Assert.NotEqual("", lines[1].Trim());
    }
}
