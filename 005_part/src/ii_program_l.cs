/*
 * Holds the shared state of a program run (counters, cursors, SQL fragments, join lists and
 * permission strings) and, in the code shown, turns some of that state into text.
 * BuildWpPermission and BuildPmxPermission normalise a name, a REAL/TEST mode and an input/output
 * flag, then pass them to the engine's database object to get a permission string. repeat_set_b
 * reads the comma-separated arguments after the current program position and evaluates each one
 * through compute_b. join_after_v uses the pending join fields to add one finished JOIN clause to
 * join_a, then resets them for the next join. All string and list work goes through stringHelper,
 * and the private scratch fields splitParts, cursor, altCursor and joinTarget are reused by these
 * methods.
 */
using Fujitsu.Symfoware.ADO.Client;
using FirebirdSql.Data.FirebirdClient;
using IBM.Data.DB2;
using MySql.Data.MySqlClient;
using Npgsql;
using System.Collections;
using System.Data.Odbc;
using System.IO.Compression;
using System.Management;
using System.Web;
using System.Windows.Forms;
using Oracle.DataAccess.Client;

public partial class ii_program_l
{
	public ii_data_l set_data_data_n;
	public string set_data_data_s;
	public char set_data_type_c;
	public int find_name_i;
	public ii_data_l find_name_data_n;
	public string find_name_kind_s;
	/// <summary>
	/// Holds the result of the last comma split. Both repeat_set_b and join_after_v overwrite it,
	/// so neither can rely on its contents after the other has run.
	/// </summary>
	private string[] splitParts;
	private string[] o_insert_update_sx;
	/// <summary>
	/// Loop indexes for join_after_v. While a join clause is built, altCursor holds the last index
	/// of join_alias_my_a.
	/// </summary>
	private int cursor, altCursor;
	/// <summary>
	/// join_after_v builds one join clause here and then copies its text into join_a. It must
	/// already be created when that method runs.
	/// </summary>
	private CsvFieldBuffer joinTarget;
	/// <summary>
	/// repeat_set_b sets firstHolder.i to 0 and secondHolder.i to 1 before it evaluates the
	/// argument expressions.
	/// </summary>
	private CsvFieldBuffer firstHolder;
	private CsvFieldBuffer secondHolder;

	public readonly int START;
	public readonly int PERSON;
	public readonly int PASSWORD;
	public readonly int BEGIN;
	public readonly int STOP_BEFORE;
	public readonly int STOP_AFTER;
	public readonly int END;
	public readonly int SQL;
	public readonly int COLOR;
	public readonly int JUDGE;
	private string section_nld_kind_s;
	private string sql_select_s;
	public string find_char_s;
	public string find_char_not_s;
	public string find_char_last_s;
	public string find_char_last_not_s;
	public string find_count_s;
	public string find_repeat_s;
	public string find_string_s;
	public string find_string_not_s;
	public string find_string_last_s;
	public string find_string_last_not_s;
	public string restore_db_s;
	public string o_into_s;
	public string o_sql_s;
	public string o_where_s;
	public string continue_s;
	public string and_space_s;
	public ii_data_l data_n;
	public ii_data_l now_n;
	public string variable_s;
	public string program_read_data_s;
	public ii_section_l section_n;
	public ii_read_l[] read_nx;
	public ii_write_l[] write_nx;
	public ii_dir_l dir_n;
	public ii_dir_l dir_dir_n;
	public ii_serialport_l[] serialport_nx;
	public string[] text_sx;
	public string[] opt_org_sx;

	public string[] o_table_sx;

	public bool escapeEnabled;
	public bool sw_click_program_b;
	public bool sw_resize_b;
	public bool sw_set_input_b;
	public bool sw_set_key_input_b;
	public bool sw_security_b;
	public bool sw_text_b;
	public int resultCode;
	public int save_now_cnt;
	public int now_cnt;
	public int exit_cnt;
	public int click_now_cnt;
	
