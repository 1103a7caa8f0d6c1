using System.Collections;
using System.Windows.Forms;
using System.IO;                            //StreamWriter
using System.Net.Mail;
using System.Web;                           //System.Web.dll参照追加
using System.Text.RegularExpressions;       //Regex
using System.Data.SqlClient;                //SqlConnection
using System.IO.Ports;


public partial class ii_program_l
{
	//============================================================
	//	データ初期化処理(PC_WORKSET,PC_WORK,PC_PCMETER,PC_ETC,PC_DATA)
	//============================================================
	public ii_data_l set_data_data_n = null;
	public string set_data_data_s;
	public char set_data_type_c;
	private string[] o_insert_update_sx = null;
	private int CursorIndex;
	private int CursorIndex2;
	/// <summary>
	/// These holders are reused across calls instead of being created per scan. Their contents stay
	/// valid only until the next call that resets them.
	/// </summary>
	private ValueHolder WorkStringNode = new ValueHolder();
	private ValueHolder IndexNode = new ValueHolder();
	private ValueHolder Index2Node = new ValueHolder();
	private string section_nld_kind_s;
	//============================================================
	//	項目スキャンプログラム
	//============================================================
	public int find_name_i;
	public ii_data_l find_name_data_n;
	public string find_name_kind_s;
	private string[] SplitCells;

	private string sql_select_s;
	//============================================================
	//	キーなし項目スキャンプログラム
	//============================================================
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
	//============================================================
	//	データベース復元関数
	//============================================================
	public string restore_db_s;
	//============================================================
	//	項目更新プログラム
	//============================================================
	public string o_into_s;
	public string o_sql_s;
	public string o_where_s;

	//============================================================
	//	集約プログラム
	//============================================================
	public string having_s;
	public string environment_s;
	//============================================================
	//	sql文定数
	//============================================================
	public string space_s;
	public string space_erase_s;
	public string next_s;
	public string where_and_s;
	public string order_by_s;
	public string group_by_s;
	public string cube_rollup_s;
	//============================================================
	public bool EscapePressed;
	private int modori_prog;
	public string modori_now_kind_s;
	//================================================
	//	Ｗｉｎ指標　データー変数
	//================================================
	private readonly int SW_WORK;
	private readonly int NonMode;
	private readonly int SW_BEGIN_END;
	private readonly int EtcMode;
	public ii_data_l msg_data_n;
	private int sw_data;
	private int sw_comment;
	private int sw_comment2;
	public ii_data_l data_n;
	//================================================
	//	Ｗｉｎ指標変数
	//================================================
	public ii_data_l now_n;
	//================================================
	//	Ｗｉｎ指標現在場所
	//================================================
	private int name_start=0;
	public string save_now_kind_s;
	public string now_kind_s;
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
	public ii_section_l section_n;
	private int name2_start=0;
	/// <summary>
	/// The loop start values begin at different offsets (repeat_start at 2, the others at 0). Code
	/// that resets them must keep each one's own starting value.
	/// </summary>
	private int repeat_start=2;
	private int repeat_max=0;
	private int repeat_cnt;
	private int repeat2_start=0;
	private int repeat2_max=0;
	private int repeat2_cnt=0;
	private int repeat0_start=0;
	private int repeat0_max=0;
	private int repeat0_cnt=0;
	//================================================
	//	Ｗｉｎ指標変数
	//================================================
	public ii_read_l[] read_nx;
	public ii_write_l[] write_nx;
	public ii_dir_l dir_n;
	public ii_dir_l dir_dir_n;
	/// <summary>
	/// ArrayLists hold untyped entries. Readers must cast to the type the writer stored.
	/// </summary>
	private System.Collections.ArrayList copy_end_a = new System.Collections.ArrayList();
	private System.Collections.ArrayList copy_save_a = new System.Collections.ArrayList();
	public int save_now_cnt=0;
	public int now_cnt=0;
	private string cmd_s="";
	private string seq_s="";
	private ValueHolder name_name_n=null;
	private ValueHolder name2_name_n=null;
	public int exit_cnt=0;
	public int click_now_cnt=0;
	public int keyboard_cnt=0;
	public int keyboard_start_cnt=0;
	public int sw_program_next=0;
	public int sw_x_scroll=0;
	public int scroll_x_offset;
	public int scroll_x_offset_now;
	public int scroll_y_offset;
	public int scroll_y_offset_now;
	public int scroll_cnt;
	public int data_input_end_cnt=0;
	public int set_input_end_cnt=0;
	public int set_input_start=0;
	public int click_set_top=0;
	public int click_set_bottom=0;
	public int click_data_top=0;
	public int click_data_bottom=0;
	public int form_max=0;
	public int form_x_max=0;
	public int form_y_max=0;
	public int form_right_max;
	public int line_cnt;
	public int click_line_cnt=0;
	public int line_max;
	public int line_default=0;
	public int line_start=0;
	public int line_occurs=0;
	public int line_offset=0;
	public int column_cnt;
	public int click_column_cnt;
	public int column_max;
	public int column_occurs=0;
	public int cancel=0;
	public int data_key_cnt=0;
	public int form_column_offset=0;
	public int column_offset=0;
	public int scroll_cnt_start=0;
	public int scroll_cnt_max=0;
	public int scroll_x_line_top=0;
	public int scroll_y_line_top=0;
	public int sw_y_scroll=0;
	public int page_now=0;
	public int page_max=0;
	public int sw_msg=0;
	public int skip_cnt=1;
	public int line_now;
	public int record_cnt;
	public int record_start_cnt;
	//================================================
	//	Ｗｉｎ指標変数
	//================================================
	public bool sw_security_b=false;
	public int y_maximum=0;
	public int y_largechange;
	public int file_record_cnt=0;
	public int file_column_cnt=0;
	//================================================
	//	Ｗｉｎ指標変数
	//================================================
	private readonly int SW_SET;
	private readonly int SW_DATA;
	private readonly int SW_START;
	private int sw_data_save=0;
	private ValueHolder name_copy_s_n;
	private int sw_tran=0;
	private int exit2_cnt=0;
	private System.Windows.Forms.Keys modori_keys=new System.Windows.Forms.Keys();
	private bool sw_data_first_b=true;
	//================================================
	//	Ｗｉｎ指標入力項目設定プログラム
	//================================================
	public ii_keyboard_l keyboard_n = new ii_keyboard_l();
	private int sw_caret_keep;
	private int sw_form;
	private int form_occurs_start=0;
	/// <summary>
	/// set_start and data_start begin at 1 and 2, so set items come before data items by default.
	/// </summary>
	private int set_start=1;
	private int data_start=2;
	private int program_no;
	private int record_limit;
	private int record_down_limit;

