class ixroot_l
{
    static void Main(string[] arg_sxi)
    {

        string s_func="";
        System.Diagnostics.Process p=new System.Diagnostics.Process();

        int n;

        // Every argument after the first, quoted when needed, each followed by a space: {"x","a","b"} gives "a b ".
        for (n=1; arg_sxi.Length > n; ++n) s_func=s_func + QuoteArg(arg_sxi[n]) + " ";
        System.Console.WriteLine("I?ROOT??.EXE " + ((arg_sxi.Length==0) ? "" : arg_sxi[0]) + " " + s_func);
        try
        {
           // With no arguments the empty file name throws, and only its message is printed.
           p=System.Diagnostics.Process.Start(((arg_sxi.Length==0) ? "" : arg_sxi[0]),s_func);
           p.WaitForExit();
        }
        catch(System.Exception e)
        {
           System.Console.WriteLine(e.Message);
        }

    }

    private static string QuoteArg(string a)
    {
        if (a.Length > 0 && a.IndexOfAny(new char[] {' ','\t','\n','\v','"'}) < 0) return a;
        System.Text.StringBuilder b=new System.Text.StringBuilder("\"");
        int bs=0;
        foreach (char c in a)
        {
            if (c=='\\') { ++bs; continue; }
            if (c=='"') b.Append('\\', bs*2+1);
            else b.Append('\\', bs);
            bs=0;
            b.Append(c);
        }
        b.Append('\\', bs*2).Append('"');
        return b.ToString();
    }
}
