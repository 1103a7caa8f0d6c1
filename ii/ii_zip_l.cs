// ZIP{name}: packs a file or folder of the TMP directory into a .zip archive beside it (System.IO.Compression).
using System;
using System.IO;
using System.IO.Compression;

public class ii_zip_l {
    ii_z_l z_n;
    public ii_zip_l(ii_z_l z_ni) { z_n = z_ni; }

    /// <summary>
    /// Packs path_si (a file or a folder) into path_si + ".zip"; a path_si ending in ".zip" names
    /// the archive of the file or folder without that ending. An archive already there is
    /// replaced. 0 when done, 1 when there is nothing to pack, 2 when writing fails (err_s says why).
    /// </summary>
    public int zip(string path_si) {
        string source_s = path_si;
        string zip_s = path_si + ".zip";
        if (path_si.EndsWith(".zip", StringComparison.OrdinalIgnoreCase)) {
            string base_s = path_si.Substring(0, path_si.Length - 4);
            if (File.Exists(base_s) || Directory.Exists(base_s)) {
                source_s = base_s;
                zip_s = path_si;
            }
        }
        bool sw_dir_b = Directory.Exists(source_s);
        if (!sw_dir_b && !File.Exists(source_s)) {
            z_n.err_s = "ZIP{" + path_si + "} Could not find file \"" + source_s + "\"";
            return 1;
        }
        try {
            if (File.Exists(zip_s)) File.Delete(zip_s);
            if (sw_dir_b) {
                ZipFile.CreateFromDirectory(source_s, zip_s, CompressionLevel.Optimal, false);
            } else {
                using (ZipArchive archive_n = ZipFile.Open(zip_s, ZipArchiveMode.Create)) {
                    archive_n.CreateEntryFromFile(source_s, Path.GetFileName(source_s), CompressionLevel.Optimal);
                }
            }
        } catch (Exception e) {
            z_n.err_s = "ZIP{" + path_si + "} " + z_n.message_s(e);
            return 2;
        }
        return 0;
    }
}
