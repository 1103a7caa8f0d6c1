/*
 * Reads a text file line by line, reporting errors through err_s on the shared context. open_b
 * opens the file, ReadLine fetches each line into read_data_s, and read_close_v releases it so the
 * same object can open another file.
 */
using System;

public class ii_read_l
{
private SqlContext read_z_n;

private System.IO.FileStream FileStream_n = null;
private System.IO.StreamReader StreamReader_n = null;

public string read_file_s = "";
public string read_data_s = "";
public string read_name_s = "";

public ii_read_l( SqlContext z_ni )
{
	read_z_n = z_ni;
}

/// <summary>
/// Returns 0 with a line in read_data_s, or 1 at end of file with read_data_s emptied. Returns 5
/// when nothing is open or after a read error, and a read error also closes the file. Lines made
/// only of character code 26 are skipped.
/// </summary>
public int ReadLine()
{
	if( null == FileStream_n ) {
		read_z_n.err_s = "not open read";
		return( 5 );
	}else {
		try {
			while( true ) {
				read_data_s = StreamReader_n.ReadLine();
				if( null == ( object )read_data_s ) {
					read_data_s = "";
					return( 1 );
				}
				if( 1 == read_z_n.length( read_data_s ) && 26 == read_z_n.get_c( read_data_s, 0 ) ) {
				}else break;
			}
		}catch( System.Exception e0_n ) {
			read_z_n.err_s = read_z_n.message_s( e0_n );
			read_close_v();
			return( 5 );
		}
	}
	return ( 0 );
}

/// <summary>
/// A second open without a close in between fails. Other processes may keep reading and writing the
/// file while it is open. The platform default encoding is used for an empty name, or for "/" when
/// os_c is not 'W'.
/// </summary>
public bool open_b( string file_si, string encoding_si )
{
	if( ! ( null == FileStream_n ) ) {
		read_z_n.err_s = "already open read";
		return( false );
	}
	read_file_s = file_si;
	try {
		System.Text.Encoding e_n = read_z_n.encoding_n( encoding_si );
		if( null == e_n ) {
			read_z_n.err_s = "Bad Encoding(" + encoding_si + ")";
			return( false );
		}
		FileStream_n = System.IO.File.Open( read_file_s, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite );
		if( read_z_n.equal_b( encoding_si, "" ) || ( read_z_n.equal_b( encoding_si, "/" ) && 'W' != read_z_n.os_c ) ) StreamReader_n = new System.IO.StreamReader( FileStream_n );
		else StreamReader_n = new System.IO.StreamReader( FileStream_n, e_n );
	}catch( System.Exception e0_n ) {
		read_z_n.err_s = read_z_n.message_s( e0_n );
		read_close_v();
		return( false );
	}
	return ( true );
}

/// <summary>
/// Errors while closing are ignored, and both references are cleared either way, so open_b can be
/// called again.
/// </summary>
public void read_close_v()
{
	try {
		if( ! ( null == StreamReader_n ) ) StreamReader_n.Close();
	}catch( System.Exception ) { }
	try {
		if( ! ( null == FileStream_n ) ) FileStream_n.Close();
	}catch( System.Exception ) { }
	StreamReader_n = null;
	FileStream_n = null;
}
}