	public int keyboard_cnt;
	public int keyboard_start_cnt;
	public int sw_program_next;
	public int sw_x_scroll;
	public int scroll_x_offset;
	public int scroll_x_offset_now;
	public int scroll_y_offset;
	public int scroll_y_offset_now;
	public int scroll_cnt;
	public int data_input_end_cnt;
	public int set_input_end_cnt;
	public int set_input_start;
	public int click_set_top;
	public int click_set_bottom;
	public int click_data_top;
	public int click_data_bottom;
	public int form_max;
	public int form_x_max;
	public int form_y_max;
	public int form_right_max;
	public int line_cnt;
	public int click_line_cnt;
	public int line_max;
	public int line_default;
	public int line_start;
	public int line_occurs;
	public int line_offset;
	public int column_cnt;
	public int click_column_cnt;
	public int column_max;
	public int column_occurs;
	public int cancel;
	public int data_key_cnt;
	public int form_column_offset;
	public int column_offset;
	public int scroll_cnt_start;
	public int scroll_cnt_max;
	public int scroll_x_line_top;
	public int scroll_y_line_top;
	public int sw_y_scroll;
	public int page_now;
	public int page_max;
	public int sw_msg;
	public int skip_cnt;
	public int line_now;
	public int record_cnt;
	public int record_start_cnt;
	public int y_maximum;
	public int y_largechange;
	public int file_record_cnt;
	public int file_column_cnt;
	public int sql_limit_org;
	public int order_count;
	public int output_record_cnt;
	public int output_column_cnt;
	public int random_i;
	public int split_char_count;
	public int split_form_count;

	public int[] sql_record_cnt_ix;
	public int[] sql_cnt_ix;
	public int[] sql_column_cnt_ix;
	public int[] sw_sql_ix;

	public System.Collections.ArrayList set_a;
	public System.Collections.ArrayList data_a;
	public System.Collections.ArrayList work_a;
	public System.Collections.ArrayList etcList;
	public System.Collections.ArrayList form_a;
	public System.Collections.ArrayList form_data_a;
	public System.Collections.ArrayList name_a;
	public System.Collections.ArrayList name_start_a;
	public System.Collections.ArrayList name_end_a;

	public System.Collections.ArrayList save_now_a;
	public System.Collections.ArrayList now_a;
	public System.Collections.ArrayList Font_name_a;
	public System.Collections.ArrayList font_a;
	/// <summary>
	/// Every string, list and comparison operation here goes through this helper. It also supplies
	/// real_test_s, inp_out_s, db_c and the current program text in prog_s_n and prog_n.
	/// </summary>
	private SqlContext stringHelper;
	/// <summary>
	/// Provides edit_b, space_cut_v and the db_n object that builds permission strings.
	/// </summary>
	private SessionContext engine;
	private ii_data_l section_data_n;
	private ii_data_l w_data_n;
	private int modori_prog;
	private readonly int SW_WORK;
	private readonly int SW_NON;
	private readonly int SW_BEGIN_END;
	private readonly int SW_ETC;
	private CsvFieldBuffer w_data_dummy_s_n;

	public System.Collections.ArrayList sql0_a, sql1_a, sql2_a, sql3_a;
	public string save_now_kind_s;
	public string now_kind_s;

	public string program_s;
	public string wmi_s;
	public string code_s;
	public string date_s;
	public string date_good_s;
	public string date_time_good_s;
	public string code39_s;
	public string digit11_s;
	public string jan_s;
	public string full_size_s;
	public string login_password_s;
	public string login_id_s;
	public string page_s;
	public string table_s;
	public string table_alias_s;
	public string table_edit_s;
	public string program_name_key_s;
	public string program_name_key_sep_s;
	public string program_name_data_s;
	public string program_name_data_sep_s;
	public string data_all_s;
	public string data_all_sql_s;
	public string edit_s;
	public string date_time_s;
	public string edit_error_s;
	public string having_s;
	public string environment_s;
	public string space_s;
	public string space_erase_s;
	public string next_s;
	public string where_and_s;
	public string order_by_s;
	public string group_by_s;
	public string cube_rollup_s;
	public System.Collections.ArrayList msg_a;
	public ii_data_l msg_data_n;
	public string program_permission_s;
	public string upper_s, lower_s;
	public string o_o_s;
	public string arg_s;
	public string sql_permission_s;
	public string job_permission_s;
	public string job_permission_default_s;
	public string job_part_s;
	public System.Collections.ArrayList table_a;
	/// <summary>
	/// The alias lists are read at their last entry, and join_after_v does not clear them. The two
	/// key lists are paired by position and are cleared after each join is built.
	/// </summary>
	public System.Collections.ArrayList join_alias_my_a, join_alias_other_a, join_key_my_a, join_key_othor_a;
	/// <summary>
	/// Pending join fields. join_after_v empties join_cmd_s, join_key_s and join_on_s but leaves
	/// join_table_s as it is.
	/// </summary>
	public string join_cmd_s, join_table_s, join_key_s, join_on_s;
	/// <summary>
	/// Collects each finished join clause in the order join_after_v builds them.
	/// </summary>
	public System.Collections.ArrayList join_a;

	public System.Collections.ArrayList keep_table_a, keep_alias_a;

