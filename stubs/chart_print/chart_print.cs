// Stand-in for the chart program ICHART and the print program IPRINT that ICHART{} / IPRINT{} start
// (<root>/I/BIN/ICHART<os><fw>.EXE and IPRINT<os><fw>.EXE, run with mono on Unix: this exe copied there under
// both names). It draws and prints nothing: it reports what it got, each option and each file with its lines,
// in <root>/I/TMP/<name>_REPORT.TXT, and answers VERSION VERSION with VERSION_<name>.TXT as the program's own
// version file of ICHART (1) and IPRINT (10).
using System;
using System.IO;
using System.Reflection;
using System.Text;

static class chart_print_l
{
    static int Main(string[] arg_sx)
    {
        string exe_s = Assembly.GetExecutingAssembly().Location;
        string name_s = Path.GetFileName(exe_s).ToUpperInvariant().StartsWith("IPRINT") ? "IPRINT" : "ICHART";
        string tmp_s = Path.Combine(Path.GetDirectoryName(Path.GetDirectoryName(exe_s)), "TMP");
        if (2 == arg_sx.Length && "VERSION" == arg_sx[0].ToUpperInvariant() && "VERSION" == arg_sx[1].ToUpperInvariant())
        {
            File.WriteAllText(Path.Combine(tmp_s, "VERSION_" + name_s + ".TXT"), ("IPRINT" == name_s ? "10" : "1") + "\n");
            return 0;
        }
        StringBuilder b = new StringBuilder(name_s + "\n");
        foreach (string a in arg_sx)
        {
            if (!File.Exists(a)) { b.Append("option " + a + "\n"); continue; }
            string[] line_sx = File.ReadAllLines(a);
            b.Append("file " + a + " (" + line_sx.Length + " lines)\n");
            foreach (string line_s in line_sx) b.Append("  " + line_s + "\n");
        }
        // Written whole at once: whoever waits for the report sees all of it.
        string report_s = Path.Combine(tmp_s, name_s + "_REPORT.TXT");
        File.WriteAllText(report_s + ".NEW", b.ToString());
        if (File.Exists(report_s)) File.Delete(report_s);
        File.Move(report_s + ".NEW", report_s);
        return 0;
    }
}
