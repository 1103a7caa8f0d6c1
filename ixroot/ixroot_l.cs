/// <summary>
/// Runs the program named by the first argument, passing the rest rebuilt into one quoted command
/// line, echoes it and waits for exit; failures print only the exception message.
/// </summary>
class ixroot_l
{
    static void Main(string[] arg_sxi)
    {

        string s_func="";
        System.Diagnostics.Process p=new System.Diagnostics.Process();

        int n;

        // Every argument after the first, quoted when needed, each followed by a space: {"x","a","b"} gives "a b ".
        for (n=1; arg_sxi.Length > n; ++n) s_func=s_func + quote_s(arg_sxi[n]) + " ";
        System.Console.WriteLine("I?ROOT??.EXE " + ((arg_sxi.Length==0) ? "" : arg_sxi[0]) + " " + s_func);
        try
        {
           p=System.Diagnostics.Process.Start(((arg_sxi.Length==0) ? "" : arg_sxi[0]),s_func);
           p.WaitForExit();
        }
        catch(System.Exception e)
        {
           System.Console.WriteLine(e.Message);
        }

    }

    private static string quote_s(string arg_si)
    {
        // Empty arguments are quoted too, so they survive as "".
        if (arg_si.Length > 0 && arg_si.IndexOfAny(new char[] {' ','\t','\n','\v','"'}) < 0) return arg_si;
        System.Text.StringBuilder quoted_n=new System.Text.StringBuilder("\"");
        int backslash_i=0;
        foreach (char c in arg_si)
        {
            if (c=='\\') { ++backslash_i; continue; }
            // A backslash run before a quote is doubled plus one: a\"b becomes "a\\\"b".
            if (c=='"') quoted_n.Append('\\', backslash_i*2+1);
            else quoted_n.Append('\\', backslash_i);
            backslash_i=0;
            quoted_n.Append(c);
        }
        // Trailing backslashes are doubled so they don't escape the closing quote: a b\ becomes "a
        // b\\".
        quoted_n.Append('\\', backslash_i*2).Append('"');
        return quoted_n.ToString();
    }
}
