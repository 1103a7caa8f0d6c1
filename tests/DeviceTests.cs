// Jobs that talk to other programs and devices, run with ii.exe as a user runs them: SMTP to a small mail
// listener inside the test, URL and URL_POST to a small web listener, other jobs and programs (EXE_I, EXE_WAIT,
// COMMAND, BAT_SERVER), and the serial port on one end of a socat pty pair with the device stand-in
// stubs/pty_modem.c preloaded.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

public class DeviceTests
{
    // A mail server of one connection at a time: answers the SMTP dialogue and keeps what the clients sent.
    static string smtp_listen_s(TcpListener l, int mails_i)
    {
        // The loop takes mails_i connections one after another. Between DATA and the lone "."
        // line, everything is kept as the mail body. A closed connection ends the dialogue as QUIT
        // does.
        string all_s = "";
        for (int n = 0; n < mails_i; n++)
            using (TcpClient c = l.AcceptTcpClient())
            using (NetworkStream s = c.GetStream())
            using (StreamReader r = new StreamReader(s))
            using (StreamWriter w = new StreamWriter(s) { AutoFlush = true, NewLine = "\r\n" })
            {
                w.WriteLine("220 test");
                for (string line; null != (line = r.ReadLine()); )
                {
                    all_s += line + "\n";
                    string cmd = line.ToUpperInvariant();
                    if (cmd.StartsWith("DATA")) { w.WriteLine("354 go"); while ((line = r.ReadLine()) != "." && line != null) all_s += line + "\n"; w.WriteLine("250 ok"); }
                    else if (cmd.StartsWith("QUIT")) { w.WriteLine("221 bye"); break; }
                    else w.WriteLine("250 ok");
                }
            }
        return all_s;
    }

    [Fact]
    public void smtp_sends_one_mail_to_each_recipient_and_marks_a_test_mail()
    {
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        int port = ((IPEndPoint)l.LocalEndpoint).Port;
        // The listener is already started on a free port (0), so the job's connection is accepted
        // even before the task runs.
        Task<string> mails = Task.Run(() => smtp_listen_s(l, 2));
        string root = BatchTests.make_root(null), err;
        // Two recipients are expected as two connections, since the listener waits for two. The
        // TEST argument is what puts *(TEST)* in the subject.
        Assert.True(0 == BatchTests.job_i(root, "=SMTP{127.0.0.1}{" + port + "}{ann@example.test;bob@example.test}{job@example.test}{Report}{Two lines};\n", out err, "TEST"), err);
        Assert.True(mails.Wait(10000));
        l.Stop();
        Assert.Contains("RCPT TO:<ann@example.test>", mails.Result);
        Assert.Contains("RCPT TO:<bob@example.test>", mails.Result);
        Assert.Contains("Subject: *(TEST)*Report", mails.Result);

        // A non-numeric port fails before any connection is made; the listener is already stopped.
        Assert.Equal(1, BatchTests.job_i(root, "=SMTP{127.0.0.1}{abc}{ann@example.test}{job@example.test}{Report}{x};\n", out err));
        Assert.Equal("port not numeric", err.Split('\n')[0]);
    }

