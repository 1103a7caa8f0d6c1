/*
 * Holds the shared state of one running program: scan settings, SQL clause text, screen, scroll
 * and line counters, per-result counters, join lists, and permission strings. These fields are
 * read and updated across the other parts of the partial class. The methods here do two jobs. The
 * _pmx pair normalises its arguments and asks the database helper for a string. repeat_set_b reads
 * a comma-separated pair of expressions from the current program text and evaluates them through
 * compute_b. z_n and z_mt_n have no initializer, so they must be assigned before any method here
 * runs.
 */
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
	public string set_data_data_s="";
	public char set_data_type_c;
	/// <summary>
	/// Starts as a one-element array, so reading index 0 works before the array is first replaced.
	/// </summary>
	private string[] o_insert_update_sx = { "?????" };
	private int i;
	private int j;
	/// <summary>
	/// These three are reused scratch holders rather than per-call locals. repeat_set_b resets
	/// i_n.i and j_n.i on every call and writes the second computed value into j_n.
	/// </summary>
	private ii_zz_l w_s_n = new ii_zz_l();
	private ii_zz_l i_n = new ii_zz_l();
	private ii_zz_l j_n = new ii_zz_l();
	private string section_nld_kind_s="";
	//============================================================
	//	項目スキャンプログラム
	//============================================================
	public int find_name_i=0;
	public ii_data_l find_name_data_n=new ii_data_l();
	public string find_name_kind_s="";
	private string[] sx;

	private string sql_select_s="";
	//============================================================
	//	キーなし項目スキャンプログラム
	//============================================================
	public string find_char_s="";
	public string find_char_not_s="";
	public string find_char_last_s="";
	public string find_char_last_not_s="";
	public string find_count_s="";
	public string find_repeat_s="";
	public string find_string_s="";
	public string find_string_not_s="";
	public string find_string_last_s="";
	public string find_string_last_not_s="";
	//============================================================
	//	データベース復元関数
	//============================================================
	public string restore_db_s="";
	//============================================================
	//	項目更新プログラム
	//============================================================
	public string o_into_s="";
	public string o_sql_s="";
	public string o_where_s="";

	//============================================================
	//	集約プログラム
	//============================================================
	public string having_s="";
	public string environment_s="";
	//============================================================
	//	sql文定数
	//============================================================
	public string space_s="";
	public string space_erase_s="";
	public string next_s="";
	/// <summary>
	/// Keyword strings kept in fields so clauses can be joined onto them. ORDER BY and GROUP BY
	/// carry a trailing space, so a column list can be appended directly.
	/// </summary>
	public string where_and_s="WHERE";
	public string order_by_s="ORDER BY ";
	public string group_by_s="GROUP BY ";
	public string cube_rollup_s="";
	//============================================================
	public bool sw_esc_b=true;
	private int modori_prog=0;
	public string modori_now_kind_s="";
	//================================================
	//	Ｗｉｎ指標　データー変数
	//================================================
	private readonly int SW_WORK=1;
	/// <summary>
	/// Mode codes for the sw_data switches. SW_NON through SW_ETC are 0 to 3 and SW_SET through
	/// SW_START (declared further down) are 4 to 6, so all seven stay distinct.
	/// </summary>
	private readonly int SW_NON=0;
	private readonly int SW_BEGIN_END=2;
	private readonly int SW_ETC=3;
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
	/// <summary>
	/// START and PERSON share 0 with BEGIN, so these are separate index sets and are not one
	/// enumeration; PASSWORD (1) likewise overlaps STOP_BEFORE.
	/// </summary>
	public readonly int START=0;
	public readonly int PERSON=0;
	public readonly int PASSWORD=1;
	/// <summary>
	/// Positions 0 to 6 in the order BEGIN, STOP_BEFORE, STOP_AFTER, END, SQL, COLOR, JUDGE.
	/// </summary>
	public readonly int BEGIN=0;
	public readonly int STOP_BEFORE=1;
	public readonly int STOP_AFTER=2;
	public readonly int END=3;
	public readonly int SQL=4;
	public readonly int COLOR=5;
	public readonly int JUDGE=6;
	public ii_section_l section_n;
	private int name2_start=0;
	/// <summary>
	/// Unlike the other repeat counters, the main repeat start defaults to 2 instead of 0.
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
	public ii_read_l[] read_nx=new ii_read_l[2];
	public ii_write_l[] write_nx=new ii_write_l[2];
	public ii_dir_l dir_n;
	public ii_dir_l dir_dir_n;
	private System.Collections.ArrayList copy_end_a = new System.Collections.ArrayList();
	private System.Collections.ArrayList copy_save_a = new System.Collections.ArrayList();
	public int save_now_cnt=0;
	public int now_cnt=0;
	private string cmd_s="";
	private string seq_s="";
	private ii_zz_l name_name_n=new ii_zz_l();
	private ii_zz_l name2_name_n=new ii_zz_l();
	public int exit_cnt=0;
	public int click_now_cnt=0;
	public int keyboard_cnt=0;
	public int keyboard_start_cnt=0;
	public int sw_program_next=0;
	public int sw_x_scroll=0;
	public int scroll_x_offset=0;
	public int scroll_x_offset_now=0;
	public int scroll_y_offset=0;
	public int scroll_y_offset_now=0;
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
	public int line_offset=1;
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
	/// <summary>
	/// -1 defaults, unlike the surrounding 0 defaults, so a test against -1 can tell that no
	/// message or skip position has been set yet.
	/// </summary>
	public int sw_msg=-1;
	public int skip_cnt=-1;
	public int line_now;
	public int record_cnt;
	public int record_start_cnt;
	//================================================
	//	Ｗｉｎ指標変数
	//================================================
	public bool sw_security_b=false;
	public int y_maximum=0;
	public int y_largechange=0;
	public int file_record_cnt=0;
	public int file_column_cnt=0;
	//================================================
	//	Ｗｉｎ指標変数
	//================================================
	private readonly int SW_SET=4;
	private readonly int SW_DATA=5;
	private readonly int SW_START=6;
	private int sw_data_save=0;
	private ii_zz_l name_copy_s_n=new ii_zz_l();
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
	public readonly int C_0=0;
	public readonly int C_1=1;
	public readonly int C_2=2;
	public readonly int C_3=3;
	public readonly int C_BEGIN_ENTER=4;
	public readonly int C_ERROR=5;
	public readonly int C_ERROR_SQL=6;
	public readonly int C_IF_ERROR=7;
	public readonly int C_JUDGE=8;
	public readonly int C_MAX=9;
	public readonly int C_PROGRAM=10;
	public readonly int C_PROGRAM_ERROR=11;
	public readonly int C_PROGRAM_TEST=12;
	public readonly int C_SAME=13;
	public readonly int C_SCROLL=14;
	public readonly int C_SMTP=15;
	public readonly int C_SQL_DBO=16;
	public readonly int C_SQL_D=17;
	public readonly int C_SQL_OUT=18;
	public readonly int C_SQL_O=19;
	public readonly int C_SQL_LOGIN=20;
	public readonly int C_SQL_TEST=21;
	public readonly int C_WIDTH=22;
	public readonly int C_HIGH=23;
	public readonly int C_2_KEY=24;
	public readonly int C_1_TABLE=25;
	public readonly int C_1_PROGRAM=26;
	public readonly int C_2_PROGRAM=27;
	public readonly int C_3_PROGRAM=28;
	public readonly int C_RESTORE_DB=29;
	public readonly int C_ROLLUP=30;
	public readonly int C_CUBE=31;

	/// <summary>
	/// Exactly 32 names, ordered to match the C_ constants. Inserting or reordering an entry shifts
	/// every later index and breaks that pairing.
	/// </summary>
	private readonly string[] CONTROL_SX={"0","1","2","3","BEGIN_ENTER","ERROR","ERROR_SQL","IF_ERROR","JUDGE","MAX","PROGRAM","PROGRAM_ERROR","PROGRAM_TEST","SAME","SCROLL","SMTP","SQL_DBO","SQL_D","SQL_OUT","SQL_O","SQL_LOGIN","SQL_TEST","WIDTH","HIGH","2_KEY","1_TABLE","1_PROGRAM","2_PROGRAM","3_PROGRAM","RESTORE_DB","ROLLUP","CUBE"};
	/// <summary>
	/// One slot per CONTROL_SX name, 32 in all, indexed by the same C_ constants.
	/// </summary>
	public int[] CONTROL_IX=new int[32];
	/// <summary>
	/// One-element defaults like o_insert_update_sx, so index 0 is readable before the arrays are
	/// replaced.
	/// </summary>
	public string[] text_sx={ "?????" };
	public string[] opt_org_sx;
	public string[] o_table_sx={ "?????" };
	public int column=1;
	public int sql_limit_org=0;
	public int begin_line=0;
	public int order_count=0;
	public int output_record_cnt=0;
	public int output_column_cnt=0;
	private int program_cnt=0;
	public int line=0;
	public int record_max;
	public string program_name_key_s="";
	public string program_name_key_sep_s="";
	public string program_name_data_s="";
	public string program_name_data_sep_s="";
	public string table_s="";
	/// <summary>
	/// Default alias for the main table when SQL text is built.
	/// </summary>
	public string table_alias_s="X1";
	public string page_s="";
	public string edit_error_s="";

	public string o_o_s="";
	public string table_edit_s="";
	public string data_all_s="";
	public string data_all_sql_s="";
	public string edit_s="";
	public string date_time_s="";

	public string arg_s="";

	public string code_s="1";
	public string date_s="";
	public string date_good_s="";
	public string date_time_good_s="";
	public string code39_s="";
	public string digit11_s="";
	public string jan_s="";
	public string full_size_s="";

	public string login_password_s="";
	public string login_id_s="";

	/// <summary>
	/// Permission defaults. job_permission_s and job_part_s are the values _pmx_wp_s passes on to
	/// the database helper.
	/// </summary>
	public string sql_permission_s="ZZZZ";
	public string job_permission_s="ZZZZ";
	public string job_permission_default_s="ZZZZ";
	public string job_part_s="ZZ";
	public string program_permission_s="ZZZY";
	public int random_i=100;
	private string sql_s="";

	public string upper_s="";
	public string lower_s="";

	public int split_char_count=0;
	public int split_form_count=0;

	public string program_s="";
	public string wmi_s="";

	/// <summary>
	/// Six slots each for record, count and column counters and switches, while sql0_a to sql3_a
	/// give four statement lists; index ranges must stay within these sizes.
	/// </summary>
	public int[] sql_record_cnt_ix=new int[6];
	public string program_read_data_s="";
	public int[] sql_cnt_ix=new int[6];
	public int[] sql_column_cnt_ix=new int[6];
	public int[] sw_sql_ix=new int[6] { 0, 0, 0, 0, 0, 0 };
	public System.Collections.ArrayList set_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList data_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList work_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList etc_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList form_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList form_data_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList name_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList name_start_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList name_end_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList save_now_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList now_a = new System.Collections.ArrayList();
	private ii_zz_l w_data_dummy_s_n=new ii_zz_l();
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
	public System.Collections.ArrayList join_key_othor_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList join_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList keep_table_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList keep_alias_a = new System.Collections.ArrayList();
	public string continue_s="";
	public string and_space_s="";
	public System.Collections.ArrayList xml_a = new System.Collections.ArrayList();
	public System.Collections.ArrayList json_a = new System.Collections.ArrayList();
	public string variable_s="";
	public string join_cmd_s="";
	public string join_table_s="";
	public string join_key_s="";
	public string join_on_s="";
	public bool sw_text_b = false;
	public string url_encode_s="";
	public string url_s="";
	private ii_zz_l w_sya_n=new ii_zz_l();
	private ii_zz_l w_ast_n = new ii_zz_l();
	private ii_zz_l w_amp_n = new ii_zz_l();
	private ii_zz_l w_at_n = new ii_zz_l();
	public string url_decode_s = "";
	/// <summary>
	/// Encoding name used for URL encoding and decoding, held as text.
	/// </summary>
	public string url_encode_decode_s="UTF-8";
	public int rc;
	public string sel_s;
	public string sel_test_s;

	/// <summary>
	/// Shared helper objects used by every method shown. They have no initializer and must be set
	/// before any call.
	/// </summary>
	private ii_z_l z_n;
	private ii_z_mt_l z_mt_n;
	private ii_data_l section_data_n=null;
	private ii_data_l w_data_n;

	//================================================
	//	Ｗｉｎ指標変数
	//================================================
	public ii_serialport_l[] serialport_nx=new ii_serialport_l[2];

	public ii_paint_list_l paint_list_n=new ii_paint_list_l();


	/// <summary>
	/// Shortcut that fixes the name to "_WP" and takes the real/test and input/output modes from
	/// z_n. Permission and part come from this object's job fields.
	/// </summary>
	public string _pmx_wp_s()
	{
		return _pmx_s("_WP",z_n.real_test_s, z_n.inp_out_s, job_permission_s, job_part_s);
	}
	/// <summary>
	/// Normalises each argument into a fixed set of forms, then returns whatever z_mt_n.db_n.db_s
	/// builds from them, together with z_n.db_c and z_n itself.
	/// </summary>
	public string _pmx_s(string s_si,  string real_test_si, string inp_out_si,string permission_si,string part_si)
	{
		// A name shorter than 3 gets an underscore in front. So does a name where z_n.get_c(s_si,
		// 2) is neither 'M' nor 'W'. For example, "AB" becomes "_AB" through the length test
		// alone.
		if (z_n.length(s_si) < 3 || z_n.equal_b(z_n.get_c(s_si, 2), 'M', 'W') == false) s_si = "_" + s_si;
		// Any value that z_n.equal_b does not match to "REAL" is replaced by "TEST", so only two
		// modes reach db_s.
		if (z_n.equal_b(real_test_si, "REAL") == false) real_test_si = "TEST";
		// "OUT" and "O" pass through unchanged; everything else, including null or empty text,
		// becomes "I".
		if (z_n.equal_b(inp_out_si, "OUT", "O") == false) inp_out_si = "I";
		return z_mt_n.db_n.db_s(s_si, real_test_si, inp_out_si, permission_si, part_si, z_n.db_c, z_n);
	}
	//============================================================
	//	Ｗｉｎ指標項目計算プログラム
	//============================================================
	private bool repeat_set_b(ii_zz_l i_ni, ii_zz_l j_ni)
	{
		// Runs edit_b over the current program text in place before reading it; its bool result is
		// ignored.
		z_mt_n.edit_b(z_n.prog_s_n, z_n.prog_s_n.s);
		ii_zz_l a = new ii_zz_l();
		// Takes the program text starting at the current position z_n.prog_n.i, so only what
		// follows the position is parsed.
		a.s = z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
		z_mt_n.space_cut_v(a);
		// sx is a shared field, so this split replaces whatever an earlier scan left there. For
		// example, remaining text "A,B" gives parts "A" and "B".
		sx = z_n.split_sx(a.s, ',');
		// Defaults of 0 and 1 are set before evaluation, so a missing second part leaves j_n.i at
		// 1.
		i_n.i = 0;
		j_n.i = 1;
		// The first part is trimmed and evaluated into the caller's holder; failure here stops the
		// method before the second part is read.
		if (compute_b(i_ni, z_n.trim_s(sx[0])) == false)
		    return false;
		// With text "A" there is a single part, the block is skipped and the method returns true.
		if (1 < z_n.count(sx))
		{
			// Only the first two parts are used; for "A,B,C" the "C" is never evaluated.
			if (compute_b(j_n, z_n.trim_s(sx[1])) == false)
			    return false;
		}
		return true;
	}
}
