public class ii_version_l {
  public static readonly int VERSION2      = 1;
  public static readonly int VERSION1      = 26;

  public static readonly int VERSION_PRINT = 10;
  public static readonly int VERSION_CHART = 1;

  public static bool version_b(string[] arg_sxi, ii_z_l z_ni) {
    if (2 != z_ni.count(arg_sxi)) return false;

    if (!z_ni.equal_b(z_ni.upper_s(arg_sxi[0]),"VERSION") ||
        !z_ni.equal_b(z_ni.upper_s(arg_sxi[1]),"VERSION")) return false;

    string file_s = z_ni.os_drive_s+
                    z_ni.dir_s  +"I"+
                    z_ni.dir_s  +"TMP"+
                    z_ni.dir_s  +"VERSION_"+z_ni.main_program_s+".TXT";

    ii_write_l write_n = new ii_write_l(z_ni);
    if (write_n.open_b(file_s,"OT","/")) {
      if (z_ni.equal_b(z_ni.main_program_s,"ICHART")) write_n.write_b(VERSION_CHART+"");
      else
        if (z_ni.equal_b(z_ni.main_program_s,"IPRINT")) write_n.write_b(VERSION_PRINT+"");
      else                                              write_n.write_b(VERSION1+"\t"+VERSION2);

      write_n.write_close_v();
    }

    // Returns true whenever the arguments matched, even when the file could not be opened.
    return true;
  }
}
