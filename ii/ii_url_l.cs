/*
 * Downloads a URL into a file in the temporary directory and reports 0 for success and 1 for
 * failure. url picks the file name and checks that it stays inside that directory. It then sends a
 * GET or a form-encoded POST, through a proxy if one is given, and copies the response body to the
 * file in 2048-byte blocks. Before each step err_s is set to that step's name, so on failure it
 * reads as step, colon, exception message.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

/// <summary>
/// URL主処理クラス
/// </summary>
public class ii_url_l {
  /// <summary>
  /// URL主処理クラス初期処理
  /// </summary>
  public ii_url_l(ii_z_l z_ni,ii_z_mt_l z_mt_ni) {
    url_z_n    = z_ni;
    url_z_mt_n = z_mt_ni;
  }

  private ii_z_l  url_z_n;
  private ii_z_mt_l  url_z_mt_n;
/// <summary>
/// 指定したURLを取り出して、指定したファイルへ保管する
/// </summary>
/// <param name="file_si">ファイル名</param>
/// <param name="proxy_si">プロキシ</param>
/// <param name="url_si">URL先</param>
/// <param name="parameter_si">請求時パラメータ</param>
/// <param name="get_post_si">GET又はPOST</param>
/// <returns>URL機能からの応答　0正常　1異常 1異常の場合　SqlContext.err_sに理由をセットしている</returns>
 public int url(string file_si,string proxy_si,string url_si,string parameter_si,string get_post_si) {
   // With no file name, the last path segment of the URL is used, so ".../a/b.csv" gives "b.csv".
   // An empty segment or one holding a query, as in ".../a/" or ".../p?x=1", gives INDEX.HTML.
   if (url_z_n.equal_b(file_si,"")) {
     string file2_s   =
     url_z_n.substring_s(url_si,url_z_n.last_index(url_si,"/")+1);
     file_si          = (!url_z_n.equal_b(file2_s,"") && -1 == url_z_n.index(file2_s,'?'))? file2_s:"INDEX.HTML";
   }

   url_z_mt_n.program_n.url_s = file_si;
   string tmp_path_s        = url_z_n.get_tmp_path_s(url_z_n.dir_s);
   string output_tmp_file_s = tmp_path_s+file_si;

   url_rc                   = 0;
   // Names that resolve outside the temporary directory, such as ones containing "..", are
   // rejected before any request is made.
   if (!inside_b(tmp_path_s,output_tmp_file_s)) {
     url_z_n.err_s = "bad file name("+file_si+")";
     url_rc        = 1;
     return url_rc;
   }

   byte[] BUF = new byte[2048];

   try {
                            url_z_n.err_s = "WebRequest.Create("+url_si+")";
                            HttpWebRequest hint1_req_n    = (HttpWebRequest)WebRequest.Create(url_si);

     if (!url_z_n.equal_b(proxy_si,"")) {
                              url_z_n.err_s = "WebProxy("+proxy_si+")"; 
                              // The second argument makes local addresses bypass the proxy.
                              WebProxy pw_n               = new WebProxy(proxy_si,true);   
                              hint1_req_n.Proxy           = pw_n;
     }

     if (url_z_n.equal_b(get_post_si,"POST")) {
       hint1_req_n.Method         = "POST";
       hint1_req_n.ContentType    = "application/x-www-form-urlencoded";

       // The parameter string is sent as the UTF-8 body exactly as given, so it must already be
       // form-encoded.
       Byte[] hint1_req_param_bsx = Encoding.UTF8.GetBytes(parameter_si);
       hint1_req_n.ContentLength  = hint1_req_param_bsx.Length;

       Stream hint1_stream        = hint1_req_n.GetRequestStream();
       hint1_stream.Write(hint1_req_param_bsx,0,hint1_req_param_bsx.Length);

       hint1_stream.Close();
     }

                            url_z_n.err_s = "GetResponse()";
    HttpWebResponse res            = (HttpWebResponse)hint1_req_n.GetResponse();

                            url_z_n.err_s = "GetResponseStream()";
    Stream stream                  = res.GetResponseStream();

                            url_z_n.err_s = "FileStream("+output_tmp_file_s+")"; 
    // FileMode.Create replaces an existing file of the same name.
    FileStream output_n            = new FileStream(output_tmp_file_s,FileMode.Create);

                            url_z_n.err_s = "Read & Write"; 
    while (true) {
      int size   = stream.Read(BUF,0,2048);
      if (0 == size) break;

      output_n.Write(BUF,0,size);
    }

                            url_z_n.err_s = "Colse()"; 
    stream.Close();
    res.Close();
    output_n.Close();
   }
   catch(Exception ex) {
     url_z_n.err_s += ":"+url_z_n.message_s(ex);
     url_rc         = 1;
   }

   return url_rc;
 }
 /// <summary>
 /// Result of the last url call, which url also returns.
 /// </summary>
 private int url_rc = 0;

 /// <summary>
 /// GetFullPath resolves relative parts before comparing. A separator is added to the base so that
 /// a sibling such as "tmpx" does not pass as inside "tmp". The comparison ignores case, an empty
 /// base means the current directory, and an exception from an invalid path counts as outside.
 /// </summary>
 private bool inside_b(string base_si,string path_si) {
   try {
     string base_s = Path.GetFullPath(string.IsNullOrEmpty(base_si)? ".":base_si);
     if (!base_s.EndsWith(Path.DirectorySeparatorChar.ToString())) base_s += Path.DirectorySeparatorChar;
     string full_s = Path.GetFullPath(path_si);
     return full_s.StartsWith(base_s,StringComparison.OrdinalIgnoreCase);
   }
   catch(Exception) {
     return false;
   }
 }
}