	//============================================================
	public bool sw_click_program_b=false;
	public bool sw_resize_b=false;
	public bool sw_set_input_b=false;
	public bool sw_set_key_input_b=false;


	//＊＊＊＊＊＊＊＊＊＊＊＊＊
	//　ＳＱＬ文章対応
	//＊＊＊＊＊＊＊＊＊＊＊＊＊
	public readonly int ControlZero;
	public readonly int ControlOne;
	public readonly int ControlTwo;
	public readonly int ControlThree;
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
	public readonly int ControlSmtp;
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

	private readonly string[] CONTROL_SX;
	public int[] CONTROL_IX;
	public string[] text_sx;
	public string[] opt_org_sx;
	public string[] o_table_sx;
	public int column=1;
	public int sql_limit_org=0;
	public int begin_line=0;
	public int order_count;
	public int output_record_cnt=0;
	public int output_column_cnt;
	private int program_cnt=0;
	public int line=0;
	public int record_max;
	public string program_name_key_s;
	public string program_name_key_sep_s="";
	public string program_name_data_s;
	public string program_name_data_sep_s;
	public string table_s;
	public string table_alias_s;
	public string page_s;
	public string edit_error_s="";

	public string OuterOuterText;
	public string table_edit_s;
	public string data_all_s;
	public string data_all_sql_s;
	public string edit_s;
	public string date_time_s;

	public string arg_s;

	public string code_s;
	public string date_s;
	public string date_good_s;
	public string date_time_good_s;
	public string code39_s;
	public string digit11_s;
	public string JanText;
	public string full_size_s;

	public string login_password_s;
	public string login_id_s;

	public string sql_permission_s;
	public string job_permission_s;
	public string job_permission_default_s;
	public string job_part_s;
	public string program_permission_s;
	public int random_i;
	private string sql_s="";

	public string upper_s;
	public string lower_s;

	public int split_char_count;
	public int split_form_count;

	public string program_s;
	public string WmiText;

	public int[] sql_record_cnt_ix;
	public string program_read_data_s;
	public int[] sql_cnt_ix;
	public int[] sql_column_cnt_ix;
	public int[] sw_sql_ix;
	public System.Collections.ArrayList set_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList data_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList work_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList EtcList = new System.Collections.ArrayList();
	public System.Collections.ArrayList form_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList form_data_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList name_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList name_start_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList name_end_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList save_now_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList now_a = new System.Collections.ArrayList();
	private ValueHolder w_data_dummy_s_n;
	public System.Collections.ArrayList Font_name_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList font_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList sql0_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList sql1_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList sql2_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList sql3_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList msg_a = new System.Collections.ArrayList();