	public string modori_now_kind_s;
	public System.Collections.ArrayList xml_a;
	public System.Collections.ArrayList json_a;
	public string url_s;
	public string url_decode_s;
	public string url_encode_s;
	public string url_encode_decode_s;
	private int sw_data;
	private int sw_comment;
	private int sw_comment2;
	private int name_start;
	private int name2_start;
	private int repeat_start;
	private int repeat_max;
	private int repeat_cnt;
	private int repeat2_start;
	private int repeat2_max;
	private int repeat2_cnt;
	private int repeat0_start;
	private int repeat0_max;
	private int repeat0_cnt;
	private int program_cnt;
	public int column;
	public int begin_line;
	public int line;

	public int record_max;
	private System.Collections.ArrayList copy_end_a, copy_save_a;
	private string cmd_s, seq_s;
	private CsvFieldBuffer name_name_n;
	private CsvFieldBuffer name2_name_n;

	/// <summary>
	/// Passes the fixed name "_WP" and the current mode, direction, job permission and part to the
	/// generic builder, so the result depends on what those fields hold at call time.
	/// </summary>
	public string BuildWpPermission()
	{
		return BuildPmxPermission("_WP", stringHelper.real_test_s, stringHelper.inp_out_s, job_permission_s, job_part_s);
	}

	/// <summary>
	/// Normalises the first three inputs and leaves permission_si and part_si untouched before
	/// delegating.
	/// </summary>
	public string BuildPmxPermission(string s_si, string real_test_si, string inp_out_si, string permission_si, string part_si)
	{
		// A name shorter than three characters, or one whose character at position 2 is not 'M' or
		// 'W', gets a leading underscore. For example, "AB" becomes "_AB".
		if (stringHelper.length(s_si) < 3 || !stringHelper.equal_b(stringHelper.get_c(s_si, 2), 'M', 'W')) s_si = "_" + s_si;
		// Any mode other than "REAL" falls back to "TEST".
		if (!stringHelper.equal_b(real_test_si, "REAL")) real_test_si = "TEST";
		// "OUT" and "O" pass through unchanged, so the database object may receive either one.
		// Every other value becomes "I".
		if (!stringHelper.equal_b(inp_out_si, "OUT", "O")) inp_out_si = "I";

		// Also passes the database type code and the helper itself, so the engine's db object can
		// format the result.
		return engine.db_n.db_s(s_si, real_test_si, inp_out_si, permission_si, part_si, stringHelper.db_c, stringHelper);
	}

	private readonly string[] CONTROL_SX;
	public int[] CONTROL_IX;
	public readonly int C_0;
	public readonly int C_1;
	public readonly int C_2;
	public readonly int C_3;
	public readonly int C_BEGIN_ENTER;
	public readonly int C_ERROR;
	public readonly int C_ERROR_SQL;
	public readonly int C_IF_ERROR;
	public readonly int C_JUDGE;
	public readonly int C_MAX;
	public readonly int C_PROGRAM;
	public readonly int C_PROGRAM_ERROR;
	public readonly int C_PROGRAM_TEST;
	public readonly int C_SAME;
	public readonly int C_SCROLL;
	public readonly int C_SMTP;
	public readonly int C_SQL_DBO;
	public readonly int C_SQL_D;
	public readonly int C_SQL_OUT;
	public readonly int C_SQL_O;
	public readonly int C_SQL_LOGIN;
	public readonly int C_SQL_TEST;
	public readonly int C_WIDTH;
	public readonly int C_HIGH;
	public readonly int C_2_KEY;
	public readonly int C_1_TABLE;
	public readonly int C_1_PROGRAM;
	public readonly int C_2_PROGRAM;
	public readonly int C_3_PROGRAM;
	public readonly int C_RESTORE_DB;
	public readonly int C_ROLLUP;
	public readonly int C_CUBE;

	public string selectText;
	public string sel_test_s;

	private int sw_data_save;

	public System.Collections.ArrayList copy_a;
	private CsvFieldBuffer name_copy_s_n;

	/// <summary>
	/// Evaluates up to two comma-separated expressions that follow the current position in the
	/// program line. Returns false as soon as compute_b rejects one.
	/// </summary>
	private bool repeat_set_b(CsvFieldBuffer i_ni, CsvFieldBuffer j_ni)
	{
		// edit_b runs on prog_s_n before the rest of the line is taken from it, and its boolean
		// result is not checked.
		engine.edit_b(stringHelper.prog_s_n, stringHelper.prog_s_n.s);
		CsvFieldBuffer edit_n = new CsvFieldBuffer();
		// Copies the text from prog_n.i onward into a new buffer, so the space cutting below works
		// on the copy and not on prog_s_n.
		edit_n.s = stringHelper.substring_s(stringHelper.prog_s_n.s, stringHelper.prog_n.i);
		engine.space_cut_v(edit_n);
		// For "A, B" this split gives "A" and " B", and each part is trimmed before it is
		// evaluated.
		splitParts = stringHelper.split_sx(edit_n.s, ',');
		firstHolder.i = 0;
		secondHolder.i = 1;
		// The first expression is required. If it fails, the method returns before the second part
		// is looked at.
		if (!compute_b(i_ni, stringHelper.trim_s(splitParts[0]))) return false;
		// The second expression is evaluated only when the split produced more than one part.
		if (1 < stringHelper.count(splitParts)) if (!compute_b(secondHolder, stringHelper.trim_s(splitParts[1]))) return false;
		return true;
	}

