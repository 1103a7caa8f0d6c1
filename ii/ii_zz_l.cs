// ii_zz_l: a small mutable holder (text s, number i, character c) passed where a value comes back.
public class ii_zz_l {
    public string s = "";
    public int    i = 0;
    public char   c = ' ';

    public ii_zz_l() {
    }
}
