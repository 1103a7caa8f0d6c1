// Stand-in for the file server that SERVER_PUT, SERVER_GET and SERVER_BAT talk to (ii_socket_l.client, port
// 26500 of the settings' server): mono file_server.exe <folder> [port]. One request a connection: the line
// "command TAB system TAB path TAB file TAB length" (fields with \t \n \r \\ escaped), then length bytes of a PUT;
// the answer "OK TAB rc TAB length" and the bytes of a GET, or "NG TAB message". PUT stores the file as
// <folder>/<path>/<file>, GET sends that file back, BAT runs the batch <folder>/<path> with the parameters <file>
// in <folder> and answers its exit code.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

static class file_server_l
{
    static int Main(string[] arg_sx)
    {
        if (1 > arg_sx.Length) { Console.Error.WriteLine("usage: file_server.exe <folder> [port]"); return 2; }
        string folder_s = Path.GetFullPath(arg_sx[0]);
        TcpListener l = new TcpListener(IPAddress.Any, 1 < arg_sx.Length ? int.Parse(arg_sx[1]) : 26500);
        l.Start();
        Console.WriteLine("file server on " + l.LocalEndpoint + ", folder " + folder_s);
        for (;;)
            using (TcpClient c = l.AcceptTcpClient())
            using (NetworkStream s = c.GetStream())
            {
                try { request_v(s, folder_s); }
                catch (Exception e) { try { line_v(s, "NG\t" + escape_s(e.Message)); } catch (IOException) { } }
            }
    }

    static void request_v(NetworkStream s, string folder_s)
    {
        string[] f = read_line_s(s).Split('\t');
        if (5 != f.Length) { line_v(s, "NG\tbad request"); return; }
        string path_s = Path.Combine(folder_s, unescape_s(f[2])), file_s = unescape_s(f[3]);
        byte[] put_bx = read_bx(s, int.Parse(f[4]));
        Console.WriteLine(f[0] + " " + unescape_s(f[1]) + " " + path_s + " " + file_s);
        switch (f[0])
        {
            case "SERVER_PUT":
                Directory.CreateDirectory(path_s);
                File.WriteAllBytes(Path.Combine(path_s, file_s), put_bx);
                line_v(s, "OK\t0\t0");
                break;
            case "SERVER_GET":
                byte[] get_bx = File.ReadAllBytes(Path.Combine(path_s, file_s));
                line_v(s, "OK\t0\t" + get_bx.Length);
                s.Write(get_bx, 0, get_bx.Length);
                break;
            case "SERVER_BAT":
                ProcessStartInfo p_n = new ProcessStartInfo("/bin/sh", "-c \"" + (path_s + " " + file_s).Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"")
                    { UseShellExecute = false, WorkingDirectory = folder_s };
                using (Process p = Process.Start(p_n)) { p.WaitForExit(); line_v(s, "OK\t" + p.ExitCode + "\t0"); }
                break;
            default:
                line_v(s, "NG\tbad command " + escape_s(f[0]));
                break;
        }
    }

    static void line_v(Stream s, string line_s)
    {
        byte[] bx = Encoding.UTF8.GetBytes(line_s + "\n");
        s.Write(bx, 0, bx.Length);
    }

    static string read_line_s(Stream s)
    {
        MemoryStream m = new MemoryStream();
        for (int b; -1 != (b = s.ReadByte()) && '\n' != b; ) m.WriteByte((byte)b);
        return Encoding.UTF8.GetString(m.ToArray()).TrimEnd('\r');
    }

    static byte[] read_bx(Stream s, int length_i)
    {
        byte[] bx = new byte[length_i];
        for (int i = 0, n; i < length_i; i += n)
            if (0 >= (n = s.Read(bx, i, length_i - i))) throw new EndOfStreamException("short data");
        return bx;
    }

    static string escape_s(string s)
    {
        return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
    }

    static string unescape_s(string s)
    {
        StringBuilder b = new StringBuilder();
        for (int i = 0; i < s.Length; i++)
        {
            char c = s[i];
            if ('\\' == c && i + 1 < s.Length) { char d = s[++i]; b.Append('t' == d ? '\t' : 'n' == d ? '\n' : 'r' == d ? '\r' : d); }
            else b.Append(c);
        }
        return b.ToString();
    }
}