	/// <summary>
	/// Builds one JOIN clause from the pending join fields, appends it to join_a and clears the
	/// per-join key state.
	/// </summary>
	private void join_after_v()
	{
		string pp_s = " ON  ";
		// A non-blank entry in join_key_s replaces the other-side key at the same position. Blank
		// entries, as in "A,,C", keep the existing key.
		splitParts = stringHelper.split_sx(join_key_s, ',');
		for (cursor = 0; cursor < stringHelper.count(splitParts); cursor++)
		{
			if (!stringHelper.equal_b(stringHelper.trim_s(splitParts[cursor]), ""))
			{
				stringHelper.remove_v(join_key_othor_a, cursor);
				stringHelper.insert_v(join_key_othor_a, cursor, stringHelper.trim_s(splitParts[cursor]));
			}
		}
		// Uses the most recently added alias, so at least one alias must have been added to
		// join_alias_my_a before this runs.
		altCursor = stringHelper.count(join_alias_my_a) - 1;
		string alias_my_s = (string)stringHelper.get_n(join_alias_my_a, altCursor);
		// A trailing "2" is dropped from the keyword, so "LEFT2" gives "LEFT". It also switches
		// off the Z_CANCEL condition further down.
		joinTarget.s = stringHelper.ends_with_b(join_cmd_s, "2") ? stringHelper.substring_s(join_cmd_s, 0, stringHelper.length(join_cmd_s) - 1) : join_cmd_s;
		// Example: "LEFT2" with table ORDERS and alias O gives "LEFT OUTER JOIN ORDERS O", "INNER"
		// gives "INNER JOIN ORDERS O", and "COMMA" gives ", ORDERS O" with no ON part.
		joinTarget.s = (stringHelper.equal_b(join_cmd_s, "COMMA") ? "," : joinTarget.s + (!stringHelper.equal_b(joinTarget.s, "INNER") ? " OUTER" : "") + " JOIN ") + join_table_s + " " + alias_my_s + stringHelper.new_line_s();
		if (!stringHelper.equal_b(join_cmd_s, "COMMA"))
		{
			// Each key pair becomes my_alias.key=other_alias.key. The first condition starts with
			// " ON  " and later ones with " AND ". join_key_othor_a needs at least as many entries
			// as join_key_my_a.
			for (cursor = 0; cursor < stringHelper.count(join_key_my_a); cursor++)
			{
				joinTarget.s += pp_s + (string)stringHelper.get_n(join_alias_my_a, altCursor) + "." + (string)stringHelper.get_n(join_key_my_a, cursor) + "=" + (string)stringHelper.get_n(join_alias_other_a, altCursor) + "." + (string)stringHelper.get_n(join_key_othor_a, cursor) + stringHelper.new_line_s(); pp_s = " AND ";
			}
			// The free-form ON text is wrapped in parentheses so any OR inside it stays separate
			// from the key conditions. If there are no key pairs, this text opens with " ON  ".
			if (!stringHelper.equal_b(stringHelper.trim_s(join_on_s), ""))
			{
				joinTarget.s += pp_s + "(" + join_on_s + ")" + stringHelper.new_line_s(); pp_s = " AND ";
			}
			// Without a trailing "2", the joined table is limited to rows whose Z_CANCEL is a
			// single space. If there are no keys and no ON text, this condition is the one that
			// opens with " ON  ".
			if (!stringHelper.ends_with_b(join_cmd_s, "2")) joinTarget.s += pp_s + (string)stringHelper.get_n(join_alias_my_a, altCursor) + ".Z_CANCEL=' '" + stringHelper.new_line_s();
		}
		// Copies the clause text into join_a, so joinTarget can be reused for the next join.
		stringHelper.add_v(join_a, joinTarget.s);
		// Resetting these fields lets the next join start with an empty command, key text, ON text
		// and key lists.
		join_cmd_s = "";
		join_key_s = "";
		join_on_s = "";
		stringHelper.clear_v(join_key_my_a);
		stringHelper.clear_v(join_key_othor_a);
	}

}
