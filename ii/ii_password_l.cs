using System.Security.Cryptography;
using System.Text;

// ii_password_l: the program's one-way password functions (SHA-256 of the inputs, cut to the width the callers store).
public static class ii_password_l {

    /// <summary>
    /// Login password as kept in SYSTEM_PASSWORD: 16 upper-case hex characters from the person,
    /// the setup and the password. password_b compares it with the column padded to 16.
    /// </summary>
    public static string pwd_s(string person_si, string setup_si, string password_si, ii_z_l z_ni) {
        return hex_s("PWD\t" + trim_s(person_si) + "\t" + trim_s(setup_si) + "\t" + (password_si ?? ""), 16);
    }

    /// <summary>
    /// Database password kept in the system file (_PASSWORD_REAL, _PASSWORD_TEST, _PASSWORD_LINK):
    /// "P" and 28 hex characters, so it is itself a valid password for every database here. It
    /// depends on the setting name (upper-cased) and the value; an empty value stays empty. Only
    /// "IN" (value to stored form) is used.
    /// </summary>
    public static string pwddb_s(string value_si, string name_si, ii_z_l z_ni, string in_out_si) {
        if (string.IsNullOrEmpty(value_si)) return "";
        return "P" + hex_s("PWDDB\t" + trim_s(name_si).ToUpperInvariant() + "\t" + value_si, 28);
    }

    /// <summary>
    /// Setup password check value written as the last field of the system file: 32 hex
    /// characters of the password padded to 64.
    /// </summary>
    public static string pwd32set_s(string password64_si, ii_z_l z_ni) {
        return hex_s("PWD64\t" + (password64_si ?? ""), 32);
    }

    /// <summary>
    /// The check of the 64-character setup key (_PASSWORD64_CHECK, WRITE_SYSTEM). Its rule is not
    /// in the code, so this stand-in refuses every key: "NG".
    /// </summary>
    public static string pwd64_s(string password64_si, ii_z_l z_ni) {
        return "NG";
    }

    static string trim_s(string s_si) {
        return null == s_si ? "" : s_si.Trim();
    }

    // First width_ii hex digits (upper case) of SHA-256 over the UTF-8 text.
    static string hex_s(string text_si, int width_ii) {
        byte[] hash_x;
        using (SHA256 sha_n = SHA256.Create()) {
            hash_x = sha_n.ComputeHash(Encoding.UTF8.GetBytes(text_si));
        }
        StringBuilder sb_n = new StringBuilder();
        foreach (byte b in hash_x) sb_n.Append(b.ToString("X2"));
        return sb_n.ToString().Substring(0, width_ii);
    }
}
