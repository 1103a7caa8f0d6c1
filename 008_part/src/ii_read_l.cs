/*
 * Line reader over one file. open_b opens it shared for read/write with a chosen encoding,
 * ReadNextLine fills read_data_s and returns 0 for a line, 1 at end or 5 on error, and
 * read_close_v releases both streams so the object can be opened again.
 */
using System;
using System.IO;
using System.Text;

public class ii_read_l {

	private CommandContext read_z_n;
	
	private FileStream FileStream_n = null;
	private StreamReader StreamReader_n = null;
	public String read_file_s = "";
	public String read_data_s = "";
	public String read_name_s = "";

	public ii_read_l( CommandContext z_ni ) {
		read_z_n  = z_ni;
	}

	/// <summary>
	/// Lines made of the single 0x1A character are skipped; at end read_data_s becomes "" and 1 is
	/// returned, and an exception closes the file.
	/// </summary>
	public int ReadNextLine() {
		if ( FileStream_n == null) {
			read_z_n.err_s = "not open read";
			return 5;
		}
		try {
			for( ; ; ) {
				read_data_s = StreamReader_n.ReadLine();
				if ( read_data_s == null) {
					read_data_s = "";
					return 1;
				}
				if (read_z_n.length(read_data_s) == 1 && read_z_n.get_c(read_data_s,0) == 26) {
		            // 1バイトのファイルの末尾を削る。(0x1Aの文字)
					;
				} else {
					break;
				}
			}
		} catch( Exception e ) {
			read_z_n.err_s = read_z_n.message_s( e );
			read_close_v();
			return 5;
		}
		return 0;
	}

	public bool open_b( String file_si,String encoding_si ) {
		// Opening again without read_close_v fails.
		if ( FileStream_n != null) {
			read_z_n.err_s = "already open read";
			return false;
		}
		read_file_s = file_si;
		try {
			// The encoding is looked up first, so an unknown name fails even when the default
			// reader would be used.
			Encoding encoding = read_z_n.encoding_n( encoding_si );
			if ( encoding == null) {
				read_z_n.err_s = "Bad Encoding(" + encoding_si + ")";
				return false;
			}
			FileStream_n = System.IO.File.Open( read_file_s,System.IO.FileMode.Open,System.IO.FileAccess.Read,System.IO.FileShare.ReadWrite );
			// An empty encoding, or "/" when os_c is not 'W', uses the StreamReader default.
			if ( read_z_n.equal_b( encoding_si,"" ) || ( read_z_n.equal_b( encoding_si,"/" ) && ! read_z_n.equal_b( read_z_n.os_c,'W' ) ) ) {
				StreamReader_n = new StreamReader( FileStream_n );                 // デフォルトで UTF8Encoding(BOMなし)
			} else {
				StreamReader_n = new StreamReader( FileStream_n, encoding );
			}
		} catch( Exception e ) {
			read_z_n.err_s = read_z_n.message_s( e );
			read_close_v();
			return false;
		}
		return true;
	}

	/// <summary>
	/// Each close has its own try so a failure in one still lets the other run; nulling both fields
	/// lets open_b succeed again.
	/// </summary>
	public void read_close_v() {
		try {
			if ( StreamReader_n != null) {
				StreamReader_n.Close();
			}
		} catch( Exception ) {
		}
		try {
			if ( FileStream_n != null) {
				FileStream_n.Close();
			}
		} catch( Exception ) {
		}
		StreamReader_n = null;
		FileStream_n       = null;
	}
}  // ii_readl
