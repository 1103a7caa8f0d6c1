// Jobs that talk to other programs and devices, run with ii.exe as a user runs them: SMTP to a small mail
// listener inside the test, and the serial port on one end of a socat pty pair with the device stand-in
// stubs/pty_modem.c preloaded.
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Xunit;

public class DeviceTests
{
    // A mail server of one connection at a time: answers the SMTP dialogue and keeps what the clients sent.
    static string smtp_listen_s(TcpListener l, int mails_i)
    {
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
        Task<string> mails = Task.Run(() => smtp_listen_s(l, 2));
        string root = BatchTests.make_root(null), err;
        Assert.True(0 == BatchTests.job_i(root, "=SMTP{127.0.0.1}{" + port + "}{ann@example.test;bob@example.test}{job@example.test}{Report}{Two lines};\n", out err, "TEST"), err);
        Assert.True(mails.Wait(10000));
        l.Stop();
        Assert.Contains("RCPT TO:<ann@example.test>", mails.Result);
        Assert.Contains("RCPT TO:<bob@example.test>", mails.Result);
        Assert.Contains("Subject: *(TEST)*Report", mails.Result);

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
                for (int i = 0; i < 50 && !(File.Exists(a) && File.Exists(b)); i++) Thread.Sleep(100);
                File.WriteAllText(Path.Combine(root, "JOB.TXT"), "WORK=ANSWER{20}\n=IF_ERROR_SERIALPORT1_OPEN{" + root + "/NOPE,9600}{UTF-8}NOP{};\n"
                    + "=SET{WCLINE='hello'+_NEW_LINE};\n=SERIALPORT1_OPEN{" + a + ",9600}{UTF-8};\n=SERIALPORT1_WRITE{WCLINE};\n=SERIALPORT1_READ{ANSWER,3};\n=SERIALPORT1_CLOSE{};\n"
                    + "=WRITE_OPEN{OUT,SP.CSV,OT,U,UTF-8};\n=WRITE{OUT,ANSWER};\n=WRITE_CLOSE{OUT};\n");
                var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Root.dir, "ii", "bin", "Debug", "net48", "ii.exe") + "\" T \""
                    + Path.Combine(root, "I", "BIN", "LOCALHOST_II.I") + "\" \"" + Path.Combine(root, "JOB.TXT") + "\"") { UseShellExecute = false, RedirectStandardError = true };
                psi.EnvironmentVariables["LD_PRELOAD"] = Path.Combine(Root.dir, "stubs", "bin", "Debug", "net48", "pty_modem.so");
                using (FileStream peer = new FileStream(b, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    Process ii = Process.Start(psi);
                    Task<string> err_t = ii.StandardError.ReadToEndAsync();
                    StreamReader r = new StreamReader(peer);
                    Task<string> line_t = Task.Run(() => r.ReadLine());
                    Assert.True(line_t.Wait(10000), "nothing came from the job");
                    Assert.Equal("hello", line_t.Result);
                    using (FileStream w = new FileStream(b, FileMode.Open, FileAccess.Write, FileShare.ReadWrite)) w.Write(new byte[] { (byte)'O', (byte)'K', (byte)'!' }, 0, 3);
                    Assert.True(ii.WaitForExit(10000));
                    Assert.True(0 == ii.ExitCode, err_t.Result);
                }
                Assert.Equal("OK!\n", File.ReadAllText(Path.Combine(root, "I", "TMP", "SP.CSV")));
            }
            finally { socat.Kill(); }
        }
    }
}
