// The CGI page as a web server runs it: ii.exe with the CGI environment (and a POST's body on standard input)
// on the example job examples/I/BIN/CGI0010000.TXT, whose menu row the login checks.
using System.Diagnostics;
using System.IO;
using Xunit;

public class CgiTests
{
    /// <summary>
    /// Starts the CGI job with the given query string and an optional POST body, then returns
    /// standard output after asserting exit code 0, with the page as the failure message.
    /// </summary>
    static string page_s(string settings, string query_s, string post_s)
    {
        var psi = new ProcessStartInfo("mono", "\"" + Path.Combine(Root.dir, "ii", "bin", "Debug", "net48", "ii.exe") + "\" T \"" + settings + "\" \""
            + Path.Combine(Root.dir, "examples", "I", "BIN", "CGI0010000.TXT") + "\"") { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
        psi.EnvironmentVariables["GATEWAY_INTERFACE"] = "CGI/1.1";
        psi.EnvironmentVariables["REQUEST_METHOD"] = null == post_s ? "GET" : "POST";
        psi.EnvironmentVariables["QUERY_STRING"] = query_s;
        // Length counts characters, which equals the byte count only for ASCII bodies like the
        // ones these tests send.
        psi.EnvironmentVariables["CONTENT_LENGTH"] = null == post_s ? "" : "" + post_s.Length;
        psi.EnvironmentVariables["SCRIPT_NAME"] = "/cgi-bin/CGI0010000.cgi";
        using (Process p = Process.Start(psi))
        {
            p.StandardInput.Write(post_s ?? "");
            // Closing standard input gives the child end-of-input after the body.
            p.StandardInput.Close();
            string page = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            Assert.True(0 == p.ExitCode, page);
            return page;
        }
    }

    [Fact]
    public void the_login_form_shows_the_values_and_only_a_right_password_shows_the_body()
    {
        string root = BatchTests.make_root(null), settings = Path.Combine(root, "I", "BIN", "LOCALHOST_II.I");
        File.WriteAllText(Path.Combine(root, "NOP.TXT"), "*\n");
        string person = WindowTests.person_s(settings, "WEB PW");
        try
        {
            // A%2001 decodes to "A 01", which the form must show as the code value.
            string page = page_s(settings, "code=A%2001&person=" + person, null);
            Assert.StartsWith("Content-Type: text/html; charset=utf-8\r\n\r\n", page);
            Assert.Contains("<form method=\"post\" action=\"/cgi-bin/CGI0010000.cgi\">", page);
            Assert.Contains("name=\"code\" value=\"A 01\"", page);
            // No paragraph means the body past the login was not shown.
            Assert.DoesNotContain("<p>", page);

            // In the form body + decodes to a space, so web+pw matches the person's "WEB PW" only
            // if the check ignores case.
            page = page_s(settings, "", "person=" + person + "&password=web+pw&code=B2");
            Assert.Contains("<p>welcome, " + person + ". code: B2</p>", page);
            Assert.Contains("<p>job CGI0010000 at /cgi-bin/CGI0010000.cgi</p>", page);

            page = page_s(settings, "", "person=" + person + "&password=other&code=B2");
            Assert.Contains("name=\"code\" value=\"B2\"", page);
            Assert.DoesNotContain("<p>", page);

            // Five wrong passwords lock the person: the right one is refused after them.
            for (int i = 1; i < 5; i++) page_s(settings, "", "person=" + person + "&password=other");
            Assert.Equal("[5]", WindowTests.rows_s(settings, "SELECT SYSTEM_ERROR_COUNT FROM ZZZZZZ_I_SECURITY_TABLE WHERE SYSTEM_PERSON='" + person + "'"));
            Assert.DoesNotContain("<p>", page_s(settings, "", "person=" + person + "&password=web+pw&code=B2"));
        }
        finally
        {
            WindowTests.rows_s(settings, "DELETE FROM ZZZZZZ_I_SECURITY_TABLE WHERE SYSTEM_PERSON='" + person + "'");
        }
    }
}
