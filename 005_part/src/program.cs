/*
 * Resolves named data for the program: it registers a query table and its alias, normalises and
 * expands data values, searches the named data lists, picks scroll offsets for drawing, and builds
 * date expressions. find_name_b and exit_b share find_name_i, which holds both the index a search
 * starts from and the index it finds. get_data_b first looks a name up as given and then, when
 * several programs are listed, looks it up again with a "$" prefix.
 */
using System.Web;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;
public partial class ii_program_l {
	/// <summary>
	/// Adds the table to the join lists with the alias "X1" if none was given, and rejects aliases
	/// that start with "S". If z_value_sx[0] is "0", sets Z_CANCEL_WHERE to "-".
	/// </summary>
	bool set_table_b () {
		if (stringHelper.starts_with_b(table_alias_s, "S")) {
			stringHelper.err_s = "bad (alias name S..) (" + table_alias_s + ")";
			return false;
		}
		if (stringHelper.equal_b(table_alias_s, "")) table_alias_s = "X1";
		stringHelper.add_v(join_alias_my_a, table_alias_s);
		stringHelper.add_v(join_alias_other_a, "");
		stringHelper.add_v(join_a, "FROM " + table_s + " " + table_alias_s);
		stringHelper.add_v(keep_alias_a, table_alias_s);
		stringHelper.add_v(keep_table_a, table_s);
		// Any non-zero result from set_table fails this call, after the join and keep lists have
		// already grown.
		if (0 != engine.sql_n.set_table(table_a, "&" + table_alias_s, engine.edit_s(table_s), stringHelper.inp_out_s, 0)) return false;
		if (stringHelper.equal_b(engine.sql_n.z_value_sx[0], "0")) engine.set_name_data_b (stringHelper.sw_a, "Z_CANCEL_WHERE", "-");
		return true;
	}
	bool data_set_b (CsvFieldBuffer s_ni) {
		return data_set_b (s_ni, 0);
	}
	/// <summary>
	/// sw_ii 0 leaves spaces alone, 2 trims and then cuts spaces, and any other non-zero value only
	/// cuts spaces. A value starting with '$' is replaced through get_data_b before the result is
	/// upper-cased.
	/// </summary>
	bool data_set_b (CsvFieldBuffer s_ni, int sw_ii) {
		CsvFieldBuffer from_n = new CsvFieldBuffer();
		stringHelper.prog_word_b(s_ni, "\t");
		engine.edit_b(s_ni, s_ni.s);
		if (0 != sw_ii) {
			if (2 == sw_ii) s_ni.s = stringHelper.trim_s(s_ni.s);
			engine.space_cut_v(s_ni);
		}
		if (stringHelper.equal_b(s_ni.s, "")) return true;
		if (!engine.edit_b(s_ni, s_ni.s)) return false;
		if (stringHelper.equal_b(s_ni.s, "")) return true;
		if ('$' == stringHelper.get_c(s_ni.s, 0)) if (!get_data_b (s_ni, from_n, s_ni.s)) return false;
		s_ni.s = stringHelper.upper_s(s_ni.s);
		return true;
	}
	public bool exit_b (string s_si, string cmd_si) {
		// Only SET, DATA and START blocks can be left. The search starts at now_cnt, so finding
		// the current entry counts only for the EXIT command.
		if (stringHelper.equal_b (now_kind_s, "SET", "DATA", "START")) {
			find_name_i = now_cnt;
			if (find_name_b(s_si, now_a)) if(find_name_i != now_cnt || stringHelper.equal_b(cmd_si, "EXIT")) {
				exit_cnt = find_name_i;
				return true;
			}
		}
		stringHelper.err_s = "not found (data name) " + cmd_si + "[" + s_si + "]";
		return false;
	}
	public bool find_name_b (string s_si) {
		// The DATA search starts at index 1, so entry 0 of data_a is never matched. The other
		// lists are searched from 0.
		find_name_i = 1;
		find_name_kind_s = "DATA";
		if (find_name_b(s_si, data_a)) return true;
		find_name_i = 0;
		find_name_kind_s = "SET";
		if (find_name_b(s_si, set_a)) return true;
		find_name_i = 0;
		find_name_kind_s = "WORK";
		if (find_name_b(s_si, work_a)) return true;
		find_name_i = 0;
		find_name_kind_s = "TABLE";
		if (find_name_b(s_si, table_a)) return true;
		return false;
	}
	/// <summary>
	/// Scans a_ai from find_name_i upward and compares names upper-cased. A miss sets find_name_i
	/// to -1 and find_name_data_n to null.
	/// </summary>
	public bool find_name_b (string s_si, ArrayList a_ai) {
		s_si = stringHelper.upper_s(s_si);
		for (; stringHelper.count(a_ai) > find_name_i; find_name_i += 1) {
			if (stringHelper.equal_b(((ii_data_l)stringHelper.get_n(a_ai, find_name_i)).name_s, s_si)) {
				find_name_data_n = (ii_data_l)stringHelper.get_n(a_ai, find_name_i);
				return true;
			}
		}
		find_name_i = -1;
		find_name_data_n = null;
		return false;
	}
	public int offset_x_i (int line_ii) {
		// Only lines below click_set_bottom scroll sideways.
		if (1 == sw_x_scroll && line_ii > click_set_bottom) return scroll_x_offset;
		return 0;
	}
	public int offset_y_i (int line_ii, int column_ii) {
		if (1 == sw_y_scroll && line_ii >= scroll_y_line_top) return scroll_y_offset;
		return 0;
	}
	public bool set_data_data_b (string name_si, ArrayList a_ai) {
		// Names must match exactly, with no upper-casing. The type is the first character of
		// type1_s, or a space if type1_s is empty.
		for (int c = 0; stringHelper.count(a_ai) > c; c += 1) if (stringHelper.equal_b(((ii_data_l)stringHelper.get_n(a_ai, c)).name_s, name_si)) {
			set_data_data_n = (ii_data_l)stringHelper.get_n(a_ai, c);
			set_data_data_s = set_data_data_n.data_s;
			set_data_type_c = 1 > stringHelper.length(set_data_data_n.type1_s) ? ' ' : stringHelper.get_c(set_data_data_n.type1_s, 0);
			return true;
		}
		set_data_data_n = null;
		set_data_data_s = "";
		set_data_type_c = ' ';
		return false;
	}
	public string func_date_s (string si, int sw_date) {
		if (1 == sw_date) return si;
		// With date1 "F(", date2 ", ", date3 "" and date4 ")", the value X becomes "F(X, X)".
		return engine.db_n.date1_s + si + (stringHelper.equal_b(engine.db_n.date2_s, "") ? "" : engine.db_n.date2_s + si) + (stringHelper.equal_b(engine.db_n.date3_s, "") ? "" : engine.db_n.date3_s + si) + engine.db_n.date4_s;
	}
	public string get_data_s (string s_si) {
		CsvFieldBuffer return_n = new CsvFieldBuffer();
		CsvFieldBuffer type_c_n = new CsvFieldBuffer();
		if (get_data_b(return_n, type_c_n, s_si, 0)) return return_n.s;
		return "";
	}
	public bool get_data_b (CsvFieldBuffer s_ni, CsvFieldBuffer type_c_ni, string s_si) {
		return get_data_b (s_ni, type_c_ni, s_si, 0);
	}
	public bool get_data_b (CsvFieldBuffer s_ni, CsvFieldBuffer type_c_ni, string s_si, int sw_ii) {
		if (get_data_b(s_ni, type_c_ni, "", s_si, sw_ii)) return true;
		// After a failed plain lookup, program kind 'T' and names starting with any of these
		// characters give up.
		if ('T' == engine.program_c || stringHelper.equal_b(stringHelper.get_c(s_si, 0), '%' , '_', '#', '!', '@', '^', ' ')) return false;
		// A '$' name that is not found still succeeds when exactly one program is listed.
		if ('$' == stringHelper.get_c(s_si, 0)) if (1 == stringHelper.count(engine.program_list_n.a)) return true; else return false;
		if (1 < stringHelper.count(engine.program_list_n.a)) return get_data_b(s_ni, type_c_ni, "$", s_si, sw_ii);
		return false;
	}
}