	public System.Collections.ArrayList table_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList join_alias_my_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList join_alias_other_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList join_key_my_a = new System.Collections.ArrayList();
	/// <summary>
	/// The spelling join_key_othor_a differs from join_alias_other_a. Code that looks up the other
	/// side's join keys must use this exact field name.
	/// </summary>
	public System.Collections.ArrayList join_key_othor_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList join_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList keep_table_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList keep_alias_a = new System.Collections.ArrayList();
	public string continue_s;
	public string and_space_s;
	public System.Collections.ArrayList xml_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList json_a = new System.Collections.ArrayList();
	public string variable_s;
	public string join_cmd_s;
	public string join_table_s;
	public string join_key_s;
	public string join_on_s;
	public bool sw_text_b = false;
	public string url_encode_s="";
	public string url_s="";
	private ValueHolder SyaNode=new ValueHolder();
	private ValueHolder AstNode = new ValueHolder();
	private ValueHolder AmpNode = new ValueHolder();
	private ValueHolder AtNode = new ValueHolder();
	public string url_decode_s = "";
	public string url_encode_decode_s="";
	public int ReturnCode;
	public string SelectText;
	public string sel_test_s;

	private StringHelper RuntimeNode;
	private JobController DatabaseHostNode;
	private ii_data_l section_data_n;
	private ii_data_l w_data_n;

	//================================================
	//	Ｗｉｎ指標変数
	//================================================
	public ii_serialport_l[] serialport_nx;

	public ii_paint_list_l paint_list_n;


	/// <summary>
	/// Name for the WP object of the current job. Mode and direction come from the runtime
	/// settings, and permission and part come from this job's fields. Changing job_permission_s or
	/// job_part_s before calling this changes the name built.
	/// </summary>
	public string BuildWpName()
	{
		return BuildPmxName("_WP",RuntimeNode.real_test_s, RuntimeNode.inp_out_s, job_permission_s, job_part_s);
	}
	/// <summary>
	/// Builds a permission-aware database object name from a name stem, real/test mode,
	/// input/output direction, permission and part. The mode and direction are forced into fixed
	/// sets first, so db_s never receives an unexpected value for either.
	/// </summary>
	public string BuildPmxName(string s_si,  string real_test_si, string inp_out_si,string permission_si,string part_si)
	{
		// Prefix an underscore unless the name is at least three characters and its character at
		// position 2, as read by get_c, is 'M' or 'W'. BuildWpName passes "_WP", which is exactly
		// three characters long, so only the character test decides whether it gains a second
		// underscore.
		if (RuntimeNode.length(s_si) < 3 || RuntimeNode.equal_b(RuntimeNode.get_c(s_si, 2), 'M', 'W') == false) s_si = "_" + s_si;
		// Any value other than REAL, including an unset one, falls back to TEST. Only an explicit
		// REAL reaches db_s as REAL.
		if (RuntimeNode.equal_b(real_test_si, "REAL") == false) real_test_si = "TEST";
		if (RuntimeNode.equal_b(inp_out_si, "OUT", "O") == false) inp_out_si = "I";
		// Permission and part are forwarded unchanged. The database kind comes from
		// RuntimeNode.db_c, so the same arguments can give different names per database product.
		return DatabaseHostNode.db_n.db_s(s_si, real_test_si, inp_out_si, permission_si, part_si, RuntimeNode.db_c, RuntimeNode);
	}
	//============================================================
	//	Ｗｉｎ指標項目計算プログラム
	//============================================================
	private bool repeat_set_b(ValueHolder i_ni, ValueHolder j_ni)
	{
		// Reads the repeat bounds that follow the current position in the program line. It
		// computes the first comma-separated value into i_ni and the second into Index2Node. It
		// returns false as soon as either computation fails.
		DatabaseHostNode.edit_b(RuntimeNode.prog_s_n, RuntimeNode.prog_s_n.s);
		ValueHolder a = new ValueHolder();
		// Only the text from the position in prog_n.i onward is parsed. The earlier part of the
		// program line is not split.
		a.s = RuntimeNode.substring_s(RuntimeNode.prog_s_n.s, RuntimeNode.prog_n.i);
		DatabaseHostNode.space_cut_v(a);
		// SplitCells is a shared field, so this overwrites any cells left from an earlier scan.
		SplitCells = RuntimeNode.split_sx(a.s, ',');
		// Both index holders are reset before every parse. Values from the previous repeat are
		// therefore never carried into this one.
		IndexNode.i = 0;
		// A second value is optional. With input "3" only the first cell is computed and
		// Index2Node stays at this 1, while "3, 5" computes both. Cells after the second are
		// ignored.
		Index2Node.i = 1;
		// A failure on the first value returns at once, so the second value is not computed and
		// Index2Node keeps the 1 set above.
		if (compute_b(i_ni, RuntimeNode.trim_s(SplitCells[0])) == false)
		    return false;
		// Checked through count, so a line with no comma never reads SplitCells[1].
		if (1 < RuntimeNode.count(SplitCells))
		{
			if (compute_b(Index2Node, RuntimeNode.trim_s(SplitCells[1])) == false)
			    return false;
		}
		return true;
	}
}
