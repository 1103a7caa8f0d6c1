/*
 * Handles one key for a keyboard-driven form program. It picks the current field or record, runs
 * that field's SQL and section logic, and moves through the field list until a field needs user
 * input or control passes to another program. The work is split into numbered stages held in sec,
 * and the while loop runs every stage block whose number is not below sec, in order. So entering
 * at a low stage falls through all the later ones. Fields such as now_a, now_cnt, now_kind_s and
 * keyboard_cnt, plus the DatabaseHostNode switches, carry state between calls. When section leaves
 * RuntimeNode.sw_program at -2, the program index, kind and key are saved in the modori fields so
 * the next call resumes there.
 */
using System.Windows.Forms;
public partial class ii_program_l
{
  /// <summary>
  /// shift_bi marks a Shift chord for Tab, Up and Down. An sw_ii of 0 means a call without a real
  /// key, and sw_ii is copied into sw_caret_keep only in the list box stage.
  /// </summary>
  public void main_v(Keys keys_ni// Keyboard key
   , bool shift_bi, int sw_ii)
  {
    int a, c; string d;
    // The stage numbers give the order of the stage blocks; a larger number starts later in the
    // loop, and sec 0 runs from the very first stage.
    int SEC_START_SQL = 1, SEC_SECTION = 2, SEC_CANCEL_CHECK = 3, SEC_ERROR = 4, SEC_END = 5, SEC_JUDGE_TEST = 6
      , SEC_TEST_RESULT = 7, SEC_STOP = 8, SEC_AFTER_PROGRAM = 9, SEC_PASSWORD = 10, SEC_DATA = 11, SEC_MSG_DATA = 12
      , SEC_CANCEL_SET = 13, SEC_SET = 14, SEC_MSG_DATA_S = 15, SEC_LISTBOX = 16, SEC_KEYBOARD = 17;
    int sec = 0;
		// Caret keeping is off unless the list box stage copies sw_ii into it.
		sw_caret_keep = 0;
		// A positive modori_prog means an earlier call returned so another program could run; the
		// saved kind picks the stage to resume at, and an unmatched kind drops the resume.
		if (0 < modori_prog)
		{ section_nld_kind_s = "";
			// Field kinds resume at the section call with the saved key; kinds ending in TEST
			// resume at the test run, and kinds starting with STOP resume at the main program run.
			if (RuntimeNode.equal_b(modori_now_kind_s, "DATA", "SET", "START"))
			{
				keys_ni = modori_keys;
				sec = SEC_SECTION;
			}
			else if (RuntimeNode.equal_b(modori_now_kind_s, "BEGIN"))
			{ begin2_v();
				return;
			}
			else if (RuntimeNode.ends_with_b(modori_now_kind_s, "TEST")) sec = SEC_JUDGE_TEST;
			else if (RuntimeNode.starts_with_b(modori_now_kind_s, "STOP")) sec = SEC_STOP;
			if (0 == sec) modori_prog = 0;
		}
		if (0 == sec)
		{
			// Runs once; the loop exists so that break can leave with a chosen stage, while a
			// break with sec still 0 falls through to the per-kind key handling below.
			for (; ; )
			{
				if (0 != DatabaseHostNode.listbox_n.sw) DatabaseHostNode.listbox_n.clear_v();
				// For a call without a key, only a pending return flag of 2 starts a new pass over
				// the set area with an implied Return; the flag is reset so that pass runs once,
				// and otherwise processing resumes at END for the current field.
				if (0 == sw_ii)
				{
					if (2 != RuntimeNode.sw_return_sql)
					{
						sec = SEC_END;
						break;
					}
					RuntimeNode.sw_return_sql = 0;
					if (RuntimeNode.equal_b(program_s, "NOT"))
					{
						sec = SEC_END;
						break;
					}
					begin_set_b(set_start);
					page_s = "PAGE";
					keys_ni = Keys.Return;
				}
				display_v(2);
				// Return goes straight to SQL for the current field.
				if (Keys.Return == keys_ni)
				{
					sec = SEC_START_SQL;
					break;
				}
				// Escape cancels. In an input program's data area it discards the data; on the
				// judge prompt it cancels or restarts the data; for an 'M' program it feeds "00"
				// as input.
				if (Keys.Escape == keys_ni)
				{
					if (RuntimeNode.equal_b(program_s, "INPUT") && RuntimeNode.equal_b(now_kind_s, "DATA"))
					{
						sec = SEC_DATA;
						break;
					}
					if (RuntimeNode.equal_b(now_kind_s, "JUDGE"))
					{
						if (sw_set_input_b || RuntimeNode.equal_b(program_s, "NOT")) display_v("", 2, 1, 1, 'N');
						if (RuntimeNode.equal_b(program_s, "INPUT"))
						{
							data_cancel_v("DATA");
							sec = SEC_MSG_DATA;
							break;
						}
						else if (-1 != data_input_end_cnt)
						{
							begin_data_v();
							sec = SEC_END;
							break;
						}
					}
					if ('M' == DatabaseHostNode.program_c)
					{
						keyboard_n.auto_v(1, "00");
						sec = SEC_START_SQL;
						break;
					}
					// Otherwise sw_program is set to the last index of program_list_n and the call
					// returns before the commit at the end.
					RuntimeNode.sw_program = RuntimeNode.count(DatabaseHostNode.program_list_n.a) - 1;
					return;
				}
				// On the judge prompt any other key only waits again.
				if (RuntimeNode.equal_b(now_kind_s, "JUDGE"))
				{
					sec = SEC_MSG_DATA_S;
					break;
				}
				// Tab without Shift in the set or data area confirms the field like Return.
				if (Keys.Tab == keys_ni && !shift_bi && RuntimeNode.equal_b(now_kind_s, "SET", "DATA"))
				{
					sec = SEC_START_SQL;
					break;
				}
				break;
			}
		}
		if (0 == sec)
		{
			// Only keys not handled above reach here; a case that leaves sec at 0 makes the loop
			// start at SQL for the current field.
			switch (now_kind_s)
			{
			case "SET":
				// Scrolling is handled only with no key or on the first input field of the set
				// area; other set fields use the data-field rules.
				if (keys_ni == Keys.None
				 || now_cnt == set_input_start)
				{
					if (Keys.Up == keys_ni)
					{
						// LINE paging or Shift moves one line, otherwise a whole page.
						if (RuntimeNode.equal_b(page_s, "LINE") || shift_bi) scroll_y_line_up_v(1);
						else scroll_y_page_up_v(1);
						if (RuntimeNode.SW_ABORT == DatabaseHostNode.sw_err) return;
						sec = SEC_MSG_DATA_S;
					}
					else if (Keys.Down == keys_ni)
					{
						if (RuntimeNode.equal_b(page_s, "LINE") || shift_bi) scroll_y_line_down_v(1);
						else scroll_y_page_down_v(1);
						if (RuntimeNode.SW_ABORT == DatabaseHostNode.sw_err) return;
						sec = SEC_MSG_DATA_S;
					}
					else if (Keys.Left == keys_ni)
					{
						// Left goes to the record list (CANCEL_SET) when there are records to
						// show, otherwise it just waits; programs without a record list toggle
						// between LINE and PAGE scrolling instead.
						if (RuntimeNode.equal_b(program_s, "INPUT"))
						{
							if (RuntimeNode.equal_b(1, CONTROL_IX[ControlTwo], CONTROL_IX[C_MAX]))
							{
								if (0 < record_max) sec = SEC_CANCEL_SET;
								else sec = SEC_MSG_DATA_S;
							}
							else if (0 < sql_column_cnt_ix[0]) sec = SEC_CANCEL_SET;
							else sec = SEC_MSG_DATA_S;
						}
						else if (RuntimeNode.equal_b(program_s, "OUTPUT")
						 && 1 == CONTROL_IX[ControlZero])
						{
							if (0 < record_max) sec = SEC_CANCEL_SET;
							else sec = SEC_MSG_DATA_S;
						}
						else
						{
							if (RuntimeNode.equal_b(page_s, "LINE")) page_s = "PAGE";
							else page_s = "LINE";
							sec = SEC_MSG_DATA_S;
						}
					}
					else if (Keys.None == keys_ni) sec = SEC_MSG_DATA_S;
					else if (-1 != keyboard_start_cnt)
					{ now_cnt = keyboard_start_cnt; // GOTO前へ戻る
						// END then finds the field still in the list and sends it to the keyboard
						// stage again.
						sec = SEC_END;
					}
					break;
				}
				// Other set fields share the data-field navigation.
				goto case "DATA";
			case "DATA":
				if (Keys.Up == keys_ni
				 && -1 != keyboard_start_cnt)
				{ // GOTO前へ戻る
					now_cnt = keyboard_start_cnt;
					sec = SEC_END;
				}
				else if (Keys.Left == keys_ni || (Keys.Tab == keys_ni && shift_bi))
				{
					// left_cnt holds the input field that preceded this one when it was entered,
					// so Left and Shift-Tab go back one input field; -1 leaves the cursor in
					// place.
					if (-1 != now_n.left_cnt) now_cnt = now_n.left_cnt;
					sec = SEC_MSG_DATA_S;
				}
				else if (Keys.None == keys_ni) sec = SEC_MSG_DATA_S;
				break;
			case "START":
				// Keys move within the record list; with no key and no click the key becomes
				// Return and sec stays 0, so the selected record is processed.
				if (keys_ni != Keys.None || sw_click_program_b)
				{
					now_n.data_s = "";
					display_v(0);
					if (Keys.Tab == keys_ni || Keys.Right == keys_ni)
					{
						// Tab and Right step across the columns of a multi-column list; with one
						// column they only reposition the current cell.
						if (1 < column_occurs)
						{
							if (!shift_bi)
							{
								// Forward wraps to column 1 at the last column. In an output
								// program, or when either control flag is 1, it also wraps when
								// the next column would pass record_max: line_occurs 10,
								// record_cnt 15 and record_max 20 give 25 > 20.
								if (column_cnt == column_occurs
								 || (RuntimeNode.equal_b(program_s, "OUTPUT")
								  || RuntimeNode.equal_b(1, CONTROL_IX[ControlTwo], CONTROL_IX[C_MAX]))
								 && record_cnt + line_occurs > record_max) column_cnt = 1;
								else column_cnt++;
							}
							else if (1 < column_cnt) column_cnt--;
							else
							{
								// Shift-Tab from column 1 wraps to the last column that still
								// holds records. With 3 columns of 10 lines, record_cnt 5 and
								// record_max 18, column 3 needs 25 and column 2 needs 15, so a
								// becomes 2.
								a = column_occurs;
								if (RuntimeNode.equal_b(program_s, "OUTPUT")
								 || RuntimeNode.equal_b(1, CONTROL_IX[ControlTwo], CONTROL_IX[C_MAX]))
								{
									a = column_occurs;
									while (record_cnt + line_occurs * (a - column_cnt) > record_max) a--;
									// No other column holds records: break leaves the switch with
									// sec at 0, the column is unchanged and set_record_cnt_v is
									// skipped.
									if (a == column_cnt) break;
								}
								column_cnt = a;
							}
							set_record_cnt_v();
						}
						sec = SEC_SET;
					}

					else if (sw_click_program_b)
					{ sw_click_program_b = false;
						line_cnt = click_line_cnt;
						column_cnt = click_column_cnt;
						set_record_cnt_v();
						sec = SEC_SET;
					}
					else if (Keys.Down == keys_ni)
					{
						// record_down_limit caps moving down. Otherwise the cursor goes down a
						// line, then to the top of the next column, and from the last cell it
						// scrolls one line only while sql0_a holds rows beyond the visible ones.
						if (record_down_limit <= record_cnt) sec = SEC_MSG_DATA_S;
						else
						{
							record_cnt++;
							if (line_cnt < line_occurs) line_cnt++;
							else if (column_cnt < column_occurs)
							{
								line_cnt = 1;
								column_cnt++;
							}
							else if (sql_cnt_ix[0] + sql_column_cnt_ix[0] < RuntimeNode.count(sql0_a) - 1)
							{
								scroll_y_line_down_v(0);
								if (RuntimeNode.SW_ABORT == DatabaseHostNode.sw_err) return;
							}
							sec = SEC_SET;
						}
					}
					else if (Keys.Up == keys_ni)
					{
						// At record 1 Up only waits; otherwise it mirrors Down, moving to the
						// bottom of the previous column or scrolling up while sql_cnt_ix[0] is
						// above 0.
						if (1 == record_cnt) sec = SEC_MSG_DATA_S;
						else
						{
							record_cnt--;
							if (1 < line_cnt) line_cnt--;
							else if (1 < column_cnt)
							{
								line_cnt = line_occurs;
								column_cnt--;
							}
							else if (0 < sql_cnt_ix[0])
							{
								scroll_y_line_up_v(0);
								if (RuntimeNode.SW_ABORT == DatabaseHostNode.sw_err) return;
							}
							sec = SEC_SET;
						}
					}
					else if (Keys.Left == keys_ni)
					{
						// Left leaves the record list for the first field of the set area, with
						// page scrolling.
						begin_set_b(set_start);
						page_s = "PAGE";
						sec = SEC_MSG_DATA_S;
					}
					else if (Keys.Home == keys_ni)
					{
						set_record_cnt_first_v();
						sec = SEC_SET;
					}
					else if (Keys.End == keys_ni)
					{
						// End targets the last cell of the current form: form_max 20, page_now 2
						// and line_now 1 give record 40.
						record_cnt = form_max * (page_now - 1) + line_now + form_max - 1;
						if (record_cnt <= record_max || RuntimeNode.equal_b(program_s, "INPUT"))
						{
							line_cnt = line_occurs;
							column_cnt = column_occurs;
						}
						else
						{
							// Past record_max the last real record is used instead. With
							// record_max 33 the offset is 33-20-1 = 12, so for line_occurs 10 the
							// line is 12 % 10 + 1 = 3 and the column is 12 / 10 + 1 = 2.
							record_cnt = record_max - form_max * (page_now - 1) - line_now;
							line_cnt = record_cnt % line_occurs + 1;
							column_cnt = record_cnt / line_occurs + 1;
							record_cnt = record_max;
						}
						sec = SEC_SET;
					}
				}
				else keys_ni = Keys.Return;
				break;
			case "PASSWORD":
				if (Keys.Up == keys_ni || Keys.Left == keys_ni)
				{
					// Up or Left on the password returns to the PERSON field.
					now_cnt = PERSON;
					sec = SEC_MSG_DATA_S;
				}
				else if (Keys.None == keys_ni) sec = SEC_MSG_DATA_S;
				break;
			}
		} // if (0 == sec
		// Each block runs when sec is at or below its stage; continue re-enters with a new stage,
		// and the only break is when a field waits for input.
		while (true)
		{
			if (SEC_START_SQL >= sec)
			{
				// A pending error skips SQL and the section and goes straight to the cancel check
				// and error handling.
				if (RuntimeNode.SW_OFF != DatabaseHostNode.sw_err)
				{
					sec = SEC_CANCEL_CHECK;
					continue;
				}
				RuntimeNode.err_s = "";
				display_msg_v(0);
				if (RuntimeNode.equal_b(now_kind_s, "START"))
				{
					// Copies the selected record's columns from the flat row buffer sql0_a into
					// data_a from index 1. With 4 columns and record_cnt 3 it reads sql0_a[8..11];
					// entries past the column count or past the buffer become empty.
					c = (record_cnt - 1) * sql_column_cnt_ix[0];
					for (a = 1; RuntimeNode.count(data_a) > a; a++, c++)
						((ii_data_l)RuntimeNode.get_n(data_a, a)).data_s = sql_column_cnt_ix[0] >= a && RuntimeNode.count(sql0_a) > c
						 ? (string)RuntimeNode.get_n(sql0_a, c) : "";
					// A nonzero SQL section result returns without advancing and without the final
					// commit.
					if (0 != section("SQL", SQL)) return;
					// Selector values 2 and 3 in data_a[0] save the data. Value 1 may first run
					// table_1, whose failure sends the cursor back to the list with skipping
					// stopped.
					if (RuntimeNode.equal_b(((ii_data_l)RuntimeNode.get_n(data_a, 0)).data_s, "2", "3")) data_save_v("DATA");
					if (RuntimeNode.equal_b(((ii_data_l)RuntimeNode.get_n(data_a, 0)).data_s, "1") && 0 != CONTROL_IX[C_1_TABLE])
						if (0 != DatabaseHostNode.sql_n.table_1(program_name_key_s, table_s))
						{
							if (RuntimeNode.SW_ABORT == DatabaseHostNode.sw_err) return;
							skip_cnt = -1;
							sec = SEC_MSG_DATA_S;
							continue;
						}
				}
				// The alias string and WHERE text are rebuilt for the current field; WHERE stays
				// empty when AstNode.i is nonzero or the field's data is blank.
				RuntimeNode.x_s = DatabaseHostNode.alias_s(SyaNode, AtNode, AstNode, AmpNode
				 , (ii_data_l)RuntimeNode.get_n(now_a, now_cnt));
				((ii_data_l)RuntimeNode.get_n(now_a, now_cnt)).where_s = 0 == AstNode.i
				 && !RuntimeNode.equal_b(RuntimeNode.trim_s(((ii_data_l)RuntimeNode.get_n(now_a, now_cnt)).data_s), "")
				 ? DatabaseHostNode.set_where_s((ii_data_l)RuntimeNode.get_n(now_a, now_cnt)) : "";
			}
			if (SEC_SECTION >= sec)
			{
				// modori_prog is passed once and then cleared, so a resumed section is not resumed
				// twice.
				ReturnCode = section_n.section(modori_prog);
				modori_prog = 0;
				// Saves the program index, kind and key so the next call resumes at the section
				// stage.
				if (-2 == RuntimeNode.sw_program)
				{
					modori_prog = RuntimeNode.prog_n.i;
					modori_now_kind_s = now_kind_s;
					modori_keys = keys_ni;
					return;
				}
				else if (0 != ReturnCode)
				{
					// A failing section returns to input: after an EXIT2 jump the field saved in
					// exit2_cnt is restored, and skip_cnt -1 stops automatic skipping.
					if (RuntimeNode.SW_ABORT == DatabaseHostNode.sw_err) return;
					if (0 < exit2_cnt) now_cnt = exit2_cnt;
					exit2_cnt = 0;
					skip_cnt = -1;
					sec = SEC_MSG_DATA_S;
					continue;
				}
				exit2_cnt = 0;
				// When selector 0 on the record list passes, or a switch is pending, and
				// sw_program is negative or equals the program count, sw_program is set to -2 and
				// the call returns.
				if ((RuntimeNode.equal_b(now_kind_s, "START") && RuntimeNode.equal_b(((ii_data_l)RuntimeNode.get_n(data_a, 0)).data_s, "0")
				 && RuntimeNode.SW_OFF == DatabaseHostNode.sw_err && RuntimeNode.equal_b(DatabaseHostNode.sw_exit, 0, 1, 2, 3) || (-2 == RuntimeNode.sw_program)
				 )
				 && (0 > RuntimeNode.sw_program || RuntimeNode.sw_program == RuntimeNode.count(DatabaseHostNode.program_list_n.a)))
				{
					DatabaseHostNode.sw_exit = 0;
					RuntimeNode.sw_program = -2;
					return;
				}
				if (0 != section_color()) return;
			}
			if (SEC_CANCEL_CHECK >= sec)
			{
				// On the key field of the data area, with both flags 0 and a table named, the
				// Z_CANCEL query checks the key. A failed query, or a returned row whose first
				// column is empty, marks an error using the language text at txt_ng_find without
				// its first character.
				if (data_key_cnt == now_cnt && RuntimeNode.equal_b(now_kind_s, "DATA")
				 && RuntimeNode.equal_b(((ii_data_l)RuntimeNode.get_n(data_a, 0)).data_s, "2", "")
				 && 0 == CONTROL_IX[ControlTwo] && 0 == CONTROL_IX[C_2_KEY]
				 && !RuntimeNode.equal_b(table_s, "") && !RuntimeNode.equal_b(((ii_data_l)RuntimeNode.get_n(now_a, now_cnt)).mark2_c, 'O', 'N'))
				{
					if (0 != DatabaseHostNode.sql_n.sql_usr(get_sql_select_s("Z_CANCEL", 0), RuntimeNode.inp_out_s))
						DatabaseHostNode.sw_err = RuntimeNode.SW_ERROR;
					else if (0 != RuntimeNode.db_record_cnt && RuntimeNode.equal_b((string)RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a, 0), ""))
					{
						RuntimeNode.err_s = RuntimeNode.substring_s((string)RuntimeNode.get_n(RuntimeNode.lang_a, DatabaseHostNode.txt_ng_find), 1);
						DatabaseHostNode.sw_err = RuntimeNode.SW_ERROR;
					}
				}
			}
			if (SEC_ERROR >= sec)
			{
				// A soft error returns the cursor to the last input field, or cancels the data in
				// an input program; otherwise it becomes an abort.
				if (RuntimeNode.SW_ERROR == DatabaseHostNode.sw_err)
				{
					skip_cnt = -1;
					if (-1 != keyboard_cnt)
					{
						sec = SEC_LISTBOX;
						continue;
					}
					if (RuntimeNode.equal_b(program_s, "INPUT") && RuntimeNode.equal_b(now_kind_s, "DATA"))
					{
						sec = SEC_DATA;
						continue;
					}
					DatabaseHostNode.sw_err = RuntimeNode.SW_ABORT;
				}
				// Any remaining error, or a sw_program other than -1, ends the call here.
				if (RuntimeNode.SW_OFF != DatabaseHostNode.sw_err || -1 != RuntimeNode.sw_program)
				{
					DatabaseHostNode.sw_exit = 0;
					return;
				}
				else if (0 <= RuntimeNode.sw_program && RuntimeNode.sw_program != RuntimeNode.count(DatabaseHostNode.program_list_n.a))
				{
					return;
				}
				else if (RuntimeNode.equal_b(now_kind_s, "START"))
				{
					// Leaving the record list: selectors 2 and 3 enter the data area at the next
					// field or at the exit target, and selector 1 saves and opens the judge prompt
					// with option 1 preset.
					keyboard_cnt = -1;
					if (RuntimeNode.equal_b(((ii_data_l)RuntimeNode.get_n(data_a, 0)).data_s, "2", "3"))
					{
						if (0 != sw_y_scroll) DatabaseHostNode.sc_n.y_scroll_n.set_max_large_v(0, 0);
						now_kind_s = "DATA";
						if (0 == DatabaseHostNode.sw_exit) now_cnt++;
						else now_cnt = exit_cnt;
						keyboard_start_cnt = -1;
					}
					else if (RuntimeNode.equal_b(((ii_data_l)RuntimeNode.get_n(data_a, 0)).data_s, "1"))
					{
						data_save_v("DATA");
						if (0 != sw_y_scroll) DatabaseHostNode.sc_n.y_scroll_n.set_max_large_v(0, 0);
						now_a = EtcList;
						now_kind_s = "JUDGE";
						line = 0;
						column = 0;
						now_n = (ii_data_l)RuntimeNode.get_n(EtcList, JUDGE);
						now_cnt = JUDGE;
						now_n.check2_s = "1," + RuntimeNode.lang_find_s("STOP_1");
						now_n.data_s = "";
						if (sw_set_input_b || RuntimeNode.equal_b(program_s, "NOT")) display_v("", 2, 1, 1, 'W');
					}
					DatabaseHostNode.sw_exit = 0;
					sec = SEC_END;
					continue;
				} // START
				exit2_cnt = 0;
				// Advances by sw_exit. 0 goes to the next field; 1 jumps to exit_cnt, clearing the
				// key if already there; 2 jumps after saving the current field in exit2_cnt and
				// runs SQL at once; 3 is a plain jump.
				if (0 == DatabaseHostNode.sw_exit) now_cnt++;
				else if (1 == DatabaseHostNode.sw_exit)
				{
					if (now_cnt == exit_cnt) keys_ni = Keys.None;
					now_cnt = exit_cnt;
					DatabaseHostNode.sw_exit = 0;
				}
				else if (2 == DatabaseHostNode.sw_exit)
				{
					DatabaseHostNode.sw_exit = 0;
					exit2_cnt = now_cnt;
					now_cnt = exit_cnt;
					now_n = (ii_data_l)RuntimeNode.get_n(now_a, now_cnt);
					DatabaseHostNode.trace_v(0, "*=(" + RuntimeNode.to_string_s(RuntimeNode.count(DatabaseHostNode.program_list_n.a)) + "," + now_kind_s + "="
					 + now_n.name_s + ")(SECTION,EXIT2)=*");
					sec = SEC_START_SQL;
					continue;
				}
				else if (3 == DatabaseHostNode.sw_exit) now_cnt = exit_cnt;
			}
			if (SEC_END >= sec)
			{
				// A field remains in the current list, so it goes to the keyboard stage.
				if (now_cnt < RuntimeNode.count(now_a))
				{
					sec = SEC_KEYBOARD;
					continue;
				}
				else if (RuntimeNode.equal_b(now_kind_s, "DATA") && RuntimeNode.equal_b(program_s, "NOT")
				 && !RuntimeNode.equal_b(table_s, "") && 0 == CONTROL_IX[C_PROGRAM])
				{
					// At the end of a NOT program's data area, the judge prompt opens with its
					// default taken from the first of ControlTwo, ControlThree and ControlOne that
					// is 0. With C_JUDGE at 0 it waits at the prompt.
					now_a = EtcList;
					now_kind_s = "JUDGE";
					line = 0;
					column = 0;
					now_n = (ii_data_l)RuntimeNode.get_n(EtcList, JUDGE);
					now_cnt = JUDGE;
					if (0 == CONTROL_IX[ControlTwo])
					{
						now_n.check2_s = "2," + RuntimeNode.lang_find_s("STOP_2");
						((ii_data_l)RuntimeNode.get_n(data_a, 0)).data_s = "2";
					}
					else if (0 == CONTROL_IX[ControlThree])
					{
						now_n.check2_s = "3," + RuntimeNode.lang_find_s("STOP_3");
						((ii_data_l)RuntimeNode.get_n(data_a, 0)).data_s = "3";
					}
					else if (0 == CONTROL_IX[ControlOne])
					{
						now_n.check2_s = "1," + RuntimeNode.lang_find_s("STOP_1");
						((ii_data_l)RuntimeNode.get_n(data_a, 0)).data_s = "1";
					}
					else ((ii_data_l)RuntimeNode.get_n(data_a, 0)).data_s = "";
					now_n.data_s = "";
					if (0 == CONTROL_IX[C_JUDGE])
					{
						display_v(0);
						sec = SEC_END;
						continue;
					}
				}
				// Only the judge prompt and the data area, outside output programs, go on to the
				// program runs; others go to the password stage.
				if (!RuntimeNode.equal_b(now_kind_s, "JUDGE", "DATA") || RuntimeNode.equal_b(program_s, "OUTPUT"))
				{
					sec = SEC_PASSWORD;
					continue;
				}
				ReturnCode = 0;
				if (RuntimeNode.equal_b(now_kind_s, "JUDGE"))
				{
					if (sw_set_input_b || RuntimeNode.equal_b(program_s, "NOT")) display_v("", 2, 1, 1, 'N');
				} // judge
				// The test program runs only when C_PROGRAM_TEST is set and both test switches are
				// REAL; otherwise ReturnCode 0 leads straight to the main program.
				if (0 == CONTROL_IX[C_PROGRAM_TEST] || !RuntimeNode.equal_b(RuntimeNode.test_s, "REAL")
				 || !RuntimeNode.equal_b(RuntimeNode.real_test_s, "REAL"))
				{
					sec = SEC_TEST_RESULT; continue;
				}
			}
			if (SEC_JUDGE_TEST >= sec)
			{
				ReturnCode = program_i(1
				 , "TEST");
				if (-2 == RuntimeNode.sw_program)
				{
					// The _TEST suffix makes the resume code at the top route back to this test
					// stage.
					modori_now_kind_s += "_TEST"; return;
				}
				if (RuntimeNode.SW_OFF != ReturnCode)
					if (RuntimeNode.SW_ABORT == DatabaseHostNode.sw_err) return;
			}
			if (SEC_TEST_RESULT >= sec)
			{
				// A failing test skips the main program.
				if (0 != ReturnCode)
				{
					sec = SEC_AFTER_PROGRAM;
					continue;
				}
			}
			if (SEC_STOP >= sec)
			{
				// A failing main program without an error code is turned into an error.
				ReturnCode = program_i(CONTROL_IX[C_PROGRAM_ERROR]
				 , RuntimeNode.test_s);
				if (-2 == RuntimeNode.sw_program) { return; }
				if (0 != ReturnCode)
				{
					if (RuntimeNode.SW_ABORT == DatabaseHostNode.sw_err) return;
					if (RuntimeNode.SW_OFF == DatabaseHostNode.sw_err) DatabaseHostNode.sw_err = RuntimeNode.SW_ERROR;
				}
			}
			if (SEC_AFTER_PROGRAM >= sec)
			{
				// Input programs go back to the record list. A chained program starts from
				// data_start, and without a data input end sw_program is set to the last program
				// index; other programs restart the data area.
				if ('J' == DatabaseHostNode.program_c) DatabaseHostNode.sw_use_job = 1;
				((ii_data_l)RuntimeNode.get_n(data_a, 0)).data_s = "";
				if (RuntimeNode.equal_b(program_s, "INPUT")) sec = SEC_MSG_DATA;
				else if (0 != sw_program_next)
				{ RuntimeNode.sw_program = -2; now_cnt = data_start;
					return;
				}
				else if (-1 == data_input_end_cnt)
				{
					RuntimeNode.sw_program = RuntimeNode.count(DatabaseHostNode.program_list_n.a) - 1;
					return;
				}
				else
				{
					begin_data_v();
					data_save_v("DATA");
					sec = SEC_KEYBOARD;
				}
			}

			else if (SEC_PASSWORD >= sec)
			{
				// A rejected password sends the cursor back to PERSON; an accepted one runs
				// begin2_v and returns.
				if (RuntimeNode.equal_b(now_kind_s, "PASSWORD"))
				{
					if (!password_b(0))
					{
						now_cnt = PERSON;
						sec = SEC_KEYBOARD;
						continue;
					}
					begin2_v();
					return;
				}
				else if (RuntimeNode.equal_b(now_kind_s, "SET") && Keys.None != keys_ni)
				{
					// A key in the set area runs its SQL and restarts the set area with no key, so
					// it waits at the first field.
					if (!run_sql_b())
						if (RuntimeNode.SW_ABORT == DatabaseHostNode.sw_err) return;
					if ('J' == DatabaseHostNode.program_c) DatabaseHostNode.sw_use_job = 1;
					begin_set_b(set_start);
					keys_ni = Keys.None;
					sec = SEC_KEYBOARD;
				}
				else
				{
					// Other kinds go back to the start of the set area and wait.
					now_cnt = set_start;
					sec = SEC_MSG_DATA_S;
				}
			}
			else
			{
				// From here stages chain without continue and all end at the keyboard stage.
				if (SEC_DATA >= sec)
				{
					data_cancel_v("DATA");
				}
				if (SEC_MSG_DATA >= sec)
				{
					now_kind_s = "START";
					now_a = data_a;
					now_cnt = 0;
					if (0 != sw_y_scroll)
						DatabaseHostNode.sc_n.y_scroll_n.set_max_large_v(y_maximum, y_largechange);
					// Jumping to SET skips the CANCEL_SET block below.
					sec = SEC_SET;
				}
				if (SEC_CANCEL_SET >= sec)
				{
					data_cancel_v("SET");
					now_kind_s = "START";
					now_a = data_a;
					now_cnt = 0;
					// With ControlZero set, the first record offers option 0.
					if (0 != CONTROL_IX[ControlZero])
					{
						((ii_data_l)RuntimeNode.get_n(now_a, 0))
						.check2_s = "0," + RuntimeNode.lang_find_s("START_0");
					}
					page_s = "LINE";
				}
				if (SEC_SET >= sec)
				{
					set_line_column_v();
				}
				if (SEC_MSG_DATA_S >= sec)
				{
					keys_ni = Keys.None;
					sec = SEC_KEYBOARD;
				}

				// Down is replaced by an unshifted Tab before the field is offered again.
				if (SEC_LISTBOX >= sec)
				{
					DatabaseHostNode.sw_exit = 0;
					now_cnt = keyboard_cnt; sw_caret_keep = sw_ii;
					if (Keys.Down == keys_ni)
					{
						keys_ni = Keys.Tab;
						shift_bi = false;
					}
				}
				// Keyboard stage: the current field is fetched and traced, then either processed
				// without input or offered to the user.
				DatabaseHostNode.sw_keyboard = 0;
				DatabaseHostNode.sw_on_keyboard = 0;
				now_n = (ii_data_l)RuntimeNode.get_n(now_a, now_cnt);
				DatabaseHostNode.trace_v(0, "*=(" + RuntimeNode.to_string_s(RuntimeNode.count(DatabaseHostNode.program_list_n.a)) + "," + now_kind_s + "="
				 + now_n.name_s + ")=*");
				section_nld_kind_s = "";
				RuntimeNode.x_s = DatabaseHostNode.alias_s(SyaNode, AtNode, AstNode, AmpNode
				 , now_n);
				RuntimeNode.set_s = RuntimeNode.equal_b(now_kind_s, "SET") ? "S" : "";
				// Fields whose mark2_c is not ' ', '!', '/' or '#' take no input and go straight
				// to SQL, unless sw_exit is 3.
				if (!RuntimeNode.equal_b(((ii_data_l)RuntimeNode.get_n(now_a, now_cnt)).mark2_c, ' ', '!', '/', '#')
				 && 3 != DatabaseHostNode.sw_exit)
				{
					sec = SEC_START_SQL;
				}
				else if ('K' == ((ii_data_l)RuntimeNode.get_n(now_a, now_cnt)).mark1_c
				 && RuntimeNode.equal_b(((ii_data_l)RuntimeNode.get_n(data_a, 0)).data_s, "3"))
				{
					// A 'K' field under selector 3 goes to the error stage, which advances past
					// it.
					sec = SEC_ERROR;
				}
				else
				{
					// '/' or '#' fields reached by Down, and fields of 'M' programs, clear the key
					// so Down or Return does not move past them.
					if (RuntimeNode.equal_b(now_n.mark2_c, '/', '#') && Keys.Down == keys_ni
					 || ('M' == DatabaseHostNode.program_c)) keys_ni = Keys.None;
					display_msg_v(1);
					// keyboard_cnt still names the previous input field, so left_cnt lets Left
					// return to it.
					if (keyboard_cnt < now_cnt)
						now_n.left_cnt = keyboard_cnt;
					if (-1 == keyboard_start_cnt)
						keyboard_start_cnt = now_cnt; // GOTO位置記憶
					keyboard_cnt = now_cnt;
					DatabaseHostNode.sw_err = RuntimeNode.SW_OFF;
					RuntimeNode.err_s = "";
					// A pending exit jumps to exit_cnt and runs SQL there instead of waiting.
					if (0 != DatabaseHostNode.sw_exit)
					{
						now_cnt = exit_cnt;
						DatabaseHostNode.sw_exit = 0;
						sec = SEC_START_SQL;
					}
					else
					{
						if (2 == sw_y_scroll)
						{// scroll値をvalueに
							// Index of the first shown record: page_now 2, line_occurs 10 and
							// line_now 3 give 12, which is then clamped to 0..get_max().
							a = (page_now - 1) * line_occurs + line_now - 1;
							if (0 > a) a = 0;
							else if (DatabaseHostNode.sc_n.y_scroll_n.get_max() < a) a = DatabaseHostNode.sc_n.y_scroll_n.get_max ();
							DatabaseHostNode.sc_n.y_scroll_n.set_value_v(a);
						}
						display_page_v();
						// A pending message in sw_msg is shown once and cleared. Input programs
						// store it per record in msg_a and draw it beside the record; others show
						// it in the message field.
						if (-1 != sw_msg)
							if (RuntimeNode.equal_b(program_s, "INPUT"))
							{
								RuntimeNode.set_v(msg_a, record_cnt, (object)sw_msg);
								display_v(RuntimeNode.substring_s((string)RuntimeNode.get_n(RuntimeNode.lang_a, sw_msg), 1)
								 , line + ((ii_data_l)RuntimeNode.get_n(data_a, 0)).line, 1 + column, 10, 'L');
								sw_msg = -1;
							}
							else
							{
								msg_data_n.data_s = RuntimeNode.substring_s((string)RuntimeNode.get_n(RuntimeNode.lang_a, sw_msg), 1);
								display_msg_v(-1);
								sw_msg = -1;
							}
						// Rebuilds the record's options, joined by d. 0 (ControlZero set), 1
						// (ControlOne 0) and 3 (ControlThree 0) need its msg_a entry to be -2 or
						// text starting with '2'; 2 needs ControlTwo 0.
						if (RuntimeNode.equal_b(now_kind_s, "START") && RuntimeNode.equal_b(program_s, "INPUT"))
						{
							now_n.check2_s = "";
							d = "";
							if (RuntimeNode.count(msg_a) > record_cnt)
							{
								if (-2 == (int)RuntimeNode.get_n(msg_a, record_cnt)
								 || -1 < (int)RuntimeNode.get_n(msg_a, record_cnt)
								 && '2' == RuntimeNode.get_c((string)RuntimeNode.get_n(RuntimeNode.lang_a, (int)RuntimeNode.get_n(msg_a, record_cnt)), 0))
								{
									if (0 != CONTROL_IX[ControlZero])
									{
										now_n.check2_s += "0," + RuntimeNode.lang_find_s("START_0");
										d = ",";
									}
									if (0 == CONTROL_IX[ControlOne])
									{
										now_n.check2_s += d + "1," + RuntimeNode.lang_find_s("START_1");
										d = ",";
									}
								}
								if (0 == CONTROL_IX[ControlTwo])
								{
									now_n.check2_s += d + "2," + RuntimeNode.lang_find_s("START_2");
									d = ",";
								}
								if (-2 == (int)RuntimeNode.get_n(msg_a, record_cnt)
								 || -1 < (int)RuntimeNode.get_n(msg_a, record_cnt)
								 && '2' == RuntimeNode.get_c((string)RuntimeNode.get_n(RuntimeNode.lang_a, (int)RuntimeNode.get_n(msg_a, record_cnt)), 0))
									if (0 == CONTROL_IX[ControlThree])
									{
										now_n.check2_s += d + "3," + RuntimeNode.lang_find_s("START_3");
										d = ",";
									}
							}
						} // if (now_kind_s=="START"
						// A list box result of 9 sets an ON error.
						if (9 == DatabaseHostNode.listbox_n.listbox(line, column, keys_ni))
							DatabaseHostNode.sw_err = RuntimeNode.SW_ON;
						keyboard_n.keyboard_v(now_n
						 , line, column
						 , 0, sw_caret_keep, now_kind_s);
						DatabaseHostNode.sc_n.keyboard_scroll_v();
						// In list box mode 2, when the offset equals the entry count, the first
						// entry is typed in with the caret at 0. It must not be "\0", must fit
						// length1, and must meet length2 unless length2 is 0 or less or the type
						// is '+', '-' or 'F'.
						if (2 == DatabaseHostNode.listbox_n.sw)
						{
							if (RuntimeNode.count(DatabaseHostNode.listbox_n.data_a) == DatabaseHostNode.listbox_n.offset
							 && !RuntimeNode.equal_b((string)RuntimeNode.get_n(DatabaseHostNode.listbox_n.data_a, 0), "\0")
							 && RuntimeNode.equal_b(now_kind_s, "DATA", "SET")
							 && now_n.length1 >= RuntimeNode.length((string)RuntimeNode.get_n(DatabaseHostNode.listbox_n.data_a, 0))
							 && (now_n.length2 <= 0 || RuntimeNode.length((string)RuntimeNode.get_n(DatabaseHostNode.listbox_n.data_a, 0))
							 >= now_n.length2
							 || RuntimeNode.equal_b(now_n.type1_s, "+", "-", "F")))
							{
								keyboard_n.caret_v(0);
								keyboard_n.auto_v(1, (string)RuntimeNode.get_n(DatabaseHostNode.listbox_n.data_a, 0)
								 );
							}
						}
						// Moves on without waiting on Down in data or set fields, on Return in set
						// or list fields or the first data field of a NOT program, when a skip
						// target lies beyond this field, or when an exit is pending.
						if (RuntimeNode.equal_b(now_kind_s, "DATA", "SET") && Keys.Down == keys_ni ||
						 (RuntimeNode.equal_b(now_kind_s, "SET", "START") ||
						  RuntimeNode.equal_b(now_kind_s, "DATA") && RuntimeNode.equal_b(program_s, "NOT") && sw_data_first_b) && Keys.Return == keys_ni ||
						 skip_cnt > now_cnt || 0 != DatabaseHostNode.sw_exit)
						{
							DatabaseHostNode.sw_exit = 0;
							Keys next_key = Keys.Tab;
							if (RuntimeNode.equal_b(now_kind_s, "DATA") && RuntimeNode.equal_b(program_s, "NOT")
							 && sw_data_first_b)
							{
								next_key = Keys.Return;
								sw_data_first_b = false;
								keyboard_n.caret_v(0);
								DatabaseHostNode.form_n.repaint_v();
							}
							// With an active list box the key goes to it; if it is not consumed,
							// the box is redrawn when no error is set and the call returns to
							// wait.
							if (0 != DatabaseHostNode.listbox_n.sw)
							{
								if (!DatabaseHostNode.listbox_n.key_down_b(keys_ni))
								{
									if (RuntimeNode.SW_OFF == DatabaseHostNode.sw_err) DatabaseHostNode.listbox_n.listbox(line, column
									 , Keys.None);
									skip_cnt = -1;
									return;
								}
							}
							else if (0 != keyboard_n.key_down_v(next_key
							 , false, false))
							{
								// A nonzero result from the simulated key ends the call with
								// skipping stopped.
								skip_cnt = -1;
								return;
							}
							display_v(2);
							DatabaseHostNode.sw_on_keyboard = DatabaseHostNode.sw_keyboard = 0;
							// The simulated key accepted the field, so SQL runs for it on the next
							// loop pass.
							sec = SEC_START_SQL;
						}
						else
						{
							// The field waits for input: the first-data-field flag is spent and
							// skipping stops.
							if (RuntimeNode.equal_b(now_kind_s, "DATA"))
								sw_data_first_b = false;
							skip_cnt = -1; break;
						}
					}
				} // else
			}
		}
		// Reached only when a field waits for input; SQL is closed with RuntimeNode.COMMIT.
		DatabaseHostNode.sql_n.sql_close_v(RuntimeNode.COMMIT, 1);
		if (2 == RuntimeNode.sw_return_sql)
		{
			// A value of 2 left by this call handles the pending return with a fresh Return call,
			// which clears it.
			main_v(Keys.Return, false, 0);
		}
	} // main
}