    [Fact]
    public void a_serial_job_writes_and_reads_through_a_pty_after_a_failed_open()
    {
        string root = BatchTests.make_root(null), err = "";
        string a = Path.Combine(root, "ttyA"), b = Path.Combine(root, "ttyB");
        using (Process socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + a + " pty,raw,echo=0,link=" + b) { UseShellExecute = false }))
        {
            try
            {
                // The loop waits up to 5 seconds for socat to create both pty links.
                for (int i = 0; i < 50 && !(File.Exists(a) && File.Exists(b)); i++) Thread.Sleep(100);
                // The first open names a path that does not exist; under IF_ERROR_ it fails
                // without stopping the job. _NEW_LINE ends "hello" so that ReadLine on the peer
                // returns it. READ takes 3 characters.
                File.WriteAllText(Path.Combine(root, "JOB.TXT"), "WORK=ANSWER{20}\n=IF_ERROR_SERIALPORT1_OPEN{" + root + "/NOPE,9600}{UTF-8}NOP{};\n"
                    + "=SET{WCLINE='hello'+_NEW_LINE};\n=SERIALPORT1_OPEN{" + a + ",9600}{UTF-8};\n=SERIALPORT1_WRITE{WCLINE};\n=SERIALPORT1_READ{ANSWER,3};\n=SERIALPORT1_CLOSE{};\n"
                    + "=WRITE_OPEN{OUT,SP.CSV,OT,U,UTF-8};\n=WRITE{OUT,ANSWER};\n=WRITE_CLOSE{OUT};\n");
                var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Root.dir, "ii", "bin", "Debug", "net48", "ii.exe") + "\" T \""
                    + Path.Combine(root, "I", "BIN", "LOCALHOST_II.I") + "\" \"" + Path.Combine(root, "JOB.TXT") + "\"") { UseShellExecute = false, RedirectStandardError = true };
                psi.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(Root.dir, "stubs", "bin", "Debug", "net48", "pty_modem.so");
                using (FileStream peer = new FileStream(b, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    Process ii = Process.Start(psi);
                    // Standard error is read asynchronously so its pipe cannot fill while the test
                    // waits on the pty.
                    Task<string> err_t = ii.StandardError.ReadToEndAsync();
                    StreamReader r = new StreamReader(peer);
                    Task<string> line_t = Task.Run(() => r.ReadLine());
                    Assert.True(line_t.Wait(10000), "nothing came from the job");
                    Assert.Equal("hello", line_t.Result);
                    // Exactly the 3 bytes READ waits for are written, only after "hello" has
                    // arrived, so the job is already reading.
                    using (FileStream w = new FileStream(b, FileMode.Open, FileAccess.Write, FileShare.ReadWrite)) w.Write(new byte[] { (byte)'O', (byte)'K', (byte)'!' }, 0, 3);
                    Assert.True(ii.WaitForExit(10000));
                    Assert.True(0 == ii.ExitCode, err_t.Result);
                }
                // WRITE adds the newline after "OK!".
                Assert.Equal("OK!\n", File.ReadAllText(Path.Combine(root, "I", "TMP", "SP.CSV")));
            }
            finally { socat.Kill(); }
        }
    }

    [Fact]
    public void send_reaches_the_window_of_that_number()
    {
        // The settings file lies in I/BIN, so the root is three levels up from it.
        string settings = WindowTests.settings_s(), root = Path.Combine(settings, "..", "..", "..");
        File.WriteAllText(Path.Combine(root, "RCV.TXT"), "DATA=NO{2}\n=WRITE_OPEN{OUT,R.CSV,OT,U,UTF-8};\n"
            + "=WRITE{OUT,_WINDOW,_RECEIVE_SW,_RECEIVE,_RECEIVE_JOB,_RECEIVE_SYSTEM};\n=WRITE_CLOSE{OUT};\nFORM=    @@\nBEGIN\n=RECEIVE{};\n");
        int rc = 0;
        // The receiver is started first, so its window number exists for the sender's SEND.
        ii_z_mt_l r_n = ii_main_l.start_n(new[] { "M", settings, Path.Combine(root, "RCV.TXT") }, ref rc);
        Assert.NotNull(r_n);
        r_n.sc_n.Show();
        // ?_WINDOW? in the text becomes the sender's own window number, as the expected row shows.
        File.WriteAllText(Path.Combine(root, "SND.TXT"), "DATA=NO{2}\nFORM=    @@\nBEGIN\n=SEND{" + r_n.window_s + "}{}{hello from ?_WINDOW?};\n");
        ii_z_mt_l s_n = ii_main_l.start_n(new[] { "M", settings, Path.Combine(root, "SND.TXT") }, ref rc);
        try
        {
            Assert.NotNull(s_n);
            Assert.True(s_n.z_n.SW_ABORT != s_n.sw_err, s_n.z_n.err_s);
            Assert.NotEqual(r_n.window_s, s_n.window_s);
            // The check polls up to 5 seconds and pumps window messages, so that the receiver's
            // window can take the message in this process.
            for (int i = 0; i < 50 && "1" != r_n.z_n.receive_sw_s; i++) { Application.DoEvents(); Thread.Sleep(100); }
            WindowTests.type_v(r_n, "");
            // The fields are the window, the receive switch 1, the text, the sending job SND and
            // the system II.
            Assert.Equal(r_n.window_s + ",1,hello from " + s_n.window_s + ",SND,II\n", File.ReadAllText(Path.Combine(root, "I", "TMP", "R.CSV")));
        }
        finally
        {
            WindowTests.close_v(r_n);
            if (null != s_n) WindowTests.close_v(s_n);
        }
    }

    [Fact]
    public void bat_server_runs_its_batch_with_the_parameters_and_a_failed_one_gives_its_rc()
    {
        string root = BatchTests.make_root(null), err, bat = Path.Combine(root, "I", "BIN", "JOB.SH");
        // The script writes its arguments into its working directory and exits with its fifth
        // argument, or 0 without one.
        File.WriteAllText(bat, "#!/bin/sh\necho \"$@\" > BAT.OUT\nexit ${5:-0}\n");
        Process.Start("chmod", "+x " + bat).WaitForExit();
        Assert.True(0 == BatchTests.job_i(root, "=BAT_SERVER{" + bat + "}{one two};\n", out err), err);
        // BAT.OUT lands in I/TMP, and the mode and settings name come before the given parameters.
        Assert.Equal("T LOCALHOST_II.I one two\n", File.ReadAllText(Path.Combine(root, "I", "TMP", "BAT.OUT")));
        // The fifth argument is 9, so rc 9 is caught under IF_ERROR_ and the job itself still ends
        // with 0.
        Assert.True(0 == BatchTests.job_i(root, "=IF_ERROR_BAT_SERVER{" + bat + "}{one two 9}SET{WCE=_ERROR};\n"
            + "=WRITE_OPEN{OUT,E.CSV,OT,U,UTF-8};\n=WRITE{OUT,WCE};\n=WRITE_CLOSE{OUT};\n", out err), err);
        Assert.Equal("BAT_SERVER rc=9\n", File.ReadAllText(Path.Combine(root, "I", "TMP", "E.CSV")));
    }

    [Fact]
    public void server_put_get_and_bat_go_through_the_file_server()
    {
        string root = BatchTests.make_root(null), err, folder = Root.temp_dir();
        File.WriteAllText(Path.Combine(folder, "B.SH"), "#!/bin/sh\necho \"$@\" > B.OUT\nexit 4\n");
        Process.Start("chmod", "+x " + Path.Combine(folder, "B.SH")).WaitForExit();
        using (Process server = Process.Start(new ProcessStartInfo("mono", "\"" + Path.Combine(Root.dir, "stubs", "file_server", "bin", "Debug", "net48", "file_server.exe")
                                                                   + "\" \"" + folder + "\"") { UseShellExecute = false, RedirectStandardOutput = true }))
        {
            try
            {
                // The first output line means the listener has started, so the job's connection is
                // not refused.
                server.StandardOutput.ReadLine();    // listening
                File.WriteAllText(Path.Combine(root, "I", "TMP", "X.TXT"), "line one\n");
                Assert.True(0 == BatchTests.job_i(root, "PROGRAM=NOT\nDATA=DUMMY{1}\nBEGIN\n=SERVER_PUT{X.TXT};\n=EXIT{0};\n", out err, "", "F"), err);
                // PUT stores the file under TMP in the server's folder.
                Assert.Equal("line one\n", File.ReadAllText(Path.Combine(folder, "TMP", "X.TXT")));
                File.Delete(Path.Combine(root, "I", "TMP", "X.TXT"));
                // GET runs before BAT. BAT's exit code 4 fails the job with 1, but the fetched
                // file is still there.
                Assert.Equal(1, BatchTests.job_i(root, "=SERVER_GET{X.TXT};\n=SERVER_BAT{B.SH}{a b};\n", out err));
                Assert.Equal("SERVER_BAT rc=4", err.Split('\n')[0]);
                Assert.Equal("line one\n", File.ReadAllText(Path.Combine(root, "I", "TMP", "X.TXT")));
                // B.OUT is in the server's folder, because the batch runs with that folder as its
                // working directory.
                Assert.Equal("a b\n", File.ReadAllText(Path.Combine(folder, "B.OUT")));
            }
            finally { server.Kill(); }
        }
    }

    [Fact]
    public void ichart_passes_the_files_it_exported()
    {
        string settings = WindowTests.settings_s(), root = Path.GetFullPath(Path.Combine(settings, "..", "..", "..")), err;
        foreach (string name in new[] { "ICHARTU4.EXE", "IPRINTU4.EXE" })
            File.Copy(Path.Combine(Root.dir, "stubs", "chart_print", "bin", "Debug", "net48", "chart_print.exe"), Path.Combine(root, "I", "BIN", name));
        // The random name keeps rows of parallel or earlier runs apart in the shared chart table.
        string chart = "T" + Guid.NewGuid().ToString("N").Substring(0, 8).ToUpper();
        WindowTests.rows_s(settings, "INSERT INTO ZZZZZZ_CHART_TABLE(SYSTEM_CHART,SYSTEM_CHART_NO,SYSTEM_CHART_KEY2,SYSTEM_CHART_DATA1) VALUES('" + chart + "',1,'CHART_TYPE','LINE')");
        try
        {
            Assert.True(0 == BatchTests.job_i(root, "PROGRAM=NOT\nDATA=DUMMY{1}\nBEGIN\n=ICHART{" + chart + ",,A,SELECT 1,10 ;SELECT 2,20 ;};\n=EXIT{0};\n", out err, "", "F"), err);
            string report = Path.Combine(root, "I", "TMP", "ICHART_REPORT.TXT");
            // The report comes from another process, so the check polls up to 10 seconds for it.
            for (int i = 0; i < 100 && !File.Exists(report); i++) Thread.Sleep(100);
            string[] line_sx = File.ReadAllLines(report);
            Assert.Equal(new[] { "ICHART", "  CHART_TYPE=LINE", "  1\t10", "  2\t20" }, line_sx.Where(l => !l.StartsWith("file ")).ToArray());
            Assert.Equal(3, line_sx.Count(l => l.StartsWith("file " + Path.Combine(root, "I", "TMP", "JOB"))));
        }
        finally
        {
            WindowTests.rows_s(settings, "DELETE FROM ZZZZZZ_CHART_TABLE WHERE SYSTEM_CHART='" + chart + "'");
        }
    }
    // A web server of one connection at a time: answers each request with the page and keeps what the clients sent.
    static string http_listen_s(TcpListener l, int requests_i, byte[] page_bx)
    {
        // The header lines are read up to the empty line, and then exactly Content-Length
        // characters of body. ASCII is enough because the request bodies sent here are ASCII. Each
        // answer closes the connection.
        string all_s = "";
        for (int n = 0; n < requests_i; n++)
            using (TcpClient c = l.AcceptTcpClient())
            using (NetworkStream s = c.GetStream())
            {
                StreamReader r = new StreamReader(s, Encoding.ASCII);
                int length = 0;
                for (string line; !string.IsNullOrEmpty(line = r.ReadLine()); all_s += line + "\n")
                    if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) length = int.Parse(line.Substring(15));
                char[] body = new char[length];
                for (int i = 0; i < length; ) i += r.Read(body, i, length - i);
                all_s += new string(body) + "\n";
                byte[] head_bx = Encoding.ASCII.GetBytes("HTTP/1.0 200 OK\r\nContent-Length: " + page_bx.Length + "\r\nConnection: close\r\n\r\n");
                s.Write(head_bx, 0, head_bx.Length);
                s.Write(page_bx, 0, page_bx.Length);
            }
        return all_s;
    }

    [Fact]
    public void url_saves_the_page_as_it_came_and_url_post_sends_its_parameters()
    {
        // The page holds a NUL, 0xff 0xfe and CR LF; equal bytes in the saved files mean no text
        // decoding took place.
        byte[] page_bx = { (byte)'<', (byte)'p', (byte)'>', 0, 0xff, 0xfe, 13, 10, (byte)'x' };
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        string url = "http://127.0.0.1:" + ((IPEndPoint)l.LocalEndpoint).Port + "/items/list";
        Task<string> requests = Task.Run(() => http_listen_s(l, 2, page_bx));
        string root = BatchTests.make_root(null), err;
        Assert.True(0 == BatchTests.job_i(root, "=URL{P.HTML,," + url + "};\n=URL_POST{Q.HTML,,code=A1&name=Bolt," + url + "};\n", out err), err);
        Assert.True(requests.Wait(10000));
        l.Stop();
        Assert.Equal(page_bx, File.ReadAllBytes(Path.Combine(root, "I", "TMP", "P.HTML")));
        Assert.Equal(page_bx, File.ReadAllBytes(Path.Combine(root, "I", "TMP", "Q.HTML")));
        Assert.StartsWith("GET /items/list HTTP/1.", requests.Result);
        Assert.Contains("\nPOST /items/list HTTP/1.", requests.Result);
        // The second request is the POST, so its body ends the log.
        Assert.EndsWith("\ncode=A1&name=Bolt\n", requests.Result);

        // The listener has been stopped, so the request fails and no file may be created.
        Assert.Equal(1, BatchTests.job_i(root, "=URL{R.HTML,," + url + "};\n", out err));
        Assert.StartsWith("GetResponse():", err.Split('\n')[0]);
        Assert.False(File.Exists(Path.Combine(root, "I", "TMP", "R.HTML")));
    }

    // An F job: EXE_I starts a J job of its own (a menu row of security X, so no login) with the parameters, EXE_WAIT's
    // program writes its file a second later, and COMMAND's failure comes under IF_ERROR_.
    [Fact]
    public void exe_i_starts_the_job_exe_wait_waits_and_a_failed_command_gives_its_error()
    {
        string settings = WindowTests.settings_s(), root = Path.GetFullPath(Path.Combine(settings, "..", "..", "..")), err;
        // The random letters keep the job name and its four-character menu key apart between runs.
        string job = "X" + Guid.NewGuid().ToString("N").Substring(0, 3).ToUpper() + "010000";
        File.WriteAllText(Path.Combine(root, "I", "BIN", job + ".TXT"), "PROGRAM=NOT\nDATA=DUMMY{1}\nBEGIN\n=WRITE_OPEN{OUT,X.CSV,OT,U,UTF-8};\n"
            + "=WRITE{OUT,_JOB,_EXE_PARAMETER1,_EXE_PARAMETER2,_REAL_TEST};\n=WRITE_CLOSE{OUT};\n=EXIT{0};\n");
        // The one-second sleep means READ_OPEN right after finds W.CSV only if EXE_WAIT really
        // waited.
        File.WriteAllText(Path.Combine(root, "W.SH"), "sleep 1\necho \"$@\" > " + Path.Combine(root, "I", "TMP", "W.CSV") + "\n");
        WindowTests.rows_s(settings, "INSERT INTO ZZZZZZ_I_MENU_TABLE(SYSTEM_LANG,SYSTEM_MENU0,SYSTEM_MENU1,SYSTEM_MENU2,SYSTEM_MENU3,SYSTEM_MENU,SYSTEM_SECURITY) "
            + "VALUES('EN','" + job.Substring(0, 4) + "','01','00','00','Exe test','X')");
        try
        {
            Assert.True(0 == BatchTests.job_i(root, "PROGRAM=NOT\nDATA=DUMMY{1}\nBEGIN\n=EXE_I{" + job + "}{one two};\n=EXE_WAIT{/bin/sh}{" + root + "/W.SH a b};\n"
                + "=READ_OPEN{IN,W.CSV,UTF-8};\n=READ_NEXT{IN,WCW};\n=READ_CLOSE{IN};\n=IF_ERROR_COMMAND{exit 3}SET{WCE=_ERROR};\n"
                + "=WRITE_OPEN{OUT,E.CSV,OT,U,UTF-8};\n=WRITE{OUT,WCW,WCE};\n=WRITE_CLOSE{OUT};\n=EXIT{0};\n", out err, "", "F"), err);
            Assert.Equal("a b,error (command{exit 3})\n", File.ReadAllText(Path.Combine(root, "I", "TMP", "E.CSV")));
            string x = Path.Combine(root, "I", "TMP", "X.CSV");
            // X.CSV is written by the separately started job, so the check polls up to 10 seconds
            // until a whole line is there.
            for (int i = 0; i < 100 && !(File.Exists(x) && File.ReadAllText(x).EndsWith("\n")); i++) Thread.Sleep(100);
            Assert.Equal(job + ",one,two,REAL\n", File.ReadAllText(x));
        }
        finally
        {
            WindowTests.rows_s(settings, "DELETE FROM ZZZZZZ_I_MENU_TABLE WHERE SYSTEM_MENU0='" + job.Substring(0, 4) + "'");
        }
    }
}
