/*
 * Writes text records to one file at a time. open_b opens the file with a mode, encoding and line
 * ending, write_b adds a string plus that line ending, and write_close_v closes it. A failed open
 * or write closes the file and leaves the message in err_s, so later writes fail with "not open
 * write" until open_b succeeds again.
 */
using System;
using System.IO;
using System.Text;

/// <summary>
/// 単純なファイル出力を行うクラス
/// </summary>
public class ii_write_l {
  public ii_write_l(ii_z_l z_ni) {
    write_z_n = z_ni;
  }
  private readonly string
  UNIX_RECORD_END_S    = "\n";
  private readonly string
  WINDOWS_RECORD_END_S = "\r\n";
  private string record_end_s;
  private ii_z_l write_z_n;

  /// <summary>
  /// 出力ファイル名
  /// </summary>
  public string write_file_s        = "";
  /// <summary>
  /// 出力ファイル名
  /// </summary>
  public string write_name_s        = "";
  private FileStream write_FileStream_n = null;
  private StreamWriter StreamWriter_n   = null;

  /// <summary>
  /// 文字列データをファイルへ書き出す
  /// </summary>
  /// <param name="data_si">書き出すデータ</param>
  /// <returns>true---Ｔ　false---エラー</returns>
  public bool write_b(string data_si) {
    if (null == write_FileStream_n) {
      write_z_n.err_s = "not open write";
      return false;
    }

    try {
      // Each call writes one record, ending with the line ending chosen in open_b.
      StreamWriter_n.Write(data_si+record_end_s);
    } catch(Exception ex) {
      write_z_n.err_s = write_z_n.message_s(ex);
      write_close_v();
      return false;
    }

    return true;
  }

  /// <summary>
  /// 出力ファイルを開く
  /// </summary>
  /// <param name="file_si">出力ファイル名</param>
  /// <param name="append_si">ADD---追加　OT---上書き</param>
  /// <param name="encoding_si">エンコーディング</param>
  /// <returns></returns>
  public bool open_b(string file_si,string append_si,string encoding_si) {
    // The encoding may carry a line-ending option after a comma. "UTF-8,U" uses "\n", and
    // "UTF-8,W" or any other letter uses "\r\n". With no option, "\n" is used unless os_c is 'W'.
    string[] encoding_sx      = write_z_n.split_sx(encoding_si,',');
    string   hant1_record_end = "";
    if (1 < write_z_n.count(encoding_sx)) {
      encoding_si             = write_z_n.trim_s(encoding_sx[0]);
      hant1_record_end        = write_z_n.trim_s(write_z_n.upper_s(encoding_sx[1]));
    }

    if (null != write_FileStream_n) {
      write_z_n.err_s = "already open write";
      return false;
    }

    record_end_s      = 
    ((write_z_n.equal_b(hant1_record_end,"") && 'W' != write_z_n.os_c ||
      write_z_n.equal_b(hant1_record_end,"U"))? UNIX_RECORD_END_S:WINDOWS_RECORD_END_S);

    write_file_s      = file_si;
    Encoding enc_n    = write_z_n.encoding_n(encoding_si);
    if (null == enc_n) {
      write_z_n.err_s = "Bad Encoding("+encoding_si+")";
      return false;
    }

    try {
      // ADD appends, OT creates or overwrites, and any other mode uses CreateNew, which fails if
      // the file exists. Other processes may read the file while it is open.
      write_FileStream_n  = File.Open(write_file_s,(write_z_n.equal_b(append_si,"ADD")? FileMode.Append:(write_z_n.equal_b(append_si,"OT")? FileMode.Create:FileMode.CreateNew)),
                                                   FileAccess.Write,FileShare.Read);

      // An empty encoding, or "/" when os_c is not 'W', uses StreamWriter's default UTF-8 without
      // a byte order mark.
      if (write_z_n.equal_b(encoding_si,"") || write_z_n.equal_b(encoding_si,"/") && 'W' != write_z_n.os_c) StreamWriter_n = new StreamWriter(write_FileStream_n); 
      else                                                                                                  StreamWriter_n = new StreamWriter(write_FileStream_n,enc_n);
    } catch(Exception ex) {
      write_z_n.err_s = write_z_n.message_s(ex);
      write_close_v();
      return false;
    }

    return true;
  }

  /// <summary>
  /// 出力ファイルを閉じる
  /// </summary>
  public void write_close_v() {
    // Can be called when nothing is open. Close errors are ignored and both fields are cleared so
    // that open_b can open a new file.
    try { if (null != StreamWriter_n) StreamWriter_n.Close(); }
    catch(Exception) { }

    try { if (null != write_FileStream_n) write_FileStream_n.Close(); }
    catch(Exception) { }

    StreamWriter_n      = null;
    write_FileStream_n  = null;
  }
}
