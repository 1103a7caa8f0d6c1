using System;
using System.Collections;
using System.IO;

// ii_dir_l: directory listing for DIR{}/DIR_NEXT and DIR_DIR{}/DIR_DIR_NEXT (files or sub-directories, one entry per next_b).
public class ii_dir_l {
    ii_z_l z_n;
    ArrayList entry_a = new ArrayList();
    int entry_cnt = 0;

    public string dir_file_s = "";          // name of the current entry (no path)
    public string last_write_time_s = "";   // its last write time, as z_n.date_time_s gives it

    public ii_dir_l(ii_z_l z_ni) {
        z_n = z_ni;
    }

    /// <summary>
    /// Lists path_si: a directory, or a directory plus a file pattern such as "IN/*.CSV". kind_ci
    /// 'F' lists files, 'D' sub-directories. The names are sorted. False with err_s when the
    /// directory cannot be read.
    /// </summary>
    public bool open_b(string path_si, char kind_ci) {
        entry_a.Clear();
        entry_cnt = 0;
        dir_file_s = last_write_time_s = "";
        string dir_s = path_si ?? "";
        string pattern_s = "*";
        try {
            if (!Directory.Exists(dir_s)) {
                string name_s = Path.GetFileName(dir_s);
                if (name_s.IndexOfAny(new char[] { '*', '?' }) < 0) {
                    z_n.err_s = "not found (dir) \"" + path_si + "\"";
                    return false;
                }
                pattern_s = name_s;
                dir_s = Path.GetDirectoryName(dir_s);
                if (string.IsNullOrEmpty(dir_s)) dir_s = ".";
                if (!Directory.Exists(dir_s)) {
                    z_n.err_s = "not found (dir) \"" + path_si + "\"";
                    return false;
                }
            }
            string[] path_sx = 'D' == kind_ci ? Directory.GetDirectories(dir_s, pattern_s)
                                              : Directory.GetFiles(dir_s, pattern_s);
            Array.Sort(path_sx, StringComparer.Ordinal);
            entry_a.AddRange(path_sx);
        }
        catch (Exception e) {
            z_n.err_s = "bad (dir) \"" + path_si + "\" " + e.Message;
            return false;
        }
        return true;
    }

    /// <summary>
    /// Moves to the next entry and sets dir_file_s and last_write_time_s. False at the end.
    /// </summary>
    public bool next_b() {
        if (entry_cnt >= entry_a.Count) {
            dir_file_s = last_write_time_s = "";
            return false;
        }
        string path_s = (string)entry_a[entry_cnt++];
        dir_file_s = Path.GetFileName(path_s);
        last_write_time_s = z_n.date_time_s(Directory.Exists(path_s) ? Directory.GetLastWriteTime(path_s)
                                                                      : File.GetLastWriteTime(path_s), 0);
        return true;
    }
}
