/*
 * Drives a screen-based database program. It registers the edited table and runs the main SELECT,
 * whose rows land in sql0_a. It builds and runs UPDATE or INSERT statements inside transactions,
 * with the STOP_BEFORE and STOP_AFTER sections around them. run_sql_b fills sql0_a and the record
 * and page counters, then form_data_b copies one page of those rows into the data_a fields and
 * paints them; the scroll_y methods move record_start_cnt and reload through the same path.
 * data_save_v and data_cancel_v snapshot and restore field values and brushes, while the find and
 * get_data lookups resolve names across the field lists. The cursor state in now_kind_s, now_cnt,
 * now_a, line and column is shared by these methods, which is why form_data_b saves and restores
 * it around its loop.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;

partial class ii_program_l
{
	/// <summary>
	/// Adds table_s under its alias to the join and keep lists, then hands it to sql_n.set_table.
	/// Returns false, with err_s set only in the alias case, when the alias begins with "S" or
	/// set_table returns nonzero.
	/// </summary>
	bool set_table_b() {
		// This check runs before anything is added, so a refused alias leaves every list
		// unchanged.
		if(RuntimeNode.starts_with_b(table_alias_s,"S")) {
			RuntimeNode.err_s="bad (alias name S..) ("+table_alias_s+")";
			return false;
		}
		// An empty alias becomes "X1", so the FROM clause below always gets a non-empty alias.
		if(RuntimeNode.equal_b(table_alias_s,"")) table_alias_s="X1";
		// The three join lists each get one entry here, which keeps them aligned by index; the
		// base table has no partner alias, hence the empty string.
		RuntimeNode.add_v(join_alias_my_a,table_alias_s);
		RuntimeNode.add_v(join_alias_other_a,"");
		RuntimeNode.add_v(join_a,"FROM "+table_s+" "+table_alias_s);
		RuntimeNode.add_v(keep_alias_a,table_alias_s);
		RuntimeNode.add_v(keep_table_a,table_s);
		if(0 != DatabaseHostNode.sql_n.set_table(table_a,"&"+table_alias_s,DatabaseHostNode.edit_s(table_s),RuntimeNode.inp_out_s,0)) return false;
		// When the first z_value_sx entry is "0", Z_CANCEL_WHERE is set to "-" in sw_a.
		if(RuntimeNode.equal_b(DatabaseHostNode.sql_n.z_value_sx[0],"0")) DatabaseHostNode.set_name_data_b(RuntimeNode.sw_a,"Z_CANCEL_WHERE","-");
		return true;
	}
	/// <summary>
	/// Sizes the form height unless CONTROL_IX[C_HIGH] is set. For example, with a desktop height
	/// of 40 and i_ii 55, form_y_max becomes 40 and vertical scrolling turns on; with i_ii 30,
	/// form_y_max becomes 30 and the method returns without enabling scrolling.
	/// </summary>
	void form_high_v(int i_ii) {
		if(0 == CONTROL_IX[C_HIGH]) {
			// When the control is set, neither branch runs and only sw_y_scroll is turned on.
			if(DatabaseHostNode.form_y_desktop < i_ii) {
				form_y_max=DatabaseHostNode.form_y_desktop;
				sw_resize_b=true;
			}
			else {
				form_y_max=i_ii;
				sw_resize_b=true;
				return;
			}
		}
		sw_y_scroll=1;
	}
	/// <summary>
	/// Same rule as form_high_v for the width. When horizontal scrolling ends up on, form_right_max
	/// also keeps the full requested width i_ii.
	/// </summary>
	void form_width_v(int i_ii) {
		if(0 == CONTROL_IX[C_WIDTH]) {
			if(DatabaseHostNode.form_x_desktop < i_ii) {
				form_x_max=DatabaseHostNode.form_x_desktop;
				sw_resize_b=true;
			}
			else {
				form_x_max=i_ii;
				sw_resize_b=true;
				return;
			}
		}
		sw_x_scroll=1;
		form_right_max=i_ii;
	}
	/// <summary>
	/// Paints each form_data_a entry whose line falls in begin_ii..end_ii inclusive, shifted down
	/// by line_ii. The field CursorIndex serves as the loop counter and ends equal to the list
	/// count.
	/// </summary>
	void form_display_v(int begin_ii, int end_ii, int line_ii) {
		for(CursorIndex=0; RuntimeNode.count(form_data_a)>CursorIndex; CursorIndex++) {
			ii_data_l data_n=(ii_data_l)RuntimeNode.get_n(form_data_a,CursorIndex);
			if(data_n.line >= begin_ii && data_n.line <= end_ii)
				display_v(data_n.data_s,line_ii+data_n.line,data_n.column,RuntimeNode.form_length(data_n.data_s),'N');
		}
	}
	/***** BEGIN *****/
	public void begin2_v() {
		// Starts a run: runs the BEGIN section, enters DATA or SET mode, then hands control to
		// main_v.
		line=begin_line;

		// A failing BEGIN section aborts the whole run through sw_err.
		if(0 != section("BEGIN",BEGIN)) { /* **** 2007-11-28 */
			DatabaseHostNode.sw_err=RuntimeNode.SW_ABORT;
			return;
		}
		if(-2 == RuntimeNode.sw_program) return; /* **** 2006-02-26 */
		// Returns without entering main_v when sw_program is non-negative and differs from the
		// number of entries in program_list_n.
		if(0 <= RuntimeNode.sw_program && RuntimeNode.sw_program != DatabaseHostNode.program_list_n.a.Count) return; /* **** 2006-02-22 */

		// Program kind 'M' and the program named "NOT" go straight to the data fields. Others
		// begin on the SET fields, drawing set_a[0] first when set_start is 0 and placing the
		// cursor on set_a[1].
		if( 'M' == DatabaseHostNode.program_c || RuntimeNode.equal_b(program_s,"NOT") ) {
			begin_data_v();
			data_save_v("DATA");
		}
		else {
			if(0 == set_start) display_v(0,(ii_data_l)set_a[0],"SET");
			begin_set_b(1);
		}
		// main_v starts with no key when C_BEGIN_ENTER is 0 and any of the three conditions holds;
		// otherwise it is started as if Enter had been pressed.
		main_v((CONTROL_IX[C_BEGIN_ENTER] == 0&&
			(RuntimeNode.equal_b(program_s,"NOT")||
			1==DatabaseHostNode.program_list_n.a.Count||
			-1!=set_input_end_cnt) ?Keys.None:Keys.Enter),
			false,0);
	}
	void begin_data_v() {
		now_kind_s="DATA";
		now_cnt=data_start;
		keyboard_start_cnt=-1;
		now_a=data_a;
		// For example, with line_offset 3 and line_start 5 the cursor line is 7; when line_start
		// is 0 or negative, the line is just line_offset.
		line=line_offset+(0<line_start ? line_start - 1 :0);
		column=column_offset;
	}
	/// <summary>
	/// Points the cursor at set_a from start_ii at position 0,0 and snapshots the SET values so
	/// that data_cancel_v("SET") can restore them.
	/// </summary>
	void begin_set_b(int start_ii) {
		now_kind_s="SET";
		now_cnt=start_ii;
		keyboard_start_cnt=-1;
		now_a=set_a;
		keyboard_cnt=set_input_start;
		line=column=0;
		data_save_v("SET");
	}
	/// <summary>
	/// Builds an UPDATE on table_edit_s. CANCEL sets only the Z columns from z_update_s. Every
	/// other mode also sets the data columns listed by sql_data_all_s, and the key columns ('K')
	/// are joined with AND in the WHERE clause.
	/// </summary>
	string update_s(string s_si) { /* Z-UPDATE */
		string m;
		if( !s_si.Equals("CANCEL") )
		{
		  m = sql_data_all_s(",",' ',1,s_si);
		}
		else{
		    m ="";
		}
		// A CHANGE with nothing to set returns "" and signals through sw_msg; callers test sw_msg,
		// not the returned string.
		if(s_si.Equals("CHANGE") && RuntimeNode.equal_b(m,""))	{
			sw_msg=DatabaseHostNode.txt_ng_same;
			return "";
		}
		return "UPDATE "+table_edit_s+
			" SET "+
			(s_si.Equals("CANCEL")?"":m + program_name_data_sep_s ) +
					DatabaseHostNode.z_update_s(s_si,"","")+
			" WHERE "+sql_data_all_s(" AND ",'K',1,"");
	}
	/// <summary>
	/// Runs an UPDATE in CHANGE mode and returns 0 on success or nonzero on failure, leaving the
	/// result message in sw_msg.
	/// </summary>
	int program_change(int sw_ii) {
		int m, n, sw;
		sw=0;
		// For INPUT with sw_ii 0, each field whose mark1_c is ' ' is checked in order against
		// sql_a from index 1; the first mismatch fails with txt_ng_data before anything is
		// written.
		if( program_s.Equals("INPUT") && 0==sw_ii ) { /* **** 2008-01-05 */
			m=1;
			n=1;
			for(; m<data_a.Count; m++) {
				if(' ' != ((ii_data_l)data_a[m]).mark1_c) continue;
				if( !((ii_data_l)data_a[m]).compare_save_b((string)DatabaseHostNode.sql_n.sql_a[n++],RuntimeNode) ) {
					sw_msg=DatabaseHostNode.txt_ng_data;
					return 1;
				}
			}
		}
		// sw_msg is cleared to -1 so that update_s can report an empty change through it.
		sw_msg=-1;
		string s=update_s("CHANGE");
		// An empty change is an error only when sw_ii is 0. Otherwise the UPDATE is skipped, sw
		// stays 0 and txt_ok_3 is reported.
		if( -1 != sw_msg && 0==sw_ii ) return 1;
		if( -1 == sw_msg ) sw=DatabaseHostNode.sql_n.sql_usr(s,RuntimeNode.inp_out_s);
		if(0==sw) sw_msg=DatabaseHostNode.txt_ok_3;
		else sw_msg=DatabaseHostNode.txt_ng_xxxx;
		return sw;
	}
	int program_cancel() {
		int sw=DatabaseHostNode.sql_n.sql_usr(update_s("CANCEL"),RuntimeNode.inp_out_s);
		if(0==sw) sw_msg=DatabaseHostNode.txt_ok_1;
		else sw_msg=DatabaseHostNode.txt_ng_xxxx;
		return sw;
	}
	/// <summary>
	/// Uses an INSERT when the last select found no row (db_record_cnt 0) and an UPDATE in ADD mode
	/// otherwise. The INSERT lists key, data and Z columns in the same order as their values.
	/// </summary>
	int program_add_v() {
		int sw;
		string m;

		if(0==RuntimeNode.db_record_cnt) {
			m="INSERT INTO "+table_edit_s+
			  "("+program_name_key_s+
			  program_name_data_sep_s+
			  program_name_data_s+
			  ","+DatabaseHostNode.z_insert_name_s()+
			  ")VALUES("+sql_data_all_s(",",'K',0,"")+
			  program_name_data_sep_s+
			  sql_data_all_s(",",' ',0,"")+
			  ","+DatabaseHostNode.z_insert_value_s()+
			  ")";
		}
		else m=update_s("ADD");
		sw=DatabaseHostNode.sql_n.sql_usr(m,RuntimeNode.inp_out_s);
		if(0==sw) sw_msg=DatabaseHostNode.txt_ok_2;
		else sw_msg=DatabaseHostNode.txt_ng_xxxx;
		return sw;
	}
	/// <summary>
	/// Applies the action in data_a[0] ("1" cancel, "2" add, "3" change, anything else none). label
	/// works as a forward jump: every stage runs only while label is at or below its own value, so
	/// raising label skips ahead. Returns 0 after a commit and 1 after an error or stop, rolling
	/// back any open transaction.
	/// </summary>
	int program_i(int sw_ii,string real_test_si) {
		int sw=0;
		string n=((ii_data_l)data_a[0]).data_s; /* "" = normal "1" = update "2" = insert "3" = update or insert */
		RuntimeNode.err_s="";
		RuntimeNode.real_test_s=real_test_si;
		int label=0;
		int INPUT=1;
		int PROGRAM_CHANGE=2;
		int OUTPUT=3;
		int AFTER=4;
		int NORMAL=5;
		int ERROR=6;
		int STOP=7;

		// A positive modori_prog resumes a run: a STOP_BEFORE kind re-enters at INPUT and reruns
		// that section, and any other kind re-enters at AFTER.
		if(0 < modori_prog) {
			if(RuntimeNode.starts_with_b(modori_now_kind_s,"STOP_BEFORE")) label=INPUT;
			else label=AFTER;
		}
		// When both STOP_BEFORE texts are empty, no transaction is opened yet; otherwise it is
		// opened first so that the section runs inside it.
		if( 0 == label ) /* for performance */
		{
			if( RuntimeNode.equal_b(((ii_data_l)EtcList[STOP_BEFORE]).section1_s,"") &&
				RuntimeNode.equal_b(((ii_data_l)EtcList[STOP_BEFORE]).section2_s,"") )
				label=PROGRAM_CHANGE;
			else if(0!=DatabaseHostNode.sql_n.sql_usr("BEGIN TRANSACTION",RuntimeNode.inp_out_s)) label=STOP;
			else sw_tran=1;
		}
		if( INPUT >= label )
		if( 0 != section("STOP_BEFORE",STOP_BEFORE) ) {
			sw_msg=DatabaseHostNode.txt_ng_xxxx;
			label=STOP;
		} else {
			// sw_program -2 returns 0 at once, without reaching the commit or rollback below.
			if(-2 == RuntimeNode.sw_program) return 0; /* **** 2006-02-26 */
			RuntimeNode.real_test_s=real_test_si; /* **** 2003-09-20 */
		}
		if( PROGRAM_CHANGE >= label ) {
		// The loop body runs once; each break jumps to the stage now held in label.
		for( ; ; ) {
			// With no table, no key, or C_PROGRAM set, nothing is written and control goes to
			// OUTPUT; the three controls below do the same for their own action.
			if( RuntimeNode.equal_b(table_s,"") ||
			    RuntimeNode.equal_b(program_name_key_s,"") ||
				0 != CONTROL_IX[C_PROGRAM] ) {
				label=OUTPUT;
				break;
			}
			if( CONTROL_IX[C_1_PROGRAM] != 0 && RuntimeNode.equal_b(n,"1") ) {
				label=OUTPUT;
				break;
			}
			if( CONTROL_IX[C_2_PROGRAM] != 0 && RuntimeNode.equal_b(n,"2") ) {
				label=OUTPUT;
				break;
			}
			if( CONTROL_IX[C_3_PROGRAM] != 0 && RuntimeNode.equal_b(n,"3") ) {
				label=OUTPUT;
				break;
			}
			if( RuntimeNode.equal_b(n,"3","2","1") )
			{
				DatabaseHostNode.trace_v(0,"*==(PROGRAM("+n+")["+RuntimeNode.real_test_s+"])==*");
			}
			if(0 == sw_tran)
			if(0 != DatabaseHostNode.sql_n.sql_usr("BEGIN TRANSACTION",RuntimeNode.inp_out_s)) {
				label=STOP;
				break;
			}
			sw_tran=1;
			// Reads Z_CANCEL for the current key, plus the data columns for action "3". A failed
			// read stops the run only when sw_ii is 0.
			if(0 != DatabaseHostNode.sql_n.sql_usr(get_sql_select_s(
				"Z_CANCEL"+(RuntimeNode.equal_b(n,"3") && ! RuntimeNode.equal_b(program_name_data_s,"") ?
				","+program_name_data_s : ""),1),RuntimeNode.inp_out_s)) {
				if(0 == sw_ii) {
					label=STOP;
					break;
				}
			}
			// For an add, a found row whose first column is empty fails with txt_ng_find when
			// sw_ii is 0.
			if(RuntimeNode.equal_b(n,"2")) {
				if(0!=RuntimeNode.db_record_cnt && 0<DatabaseHostNode.sql_n.sql_a.Count && RuntimeNode.equal_b((string)DatabaseHostNode.sql_n.sql_a[0],"")) {
					if(0 == sw_ii) {
						sw_msg=DatabaseHostNode.txt_ng_find;
						label=ERROR;
						break;
					}
				}
			}
			else if(RuntimeNode.equal_b(0,RuntimeNode.db_record_cnt,DatabaseHostNode.sql_n.sql_a.Count)) {
				// With no row and sw_ii nonzero, "1" leaves the loop with sw 0, "3" becomes an add
				// and others become no action. For example, "3" with no row becomes "2", and
				// program_add_v inserts because db_record_cnt is 0.
				if(0 == sw_ii) {
					sw_msg=DatabaseHostNode.txt_ng_none;
					label=ERROR;
					break;
				}
				if(RuntimeNode.equal_b(n,"1")) break;
				if(RuntimeNode.equal_b(n,"3")) n="2"; else n="";
			}
			else if(!RuntimeNode.equal_b((string)DatabaseHostNode.sql_n.sql_a[0],"")){
				if(0 == sw_ii) {
					sw_msg=DatabaseHostNode.txt_ng_1;
					label=ERROR;
					break;
				}
				if(RuntimeNode.equal_b(n,"1")) break;
				if(RuntimeNode.equal_b(n,"3")) n="2"; else n="";
			}
			if(RuntimeNode.equal_b(n,"3")) sw=program_change(sw_ii);
			else if(RuntimeNode.equal_b(n,"1")) sw=program_cancel();
			else if(RuntimeNode.equal_b(n,"2")) sw=program_add_v();
			else sw=0;
			if(0 != sw) {
				label=ERROR;
				break;
			}
			break;
			}
		}
		if( OUTPUT >= label )
		{
			// The success message follows the original data_a[0] value, not n as it may have been
			// rewritten above.
			if( RuntimeNode.equal_b( ((ii_data_l)data_a[0]).data_s,"2")) sw_msg=DatabaseHostNode.txt_ok_2;
			else if( RuntimeNode.equal_b( ((ii_data_l)data_a[0]).data_s,"3")) sw_msg=DatabaseHostNode.txt_ok_3;
			else if( RuntimeNode.equal_b( ((ii_data_l)data_a[0]).data_s,"1")) sw_msg=DatabaseHostNode.txt_ok_1;
			else if( RuntimeNode.equal_b( ((ii_data_l)data_a[0]).data_s,"0")) sw_msg=DatabaseHostNode.txt_ok_0;
			// STOP_AFTER opens a transaction only when it has text and none is open yet.
			if( RuntimeNode.equal_b(((ii_data_l)EtcList[STOP_AFTER]).section1_s,"") &&
				RuntimeNode.equal_b(((ii_data_l)EtcList[STOP_AFTER]).section2_s,"") )
					label=NORMAL;
			else if(0 == sw_tran && 0!=DatabaseHostNode.sql_n.sql_usr("BEGIN TRANSACTION",RuntimeNode.inp_out_s)) label=STOP;
			else sw_tran=1;
		}
		if( AFTER >= label )
		if( 0 != section("STOP_AFTER",STOP_AFTER) ) {
			sw_msg=DatabaseHostNode.txt_ng_xxxx;
			label=STOP;
		} else {
			if(-2 == RuntimeNode.sw_program) return 0; /* **** 2006-02-26 */
			RuntimeNode.real_test_s=real_test_si; /* **** 2003-09-20 */
		}
		// On a normal end the transaction is committed and the fields are copied back into sql0_a.
		if( NORMAL >= label ) {
			if(1 == sw_tran) {
				DatabaseHostNode.sql_n.sql_usr("COMMIT TRANSACTION",RuntimeNode.inp_out_s);
				sw_tran=0;
			}
			data_to_sql0_v();
			return 0;
		}
		// Reached only with ERROR or STOP. ERROR fills an empty err_s from the message text at
		// lang_a[sw_msg], starting at its second character.
		if( ERROR >= label )
			if(RuntimeNode.equal_b(RuntimeNode.err_s,"")) RuntimeNode.err_s=RuntimeNode.substring_s((string)RuntimeNode.lang_a[sw_msg],1);
		if(1 == sw_tran) {
			DatabaseHostNode.sql_n.sql_usr("ROLLBACK TRANSACTION",RuntimeNode.inp_out_s);
			sw_tran=0;
		}
		data_to_sql0_v();
		return 1;
	}
	/// <summary>
	/// For INPUT, writes data_a[1..] into the sql0_a row of record_cnt. For example, with
	/// record_cnt 3 and 4 columns, data_a[1..4] go to sql0_a[8..11].
	/// </summary>
	void data_to_sql0_v() {
		int i;
		int j;
		if( program_s.Equals("INPUT") ) {
			j=(record_cnt-1)*sql_column_cnt_ix[0];
			for(i=1; sql_column_cnt_ix[0]>=i && data_a.Count>i; i++,j++) sql0_a[j] = ((ii_data_l)data_a[i]).data_s;
		}
	}
	/// <summary>
	/// Expands sql_s, drops its blank lines and runs the select into sql0_a, unless
	/// output_record_cnt already holds a count. It then sets up paging, the first page and the
	/// vertical scrollbar, and returns false on any error.
	/// </summary>
	bool run_sql_b() {
		int i, j;
		int sw=0;
		ValueHolder s_ni = new ValueHolder();
		string m="";
		where_and_s="WHERE";
		order_by_s="ORDER BY ";
		group_by_s="GROUP BY ";
		RuntimeNode.sql_limit=sql_limit_org;
		// sql_limit_org is used for this one run and then cleared.
		sql_limit_org=0;
		RuntimeNode.err2_s="SQL=";
		RuntimeNode.err21_s="";
		DatabaseHostNode.trace_v(0,"*=("+DatabaseHostNode.program_list_n.a.Count+",SQL=)=*");
		if( !DatabaseHostNode.edit_b(s_ni,sql_s) ) {	/* **** 2007-05-04 */
			DatabaseHostNode.sw_err=RuntimeNode.SW_ERROR;
			return false;
		}
		// Copies each line with its newline and then skips any further newlines, so "A" NL NL "B"
		// becomes "A" NL "B". It stops once trailing newlines reach the end.
		for(i=j=0; ; j = i) {
			i=RuntimeNode.index(s_ni.s,RuntimeNode.new_line_s(),j);
			if(-1 != i) {
				m += RuntimeNode.substring_s(s_ni.s,j,i - j + RuntimeNode.new_line_s().Length);
				while( RuntimeNode.starts_with_b(RuntimeNode.substring_s(s_ni.s,i),RuntimeNode.new_line_s()) ) {
					i += RuntimeNode.new_line_s().Length;
					if( (i >= s_ni.s.Length) ) {
						sw=1;
						break;
					}
				}
				if(1 == sw) break; /* **** 2006-11-21 */
			}
			else {
				m += RuntimeNode.substring_s(s_ni.s,j);
				break;
			}
		}
		sql_cnt_ix[0] = 0;
		// A nonzero output_record_cnt reuses the counts already held and runs no query.
		if(0 == output_record_cnt) {	/* **** 1996-10-24 */
			display_time_v();
			display_msg_v((string)RuntimeNode.lang_a[DatabaseHostNode.txt_run]);
			if( RuntimeNode.equal_b(CONTROL_IX[C_RESTORE_DB],1) ) {
				DatabaseHostNode.restore_db_s=restore_db_s;
			}
			if(0 != DatabaseHostNode.sql_n.sql_sel(sql0_a,SelectText,sel_test_s,m) ) {
				// C_ERROR_SQL makes a failed select a plain error rather than an abort.
				if(0 == CONTROL_IX[C_ERROR_SQL] ) DatabaseHostNode.sw_err=RuntimeNode.SW_ABORT;
				else DatabaseHostNode.sw_err=RuntimeNode.SW_ERROR;
			}
		} else {
			RuntimeNode.db_record_cnt=output_record_cnt;
			RuntimeNode.db_column_cnt=output_column_cnt;
			RuntimeNode.db_affected_cnt=0;
			RuntimeNode.db_cancel=-1;
		}
		display_msg_v(""); /* **** 1996-10-24 */
		if( RuntimeNode.SW_OFF != DatabaseHostNode.sw_err ) return false;
		sql_record_cnt_ix[0] = RuntimeNode.db_record_cnt;
		sql_column_cnt_ix[0] = RuntimeNode.db_column_cnt;
		RuntimeNode.sql_count_123 = RuntimeNode.db_affected_cnt;
		page_now=1; /* **** 2002-05-10 */
		line_now=1; /* **** 2002-05-10 */
		// page_max rounds up. For example, 25 records with form_max 10 give 2, then 3 after the
		// remainder check.
		page_max=RuntimeNode.db_record_cnt/form_max; /* **** 2002-05-10 */
		msg_a.Clear(); /* **** 2006-04-20 */
		msg_a.Add(0); /* **** 1999-05-05 */
		cancel=RuntimeNode.db_cancel;
		record_cnt=record_start_cnt=1;
		if(0 !=RuntimeNode.db_record_cnt%form_max) page_max++; /* **** 2004-10-19 */
		record_down_limit=record_limit=record_max=RuntimeNode.db_record_cnt;
		// j pads record_limit to the end of the page. With 25 records and a page of 10, j is 5 and
		// the limit 30; with exactly 20, j is 10 and the limit is also 30.
		j=form_max - record_max%form_max;
		record_limit += j;
		line_cnt=column_cnt=1;
		// Input screens without ControlTwo or C_MAX get one more blank page for new rows, and
		// sql0_a is padded with form_max*columns*3 empty strings.
		if( RuntimeNode.equal_b(program_s,"INPUT") && 0==CONTROL_IX[ControlTwo] && 0==CONTROL_IX[C_MAX]) { /* **** 2006-04-20 */
			record_limit += form_max;
			record_down_limit=record_limit;
			page_max++; /* **** 2004-10-19 */
			if(1 > j) {
				record_limit++; /* **** 2002-05-10 */
				page_max++; /* **** 2004-10-19 */
			}
			i=form_max*sql_column_cnt_ix[0]*3;
			for(j=0; i>j; j++) sql0_a.Add("");
		}
		if( !form_data_b(1) ) return false;
		if(RuntimeNode.equal_b(page_s,"")) page_s="PAGE";
		// A single page scrolls one step at a time. For example, 3 pages of 10 give a maximum of
		// 29.
		y_largechange = 2 > page_max ? 1 : form_max;
		y_maximum = ((1 > page_max ? 1 : page_max) * y_largechange - 1);
		DatabaseHostNode.sc_n.y_scroll_n.set_max_large_v(y_maximum,y_largechange);
		return true;
	}
	/// <summary>
	/// Page down and line down go through scroll_x_check_b, which caps the target; page up and line
	/// up rely on the lower clamp in scroll_x_v.
	/// </summary>
	public void scroll_x_page_down_v() {
		scroll_x_check_b(scroll_x_offset+form_x_max+1);
	}
	
	public void scroll_x_page_up_v() {
		scroll_x_v(scroll_x_offset-form_x_max-1);
	}
	
	public void scroll_x_line_down_v() {
		scroll_x_check_b(scroll_x_offset+1);
	}
	
	public void scroll_x_line_up_v() {
		scroll_x_v(scroll_x_offset-1);
	}
	
	/// <summary>
	/// Moves only while the visible right edge is within the scrollbar maximum. The target is
	/// capped at max minus form_x_max, so with max 200 and width 80, a target of 150 becomes 120.
	/// </summary>
	public void scroll_x_check_b(int i_ii) { /* **** 2006-03-15 */
		if( ! ( (scroll_x_offset+form_x_max+1) > DatabaseHostNode.sc_n.x_scroll_n.get_max() ) ) {
			int i_imax = DatabaseHostNode.sc_n.x_scroll_n.get_max() - form_x_max;
			scroll_x_v( ( i_imax > i_ii ? i_ii : i_imax ) );
		}
	}
	
	/// <summary>
	/// Does nothing when horizontal scrolling is off. It clamps the offset to 0..max and repaints
	/// only when the offset changes.
	/// </summary>
	public void scroll_x_v(int i_ii) {
		if(0 == sw_x_scroll) return;
		if(0 > i_ii) i_ii = 0;
		else if(DatabaseHostNode.sc_n.x_scroll_n.get_max() < i_ii) i_ii = DatabaseHostNode.sc_n.x_scroll_n.get_max();

		if (i_ii != scroll_x_offset) /* **** 2005-12-07 */
		{
		    DatabaseHostNode.sc_n.x_scroll_n.set_value_v(scroll_x_offset=i_ii);

			paint_list_n.on_paint_v(RuntimeNode, DatabaseHostNode);
		}
	}

	public void scroll_y_page_down_v(int sw_ii) {
		scroll_y_v(record_start_cnt+form_max,sw_ii);
	}
	
	public void scroll_y_page_up_v(int sw_ii) {
		scroll_y_v(record_start_cnt-form_max,sw_ii);
	}
	
	public void scroll_y_line_down_v(int sw_ii) {
		scroll_y_v(record_start_cnt+1,sw_ii);
	}
	
	public void scroll_y_line_up_v(int sw_ii) {
		scroll_y_v(record_start_cnt-1,sw_ii);
	}
	
	/// <summary>
	/// Moves the first shown record to i_ii (1-based), clamped so that the last page still fits.
	/// For example, with a maximum of 29 and a large change of 10, record_start_cnt stops at 21.
	/// </summary>
	public void scroll_y_v(int i_ii, int sw_ii) {
		int i = 0;
		if(0 == sw_y_scroll || 0 == DatabaseHostNode.sc_n.y_scroll_n.get_max()) return;
		if(1 > i_ii) i_ii=1;
		i=i_ii-1;
		if(0 > i) i=0; else if(i > DatabaseHostNode.sc_n.y_scroll_n.get_max()-DatabaseHostNode.sc_n.y_scroll_n.get_large()+1) i = DatabaseHostNode.sc_n.y_scroll_n.get_max()-DatabaseHostNode.sc_n.y_scroll_n.get_large()+1;
		if(record_start_cnt == i+1) return;
		// With sw_ii 2 in START mode, a Left key is sent to main_v before the move.
		if(2 == sw_ii && RuntimeNode.equal_b(now_kind_s,"START")) {
			main_v(Keys.Left,false,1);
		}
		record_start_cnt = i+1; /* (1 BASED) 2002-10-10 */
		// Mode 1 only stores the offset and repaints. Any other mode reloads the page from sql0_a
		// and, when sw_ii is nonzero, puts the cursor on the new first record.
		if(1 == sw_y_scroll) {
			DatabaseHostNode.sc_n.y_scroll_n.set_value_v(scroll_y_offset=i);
			DatabaseHostNode.form_n.repaint_v();
		}
		else {
			if(0 != sw_ii) {
				record_cnt = record_start_cnt; /* **** 1995-12-12 */
				line_cnt=column_cnt=1;
			}
			sql_cnt_ix[0] = (record_start_cnt - 1) * sql_column_cnt_ix[0];
			// For example, record_start_cnt 15 with form_max 10 gives page_now 2 and line_now 5.
			if( 1 >= form_max ) page_now=record_start_cnt;
			else page_now=record_start_cnt/form_max+1; /* **** 2002-05-10 */
			line_now=record_start_cnt-form_max*(page_now-1); /* **** 2002-05-10 */
			if(0 != sw_ii) {
				record_cnt = record_start_cnt; /* **** 1995-12-12 */
				line_cnt=column_cnt=1;
			}
			sql_cnt_ix[0] = (record_start_cnt - 1) * sql_column_cnt_ix[0];
			if( 1 >= form_max ) page_now=record_start_cnt;
			else page_now=record_start_cnt/form_max+1; /* **** 2002-05-10 */
			line_now=record_start_cnt-form_max*(page_now-1); /* **** 2002-05-10 */
			form_data_b(1);
			display_page_v();
			DatabaseHostNode.sc_n.y_scroll_n.set_value_v(i);
		}
	}
	/// <summary>
	/// Lays out one record per repeated row over the column_occurs by line_occurs grid, reading
	/// sql0_a from sql_cnt_ix[0]. x is the 1-based record number; sw_ii 0 clears every field.
	/// </summary>
	public bool form_data_b(int sw_ii) { /* **** 2002-05-10 */
		int i, j, k, m;
		int n = sql_cnt_ix[0];
		int x = form_max*(page_now-1)+line_now;
		int y=-1;
		string s=now_kind_s;
		int c=now_cnt;
		ArrayList b = new ArrayList((ICollection)now_a);
		int t=line;
		int u=column;
		RuntimeNode.page_sw_s="";
		for(i=column=0; column_occurs>i; i++,column+=column_offset) { /* **** 2006-04-26 */
		for(j=0,line=line_start; line_occurs>j; j++,line+=line_offset) {
			if( RuntimeNode.equal_b(program_s,"INPUT") ) { /* **** 2008-12-06 */
				if(0 == sw_ii) {
					y = -1;	/* **** 2010-03-05 */
				}
				else if(msg_a.Count > x) { /* **** 2010-02-26 */
					y = (int)msg_a[x];	/* **** 2010-02-16 */
				} else if(-1 == cancel || n+cancel >= sql0_a.Count || RuntimeNode.equal_b((string)sql0_a[n+cancel],"")) {
					if( record_max < x) y = -1;
					else y = -2;
				} else y = DatabaseHostNode.txt_xx_1; /* **** 2010-02-25 */
				display_v(0 > y ? "" : RuntimeNode.substring_s((string)RuntimeNode.lang_a[y],1),line+((ii_data_l)data_a[0]).line,1+column,10,'L');
				// msg_a caches each record's status by record number; its slot 0 is the
				// placeholder added in run_sql_b.
				if(msg_a.Count <= x) msg_a.Add(y);
				display_v("",line+((ii_data_l)data_a[0]).line,column + 12,1,'W');
			}
			if( RuntimeNode.equal_b(program_s,"OUTPUT") && 0!=CONTROL_IX[ControlZero] )
				display_v("",line+((ii_data_l)data_a[0]).line,column + 1,1,'W');
			for(k=1; data_a.Count>k; k++) {
				w_data_n=(ii_data_l)data_a[k];
				// A field is blanked when there is no data or the record lies past the end with no
				// status; m tells display_v whether real data is shown.
				if(0 == sw_ii || sql_column_cnt_ix[0]<k || sql0_a.Count < n+k || (record_max < x && 0 > y)) {
					w_data_n.data_s = "";
					m=0;
				} else {
					w_data_n.data_s = (string)sql0_a[n+k-1];
					m=1;
				}
				if( 'N' != w_data_n.mark2_c && 0 != w_data_n.length0 )	/* **** 1997-05-14 */
					display_v(m,w_data_n,line,column);
			}
			// The SQL section and the section colours run only for records that exist.
			if( 0!=sw_ii && record_max >= x ) {
				if( 0!=section("SQL",SQL) ) return false;
				now_kind_s="SQL";
				if( 0 != section_color() ) return false;
			}
			n += sql_column_cnt_ix[0];
			x++;
			}
		}
		now_kind_s=s;
		now_cnt=c;
		now_a=b;
		line=t;
		column=u;
		return true;
	}
	bool data_set_b(ValueHolder s_ni) {
		return data_set_b(s_ni,0);
	}
	/// <summary>
	/// Normalises a value: expands it, cuts spaces when sw_ii is nonzero (trimming first for 2),
	/// resolves a leading '$' through get_data_b and uppercases the result. An empty value returns
	/// true early.
	/// </summary>
	bool data_set_b(ValueHolder s_ni,int sw_ii) {
		ValueHolder tab_ni = new ValueHolder();
		RuntimeNode.prog_word_b(s_ni,"\t");
		DatabaseHostNode.edit_b(s_ni,s_ni.s);
		if(0 != sw_ii) {
			if(2 == sw_ii) s_ni.s=RuntimeNode.trim_s(s_ni.s);
			DatabaseHostNode.space_cut_v(s_ni);
		}
		if(RuntimeNode.equal_b(s_ni.s,"")) return true;
		if( !DatabaseHostNode.edit_b(s_ni,s_ni.s) ) return false;
		if(RuntimeNode.equal_b(s_ni.s,"")) return true;
		if('$' == RuntimeNode.get_c(s_ni.s,0))
			if( !get_data_b(s_ni,tab_ni,s_ni.s) ) return false;
		s_ni.s = RuntimeNode.upper_s(s_ni.s);
		return true;
	}
	/// <summary>
	/// For DATA, brushes are first reset from their originals and recoloured. Every entry, index 0
	/// included, then saves its value and a cloned brush, so later brush changes leave the saved
	/// copy as it was.
	/// </summary>
	public void data_save_v(string s_si) {
		ArrayList a = RuntimeNode.equal_b(s_si,"SET") ? set_a : data_a;
		int i;
		
		if(RuntimeNode.equal_b(s_si,"DATA")) { /* **** 2005-12-07 */
		    for(i=0;i<data_a.Count;++i) ((ii_data_l)data_a[i]).Brush_n=(Brush)((ii_data_l)data_a[i]).org_Brush_n.Clone();
		    section_color();
		}

		for(i=0; i<a.Count; ++i) { /* **** 2005-12-07 */
			((ii_data_l)a[i]).data_save_s=((ii_data_l)a[i]).data_s;
		    ((ii_data_l)a[i]).save_Brush_n=(Brush)((ii_data_l)a[i]).Brush_n.Clone();
		}
	}
	/// <summary>
	/// Restores from index 1, so entry 0 keeps its current value, then redraws each entry and
	/// recolours.
	/// </summary>
	public void data_cancel_v(string s_si) {
		ArrayList a = RuntimeNode.equal_b(s_si,"SET") ? set_a : data_a;
		for(int i=1; a.Count>i; ++i) {
			((ii_data_l)a[i]).data_s = ((ii_data_l)a[i]).data_save_s;
 		    ((ii_data_l)a[i]).Brush_n=(Brush)((ii_data_l)a[i]).save_Brush_n.Clone();
		    display_v(2,(ii_data_l)a[i],now_kind_s);
		}
		section_color();
	}
	public bool end_b() { /* **** 2005-08-20 */
		if(0 != section("END",END)) return false; /* *** 2008-04-17 */
		return true;
	}
	/// <summary>
	/// Works only in SET, DATA or START. It searches now_a forward from the cursor, so names before
	/// it are not found, and succeeds at a new index, or at the same one for EXIT.
	/// </summary>
	public bool exit_b(string s_si, string cmd_si) {
		if(RuntimeNode.equal_b(now_kind_s,"SET","DATA","START")) {
			find_name_i=now_cnt;
			if(find_name_b(s_si,now_a))
				if(find_name_i != now_cnt || RuntimeNode.equal_b(cmd_si,"EXIT")) {
					exit_cnt=find_name_i;
					return true;
				}
		}
		RuntimeNode.err_s="not found (data name) "+cmd_si+"["+s_si+"]";
		return false;
	}
	/// <summary>
	/// Searches DATA from index 1, then SET, WORK and TABLE from 0; the first match wins and
	/// find_name_kind_s names its list.
	/// </summary>
	public bool find_name_b(string s_si) {
		find_name_i=1;
		find_name_kind_s="DATA";
		if(find_name_b(s_si,data_a)) return true;
		find_name_i=0;
		find_name_kind_s="SET";
		if(find_name_b(s_si,set_a)) return true;
		find_name_i=0;
		find_name_kind_s="WORK";
		if(find_name_b(s_si,work_a)) return true;
		find_name_i=0;
		find_name_kind_s="TABLE";
		if(find_name_b(s_si,table_a)) return true;
		return false;
	}
	/// <summary>
	/// Starts at whatever find_name_i the caller set, compares with the uppercased name, and sets
	/// -1 and null on a miss.
	/// </summary>
	public bool find_name_b(string s_si, ArrayList a_ai) {
		s_si=RuntimeNode.upper_s(s_si);							/* **** 2007-11-08 */
		for(; a_ai.Count>find_name_i; find_name_i++) {				/* **** 2006-08-23 */
			if(RuntimeNode.equal_b(((ii_data_l)a_ai[find_name_i]).name_s,s_si)) {
				find_name_data_n=(ii_data_l)a_ai[find_name_i];
				return true;
			}
		}
		find_name_i=-1;
		find_name_data_n=null;
		return false;
	}
	/// <summary>
	/// The offset applies only in scroll mode 1 and only to lines below click_set_bottom.
	/// </summary>
	public int offset_x_i(int line_ii) { /* **** 2005-12-06 */
		return (1==sw_x_scroll && line_ii > click_set_bottom) ? scroll_x_offset : 0;
	}
	public int offset_y_i(int line_ii,int column_ii) { /* **** 2005-12-06 */
		return (1==sw_y_scroll && line_ii >= scroll_y_line_top) ? scroll_y_offset : 0;
	}
	/// <summary>
	/// Unlike find_name_b, scans from index 0 without uppercasing. It records the entry, its value
	/// and the first character of type1_s, or ' ' when that is empty.
	/// </summary>
	public bool set_data_data_b(string name_si, ArrayList a_ai) {
		for(int i = 0; a_ai.Count > i ; ++i) {
			if( RuntimeNode.equal_b(((ii_data_l)a_ai[i]).name_s,name_si) ) { /* **** 2006-04-03 */
				set_data_data_n=(ii_data_l)a_ai[i];
				set_data_data_s=set_data_data_n.data_s;
				set_data_type_c=1>RuntimeNode.length(set_data_data_n.type1_s) ? ' ' : RuntimeNode.get_c(set_data_data_n.type1_s,0);
				return true;
			}
		}
		set_data_data_n=null;
		set_data_data_s="";
		set_data_type_c=' ';
		return false;
	}
	/// <summary>
	/// Wraps si in the database's date parts, adding si after date2 and after date3 only when those
	/// parts are non-empty. With both empty, the result is date1+si+date4.
	/// </summary>
	public string func_date_s(string si, int sw_date) {
		if(1 == sw_date) return si;
		return DatabaseHostNode.db_n.date1_s+si+(RuntimeNode.equal_b(DatabaseHostNode.db_n.date2_s,"") ?"":DatabaseHostNode.db_n.date2_s+si)+
			(RuntimeNode.equal_b(DatabaseHostNode.db_n.date3_s,"") ?"":DatabaseHostNode.db_n.date3_s+si)+DatabaseHostNode.db_n.date4_s;
	}
	/// <summary>
	/// Failure and an empty value both return "".
	/// </summary>
	public string get_data_s(string s_si) { /* **** 2005-11-23 */
		ValueHolder s_n=new ValueHolder();
		ValueHolder type_c_n=new ValueHolder();
		if(get_data_b(s_n,type_c_n,s_si,0)) return s_n.s;
		return "";
	}
	public bool get_data_b(ValueHolder s_ni, ValueHolder type_c_ni, string s_si) {
		return get_data_b(s_ni,type_c_ni,s_si,0);
	}
	/// <summary>
	/// On a failed plain lookup: kind 'T' and names starting with %, _, #, !, @, ^ or a space fail.
	/// A '$' name succeeds only when one program is listed. With several programs, the lookup is
	/// retried with the "$" prefix.
	/// </summary>
	public bool get_data_b(ValueHolder s_ni, ValueHolder type_c_ni, string s_si, int sw_ii) {
		if(get_data_b(s_ni,type_c_ni,"",s_si,sw_ii)) return true;
		else if('T' == DatabaseHostNode.program_c) return false; /* **** 2004-11-24 */
		else if(RuntimeNode.equal_b(RuntimeNode.get_c(s_si,0),'%','_','#','!','@','^',' ')) return false;
		else if('$' == RuntimeNode.get_c(s_si,0))
			if(1 == DatabaseHostNode.program_list_n.a.Count) return true;
			else return false;
		else if( 1 < DatabaseHostNode.program_list_n.a.Count )
			return get_data_b(s_ni,type_c_ni,"$",s_si,sw_ii);
		return false;
	}
}
