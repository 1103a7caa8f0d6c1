/*
 * Wraps one System.IO.Ports.SerialPort behind open, write, read and close calls that report
 * failures through z_n.err_s instead of throwing. open_b parses a comma-separated settings string
 * into port name, baud rate, parity, data bits and stop bits, then opens the port. write_b and
 * read need an open port first. Any I/O exception closes the port, so open_b can be called again.
 * read leaves its text in data_s.
 */
using System;
using System.IO.Ports;

public class ii_serialport_l {
#region 変数

    private ii_z_l z_n;
    /// <summary>
    /// Null means closed; open_b refuses to run while this is set, and close_v resets it.
    /// </summary>
    private System.IO.Ports.SerialPort SerialPort_n = null;
    public string file_s = "";
    public string data_s = "";

    #endregion 
    public ii_serialport_l(ii_z_l z_ni)
    {
        z_n = z_ni;
    }
    public bool write_b(string data_si)
    {
        if(SerialPort_n == null)
        {
            z_n.err_s = "not open serialport";
            return false;
        }
        try
        {
            SerialPort_n.Write(data_si);
        }
        catch(System.Exception s)
        {
            z_n.err_s = s.Message;
            this.close_v();
            return false;
        }
        return true;
    }
    /// <summary>
    /// Returns 0 on success and 5 on failure, unlike the bool results elsewhere; on failure data_s
    /// keeps its previous value.
    /// </summary>
    public int read(int i_ii)
    {
        if(SerialPort_n == null)
        {
            z_n.err_s = "not open serialport";
            return 5;
        }
        try
        {
            char[]  buffers_c = new char[i_ii];
            int read_cnt_i = SerialPort_n.Read(buffers_c,0,i_ii);
            // Read may return fewer than i_ii characters, so only read_cnt_i of them go into
            // data_s.
            data_s = new string(buffers_c,0,read_cnt_i);
        }
        catch(System.Exception s)
        {
            z_n.err_s = s.Message;
            this.close_v();
            return 5;
        }
        return 0;
    }
    public bool open_b(string s1_si,string s2_si)
    {
        if(SerialPort_n != null)
        {
            z_n.err_s = "alread open serialport";
            return false;
        }
        // Example: "COM3,19200,even" gives file_s "COM3", 19200 baud and even parity, with the
        // defaults of 8 data bits and one stop bit.
        string[] s1_sx = z_n.split_sx(s1_si,',');
        file_s = s1_sx[0];
        int i_i = 9600;
        if(1 < z_n.count(s1_sx))
        {
            i_i = z_n.to_int(s1_sx[1],'-',0,1);
            // When z_n.return_b is false, open_b returns false before any port object is created.
            if(z_n.return_b == false)
            {
                return false;
            }
        }
        Parity parity_e;
        switch(2 < z_n.count(s1_sx) ? z_n.upper_s(s1_sx[2]) : "NONE")
        {
        case "EVEN":
            parity_e = Parity.Even;
            break;
        case "MARK":
            parity_e = Parity.Mark;
            break;
        case "NONE":
            parity_e = Parity.None;
            break;
        case "ODD":
            parity_e = Parity.Odd;
            break;
        case "SPACE":
            parity_e = Parity.Space;
            break;
        default:
            z_n.err_s = "(Parity=" + s1_sx[2] + ")(EVEN,MARK,NONE,ODD,SPACE) error";
            return false;
        }
        int bits_i = 8;
        if(3 < z_n.count(s1_sx))
        {
            bits_i = z_n.to_int(s1_sx[3],'-',0,1);
            if(z_n.return_b == false)
            {
                return false;
            }
        }
        StopBits stop_bits_e;
        switch(4 < z_n.count(s1_sx) ? z_n.upper_s(s1_sx[4]) : "ONE")
        {
        case "NONE":
            stop_bits_e = StopBits.None;
            break;
        case "ONE":
            stop_bits_e = StopBits.One;
            break;
        case "ONEPOINTFIVE":
            stop_bits_e = StopBits.OnePointFive;
            break;
        case "TWO":
            stop_bits_e = StopBits.Two;
            break;
        default:
            z_n.err_s = "(StopBits=" + s1_sx[4] + ")(NONE,ONE,ONEPOINTFIVE,TWO) Error";
            return false;
        }
        try
        {
            SerialPort_n = new System.IO.Ports.SerialPort(file_s,i_i,parity_e,bits_i,stop_bits_e);
            // Passing "/" as s2_si keeps the port's default encoding; any other value goes to
            // z_n.encoding_n.
            if(z_n.equal_b(s2_si,"/") == false)
            {
                SerialPort_n.Encoding = z_n.encoding_n(s2_si);
            }
            SerialPort_n.Open();
            // DTR and RTS are raised only after Open succeeds.
            SerialPort_n.DtrEnable = true;
            SerialPort_n.RtsEnable = true;
        }
        catch(System.Exception e)
        {
            z_n.err_s = e.Message;
            // Clears any partly built port so that a later open_b is not refused.
            this.close_v();
            return false;
        }
        return true;
    }
    /// <summary>
    /// Works on an already closed port; exceptions from Close or Dispose are ignored, and the field
    /// is nulled either way.
    /// </summary>
    public void close_v()
    {
        try
        {
            if(SerialPort_n != null)
            {
                SerialPort_n.Close();
                SerialPort_n.Dispose();
            }
        }
        catch(System.Exception)
        {
        }
        SerialPort_n = null;
    }
}
