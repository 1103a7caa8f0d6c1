// TCP transfers: SEND{nn} messages to window nn (which listens on PORT+nn of this computer and hands them to its program as the _RECEIVE names), and SERVER_PUT/SERVER_GET/SERVER_BAT requests to the file server on PORT of server_name_s.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class ii_socket_l {
    internal const int PORT = 26500;         // the file server's port; window nn listens on PORT + nn

    TcpListener listener_n = null;          // this window's listener
    Queue receive_q = Queue.Synchronized(new Queue());   // messages come in, not yet handed over
    Action receive_Action_n = null;         // tells the window that a message came

    public ii_socket_l() {}

    /// <summary>
    /// SEND{nn}{computer}{text}: sends text to window nn on that computer (blank: this one) with
    /// the sender's language, system, job, person and computer. 0 when the window took it.
    /// </summary>
    public int send(string no_si, string computer_si, string text_si, ii_z_l z_ni) {
        string host_s = null == computer_si || "" == computer_si.Trim() ? IPAddress.Loopback.ToString() : computer_si.Trim();
        string line_s = "SEND\t" + no_si
            + "\t" + escape_s(z_ni.lang_s) + "\t" + escape_s(z_ni.system_s) + "\t" + escape_s(z_ni.job_s)
            + "\t" + escape_s(z_ni.person_s) + "\t" + escape_s(z_ni.computer_s) + "\t" + escape_s(text_si);
        try {
            using (TcpClient client_n = connect_n(host_s, PORT + int.Parse(no_si), z_ni)) {
                NetworkStream stream_n = client_n.GetStream();
                write_line_v(stream_n, line_s);
                string[] answer_sx = read_line_s(stream_n).Split('\t');
                if ("OK" != answer_sx[0]) {
                    z_ni.err_s = "send error (" + no_si + ") " + (1 < answer_sx.Length ? unescape_s(answer_sx[1]) : "");
                    return z_ni.SW_ERROR;
                }
            }
        } catch (Exception e) {
            z_ni.err_s = "send error (" + no_si + ") " + e.Message;
            return z_ni.SW_ERROR;
        }
        return 0;
    }

    /// <summary>
    /// SERVER_PUT (the TMP file goes to the server's path), SERVER_GET (the server's file comes
    /// into TMP) and SERVER_BAT (the server runs the batch path with the parameters file_si):
    /// one request line "command, system, path, file, length" (then the bytes of a PUT), one
    /// answer line "OK, rc, length" (then the bytes of a GET) or "NG, message". 0 when done.
    /// </summary>
    public int client(string cmd_si, string path_si, string file_si, ii_z_l z_ni, ii_z_mt_l z_mt_ni) {
        string local_s = z_ni.get_tmp_path_s(z_ni.dir_s) + file_si;
        byte[] put_bx = new byte[0];
        try {
            if ("SERVER_PUT" == cmd_si) {
                if (!File.Exists(local_s)) {
                    z_ni.err_s = "not found (file) " + local_s;
                    return z_ni.SW_ERROR;
                }
                put_bx = File.ReadAllBytes(local_s);
            }
            using (TcpClient client_n = connect_n(z_ni.server_name_s, PORT, z_ni)) {
                NetworkStream stream_n = client_n.GetStream();
                write_line_v(stream_n, cmd_si + "\t" + escape_s(z_ni.system_s) + "\t" + escape_s(path_si)
                                       + "\t" + escape_s(file_si) + "\t" + put_bx.Length);
                stream_n.Write(put_bx, 0, put_bx.Length);
                string[] answer_sx = read_line_s(stream_n).Split('\t');
                if ("OK" != answer_sx[0] || 3 > answer_sx.Length) {
                    z_ni.err_s = cmd_si + " error " + (1 < answer_sx.Length ? unescape_s(answer_sx[1]) : "");
                    return z_ni.SW_ERROR;
                }
                int rc = int.Parse(answer_sx[1]);
                int length_i = int.Parse(answer_sx[2]);
                byte[] get_bx = read_bytes_bx(stream_n, length_i);
                if ("SERVER_GET" == cmd_si) File.WriteAllBytes(local_s, get_bx);
                if (0 != rc) {
                    z_ni.err_s = cmd_si + " rc=" + rc;
                    return z_ni.SW_ERROR;
                }
            }
        } catch (Exception e) {
            z_ni.err_s = cmd_si + " error " + e.Message;
            return z_ni.SW_ERROR;
        }
        return 0;
    }

    /// <summary>
    /// Drops the messages that came but were not yet handed to a program (a program starts or
    /// ends, so they were meant for another one).
    /// </summary>
    public void receive_cancel() {
        receive_q.Clear();
    }

    // The window nn starts listening; receive_ni is told (on the listener's thread) when a message came.
    // False when the port is taken (another window has that number).
    internal bool receive_b(int no_ii, Action receive_ni) {
        if (null != listener_n) return false;
        receive_Action_n = receive_ni;
        try {
            listener_n = new TcpListener(IPAddress.Loopback, PORT + no_ii);
            listener_n.Start();
            listener_n.BeginAcceptTcpClient(accept_v, listener_n);
        } catch (SocketException) {
            listener_n = null;
            return false;
        }
        return true;
    }

    internal void receive_stop_v() {
        TcpListener l = listener_n;
        listener_n = null;
        if (null != l) l.Stop();
    }

    void accept_v(IAsyncResult r) {
        TcpListener l = (TcpListener)r.AsyncState;
        TcpClient client_n;
        try {
            client_n = l.EndAcceptTcpClient(r);
        } catch (Exception) {
            return;   // stopped
        }
        try {
            l.BeginAcceptTcpClient(accept_v, l);
        } catch (Exception) {}
        using (client_n) {
            try {
                client_n.ReceiveTimeout = 10000;
                NetworkStream stream_n = client_n.GetStream();
                string[] sx = read_line_s(stream_n).Split('\t');
                if (8 != sx.Length || "SEND" != sx[0]) {
                    write_line_v(stream_n, "NG\tbad message");
                    return;
                }
                receive_q.Enqueue(sx);
                write_line_v(stream_n, "OK");
            } catch (Exception) {
                return;
            }
        }
        Action a = receive_Action_n;
        try {
            if (null != a) a();
        } catch (Exception) {}   // the window has gone
    }

    // Hands the oldest message to the program: the _RECEIVE names, _RECEIVE_SW "1", a beep after RECEIVE_BEEP.
    internal bool take_b(ii_z_l z_ni) {
        if (0 == receive_q.Count) return false;
        string[] sx = (string[])receive_q.Dequeue();
        z_ni.receive_lang_s = unescape_s(sx[2]);
        z_ni.receive_system_s = unescape_s(sx[3]);
        z_ni.receive_job_s = unescape_s(sx[4]);
        z_ni.receive_person_s = unescape_s(sx[5]);
        z_ni.receive_computer_name_s = unescape_s(sx[6]);
        z_ni.receive_s = unescape_s(sx[7]);
        z_ni.receive_sw_s = "1";
        if (2 == z_ni.sw_beep) z_ni.beep_v();
        return true;
    }

    static TcpClient connect_n(string host_si, int port_ii, ii_z_l z_ni) {
        int timeout_i = z_ni.timeout_connect;
        if (0 >= timeout_i) timeout_i = 10;
        TcpClient client_n = new TcpClient();
        IAsyncResult r = client_n.BeginConnect(host_si, port_ii, null, null);
        if (!r.AsyncWaitHandle.WaitOne(timeout_i * 1000)) {
            client_n.Close();
            throw new TimeoutException("connect timeout " + host_si + ":" + port_ii);
        }
        client_n.EndConnect(r);
        client_n.ReceiveTimeout = client_n.SendTimeout = timeout_i * 1000;
        return client_n;
    }

    static void write_line_v(Stream stream_ni, string s_si) {
        byte[] bx = Encoding.UTF8.GetBytes(s_si + "\n");
        stream_ni.Write(bx, 0, bx.Length);
        stream_ni.Flush();
    }

    static string read_line_s(Stream stream_ni) {
        MemoryStream m = new MemoryStream();
        for (;;) {
            int b = stream_ni.ReadByte();
            if (-1 == b || '\n' == b) break;
            m.WriteByte((byte)b);
        }
        return Encoding.UTF8.GetString(m.ToArray()).TrimEnd('\r');
    }

    static byte[] read_bytes_bx(Stream stream_ni, int length_ii) {
        byte[] bx = new byte[length_ii];
        int i = 0;
        while (i < length_ii) {
            int n = stream_ni.Read(bx, i, length_ii - i);
            if (0 >= n) throw new EndOfStreamException("short data");
            i += n;
        }
        return bx;
    }

    // Tabs, new lines and backslashes of a field are written as \t, \n, \r and \\.
    static string escape_s(string s_si) {
        if (null == s_si) return "";
        return s_si.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
    }

    static string unescape_s(string s_si) {
        StringBuilder b = new StringBuilder();
        for (int i = 0; i < s_si.Length; i++) {
            char c = s_si[i];
            if ('\\' == c && i + 1 < s_si.Length) {
                char d = s_si[++i];
                b.Append('t' == d ? '\t' : 'n' == d ? '\n' : 'r' == d ? '\r' : d);
            } else {
                b.Append(c);
            }
        }
        return b.ToString();
    }
}
