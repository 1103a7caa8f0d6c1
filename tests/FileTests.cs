using System.IO;
using System.Text;
using Xunit;

// Text files as the READ_OPEN/WRITE_OPEN commands use them: ii_write_l writes, ii_read_l reads back.
public class FileTests
{
    /// <summary>
    /// Plain text, Japanese (encoded differently by the two encodings), an empty line, and a comma
    /// and a tab, which must all pass through unchanged.
    /// </summary>
    static readonly string[] lines = { "first line", "日本語の行", "", "a,b\tc" };

    [Theory]
    [InlineData("UTF-8")]
    [InlineData("Shift_JIS")]
    public void written_lines_read_back_line_by_line(string encoding_s)
    {
        ii_z_l z_n = new ii_z_l();
        string file_s = Path.Combine(Root.temp_dir(), "data.txt");

        ii_write_l write_n = new ii_write_l(z_n);
        // OT overwrites the file. ",U" after the encoding asks for LF line ends, and ",W" gives
        // CRLF (see line_end_mode_and_append).
        Assert.True(write_n.open_b(file_s, "OT", encoding_s + ",U"), z_n.err_s);
        foreach (string s in lines) Assert.True(write_n.write_b(s), z_n.err_s);
        write_n.write_close_v();
        // The bytes are in the asked encoding, each line ended by LF.
        Encoding e_n = Encoding.GetEncoding(encoding_s);
        // The bytes equal the bare encoded text, so no byte order mark is written.
        Assert.Equal(e_n.GetBytes(string.Join("\n", lines) + "\n"), File.ReadAllBytes(file_s));

        ii_read_l read_n = new ii_read_l(z_n);
        Assert.True(read_n.open_b(file_s, encoding_s), z_n.err_s);
        foreach (string s in lines)
        {
            // read returns 0 for each line it reads.
            Assert.Equal(0, read_n.read());
            Assert.Equal(s, read_n.read_data_s);
        }
        // At the end of the file read returns 1 and empties read_data_s.
        Assert.Equal(1, read_n.read());
        Assert.Equal("", read_n.read_data_s);
        read_n.read_close_v();
    }

    [Fact]
    public void line_end_mode_and_append()
    {
        ii_z_l z_n = new ii_z_l();
        string file_s = Path.Combine(Root.temp_dir(), "out.txt");
        ii_write_l write_n = new ii_write_l(z_n);
        Assert.True(write_n.open_b(file_s, "OT", "UTF-8,W"));
        write_n.write_b("a");
        write_n.write_close_v();
        // ADD appends to the file. The first line keeps its CRLF and the second gets LF, so the
        // line end is chosen at each open.
        Assert.True(write_n.open_b(file_s, "ADD", "UTF-8,U"));
        write_n.write_b("b");
        write_n.write_close_v();
        Assert.Equal("a\r\nb\n", File.ReadAllText(file_s));
        // Without ADD or OT an existing file is not overwritten.
        Assert.False(write_n.open_b(file_s, "", "UTF-8"));
        Assert.Equal("a\r\nb\n", File.ReadAllText(file_s));
    }

    [Fact]
    public void reader_and_writer_refuse_bad_use()
    {
        ii_z_l z_n = new ii_z_l();
        string dir_s = Root.temp_dir(), file_s = Path.Combine(dir_s, "f.txt");
        File.WriteAllText(file_s, "x\n");

        ii_read_l read_n = new ii_read_l(z_n);
        // read before open returns 5 and sets err_s.
        Assert.Equal(5, read_n.read());
        Assert.Equal("not open read", z_n.err_s);
        Assert.False(read_n.open_b(file_s, "NO-SUCH-ENCODING"));
        Assert.Equal("Bad Encoding(NO-SUCH-ENCODING)", z_n.err_s);
        Assert.False(read_n.open_b(Path.Combine(dir_s, "missing.txt"), "UTF-8"));
        Assert.NotEqual("", z_n.err_s);
        // An encoding of "/" opens the file. A second open without a close is refused.
        Assert.True(read_n.open_b(file_s, "/"));
        Assert.False(read_n.open_b(file_s, "/"));
        Assert.Equal("already open read", z_n.err_s);
        read_n.read_close_v();

        ii_write_l write_n = new ii_write_l(z_n);
        Assert.False(write_n.write_b("x"));
        Assert.Equal("not open write", z_n.err_s);
        Assert.False(write_n.open_b(Path.Combine(dir_s, "g.txt"), "OT", "NO-SUCH-ENCODING"));
        Assert.Equal("Bad Encoding(NO-SUCH-ENCODING)", z_n.err_s);
        // The writer accepts an empty encoding.
        Assert.True(write_n.open_b(Path.Combine(dir_s, "g.txt"), "OT", ""));
        Assert.False(write_n.open_b(Path.Combine(dir_s, "g.txt"), "OT", ""));
        Assert.Equal("already open write", z_n.err_s);
        write_n.write_close_v();
    }

    [Fact]
    public void version_file_is_written_only_for_version_version()
    {
        ii_z_l z_n = new ii_z_l();
        z_n.os_drive_s = Root.temp_dir();
        z_n.main_program_s = "TIME";
        // The file goes to I/TMP under os_drive_s and is named after main_program_s.
        string tmp_s = Path.Combine(z_n.os_drive_s, "I", "TMP");
        Directory.CreateDirectory(tmp_s);
        string file_s = Path.Combine(tmp_s, "VERSION_TIME.TXT");

        // None of these writes the file: a single argument, a second argument other than VERSION,
        // or three arguments.
        Assert.False(ii_version_l.version_b(new[] { "VERSION" }, z_n));
        Assert.False(ii_version_l.version_b(new[] { "VERSION", "OTHER" }, z_n));
        Assert.False(ii_version_l.version_b(new[] { "VERSION", "VERSION", "VERSION" }, z_n));
        Assert.False(File.Exists(file_s));

        // Two arguments, "Version" then "VERSION", write two tab-separated values ended by LF.
        Assert.True(ii_version_l.version_b(new[] { "Version", "VERSION" }, z_n));
        Assert.Equal("26\t1\n", File.ReadAllText(file_s));
    }

    [Fact]
    public void serial_port_refuses_to_read_or_write_when_not_open()
    {
        ii_z_l z_n = new ii_z_l();
        ii_serialport_l port_n = new ii_serialport_l(z_n);
        Assert.False(port_n.write_b("x"));
        Assert.Equal("not open serialport", z_n.err_s);
        z_n.err_s = "";
        // Reading a closed port returns 5, as the reader does.
        Assert.Equal(5, port_n.read(1));
        Assert.Equal("not open serialport", z_n.err_s);
        // A parity of BAD fails open and puts the bad value first in err_s. The port stays
        // unopened, as the next read shows.
        Assert.False(port_n.open_b("PORT,9600,BAD", "/"));
        Assert.StartsWith("(Parity=BAD)", z_n.err_s);
        Assert.Equal(5, port_n.read(1));
    }
}
