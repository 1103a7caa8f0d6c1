/*
 * Reads the program text stored in z_n.program_a as triples of sequence, line number and text, and
 * turns it into the parse state of the class: names, permissions, tables and joins, repeat loops,
 * COPY blocks and WORK data definitions. fetch_b runs as one state machine. The local step code
 * picks the stage, and because each stage is tested with step <= code, a stage falls through into
 * the next unless it sets step and loops. Loop counters, block stacks and the text cursor
 * z_n.prog_n.i live in fields that all stages share. The method returns true once the text and
 * every open loop are used up, or false with z_n.err_s and z_n.err2_s filled in.
 */
using System;
using System.Windows.Forms;

public partial class ii_program_l
{
	public bool fetch_b()
	{
		// Step codes for the state machine. Their order matters: the blocks below are guarded by
		// step <= code, so a lower code runs through every later stage. Every code from SW_ABORT
		// upward means the parse failed and the loop must end.
		int
			SW_PROGRAM = 1 ,
			SW_LINE = 2 ,
			SW_IF = 3 ,
			SW_IF_TRUE = 4 ,
			SW_IF_FALSE = 5 ,
			SW_COMMAND = 6 ,
			SW_BAD_COMMAND = 7 ,
			SW_DATA = 8 ,
			SW_DATA_NAME = 9 ,
			SW_DATA_CHECK = 10 ,
			SW_SECTION1 = 11 ,
			SW_SECTION1_NEXT = 12 ,
			SW_TITLE = 13 ,
			SW_NEXT = 14 ,
			SW_COPY_END = 15 ,
			SW_REPEAT_NEXT = 16 ,
			SW_REPEAT0_NEXT = 17 ,
			SW_REPEAT2_NEXT = 18 ,
			SW_EOF = 19 ,
			SW_ABORT = 21 ,
			SW_BAD_NAME = 22 ,
			SW_BAD_TYPE1 = 23 ,
			SW_BAD_TYPE2 = 24 ,
			SW_BAD_MARK = 25 ,
			SW_BAD_FILLER = 26 ;
		// data_name_s holds the flag name of a % condition, repeat_s the dotted data name, and
		// sequence_s the sequence column of the current line, which the error report needs.
		String
			data_name_s = "" ,
			repeat_s = "" ,
			sequence_s = "" ;
		// repeat_data_n is scratch storage handed to get_data_b when a length field starts with
		// '$'. w_s_d_n takes the data type that set_old_data_data_b returns.
		ii_zz_l
			repeat_data_n = new ii_zz_l ( ) ,
			w_s_d_n = new ii_zz_l ( ) ;
		// sw_if_err tracks '|' condition chains on one line: 0 means none, 1 means a '|' condition
		// so far failed, 2 means one passed. x and y are scratch indexes, and the section1 pair
		// marks the span of a {{...}} block.
		int
			sw_if_err = 0 ,
			x = 0 ,
			y = 0 ,
			section1_start = 0 ,
			section1_end = 0 ,
			brace = 0 ;
		// Every field the parse fills is reset here, so each call starts from an empty state and
		// nothing carries over from an earlier run.
		z_n.prog_save_s = "" ;
		sw_data = SW_NON ;
		sw_comment = 0 ;
		sw_comment2 = 0 ;
		column = 0 ;
		line = begin_line ;
		name_start = 0 ;
		name2_start = 0 ;
		repeat_start = 0 ;
		repeat_max = 0 ;
		repeat_cnt = 0 ;
		repeat2_start = 0 ;
		repeat2_max = 0 ;
		repeat2_cnt = 0 ;
		repeat0_start = 0 ;
		repeat0_max = 0 ;
		repeat0_cnt = 0 ;
		program_cnt = 0 ;
		// The value -1 in these key and input-end counters means no such data item has been seen
		// yet; the SW_TITLE stage later sets them to the last index of data_a or set_a.
		keyboard_cnt = keyboard_start_cnt = - 1 ;
		now_cnt = 0 ;
		sw_program_next = 0 ;
		data_key_cnt = data_input_end_cnt = set_input_end_cnt = - 1 ;
		set_input_start = 0 ;
		click_set_top = - 1 ;
		click_set_bottom = - 1 ;
		click_data_top = - 1 ;
		click_data_bottom = - 1 ;
		sw_x_scroll = 0 ;
		line_start = 4 ;
		line_occurs = 0 ;
		line_offset = 1 ;
		column_occurs = 0 ;
		form_column_offset = 0 ;
		column_offset = 0 ;
		scroll_cnt_start = 0 ;
		// The scroll tops start at z_n.max_value(), not 0.
		scroll_x_line_top = z_n.max_value ( ) ;
		scroll_y_line_top = z_n.max_value ( ) ;
		sw_y_scroll = record_max = 0 ;
		// Record counters start at 1 while record_max starts at 0.
		record_start_cnt = record_cnt = 1 ;
		sw_set_input_b = false ;
		sw_set_key_input_b = false ;
		page_now = 0 ;
		page_max = 0 ;
		line_now = 1 ;
		line_max = form_y_max = z_n.Y_MAX ;
		column_max = form_x_max = form_right_max = scroll_cnt_max = z_n.X_MAX ;
		program_s = "" ;
		w_data_dummy_s_n.s = "" ;
		wmi_s = "" ;
		code39_s = "" ;
		digit11_s = "" ;
		jan_s = "" ;
		full_size_s = "" ;
		page_s = "" ;
		// sw_program is set to -1 at the start of every parse.
		z_n.sw_program = - 1 ;
		// For a time job (program_c 'T') the PROGRAM command is rejected further down, so the run
		// starts as if PROGRAM=NOT had been read. It uses the menu permission and part, and
		// section data points at the BEGIN entry of etc_a.
		if ( z_mt_n.program_c == 'T' )
		{
			job_permission_default_s = job_permission_s = sql_permission_s = z_n.menu_permission_s ;
			job_part_s = z_n.part_s ;
			sw_data = SW_ETC ;
			section_data_n = w_data_n = ( ii_data_l ) z_n.get_n ( etc_a , BEGIN ) ;
			program_s = "NOT" ;
		}
		int step ;
		// step is only changed inside the loop body. The loop ends by break, with step at SW_ABORT
		// or above, or by the return in the SW_EOF stage.
		for ( step = SW_PROGRAM ; ; )
		{
			// SW_PROGRAM loads the line at program_cnt and expands its placeholders before any
			// token is read.
			if ( step <= SW_PROGRAM )
			{
				sw_if_err = 0 ;
				// The end of text is program_a_max, not the list count, because COPY adds fetched
				// lines past the main text. Those lines are read only while copy_end_a holds an
				// active block. A join still pending at the end is handed to join_after_v before
				// the EOF stage.
				if ( z_n.count ( copy_end_a ) == 0 && program_cnt >= z_n.program_a_max )
				{
					if ( ! z_n.equal_b ( join_cmd_s , "" ) )
						join_after_v ( ) ;
					z_n.prog_s_n.s = seq_s = "" ;
					sequence_s = "" ;
					step = SW_EOF ;
					continue ;
				}
				// Indexes past the stored list are stepped over through SW_NEXT, so an active COPY
				// can still end and return.
				if ( program_cnt >= z_n.count ( z_n.program_a ) )
				{
					step = SW_NEXT ;
					continue ;
				}
				// Each program line takes three entries in program_a: the sequence, the line
				// number (seq_s) and the text. That is why program_cnt always moves in steps of 3.
				sequence_s = ( String ) z_n.get_n ( z_n.program_a , program_cnt ) ;
				seq_s = z_n.trim_s ( ( String ) z_n.get_n ( z_n.program_a , program_cnt + 1 ) ) ;
				z_n.prog_s_n.s = z_n.trim_s ( ( String ) z_n.get_n ( z_n.program_a , program_cnt + 2 ) ) ;
				// Loop markers are replaced in the text. With repeat0_cnt at 2, "$$" becomes 2,
				// "$-" becomes 1 and "$+" becomes 3. repeat2_cnt is used only when repeat0_cnt is
				// 0. A counter of 0 also means no replacement, so a loop that starts at 0 leaves
				// its markers untouched on its first pass.
				if ( repeat0_cnt != 0 )
				{
					z_n.prog_s_n.s = z_n.replace_s ( z_n.replace_s ( z_n.replace_s ( z_n.prog_s_n.s , "$$" , "" + repeat0_cnt ) , "$-" , "" + ( repeat0_cnt - 1 ) ) , "$+" , "" + ( repeat0_cnt + 1 ) ) ;
				}
				else
					if ( repeat2_cnt != 0 )
					{
						z_n.prog_s_n.s = z_n.replace_s ( z_n.replace_s ( z_n.replace_s ( z_n.prog_s_n.s , "$$" , "" + repeat2_cnt ) , "$-" , "" + ( repeat2_cnt - 1 ) ) , "$+" , "" + ( repeat2_cnt + 1 ) ) ;
					}
				// "##", "#-" and "#+" follow the same pattern with repeat_cnt; repeat_cnt 5 gives
				// 5, 4 and 6.
				if ( repeat_cnt != 0 )
				{
					z_n.prog_s_n.s = z_n.replace_s ( z_n.replace_s ( z_n.replace_s ( z_n.prog_s_n.s , "##" , "" + repeat_cnt ) , "#-" , "" + ( repeat_cnt - 1 ) ) , "#+" , "" + ( repeat_cnt + 1 ) ) ;
				}
				// "~~" expands to the menu permission, "~-" to the part, and "~+" to the two
				// joined.
				z_n.prog_s_n.s = z_n.replace_s ( z_n.prog_s_n.s , "~~" , z_n.menu_permission_s ) ;
				z_n.prog_s_n.s = z_n.replace_s ( z_n.prog_s_n.s , "~+" , z_n.menu_permission_s + z_n.part_s ) ;
				z_n.prog_s_n.s = z_n.replace_s ( z_n.prog_s_n.s , "~-" , z_n.part_s ) ;
				// The cursor goes back to column 0 for the new line. The SW_LINE and SW_IF stages
				// move it forward as conditions are consumed.
				z_n.prog_n.i = 0 ;
			}
			if ( step <= SW_LINE )
			{
				// A line led by '*' is skipped as a comment.
				if ( z_n.prog_left_b ( "*" ) )
				{
					step = SW_NEXT ;
					continue ;
				}
				// COMMENT_BEGIN and COMMENT2_BEGIN set block-comment mode. COMMENT_END clears both
				// modes, while COMMENT2_END clears only the second.
				if ( z_n.prog_left_b ( "COMMENT_BEGIN" ) )
				{
					sw_comment = 1 ;
					step = SW_NEXT ;
					continue ;
				}
				if ( z_n.prog_left_b ( "COMMENT2_BEGIN" ) )
				{
					sw_comment2 = 1 ;
					step = SW_NEXT ;
					continue ;
				}
				if ( z_n.prog_left_b ( "COMMENT_END" ) )
				{
					sw_comment = 0 ;
					sw_comment2 = 0 ;
					step = SW_NEXT ;
					continue ;
				}
				if ( z_n.prog_left_b ( "COMMENT2_END" ) )
				{
					sw_comment2 = 0 ;
					step = SW_NEXT ;
					continue ;
				}
				// In comment mode the line still goes through the condition stage, so a
				// conditional COMMENT_END after a passing condition can close the block. Lines
				// that reach the end of that stage are skipped.
				if ( sw_comment == 1 || sw_comment2 == 1 )
				{
					step = SW_IF ;
					continue ;
				}
				// A line led by "=" continues section2_s of the current section. Before any
				// PROGRAM line it is ignored, and with no section selected it is an error.
				if ( z_n.prog_left_b ( "=" ) )
				{
					if ( z_n.equal_b ( program_s , "" ) )
					{
						step = SW_NEXT ;
						continue ;
					}
					if ( SW_NON == sw_data )
					{
						z_n.err_s = "not after (DATA=,SET=,SQL=,START,STOP_BEFORE,STOP_AFTER,BEGIN_END,END)" ;
						step = SW_ABORT ;
						break ;
					}
					section_data_n.section2_s += z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) + z_n.new_line_s ( ) ;
					// In BEGIN_END mode the same continuation text is also added to the END entry
					// of etc_a.
					if ( SW_BEGIN_END == sw_data )
					{
						( ( ii_data_l ) z_n.get_n ( etc_a , END ) ).section2_s += z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) + z_n.new_line_s ( ) ;
					}
					step = SW_NEXT ;
					continue ;
				}
			}
			if ( step <= SW_IF )
			{
				// "%NAME+" or "%NAME-" tests a flag in z_n.sw_a. A flag that is missing or not "-"
				// counts as "+". So "%Z_CANCEL_WHERE-" passes after PROGRAM=INPUT, which sets that
				// flag to "-". A name with no '+' or '-' after it, or an empty name, aborts
				// without setting err_s here.
				if ( z_n.prog_left_b ( "%" ) )
				{
					x = z_n.index_any ( z_n.prog_s_n.s , new char [ ] {
						'+' , '-'
					} , z_n.prog_n.i ) ;
					if ( z_n.equal_b ( x , - 1 , z_n.prog_n.i ) )
					{
						step = SW_ABORT ;
						break ;
					}
					data_name_s = z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i , x - z_n.prog_n.i ) ;
					if ( z_mt_n.get_name_b ( z_n.sw_a , data_name_s ) )
					{
						data_name_s = z_mt_n.get_name_data_n.data_s ;
						if ( ! z_n.equal_b ( data_name_s , "-" ) )
						{
							data_name_s = "+" ;
						}
					}
					else
					{
						data_name_s = "+" ;
					}
					z_n.prog_n.i = x + 1 ;
					// The cursor moves past the sign, and the result depends on whether that sign
					// equals the first character of the flag value.
					if ( z_n.get_c ( z_n.prog_s_n.s , x ) == z_n.get_c ( data_name_s , 0 ) )
					{
						step = SW_IF_TRUE ;
					}
					else
					{
						step = SW_IF_FALSE ;
					}
				}
				else
				{
					// A leading run of digits is tested by sw_check_b against repeat_cnt, passing
					// the digit count and to_string_s of the counter at that width. A result of 2
					// means the condition holds and 1 means it fails. Any other value lets the
					// tests below try the text.
					x = z_n.prog_n.i ;
					for ( ;
						z_n.length ( z_n.prog_s_n.s ) > x && '0' <= z_n.get_c ( z_n.prog_s_n.s , x ) && '9' >= z_n.get_c ( z_n.prog_s_n.s , x ) ; x ++ ) { }
					if ( x != z_n.prog_n.i )
					{
						if ( ( x = sw_check_b ( x - z_n.prog_n.i , "" + z_n.to_string_s ( repeat_cnt , x - z_n.prog_n.i ) , "" ) ) == 2 )
						{
							step = SW_IF_TRUE ;
							continue ;
						}
						if ( x == 1 )
						{
							step = SW_IF_FALSE ;
							continue ;
						}
					}
					// "$" followed by digits tests the same way against repeat0_cnt, or against
					// repeat2_cnt when repeat0_cnt is 0, which matches how the "$$" marker is
					// chosen.
					if ( z_n.prog_left_b ( "$" ) )
					{
						x = z_n.prog_n.i ;
						for ( ;
							z_n.length ( z_n.prog_s_n.s ) > x && '0' <= z_n.get_c ( z_n.prog_s_n.s , x ) && '9' >= z_n.get_c ( z_n.prog_s_n.s , x ) ; x ++ ) { }
						if ( x != z_n.prog_n.i )
						{
							if ( repeat0_cnt != 0 )
							{
								if ( ( x = sw_check_b ( x - z_n.prog_n.i , "" + z_n.to_string_s ( repeat0_cnt , x - z_n.prog_n.i ) , "" ) ) == 2 )
								{
									step = SW_IF_TRUE ;
									continue ;
								}
							}
							else
								if ( ( x = sw_check_b ( x - z_n.prog_n.i , "" + z_n.to_string_s ( repeat2_cnt , x - z_n.prog_n.i ) , "" ) ) == 2 )
								{
									step = SW_IF_TRUE ;
									continue ;
								}
							if ( x == 1 )
							{
								step = SW_IF_FALSE ;
								continue ;
							}
						}
					}
					// Each sw_check_b call takes a selector and the value to compare: z_n.os_c
					// with z_n.db_c, the language, program_s, test_s and the menu kind. The first
					// call that returns 2 or 1 decides the condition.
					if ( ( x = sw_check_b ( 1 , "" + z_n.os_c , "" + z_n.db_c ) ) == 2 )
					{
						step = SW_IF_TRUE ;
					}
					else
						if ( x == 1 )
						{
							step = SW_IF_FALSE ;
						}
						else
							if ( ( x = sw_check_b ( 2 , z_n.lang_s , "" ) ) == 2 )
							{
								step = SW_IF_TRUE ;
							}
							else
								if ( x == 1 )
								{
									step = SW_IF_FALSE ;
								}
								else
									if ( ( x = sw_check_b ( 3 , program_s , "" ) ) == 2 )
									{
										step = SW_IF_TRUE ;
									}
									else
										if ( x == 1 )
										{
											step = SW_IF_FALSE ;
										}
										else
											if ( ( x = sw_check_b ( 4 , z_n.test_s , "" ) ) == 2 )
											{
												step = SW_IF_TRUE ;
											}
											else
												if ( x == 1 )
												{
													step = SW_IF_FALSE ;
												}
												else
													if ( ( x = sw_check_b ( 5 , program_s , "" ) ) == 2 )
													{
														step = SW_IF_TRUE ;
													}
													else
														if ( x == 1 )
														{
															step = SW_IF_FALSE ;
														}
														else
															if ( ( x = sw_check_b ( 6 , program_s , "" ) ) == 2 )
															{
																step = SW_IF_TRUE ;
															}
															else
																if ( x == 1 )
																{
																	step = SW_IF_FALSE ;
																}
																else
																	if ( ( x = sw_check_b ( 10 , "MENU_" + z_n.menu_kind_s , "" ) ) == 2 )
																	{
																		step = SW_IF_TRUE ;
																	}
																	else
																		if ( x == 1 )
																		{
																			step = SW_IF_FALSE ;
																		}
																		else
																			if ( ( x = sw_check_b ( 11 , "MENU_" + z_n.menu_kind_s , "" ) ) == 2 )
																			{
																				step = SW_IF_TRUE ;
																			}
																			else
																				if ( x == 1 )
																				{
																					step = SW_IF_FALSE ;
																				}
																				else
																					if ( sw_comment == 1 || sw_comment2 == 1 || sw_if_err == 1 )
																					{
																						step = SW_NEXT ;
																					}
																					else
																					{
																						step = SW_COMMAND ;
																					}
				}
			}
			else
				if ( step <= SW_IF_TRUE )
				{
					// A passed condition followed by '|' sets sw_if_err to 2, so the line runs
					// whatever the later conditions in the chain return. Without '|' the chain
					// resets to 0. Spaces are then skipped and the line goes back to SW_LINE for
					// the next token.
					if ( z_n.prog_left_b ( "|" ) )
					{
						sw_if_err = 2 ;
					}
					else
					{
						sw_if_err = 0 ;
					}
					for ( ;
						z_n.prog_n.i < z_n.length ( z_n.prog_s_n.s ) ; z_n.prog_n.i ++ )
					{
						if ( z_n.get_c ( z_n.prog_s_n.s , z_n.prog_n.i ) != ' ' )
						{
							break ;
						}
					}
					step = SW_LINE ;
				}
				else
					if ( step <= SW_IF_FALSE )
					{
						// A failed condition followed by '|' marks the chain as failing (1) unless
						// an earlier one passed (2), and reading goes on. For "%A+| %B+ CMD" with
						// A false and B true, sw_if_err becomes 1 and then 0, so CMD runs. If both
						// are false, the line is skipped.
						if ( z_n.prog_left_b ( "|" ) )
						{
							if ( sw_if_err == 0 )
							{
								sw_if_err = 1 ;
							}
							for ( ;
								z_n.prog_n.i < z_n.length ( z_n.prog_s_n.s ) ; z_n.prog_n.i ++ )
							{
								if ( z_n.get_c ( z_n.prog_s_n.s , z_n.prog_n.i ) != ' ' )
								{
									break ;
								}
							}
							step = SW_LINE ;
						}
						else
							if ( sw_if_err == 2 )
							{
								// A failed condition without '|' that ends a chain which already
								// passed lets the line go on and clears the chain state.
								sw_if_err = 0 ;
								step = SW_LINE ;
							}
							else
							{
								step = SW_NEXT ;
							}
					}
					else
					{
						if ( step <= SW_COMMAND )
						{
							// The command word is read up to "=". A line with no "=" is ignored
							// before PROGRAM and is a bad command after it.
							bool word_b = z_n.prog_word_b ( w_s_n , "=" ) ;
							cmd_s = w_s_n.s ;
							if ( word_b == false )
							{
								if ( z_n.equal_b ( program_s , "" ) )
								{
									step = SW_NEXT ;
									continue ;
								}
								step = SW_BAD_COMMAND ;
								continue ;
							}
							cmd_s = z_n.upper_s ( cmd_s ) ;
							// JOIN_KEY lines add comma-separated key columns to the pending join.
							// Lines "A" and then "B" give "A,B". No comma is added if one side
							// already has it.
							if ( z_n.equal_b ( cmd_s , "JOIN_KEY" ) )
							{
								if ( z_n.equal_b ( program_s , "" ) )
								{
									step = SW_NEXT ;
									continue ;
								}
								// Join detail lines need an open INNER, LEFT, RIGHT or FULL join.
								// COMMA joins take no keys.
								if ( z_n.equal_b ( join_cmd_s , "" , "COMMA" ) )
								{
									z_n.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)" ;
									step = SW_ABORT ;
									break ;
								}
								string line_key_s = z_n.trim_s ( z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) ) ;
								join_key_s = join_key_s + ( z_n.equal_b ( join_key_s , "" ) || z_n.ends_with_b ( join_key_s , "," ) || z_n.starts_with_b ( line_key_s , "," ) ? "" : "," ) + line_key_s ;
								sx = z_n.split_sx ( join_key_s , ',' ) ;
								// The key list may not be longer than the index columns the join
								// found in join_key_my_a.
								if ( z_n.count ( sx ) > z_n.count ( join_key_my_a ) )
								{
									z_n.err_s = "over (index) (" + z_n.count ( sx ) + ">" + z_n.count ( join_key_my_a ) + ")" ;
									step = SW_ABORT ;
									break ;
								}
								step = SW_NEXT ;
								continue ;
							}
							else
								if ( z_n.equal_b ( cmd_s , "JOIN_ON" , "JOIN_WHERE" ) )
								{
									if ( z_n.equal_b ( program_s , "" ) )
									{
										step = SW_NEXT ;
										continue ;
									}
									if ( z_n.equal_b ( join_cmd_s , "" , "COMMA" ) )
									{
										z_n.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)" ;
										step = SW_ABORT ;
										break ;
									}
									// JOIN_ON and JOIN_WHERE text adds up in join_on_s, one line
									// per command, separated by new lines.
									join_on_s = join_on_s + ( ! z_n.equal_b ( join_on_s , "" ) ? z_n.new_line_s ( ) : "" ) + z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) ;
									step = SW_NEXT ;
									continue ;
								}
							// Any other command first hands the pending join to join_after_v, so
							// JOIN_KEY and JOIN_ON lines belong only to the join command just
							// before them.
							if ( ! z_n.equal_b ( join_cmd_s , "" ) )
							{
								join_after_v ( ) ;
							}
							// step is set to SW_COMMAND before the switch, so a word this switch
							// does not handle keeps that value and is passed to the second switch
							// below.
							step = SW_COMMAND ;
							switch ( cmd_s )
							{
							// COPY runs a named block in place. The name is looked up in name_a,
							// which NAME and NAME2 fill. Names that start with "@" can also come
							// from the database.
							case "COPY" :
								if ( data_set_b ( name_copy_s_n , 2 ) == false )
								{
									step = SW_ABORT ;
									break ;
								}
								if ( z_n.equal_b ( name_copy_s_n.s , "" ) )
								{
									z_n.err_s = "COPY is null" ;
									step = SW_ABORT ;
									break ;
								}
								if ( ( x = z_n.index ( name_a , name_copy_s_n.s ) ) == - 1 )
								{
									if ( ! z_n.starts_with_b ( name_copy_s_n.s , "@" ) )
									{
										z_n.err_s = "not found (NAME? =" + name_copy_s_n.s + ")" ;
										step = SW_ABORT ;
										break ;
									}
									// A fetched "@" block is cached in copy_etc_name_a together
									// with its start and end indexes in program_a, so the same
									// block is queried only once per run.
									if ( ( x = z_n.index ( z_n.copy_etc_name_a , name_copy_s_n.s ) ) == - 1 )
									{
										// The query selects '9', characters 26 to 30 of
										// SYSTEM_KEY2 and SYSTEM_ETC. These line up with the
										// sequence, line-number and text triple that SW_PROGRAM
										// reads. Single quotes in the name are doubled for the SQL
										// literal, and the rows are sorted by line number.
										if ( z_mt_n.sql_n.sql_dbo_zzzz ( "SELECT '9'," + z_mt_n.db_n.substr_s + "(SYSTEM_KEY2" + z_mt_n.db_n.from_s + "26" + z_mt_n.db_n.for_s + "5),SYSTEM_ETC FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s ( ) + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_COPY' AND " + ( z_n.db_c != 'F' ? "R" : "" ) + "TRIM(" + z_mt_n.db_n.substr_s + "(SYSTEM_KEY2" + z_mt_n.db_n.from_s + "1" + z_mt_n.db_n.for_s + "25))='" + z_n.replace_s ( z_n.substring_s ( name_copy_s_n.s , 1 ) , "'" , "''" ) + "' AND Z_CANCEL=' ' ORDER BY 2" ) != 0 )
										{
											z_n.err_s = "bad (program) ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_n.substring_s ( name_copy_s_n.s , 1 ) + ")" ;
											step = SW_ABORT ;
											break ;
										}
										if ( z_n.count ( z_mt_n.sql_n.sql_a ) == 0 )
										{
											z_n.err_s = "not found ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + z_n.substring_s ( name_copy_s_n.s , 1 ) + ")" ;
											step = SW_ABORT ;
											break ;
										}
										// The fetched entries go at the end of program_a, past
										// program_a_max, and the start and end indexes recorded
										// around them mark the block.
										z_n.add_v ( z_n.copy_etc_name_a , name_copy_s_n.s ) ;
										z_n.add_v ( z_n.copy_etc_start_a , z_n.count ( z_n.program_a ) ) ;
										for ( x = 0 ;
											x < z_n.count ( z_mt_n.sql_n.sql_a ) ; x ++ )
										{
											z_n.add_v ( z_n.program_a , z_n.get_n ( z_mt_n.sql_n.sql_a , x ) ) ;
										}
										z_n.clear_v ( z_mt_n.sql_n.sql_a ) ;
										z_n.add_v ( z_n.copy_etc_end_a , z_n.count ( z_n.program_a ) ) ;
										x = z_n.count ( z_n.copy_etc_end_a ) - 1 ;
									}
									// The cached block is also entered in name_a, so the lookup
									// below treats it like a NAME block.
									z_n.add_v ( name_a , z_n.get_n ( z_n.copy_etc_name_a , x ) ) ;
									z_n.add_v ( name_start_a , z_n.get_n ( z_n.copy_etc_start_a , x ) ) ;
									z_n.add_v ( name_end_a , z_n.get_n ( z_n.copy_etc_end_a , x ) ) ;
									x = z_n.count ( name_end_a ) - 1 ;
								}
								// An empty block is skipped. Otherwise the index of the line after
								// COPY goes on copy_save_a and the block end on copy_end_a, and
								// reading jumps to the block start. These paired stacks allow COPY
								// inside copied text.
								if ( ( int ) z_n.get_n ( name_end_a , x ) <= ( int ) z_n.get_n ( name_start_a , x ) )
								{
									step = SW_NEXT ;
								}
								else
								{
									z_n.add_v ( copy_save_a , program_cnt + 3 ) ;
									z_n.add_v ( copy_end_a , z_n.get_n ( name_end_a , x ) ) ;
									program_cnt = ( int ) z_n.get_n ( name_start_a , x ) ;
									step = SW_PROGRAM ;
								}
								break ;
							case "DICTIONARY" :
								if ( z_n.equal_b ( program_s , "" ) )
								{
									step = SW_NEXT ;
								}
								else
									if ( data_set_b ( w_s_n ) == false )
									{
										step = SW_ABORT ;
									}
									else
										if ( z_mt_n.sql_n.set_dictionary ( table_a , w_s_n.s , z_n.inp_out_s , job_permission_s ) != 0 )
										{
											step = SW_ABORT ;
										}
										else
										{
											step = SW_NEXT ;
										}
								break ;
							case "NAME" :
								// NAME closes any open NAME2 block and then the NAME block. Each
								// block runs from the line after its header up to this line. A
								// start of 0 means no block is open, which is safe because a start
								// is always program_cnt + 3.
								if ( name2_start != 0 )
								{
									if ( name2_start == program_cnt )
									{
										z_n.err_s = "program is null (NAME2=" + name2_name_n.s + ")" ;
										step = SW_ABORT ;
										break ;
									}
									z_n.add_v ( name_a , name2_name_n.s ) ;
									z_n.add_v ( name_start_a , name2_start ) ;
									z_n.add_v ( name_end_a , program_cnt ) ;
									name2_start = 0 ;
								}
								if ( name_start != 0 )
								{
									// A block with no lines, such as a NAME right after another
									// NAME, is rejected.
									if ( name_start == program_cnt )
									{
										z_n.err_s = "program is null (NAME=" + name_name_n.s + ")" ;
										step = SW_ABORT ;
										break ;
									}
									z_n.add_v ( name_a , name_name_n.s ) ;
									z_n.add_v ( name_start_a , name_start ) ;
									z_n.add_v ( name_end_a , program_cnt ) ;
									name_start = 0 ;
								}
								// A new name must be unique in name_a. An empty name only closes
								// blocks and opens none.
								if ( data_set_b ( name_name_n , 1 ) == false )
								{
									step = SW_ABORT ;
								}
								else
									if ( z_n.index ( name_a , name_name_n.s ) != - 1 )
									{
										z_n.err_s = "same (NAME) (NAME?=" + name_name_n.s + ")" ;
										step = SW_ABORT ;
									}
									else
									{
										if ( ! z_n.equal_b ( name_name_n.s , "" ) )
										{
											name_start = program_cnt + 3 ;
										}
										step = SW_NEXT ;
									}
								break ;
							case "NAME2" :
								// NAME2 is ignored inside copied text. It closes only the NAME2
								// block, so a NAME2 block can lie inside a NAME block. Its name
								// must also differ from the current NAME.
								if ( z_n.count ( copy_save_a ) > 0 )
								{
									step = SW_NEXT ;
									break ;
								}
								if ( name2_start != 0 )
								{
									if ( name2_start == program_cnt )
									{
										z_n.err_s = "program is null (NAME2=" + name2_name_n.s + ")" ;
										step = SW_ABORT ;
										break ;
									}
									z_n.add_v ( name_a , name2_name_n.s ) ;
									z_n.add_v ( name_start_a , name2_start ) ;
									z_n.add_v ( name_end_a , program_cnt ) ;
									name2_start = 0 ;
								}
								if ( data_set_b ( name2_name_n , 1 ) == false )
								{
									step = SW_ABORT ;
								}
								else
									if ( z_n.index ( name_a , name2_name_n.s ) != - 1 || ! z_n.equal_b ( name2_name_n.s , "" ) && z_n.equal_b ( name_name_n.s , name2_name_n.s ) )
									{
										z_n.err_s = "find (same name) (NAME?=" + name2_name_n.s + ")" ;
										step = SW_ABORT ;
									}
									else
									{
										if ( ! z_n.equal_b ( name2_name_n.s , "" ) )
										{
											name2_start = program_cnt + 3 ;
										}
										step = SW_NEXT ;
									}
								break ;
							// JOB_PART and PERMISSION are refused for menu files ('M') and time
							// jobs ('T'). Otherwise check_part_b or check_permission_b validates
							// the value before it is stored.
							case "JOB_PART" :
								if ( z_n.equal_b ( program_s , "" ) )
								{
									step = SW_NEXT ;
								}
								else
									if ( z_mt_n.program_c == 'M' )
									{
										z_n.err_s = "not use (i?_menu.txt)" ;
										step = SW_ABORT ;
									}
									else
										if ( z_mt_n.program_c == 'T' )
										{
											z_n.err_s = "not use (time-job)" ;
											step = SW_ABORT ;
										}
										else
											if ( data_set_b ( w_s_n , 2 ) == false )
											{
												step = SW_ABORT ;
											}
											else
												if ( z_mt_n.check_part_b ( w_s_n.s , cmd_s + "=" ) == false )
												{
													step = SW_ABORT ;
												}
												else
												{
													job_part_s = w_s_n.s ;
													step = SW_NEXT ;
												}
								break ;
							case "PERMISSION" :
							case "JOB_PERMISSION" :
								if ( z_n.equal_b ( program_s , "" ) )
								{
									step = SW_NEXT ;
								}
								else
									if ( z_mt_n.program_c == 'M' )
									{
										z_n.err_s = "not use (i?_menu.txt)" ;
										step = SW_ABORT ;
									}
									else
										if ( z_mt_n.program_c == 'T' )
										{
											z_n.err_s = "not use (time-job)" ;
											step = SW_ABORT ;
										}
										else
											if ( data_set_b ( w_s_n , 2 ) == false )
											{
												step = SW_ABORT ;
											}
											else
												if ( z_mt_n.check_permission_b ( w_s_n.s , cmd_s + "=" ) == false )
												{
													step = SW_ABORT ;
												}
												else
												{
													// One value sets the job, default and SQL
													// permissions at once.
													job_permission_default_s = job_permission_s = sql_permission_s = w_s_n.s ;
													step = SW_NEXT ;
												}
								break ;
							// FROM names the main alias and table. It is refused once TABLE or a
							// join has put an alias into keep_alias_a. With fewer than two parts
							// it is accepted but sets nothing.
							case "FROM" :
								if ( z_mt_n.program_c == 'M' )
								{
									z_n.err_s = "not use (i?_menu.txt)" ;
									step = SW_ABORT ;
								}
								else
									if ( z_mt_n.program_c == 'J' )
									{
										z_n.err_s = "not use (MENU)" ;
										step = SW_ABORT ;
									}
									else
										if ( 0 < z_n.count ( keep_alias_a ) )
										{
											z_n.err_s = "only one (FROM)" ;
											step = SW_ABORT ;
										}
										else
										{
											sx = z_n.split_sx ( z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) , ',' ) ;
											if ( 1 < z_n.count ( sx ) )
											{
												table_alias_s = z_mt_n.alias_s ( z_n.trim_s ( sx [ 0 ] ) ) ;
												table_s = z_n.trim_s ( sx [ 1 ] ) ;
												if ( ! set_table_b ( ) )
												{
													step = SW_ABORT ;
													break ;
												}
											}
											step = SW_NEXT ;
										}
								break ;
							// PROGRAM restarts the run: permissions and part return to the menu
							// values, and the kind comes from the first comma part.
							case "PROGRAM" :
								if ( z_mt_n.program_c == 'M' )
								{
									z_n.err_s = "not use (i?_menu.txt)" ;
									step = SW_ABORT ;
								}
								else
									if ( z_mt_n.program_c == 'T' )
									{
										z_n.err_s = "not use (time-job)" ;
										step = SW_ABORT ;
									}
									else
									{
										job_permission_default_s = job_permission_s = sql_permission_s = z_n.menu_permission_s ;
										job_part_s = z_n.part_s ;
										sx = z_n.split_sx ( z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) , ',' ) ;
										program_s = z_n.upper_s ( z_n.trim_s ( sx [ 0 ] ) ) ;
										// An empty kind takes the menu kind. The result must be
										// OUTPUT, INPUT or NOT, and otherwise the message is the
										// one left in z_n.equal_err_s.
										if ( z_n.equal_b ( program_s , "" ) )
										{
											program_s = z_n.menu_kind_s ;
										}
										if ( ! z_n.equal_b ( program_s , "OUTPUT" , "INPUT" , "NOT" ) )
										{
											z_n.err_s = z_n.equal_err_s ;
											step = SW_ABORT ;
											break ;
										}
										sw_data = SW_ETC ;
										section_data_n = w_data_n = ( ii_data_l ) z_n.get_n ( etc_a , BEGIN ) ;
										sel_s = z_n.inp_out_s ;
										// These flags feed the % conditions. OUTPUT gives
										// Z_CANCEL_SELECT "-" and Z_CANCEL_WHERE "+". INPUT and
										// NOT give the reverse. Every ZZZZZZ_SQL_ flag is set to
										// "+".
										z_mt_n.set_name_data_b ( z_n.sw_a , "Z_CANCEL_SELECT" , ! z_n.equal_b ( program_s , "OUTPUT" ) ? "+" : "-" ) ;
										z_mt_n.set_name_data_b ( z_n.sw_a , "Z_CANCEL_WHERE" , ! z_n.equal_b ( program_s , "OUTPUT" ) ? "-" : "+" ) ;
										z_mt_n.set_name_data_b ( z_n.sw_a , "ZZZZZZ_SQL_SELECT" , "+" ) ;
										z_mt_n.set_name_data_b ( z_n.sw_a , "ZZZZZZ_SQL_FROM" , "+" ) ;
										z_mt_n.set_name_data_b ( z_n.sw_a , "ZZZZZZ_SQL_LEFT" , "+" ) ;
										z_mt_n.set_name_data_b ( z_n.sw_a , "ZZZZZZ_SQL_WHERE" , "+" ) ;
										z_mt_n.set_name_data_b ( z_n.sw_a , "ZZZZZZ_SQL_GROUP" , "+" ) ;
										z_mt_n.set_name_data_b ( z_n.sw_a , "ZZZZZZ_SQL_HAVING" , "+" ) ;
										z_mt_n.set_name_data_b ( z_n.sw_a , "ZZZZZZ_SQL_ORDER" , "+" ) ;
										// An optional alias and table after the kind are set up
										// through set_table_b, as FROM does.
										if ( 2 < z_n.count ( sx ) )
										{
											table_alias_s = z_mt_n.alias_s ( z_n.trim_s ( sx [ 1 ] ) ) ;
											table_s = z_n.trim_s ( sx [ 2 ] ) ;
											if ( ! set_table_b ( ) )
											{
												step = SW_ABORT ;
												break ;
											}
										}
										step = SW_NEXT ;
									}
								break ;
							// A REPEAT line both ends a loop and may start one. If the inner
							// REPEAT2 loop has turns left, it goes round again first, then the
							// REPEAT loop. Only after both are finished does the line read new
							// bounds.
							case "REPEAT" :
								if ( repeat2_cnt < repeat2_max )
								{
									step = SW_REPEAT2_NEXT ;
									break ;
								}
								repeat2_cnt = repeat2_max = repeat2_start = 0 ;
								if ( repeat_cnt < repeat_max )
								{
									step = SW_REPEAT_NEXT ;
									break ;
								}
								repeat_cnt = repeat_max = repeat_start = 0 ;
								if ( ! repeat_set_b ( i_n , j_n ) )
								{
									step = SW_ABORT ;
									break ;
								}
								// A loop opens only when i_n.i >= j_n.i. With i 3 and j 1 the body
								// runs with repeat_cnt 1, 2 and 3. The closing REPEAT line then
								// finds 3 < 3 false and may open a new loop from its own bounds.
								if ( i_n.i >= j_n.i )
								{
									repeat_max = i_n.i ;
									repeat_cnt = j_n.i ;
									repeat_start = program_cnt + 3 ;
								}
								step = SW_NEXT ;
								break ;
							// REPEAT0 is the outer loop. It closes REPEAT2 and then REPEAT before
							// it tests or opens its own counter.
							case "REPEAT0" :
								if ( repeat2_cnt < repeat2_max )
								{
									step = SW_REPEAT2_NEXT ;
									break ;
								}
								repeat2_cnt = repeat2_max = repeat2_start = 0 ;
								if ( repeat_cnt < repeat_max )
								{
									step = SW_REPEAT_NEXT ;
									break ;
								}
								repeat_cnt = repeat_max = repeat_start = 0 ;
								if ( repeat0_cnt < repeat0_max )
								{
									step = SW_REPEAT0_NEXT ;
									break ;
								}
								repeat0_cnt = repeat0_max = repeat0_start = 0 ;
								if ( ! repeat_set_b ( i_n , j_n ) )
								{
									step = SW_ABORT ;
									break ;
								}
								if ( i_n.i >= j_n.i )
								{
									repeat0_max = i_n.i ;
									repeat0_cnt = j_n.i ;
									repeat0_start = program_cnt + 3 ;
								}
								step = SW_NEXT ;
								break ;
							// REPEAT2 is the innermost loop and checks only its own counter.
							case "REPEAT2" :
								if ( repeat2_cnt < repeat2_max )
								{
									step = SW_REPEAT2_NEXT ;
									break ;
								}
								repeat2_cnt = repeat2_max = repeat2_start = 0 ;
								if ( ! repeat_set_b ( i_n , j_n ) )
								{
									step = SW_ABORT ;
									break ;
								}
								if ( i_n.i >= j_n.i )
								{
									repeat2_max = i_n.i ;
									repeat2_cnt = j_n.i ;
									repeat2_start = program_cnt + 3 ;
								}
								step = SW_NEXT ;
								break ;
							// MINUS and PLUS set a % flag. The value must be '%' followed by at
							// least one character, so "%ABC" sets flag ABC to "-" or "+". A bad
							// value aborts without a message here.
							case "MINUS" :
								if ( data_set_b ( w_s_n , 2 ) == false )
								{
									step = SW_ABORT ;
									break ;
								}
								z_mt_n.space_cut_v ( w_s_n ) ;
								if ( z_n.length ( w_s_n.s ) < 2 || z_n.get_c ( w_s_n.s , 0 ) != '%' )
								{
									step = SW_ABORT ;
									break ;
								}
								z_mt_n.set_name_data_b ( z_n.sw_a , z_n.substring_s ( w_s_n.s , 1 ) , "-" ) ;
								step = SW_NEXT ;
								break ;
							case "PLUS" :
								if ( data_set_b ( w_s_n , 2 ) == false )
								{
									step = SW_ABORT ;
									break ;
								}
								z_mt_n.space_cut_v ( w_s_n ) ;
								if ( z_n.length ( w_s_n.s ) < 2 || z_n.get_c ( w_s_n.s , 0 ) != '%' )
								{
									step = SW_ABORT ;
									break ;
								}
								z_mt_n.set_name_data_b ( z_n.sw_a , z_n.substring_s ( w_s_n.s , 1 ) , "+" ) ;
								step = SW_NEXT ;
								break ;
							// TABLE and the join commands read "alias,table[,other
							// alias[,index]]". Every join command except TABLE becomes the pending
							// join and needs a main alias from PROGRAM or FROM.
							case "FULL" :
							case "FULL2" :
							case "LEFT" :
							case "LEFT2" :
							case "RIGHT" :
							case "RIGHT2" :
							case "INNER2" :
							case "INNER" :
							case "COMMA" :
							case "TABLE" :
								if ( z_n.equal_b ( program_s , "" ) )
								{
									step = SW_NEXT ;
									break ;
								}
								if ( ! z_n.equal_b ( cmd_s , "TABLE" ) )
								{
									join_cmd_s = cmd_s ;
									if ( z_n.equal_b ( table_alias_s , "" ) )
									{
										z_n.err_s = "not after(PROGRAM=...TABLE)" ;
										step = SW_ABORT ;
										break ;
									}
								}
								sx = z_n.split_sx ( z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) , ',' ) ;
								if ( 2 > z_n.count ( sx ) )
								{
									z_n.err_s = "not found (,)" ;
									step = SW_ABORT ;
									break ;
								}
								w_s_n.s = z_mt_n.alias_s ( z_n.trim_s ( sx [ 0 ] ) ) ;
								// Aliases starting with "S" are refused, and each alias may be
								// used only once in keep_alias_a.
								if ( z_n.starts_with_b ( w_s_n.s , "S" ) )
								{
									z_n.err_s = "bad (alias name S..) (" + w_s_n.s + ") " ;
									step = SW_ABORT ;
									break ;
								}
								for ( x = 0 ;
									x < z_n.count ( keep_alias_a ) ; x ++ )
								{
									if ( z_n.equal_b ( w_s_n.s , ( String ) z_n.get_n ( keep_alias_a , x ) ) )
									{
										z_n.err_s = "find (same alias name) \"&" + w_s_n.s + "\"" ;
										step = SW_ABORT ;
										break ;
									}
								}
								if ( SW_ABORT == step )
								{
									break ;
								}
								z_n.add_v ( keep_alias_a , w_s_n.s ) ;
								z_n.add_v ( keep_table_a , z_n.trim_s ( sx [ 1 ] ) ) ;
								// The table is registered under "&" plus its alias.
								if ( z_mt_n.sql_n.set_table ( table_a , "&" + w_s_n.s , z_mt_n.edit_s ( z_n.trim_s ( sx [ 1 ] ) ) , z_n.inp_out_s , 0 ) != 0 )
								{
									step = SW_ABORT ;
									break ;
								}
								// For a join, the other alias defaults to the first entry in
								// join_alias_my_a. A named other alias must already be in that
								// list.
								if ( ! z_n.equal_b ( join_cmd_s , "" ) )
								{
									for ( x = 0 ;
										x < z_n.count ( join_alias_my_a ) ; x ++ )
									{
										if ( z_n.equal_b ( w_s_n.s , ( String ) z_n.get_n ( join_alias_my_a , x ) ) )
										{
											z_n.err_s = "find (same alias name) \"&" + w_s_n.s + "\"" ;
											step = SW_ABORT ;
											break ;
										}
									}
									z_n.add_v ( join_alias_my_a , w_s_n.s ) ;
									join_table_s = z_n.trim_s ( sx [ 1 ] ) ;
									w_s_n.s = 2 >= z_n.count ( sx ) ? "" : z_mt_n.alias_s ( z_n.trim_s ( sx [ 2 ] ) ) ;
									if ( z_n.equal_b ( w_s_n.s , "" ) )
									{
										w_s_n.s = ( String ) z_n.get_n ( join_alias_my_a , 0 ) ;
									}
									else
									{
										for ( x = 0 ;
											x < z_n.count ( join_alias_my_a ) ; x ++ )
										{
											if ( z_n.equal_b ( w_s_n.s , ( String ) z_n.get_n ( join_alias_my_a , x ) ) )
											{
												break ;
											}
										}
										if ( x == z_n.count ( join_alias_my_a ) )
										{
											z_n.err_s = "not found (alias name) (&" + w_s_n.s + ") " ;
											step = SW_ABORT ;
											break ;
										}
									}
									if ( SW_ABORT == step )
									{
										break ;
									}
									z_n.add_v ( join_alias_other_a , w_s_n.s ) ;
									// The index part defaults to "0" and must be a whole number
									// from 0 to 9. "*" or a COMMA join skips the key lookup.
									w_s_n.s = 3 >= z_n.count ( sx ) ? "0" : z_n.trim_s ( sx [ 3 ] ) ;
									if ( ! z_n.equal_b ( w_s_n.s , "*" ) && ! z_n.equal_b ( join_cmd_s , "COMMA" ) )
									{
										if ( z_n.equal_b ( w_s_n.s , "" ) )
										{
											w_s_n.s = "0" ;
										}
										x = z_n.to_int ( w_s_n.s , '+' , 0 , 0 ) ;
										if ( ! z_n.return_b )
										{
											z_n.err_s = "bad (index not plus) index(" + w_s_n.s + ")" ;
											step = SW_ABORT ;
											break ;
										}
										if ( 9 < x )
										{
											z_n.err_s = "over (index) (" + w_s_n.s + ">9)" ;
											step = SW_ABORT ;
											break ;
										}
										// index_a is read in steps of three. For every entry whose
										// first item equals the index text, its third item is
										// added as a key column on both sides of the join. No
										// match is an error.
										for ( x = 0 ;
											x < z_n.count ( z_mt_n.sql_n.index_a ) ; x += 3 )
										{
											if ( z_n.equal_b ( w_s_n.s , ( String ) z_n.get_n ( z_mt_n.sql_n.index_a , x ) ) )
											{
												z_n.add_v ( join_key_my_a , z_n.get_n ( z_mt_n.sql_n.index_a , x + 2 ) ) ;
												z_n.add_v ( join_key_othor_a , z_n.get_n ( z_mt_n.sql_n.index_a , x + 2 ) ) ;
											}
										}
										if ( z_n.count ( join_key_my_a ) == 0 )
										{
											z_n.err_s = "not found (index) (" + w_s_n.s + ")" ;
											step = SW_ABORT ;
											break ;
										}
									}
								}
								step = SW_NEXT ;
								break ;
							default :
								break ;
							}
							// An error ends the loop. A new step from the switch is then followed,
							// and before PROGRAM the remaining commands are skipped.
							if ( SW_ABORT <= step )
							{
								break ;
							}
							if ( SW_COMMAND != step )
							{
								continue ;
							}
							if ( z_n.equal_b ( program_s , "" ) )
							{
								step = SW_NEXT ;
								continue ;
							}
							switch ( cmd_s )
							{
							// WORK opens a new data item in work_a and goes on to the data
							// definition. The saved sw_data is restored at the SW_TITLE stage.
							case "WORK" :
								sw_data_save = sw_data ;
								sw_data = SW_WORK ;
								z_n.add_v ( work_a , w_data_n = new ii_data_l ( z_n ) ) ;
								step = SW_DATA ;
								break ;
							// CONTROL reads comma-separated options up to a tab, and each one must
							// be in CONTROL_SX. The SQL options must pass menu_check_b and choose
							// the SQL target in sel_s, except the TEST option, which sets
							// sel_test_s.
							case "CONTROL" :
								z_mt_n.edit_b ( z_n.prog_s_n , z_n.prog_s_n.s ) ;
								z_n.prog_word_b ( w_s_n , "\t" ) ;
								sx = z_n.split_sx ( z_n.upper_s ( w_s_n.s ) , ',' ) ;
								for ( x = 0 ;
									x < z_n.count ( sx ) ; x ++ )
								{
									if ( z_n.equal_b ( z_n.trim_s ( sx [ x ] ) , "" ) )
									{
										continue ;
									}
									if ( ( y = z_n.index ( CONTROL_SX , z_n.trim_s ( sx [ x ] ) ) ) == - 1 )
									{
										z_n.err_s = "bad (control) (" + z_n.trim_s ( sx [ x ] ) + ")" ;
										step = SW_ABORT ;
										break ;
									}
									CONTROL_IX [ y ] = 1 ;
									if ( z_n.equal_b ( y , C_SQL_DBO , C_SQL_D , C_SQL_OUT , C_SQL_O , C_SQL_LOGIN , C_SQL_TEST ) )
									{
										if ( ! z_mt_n.menu_check_b ( "CONTROL=" + z_n.trim_s ( sx [ x ] ) ) )
										{
											step = SW_ABORT ;
											break ;
										}
										if ( z_n.equal_b ( y , C_SQL_DBO , C_SQL_D ) )
										{
											sel_s = "DBO" ;
										}
										else
											if ( z_n.equal_b ( y , C_SQL_OUT , C_SQL_O ) )
											{
												sel_s = "OUT" ;
											}
											else
												if ( y == C_SQL_LOGIN )
												{
													sel_s = "LOGIN" ;
												}
												else
												{
													sel_test_s = "TEST" ;
												}
									}
								}
								if ( SW_ABORT != step )
								{
									step = SW_NEXT ;
								}
								break ;
							}
							// After the second switch, WORK goes on to SW_DATA and CONTROL to
							// SW_NEXT. Only a word no switch handled is still at SW_COMMAND and
							// falls into the bad-command check.
							if ( SW_COMMAND > step )
							{
								continue ;
							}
							if ( SW_ABORT <= step )
							{
								break ;
							}
						}
						if ( step <= SW_BAD_COMMAND )
						{
							// An empty word, or one whose first character is a NUL, is skipped
							// instead of reported.
							if ( z_n.equal_b ( cmd_s , "" ) || 0 < z_n.length ( cmd_s ) && z_n.get_c ( cmd_s , 0 ) == 0 )
							{
								step = SW_NEXT ;
								continue ;
							}
							z_n.err_s = "bad (command) (" + cmd_s + ")" ;
							step = SW_ABORT ;
							break ;
						}
						// A data definition may start with a "{marks,alias,filler,color}" header.
						// Without one, the header list is empty and none of those parts are set.
						if ( step <= SW_DATA )
						{
							z_mt_n.edit_b ( z_n.prog_s_n , z_n.prog_s_n.s ) ;
							if ( ! z_n.prog_left_b ( "{" ) )
							{
								sx = z_n.split_sx ( "" , ',' ) ;
								step = SW_DATA_NAME ;
								continue ;
							}
							if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
							{
								step = SW_ABORT ;
								break ;
							}
							if ( ! z_mt_n.edit_b ( w_s_n , w_s_n.s ) )
							{
								step = SW_ABORT ;
								break ;
							}
							sx = z_n.split_sx ( w_s_n.s , ',' ) ;
						}
						if ( step <= SW_DATA_NAME )
						{
							// Spaces are removed from the marks and they are upper-cased before
							// the mark scan.
							w_s_n.s = z_n.replace_s ( z_n.upper_s ( z_n.trim_s ( sx [ 0 ] ) ) , " " , "" ) ;
							if ( ! z_n.equal_b ( z_n.trim_s ( sx [ 0 ] ) , "" ) )
							{
								for ( x = 0 ;
									z_n.length ( w_s_n.s ) > x ; x ++ )
								{
									// Each mark group may be given once: K or * sets mark1, and O,
									// N, /, ! or # sets mark2, where O also sets the "L" color.
									if ( z_n.equal_b ( z_n.get_c ( w_s_n.s , x ) , 'K' , '*' ) )
									{
										if ( w_data_n.mark1_c == ' ' )
											w_data_n.mark1_c = z_n.get_c ( w_s_n.s , x ) ;
										else
										{
											step = SW_BAD_MARK ;
											break ;
										}
									}
									else
										if ( z_n.equal_b ( z_n.get_c ( w_s_n.s , x ) , 'O' , 'N' , '/' , '!' , '#' ) )
										{
											if ( w_data_n.mark2_c == ' ' )
											{
												w_data_n.mark2_c = z_n.get_c ( w_s_n.s , x ) ;
												if ( z_n.get_c ( w_s_n.s , x ) == 'O' )
												{
													w_data_n.org_color_v ( "L" , z_n ) ;
												}
											}
											else
											{
												step = SW_BAD_MARK ;
												break ;
											}
										}
										else
											if ( z_n.get_c ( w_s_n.s , x ) == '=' )
											{
												// mark3 is a comparison built in order. "=" may
												// follow nothing, "<" or ">". ">" may follow nothing
												// or "<". The others must stand alone. So "<=" and
												// "<>" are accepted, while "=<" ends as a bad mark.
												if ( z_n.equal_b ( w_data_n.mark3_s , "" , "<" , ">" ) )
													w_data_n.mark3_s += z_n.get_c ( w_s_n.s , x ) ;
												else
												{
													step = SW_BAD_MARK ;
													break ;
												}
											}
											else
												if ( z_n.get_c ( w_s_n.s , x ) == '>' )
												{
													if ( z_n.equal_b ( w_data_n.mark3_s , "" , "<" ) )
														w_data_n.mark3_s += z_n.get_c ( w_s_n.s , x ) ;
													else
													{
														step = SW_BAD_MARK ;
														break ;
													}
												}
												else
													if ( z_n.equal_b ( z_n.get_c ( w_s_n.s , x ) , '<' , 'L' , 'I' , 'E' , 'A' , 'C' , 'D' ) )
													{
														if ( z_n.equal_b ( w_data_n.mark3_s , "" ) )
															w_data_n.mark3_s += z_n.get_c ( w_s_n.s , x ) ;
														else
														{
															step = SW_BAD_MARK ;
															break ;
														}
													}
													else
														if ( z_n.get_c ( w_s_n.s , x ) == 'G' )
														{
															// G may appear once and sets mark4. One digit from 1
															// to 9 sets mark5, which is later added to length1.
															// Any other character is a bad mark.
															if ( z_n.equal_b ( w_data_n.mark4_s , "" ) )
																w_data_n.mark4_s += z_n.get_c ( w_s_n.s , x ) ;
															else
															{
																step = SW_BAD_MARK ;
																break ;
															}
														}
														else
															if ( '1' <= z_n.get_c ( w_s_n.s , x ) && '9' >= z_n.get_c ( w_s_n.s , x ) )
															{
																if ( w_data_n.mark5 == 0 )
																	w_data_n.mark5 = z_n.to_int ( z_n.get_c ( w_s_n.s , x ) ) ;
																else
																{
																	step = SW_BAD_MARK ;
																	break ;
																}
															}
															else
															{
																step = SW_BAD_MARK ;
																break ;
															}
								}
							}
							if ( SW_BAD_MARK == step )
							{
								break ;
							}
							if ( 1 < z_n.count ( sx ) && ! z_n.equal_b ( z_n.trim_s ( sx [ 1 ] ) , "" ) )
							{
								w_data_n.alias_s = z_n.trim_s ( sx [ 1 ] ) ;
							}
							if ( 2 < z_n.count ( sx ) && ! z_n.equal_b ( z_n.trim_s ( sx [ 2 ] ) , "" ) )
							{
								// The filler must convert through to_int, which is called with the
								// arguments '+', 0 and 1. A failed conversion ends with the filler
								// error.
								w_data_n.filler = z_n.to_int ( z_n.trim_s ( sx [ 2 ] ) , '+' , 0 , 1 ) ;
								if ( z_n.return_b == false )
								{
									step = SW_BAD_FILLER ;
									break ;
								}
							}
							if ( 3 < z_n.count ( sx ) && ! z_n.equal_b ( z_n.trim_s ( sx [ 3 ] ) , "" ) )
							{
								w_data_n.org_color_v ( z_n.trim_s ( sx [ 3 ] ) , z_n ) ;
							}
							// The data name ends at the next "{". If there is none, the rest of
							// the line is the name and the cursor moves to its end.
							if ( z_n.prog_word_b ( w_s_n , "{" ) == false )
							{
								if ( z_n.length ( z_n.prog_s_n.s ) > z_n.prog_n.i )
								{
									w_s_n.s = z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) ;
									z_n.prog_n.i = z_n.length ( z_n.prog_s_n.s ) ;
								}
							}
							w_s_n.s = z_n.upper_s ( w_s_n.s ) ;
							// A name may not start with a digit and may not contain '-'. For "1AB"
							// the error shows position 1, and for "A-B" it shows position 2.
							for ( y = 0 , x = 0 ;
								x < z_n.length ( w_s_n.s ) ; x ++ )
							{
								if ( y == 0 && '0' <= z_n.get_c ( w_s_n.s , x ) && '9' >= z_n.get_c ( w_s_n.s , x ) || z_n.get_c ( w_s_n.s , x ) == '-' )
								{
									z_n.err_s = "bad (data name) [" + ( x + 1 ) + "]='" + z_n.get_c ( w_s_n.s , x ) + "'" ;
									step = SW_ABORT ;
									break ;
								}
								y = 1 ;
							}
							if ( SW_ABORT == step )
							{
								break ;
							}
							if ( z_n.starts_with_b ( w_s_n.s , "_" ) || z_n.starts_with_b ( w_s_n.s , "#" ) || z_n.starts_with_b ( w_s_n.s , "&" ) || z_n.starts_with_b ( w_s_n.s , "@" ) || z_n.starts_with_b ( w_s_n.s , "!" ) || z_n.starts_with_b ( w_s_n.s , "^" ) )
							{
								z_n.err_s = "bad (data name _..,#..,&..,@..,!..,^..) (" + w_s_n.s + ") " ;
								step = SW_ABORT ;
								break ;
							}
							// A "$" name takes an existing definition through set_old_data_data_b.
							// It is allowed for DATA only in a NOT program. When the definition is
							// found, a "SET{name=$name};" is added to BEGIN section1.
							if ( z_n.starts_with_b ( w_s_n.s , "$" ) )
							{
								w_s_n.s = z_n.trim_s ( z_n.substring_s ( w_s_n.s , 1 ) ) ;
								if ( z_n.equal_b ( program_s , "NOT" ) && z_n.equal_b ( cmd_s , "DATA" ) || ! z_n.equal_b ( cmd_s , "DATA" ) )
								{
									bool old_b = set_old_data_data_b ( w_s_n.s ) ;
									w_data_n.data_s = set_data_data_s ;
									w_s_d_n.c = set_data_type_c ;
									if ( old_b == false )
									{
										// A missing old definition is an error only when
										// program_list_n holds more than one entry.
										if ( 1 < z_n.count ( z_mt_n.program_list_n.a ) )
										{
											step = SW_BAD_NAME ;
											break ;
										}
									}
									else
									{
										( ( ii_data_l ) z_n.get_n ( etc_a , BEGIN ) ).section1_s += "SET{" + w_s_n.s + "=$" + w_s_n.s + "};" ;
									}
								}
								else
								{
									step = SW_BAD_NAME ;
									break ;
								}
							}
							if ( z_n.equal_b ( w_s_n.s , "" ) )
							{
								z_n.err_s = "data name is null" ;
								step = SW_ABORT ;
								break ;
							}
							// The name must be unique among the data already defined.
							if ( find_name_b ( w_s_n.s ) )
							{
								z_n.err_s = "same (data name) \"" + w_s_n.s + "\"" ;
								step = SW_ABORT ;
								break ;
							}
							w_data_n.name_s = w_s_n.s ;
							// The default title is the text after the first '_' of the dotted
							// name, so "AB_CD" gives "CD". A name with no '_' keeps all of its
							// text, because the index -1 plus 1 gives 0.
							repeat_s = z_n.dot_string_s ( w_data_n.name_s ) ;
							x = z_n.index ( repeat_s , '_' ) ;
							w_data_n.title_s = z_n.substring_s ( repeat_s , x + 1 ) ;
							if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
							{
								step = SW_ABORT ;
								break ;
							}
							if ( z_mt_n.edit_b ( w_s_n , w_s_n.s ) == false )
							{
								step = SW_ABORT ;
								break ;
							}
							// The "{length1,length2,type1,type2}" group follows. Any part starting
							// with '$' is first replaced by the value from get_data_b.
							sx = z_n.split_sx ( w_s_n.s , ',' ) ;
							for ( x = 0 ;
								z_n.count ( sx ) > x ; x ++ )
							{
								w_s_n.s = z_n.trim_s ( sx [ x ] ) ;
								if ( ! z_n.equal_b ( w_s_n.s , "" ) && z_n.get_c ( w_s_n.s , 0 ) == '$' )
								{
									ii_zz_l data_n = new ii_zz_l ( ) ;
									bool data_b = get_data_b ( data_n , repeat_data_n , w_s_n.s ) ;
									sx [ x ] = data_n.s ;
									if ( data_b == false )
									{
										step = SW_ABORT ;
										break ;
									}
								}
							}
							if ( SW_ABORT == step )
							{
								break ;
							}
							w_data_n.length1 = z_n.to_int ( z_n.trim_s ( sx [ 0 ] ) , '+' , 0 , 1 ) ;
							if ( z_n.return_b == false )
							{
								step = SW_ABORT ;
								break ;
							}
							if ( 1 < z_n.count ( sx ) )
							{
								w_data_n.length2 = z_n.to_int ( z_n.trim_s ( sx [ 1 ] ) , '+' , 0 , 1 ) ;
								if ( z_n.return_b == false )
								{
									step = SW_ABORT ;
									break ;
								}
							}
							if ( 2 < z_n.count ( sx ) )
							{
								// An empty type1 becomes " ". A type1 longer than one character
								// may not contain +, -, D, F, T or E.
								w_data_n.type1_s = ! z_n.equal_b ( z_n.trim_s ( sx [ 2 ] ) , "" ) ? z_n.trim_s ( sx [ 2 ] ) : " " ;
								if ( 1 < z_n.length ( w_data_n.type1_s ) )
								{
									if ( z_n.index ( w_data_n.type1_s , '+' ) != - 1 )
									{
										step = SW_BAD_TYPE1 ;
										break ;
									}
									if ( z_n.index ( w_data_n.type1_s , '-' ) != - 1 )
									{
										step = SW_BAD_TYPE1 ;
										break ;
									}
									if ( z_n.index ( w_data_n.type1_s , 'D' ) != - 1 )
									{
										step = SW_BAD_TYPE1 ;
										break ;
									}
									if ( z_n.index ( w_data_n.type1_s , 'F' ) != - 1 )
									{
										step = SW_BAD_TYPE1 ;
										break ;
									}
									if ( z_n.index ( w_data_n.type1_s , 'T' ) != - 1 )
									{
										step = SW_BAD_TYPE1 ;
										break ;
									}
									if ( z_n.index ( w_data_n.type1_s , 'E' ) != - 1 )
									{
										step = SW_BAD_TYPE1 ;
										break ;
									}
								}
							}
							if ( 3 < z_n.count ( sx ) )
							{
								w_s_n.s = z_n.upper_s ( z_n.trim_s ( sx [ 3 ] ) ) ;
								if ( ! z_n.equal_b ( w_s_n.s , "" ) )
								{
									// type2 depends on type1. The numeric types + and - accept C,
									// Z or E. All other types accept I, L, K, X, *, # or R.
									if ( z_n.equal_b ( w_data_n.type1_s , "+" , "-" ) )
									{
										if ( z_n.equal_b ( w_s_n.s , "C" , "Z" , "E" ) )
										{
											w_data_n.type2_c = z_n.get_c ( w_s_n.s , 0 ) ;
										}
										else
										{
											step = SW_BAD_TYPE2 ;
											break ;
										}
									}
									else
										if ( z_n.equal_b ( w_s_n.s , "I" , "L" , "K" , "X" , "*" , "#" , "R" ) )
										{
											w_data_n.type2_c = z_n.get_c ( w_s_n.s , 0 ) ;
										}
										else
										{
											step = SW_BAD_TYPE2 ;
											break ;
										}
								}
							}
							// length0 is the display width, worked out from length1 after mark5 is
							// added. A zero length skips the width rules and goes straight to the
							// check groups.
							w_data_n.length1 += w_data_n.mark5 ;
							w_data_n.length0 = w_data_n.length1 ;
							if ( w_data_n.length0 == 0 )
							{
								step = SW_DATA_CHECK ;
								continue ;
							}
							// Widths over 80 are cut to 80 unless mark2 is 'N'.
							if ( w_data_n.mark2_c != 'N' && 80 < w_data_n.length1 )
							{
								w_data_n.length0 = 80 ;
							}
							switch ( z_n.get_c ( w_data_n.type1_s , 0 ) )
							{
							// Numeric widths add one for a '-' sign, one for a decimal point, and
							// group separators unless type2 is C or E. With type '-', length1 7
							// and length2 2 the width is 7+1+1+(7-1-2)/3 = 10. A length2 equal to
							// length1 adds one more.
							case '-' :
							case '+' :
								if ( z_n.get_c ( w_data_n.type1_s , 0 ) == '-' )
								{
									w_data_n.length0 ++ ;
								}
								if ( 0 < w_data_n.length2 )
								{
									w_data_n.length0 += 1 ;
								}
								if ( ! z_n.equal_b ( w_data_n.type2_c , 'C' , 'E' ) )
								{
									w_data_n.length0 += ( w_data_n.length1 - 1 - w_data_n.length2 ) / 3 ;
								}
								if ( w_data_n.length1 == w_data_n.length2 )
								{
									w_data_n.length0 += 1 ;
								}
								break ;
							// Date widths of 8 or 9 are raised to 10.
							case 'D' :
								if ( 7 < w_data_n.length0 && 10 > w_data_n.length0 )
								{
									w_data_n.length0 = 10 ;
								}
								break ;
							case 'T' :
							case 'E' :
								// Time widths are raised in bands: 8 to 9 becomes 10, 12 to 13
								// becomes 16, 14 to 16 becomes 19, and 17 to 22 becomes 23.
								if ( 7 < w_data_n.length0 && 10 > w_data_n.length0 )
								{
									w_data_n.length0 = 10 ;
								}
								if ( 11 < w_data_n.length0 && 14 > w_data_n.length0 )
								{
									w_data_n.length0 = 16 ;
								}
								else
									if ( 13 < w_data_n.length0 && 17 > w_data_n.length0 )
									{
										w_data_n.length0 = 19 ;
									}
									else
										if ( 16 < w_data_n.length0 && 23 > w_data_n.length0 )
										{
											w_data_n.length0 = 23 ;
										}
								break ;
							}
						}
						// Up to six optional "{...}" groups follow in a fixed order: check,
						// check2, message, dictionary check, dictionary table and dictionary left.
						// A "{{" in any of those places starts section1 instead and skips the rest
						// of the groups.
						if ( step <= SW_DATA_CHECK )
						{
							if ( z_n.prog_left_b ( "{" ) )
							{
								// After one "{" the cursor is saved before testing for a second.
								// If no second brace follows, the cursor goes back so the group
								// text is read from just after the first brace.
								section1_start = z_n.prog_n.i ;
								if ( z_n.prog_left_b ( "{" ) )
								{
									step = SW_SECTION1 ;
									continue ;
								}
								z_n.prog_n.i = section1_start ;
								if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
								{
									step = SW_ABORT ;
									break ;
								}
								w_data_n.check_s = w_s_n.s ;
							}
							if ( z_n.prog_left_b ( "{" ) )
							{
								section1_start = z_n.prog_n.i ;
								if ( z_n.prog_left_b ( "{" ) )
								{
									step = SW_SECTION1 ;
									continue ;
								}
								z_n.prog_n.i = section1_start ;
								if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
								{
									step = SW_ABORT ;
									break ;
								}
								w_data_n.check2_s = w_s_n.s ;
							}
							if ( z_n.prog_left_b ( "{" ) )
							{
								section1_start = z_n.prog_n.i ;
								if ( z_n.prog_left_b ( "{" ) )
								{
									step = SW_SECTION1 ;
									continue ;
								}
								z_n.prog_n.i = section1_start ;
								if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
								{
									step = SW_ABORT ;
									break ;
								}
								w_data_n.message_s = w_s_n.s ;
							}
							if ( z_n.prog_left_b ( "{" ) )
							{
								section1_start = z_n.prog_n.i ;
								if ( z_n.prog_left_b ( "{" ) )
								{
									step = SW_SECTION1 ;
									continue ;
								}
								z_n.prog_n.i = section1_start ;
								if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
								{
									step = SW_ABORT ;
									break ;
								}
								w_data_n.dictionary_check_s = w_s_n.s ;
							}
							if ( z_n.prog_left_b ( "{" ) )
							{
								section1_start = z_n.prog_n.i ;
								if ( z_n.prog_left_b ( "{" ) )
								{
									step = SW_SECTION1 ;
									continue ;
								}
								z_n.prog_n.i = section1_start ;
								if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
								{
									step = SW_ABORT ;
									break ;
								}
								w_data_n.dictionary_table_s = w_s_n.s ;
							}
							if ( z_n.prog_left_b ( "{" ) )
							{
								section1_start = z_n.prog_n.i ;
								if ( z_n.prog_left_b ( "{" ) )
								{
									step = SW_SECTION1 ;
									continue ;
								}
								z_n.prog_n.i = section1_start ;
								if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
								{
									step = SW_ABORT ;
									break ;
								}
								w_data_n.dictionary_left_s = w_s_n.s ;
							}
							// After the groups, "{{" starts section1. Otherwise the cursor goes
							// back and the rest of the line becomes the title.
							section1_start = z_n.prog_n.i ;
							if ( z_n.prog_left_b ( "{" ) && z_n.prog_left_b ( "{" ) )
							{
								step = SW_SECTION1 ;
							}
							else
							{
								z_n.prog_n.i = section1_start ;
								step = SW_TITLE ;
							}
						}
						else
						{
							if ( step <= SW_SECTION1 )
							{
								section1_start = z_n.prog_n.i ;
							}
							// Section1 is read in pieces up to "}" until a second "}" follows at
							// once. The -1 drops the brace just read, so "{{A{B}C}}" keeps
							// "A{B}C". The whole section must fit on one line.
							if ( step <= SW_SECTION1_NEXT )
							{
								if ( z_n.prog_word_b ( w_s_n , "}" ) == false )
								{
									step = SW_ABORT ;
									break ;
								}
								section1_end = z_n.prog_n.i ;
								if ( z_n.prog_left_b ( "}" ) == false )
								{
									step = SW_SECTION1_NEXT ;
									continue ;
								}
								w_data_n.section1_s = z_n.trim_s ( z_n.substring_s ( z_n.prog_s_n.s , section1_start , section1_end - section1_start - 1 ) ) ;
							}
							if ( step <= SW_TITLE )
							{
								if ( z_n.length ( z_n.prog_s_n.s ) > z_n.prog_n.i )
								{
									// Any text left on the line replaces the default title.
									w_data_n.title_s = z_n.substring_s ( z_n.prog_s_n.s , z_n.prog_n.i ) ;
								}
								// An unmarked name starting with "Z_" becomes a '*' item, and gets
								// mark2 'O' when mark2 is unset.
								if ( w_data_n.mark1_c == ' ' && z_n.starts_with_b ( repeat_s , "Z_" ) )
								{
									w_data_n.mark1_c = '*' ;
									if ( w_data_n.mark2_c == ' ' )
									{
										w_data_n.mark2_c = 'O' ;
									}
								}
								// A key item (K), outside WORK, is added to program_name_key_s.
								// For DATA, data_key_cnt also records its index as the last entry
								// of data_a.
								if ( w_data_n.mark1_c == 'K' && ! z_n.equal_b ( cmd_s , "WORK" ) )
								{
									if ( z_n.equal_b ( cmd_s , "DATA" ) )
									{
										data_key_cnt = z_n.count ( data_a ) - 1 ;
									}
									program_name_key_s = program_name_key_s + program_name_key_sep_s + repeat_s ;
									program_name_key_sep_s = "," ;
								}
								else
									if ( w_data_n.mark1_c == ' ' && z_n.equal_b ( cmd_s , "DATA" ) )
									{
										// An unmarked DATA item goes into program_name_data_s, and
										// a CONTROL_IX[C_3] value of 2 is cleared to 0.
										program_name_data_s = program_name_data_s + program_name_data_sep_s + repeat_s ;
										program_name_data_sep_s = "," ;
										if ( CONTROL_IX [ C_3 ] == 2 )
										{
											CONTROL_IX [ C_3 ] = 0 ;
										}
									}
								if ( z_n.equal_b ( cmd_s , "DATA" ) )
								{
									data_all_s = data_all_s + ( ! z_n.equal_b ( data_all_s , "" ) ? "," : "" ) + w_data_n.name_s ;
									data_all_sql_s = data_all_sql_s + ( ! z_n.equal_b ( data_all_sql_s , "" ) ? "," : "" ) + z_mt_n.set_alias_column_name_s ( w_data_n.name_s ) ;
								}
								// Items whose mark2 is blank, '/', '!' or '#' move the input end
								// for DATA or SET to the last entry of that list.
								if ( z_n.equal_b ( w_data_n.mark2_c , ' ' , '/' , '!' , '#' ) )
								{
									if ( z_n.equal_b ( cmd_s , "DATA" ) )
									{
										data_input_end_cnt = z_n.count ( data_a ) - 1 ;
									}
									else
										if ( z_n.equal_b ( cmd_s , "SET" ) )
										{
											set_input_end_cnt = z_n.count ( set_a ) - 1 ;
										}
								}
								y = 0 ;
								ii_zz_l
									repeat2_name_n = new ii_zz_l ( ) ,
									repeat2_alias_n = new ii_zz_l ( ) ,
									repeat2_sql_n = new ii_zz_l ( ) ,
									repeat2_number_n = new ii_zz_l ( ) ;
								// z_mt_n.alias_s splits the item's alias into the repeat2_
								// holders, and their flags control which generated text is cleared
								// below.
								z_n.x_s = z_mt_n.alias_s ( repeat2_name_n , repeat2_alias_n , repeat2_sql_n , repeat2_number_n , w_data_n ) ;
								ii_zz_l
									repeat_name_n = new ii_zz_l ( ) ,
									repeat_alias_n = new ii_zz_l ( ) ,
									repeat2_data_n = new ii_zz_l ( ) ,
									repeat2_work_n = new ii_zz_l ( ) ;
								if ( z_n.equal_b ( w_data_n.dictionary_check_s , "SECTION1" , "SECTION2" ) || z_n.starts_with_b ( w_data_n.dictionary_check_s , "SELECT" ) || z_n.starts_with_b ( w_data_n.dictionary_check_s , "LISTBOX" ) )
								{
									z_mt_n.edit_b ( repeat_name_n , w_data_n.dictionary_table_s ) ;
									z_mt_n.edit_b ( repeat_alias_n , table_s ) ;
									// For dictionary items, the section and checks are cleared (y
									// = 9) when the dictionary table equals the main table and
									// CONTROL_IX[C_SAME] is 0, or when no alias number was found.
									// Otherwise the aliased table must have the same name as the
									// dictionary table.
									if ( z_n.equal_b ( repeat_name_n.s , repeat_alias_n.s ) && CONTROL_IX [ C_SAME ] == 0 || repeat2_number_n.i == 0 )
									{
										y = 9 ;
										w_data_n.section1_s = "" ;
									}
									else
										if ( get_data_b ( repeat2_data_n , repeat2_work_n , "&" + z_n.x_s + ".TABLE" ) )
										{
											z_mt_n.edit_b ( repeat_alias_n , repeat2_data_n.s ) ;
											if ( ! z_n.equal_b ( repeat_name_n.s , repeat_alias_n.s ) )
											{
												z_n.err_s = "not equal (table name) (&" + z_n.x_s + ")!='" + z_n.dot_string_s ( repeat_name_n.s ) + "'" ;
												step = SW_ABORT ;
												break ;
											}
											if ( repeat2_sql_n.i != 0 || repeat2_name_n.i != 0 || z_n.equal_b ( w_data_n.mark2_c , 'O' , 'N' ) )
											{
												if ( z_n.starts_with_b ( w_data_n.dictionary_check_s , "SELECT" ) || z_n.starts_with_b ( w_data_n.dictionary_check_s , "LISTBOX" ) || z_n.equal_b ( w_data_n.mark2_c , 'O' , 'N' ) )
												{
													w_data_n.section1_s = "" ;
												}
												else
													if ( z_n.equal_b ( w_data_n.dictionary_check_s , "SECTION2" ) && z_n.starts_with_b ( w_data_n.section1_s , "SQL_SET{" ) )
													{
														// The value between "SQL_SET{" and the first "}" is
														// removed, so "SQL_SET{A=1}X" becomes "SQL_SET{}X".
														// The index must be above 7 because the prefix alone
														// is 8 characters long.
														if ( 7 < ( brace = z_n.index ( w_data_n.section1_s , '}' ) ) )
														{
															w_data_n.section1_s = z_n.substring_s ( w_data_n.section1_s , 0 , 8 ) + z_n.substring_s ( w_data_n.section1_s , brace ) ;
														}
													}
											}
										}
								}
								else
								{
									// For non-dictionary items, a check2 starting with "SELECT "
									// is dropped, and an aliased item loses all of its checks and
									// its section.
									if ( z_n.starts_with_b ( z_n.trim_s ( z_n.upper_s ( w_data_n.check2_s ) ) , "SELECT " ) )
									{
										w_data_n.check2_s = "" ;
									}
									if ( repeat2_alias_n.i != 0 )
									{
										w_data_n.check2_s = w_data_n.check_s = w_data_n.section1_s = "" ;
									}
								}
								if ( y == 9 )
								{
									w_data_n.section1_s = w_data_n.check2_s = w_data_n.check_s = "" ;
								}
								if ( z_n.equal_b ( cmd_s , "WORK" ) )
								{
									sw_data = sw_data_save ;
								}
							}
							// SW_NEXT moves to the next line triple.
							if ( step <= SW_NEXT )
							{
								program_cnt += 3 ;
							}
							if ( step <= SW_COPY_END )
							{
								// When the line reached is the end of the innermost COPY block,
								// reading returns to the line after its COPY command and both
								// stacks are popped. The step stays SW_COPY_END so that copies
								// ending at the same index unwind together.
								if ( z_n.count ( copy_end_a ) > 0 && ( int ) z_n.get_n ( copy_end_a , z_n.count ( copy_end_a ) - 1 ) <= program_cnt )
								{
									program_cnt = ( int ) z_n.get_n ( copy_save_a , z_n.count ( copy_save_a ) - 1 ) ;
									z_n.remove_v ( copy_end_a , z_n.count ( copy_end_a ) - 1 ) ;
									z_n.remove_v ( copy_save_a , z_n.count ( copy_save_a ) - 1 ) ;
									step = SW_COPY_END ;
								}
								else
								{
									step = SW_PROGRAM ;
								}
							}
							else
								if ( step <= SW_REPEAT_NEXT )
								{
									// A loop turn adds one to the counter and jumps back to the
									// line after the loop header.
									repeat_cnt ++ ;
									program_cnt = repeat_start ;
									step = SW_PROGRAM ;
								}
								else
									if ( step <= SW_REPEAT0_NEXT )
									{
										repeat0_cnt ++ ;
										program_cnt = repeat0_start ;
										step = SW_PROGRAM ;
									}
									else
										if ( step <= SW_REPEAT2_NEXT )
										{
											repeat2_cnt ++ ;
											program_cnt = repeat2_start ;
											step = SW_PROGRAM ;
										}
										else
											if ( step <= SW_EOF )
											{
												// At the end of the text, open loops still finish
												// their turns, tested in the order REPEAT2, REPEAT,
												// REPEAT0. The run succeeds only when none is left.
												if ( repeat2_cnt < repeat2_max )
												{
													step = SW_REPEAT2_NEXT ;
												}
												else
													if ( repeat_cnt < repeat_max )
													{
														step = SW_REPEAT_NEXT ;
													}
													else
														if ( repeat0_cnt < repeat0_max )
														{
															step = SW_REPEAT0_NEXT ;
														}
														else
														{
															return true ;
														}
											}
						}
					}
		}
		// The step codes that carry no message of their own get their text here from the part of
		// sx that failed.
		if ( SW_BAD_NAME == step )
		{
			z_n.err_s = "bad name \"" + w_s_n.s + "\"" ;
		}
		else
			if ( SW_BAD_TYPE1 == step )
			{
				z_n.err_s = "bad type1 \"" + z_n.trim_s ( sx [ 2 ] ) + "\"" ;
			}
			else
				if ( SW_BAD_TYPE2 == step )
				{
					z_n.err_s = "bad type2 \"" + z_n.trim_s ( sx [ 3 ] ) + "\"" ;
				}
				else
					if ( SW_BAD_MARK == step )
					{
						z_n.err_s = "bad mark \"" + z_n.get_c ( sx [ 0 ] , x ) + "\"" ;
					}
					else
						if ( SW_BAD_FILLER == step )
						{
							z_n.err_s = "not numeric or < 1 filler \"" + z_n.trim_s ( sx [ 1 ] ) + "\"" ;
						}
		// Every failure adds the line location to err2_s: the program name found by the sequence
		// number, with 0 read as 9, which is the sequence column of fetched COPY lines. Then seq_s
		// passed through pad_start_s with width 6 and '0', so "42" shows as [000042], and then the
		// line text.
		if ( step >= SW_ABORT )
		{
			if ( z_n.equal_b ( sequence_s , "" ) )
				z_n.err2_s = "" ;
			else
			{
				x = z_n.to_int ( sequence_s ) ;
				if ( x == 0 )
					x = 9 ;
				z_n.err2_s = ( z_n.count ( z_n.program_name_a ) <= x ? "" : ( String ) z_n.get_n ( z_n.program_name_a , x ) ) + " [" + z_n.pad_start_s ( seq_s , 6 , '0' ) + "] " + z_n.prog_s_n.s ;
			}
			z_n.err3_s = "" ;
			// The abort is also recorded in z_mt_n.sw_err before the method returns false.
			z_mt_n.sw_err = z_n.SW_ABORT ;
			return false ;
		}
		return false ;
	}
}
