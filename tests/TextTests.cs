/*
 * Checks the text helpers of ii_z_l and ii_xml_json_l in-process. A CSV or tab line is built with
 * csv_out_s and must split back to the same fields. XML and JSON texts are parsed after the wanted
 * data names are registered. Each xml_json_run call fills xml_json_data_a in name order and
 * returns 0 on success, and xml_json becomes 1 once a record is complete.
 */
using System.Collections;
using Xunit;

// Fields as WRITE{} and SQL_FILE write them with csv_out_s, and READ_NEXT splits them with csv_in_v;
// XML and JSON texts parsed by ii_xml_json_l as XML_BEGIN/JSON_BEGIN drive it.
public class TextTests
{
    [Theory]
    [InlineData("out.csv")]
    [InlineData("out.txt")]
    public void fields_written_as_csv_split_back(string file_s)
    {
        ii_z_l z_n = new ii_z_l();
        // The fields cover a separator, quotes, an empty field, a tab, outer spaces and non-ASCII
        // text, each of which must survive the round trip.
        string[] fields = { "a,b", "say \"hi\"", "", "tab\there", " x ", "日本" };
        ii_zz_l sep_n = new ii_zz_l(), before_n = new ii_zz_l();
        string line_s = "";
        foreach (string s in fields)
        {
            // csv_out_s sets sep_n to the separator, and before_n holds the previous separator,
            // empty before the first field, so the line has no leading separator.
            line_s += before_n.s + z_n.csv_out_s(sep_n, s, file_s);
            before_n.s = sep_n.s;
        }
        // The stale entry must be gone after splitting, so csv_in_v replaces the list's contents.
        ArrayList a = new ArrayList { "stale" };
        z_n.csv_in_v(a, line_s, file_s);
        Assert.Equal(fields, a.ToArray());
        Assert.Equal(file_s.EndsWith(".csv") ? "," : "\t", sep_n.s);
    }

    static ii_xml_json_l parse(ii_z_l z_n, string s, int json_i, params string[] names)
    {
        ii_xml_json_l x_n = new ii_xml_json_l(z_n, s, json_i);
        foreach (string name_s in names) x_n.xml_json_data_v(name_s);
        Assert.Equal(0, x_n.xml_json_run());
        return x_n;
    }

    [Fact]
    public void xml_values_are_found_by_name_also_across_chunks()
    {
        ii_z_l z_n = new ii_z_l();
        // The tag Name matches W.NAME regardless of case, &amp; decodes to &, and the attribute on
        // AGE does not change its text 20.
        ii_xml_json_l x_n = parse(z_n, "<ROOT><Name>Taro &amp; Co</Name><AGE kind=\"y\">20</AGE></ROOT>", 0, "W.NAME", "W.AGE");
        Assert.Equal(1, x_n.xml_json);
        Assert.Equal(new object[] { "Taro & Co", "20" }, x_n.xml_json_data_a.ToArray());

        x_n = parse(z_n, "<ROOT><NAME>Ta", 0, "W.NAME");
        // After an unfinished chunk, run returns 0 while xml_json stays 0 until continue supplies
        // the rest.
        Assert.Equal(0, x_n.xml_json);
        x_n.xml_json_continue_v("ro</NAME></ROOT>");
        Assert.Equal(0, x_n.xml_json_run());
        Assert.Equal(1, x_n.xml_json);
        Assert.Equal("Taro", x_n.xml_json_data_a[0]);

        // An apostrophe in text and a line break after an unrequested tag are plain text.
        x_n = parse(z_n, "<LIST>\n<OTHER>\n<NAME>O'Brien</NAME>\n</OTHER></LIST>", 0, "W.NAME");
        Assert.Equal(1, x_n.xml_json);
        Assert.Equal("O'Brien", x_n.xml_json_data_a[0]);
    }

    [Fact]
    public void json_values_are_found_by_name()
    {
        ii_z_l z_n = new ii_z_l();
        // The escaped quote decodes, the number comes back as the string 20, and the array is
        // skipped.
        ii_xml_json_l x_n = parse(z_n, "{\"name\": \"Ta\\\"ro\", \"age\": 20, \"list\": [1, 2]}", 1, "W.NAME", "W.AGE");
        Assert.Equal(1, x_n.xml_json);
        Assert.Equal(new object[] { "Ta\"ro", "20" }, x_n.xml_json_data_a.ToArray());
        x_n = parse(z_n, "{\"list\": [1, 2], \"name\": \"Taro\", \"age\": 20}", 1, "W.NAME", "W.AGE");
        Assert.Equal(new object[] { "Taro", "20" }, x_n.xml_json_data_a.ToArray());
        x_n = parse(z_n, "{\"name\": \"C:\\\\tmp\\\\\", \"age\": 20}", 1, "W.NAME", "W.AGE");
        Assert.Equal(new object[] { "C:\\tmp\\", "20" }, x_n.xml_json_data_a.ToArray());

        // With no names registered and an empty object, run returns 1 and sets this error.
        ii_xml_json_l none_n = new ii_xml_json_l(z_n, "{}", 1);
        Assert.Equal(1, none_n.xml_json_run());
        Assert.Equal("data not found", z_n.err_s);
    }

    [Fact]
    public void xml_attributes_fill_the_fields_record_by_record()
    {
        ii_z_l z_n = new ii_z_l();
        // The item text fills W.ITEM and its code and price attributes fill the other two names,
        // and each run yields the next item.
        ii_xml_json_l x_n = parse(z_n, "<list><item code=\"A01\" price=\"12.50\">Bolt</item><item code=\"B02\" price=\"3.00\">Nut</item></list>", 0, "W.ITEM", "W.CODE", "W.PRICE");
        Assert.Equal(1, x_n.xml_json);
        Assert.Equal(new object[] { "Bolt", "A01", "12.50" }, x_n.xml_json_data_a.ToArray());
        Assert.Equal(0, x_n.xml_json_run());
        Assert.Equal(1, x_n.xml_json);
        Assert.Equal(new object[] { "Nut", "B02", "3.00" }, x_n.xml_json_data_a.ToArray());
    }
}
