/*
 * Turns a line-based script held in z_n.program_a, three entries per line (file number, sequence,
 * text), into the data, set, work, form and join structures of the current screen program, then
 * lays that screen out. goto_no drives a state machine: each block runs when goto_no is at or
 * below its stage, so a smaller stage plus continue jumps back and a larger one skips ahead. Lines
 * get counter and permission substitutions, then comment and switch filtering, then command
 * dispatch; DATA, SET and WORK go on to parse a braced field definition. Errors set z_n.err_s and
 * z_n.err2_s and return false.
 */
using System;
using System.Windows.Forms;

public partial class ii_program_l
{
	/// <summary>
	/// Returns true when the screen is built, when a TIME run finishes parsing, when the password
	/// prompt is shown, or when fewer PROGRAM lines exist than z_mt_n.program_list_n.a needs.
	/// Returns false on any error. The counters and layout members it uses are reset at the top
	/// first.
	/// </summary>
	public bool fetch_b()
	{
		// Stage numbers for goto_no. Their order matters: every block tests goto_no<=STAGE, so a
		// stage runs its own block and then each later block whose test still holds in the same
		// pass. Values from AL_END up end the loop as errors.
		int LINE_BEGIN=1, LINE_COMMENT=2, LINE_SWITCH=3, SWITCH_ON=4, SWITCH_OFF=5,
			CMD_START=6, CMD_BAD=7, NAME_BEGIN=8, NAME_MARK=9, NAME_SECTION=10;
		int SECTION1_BEGIN=11, SECTION1_WORD=12, NAME_END=13, LINE_NEXT=14, COPY_END=15,
			REPEAT_NEXT=16, REPEAT0_NEXT=17, REPEAT2_NEXT=18, PROGRAM_END=19, BEGIN2=20,
			AL_END=21, AL_NAME=22, AL_TYPE1=23, AL_TYPE2=24, AL_MARK=25,
			AL_FILLER=26;
		// Dot-string form of the field name being defined; NAME_END uses it for the Z_ prefix test
		// and the key and data name lists.
		String bubun_s="";
		// w_data is scratch for get_data_b; w_name.c receives the type character of a $name field.
		ii_zz_l w_data=new ii_zz_l(), w_name=new ii_zz_l();
		int bubun_sw=0;
		// The two signs that may end a %switch name; index_any finds the first of them after the
		// name.
		char[] code=new char[]{'+','-'};
		// drow_sw_s keeps the current line's file number for the error location; w_kanji_s is
		// scratch for switch values and later for FORM lines with their @ runs encoded.
		String drow_sw_s="", w_kanji_s="";
		int i=0, j=0;

		// Reset the parse state so an earlier call leaves nothing behind; for example each
		// repeat*_max stays 0 until a REPEAT line opens a loop, so no jump back happens before
		// that.
		z_n.prog_save_s="";
		sw_data=SW_NON;
		sw_comment=0;
		sw_comment2=0;
		column=0;
		line=begin_line;
		name_start=0; name2_start=0;
		repeat_start=0; repeat_max=0; repeat_cnt=0;
		repeat2_start=0; repeat2_max=0; repeat2_cnt=0;
		repeat0_start=0; repeat0_max=0; repeat0_cnt=0;
		program_cnt=0; set_input_start=0; keyboard_start_cnt=keyboard_cnt=-1; now_cnt=0;
		sw_program_next=0;
		set_input_end_cnt=data_input_end_cnt=data_key_cnt=-1;
		set_input_start=0; click_set_top=-1; click_set_bottom=-1;
		click_data_top=-1; click_data_bottom=-1; sw_x_scroll=0;
		line_start=4; line_occurs=0; line_offset=1; column_max=0; column_occurs=0;
		form_column_offset=0; column_offset=0;
		// The scroll tops start at z_n.max_value(), so they hold no real line until a layout step
		// sets them.
		scroll_cnt_start=0; scroll_x_line_top=z_n.max_value();
		scroll_y_line_top=z_n.max_value(); record_max=sw_y_scroll=0;
		record_cnt=record_start_cnt=1; sw_set_input_b=sw_set_key_input_b=false;
		page_now=0; page_max=0; line_now=1;
		form_y_max=line_max=z_n.Y_MAX; column_max=form_right_max=form_x_max=scroll_cnt_max=z_n.X_MAX;
		program_s="";
		w_data_dummy_s_n.s=""; wmi_s=""; code39_s=""; digit11_s=""; jan_s=""; full_size_s=""; page_s="";
		// Stays -1 unless the script ends before the selected PROGRAM line.
		z_n.sw_program=-1;
		int sel=0, x=0, sel_x=0, sel_cnt=0;
		String mark_s="", input_mark_s="", label_s="";
		// SET fields are placed from row 4, column 1 on an 80-column grid.
		int set_column=1, set_line=4;
		// First-use flags: the first CHECK, CHECK2, TITLE or MESSAGE line of a section replaces
		// its text, later lines append.
		int check_sw=0, check2_sw=0, title_sw=0, message_sw=0;
		sw_resize_b=false;
		sw_form=0;
		sw_caret_keep=0;
		// Index in form_a where the repeated record block starts; stays -1 until FORM0 or the
		// first @ placeholder sets it.
		form_occurs_start=-1;
		// Display loops over data_a start here; item 0 ends up as a one-column "_START" item and
		// INPUT lowers this to 0 so it is shown too.
		data_start=1;
		set_start=0;

		// Menu ('M') and time-job ('T') scripts start as program 1 of kind NOT, so commands that
		// need a program kind run from the first line without a PROGRAM line.
		if (z_n.equal_b(z_mt_n.program_c,'M','T'))
		{
			program_no=1; program_s="NOT";
		}
		else
			program_no=0;
		// A time-job starts inside the BEGIN section with the menu permissions, so = lines have a
		// target at once.
		if (z_mt_n.program_c=='T')
		{
			job_permission_default_s=job_permission_s=sql_permission_s=z_n.menu_permission_s;
			job_part_s=z_n.part_s;
			sw_data=SW_ETC;
			section_data_n=w_data_n=(ii_data_l)z_n.get_n(etc_a,BEGIN);
			program_s="NOT";
		}
		// 0 runs every stage from LINE_BEGIN.
		int goto_no=0;
		for (;;)
		{
		// Loads the next script line and applies text substitutions.
		if (goto_no<=LINE_BEGIN)
		{
			bubun_sw=0;
			// With no COPY return pending, reaching z_n.program_a_max ends the script; a pending
			// join is flushed first and the line fields are cleared, so an error reported later
			// carries no line location.
			if (z_n.count(copy_end_a)==0 && program_cnt>=z_n.program_a_max)
			{
				if (!z_n.equal_b(join_cmd_s,"")) join_after_v();
				z_n.prog_s_n.s=seq_s=drow_sw_s="";
				goto_no=PROGRAM_END; continue;
			}
			// Past the stored entries, step on, so COPY_END can still pop a pending return point.
			if (program_cnt>=z_n.count(z_n.program_a))
			{
				goto_no=LINE_NEXT; continue;
			}
			// program_cnt indexes the first of the three entries of a line: file number, sequence,
			// text.
			drow_sw_s=(String)z_n.get_n(z_n.program_a,program_cnt);
			seq_s=z_n.trim_s((String)z_n.get_n(z_n.program_a,program_cnt+1));
			z_n.prog_s_n.s=z_n.trim_s((String)z_n.get_n(z_n.program_a,program_cnt+2));
			// Inside a REPEAT0 loop, or else a REPEAT2 loop, $$, $- and $+ become the counter,
			// counter-1 and counter+1; with repeat0_cnt=3, "ITEM_$$" becomes "ITEM_3" and
			// "ITEM_$+" becomes "ITEM_4". Nothing is replaced while the counter is 0.
			if (repeat0_cnt!=0)
				z_n.prog_s_n.s=z_n.replace_s(z_n.replace_s(z_n.replace_s(
					z_n.prog_s_n.s,"$$",""+repeat0_cnt),"$-",""+(repeat0_cnt-1)),"$+",""+(repeat0_cnt+1));
			else if (repeat2_cnt!=0)
				z_n.prog_s_n.s=z_n.replace_s(z_n.replace_s(z_n.replace_s(
					z_n.prog_s_n.s,"$$",""+repeat2_cnt),"$-",""+(repeat2_cnt-1)),"$+",""+(repeat2_cnt+1));
			// ##, #- and #+ do the same with the REPEAT counter.
			if (repeat_cnt!=0)
				z_n.prog_s_n.s=z_n.replace_s(z_n.replace_s(z_n.replace_s(
					z_n.prog_s_n.s,"##",""+repeat_cnt),"#-",""+(repeat_cnt-1)),"#+",""+(repeat_cnt+1));
			// ~~, ~+ and ~- insert the menu permission, the permission followed by the part, and
			// the part.
			z_n.prog_s_n.s=z_n.replace_s(z_n.prog_s_n.s,"~~",z_n.menu_permission_s);
			z_n.prog_s_n.s=z_n.replace_s(z_n.prog_s_n.s,"~+",z_n.menu_permission_s+z_n.part_s);
			z_n.prog_s_n.s=z_n.replace_s(z_n.prog_s_n.s,"~-",z_n.part_s);
			// The read position starts at 0; prog_left_b and prog_word_b move it forward as they
			// match.
			z_n.prog_n.i=0;
		}
		// Also re-entered after a switch prefix, with the read position past it, so a comment
		// marker or = continuation may follow a switch.
		if (goto_no<=LINE_COMMENT)
		{
			// '*' marks a comment line. COMMENT_END closes both block kinds, COMMENT2_END only the
			// second. Inside a block the line still goes through the switch tests, so a
			// switch-prefixed COMMENT_END is still seen; anything else is dropped there.
			if (z_n.prog_left_b("*"))
				goto_no=LINE_NEXT;
			else if (z_n.prog_left_b("COMMENT_BEGIN"))
			{
				sw_comment=1; goto_no=LINE_NEXT;
			}
			else if (z_n.prog_left_b("COMMENT2_BEGIN"))
			{
				sw_comment2=1; goto_no=LINE_NEXT;
			}
			else if (z_n.prog_left_b("COMMENT_END"))
			{
				sw_comment=0; sw_comment2=0; goto_no=LINE_NEXT;
			}
			else if (z_n.prog_left_b("COMMENT2_END"))
			{
				sw_comment2=0; goto_no=LINE_NEXT;
			}
			else if (sw_comment==1 || sw_comment2==1)
				goto_no=LINE_SWITCH;
			else if (z_n.prog_left_b("="))
			{
				// Lines starting with = continue the current section's section2_s text. They are
				// skipped before a program kind is set and are an error while no section is open.
				// Under BEGIN_END the text also goes to the END section.
				if (z_n.equal_b(program_s,""))
					goto_no=LINE_NEXT;
				else if (SW_NON==sw_data)
				{
					z_n.err_s="not after (DATA=,SET=,SQL=,START,STOP_BEFORE,STOP_AFTER,BEGIN_END,END)";
					goto_no=AL_END;
					break;
				}
				else
				{
					section_data_n.section2_s+=z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i)+z_n.new_line_s();
					if (SW_BEGIN_END==sw_data)
					{
						ii_data_l w_end_n=(ii_data_l)z_n.get_n(etc_a,END);
						w_end_n.section2_s+=z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i)+z_n.new_line_s();
					}
					goto_no=LINE_NEXT;
				}
			}
		}
		if (goto_no<=LINE_SWITCH)
		{
			// %NAME+ or %NAME-: the switch value comes from z_n.sw_a, where an unknown name or any
			// value other than "-" counts as "+". The line runs on only when the written sign
			// matches, so %DEBUG- runs when DEBUG is "-". A missing sign, or a sign right after %,
			// ends with AL_END.
			if (z_n.prog_left_b("%"))
			{
				i=z_n.index_any(z_n.prog_s_n.s,code,z_n.prog_n.i);
				if (z_n.equal_b(i,-1,z_n.prog_n.i))
				{
					goto_no=AL_END;
					break;
				}
				w_kanji_s=z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i,i-z_n.prog_n.i);
				if (z_mt_n.get_name_b(z_n.sw_a,w_kanji_s))
				{
					w_kanji_s=z_mt_n.get_name_data_n.data_s;
					if (!z_n.equal_b(w_kanji_s,"-")) w_kanji_s="+";
				}
				else w_kanji_s="+";
				z_n.prog_n.i=i+1;
				if (z_n.get_c(z_n.prog_s_n.s,i)==z_n.get_c(w_kanji_s,0))
					goto_no=SWITCH_ON;
				else
					goto_no=SWITCH_OFF;
			}
			else
			{
				// A leading number is compared with the REPEAT counter, which to_string_s formats
				// to as many digits as were written. sw_check_b answers 2 for on and 1 for off;
				// any other result falls through to the next test.
				i=z_n.prog_n.i;
				while (z_n.length(z_n.prog_s_n.s)>i
					&& '0'<=z_n.get_c(z_n.prog_s_n.s,i) && '9'>=z_n.get_c(z_n.prog_s_n.s,i)) i++;
				if (i!=z_n.prog_n.i)
				{
					if ((i=sw_check_b(i-z_n.prog_n.i,""+z_n.to_string_s(repeat_cnt,i-z_n.prog_n.i),""))==2)
					{
						goto_no=SWITCH_ON; continue;
					}
					if (i==1)
					{
						goto_no=SWITCH_OFF; continue;
					}
				}
				// $ and digits do the same with the REPEAT0 counter, or with the REPEAT2 counter
				// when REPEAT0 is not running.
				if (z_n.prog_left_b("$"))
				{
					i=z_n.prog_n.i;
					while (z_n.length(z_n.prog_s_n.s)>i
						&& '0'<=z_n.get_c(z_n.prog_s_n.s,i) && '9'>=z_n.get_c(z_n.prog_s_n.s,i)) i++;
					if (i!=z_n.prog_n.i)
					{
						if (repeat0_cnt!=0)
						{
							if ((i=sw_check_b(i-z_n.prog_n.i,""+z_n.to_string_s(repeat0_cnt,i-z_n.prog_n.i),""))==2)
							{
								goto_no=SWITCH_ON; continue;
							}
						}
						else if ((i=sw_check_b(i-z_n.prog_n.i,""+z_n.to_string_s(repeat2_cnt,i-z_n.prog_n.i),""))==2)
						{
							goto_no=SWITCH_ON; continue;
						}
						if (i==1)
						{
							goto_no=SWITCH_OFF; continue;
						}
					}
				}
				// Numbered switch groups follow, tested in order against the OS and database
				// codes, the language, the program kind, the test flag and MENU_ plus the menu
				// kind; the first that answers on or off decides. With none, a line inside a
				// comment block or after an off switch joined by | is dropped, and any other line
				// is a command.
				if ((i=sw_check_b(1,""+z_n.os_c,""+z_n.db_c))==2) goto_no=SWITCH_ON;
				else if (i==1) goto_no=SWITCH_OFF;
				else if ((i=sw_check_b(2,z_n.lang_s,""))==2) goto_no=SWITCH_ON;
				else if (i==1) goto_no=SWITCH_OFF;
				else if ((i=sw_check_b(3,program_s,""))==2) goto_no=SWITCH_ON;
				else if (i==1) goto_no=SWITCH_OFF;
				else if ((i=sw_check_b(4,z_n.test_s,""))==2) goto_no=SWITCH_ON;
				else if (i==1) goto_no=SWITCH_OFF;
				else if ((i=sw_check_b(5,program_s,""))==2) goto_no=SWITCH_ON;
				else if (i==1) goto_no=SWITCH_OFF;
				else if ((i=sw_check_b(6,program_s,""))==2) goto_no=SWITCH_ON;
				else if (i==1) goto_no=SWITCH_OFF;
				else if ((i=sw_check_b(10,"MENU_"+z_n.menu_kind_s,""))==2) goto_no=SWITCH_ON;
				else if (i==1) goto_no=SWITCH_OFF;
				else if ((i=sw_check_b(11,"MENU_"+z_n.menu_kind_s,""))==2) goto_no=SWITCH_ON;
				else if (i==1) goto_no=SWITCH_OFF;
				else if (sw_comment==1 || sw_comment2==1 || bubun_sw==1) goto_no=LINE_NEXT;
				else goto_no=CMD_START;
			}
		}
		else if (goto_no<=SWITCH_ON)
		{
			// A | after an on switch sets bubun_sw=2 so a following off switch is ignored; without
			// | the flag is cleared. Spaces are skipped and the rest of the line is tested again.
			if (z_n.prog_left_b("|")) bubun_sw=2;
			else bubun_sw=0;
			while (z_n.prog_n.i<z_n.length(z_n.prog_s_n.s) && z_n.get_c(z_n.prog_s_n.s,z_n.prog_n.i)==' ') z_n.prog_n.i++;
			goto_no=LINE_COMMENT;
		}
		else if (goto_no<=SWITCH_OFF)
		{
			// An off switch followed by | keeps the line alive with bubun_sw=1 so a later switch
			// may still turn it on; if none does, LINE_SWITCH drops it. "%A-|%B+ X" runs X when A
			// is - or B is +, while "%A-%B+ X" needs both.
			if (z_n.prog_left_b("|"))
			{
				if (bubun_sw==0) bubun_sw=1;
				while (z_n.prog_n.i<z_n.length(z_n.prog_s_n.s) && z_n.get_c(z_n.prog_s_n.s,z_n.prog_n.i)==' ') z_n.prog_n.i++;
				goto_no=LINE_COMMENT;
			}
			else if (bubun_sw==2)
			{
				// An off switch right after "on |" is ignored and checking goes on.
				bubun_sw=0; goto_no=LINE_COMMENT;
			}
			else
				goto_no=LINE_NEXT;
		}
		else
		{
		if (goto_no<=CMD_START)
		{
			// In the MENU main program, once a kind is set, bare section words pick the target of
			// later = lines and section commands: START from data_a, the rest from etc_a.
			if (z_n.equal_b(z_n.main_program_s,"MENU") && !z_n.equal_b(program_s,""))
			{
				if (z_n.prog_left_b("START"))
				{
					sw_data=SW_START;
					section_data_n=w_data_n=(ii_data_l)z_n.get_n(data_a,START);
					goto_no=LINE_NEXT; continue;
				}
				else if (z_n.prog_left_b("STOP_BEFORE"))
				{
					sw_data=SW_ETC;
					section_data_n=w_data_n=(ii_data_l)z_n.get_n(etc_a,STOP_BEFORE);
					goto_no=LINE_NEXT; continue;
				}
				else if (z_n.prog_left_b("STOP_AFTER") || z_n.prog_left_b("STOP"))
				{
					sw_data=SW_ETC;
					section_data_n=w_data_n=(ii_data_l)z_n.get_n(etc_a,STOP_AFTER);
					goto_no=LINE_NEXT; continue;
				}
				else if (z_n.prog_left_b("BEGIN_END"))
				{
					sw_data=SW_BEGIN_END;
					section_data_n=w_data_n=(ii_data_l)z_n.get_n(etc_a,BEGIN);
					goto_no=LINE_NEXT; continue;
				}
				else if (z_n.prog_left_b("BEGIN"))
				{
					sw_data=SW_ETC;
					section_data_n=w_data_n=(ii_data_l)z_n.get_n(etc_a,BEGIN);
					goto_no=LINE_NEXT; continue;
				}
				else if (z_n.prog_left_b("END"))
				{
					sw_data=SW_ETC;
					section_data_n=w_data_n=(ii_data_l)z_n.get_n(etc_a,END);
					goto_no=LINE_NEXT; continue;
				}
				else if (z_n.prog_left_b("COLOR"))
				{
					sw_data=SW_ETC;
					section_data_n=w_data_n=(ii_data_l)z_n.get_n(etc_a,COLOR);
					goto_no=LINE_NEXT; continue;
				}
			}
			// The command is the word before =. Without =, the line is ignored before a program
			// kind is set and is a bad command after.
			if (z_n.prog_word_b(w_s_n,"=")) cmd_s=w_s_n.s;
			else
			{
				cmd_s=w_s_n.s;
				if (z_n.equal_b(program_s,"")) goto_no=LINE_NEXT;
				else goto_no=CMD_BAD;
				continue;
			}
			cmd_s=z_n.upper_s(cmd_s);
			// JOIN_KEY and JOIN_ON/JOIN_WHERE extend the last INNER, LEFT, RIGHT or FULL join, so
			// they run before the flush below.
			if (z_n.equal_b(cmd_s,"JOIN_KEY"))
			{
				if (z_n.equal_b(program_s,"")) goto_no=LINE_NEXT;
				else if (z_n.equal_b(join_cmd_s,"","COMMA"))
				{
					z_n.err_s="not after (INNER=,LEFT=,RIGHT=,FULL=)";
					goto_no=AL_END;
					break;
				}
				else
				{
					string line_key_s=z_n.trim_s(z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i));
					// Lines build one comma list, adding a comma only when neither side has one:
					// "A" then "B,C" gives "A,B,C". It may not name more keys than the chosen
					// index put into join_key_my_a.
					join_key_s+=(z_n.equal_b(join_key_s,"") || z_n.ends_with_b(join_key_s,",") || z_n.starts_with_b(line_key_s,",")?"":",")+line_key_s;
					sx=z_n.split_sx(join_key_s,',');
					if (z_n.count(sx)>z_n.count(join_key_my_a))
					{
						z_n.err_s="over (index) ("+z_n.count(sx)+">"+z_n.count(join_key_my_a)+")";
						goto_no=AL_END;
						break;
					}
					else goto_no=LINE_NEXT;
				}
				continue;
			}
			else if (z_n.equal_b(cmd_s,"JOIN_ON","JOIN_WHERE"))
			{
				if (z_n.equal_b(program_s,"")) goto_no=LINE_NEXT;
				else if (z_n.equal_b(join_cmd_s,"","COMMA"))
				{
					z_n.err_s="not after (INNER=,LEFT=,RIGHT=,FULL=)";
					goto_no=AL_END;
					break;
				}
				else
				{
					// ON or WHERE lines are joined with newlines.
					join_on_s+=(!z_n.equal_b(join_on_s,"")?z_n.new_line_s():"")+z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i);
					goto_no=LINE_NEXT;
				}
				continue;
			}
			// Any other command closes a pending join, so join_after_v sees its keys and ON text
			// complete.
			if (!z_n.equal_b(join_cmd_s,"")) join_after_v();
			goto_no=CMD_START;
			// First group: commands accepted even before the selected PROGRAM line; several skip
			// themselves while program_s is empty. A case that leaves a stage other than CMD_START
			// continues the loop, and AL_END or above leaves it.
			switch(cmd_s)
			{
			// COPY=name replays the lines of a NAME or NAME2 region.
			case "COPY":
				if (!data_set_b(name_copy_s_n,2))
				{
					goto_no=AL_END;
					break;
				}
				if (z_n.equal_b(name_copy_s_n.s,""))
				{
					z_n.err_s="COPY is null";
					goto_no=AL_END;
					break;
				}
				// A name starting with @ that no region defines is loaded once from the database,
				// appended to z_n.program_a and cached in the copy_etc lists, so a later COPY of
				// it runs no query.
				if ((i=z_n.index(name_a,name_copy_s_n.s))==-1)
				{
					if (z_n.starts_with_b(name_copy_s_n.s,"@"))
					{
						if ((i=z_n.index(z_n.copy_etc_name_a,name_copy_s_n.s))==-1)
						{
							// The three selected columns ('9', the sequence from SYSTEM_KEY2
							// positions 26-30, SYSTEM_ETC) match the three entries per script
							// line; rows are chosen by the name without @ in positions 1-25.
							if (z_mt_n.sql_n.sql_dbo_zzzz("SELECT '9',"+z_mt_n.db_n.substr_s+"(SYSTEM_KEY2"+z_mt_n.db_n.from_s+"26"+z_mt_n.db_n.for_s+"5),SYSTEM_ETC FROM "
								+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_COPY' AND "+(z_n.db_c!='F'?"R":"")
								+"TRIM("+z_mt_n.db_n.substr_s+"(SYSTEM_KEY2"+z_mt_n.db_n.from_s+"1"+z_mt_n.db_n.for_s+"25))='"
								+z_n.replace_s(z_n.substring_s(name_copy_s_n.s,1),"'","''")+"' AND Z_CANCEL=' ' ORDER BY 2")!=0)
							{
								z_n.err_s="bad (program) ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY("+z_n.substring_s(name_copy_s_n.s,1)+")";
								goto_no=AL_END;
								break;
							}
							if (z_n.count(z_mt_n.sql_n.sql_a)==0)
							{
								z_n.err_s="not found ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY("+z_n.substring_s(name_copy_s_n.s,1)+")";
								goto_no=AL_END;
								break;
							}
							z_n.add_v(z_n.copy_etc_name_a,name_copy_s_n.s);
							z_n.add_v(z_n.copy_etc_start_a,z_n.count(z_n.program_a));
							for (i=0;i<z_n.count(z_mt_n.sql_n.sql_a);i++)
								z_n.add_v(z_n.program_a,z_n.get_n(z_mt_n.sql_n.sql_a,i));
							z_n.clear_v(z_mt_n.sql_n.sql_a);
							z_n.add_v(z_n.copy_etc_end_a,z_n.count(z_n.program_a));
							i=z_n.count(z_n.copy_etc_end_a)-1;
						}
						// The cached body is also registered as a region, so later lookups find it
						// in name_a directly; i then indexes that new entry.
						z_n.add_v(name_a,z_n.get_n(z_n.copy_etc_name_a,i));
						z_n.add_v(name_start_a,z_n.get_n(z_n.copy_etc_start_a,i));
						z_n.add_v(name_end_a,z_n.get_n(z_n.copy_etc_end_a,i));
						i=z_n.count(name_end_a)-1;
					}
					else
					{
						z_n.err_s="not found (NAME? ="+name_copy_s_n.s+")";
						goto_no=AL_END;
						break;
					}
				}
				// An empty region makes COPY do nothing.
				if ((int)z_n.get_n(name_end_a,i)<=(int)z_n.get_n(name_start_a,i))
				{
					goto_no=LINE_NEXT;
					break;
				}
				// Push the return point (the line after COPY) and the region end, then jump to the
				// region's first line; COPY_END pops both when the end is reached. These are
				// stacks, so copies may nest.
				z_n.add_v(copy_save_a,program_cnt+3);
				z_n.add_v(copy_end_a,(int)z_n.get_n(name_end_a,i));
				program_cnt=(int)z_n.get_n(name_start_a,i);
				goto_no=LINE_BEGIN;
				break;
			// Loads the named dictionary into table_a using the job permission.
			case "DICTIONARY":
				if (z_n.equal_b(program_s,"")) {goto_no=LINE_NEXT; break;}
				if (!data_set_b(w_s_n)) {goto_no=AL_END; break;}
				if (z_mt_n.sql_n.set_dictionary(table_a,w_s_n.s,z_n.inp_out_s,job_permission_s)!=0) {goto_no=AL_END; break;}
				goto_no=LINE_NEXT;
				break;
			// Each FORM line adds one screen layout line to form_a; the first FORM0 marks where
			// the repeated record block begins.
			case "FORM0":
			case "FORM":
			case "FORM1":
				if (z_n.equal_b(program_s,"")) {goto_no=LINE_NEXT; break;}
				if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
					break;
				}
				if (z_n.equal_b(cmd_s,"FORM0") && form_occurs_start==-1)
					form_occurs_start=z_n.count(form_a);
				z_n.add_v(form_a,z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i));
				sw_form=1;
				goto_no=LINE_NEXT;
				break;
			// FORM2 appends to the last FORM line and is accepted only once after each FORM, FORM0
			// or FORM1.
			case "FORM2":
				if (z_n.equal_b(program_s,"")) {goto_no=LINE_NEXT; break;}
				if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
					break;
				}
				if (sw_form!=1)
				{
					z_n.err_s="not after (FORM0=,FORM1=)";
					goto_no=AL_END;
					break;
				}
				z_n.set_v(form_a,z_n.count(form_a)-1,(String)z_n.get_n(form_a,z_n.count(form_a)-1)+z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i));
				sw_form=0;
				goto_no=LINE_NEXT;
				break;
			// line_default later caps how many record blocks the list shows; 0 means no cap.
			case "LINE":
				if (z_n.equal_b(program_s,"")) {goto_no=LINE_NEXT; break;}
				if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
					break;
				}
				if (!data_set_b(w_s_n,2)) {goto_no=AL_END; break;}
				line_default=z_n.to_int(w_s_n.s,'0',0,1);
				if (!z_n.return_b) {goto_no=AL_END; break;}
				goto_no=LINE_NEXT;
				break;
			// NAME=label opens a region for COPY. It first closes any open NAME2 and NAME region
			// at this line, so the closing line itself is not inside; a region with no lines is an
			// error. An empty label closes without opening.
			case "NAME":
				if (name2_start!=0)
				{
					if (name2_start==program_cnt)
					{
						z_n.err_s="program is null (NAME2="+name2_name_n.s+")";
						goto_no=AL_END;
						break;
					}
					z_n.add_v(name_a,name2_name_n.s);
					z_n.add_v(name_start_a,name2_start);
					z_n.add_v(name_end_a,program_cnt);
					name2_start=0;
				}
				if (name_start!=0)
				{
					if (name_start==program_cnt)
					{
						z_n.err_s="program is null (NAME="+name_name_n.s+")";
						goto_no=AL_END;
						break;
					}
					z_n.add_v(name_a,name_name_n.s);
					z_n.add_v(name_start_a,name_start);
					z_n.add_v(name_end_a,program_cnt);
					name_start=0;
				}
				if (!data_set_b(name_name_n,1)) {goto_no=AL_END; break;}
				if (z_n.index(name_a,name_name_n.s)!=-1)
				{
					z_n.err_s="same (NAME) (NAME?="+name_name_n.s+")";
					goto_no=AL_END;
					break;
				}
				// The region starts at the next line.
				if (!z_n.equal_b(name_name_n.s,"")) name_start=program_cnt+3;
				goto_no=LINE_NEXT;
				break;
			// Ignored while a COPY body is running. NAME2 closes only an open NAME2 region, so a
			// NAME2 region may lie inside a NAME region, and its name must differ from every
			// registered one and from the open NAME.
			case "NAME2":
				if (z_n.count(copy_save_a)>0) {goto_no=LINE_NEXT; break;}
				if (name2_start!=0)
				{
					if (name2_start==program_cnt)
					{
						z_n.err_s="program is null (NAME2="+name2_name_n.s+")";
						goto_no=AL_END;
						break;
					}
					z_n.add_v(name_a,name2_name_n.s);
					z_n.add_v(name_start_a,name2_start);
					z_n.add_v(name_end_a,program_cnt);
					name2_start=0;
				}
				if (!data_set_b(name2_name_n,1)) {goto_no=AL_END; break;}
				if (z_n.index(name_a,name2_name_n.s)!=-1
					|| (!z_n.equal_b(name2_name_n.s,"") && z_n.equal_b(name_name_n.s,name2_name_n.s)))
				{
					z_n.err_s="find (same name) (NAME?="+name2_name_n.s+")";
					goto_no=AL_END;
					break;
				}
				if (!z_n.equal_b(name2_name_n.s,"")) name2_start=program_cnt+3;
				goto_no=LINE_NEXT;
				break;
			// Job part and permission are checked and set only in job scripts, not in menus or
			// time-jobs.
			case "JOB_PART":
				if (z_n.equal_b(program_s,"")) {goto_no=LINE_NEXT; break;}
				if (z_mt_n.program_c=='M')
				{
					z_n.err_s="not use (i?_menu.txt)";
					goto_no=AL_END;
					break;
				}
				if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
					break;
				}
				if (!data_set_b(w_s_n,2)) {goto_no=AL_END; break;}
				if (!z_mt_n.check_part_b(w_s_n.s,cmd_s+"=")) {goto_no=AL_END; break;}
				job_part_s=w_s_n.s;
				goto_no=LINE_NEXT;
				break;
			case "PERMISSION":
			case "JOB_PERMISSION":
				if (z_n.equal_b(program_s,"")) {goto_no=LINE_NEXT; break;}
				if (z_mt_n.program_c=='M')
				{
					z_n.err_s="not use (i?_menu.txt)";
					goto_no=AL_END;
					break;
				}
				if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
					break;
				}
				if (!data_set_b(w_s_n,2)) {goto_no=AL_END; break;}
				if (!z_mt_n.check_permission_b(w_s_n.s,cmd_s+"=")) {goto_no=AL_END; break;}
				job_permission_default_s=job_permission_s=sql_permission_s=w_s_n.s;
				goto_no=LINE_NEXT;
				break;
			// FROM=alias,table sets the main table; it is refused once any alias has been kept,
			// and one element alone sets nothing.
			case "FROM":
				if (z_mt_n.program_c=='M')
				{
					z_n.err_s="not use (i?_menu.txt)";
					goto_no=AL_END;
					break;
				}
				if (z_mt_n.program_c=='J')
				{
					z_n.err_s="not use (MENU)";
					goto_no=AL_END;
					break;
				}
				if (0<z_n.count(keep_alias_a))
				{
					z_n.err_s="only one (FROM)";
					goto_no=AL_END;
					break;
				}
				sx=z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i),',');
				if (1<z_n.count(sx))
				{
					table_alias_s=z_mt_n.alias_s(z_n.trim_s(sx[0]));
					table_s=z_n.trim_s(sx[1]);
					if (!set_table_b()) {goto_no=AL_END; break;}
				}
				goto_no=LINE_NEXT;
				break;
			// PROGRAM lines are counted in program_no. The one whose count equals the size of
			// z_mt_n.program_list_n.a is selected, earlier ones are skipped, and the next PROGRAM
			// after it ends parsing with sw_program_next=1. With two list entries a job script,
			// starting at 0, selects its second PROGRAM line.
			case "PROGRAM":
				if (z_mt_n.program_c=='M')
				{
					z_n.err_s="not use (i?_menu.txt)";
					goto_no=AL_END;
					break;
				}
				if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
					break;
				}
				if (program_no==z_n.count(z_mt_n.program_list_n.a))
				{
					sw_program_next=1;
					goto_no=PROGRAM_END;
					break;
				}
				program_no++;
				if (program_no<z_n.count(z_mt_n.program_list_n.a)) {goto_no=LINE_NEXT; break;}
				job_permission_default_s=job_permission_s=sql_permission_s=z_n.menu_permission_s;
				job_part_s=z_n.part_s;
				// PROGRAM=kind[,alias,table]: an empty kind takes the menu kind, and only OUTPUT,
				// INPUT and NOT are allowed.
				sx=z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i),',');
				program_s=z_n.upper_s(z_n.trim_s(sx[0]));
				if (z_n.equal_b(program_s,"")) program_s=z_n.menu_kind_s;
				if (!z_n.equal_b(program_s,"OUTPUT","INPUT","NOT"))
				{
					z_n.err_s=z_n.equal_err_s;
					goto_no=AL_END;
					break;
				}
				if (z_n.equal_b(program_s,"INPUT")) data_start=0;
				sw_data=SW_ETC;
				section_data_n=w_data_n=(ii_data_l)z_n.get_n(etc_a,BEGIN);
				sel_s=z_n.inp_out_s;
				// Z_CANCEL_SELECT is on and Z_CANCEL_WHERE off, reversed for OUTPUT; the
				// ZZZZZZ_SQL_ part switches all start on.
				z_mt_n.set_name_data_b(z_n.sw_a,"Z_CANCEL_SELECT",!z_n.equal_b(program_s,"OUTPUT")?"+":"-");
				z_mt_n.set_name_data_b(z_n.sw_a,"Z_CANCEL_WHERE",!z_n.equal_b(program_s,"OUTPUT")?"-":"+");
				z_mt_n.set_name_data_b(z_n.sw_a,"ZZZZZZ_SQL_SELECT","+");
				z_mt_n.set_name_data_b(z_n.sw_a,"ZZZZZZ_SQL_FROM","+");
				z_mt_n.set_name_data_b(z_n.sw_a,"ZZZZZZ_SQL_LEFT","+");
				z_mt_n.set_name_data_b(z_n.sw_a,"ZZZZZZ_SQL_WHERE","+");
				z_mt_n.set_name_data_b(z_n.sw_a,"ZZZZZZ_SQL_GROUP","+");
				z_mt_n.set_name_data_b(z_n.sw_a,"ZZZZZZ_SQL_HAVING","+");
				z_mt_n.set_name_data_b(z_n.sw_a,"ZZZZZZ_SQL_ORDER","+");
				if (2<z_n.count(sx))
				{
					table_alias_s=z_mt_n.alias_s(z_n.trim_s(sx[1]));
					table_s=z_n.trim_s(sx[2]);
					if (!set_table_b()) {goto_no=AL_END; break;}
				}
				goto_no=LINE_NEXT;
				break;
			// REPEAT both closes the previous REPEAT loop and opens a new one. While the inner
			// REPEAT2 or this loop has turns left it jumps back instead, and only then are new
			// bounds read. i_n is the last and j_n the first value: with 3 and 1 the body runs
			// with counter 1, 2 and 3; last below first opens nothing.
			case "REPEAT":
				if (repeat2_cnt<repeat2_max) {goto_no=REPEAT2_NEXT; break;}
				repeat2_cnt=repeat2_max=repeat2_start=0;
				if (repeat_cnt<repeat_max) {goto_no=REPEAT_NEXT; break;}
				repeat_cnt=repeat_max=repeat_start=0;
				if (!repeat_set_b(i_n,j_n)) {goto_no=AL_END; break;}
				if (i_n.i>=j_n.i)
				{
					repeat_max=i_n.i;
					repeat_cnt=j_n.i;
					repeat_start=program_cnt+3;
				}
				goto_no=LINE_NEXT;
				break;
			// REPEAT0 is the outermost loop: it first finishes REPEAT2, then REPEAT, then itself.
			case "REPEAT0":
				if (repeat2_cnt<repeat2_max) {goto_no=REPEAT2_NEXT; break;}
				repeat2_cnt=repeat2_max=repeat2_start=0;
				if (repeat_cnt<repeat_max) {goto_no=REPEAT_NEXT; break;}
				repeat_cnt=repeat_max=repeat_start=0;
				if (repeat0_cnt<repeat0_max) {goto_no=REPEAT0_NEXT; break;}
				repeat0_cnt=repeat0_max=repeat0_start=0;
				if (!repeat_set_b(i_n,j_n)) {goto_no=AL_END; break;}
				if (i_n.i>=j_n.i)
				{
					repeat0_max=i_n.i;
					repeat0_cnt=j_n.i;
					repeat0_start=program_cnt+3;
				}
				goto_no=LINE_NEXT;
				break;
			// REPEAT2 is the innermost loop and closes only itself.
			case "REPEAT2":
				if (repeat2_cnt<repeat2_max) {goto_no=REPEAT2_NEXT; break;}
				repeat2_cnt=repeat2_max=repeat2_start=0;
				if (!repeat_set_b(i_n,j_n)) {goto_no=AL_END; break;}
				if (i_n.i>=j_n.i)
				{
					repeat2_max=i_n.i;
					repeat2_cnt=j_n.i;
					repeat2_start=program_cnt+3;
				}
				goto_no=LINE_NEXT;
				break;
			// MINUS=%name and PLUS=%name set a switch to - or +; a value without % or shorter than
			// two characters aborts.
			case "MINUS":
				if (!data_set_b(w_s_n,2)) {goto_no=AL_END; break;}
				z_mt_n.space_cut_v(w_s_n);
				if (z_n.length(w_s_n.s)<2 || z_n.get_c(w_s_n.s,0)!='%') {goto_no=AL_END; break;}
				z_mt_n.set_name_data_b(z_n.sw_a,z_n.substring_s(w_s_n.s,1),"-");
				goto_no=LINE_NEXT;
				break;
			case "PLUS":
				if (!data_set_b(w_s_n,2)) {goto_no=AL_END; break;}
				z_mt_n.space_cut_v(w_s_n);
				if (z_n.length(w_s_n.s)<2 || z_n.get_c(w_s_n.s,0)!='%') {goto_no=AL_END; break;}
				z_mt_n.set_name_data_b(z_n.sw_a,z_n.substring_s(w_s_n.s,1),"+");
				goto_no=LINE_NEXT;
				break;
			// TABLE and the join commands take alias,table[,other alias[,index]].
			case "FULL2":
			case "FULL":
			case "LEFT2":
			case "LEFT":
			case "RIGHT2":
			case "RIGHT":
			case "INNER2":
			case "INNER":
			case "COMMA":
			case "TABLE":
				if (z_n.equal_b(program_s,"")) {goto_no=LINE_NEXT; break;}
				// A join needs the main table alias from PROGRAM or FROM first; join_cmd_s stays
				// set until a later command flushes it.
				if (!z_n.equal_b(cmd_s,"TABLE"))
				{
					join_cmd_s=cmd_s;
					if (z_n.equal_b(table_alias_s,"")) {z_n.err_s="not after(PROGRAM=...TABLE)"; goto_no=AL_END; break;}
				}
				sx=z_n.split_sx(z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i),',');
				if (2>z_n.count(sx))
				{
					z_n.err_s="not found (,)";
					goto_no=AL_END;
					break;
				}
				// After alias_s, names starting with S are refused and each alias may be used
				// once.
				w_s_n.s=z_mt_n.alias_s(z_n.trim_s(sx[0]));
				if (z_n.starts_with_b(w_s_n.s,"S"))
				{
					z_n.err_s="bad (alias name S..) ("+w_s_n.s+") ";
					goto_no=AL_END;
					break;
				}
				for (i=0;i<z_n.count(keep_alias_a);i++)
				{
					if (z_n.equal_b(w_s_n.s,(String)z_n.get_n(keep_alias_a,i)))
					{
						z_n.err_s="find (same alias name) \"&"+w_s_n.s+"\"";
						goto_no=AL_END;
						break;
					}
				}
				if (goto_no==AL_END) break;
				z_n.add_v(keep_alias_a,w_s_n.s);
				z_n.add_v(keep_table_a,z_n.trim_s(sx[1]));
				// The table is registered in table_a under &alias.
				if (z_mt_n.sql_n.set_table(table_a,"&"+w_s_n.s,z_mt_n.edit_s(z_n.trim_s(sx[1])),z_n.inp_out_s,0)!=0)
				{
					goto_no=AL_END;
					break;
				}
				if (!z_n.equal_b(join_cmd_s,""))
				{
					for (i=0;i<z_n.count(join_alias_my_a);i++)
					{
						if (z_n.equal_b(w_s_n.s,(String)z_n.get_n(join_alias_my_a,i)))
						{
							z_n.err_s="find (same alias name) \"&"+w_s_n.s+"\"";
							goto_no=AL_END;
							break;
						}
					}
					z_n.add_v(join_alias_my_a,w_s_n.s);
					join_table_s=z_n.trim_s(sx[1]);
					// The other side defaults to the first alias in join_alias_my_a; a given one
					// must already be there.
					w_s_n.s=(2>=z_n.count(sx)?"":z_mt_n.alias_s(z_n.trim_s(sx[2])));
					if (z_n.equal_b(w_s_n.s,"")) w_s_n.s=(String)z_n.get_n(join_alias_my_a,0);
					else
					{
						for (i=0;i<z_n.count(join_alias_my_a);i++)
						{
							if (z_n.equal_b(w_s_n.s,(String)z_n.get_n(join_alias_my_a,i)))
								break;
						}
						if (i==z_n.count(join_alias_my_a))
						{
							z_n.err_s="not found (alias name) (&"+w_s_n.s+") ";
							goto_no=AL_END;
							break;
						}
					}
					if (goto_no==AL_END) break;
					z_n.add_v(join_alias_other_a,w_s_n.s);
					// The index number defaults to 0, and "*" or a COMMA join takes none.
					// Otherwise it must be a number from 0 to 9.
					w_s_n.s=(3>=z_n.count(sx)?"0":z_n.trim_s(sx[3]));
					if (!z_n.equal_b(w_s_n.s,"*") && !z_n.equal_b(join_cmd_s,"COMMA"))
					{
						if (z_n.equal_b(w_s_n.s,"")) w_s_n.s="0";
						i=z_n.to_int(w_s_n.s,'+',0,0);
						if (!z_n.return_b)
						{
							z_n.err_s="bad (index not plus) index("+w_s_n.s+")";
							goto_no=AL_END;
							break;
						}
						if (9<i)
						{
							z_n.err_s="over (index) ("+w_s_n.s+">9)";
							goto_no=AL_END;
							break;
						}
						// index_a is read in steps of three: offset 0 is matched with the number
						// and offset 2 is added to both key lists.
						for (i=0;i<z_n.count(z_mt_n.sql_n.index_a);i+=3)
						{
							if (z_n.equal_b(w_s_n.s,(String)z_n.get_n(z_mt_n.sql_n.index_a,i)))
							{
								z_n.add_v(join_key_my_a,z_n.get_n(z_mt_n.sql_n.index_a,i+2));
								z_n.add_v(join_key_othor_a,z_n.get_n(z_mt_n.sql_n.index_a,i+2));
							}
						}
						if (z_n.count(join_key_my_a)==0)
						{
							z_n.err_s="not found (index) ("+w_s_n.s+")";
							goto_no=AL_END;
							break;
						}
					}
				}
				goto_no=LINE_NEXT;
				break;
			}
			if (goto_no>=AL_END) break;
			if (goto_no!=CMD_START) continue;
			// Commands below need a selected program kind; before it they are skipped.
			if (z_n.equal_b(program_s,""))
			{
				goto_no=LINE_NEXT;
				continue;
			}
			// Second group: section commands. DATA and SET open a new field in data_a or set_a and
			// make it the section target; WORK adds to work_a without changing the target. All
			// three fall through in this pass into NAME_BEGIN. A word matching no case leaves
			// CMD_START, so CMD_BAD reports it.
			switch(cmd_s)
			{
			case "WORK":
				sw_data_save=sw_data;
				sw_data=SW_WORK;
				z_n.add_v(work_a,w_data_n=new ii_data_l(z_n));
				goto_no=NAME_BEGIN;
				break;
			// In OUTPUT programs only SET sections keep CHECK text. CHECK clears check2_s and
			// CHECK2 clears check_s, so only the kind written last remains.
			case "CHECK":
			case "CHECK1":
				if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
				}
				else if (!z_n.equal_b(sw_data,SW_DATA,SW_SET,SW_WORK))
				{
					z_n.err_s="not after (DATA=,SET=)";
					goto_no=AL_END;
				}
				else
				{
					if (check_sw==0)
					{
						check_sw=1; section_data_n.check_s="";
					}
					if (!z_n.equal_b(program_s,"OUTPUT") || SW_SET==sw_data)
					{
						section_data_n.check_s+=z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i);
						section_data_n.check2_s="";
					}
					goto_no=LINE_NEXT;
				}
				break;
			case "CHECK2":
				if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
				}
				else if (!z_n.equal_b(sw_data,SW_DATA,SW_SET,SW_WORK))
				{
					z_n.err_s="not after (DATA=,SET=)";
					goto_no=AL_END;
				}
				else
				{
					if (check2_sw==0)
					{
						check2_sw=1; section_data_n.check2_s="";
					}
					if (!z_n.equal_b(program_s,"OUTPUT") || SW_SET==sw_data)
					{
						// Once the text starts with SELECT, further lines go on new lines; before
						// that, pieces are joined with a space, none before a leading comma or
						// into empty text: "A" then ",B" gives "A,B".
						section_data_n.check2_s+=(!z_n.starts_with_b(z_n.upper_s(section_data_n.check2_s),"SELECT ")?(!z_n.starts_with_b(z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i),",") && !z_n.equal_b(section_data_n.check2_s,"")?" ":""):z_n.new_line_s())
							+z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i);
						section_data_n.check_s="";
					}
					goto_no=LINE_NEXT;
				}
				break;
			case "CLICK":
				if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
				}
				else if (!z_n.equal_b(sw_data,SW_DATA,SW_SET,SW_WORK))
				{
					z_n.err_s="not after (DATA=,SET=)";
					goto_no=AL_END;
				}
				else
				{
					section_data_n.click_s+=z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i);
					goto_no=LINE_NEXT;
				}
				break;
			// DATA opens a new field in data_a and makes it the target of later section commands.
			case "DATA":
				if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
				}
				else
				{
					sw_data=SW_DATA;
					z_n.add_v(data_a,section_data_n=w_data_n=new ii_data_l(z_n));
					goto_no=NAME_BEGIN;
				}
				break;
			case "INPUT":
				if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
				}
				else if (!z_n.equal_b(sw_data,SW_DATA,SW_SET,SW_WORK))
				{
					z_n.err_s="not after (DATA=,SET=)";
					goto_no=AL_END;
				}
				else
				{
					section_data_n.input_s+=z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i);
					goto_no=LINE_NEXT;
				}
				break;
			// SET opens a new field in set_a and makes it the target of later section commands.
			case "SET":
				if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
				}
				else
				{
					sw_data=SW_SET;
					z_n.add_v(set_a,section_data_n=w_data_n=new ii_data_l(z_n));
					goto_no=NAME_BEGIN;
				}
				break;
			case "SQL":
				if (z_mt_n.program_c=='M')
				{
					z_n.err_s="not use (i?_menu.txt)";
					goto_no=AL_END;
				}
				else if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
				}
				else
				{
					// SQL text accumulates in sql_s, and the SQL section becomes the target of =
					// lines.
					sql_s+=z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i)+z_n.new_line_s();
					sw_data=SW_ETC;
					section_data_n=w_data_n=(ii_data_l)z_n.get_n(etc_a,SQL);
					goto_no=LINE_NEXT;
				}
				break;
			case "SQL_SELECT":
				if (z_mt_n.program_c=='M')
				{
					z_n.err_s="not use (i?_menu.txt)";
					goto_no=AL_END;
				}
				else if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
				}
				else
				{
					// SQL_SELECT lines are joined with newlines.
					sql_select_s+=(!z_n.equal_b(sql_select_s,"")?z_n.new_line_s():"")+z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i);
					goto_no=LINE_NEXT;
				}
				break;
			// CONTROL=a,b,..., read after edit_b up to a tab, sets CONTROL_IX to 1 for each name
			// found in CONTROL_SX; blank names are skipped and an unknown one aborts.
			case "CONTROL":
				z_mt_n.edit_b(z_n.prog_s_n,z_n.prog_s_n.s);
				z_n.prog_word_b(w_s_n,"\t");
				sx=z_n.split_sx(z_n.upper_s(w_s_n.s),',');
				for	(i=0;z_n.count(sx)>i;i++)
				{
					if (z_n.equal_b(z_n.trim_s(sx[i]),"")) continue;
					if ((x=z_n.index(CONTROL_SX,z_n.trim_s(sx[i])))==-1)
					{
						z_n.err_s="bad (control) ("+z_n.trim_s(sx[i])+")";
						goto_no=AL_END;
						break;
					}
					CONTROL_IX[x]=1;
					// Connection choices must pass menu_check_b and then set sel_s to DBO, OUT or
					// LOGIN, or sel_test_s to TEST.
					if (z_n.equal_b(x,C_SQL_DBO,C_SQL_D,C_SQL_OUT,C_SQL_O,C_SQL_LOGIN,C_SQL_TEST))
					{
						if (!z_mt_n.menu_check_b("CONTROL="+z_n.trim_s(sx[i])))
						{
							goto_no=AL_END;
							break;
						}
						if (z_n.equal_b(x,C_SQL_DBO,C_SQL_D))
							sel_s="DBO";
						else if (z_n.equal_b(x,C_SQL_OUT,C_SQL_O))
							sel_s="OUT";
						else if (x==C_SQL_LOGIN)
							sel_s="LOGIN";
						else if (x==C_SQL_TEST)
							sel_test_s="TEST";
					}
				}
				if (goto_no!=AL_END) goto_no=LINE_NEXT;
				break;
			// MESSAGE is also accepted in a START section.
			case "MESSAGE":
				if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
				}
				else if (!z_n.equal_b(sw_data,SW_DATA,SW_SET,SW_WORK,SW_START))
				{
					z_n.err_s="not after (DATA=,SET=,START)";
					goto_no=AL_END;
				}
				else
				{
					if (message_sw==0)
					{
						message_sw=1; section_data_n.message_s="";
					}
					section_data_n.message_s+=z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i);
					goto_no=LINE_NEXT;
				}
				break;
			case "TITLE":
				if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
				}
				else if (!z_n.equal_b(sw_data,SW_DATA,SW_SET,SW_WORK))
				{
					z_n.err_s="not after (DATA=,SET=)";
					goto_no=AL_END;
				}
				else
				{
					if (title_sw==0)
					{
						title_sw=1; section_data_n.title_s="";
					}
					// The whole accumulated title goes through edit_b again on each TITLE line.
					section_data_n.title_s+=z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i);
					ii_zz_l w_title_n=new ii_zz_l();
					w_title_n.s=section_data_n.title_s;
					z_mt_n.edit_b(w_title_n,section_data_n.title_s);
					section_data_n.title_s=w_title_n.s;
					goto_no=LINE_NEXT;
				}
				break;
			// SELECT is accepted only for DATA and SET fields; lines are joined with newlines.
			case "SELECT":
				if (z_mt_n.program_c=='T')
				{
					z_n.err_s="not use (time-job)";
					goto_no=AL_END;
				}
				else if (!z_n.equal_b(sw_data,SW_DATA,SW_SET))
				{
					z_n.err_s="not after (DATA=,SET=)";
					goto_no=AL_END;
				}
				else
				{
					section_data_n.select_s+=(!z_n.equal_b(section_data_n.select_s,"")?z_n.new_line_s():"")+z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i);
					goto_no=LINE_NEXT;
				}
				break;
			}
			if (goto_no>=AL_END) break;
		}
		// An empty word, or one starting with a NUL character, is skipped silently.
		if (goto_no<=CMD_BAD)
		{
			if (z_n.equal_b(cmd_s,"") ||
				(0<z_n.length(cmd_s) && z_n.get_c(cmd_s,0)==0))
			{
				goto_no=LINE_NEXT;
				continue;
			}
			z_n.err_s="bad (command) ("+cmd_s+")";
			goto_no=AL_END;
			break;
		}
		// Field definition: [{marks,alias,filler,color}]NAME{len1,len2,type1,type2}, then up to
		// six {..} groups and an optional {{section1}}, then the title.
		if (goto_no<=NAME_BEGIN)
		{
			// In the MENU main program each DATA or SET resets the first-use flags, so its first
			// CHECK, CHECK2, TITLE or MESSAGE replaces text.
			if (z_n.equal_b(z_n.main_program_s,"MENU") && !z_n.equal_b(cmd_s,"WORK"))
				message_sw=title_sw=check2_sw=check_sw=0;
			z_mt_n.edit_b(z_n.prog_s_n,z_n.prog_s_n.s);
			if (!z_n.prog_left_b("{"))
			{
				// No mark group: sx is made from an empty string so sx[0] can still be read below.
				sx=z_n.split_sx("",',');
				goto_no=NAME_MARK;
				continue;
			}
			if (!z_n.prog_word_b(w_s_n,"}"))
			{
				goto_no=AL_END;
				break;
			}
			if (!z_mt_n.edit_b(w_s_n,w_s_n.s))
			{
				goto_no=AL_END;
				break;
			}
			sx=z_n.split_sx(w_s_n.s,',');
		}
		if (goto_no<=NAME_MARK)
		{
			w_s_n.s=z_n.replace_s(z_n.upper_s(z_n.trim_s(sx[0]))," ","");
			if (!z_n.equal_b(z_n.trim_s(sx[0]),""))
			{
				for (i=0;z_n.length(w_s_n.s)>i;i++)
				{
					// Each character fills one slot once: K or * mark1; O, N, /, ! or # mark2,
					// where O also sets colour L; comparison forms in mark3 (<, L, I, E, A, C, D
					// only first, > after nothing or <, = after nothing, < or >); G mark4; one
					// digit 1-9 mark5. A repeat or any other character gives AL_MARK. "K>=3" gives
					// mark1 K, mark3 ">=", mark5 3.
					if (z_n.equal_b(z_n.get_c(w_s_n.s,i),'K','*'))
					{
						if (w_data_n.mark1_c==' ')
							w_data_n.mark1_c=z_n.get_c(w_s_n.s,i);
						else
						{
							goto_no=AL_MARK;
							break;
						}
					}
					else if (z_n.equal_b(z_n.get_c(w_s_n.s,i),'O','N','/','!','#'))
					{
						if (w_data_n.mark2_c==' ')
						{
							w_data_n.mark2_c=z_n.get_c(w_s_n.s,i);
							if (z_n.get_c(w_s_n.s,i)=='O') w_data_n.org_color_v("L",z_n);
						}
						else
						{
							goto_no=AL_MARK;
							break;
						}
					}
					else if (z_n.get_c(w_s_n.s,i)=='=')
					{
						if (z_n.equal_b(w_data_n.mark3_s,"","<",">")) w_data_n.mark3_s+=z_n.get_c(w_s_n.s,i);
						else
						{
							goto_no=AL_MARK;
							break;
						}
					}
					else if (z_n.get_c(w_s_n.s,i)=='>')
					{
						if (z_n.equal_b(w_data_n.mark3_s,"","<")) w_data_n.mark3_s+=z_n.get_c(w_s_n.s,i);
						else
						{
							goto_no=AL_MARK;
							break;
						}
					}
					else if (z_n.equal_b(z_n.get_c(w_s_n.s,i),'<','L','I','E','A','C','D'))
					{
						if (z_n.equal_b(w_data_n.mark3_s,"")) w_data_n.mark3_s+=z_n.get_c(w_s_n.s,i);
						else
						{
							goto_no=AL_MARK;
							break;
						}
					}
					else if (z_n.get_c(w_s_n.s,i)=='G')
					{
						if (z_n.equal_b(w_data_n.mark4_s,"")) w_data_n.mark4_s+=z_n.get_c(w_s_n.s,i);
						else
						{
							goto_no=AL_MARK;
							break;
						}
					}
					else if ('1'<=z_n.get_c(w_s_n.s,i) && '9'>=z_n.get_c(w_s_n.s,i))
					{
						if (w_data_n.mark5==0)
							w_data_n.mark5=z_n.to_int(z_n.get_c(w_s_n.s,i));
						else
						{
							goto_no=AL_MARK;
							break;
						}
					}
					else
					{
						goto_no=AL_MARK;
						break;
					}
				}
			}
			if (goto_no==AL_MARK) break;
			// In a MENU, a DATA key field not marked C, or one marked A or D, becomes the order
			// field.
			if (z_n.equal_b(z_n.main_program_s,"MENU") && SW_DATA==sw_data)
			{
				if ((w_data_n.mark1_c=='K' && !z_n.equal_b(w_data_n.mark3_s,"C")) || z_n.equal_b(w_data_n.mark3_s,"A","D"))
					order_count=z_n.count(data_a)-1;
			}
			// The other mark-group elements give the alias, the filler columns after the field,
			// and the colour.
			if (1<z_n.count(sx) && !z_n.equal_b(z_n.trim_s(sx[1]),""))
			{
				w_data_n.alias_s=z_n.trim_s(sx[1]);
			}
			if (2<z_n.count(sx) && !z_n.equal_b(z_n.trim_s(sx[2]),""))
			{
				w_data_n.filler=z_n.to_int(z_n.trim_s(sx[2]),'+',0,1);
				if (!z_n.return_b)
				{
					goto_no=AL_FILLER;
					break;
				}
			}
			if (3<z_n.count(sx) && !z_n.equal_b(z_n.trim_s(sx[3]),""))
			{
				w_data_n.org_color_v(z_n.trim_s(sx[3]),z_n);
			}
			// The name runs up to {; with no { left, the rest of the line is the name.
			if (!z_n.prog_word_b(w_s_n,"{") &&
				z_n.length(z_n.prog_s_n.s)>z_n.prog_n.i)
			{
				w_s_n.s=z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i);
				z_n.prog_n.i=z_n.length(z_n.prog_s_n.s);
			}
			w_s_n.s=z_n.upper_s(w_s_n.s);
			x=0;
			// A name may not start with a digit or contain -: "2ND" fails at position 1 and "A-B"
			// at position 2.
			for (int pos=0;z_n.length(w_s_n.s)>pos;pos++)
			{
				if ((x==0 && '0'<=z_n.get_c(w_s_n.s,pos) && '9'>=z_n.get_c(w_s_n.s,pos))
					|| z_n.get_c(w_s_n.s,pos)=='-')
				{
					z_n.err_s="bad (data name) ["+(pos+1)+"]='"+z_n.get_c(w_s_n.s,pos)+"'";
					goto_no=AL_END;
					break;
				}
				x=1;
			}
			if (goto_no==AL_END) break;
			if (z_n.starts_with_b(w_s_n.s,"_")
			 || z_n.starts_with_b(w_s_n.s,"#")
			 || z_n.starts_with_b(w_s_n.s,"&")
			 || z_n.starts_with_b(w_s_n.s,"@")
			 || z_n.starts_with_b(w_s_n.s,"!")
			 || z_n.starts_with_b(w_s_n.s,"^"))
			{
				z_n.err_s="bad (data name _..,#..,&..,@..,!..,^..) ("+w_s_n.s+") ";
				goto_no=AL_END;
				break;
			}
			// $NAME takes the value and type of a field of the earlier program; this is allowed
			// for SET and WORK, and for DATA only in NOT programs.
			if (z_n.starts_with_b(w_s_n.s,"$"))
			{
				w_s_n.s=z_n.trim_s(z_n.substring_s(w_s_n.s,1));
				if ((z_n.equal_b(program_s,"NOT") && z_n.equal_b(cmd_s,"DATA")) || !z_n.equal_b(cmd_s,"DATA"))
				{
					// When found, the BEGIN section gets SET{NAME=$NAME}; a name not found is an
					// error only when more than one program is listed.
					bool found_b=set_old_data_data_b(w_s_n.s);
					w_data_n.data_s=set_data_data_s;
					w_name.c=set_data_type_c;
					if (!found_b)
					{
						if (1<z_n.count(z_mt_n.program_list_n.a))
						{
							goto_no=AL_NAME;
							break;
						}
					}
					else
					{
						ii_data_l w_begin_n=(ii_data_l)z_n.get_n(etc_a,BEGIN);
						w_begin_n.section1_s+="SET{"+w_s_n.s+"=$"+w_s_n.s+"};";
					}
				}
				else
				{
					goto_no=AL_NAME;
					break;
				}
			}
			if (z_n.equal_b(w_s_n.s,""))
			{
				z_n.err_s="data name is null";
				goto_no=AL_END;
				break;
			}
			if (find_name_b(w_s_n.s))
			{
				z_n.err_s="same (data name) \""+w_s_n.s+"\"";
				goto_no=AL_END;
				break;
			}
			// The default title is the text after the first '_': "A_PRICE" gives "PRICE", and a
			// name without '_' is used whole.
			w_data_n.name_s=w_s_n.s;
			bubun_s=z_n.dot_string_s(w_data_n.name_s);
			i=z_n.index(bubun_s,'_');
			w_data_n.title_s=z_n.substring_s(bubun_s,i+1);
			// Reads the length group; $ elements are replaced by get_data_b before the numbers are
			// read, and a failed lookup aborts.
			if (!z_n.prog_word_b(w_s_n,"}"))
			{
				goto_no=AL_END;
				break;
			}
			if (!z_mt_n.edit_b(w_s_n,w_s_n.s))
			{
				goto_no=AL_END;
				break;
			}
			sx=z_n.split_sx(w_s_n.s,',');
			for (i=0;z_n.count(sx)>i;i++)
			{
				w_s_n.s=z_n.trim_s(sx[i]);
				if (!z_n.equal_b(w_s_n.s,"") && z_n.get_c(w_s_n.s,0)=='$')
				{
					ii_zz_l w_n=new ii_zz_l();
					bool ret_b=get_data_b(w_n,w_data,w_s_n.s);
					sx[i]=w_n.s;
					if (!ret_b)
					{
						goto_no=AL_END;
						break;
					}
				}
			}
			if (goto_no==AL_END) break;
			// len1 is required and len2 optional; a number that to_int rejects aborts.
			w_data_n.length1=z_n.to_int(z_n.trim_s(sx[0]),'+',0,1);
			if (!z_n.return_b)
			{
				goto_no=AL_END;
				break;
			}
			if (1<z_n.count(sx))
			{
				w_data_n.length2=z_n.to_int(z_n.trim_s(sx[1]),'+',0,1);
				if (!z_n.return_b)
				{
					goto_no=AL_END;
					break;
				}
			}
			if (2<z_n.count(sx))
			{
				// A blank type1 becomes " ". A longer type1 may not contain +, -, D, F, T or E.
				w_data_n.type1_s=(!z_n.equal_b(z_n.trim_s(sx[2]),"")?z_n.trim_s(sx[2]):" ");
				if (1<z_n.length(w_data_n.type1_s))
				{
					if (z_n.index(w_data_n.type1_s,'+')!=-1)
					{
						goto_no=AL_TYPE1;
						break;
					}
					if (z_n.index(w_data_n.type1_s,'-')!=-1)
					{
						goto_no=AL_TYPE1;
						break;
					}
					if (z_n.index(w_data_n.type1_s,'D')!=-1)
					{
						goto_no=AL_TYPE1;
						break;
					}
					if (z_n.index(w_data_n.type1_s,'F')!=-1)
					{
						goto_no=AL_TYPE1;
						break;
					}
					if (z_n.index(w_data_n.type1_s,'T')!=-1)
					{
						goto_no=AL_TYPE1;
						break;
					}
					if (z_n.index(w_data_n.type1_s,'E')!=-1)
					{
						goto_no=AL_TYPE1;
						break;
					}
				}
			}
			if (3<z_n.count(sx))
			{
				w_s_n.s=z_n.upper_s(z_n.trim_s(sx[3]));
				if (!z_n.equal_b(w_s_n.s,""))
				{
					// Signed numeric types accept type2 C, Z or E; other types accept I, L, K, X,
					// *, # or R.
					if (z_n.equal_b(w_data_n.type1_s,"+","-"))
					{
						if (z_n.equal_b(w_s_n.s,"C","Z","E"))
						{
							w_data_n.type2_c=z_n.get_c(w_s_n.s,0);
						}
						else
						{
							goto_no=AL_TYPE2;
							break;
						}
					}
					else if (z_n.equal_b(w_s_n.s,"I","L","K","X","*","#","R"))
					{
						w_data_n.type2_c=z_n.get_c(w_s_n.s,0);
					}
					else
					{
						goto_no=AL_TYPE2;
						break;
					}
				}
			}
			// length0 is the display width, derived from len1 plus the mark digit.
			w_data_n.length1+=w_data_n.mark5;
			w_data_n.length0=w_data_n.length1;
			// Width 0 is filled in later from a FORM @ run or the SET layout, so the width rules
			// are skipped.
			if (w_data_n.length0==0)
			{
				goto_no=NAME_SECTION; continue;
			}
			// Shown width is capped at 80 except for N-marked fields.
			if (w_data_n.mark2_c!='N' && 80<w_data_n.length1)
			{
				w_data_n.length0=80;
			}
			switch (z_n.get_c(w_data_n.type1_s,0))
			{
			// Signed numbers add a column for the sign, one for the point, one separator per three
			// digits unless type2 is C or E, and a leading zero when all digits are decimals. '-'
			// with 7,2: 7+1+1+(7-1-2)/3 = 10.
			case '+':
			case '-':
				if (z_n.get_c(w_data_n.type1_s,0)=='-') w_data_n.length0++;
				if (0<w_data_n.length2) w_data_n.length0++;
				if (!z_n.equal_b(w_data_n.type2_c,'C','E'))
					w_data_n.length0+=(w_data_n.length1-1-w_data_n.length2)/3;
				if (w_data_n.length1==w_data_n.length2)
					w_data_n.length0++;
				break;
			// Date widths of 8 or 9 become 10.
			case 'D':
				if (7<w_data_n.length0 && 10>w_data_n.length0) w_data_n.length0=10;
				break;
			// Time widths: 8-9 become 10, 12-13 become 16, 14-16 become 19, 17-22 become 23.
			case 'T':
			case 'E':
				if (7<w_data_n.length0 && 10>w_data_n.length0) w_data_n.length0=10;
				if (11<w_data_n.length0 && 14>w_data_n.length0) w_data_n.length0=16;
				else if (13<w_data_n.length0 && 17>w_data_n.length0) w_data_n.length0=19;
				else if (16<w_data_n.length0 && 23>w_data_n.length0) w_data_n.length0=23;
				break;
			}
		}
		// Up to six single-brace groups fill, in order, check_s, check2_s, message_s,
		// dictionary_check_s, dictionary_table_s and dictionary_left_s. At each step a double
		// brace starts section1 instead, and a single one is rewound to j and read up to }.
		if (goto_no<=NAME_SECTION)
		{
			if (z_n.prog_left_b("{"))
			{
				j=z_n.prog_n.i;
				if (z_n.prog_left_b("{")) goto_no=SECTION1_BEGIN;
				else
				{
					z_n.prog_n.i=j;
					if (!z_n.prog_word_b(w_s_n,"}")) {goto_no=AL_END; break;}
					else w_data_n.check_s=w_s_n.s;
				}
			}
			if (goto_no!=SECTION1_BEGIN)
			{
				if (z_n.prog_left_b("{"))
				{
					j=z_n.prog_n.i;
					if (z_n.prog_left_b("{")) goto_no=SECTION1_BEGIN;
					else
					{
						z_n.prog_n.i=j;
						if (!z_n.prog_word_b(w_s_n,"}")) {goto_no=AL_END; break;}
						else w_data_n.check2_s=w_s_n.s;
					}
				}
				if (goto_no!=SECTION1_BEGIN)
				{
					if (z_n.prog_left_b("{"))
					{
						j=z_n.prog_n.i;
						if (z_n.prog_left_b("{")) goto_no=SECTION1_BEGIN;
						else
						{
							z_n.prog_n.i=j;
							if (!z_n.prog_word_b(w_s_n,"}")) {goto_no=AL_END; break;}
							else w_data_n.message_s=w_s_n.s;
						}
					}
					if (goto_no!=SECTION1_BEGIN)
					{
						if (z_n.prog_left_b("{"))
						{
							j=z_n.prog_n.i;
							if (z_n.prog_left_b("{")) goto_no=SECTION1_BEGIN;
							else
							{
								z_n.prog_n.i=j;
								if (!z_n.prog_word_b(w_s_n,"}")) {goto_no=AL_END; break;}
								else w_data_n.dictionary_check_s=w_s_n.s;
							}
						}
						if (goto_no!=SECTION1_BEGIN)
						{
							if (z_n.prog_left_b("{"))
							{
								j=z_n.prog_n.i;
								if (z_n.prog_left_b("{")) goto_no=SECTION1_BEGIN;
								else
								{
									z_n.prog_n.i=j;
									if (!z_n.prog_word_b(w_s_n,"}")) {goto_no=AL_END; break;}
									else w_data_n.dictionary_table_s=w_s_n.s;
								}
							}
							if (goto_no!=SECTION1_BEGIN)
							{
								if (z_n.prog_left_b("{"))
								{
									j=z_n.prog_n.i;
									if (z_n.prog_left_b("{")) goto_no=SECTION1_BEGIN;
									else
									{
										z_n.prog_n.i=j;
										if (!z_n.prog_word_b(w_s_n,"}")) {goto_no=AL_END; break;}
										else w_data_n.dictionary_left_s=w_s_n.s;
									}
								}
								if (goto_no!=SECTION1_BEGIN)
								{
									// After the six groups only {{ is taken; anything else is
									// rewound so it stays in the title.
									j=z_n.prog_n.i;
									if (z_n.prog_left_b("{") && z_n.prog_left_b("{")) goto_no=SECTION1_BEGIN;
									else
									{
										z_n.prog_n.i=j;
										goto_no=NAME_END;
									}
								}
							}
						}
					}
				}
			}
		}
		else
		{
		// j marks the start of the section1 text, just after {{.
		if (goto_no<=SECTION1_BEGIN) j=z_n.prog_n.i;
		// Reads to each } and continues until a second } follows at once, so single } inside
		// section1 are kept; continue re-enters here with j kept.
		if (goto_no<=SECTION1_WORD)
		{
			if (!z_n.prog_word_b(w_s_n,"}"))
			{
				goto_no=AL_END;
				break;
			}
			sel=z_n.prog_n.i;
			if (!z_n.prog_left_b("}"))
			{
				goto_no=SECTION1_WORD;
				continue;
			}
			w_data_n.section1_s=z_n.trim_s(z_n.substring_s(z_n.prog_s_n.s,j,sel-j-1));
		}
		// Text after the definition replaces the default title.
		if (goto_no<=NAME_END)
		{
			if (z_n.length(z_n.prog_s_n.s)>z_n.prog_n.i)
			{
				w_data_n.title_s=z_n.substring_s(z_n.prog_s_n.s,z_n.prog_n.i);
			}
			// Unmarked Z_ fields default to mark '*' with output mark 'O'.
			if (w_data_n.mark1_c==' ' && z_n.starts_with_b(bubun_s,"Z_"))
			{
				w_data_n.mark1_c='*';
				if (w_data_n.mark2_c==' ') w_data_n.mark2_c='O';
			}
			// Key fields add their name to program_name_key_s; DATA keys also record the last key
			// index.
			if (w_data_n.mark1_c=='K' && !z_n.equal_b(cmd_s,"WORK"))
			{
				if (z_n.equal_b(cmd_s,"DATA")) data_key_cnt=z_n.count(data_a)-1;
				program_name_key_s=program_name_key_s+program_name_key_sep_s+bubun_s;
				program_name_key_sep_s=",";
			}
			else if (w_data_n.mark1_c==' ' && z_n.equal_b(cmd_s,"DATA"))
			{
				program_name_data_s=program_name_data_s+program_name_data_sep_s+bubun_s;
				program_name_data_sep_s=",";
				if (CONTROL_IX[C_3]==2)
					CONTROL_IX[C_3]=0;
			}
			if (z_n.equal_b(cmd_s,"DATA"))
			{
				data_all_s=data_all_s+(!z_n.equal_b(data_all_s,"")?",":"")+w_data_n.name_s;
				data_all_sql_s=data_all_sql_s+(!z_n.equal_b(data_all_sql_s,"")?",":"")+z_mt_n.set_alias_column_name_s(w_data_n.name_s);
			}
			// The last DATA or SET field with an input mark is remembered, so the layout can mark
			// it as the input end.
			if (z_n.equal_b(w_data_n.mark2_c,' ','/','!','#'))
			{
				if (z_n.equal_b(cmd_s,"DATA")) data_input_end_cnt=z_n.count(data_a)-1;
				else if (z_n.equal_b(cmd_s,"SET")) set_input_end_cnt=z_n.count(set_a)-1;
			}
			int progsql_sw=0;
			ii_zz_l w_table_n=new ii_zz_l();
			ii_zz_l w_column_n=new ii_zz_l();
			ii_zz_l w_alias_n=new ii_zz_l();
			ii_zz_l w_dictionary_column_n=new ii_zz_l();
			// alias_s sets the table, column, alias and dictionary-column flags in the .i fields
			// and returns the alias in z_n.x_s.
			z_n.x_s=z_mt_n.alias_s(w_table_n,w_column_n,w_alias_n,w_dictionary_column_n,w_data_n);
			ii_zz_l w_a_n=new ii_zz_l();
			ii_zz_l w_b_n=new ii_zz_l();
			ii_zz_l w_c_n=new ii_zz_l();
			ii_zz_l w_d_n=new ii_zz_l();
			if (z_n.equal_b(w_data_n.dictionary_check_s,"SECTION1","SECTION2")
				|| z_n.starts_with_b(w_data_n.dictionary_check_s,"SELECT")
				|| z_n.starts_with_b(w_data_n.dictionary_check_s,"LISTBOX"))
			{
				z_mt_n.edit_b(w_a_n,w_data_n.dictionary_table_s);
				z_mt_n.edit_b(w_b_n,table_s);
				// When the dictionary table is the main table without CONTROL SAME, or there is no
				// dictionary column, section1 and both checks are dropped.
				if ((z_n.equal_b(w_a_n.s,w_b_n.s) && CONTROL_IX[C_SAME]==0)
					|| w_dictionary_column_n.i==0)
				{
					progsql_sw=9;
					w_data_n.section1_s="";
				}
				else if (get_data_b(w_c_n,w_d_n,"&"+z_n.x_s+".TABLE"))
				{
					z_mt_n.edit_b(w_b_n,w_c_n.s);
					if (!z_n.equal_b(w_a_n.s,w_b_n.s))
					{
						z_n.err_s="not equal (table name) (&"+z_n.x_s+")!='"+z_n.dot_string_s(w_a_n.s)+"'";
						goto_no=AL_END;
						break;
					}
					else if (w_alias_n.i!=0 || w_table_n.i!=0
						|| z_n.equal_b(w_data_n.mark2_c,'O','N'))
					{
						if (z_n.starts_with_b(w_data_n.dictionary_check_s,"SELECT")
							|| z_n.starts_with_b(w_data_n.dictionary_check_s,"LISTBOX")
							|| z_n.equal_b(w_data_n.mark2_c,'O','N'))
							w_data_n.section1_s="";
						else if (z_n.equal_b(w_data_n.dictionary_check_s,"SECTION2")
							&& z_n.starts_with_b(w_data_n.section1_s,"SQL_SET{"))
						{
							// For SECTION2, the text inside SQL_SET{...} is removed:
							// "SQL_SET{abc}X" becomes "SQL_SET{}X".
							if (7<(j=z_n.index(w_data_n.section1_s,'}')))
								w_data_n.section1_s=z_n.substring_s(w_data_n.section1_s,0,8)
									+z_n.substring_s(w_data_n.section1_s,j);
						}
					}
				}
			}
			else
			{
				// Without a dictionary check, a SELECT check2 is dropped, and with the column flag
				// all checks and section1 are dropped.
				if (z_n.starts_with_b(z_n.trim_s(z_n.upper_s(w_data_n.check2_s)),"SELECT "))
					w_data_n.check2_s="";
				if (w_column_n.i!=0)
					w_data_n.section1_s=w_data_n.check_s=w_data_n.check2_s="";
			}
			if (progsql_sw==9)
				w_data_n.check_s=w_data_n.check2_s=w_data_n.section1_s="";
			// WORK restores the section that was active before it.
			if (z_n.equal_b(cmd_s,"WORK"))
				sw_data=sw_data_save;
		}
		if (goto_no<=LINE_NEXT)
		{
			// Move to the next line's three entries.
			program_cnt+=3;
		}
		if (goto_no<=COPY_END)
		{
			// When the current COPY region ends, resume after its COPY line and pop both stacks.
			// The stage stays COPY_END, so nested copies ending at the same line pop in turn
			// before reading.
			if (z_n.count(copy_end_a)>0 && (int)z_n.get_n(copy_end_a,z_n.count(copy_end_a)-1)<=program_cnt)
			{
				program_cnt=(int)z_n.get_n(copy_save_a,z_n.count(copy_save_a)-1);
				z_n.remove_v(copy_end_a,z_n.count(copy_end_a)-1);
				z_n.remove_v(copy_save_a,z_n.count(copy_save_a)-1);
				goto_no=COPY_END;
			}
			else
				goto_no=LINE_BEGIN;
		}
		else if (goto_no<=REPEAT_NEXT)
		{
			// Jump back to the loop's first body line with the counter one higher.
			repeat_cnt++;
			program_cnt=repeat_start;
			goto_no=LINE_BEGIN;
		}
		else if (goto_no<=REPEAT0_NEXT)
		{
			repeat0_cnt++;
			program_cnt=repeat0_start;
			goto_no=LINE_BEGIN;
		}
		else if (goto_no<=REPEAT2_NEXT)
		{
			repeat2_cnt++;
			program_cnt=repeat2_start;
			goto_no=LINE_BEGIN;
		}
		else
		{
			if (goto_no<=PROGRAM_END)
			{
				// Loops still open at the end of the script are finished first, innermost first.
				if (repeat2_cnt<repeat2_max)
				{
					goto_no=REPEAT2_NEXT;
					continue;
				}
				if (repeat_cnt<repeat_max)
				{
					goto_no=REPEAT_NEXT;
					continue;
				}
				if (repeat0_cnt<repeat0_max)
				{
					goto_no=REPEAT0_NEXT;
					continue;
				}
				if (z_n.equal_b(z_n.main_program_s,"TIME"))
				{
					return true;
				}
				// The selected PROGRAM line was never reached: sw_program gets the last list index
				// and no layout is done.
				if (program_no<z_n.count(z_mt_n.program_list_n.a))
				{
					z_n.sw_program=z_n.count(z_mt_n.program_list_n.a)-1;
					return true;
				}
				// Lays out SET fields from item 1 on rows 4-13: each gets a label of title, "+"
				// for keys or "*" for others, then "#" for input or "=" for output.
				for (i=1;i<z_n.count(set_a);i++)
				{
					w_data_n=(ii_data_l)z_n.get_n(set_a,i);
					if (w_data_n.mark1_c=='K' && w_data_n.mark2_c!='O')
						sw_set_key_input_b=true;
					if (w_data_n.mark1_c=='K') mark_s="+";
					else mark_s="*";
					if (z_n.equal_b(w_data_n.mark2_c,' ','!','/','#'))
					{
						sw_set_input_b=true;
						input_mark_s="#";
						if (set_start==0) set_input_start=i;
						set_start=1;
					}
					else
					{
						// N-marked fields are not shown here; a zero width becomes 80.
						if (w_data_n.mark2_c=='N')
						{
							if (w_data_n.length0==0)
								w_data_n.length0=80;
							continue;
						}
						input_mark_s="=";
					}
					ii_zz_l w_n=new ii_zz_l();
					z_mt_n.edit_b(w_n,w_data_n.title_s);
					w_data_n.title_s=w_n.s;
					label_s=w_data_n.title_s+mark_s+input_mark_s;
					x=z_n.form_length(label_s);
					if (z_n.equal_b(w_data_n.type1_s,"+","-"))
					{
						if (w_data_n.type2_c==' ') w_data_n.type2_c='Z';
						else if (w_data_n.type2_c=='C') w_data_n.type2_c='E';
					}
					// A zero width fills to column 80, or when the label alone reaches it, 79
					// minus the label: set_column 41 with label 9 gives 30.
					if (w_data_n.length0==0)
					{
						j=80-(set_column+x);
						if (1>j) j=79-x;
						w_data_n.length0=j;
						w_data_n.length1=j;
					}
					if (click_set_top==-1) click_set_top=set_line;
					// Wrap before the label when label and field pass column 80; a field at least
					// 81 wide with its label is not counted, so only the label must fit and the
					// check below wraps the field.
					if (80<set_column+x+(81<=x+w_data_n.length0?0:w_data_n.length0))
					{
						set_line++; set_column=1;
					}
					display_v(label_s,set_line,set_column,x,'N');
					set_column+=x;
					if (80<set_column+w_data_n.length0)
					{
						set_line++; set_column=1;
					}
					// Rows 4 to 13 give ten SET lines at most.
					if (13<set_line)
					{
						z_n.err_s="over (display 10 line SET=)";
						goto_no=AL_END;
						break;
					}
					w_data_n.line=set_line;
					// Not at column 1, the field starts one column after the label: column 1,
					// label 6 wide and width 10 place the field at 8, and the next label goes to
					// 18.
					w_data_n.column=(set_column==1?0:1)+set_column;
					set_column+=w_data_n.length0;
					set_column+=1+w_data_n.filler;
					click_set_bottom=set_line;
				}
				if (goto_no==AL_END) break;
				if (click_set_top==-1) click_set_top=click_set_bottom=2;
				// The last input fields found earlier get the input-end marks '/' and '#'.
				if (data_input_end_cnt!=-1 && ((ii_data_l)z_n.get_n(data_a,data_input_end_cnt)).mark2_c==' ')
					((ii_data_l)z_n.get_n(data_a,data_input_end_cnt)).mark2_c='/';
				if (set_input_end_cnt!=-1 && ((ii_data_l)z_n.get_n(set_a,set_input_end_cnt)).mark2_c==' ')
					((ii_data_l)z_n.get_n(set_a,set_input_end_cnt)).mark2_c='#';
				bool sw_col_b=true;
				int program_pg_column=0;
				// INPUT lines are pushed so their first text starts at index 13, OUTPUT with
				// CONTROL 0 at index 2.
				if (z_n.equal_b(program_s,"INPUT")) program_pg_column=13;
				else if (z_n.equal_b(program_s,"OUTPUT") && CONTROL_IX[C_0]==1) program_pg_column=2;
				i=j=sel_cnt=0;
				// Each run of @ in a FORM line becomes a tab followed by a character whose code is
				// the run length: "QTY @@@@ END" becomes "QTY " + tab + (char)4 + " END".
				for (;i<z_n.count(form_a);i++)
				{
					x=1;
					String line_s=z_n.replace_s((String)z_n.get_n(form_a,i),'\t',' ');
					w_kanji_s="";
					sel_x=sel=0;
					for (;sel_x<z_n.length(line_s);sel_x=j)
					{
						if ((sel=z_n.index(line_s,'@',sel_x))==-1)
						{
							w_kanji_s+=z_n.substring_s(line_s,sel_x);
							break;
						}
						j=sel;
						while (j<z_n.length(line_s))
						{
							if (z_n.get_c(line_s,j)!='@') break;
							j++;
						}
						w_kanji_s+=z_n.substring_s(line_s,sel_x,sel-sel_x)+'\t'+(char)(j-sel);
					}
					ii_zz_l w_n=new ii_zz_l();
					z_mt_n.edit_b(w_n,w_kanji_s);
					w_kanji_s=w_n.s;

					sel_x=sel=0;
					// Walks the line: text between placeholders becomes form_data_a items and each
					// placeholder goes to the next data_a field that is not N-marked; x is the
					// 1-based screen column.
					while (sel_x<z_n.length(w_kanji_s))
					{
						if ((sel=z_n.index(w_kanji_s,'\t',sel_x))==-1) sel=z_n.length(w_kanji_s);
						else
						{
							if (form_occurs_start==-1) form_occurs_start=i;
							// At the first placeholder, data_a[0] takes this line and the line is
							// padded: first text at index 3 with a target of 13 gets 10 spaces.
							if (sw_col_b)
							{
								sw_col_b=false;
								if (0<program_pg_column)
								{
									((ii_data_l)z_n.get_n(data_a,0)).line=i;
									for (int pad=0;pad<z_n.length(w_kanji_s);pad++)
									{
										if (z_n.get_c(w_kanji_s,pad)==' ') continue;
										else
										{
											if (pad<program_pg_column)
											{
												pad=program_pg_column-pad;
												w_kanji_s=z_n.pad_end_s("",pad,' ')+w_kanji_s;
												sel+=pad;
											}
											break;
										}
									}
									program_pg_column=0;
								}
							}
						}
						while (z_n.length(w_kanji_s)>sel_x && z_n.get_c(w_kanji_s,sel_x)==' '){sel_x++; x++;}
						if (sel_x<sel)
						{
							ii_data_l form_n=new ii_data_l(z_n);
							form_n.data_s=z_n.substring_s(w_kanji_s,sel_x,sel-sel_x);
							form_n.line=i;
							form_n.column=x;
							// Text that runs straight into a placeholder leaves one gap column
							// before the field.
							if (0<sel && z_n.get_c(w_kanji_s,sel-1)!=' ') x++;
							x+=z_n.form_length(form_n.data_s);
							form_n.data_s=z_n.trim_end_s(form_n.data_s);
							form_n.length0=z_n.form_length(form_n.data_s);
							form_n.length1=z_n.form_length(form_n.data_s);
							form_n.org_color_v("N",z_n);
							if (0<form_n.length0)
								z_n.add_v(form_data_a,form_n);
							if (form_x_max<x)
							{
								form_width_v(x);
							}
						}
						if (sel==z_n.length(w_kanji_s)) break;
						sel_cnt++;
						while (sel_cnt<z_n.count(data_a) && ((ii_data_l)z_n.get_n(data_a,sel_cnt)).mark2_c=='N') sel_cnt++;
						if (sel_cnt>=z_n.count(data_a)) break;
						// Line, column and width are taken from the FORM only when the definition
						// did not set them.
						if (((ii_data_l)z_n.get_n(data_a,sel_cnt)).line==0)
							((ii_data_l)z_n.get_n(data_a,sel_cnt)).line=i;
						if (((ii_data_l)z_n.get_n(data_a,sel_cnt)).column==0)
							((ii_data_l)z_n.get_n(data_a,sel_cnt)).column=x;
						int dd=z_n.get_c(w_kanji_s,sel+1);
						if (((ii_data_l)z_n.get_n(data_a,sel_cnt)).length0==0)
						{
							((ii_data_l)z_n.get_n(data_a,sel_cnt)).length0=dd;
							((ii_data_l)z_n.get_n(data_a,sel_cnt)).length1=((ii_data_l)z_n.get_n(data_a,sel_cnt)).length0;
							// For signed numbers, digits are the run width less sign, point and
							// separators, each separator with its three digits taking four
							// columns: run 10, '-', 2 decimals gives 10-(1+1+(10-2-2)/4) = 7.
							if (z_n.equal_b(z_n.get_c(((ii_data_l)z_n.get_n(data_a,sel_cnt)).type1_s,0),'+','-'))
							{
								int ii=0;
								if (z_n.get_c(((ii_data_l)z_n.get_n(data_a,sel_cnt)).type1_s,0)=='-') ii++;
								if (0<((ii_data_l)z_n.get_n(data_a,sel_cnt)).length2) ii++;
								if (!z_n.equal_b(((ii_data_l)z_n.get_n(data_a,sel_cnt)).type2_c,'C','E'))
									ii+=
										(((ii_data_l)z_n.get_n(data_a,sel_cnt)).length1-ii
											-((ii_data_l)z_n.get_n(data_a,sel_cnt)).length2)/4;
								((ii_data_l)z_n.get_n(data_a,sel_cnt)).length1=
									((ii_data_l)z_n.get_n(data_a,sel_cnt)).length1-ii;
							}
						}
						// Skip the tab and the length character.
						sel_x=sel+2;
						x+=((ii_data_l)z_n.get_n(data_a,sel_cnt)).length0;
						// A run longer than the field keeps later text in place; a wider field
						// instead absorbs up to its extra width in following spaces.
						if (dd>((ii_data_l)z_n.get_n(data_a,sel_cnt)).length0)
						{
							x+=dd-((ii_data_l)z_n.get_n(data_a,sel_cnt)).length0;
						}
						else
						{
							j=((ii_data_l)z_n.get_n(data_a,sel_cnt)).length0-dd;
							while (0<j && sel_x<z_n.length(w_kanji_s))
							{
								if (z_n.get_c(w_kanji_s,sel_x)!=' ') break;
								sel_x++; j--;
							}
							if (sel_x<z_n.length(w_kanji_s) && z_n.get_c(w_kanji_s,sel_x)!=' ') x++;
						}
						if (form_x_max<x)
						{
							form_width_v(x);
						}
					}
				}
				// Fields with no placeholder get one blank FORM line each, placed at the end.
				if (z_n.count(form_a)!=0)
				{
					sel_cnt++;
					while (sel_cnt<z_n.count(data_a))
					{
						if (((ii_data_l)z_n.get_n(data_a,sel_cnt)).mark2_c!='N')
						{
							if (sw_col_b)
							{
								sw_col_b=false;
								((ii_data_l)z_n.get_n(data_a,0)).line=i;
								if (form_occurs_start==-1) form_occurs_start=i;
							}
							if (((ii_data_l)z_n.get_n(data_a,sel_cnt)).line==0)
								((ii_data_l)z_n.get_n(data_a,sel_cnt)).line=i;
							if (((ii_data_l)z_n.get_n(data_a,sel_cnt)).column==0)
								((ii_data_l)z_n.get_n(data_a,sel_cnt)).column=program_pg_column+1;
							program_pg_column=0;
							z_n.add_v(form_a,"");
							i++;
						}
						sel_cnt++;
					}
				}
				// Without FORM lines, ii_format_l.format builds the layout.
				if (z_n.count(form_a)==0)
					ii_format_l.format(z_n,z_mt_n);
				else if (z_mt_n.program_c=='M' || z_n.equal_b(program_s,"NOT"))
				{
					scroll_y_line_top=4;
					for (i=0;z_n.count(form_data_a)>i;i++)
						display_v(1,(ii_data_l)z_n.get_n(form_data_a,i),line_offset+line_start-1,column_offset);
					line_max=line_start+z_n.count(form_a)-1;
					if (line_max>form_y_max)
						form_high_v(line_max);
					else if (CONTROL_IX[C_HIGH]==0)
					{
						form_y_max=line_max;
						sw_resize_b=true;
					}
					for (i=data_start;z_n.count(data_a)>i;i++)
						display_v(1,(ii_data_l)z_n.get_n(data_a,i),line_offset+line_start-1,column_offset);
				}
				else
				{
					// Lists repeat the record block below the SET area. With desktop height 30,
					// data top 5, block start 2 and 3 lines per record, (30-5-1-2)/3 = 7 records
					// fit, capped by LINE=.
					sw_y_scroll=2;
					sw_resize_b=true;
					y_largechange=y_maximum=0;
					if (line_start==-1)
					{
						line_offset=1;
						line_start=3;
					}
					else
					{
						line_offset=z_n.count(form_a)-form_occurs_start;
						if (4>click_set_bottom) line_start=5;
						else line_start=click_set_bottom+2;
						click_data_top=line_start-1;
						if (line_offset!=0 && !z_n.equal_b(program_s,"NOT"))
						{
							line_occurs=((CONTROL_IX[C_HIGH]!=0?form_y_max
								:z_mt_n.form_y_desktop)-click_data_top-1-form_occurs_start)/line_offset;
							if (line_default!=0 && line_occurs>line_default)
								line_occurs=line_default;
						}
						// Header lines before the block are drawn once.
						if (0<form_occurs_start) form_display_v(0,form_occurs_start-1,line_start);
						if (line_occurs==0) line_occurs=1;
						sel=line_start;
						for (i=0;i<line_occurs;i++)
						{
							form_display_v(form_occurs_start,z_n.count(form_a),sel);
							sel+=line_offset;
						}
						// Rule lines of '=' mark the top and bottom of the record area.
						w_s_n.s=z_n.pad_end_s("",z_n.X_MAX,'=');
						paint_list_n.add_v(w_s_n.s,click_data_top,1,z_n.X_MAX,z_n.font_s,z_n.Font_n,z_n.Brush_nx[z_mt_n.BACKCOLOR],z_n,z_mt_n);
						sel+=form_occurs_start;
						form_y_max=sel+1;
						click_data_bottom=sel;
						paint_list_n.add_v(w_s_n.s,click_data_bottom,1,z_n.X_MAX,z_n.font_s,z_n.Font_n,z_n.Brush_nx[z_mt_n.BACKCOLOR],z_n,z_mt_n);
						column_occurs=1;
					}
				}
				// form_data_b failing ends with false.
				if (!form_data_b(0)) return false;
				for (i=1;i<z_n.count(set_a);i++)
				{
					w_data_n=(ii_data_l)z_n.get_n(set_a,i);
					if (w_data_n.mark2_c!='N' && w_data_n.length0!=0)
						paint_list_n.add_v("",w_data_n.line,w_data_n.column,w_data_n.length0,w_data_n.font_s,w_data_n.Font_n,w_data_n.org_Brush_n,z_n,z_mt_n);
				}
				form_max=line_occurs*column_occurs;
				record_limit=record_down_limit=0;
				z_n.clear_v(sql0_a);
				// INPUT gets one message slot per shown record plus one, and three SQL buffer
				// entries per data field plus one for each slot.
				if (z_n.equal_b(program_s,"INPUT"))
				{
					((ii_data_l)z_n.get_n(data_a,0)).column=12;
					z_n.clear_v(msg_a);
					record_limit=form_max;
					if (CONTROL_IX[C_2]==0 && CONTROL_IX[C_MAX]==0)
						record_down_limit=record_limit;
					sql_column_cnt_ix[0]=z_n.count(data_a);
					cancel=z_n.count(data_a);
					line_cnt=record_cnt=record_start_cnt=column_cnt=1;
					page_now=1; line_now=1;
					for (i=0;form_max+1>i;i++)
					{
						z_n.add_v(msg_a,-1);
						for (j=0;(z_n.count(data_a)+1)*3>j;j++)
							z_n.add_v(sql0_a,"");
					}
				}
				else ((ii_data_l)z_n.get_n(data_a,0)).column=1;
				((ii_data_l)z_n.get_n(data_a,0)).length0=
				((ii_data_l)z_n.get_n(data_a,0)).length1=1;
				((ii_data_l)z_n.get_n(data_a,0)).title_s="_START";
				// Scroll range is rounded up to whole pages minus one: page 20 and 45 lines give
				// (2+1)*20-1 = 59.
				if (sw_y_scroll==1)
				{
					sw_resize_b=true;
					scroll_y_line_top=4;
					if (CONTROL_IX[C_HIGH]==0)
					{form_y_max=z_mt_n.form_y_desktop;}
					y_largechange=form_max=form_y_max-scroll_y_line_top+1;
					y_maximum=line_max-scroll_y_line_top+1;
					y_maximum=(y_maximum/y_largechange+(y_maximum % y_largechange==0?0:1))*y_largechange-1;
					scroll_cnt_start=0;
					scroll_cnt_max=line_max-form_y_max;
				}
				if (sw_resize_b) z_mt_n.sc_n.resize_v(1);
				z_mt_n.title_bar_v();
				// Row 1 shows a TEST banner or the user's name, then the job name or menu title.
				if (z_n.equal_b(z_n.test_s,"TEST"))
				{
					display_v("****[ TEST ]****",1,1,16,'R');
					z_n.head_c='R';
				}
				else
				{
					display_v(z_n.person_name_s,1,1,16,'N');
					z_n.head_c='N';
				}
				display_v(z_mt_n.program_c!='M'?"("+z_n.job_name_s+")":"["+z_n.title_s+"]",1,28,32,z_n.head_c);
				// Security applies to the first program of job scripts unless the menu security is
				// X.
				if (!z_n.equal_b(z_n.menu_security_s,"X")
					&& z_mt_n.program_c!='M' && z_mt_n.program_c!='F'
					&& program_no==1)
				{
					// A stored pass date that is empty or differs from the first eight characters
					// of the current date text clears person_security_s.
					if (z_n.equal_b(z_mt_n.pass_date_s,"")
						|| !z_n.equal_b(z_mt_n.pass_date_s,z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(),0),0,8)))
						z_n.person_security_s="";
					// Unless security is A, a passed password_b(1) check skips the prompt.
					if (!z_n.equal_b(z_n.menu_security_s,"A")
						&& !z_n.equal_b(z_n.person_security_s,"")
						&& password_b(1))
					{
						goto_no=BEGIN2;
						continue;
					}
					// Shows the person and password prompts and hands control to main_v for key
					// input.
					column=line=0;
					display_v((String)z_n.get_n(z_n.lang_a,z_mt_n.txt_person),2,4,z_mt_n.txt_person_cnt,'N');
					display_v((String)z_n.get_n(z_n.lang_a,z_mt_n.txt_password),2,14+z_mt_n.txt_person_cnt,z_mt_n.txt_password_cnt,'N');
					now_a=z_n.security_a; now_kind_s="PASSWORD";
					now_n=(ii_data_l)z_n.get_n(z_n.security_a,PASSWORD); now_n.data_s="";
					display_v(2);
					now_cnt=PERSON;
					now_n=(ii_data_l)z_n.get_n(now_a,now_cnt); now_n.data_s=z_n.person_s;
					display_v(2);
					main_v(Keys.None,false,0);
					return true;
				}
			}
			// Starts the program.
			if (goto_no<=BEGIN2)
			{
				begin2_v();
				return true;
			}
		}
		}
		}
		}
		// Error stages that own a message write it here; AL_END keeps the message already set.
		if (goto_no==AL_NAME)
			z_n.err_s="bad name \""+w_s_n.s+"\"";
		else if (goto_no==AL_TYPE1)
			z_n.err_s="bad type1 \""+z_n.trim_s(sx[2])+"\"";
		else if (goto_no==AL_TYPE2)
			z_n.err_s="bad type2 \""+z_n.trim_s(sx[3])+"\"";
		else if (goto_no==AL_MARK)
			z_n.err_s="bad mark \""+z_n.get_c(sx[0],i)+"\"";
		else if (goto_no==AL_FILLER)
			z_n.err_s="not numeric or < 1 filler \""+z_n.trim_s(sx[2])+"\"";
		if (AL_END<=goto_no)
		{
			if (z_n.equal_b(drow_sw_s,""))
				z_n.err2_s="";
			else
			{
				// Location text: the file name picked by the line's file number (0 read as 9,
				// blank when out of range), the sequence padded to six digits ("35" becomes
				// "[000035]"), then the line text.
				i=z_n.to_int(drow_sw_s);
				if (i==0) i=9;
				z_n.err2_s=(z_n.count(z_n.program_name_a)<=i?"":(String)z_n.get_n(z_n.program_name_a,i))+" ["+z_n.pad_start_s(seq_s,6,'0')+"] "+z_n.prog_s_n.s;
			}
			z_n.err3_s="";
			// Marks the run as aborted for the caller.
			z_mt_n.sw_err=z_n.SW_ABORT;
			return false;
		}
		return false;
	}
}
