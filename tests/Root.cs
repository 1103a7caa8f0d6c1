using System;
using System.IO;

// Where the repository and a fresh scratch folder are, for the tests.
static class Root
{
    public static readonly string dir = find();

    static string find()
    {
        string d = AppDomain.CurrentDomain.BaseDirectory;
        while (!File.Exists(Path.Combine(d, "ii.sln"))) d = Path.GetDirectoryName(d.TrimEnd('/'));
        return d;
    }

    public static string temp_dir()
    {
        string d = Path.Combine(Path.GetTempPath(), "ii_test_" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(d);
        return d;
    }
}
