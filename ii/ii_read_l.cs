/*
 * Reads a file one line at a time. open_b opens the file for shared reading with a chosen
 * encoding, and read returns one line per call. read gives 0 with the line in read_data_s, 1 at
 * end of file with read_data_s empty, and 5 when not open or on error. read_close_v releases both
 * streams, so open_b can be used again afterwards.
 */
using System;
using System.IO;
using System.Text;

public class ii_read_l {
    ii_z_l read_z_n = null;

    FileStream   FileStream_n   = null;
    StreamReader StreamReader_n = null;

    public string read_file_s  = "";
    public string read_data_s  = "";
    public string read_name_s  = "";
    public ii_read_l(ii_z_l z_ni) {
        read_z_n       = z_ni;
    }

    public int read() {
        if (null == FileStream_n) {
            read_z_n.err_s = "not open read";
            return 5;
        }
        try {
            while (true) {
                read_data_s = StreamReader_n.ReadLine();
                if (null == read_data_s) {
                    read_data_s = "";
                    return 1;
                }
                // A line made only of character 26 (Ctrl-Z) is skipped and the next line is read.
                if (1 == read_z_n.length(read_data_s) && 26 == read_z_n.get_c(read_data_s,0)) {
                } else {
                    break;
                }
            }
        } catch(Exception ee) {
            read_z_n.err_s = read_z_n.message_s(ee);
            // After a read error the file is closed, so later reads return 5 until it is reopened.
            read_close_v();
            return 5;
        }

        return 0;
    }

    public bool open_b(string file_si,string encoding_si) {
        System.Text.Encoding encoding = null;
        if (null != FileStream_n) {
            read_z_n.err_s = "already open read";
            return false;
        }
        read_file_s = file_si;
        try {
            encoding = read_z_n.encoding_n(encoding_si);
            // The encoding is resolved even for "" or "/", and a null result fails before the file
            // is touched.
            if (null == encoding) {
                read_z_n.err_s = "Bad Encoding("+encoding_si+")";
                return false;
            }
            // FileShare.ReadWrite lets other processes keep the file open for writing while it is
            // read.
            FileStream_n   = File.Open(read_file_s,FileMode.Open  ,FileAccess.Read,FileShare.ReadWrite);
            // An empty encoding, or "/" when os_c is not 'W', uses the StreamReader default of
            // UTF-8 with byte-order-mark detection.
            if (read_z_n.equal_b(encoding_si,"") || (read_z_n.equal_b(encoding_si,"/") && 'W' != read_z_n.os_c)) {
                StreamReader_n = new StreamReader(FileStream_n);
            } else {
                StreamReader_n = new StreamReader(FileStream_n,encoding);
            }
        } catch(Exception ee) {
            read_z_n.err_s = read_z_n.message_s(ee);
            read_close_v();
            return false;
        }
        return true;
    }
    public void read_close_v() {
        try {
            if (null != StreamReader_n) {StreamReader_n.Close();}
        } catch(Exception) {}
        try {
            if (null !=FileStream_n) {FileStream_n.Close();}
        } catch(Exception) {}
        StreamReader_n = null;
        FileStream_n   = null;
    }
}
