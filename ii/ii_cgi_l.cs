// CGI page output: the HEAD{}, BODY{} and BODY_FORM{} texts go to standard output (UTF-8) behind one HTTP header; the form posts to
// the script of job _JOB_CGI: the address the web server named (SCRIPT_NAME, _CGI_INFO) with that job in place of this one.
using System;
using System.IO;
using System.Text;

public class ii_cgi_l {
    bool sw_head_b = false;    // the HTTP header is out
    bool sw_body_b = false;    // <body> is out
    Stream out_n = null;
    ii_z_l z_n;

    public ii_cgi_l(ii_z_l z_ni) { z_n = z_ni; }

    /// <summary>
    /// Writes a text of the page (HEAD{}, BODY{}) and a new line; the HTTP header goes first.
    /// </summary>
    public void console_write_v(string s_si) {
        head_v();
        write_v((null != s_si ? s_si : "") + "\n");
    }

    /// <summary>
    /// Starts the body of the page, once.
    /// </summary>
    public void body_v() {
        head_v();
        if (sw_body_b) return;
        sw_body_b = true;
        write_v("<body>\n");
    }

    /// <summary>
    /// BODY_FORM{text}: a form around the text (its _INPUT fields), posted to the script of _JOB_CGI.
    /// </summary>
    public void form_v(string s_si) {
        body_v();
        string action_s = z_n.cgi_info_begin_s + z_n.job_cgi_s + z_n.cgi_info_end_s;
        write_v("<form method=\"post\" action=\"" + action_s.Replace("&", "&amp;").Replace("\"", "&quot;") + "\">\n"
              + (null != s_si ? s_si : "") + "\n</form>\n");
    }

    void head_v() {
        if (sw_head_b) return;
        sw_head_b = true;
        write_v("Content-Type: text/html; charset=utf-8\r\n\r\n");
    }

    void write_v(string s_si) {
        if (null == out_n) out_n = Console.OpenStandardOutput();
        byte[] bx = Encoding.UTF8.GetBytes(s_si);
        out_n.Write(bx, 0, bx.Length);
        out_n.Flush();
    }
}
