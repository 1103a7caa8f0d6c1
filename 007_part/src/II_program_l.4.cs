/*
 * Turns the lines of the current screen program into field, form and SQL definitions, and then
 * lays out the screen. fetch_b reads RuntimeNode.program_a three entries at a time (program
 * number, sequence, text). It fills loop counters and permission placeholders into each line,
 * evaluates any leading conditions, and dispatches the command word. DATA, SET and WORK lines
 * continue into a field-definition parser. One integer state drives the loop: each block runs when
 * state is at or below its step, so a lower state also runs the later blocks of the same branch in
 * one pass. When the lines run out, it places SET fields, expands FORM lines into text and field
 * positions, sizes scrolling and input buffers, and draws the header or the password prompt.
 */
using System.Windows.Forms;

public partial class ii_program_l
{
	/// <summary>
	/// Returns true when parsing ends normally, including the early exits for a TIME main program,
	/// an incomplete program list, the password prompt and begin2_v. Returns false when form_data_b
	/// fails or any error state is reached; in that case err_s, err2_s and sw_err describe the
	/// failure.
	/// </summary>
	public bool fetch_b()
	{
		// The step numbers are ordered so the `stepX >= state` tests chain. Entering at stepNext,
		// for example, advances program_cnt and then runs the copy-return check in the same pass.
		// Every value from stepError upward ends the loop; the five after stepError only pick a
		// more specific error message.
		const int stepFetch = 1 , stepParse = 2 , stepCondition = 3 , stepTrue = 4 , stepFalse = 5 , stepCommand = 6 , stepBadCommand = 7 , stepData = 8
		, stepDataMark = 9 , stepDataBrace = 10 , stepSection1Begin = 11 , stepSection1 = 12 , stepDataTail = 13 , stepNext = 14 , stepCopyReturn = 15 , stepRepeat = 16
		, stepRepeat0 = 17 , stepRepeat2 = 18 , stepEnd = 19 , stepBegin2 = 20 , stepError = 21 , stepBadName = 22 , stepBadType1 = 23 , stepBadType2 = 24
		, stepBadMark = 25 , stepBadFiller = 26;

		string dotName = "";
		ValueHolder dataType = new ValueHolder();
		int pipeState = 0;
		char[] signChars;
		string programNoText , text;
		int idx , jdx , closePos , bracePos , section1Start; string keyMark , inputMark , label;int dataIdx , setIdx , fromPos , tabPos , labelLength , setColumn , setLine , checkStarted , check2Started , titleStarted , messageStarted , state;bool found;ValueHolder holder;int nameStarted , col , clearMark;
		ValueHolder aliasFlag1 , aliasFlag2 , aliasFlag3 , aliasFlag4 , tableHolder , tableName , tableType , edited;
		bool firstData;int indent , formColumn , fieldWidth;string formLine;ii_data_l formItem;int signWidth;

		signChars = "+-".ToCharArray(0,2);programNoText = "";text = "";idx = 0;jdx = 0;RuntimeNode.prog_save_s = "";sw_data = NonMode;sw_comment = 0;sw_comment2 = 0;column = 0;line = begin_line;name_start = 0;name2_start = 0;repeat_start = 0;repeat_max = 0;repeat_cnt = 0;repeat2_start = 0;repeat2_max = 0;repeat2_cnt = 0;repeat0_start = 0;repeat0_max = 0;repeat0_cnt = 0;program_cnt = 0;set_input_start = 0;keyboard_start_cnt = keyboard_cnt = -1;now_cnt = 0;sw_program_next = 0;data_key_cnt = data_input_end_cnt = set_input_end_cnt = -1;set_input_start = 0;click_set_top = -1;click_set_bottom = -1;click_data_top = -1;click_data_bottom = -1;sw_x_scroll = 0;line_start = 4;line_occurs = 0;line_offset = 1;column_max = 0;column_occurs = 0;form_column_offset = 0;column_offset = 0;scroll_cnt_start = 0;scroll_x_line_top = RuntimeNode.max_value();scroll_y_line_top = RuntimeNode.max_value();sw_y_scroll = record_max = 0;record_start_cnt = record_cnt = 1;sw_set_input_b = false;sw_set_key_input_b = false;page_now = page_max = 0;line_now = 1;line_max = form_y_max = RuntimeNode.Y_MAX;column_max = form_x_max = form_right_max = scroll_cnt_max = RuntimeNode.X_MAX;program_s = "";w_data_dummy_s_n.s = "";
		WmiText = "";code39_s = "";digit11_s = "";JanText = "";full_size_s = "";page_s = "";RuntimeNode.sw_program = -1;
		closePos = 0 ;bracePos = 0 ;section1Start = 0 ;keyMark = "" ;inputMark = "" ;label = "" ;
		dataIdx = 0 ;fromPos = 0 ;tabPos = 0 ;setColumn = 1 ;setLine = 4 ;checkStarted = 0 ;check2Started = 0 ;titleStarted = 0 ;messageStarted = 0 ;
		sw_resize_b = false;sw_form = 0;sw_caret_keep = 0;
		form_occurs_start = -1;data_start = 1;

		// Menu ('M') and time-job ('T') runs start as program 1 with program_s "NOT", so their
		// lines are processed without a PROGRAM= line. Other runs start at 0 with program_s empty,
		// so most commands are skipped until a PROGRAM= line is accepted.
		set_start = 0;if (RuntimeNode.equal_b(DatabaseHostNode.program_c,'M','T')) {program_no = 1;program_s = "NOT";} else program_no = 0;

		/***** set system data *****/
		if ('T' == DatabaseHostNode.program_c) //TIME-JOB
		{
			// A time job takes its permissions and part from the menu, and sends '=' lines to the
			// BEGIN entry of EtcList from the first line on.
			job_permission_default_s = job_permission_s = sql_permission_s = RuntimeNode.menu_permission_s;
			job_part_s = RuntimeNode.part_s;
			sw_data = EtcMode;section_data_n = w_data_n = (ii_data_l)RuntimeNode.get_n(EtcList,BEGIN);
			program_s = "NOT";
		}

		/***** main loop *****/
		state = 0;
		// Each pass handles one state. continue re-enters with a new state; break leaves the loop
		// and reaches the error reporting after it.
		while (true)
		{
			if (stepFetch >= state)
			{
				// pipeState tracks '|' chains within one line. 0 means plain, 1 means a false
				// condition was followed by '|', 2 means a true one was. It is cleared for every
				// new line.
				pipeState = 0;
				// Parsing ends once program_cnt reaches program_a_max and no COPY body is still
				// open. A pending join is first closed by join_after_v, and the line texts are
				// cleared so later error text names no line.
				if (RuntimeNode.count(copy_end_a) == 0 && program_cnt >= RuntimeNode.program_a_max) {if (!RuntimeNode.equal_b(join_cmd_s , "")) join_after_v();RuntimeNode.prog_s_n.s = seq_s = programNoText = "";state = stepEnd;continue;}
				// Past the stored entries but still inside a COPY, the line counts as consumed, so
				// the copy-return check can pop back to the caller.
				if (!(program_cnt < RuntimeNode.count(RuntimeNode.program_a))) {state = stepNext;continue;}
				// Each line takes three consecutive entries: program number text, sequence, and
				// the text itself. The trimmed text becomes prog_s_n, and prog_n.i is reset to 0 a
				// few statements later.
				programNoText = (string) RuntimeNode.get_n(RuntimeNode.program_a , program_cnt);seq_s = RuntimeNode.trim_s((string) RuntimeNode.get_n(RuntimeNode.program_a , program_cnt + 1));RuntimeNode.prog_s_n.s = RuntimeNode.trim_s((string) RuntimeNode.get_n(RuntimeNode.program_a , program_cnt + 2));
				// $$, $- and $+ become the REPEAT0 counter, or its value minus or plus one, while
				// REPEAT0 is running; otherwise they take the REPEAT2 counter when that is
				// nonzero. With both counters at zero the placeholders stay as written.
				if (0 != repeat0_cnt) RuntimeNode.prog_s_n.s = RuntimeNode.replace_s(RuntimeNode.replace_s(RuntimeNode.replace_s(RuntimeNode.prog_s_n.s, "$$" , repeat0_cnt.ToString()) , "$-" , (repeat0_cnt - 1).ToString()) , "$+" , (repeat0_cnt + 1).ToString()); else if (0 != repeat2_cnt) RuntimeNode.prog_s_n.s = RuntimeNode.replace_s( RuntimeNode.replace_s( RuntimeNode.replace_s(RuntimeNode.prog_s_n.s , "$$" , repeat2_cnt.ToString()) , "$-" , (repeat2_cnt-1).ToString()) , "$+" , (repeat2_cnt+1).ToString());
				// ##, #- and #+ work the same way with the REPEAT counter. With repeat_cnt 3,
				// "A##,B#-,C#+" becomes "A3,B2,C4".
				if (0 != repeat_cnt) RuntimeNode.prog_s_n.s= RuntimeNode.replace_s(RuntimeNode.replace_s(RuntimeNode.replace_s(RuntimeNode.prog_s_n.s, "##", repeat_cnt.ToString()),"#-",(repeat_cnt-1).ToString()),"#+",(repeat_cnt+1).ToString());
				// ~~ becomes menu_permission_s, ~+ the permission followed by part_s, and ~-
				// part_s alone.
				RuntimeNode.prog_s_n.s = RuntimeNode.replace_s(RuntimeNode.prog_s_n.s,"~~",RuntimeNode.menu_permission_s);RuntimeNode.prog_s_n.s = RuntimeNode.replace_s(RuntimeNode.prog_s_n.s,"~+",RuntimeNode.menu_permission_s + RuntimeNode.part_s);RuntimeNode.prog_s_n.s = RuntimeNode.replace_s(RuntimeNode.prog_s_n.s,"~-",RuntimeNode.part_s);RuntimeNode.prog_n.i = 0;
			}
			if (stepParse >= state)
			{
				// Lines starting with '*' are skipped. COMMENT_BEGIN and COMMENT2_BEGIN set their
				// flags; COMMENT_END clears both and COMMENT2_END clears only the second. stepTrue
				// returns here, so a marker placed behind a true condition also takes effect.
				if (RuntimeNode.prog_left_b("*")) {state = stepNext;continue;}if (RuntimeNode.prog_left_b("COMMENT_BEGIN")){sw_comment = 1;state = stepNext;continue;}if (RuntimeNode.prog_left_b("COMMENT2_BEGIN")){sw_comment2 = 1;state = stepNext;continue;}if (RuntimeNode.prog_left_b("COMMENT_END")){sw_comment = 0;sw_comment2 = 0;state = stepNext;continue;}if (RuntimeNode.prog_left_b("COMMENT2_END")){sw_comment2 = 0;state = stepNext;continue;}
				// Inside a comment the line still goes through condition parsing, so conditional
				// comment markers can act. It never reaches a command: when no condition applies,
				// the chain below sends it to stepNext.
				if(1 == sw_comment || 1 == sw_comment2){state = stepCondition;continue;}
				// A line starting with '=' continues the current section. Its remainder plus a new
				// line is appended to section2_s of section_data_n, which START, BEGIN, SQL= and
				// similar commands select. Outside a PROGRAM the line is ignored; with no section
				// chosen yet it is an error.
				if(RuntimeNode.prog_left_b("=")){
					if(RuntimeNode.equal_b(program_s ,"")){state = stepNext;continue;}
					if(NonMode == sw_data){RuntimeNode.err_s = "not after (DATA=,SET=,SQL=,START,STOP_BEFORE,STOP_AFTER,BEGIN_END,END)";state = stepError;break;}
					section_data_n.section2_s = section_data_n.section2_s + RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i) + RuntimeNode.new_line_s();
					// Under BEGIN_END the same text is also appended to the END entry, so one
					// block fills both.
					if(SW_BEGIN_END == sw_data){((ii_data_l) RuntimeNode.get_n(EtcList , END)).section2_s = ((ii_data_l) RuntimeNode.get_n(EtcList , END)).section2_s + RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i) + RuntimeNode.new_line_s();}state = stepNext;continue;
				}
			}
			if (stepCondition >= state)
			{
				// %NAME+ and %NAME- test a switch in sw_a. A stored "-" stays "-", while any other
				// value or an unknown name counts as "+". The condition is true when the written
				// sign matches: after MINUS=%X, "%X-" is true and "%X+" is false.
				if(RuntimeNode.prog_left_b("%")){
					// It is an error when no sign follows, or when the sign sits at the current
					// position so the name is empty.
					idx = RuntimeNode.index_any(RuntimeNode.prog_s_n.s , signChars , RuntimeNode.prog_n.i);if(RuntimeNode.equal_b(idx , -1 , RuntimeNode.prog_n.i)){state = stepError;break;}
					text = RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i , idx - RuntimeNode.prog_n.i);if(DatabaseHostNode.get_name_b(RuntimeNode.sw_a , text)){text = DatabaseHostNode.get_name_data_n.data_s;if(!RuntimeNode.equal_b(text ,"-")){text = "+";}}else{text = "+";}
					// Moving past the sign lets the next condition or the command follow directly.
					RuntimeNode.prog_n.i = idx + 1;if(RuntimeNode.get_c(RuntimeNode.prog_s_n.s , idx) == RuntimeNode.get_c(text , 0)){state = stepTrue;}else{state = stepFalse;}
				}else{
					// A leading run of digits is tested against the REPEAT counter, which
					// to_string_s renders at the same width. A sw_check_b result of 2 means true
					// and 1 means false. Any other result means the digits are not a condition,
					// and the tests below continue.
					idx = RuntimeNode.prog_n.i;while(RuntimeNode.length(RuntimeNode.prog_s_n.s) > idx && '0' <= RuntimeNode.get_c(RuntimeNode.prog_s_n.s , idx) && !('9' < RuntimeNode.get_c(RuntimeNode.prog_s_n.s ,idx))){idx ++; }
					if(idx != RuntimeNode.prog_n.i){if(2 == (idx = sw_check_b(idx - RuntimeNode.prog_n.i , RuntimeNode.to_string_s(repeat_cnt , idx - RuntimeNode.prog_n.i) ?? "" , ""))){state = stepTrue;continue;}if(1 == idx){state = stepFalse;continue;}}
					// $ followed by digits is tested the same way, against the REPEAT0 counter
					// when that is nonzero and otherwise against the REPEAT2 counter.
					if(RuntimeNode.prog_left_b("$")){
						idx = RuntimeNode.prog_n.i;while(RuntimeNode.length(RuntimeNode.prog_s_n.s) > idx && '0' <= RuntimeNode.get_c(RuntimeNode.prog_s_n.s , idx) && !('9' < RuntimeNode.get_c(RuntimeNode.prog_s_n.s , idx))){idx ++; }
						if(idx != RuntimeNode.prog_n.i){
							if(0 != repeat0_cnt){if(2 == (idx = sw_check_b(idx - RuntimeNode.prog_n.i , RuntimeNode.to_string_s(repeat0_cnt , idx - RuntimeNode.prog_n.i) ?? "" , ""))){state = stepTrue;continue;}}
							else if(2 == (idx = sw_check_b(idx - RuntimeNode.prog_n.i , RuntimeNode.to_string_s(repeat2_cnt , idx - RuntimeNode.prog_n.i) ?? "" , ""))){state = stepTrue;continue;}
							if(1 == idx){state = stepFalse;continue;}
						}
					}
					// The remaining tests run in fixed order, each with its own sw_check_b code: 1
					// for os_c/db_c, 2 for language, 4 for test_s, 10 and 11 for the menu kind,
					// and 3, 5 and 6 for program_s. The first test returning 1 or 2 decides. If
					// none applies, the line is treated as a command, unless it is commented or a
					// '|' followed a false term; those lines are skipped.
					if(2 == (idx = sw_check_b(1 , "" + RuntimeNode.os_c , "" + RuntimeNode.db_c))){state = stepTrue;}
					else if(1 == idx){state = stepFalse;}
					else if(2 == (idx = sw_check_b(2 , RuntimeNode.lang_s , ""))){state = stepTrue;}
					else if(1 == idx){state = stepFalse;}
					else if(2 == (idx = sw_check_b(3 , program_s , ""))){state = stepTrue;}
					else if(1 == idx){state = stepFalse;}
					else if(2 == (idx = sw_check_b(4 , RuntimeNode.test_s , ""))){state = stepTrue;}
					else if(1 == idx){state = stepFalse;}
					else if(2 == (idx = sw_check_b(5 , program_s , ""))){state = stepTrue;}
					else if(1 == idx){state = stepFalse;}
					else if(2 == (idx = sw_check_b(6 , program_s , ""))){state = stepTrue;}
					else if(1 == idx){state = stepFalse;}
					else if(2 == (idx = sw_check_b(10 , "MENU_"+RuntimeNode.menu_kind_s , ""))){state = stepTrue;}
					else if(1 == idx){state = stepFalse;}
					else if(2 == (idx = sw_check_b(11 , "MENU_"+RuntimeNode.menu_kind_s , ""))){state = stepTrue;}
					else if(1 == idx){state = stepFalse;}
					else if(1 == sw_comment || 1 == sw_comment2 || 1 == pipeState){state = stepNext;}
					else state = stepCommand;
				}
			}
			else if (stepTrue >= state)
			{
				// After a true condition, a '|' sets pipeState to 2 so later terms of the OR chain
				// cannot reject the line. Spaces are then skipped, and parsing resumes for the
				// next condition or the command.
				if(RuntimeNode.prog_left_b("|")){pipeState = 2;}else{pipeState = 0;}for(;RuntimeNode.prog_n.i < RuntimeNode.length(RuntimeNode.prog_s_n.s);RuntimeNode.prog_n.i ++){if(' ' != RuntimeNode.get_c(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i)){break;}}state = stepParse;
			}
			else if (stepFalse >= state)
			{
				// A false term followed by '|' sets pipeState to 1, or leaves it at 2 if an
				// earlier term was true, and parsing goes on. A false term without '|' still lets
				// the line through if pipeState is 2; otherwise the line is skipped. So "A B cmd"
				// needs both A and B, and "A|B cmd" needs either.
				if(RuntimeNode.prog_left_b("|")){if(0 == pipeState){pipeState = 1;}for(;RuntimeNode.prog_n.i < RuntimeNode.length(RuntimeNode.prog_s_n.s);RuntimeNode.prog_n.i ++){if(' ' != RuntimeNode.get_c(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i)){break;}}state = stepParse; }else if(2 == pipeState){pipeState = 0;state = stepParse;}else state = stepNext;
			}
			else
			{
				if (stepCommand >= state)
				{
					// In a MENU main program these keywords choose which ii_data_l later '=' lines
					// fill: START from data_a, the others from EtcList. BEGIN_END and STOP_AFTER
					// are tried before BEGIN and STOP, the shorter words they start with.
					// BEGIN_END also sets SW_BEGIN_END so its text is copied to END.
					if(RuntimeNode.equal_b(RuntimeNode.main_program_s , "MENU") && !RuntimeNode.equal_b(program_s ,"")){if(RuntimeNode.prog_left_b("START")){sw_data = SW_START;section_data_n = w_data_n = (ii_data_l)RuntimeNode.get_n(data_a,START);state = stepNext;continue;}if(RuntimeNode.prog_left_b("STOP_BEFORE")){sw_data = EtcMode;section_data_n = w_data_n = (ii_data_l)RuntimeNode.get_n(EtcList,STOP_BEFORE);state = stepNext;continue;}if(RuntimeNode.prog_left_b("STOP_AFTER") || RuntimeNode.prog_left_b("STOP")){sw_data = EtcMode;section_data_n = w_data_n = (ii_data_l)RuntimeNode.get_n(EtcList,STOP_AFTER);state = stepNext;continue;}if(RuntimeNode.prog_left_b("BEGIN_END")){sw_data = SW_BEGIN_END;section_data_n = w_data_n = (ii_data_l)RuntimeNode.get_n(EtcList,BEGIN);state = stepNext;continue;}if(RuntimeNode.prog_left_b("BEGIN")){sw_data = EtcMode;section_data_n = w_data_n = (ii_data_l)RuntimeNode.get_n(EtcList,BEGIN);state = stepNext;continue;}if(RuntimeNode.prog_left_b("END")){sw_data = EtcMode;section_data_n = w_data_n = (ii_data_l)RuntimeNode.get_n(EtcList,END);state = stepNext;continue;}if(RuntimeNode.prog_left_b("COLOR")){sw_data = EtcMode;section_data_n = w_data_n = (ii_data_l)RuntimeNode.get_n(EtcList,COLOR);state = stepNext;continue;}}
					// The command word is the text before '='. A line without '=' is ignored
					// outside a PROGRAM; inside one it goes to stepBadCommand, which still
					// tolerates an empty word.
					found = RuntimeNode.prog_word_b(WorkStringNode , "=");cmd_s = WorkStringNode.s;if (!found){if(RuntimeNode.equal_b(program_s , "")){state = stepNext;continue;}state = stepBadCommand;continue;}
					cmd_s = RuntimeNode.upper_s(cmd_s);
					// JOIN_KEY gathers comma-separated key text for a join opened by INNER=,
					// LEFT=, RIGHT= or FULL= (not COMMA=). It fails when the text lists more keys
					// than join_key_my_a holds from the join's index.
					if(RuntimeNode.equal_b(cmd_s ,"JOIN_KEY")){if(RuntimeNode.equal_b(program_s ,"")){state = stepNext;continue;}if(RuntimeNode.equal_b(join_cmd_s , "" , "COMMA")){RuntimeNode.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";state = stepError;break;}join_key_s += RuntimeNode.trim_s(RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i));SplitCells = RuntimeNode.split_sx(join_key_s , ',');if (RuntimeNode.count(SplitCells) > RuntimeNode.count(join_key_my_a)) {RuntimeNode.err_s = "over (index) (" + RuntimeNode.count(SplitCells) + ">" + RuntimeNode.count(join_key_my_a) + ")";state = stepError;break;} state = stepNext;continue;}
					// JOIN_ON and JOIN_WHERE lines collect into join_on_s, separated by new lines,
					// under the same rule as JOIN_KEY.
					if(RuntimeNode.equal_b(cmd_s ,"JOIN_ON" , "JOIN_WHERE")){if(RuntimeNode.equal_b(program_s ,"")){state = stepNext;continue;}if(RuntimeNode.equal_b(join_cmd_s , "" , "COMMA")){RuntimeNode.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";state = stepError;break;}join_on_s = join_on_s + (RuntimeNode.equal_b(join_on_s , "") ? "" : RuntimeNode.new_line_s()) + RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i);state = stepNext;continue;}
					// Any other command first closes a pending join through join_after_v. Join
					// clauses must therefore come before the next unrelated command.
					if(!RuntimeNode.equal_b(join_cmd_s , "")) join_after_v();
					// stepCommand means "not handled yet". A case in the first switch changes it,
					// and an unchanged state passes the word on to the second switch.
					state = stepCommand;
					switch (cmd_s)
					{
						case "COPY":
							// COPY splices the lines of a named block into the stream. The name
							// must be non-empty and is first looked up among the blocks declared
							// by NAME= and NAME2= in name_a.
							if(!(data_set_b(name_copy_s_n , 2))){state = stepError;break;}if(RuntimeNode.equal_b(name_copy_s_n.s , "")){RuntimeNode.err_s = "COPY is null";state = stepError;break;}
							if(- 1 == (idx = RuntimeNode.index(name_a , name_copy_s_n.s)))
							{
								if(RuntimeNode.starts_with_b(name_copy_s_n.s , "@")){
									// A name starting with '@' that is not yet loaded is read from
									// the ETC table. The rows are appended to program_a and their
									// start and end are kept in copy_etc_start_a and
									// copy_etc_end_a; name_a then registers the block like a
									// declared one.
									if(-1 == (idx = RuntimeNode.index(RuntimeNode.copy_etc_name_a , name_copy_s_n.s))){
										// The query selects a fixed '9', five characters of
										// SYSTEM_KEY2 from position 26, and SYSTEM_ETC, ordered by
										// the second column. These match program_a's number,
										// sequence and text layout. Single quotes in the name are
										// doubled inside the literal.
										if(0 != DatabaseHostNode.sql_n.sql_dbo_zzzz("SELECT '9'," + DatabaseHostNode.db_n.substr_s + "(SYSTEM_KEY2" + DatabaseHostNode.db_n.from_s + "26" + DatabaseHostNode.db_n.for_s + "5),SYSTEM_ETC FROM " + DatabaseHostNode.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_COPY' AND " + ('F' == RuntimeNode.db_c ? "" : "R") + "TRIM(" + DatabaseHostNode.db_n.substr_s + "(SYSTEM_KEY2" + DatabaseHostNode.db_n.from_s + "1" + DatabaseHostNode.db_n.for_s + "25))='" + RuntimeNode.replace_s(RuntimeNode.substring_s(name_copy_s_n.s , 1) , "'" , "''") + "' AND Z_CANCEL=' ' ORDER BY 2")){
											RuntimeNode.err_s = "bad (program) ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + RuntimeNode.substring_s(name_copy_s_n.s , 1) + ")";state = stepError;break;}
										if(0 == RuntimeNode.count(DatabaseHostNode.sql_n.sql_a)){RuntimeNode.err_s = "not found ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + RuntimeNode.substring_s(name_copy_s_n.s , 1) + ")";state = stepError;break;}
										RuntimeNode.add_v(RuntimeNode.copy_etc_name_a , name_copy_s_n.s);
										RuntimeNode.add_v(RuntimeNode.copy_etc_start_a , RuntimeNode.count(RuntimeNode.program_a));
										for(idx = 0;idx < RuntimeNode.count(DatabaseHostNode.sql_n.sql_a); idx ++){
											RuntimeNode.add_v(RuntimeNode.program_a , RuntimeNode.get_n(DatabaseHostNode.sql_n.sql_a , idx));
										}
										RuntimeNode.clear_v(DatabaseHostNode.sql_n.sql_a);
										RuntimeNode.add_v(RuntimeNode.copy_etc_end_a , RuntimeNode.count(RuntimeNode.program_a));
										idx = RuntimeNode.count(RuntimeNode.copy_etc_end_a) - 1;
									}
									RuntimeNode.add_v(name_a , RuntimeNode.get_n(RuntimeNode.copy_etc_name_a , idx));
									RuntimeNode.add_v(name_start_a , RuntimeNode.get_n(RuntimeNode.copy_etc_start_a , idx));
									RuntimeNode.add_v(name_end_a , RuntimeNode.get_n(RuntimeNode.copy_etc_end_a , idx));
									idx = RuntimeNode.count(name_end_a) - 1;
								} else {RuntimeNode.err_s = "not found (NAME? =" + name_copy_s_n.s + ")";state = stepError;break;}
							}
							// An empty block does nothing. Otherwise the line after COPY is pushed
							// on copy_save_a and the block end on copy_end_a, and fetching jumps
							// to the block start. stepCopyReturn pops both once program_cnt
							// reaches the end, which allows nested copies.
							if (!((int)RuntimeNode.get_n(name_end_a , idx) > (int)RuntimeNode.get_n(name_start_a , idx))){state = stepNext;break;}
							RuntimeNode.add_v(copy_save_a , program_cnt + 3);
							RuntimeNode.add_v(copy_end_a , (int)RuntimeNode.get_n(name_end_a , idx));
							program_cnt = (int)RuntimeNode.get_n(name_start_a , idx);
							state = stepFetch;
							break;
						// DICTIONARY passes its value to set_dictionary for table_a under the
						// current job permission; it is ignored outside a PROGRAM.
						case "DICTIONARY":if(RuntimeNode.equal_b(program_s , "")){state = stepNext;break;}if(!(data_set_b(WorkStringNode))){state = stepError;break;}if(!(0 == DatabaseHostNode.sql_n.set_dictionary(table_a , WorkStringNode.s , RuntimeNode.inp_out_s , job_permission_s))){state = stepError;break;}state = stepNext;break;
						case "FORM0":
						case "FORM":
						case "FORM1":
							if(RuntimeNode.equal_b(program_s ,"")){state = stepNext;break;}if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}
							// The first FORM0 line fixes form_occurs_start, the form line where
							// the repeated record part begins. FORM and FORM1 do not set it; the
							// layout later falls back to the first line that holds a field.
							if(RuntimeNode.equal_b(cmd_s , "FORM0") && -1 == form_occurs_start){form_occurs_start = RuntimeNode.count(form_a);}
							// sw_form = 1 allows one following FORM2 to extend this line.
							RuntimeNode.add_v(form_a , RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i));sw_form = 1;state = stepNext;break;
						case "FORM2":
							// FORM2 appends its text to the last form line and clears sw_form, so
							// at most one FORM2 follows each FORM, FORM0 or FORM1.
							if(RuntimeNode.equal_b(program_s ,"")){state = stepNext;break;}if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}if(1 != sw_form){RuntimeNode.err_s = "not after (FORM0=,FORM1=)";state = stepError;break;}RuntimeNode.set_v(form_a , RuntimeNode.count(form_a) - 1 , (string) RuntimeNode.get_n(form_a , RuntimeNode.count(form_a) - 1) + RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i));sw_form = 0;state = stepNext;break;
						case "LINE":
							// LINE= sets line_default, which later caps how many records a list
							// screen repeats.
							if(RuntimeNode.equal_b(program_s ,"")){state = stepNext;break;}if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}if(!(data_set_b(WorkStringNode , 2))){state = stepError;break;}line_default = RuntimeNode.to_int(WorkStringNode.s , '0' , 0 , 1);if(!RuntimeNode.return_b){state = stepError;break;}state = stepNext;break;
						// NAME= closes any open NAME2 block and NAME block at this line; the end
						// is exclusive, so the NAME line itself is outside the block. A block with
						// no lines is rejected. A non-empty new name, which must not exist yet,
						// opens a block at the next line; NAME= with no name only closes.
						case "NAME":if(0 != name2_start){if(name2_start == program_cnt){RuntimeNode.err_s = "program is null (NAME2=" + name2_name_n.s + ")";state = stepError;break;}RuntimeNode.add_v(name_a , name2_name_n.s);RuntimeNode.add_v(name_start_a , name2_start);RuntimeNode.add_v(name_end_a , program_cnt);name2_start = 0;}if(0 != name_start){if(name_start == program_cnt){RuntimeNode.err_s = "program is null (NAME=" + name_name_n.s + ")";state = stepError;break;}RuntimeNode.add_v(name_a , name_name_n.s);RuntimeNode.add_v(name_start_a , name_start);RuntimeNode.add_v(name_end_a , program_cnt);name_start = 0;}if(!(data_set_b(name_name_n , 1))){state = stepError;break;}if(-1 != RuntimeNode.index(name_a , name_name_n.s)){RuntimeNode.err_s = "same (NAME) (NAME?=" + name_name_n.s + ")";state = stepError;break;}if(!RuntimeNode.equal_b(name_name_n.s, "")) name_start = program_cnt + 3;state = stepNext;break;
						// NAME2 does the same for its own block only. It is ignored while a COPY
						// body runs, and its name may not equal the open NAME name.
						case "NAME2":if(RuntimeNode.count(copy_save_a) > 0){state = stepNext;break;}if(0 != name2_start){if(name2_start == program_cnt){RuntimeNode.err_s = "program is null (NAME2=" + name2_name_n.s + ")";state = stepError;break;}RuntimeNode.add_v(name_a , name2_name_n.s);RuntimeNode.add_v(name_start_a , name2_start);RuntimeNode.add_v(name_end_a , program_cnt);name2_start = 0;}if(!(data_set_b(name2_name_n , 1))){state = stepError;break;}if(-1 != RuntimeNode.index(name_a , name2_name_n.s) || !RuntimeNode.equal_b(name2_name_n.s , "") && RuntimeNode.equal_b(name_name_n.s , name2_name_n.s)){RuntimeNode.err_s = "find (same name) (NAME?=" + name2_name_n.s + ")";state = stepError;break;}if(!RuntimeNode.equal_b(name2_name_n.s, "")) name2_start = program_cnt + 3;state = stepNext;break;
						// JOB_PART is refused in menu and time-job files. check_part_b must accept
						// the value before job_part_s is replaced.
						case "JOB_PART":if(RuntimeNode.equal_b(program_s ,"")){state = stepNext;break;}if('M' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (i?_menu.txt)";state = stepError;break;}if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}if(!(data_set_b(WorkStringNode , 2))){state = stepError;break;}if(!(DatabaseHostNode.check_part_b(WorkStringNode.s , cmd_s + "="))){state = stepError;break;}job_part_s = WorkStringNode.s;state = stepNext;break;
						case "PERMISSION":
						case "JOB_PERMISSION":
							// PERMISSION and JOB_PERMISSION set the default, job and SQL
							// permissions together once check_permission_b accepts the value.
							if(RuntimeNode.equal_b(program_s ,"")){state = stepNext;break;}if('M' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (i?_menu.txt)";state = stepError;break;}if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}if(!(data_set_b(WorkStringNode , 2))){state = stepError;break;}if(!(DatabaseHostNode.check_permission_b(WorkStringNode.s , cmd_s + "="))){state = stepError;break;}job_permission_default_s = job_permission_s = sql_permission_s = WorkStringNode.s;state = stepNext;break;
						// FROM may appear once: keep_alias_a must still be empty, which also rules
						// out any earlier TABLE or join line. "alias,table" sets the main table
						// through set_table_b; a single value is accepted and changes nothing.
						case "FROM":if('M' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (i?_menu.txt)";state = stepError;break;}if('J' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (MENU)";state = stepError;break;}if(0 < RuntimeNode.count(keep_alias_a)){RuntimeNode.err_s = "only one (FROM)";state = stepError;break;}SplitCells = RuntimeNode.split_sx(RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i) , ',');if (1 < RuntimeNode.count(SplitCells)){table_alias_s = DatabaseHostNode.alias_s(RuntimeNode.trim_s(SplitCells[0]));table_s = RuntimeNode.trim_s(SplitCells[1]);if(!(set_table_b())){state = stepError;break;}}state = stepNext;break;
						// Each PROGRAM line counts one section. Sections are skipped until
						// program_no equals the number of entries in program_list_n.a, and the
						// next PROGRAM line ends parsing with sw_program_next set. With two
						// entries and program_no starting at 0, the first section is skipped, the
						// second is parsed, and the third stops. An accepted section resets
						// permissions and takes its kind: empty means menu_kind_s, and the kind
						// must be OUTPUT, INPUT or NOT. It then seeds the SQL switches and
						// optionally the main table.
						case "PROGRAM":if('M' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (i?_menu.txt)";state = stepError;break;}if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}if(program_no == RuntimeNode.count(DatabaseHostNode.program_list_n.a)){sw_program_next = 1;state = stepEnd;break;}program_no ++;if(program_no < RuntimeNode.count(DatabaseHostNode.program_list_n.a)){state = stepNext;break;}job_permission_default_s = job_permission_s = sql_permission_s = RuntimeNode.menu_permission_s;job_part_s = RuntimeNode.part_s;SplitCells = RuntimeNode.split_sx(RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i) , ',');program_s = RuntimeNode.upper_s(RuntimeNode.trim_s(SplitCells[0]));if (RuntimeNode.equal_b(program_s ,""))program_s = RuntimeNode.menu_kind_s;if (!RuntimeNode.equal_b(program_s , "OUTPUT" , "INPUT" , "NOT")){RuntimeNode.err_s = RuntimeNode.equal_err_s;state = stepError;break;}if (RuntimeNode.equal_b(program_s , "INPUT")){data_start = 0;}sw_data = EtcMode;section_data_n = w_data_n = (ii_data_l)RuntimeNode.get_n(EtcList,BEGIN);SelectText = RuntimeNode.inp_out_s;DatabaseHostNode.set_name_data_b(RuntimeNode.sw_a , "Z_CANCEL_SELECT" , RuntimeNode.equal_b(program_s , "OUTPUT") ? "-" : "+");DatabaseHostNode.set_name_data_b(RuntimeNode.sw_a , "Z_CANCEL_WHERE" , RuntimeNode.equal_b(program_s , "OUTPUT") ? "+" : "-");DatabaseHostNode.set_name_data_b(RuntimeNode.sw_a , "ZZZZZZ_SQL_SELECT" , "+");DatabaseHostNode.set_name_data_b(RuntimeNode.sw_a ,"ZZZZZZ_SQL_FROM" , "+");DatabaseHostNode.set_name_data_b(RuntimeNode.sw_a , "ZZZZZZ_SQL_LEFT" , "+");DatabaseHostNode.set_name_data_b(RuntimeNode.sw_a , "ZZZZZZ_SQL_WHERE" , "+");DatabaseHostNode.set_name_data_b(RuntimeNode.sw_a , "ZZZZZZ_SQL_GROUP" , "+");DatabaseHostNode.set_name_data_b(RuntimeNode.sw_a , "ZZZZZZ_SQL_HAVING" , "+");DatabaseHostNode.set_name_data_b(RuntimeNode.sw_a ,"ZZZZZZ_SQL_ORDER" , "+");if (2 < RuntimeNode.count(SplitCells)){table_alias_s = DatabaseHostNode.alias_s(RuntimeNode.trim_s(SplitCells[1]));table_s = RuntimeNode.trim_s(SplitCells[2]);if(!(set_table_b())){state = stepError;break;}}state = stepNext;break;
						// A REPEAT line both closes and opens a loop. If the REPEAT2 loop or this
						// loop still has iterations, control jumps back to that loop's start.
						// Otherwise both are cleared and the line's own operands are read; a loop
						// opens when IndexNode.i >= Index2Node.i. For 3 and 1 the body runs with
						// counter 1, 2 and 3.
						case "REPEAT":if(repeat2_cnt < repeat2_max){state = stepRepeat2;break;}repeat2_cnt = repeat2_max = repeat2_start = 0;if(repeat_cnt < repeat_max){state = stepRepeat;break;}repeat_cnt = repeat_max = repeat_start = 0;if(!(repeat_set_b(IndexNode , Index2Node))){state = stepError;break;}if (!(IndexNode.i < Index2Node.i)){repeat_max = IndexNode.i;repeat_cnt = Index2Node.i;repeat_start = program_cnt + 3;}state = stepNext;break;
						// REPEAT0 is the outermost level: it first finishes or clears REPEAT2 and
						// REPEAT before deciding on its own loop.
						case "REPEAT0":if(repeat2_cnt < repeat2_max){state = stepRepeat2;break;}repeat2_cnt = repeat2_max = repeat2_start = 0;if(repeat_cnt < repeat_max){state = stepRepeat;break;}repeat_cnt = repeat_max = repeat_start = 0;if(repeat0_cnt < repeat0_max){state = stepRepeat0;break;}repeat0_cnt = repeat0_max = repeat0_start = 0;if(!(repeat_set_b(IndexNode , Index2Node))){state = stepError;break;}if (!(IndexNode.i < Index2Node.i)){repeat0_max = IndexNode.i;repeat0_cnt = Index2Node.i;repeat0_start = program_cnt + 3;}state = stepNext;break;
						// REPEAT2 is the innermost level and checks only its own loop.
						case "REPEAT2":if(repeat2_cnt < repeat2_max){state = stepRepeat2;break;}repeat2_cnt = repeat2_max = repeat2_start = 0;if(!(repeat_set_b(IndexNode , Index2Node))){state = stepError;break;}if (!(IndexNode.i < Index2Node.i)){repeat2_max = IndexNode.i;repeat2_cnt = Index2Node.i;repeat2_start = program_cnt + 3;}state = stepNext;break;
						case "FULL":
						case "FULL2":
						case "LEFT":
						case "LEFT2":
						case "RIGHT":
						case "RIGHT2":
						case "INNER2":
						case "INNER":
						case "COMMA":
						case "TABLE":
							if(RuntimeNode.equal_b(program_s ,"")){state = stepNext;break;}
							// TABLE only registers an extra table. The join words also record
							// themselves in join_cmd_s and need a main table alias from PROGRAM=
							// or FROM=. The operands are alias,table[,other alias[,index]].
							if(!RuntimeNode.equal_b(cmd_s , "TABLE")){
								join_cmd_s = cmd_s;
								if(RuntimeNode.equal_b(table_alias_s , "")){RuntimeNode.err_s = "not after(PROGRAM=...TABLE)";state = stepError;break;}
							}
							SplitCells = RuntimeNode.split_sx(RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i) , ',');
							if(2 > RuntimeNode.count(SplitCells)){RuntimeNode.err_s = "not found (,)";state = stepError;break;}
							WorkStringNode.s = DatabaseHostNode.alias_s(RuntimeNode.trim_s(SplitCells[0]));
							// Aliases starting with S are rejected, and keep_alias_a lets each
							// alias be used only once per run.
							if(RuntimeNode.starts_with_b(WorkStringNode.s , "S")){RuntimeNode.err_s = "bad (alias name S..) (" + WorkStringNode.s + ") ";state = stepError;break;}
							for(idx = 0;idx < RuntimeNode.count(keep_alias_a);idx ++){if(RuntimeNode.equal_b(WorkStringNode.s , (string) RuntimeNode.get_n(keep_alias_a , idx))){RuntimeNode.err_s = "find (same alias name) \"&" + WorkStringNode.s + "\"";state = stepError;break;}}
							if(stepError == state){break;}
							RuntimeNode.add_v(keep_alias_a , WorkStringNode.s);
							RuntimeNode.add_v(keep_table_a , RuntimeNode.trim_s(SplitCells[1]));
							if(0 != DatabaseHostNode.sql_n.set_table(table_a , "&" + WorkStringNode.s , DatabaseHostNode.edit_s(RuntimeNode.trim_s(SplitCells[1])) , RuntimeNode.inp_out_s , 0)){state = stepError;break;}
							// For a join, the other side defaults to the first alias in
							// join_alias_my_a. An alias given explicitly must already be listed
							// there, and the just-added alias counts.
							if(!RuntimeNode.equal_b(join_cmd_s , "")){
								for(idx = 0;idx < RuntimeNode.count(join_alias_my_a);idx ++){if(RuntimeNode.equal_b(WorkStringNode.s , (string) RuntimeNode.get_n(join_alias_my_a , idx))){RuntimeNode.err_s = "find (same alias name) \"&" + WorkStringNode.s + "\"";state = stepError;break;}}
								RuntimeNode.add_v(join_alias_my_a , WorkStringNode.s);
								join_table_s = RuntimeNode.trim_s(SplitCells[1]);
								WorkStringNode.s = 2 < RuntimeNode.count(SplitCells) ? DatabaseHostNode.alias_s(RuntimeNode.trim_s(SplitCells[2])) : "";
								if(RuntimeNode.equal_b(WorkStringNode.s , "")){WorkStringNode.s = (string) RuntimeNode.get_n(join_alias_my_a , 0);}
								else{
									for(idx = 0;idx < RuntimeNode.count(join_alias_my_a);idx ++){if(RuntimeNode.equal_b(WorkStringNode.s , (string) RuntimeNode.get_n(join_alias_my_a , idx))){break;}}
									if(idx == RuntimeNode.count(join_alias_my_a)){RuntimeNode.err_s = "not found (alias name) (&" + WorkStringNode.s + ") ";state = stepError;break;}
								}
								if(stepError == state){break;}
								RuntimeNode.add_v(join_alias_other_a , WorkStringNode.s);
								// The index operand defaults to 0, and '*' or a COMMA join takes
								// no key. Otherwise it must be a number from 0 to 9. Every triple
								// in index_a whose first entry equals it adds its third entry as a
								// key column on both sides.
								WorkStringNode.s = 3 < RuntimeNode.count(SplitCells) ? RuntimeNode.trim_s(SplitCells[3]) : "0";
								if(!RuntimeNode.equal_b(WorkStringNode.s , "*") && !RuntimeNode.equal_b(join_cmd_s , "COMMA")){
									if(RuntimeNode.equal_b(WorkStringNode.s , "")){WorkStringNode.s = "0";}
									idx = RuntimeNode.to_int(WorkStringNode.s , '+' , 0 , 0);
									if(!RuntimeNode.return_b){RuntimeNode.err_s = "bad (index not plus) index(" + WorkStringNode.s + ")";state = stepError;break;}
									if(9 < idx){RuntimeNode.err_s = "over (index) (" + WorkStringNode.s + ">9)";state = stepError;break;}
									for(idx = 0;idx < RuntimeNode.count(DatabaseHostNode.sql_n.index_a);idx += 3){
										if(RuntimeNode.equal_b(WorkStringNode.s , (string) RuntimeNode.get_n(DatabaseHostNode.sql_n.index_a , idx))){
											RuntimeNode.add_v(join_key_my_a , RuntimeNode.get_n(DatabaseHostNode.sql_n.index_a , idx + 2));
											RuntimeNode.add_v(join_key_othor_a , RuntimeNode.get_n(DatabaseHostNode.sql_n.index_a , idx + 2));
										}
									}
									// The join fails only when join_key_my_a holds no key at all
									// after the scan.
									if(0 == RuntimeNode.count(join_key_my_a)){RuntimeNode.err_s = "not found (index) (" + WorkStringNode.s + ")";state = stepError;break;}
								}
							}
							state = stepNext;break;
						// MINUS=%NAME and PLUS=%NAME store "-" or "+" for NAME in sw_a, the
						// switches that %NAME conditions read. After spaces are cut, the value
						// must be '%' plus at least one character.
						case "MINUS":if(!(data_set_b(WorkStringNode , 2))){state = stepError;break;}DatabaseHostNode.space_cut_v(WorkStringNode);if (2 > RuntimeNode.length(WorkStringNode.s) || '%' != RuntimeNode.get_c(WorkStringNode.s , 0)){state = stepError;break;}DatabaseHostNode.set_name_data_b(RuntimeNode.sw_a , RuntimeNode.substring_s(WorkStringNode.s , 1) , "-");state = stepNext;break;
						case "PLUS":if(!(data_set_b(WorkStringNode , 2))){state = stepError;break;}DatabaseHostNode.space_cut_v(WorkStringNode);if (2 > RuntimeNode.length(WorkStringNode.s) || '%' != RuntimeNode.get_c(WorkStringNode.s , 0)){state = stepError;break;}DatabaseHostNode.set_name_data_b(RuntimeNode.sw_a , RuntimeNode.substring_s(WorkStringNode.s , 1) , "+");state = stepNext;break;
					}
					if(stepError <= state){break;}
					if(stepCommand != state){continue;}
					// The commands below only act inside an accepted PROGRAM section; before one,
					// a word that reaches here is dropped.
					if(RuntimeNode.equal_b(program_s ,"")){state = stepNext;continue;}
					switch (cmd_s)
					{
						// WORK defines a scratch field in work_a without replacing section_data_n.
						// sw_data is saved here and restored when the definition ends, so later
						// CHECK, INPUT and similar lines still go to the current DATA or SET item.
						case "WORK":sw_data_save = sw_data;sw_data = SW_WORK;w_data_n = new ii_data_l(RuntimeNode);RuntimeNode.add_v(work_a , w_data_n);state = stepData;break;
						case "CHECK":
						case "CHECK1":
							// CHECK and CHECK1 lines join into check_s of the current item and
							// clear check2_s. The first line after checkStarted is reset starts
							// from empty. For an OUTPUT program only SET items keep the text.
							if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}if(!RuntimeNode.equal_b(sw_data , SW_DATA , SW_SET , SW_WORK)){RuntimeNode.err_s = "not after (DATA=,SET=)";state = stepError;break;}if (0 == checkStarted){checkStarted = 1;section_data_n.check_s = "";}if (!RuntimeNode.equal_b(program_s , "OUTPUT") || SW_SET == sw_data){section_data_n.check_s = section_data_n.check_s + RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i);section_data_n.check2_s = "";}state = stepNext;break;
						// CHECK2 builds check2_s and clears check_s. Once check2_s starts with
						// SELECT, each further line joins with a new line; otherwise with a space,
						// or with nothing when check2_s is empty or the new part starts with a
						// comma. "A" then ",B" gives "A,B".
						case "CHECK2":if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}if(!RuntimeNode.equal_b(sw_data , SW_DATA , SW_SET , SW_WORK)){RuntimeNode.err_s = "not after (DATA=,SET=)";state = stepError;break;}if (0 == check2Started){check2Started = 1;section_data_n.check2_s = "";}if (!RuntimeNode.equal_b(program_s , "OUTPUT") || SW_SET == sw_data){section_data_n.check2_s = section_data_n.check2_s + (RuntimeNode.starts_with_b(RuntimeNode.upper_s(section_data_n.check2_s) , "SELECT ") ? RuntimeNode.new_line_s() : (RuntimeNode.starts_with_b(RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i) , ",") || RuntimeNode.equal_b(section_data_n.check2_s , "")) ? "" : " ") + RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i);section_data_n.check_s = "";}state = stepNext;break;
						case "CLICK":if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}if(!RuntimeNode.equal_b(sw_data , SW_DATA , SW_SET , SW_WORK)){RuntimeNode.err_s = "not after (DATA=,SET=)";state = stepError;break;}section_data_n.click_s = section_data_n.click_s + RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i);state = stepNext;break;
						// DATA and SET append a new item to data_a or set_a and make it the target
						// of the following section lines. The rest of the line is then parsed as
						// the item's definition.
						case "DATA":if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}sw_data = SW_DATA;section_data_n = w_data_n = new ii_data_l(RuntimeNode);RuntimeNode.add_v(data_a , w_data_n);state = stepData;break;
						case "INPUT":if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}if(!RuntimeNode.equal_b(sw_data , SW_DATA , SW_SET , SW_WORK)){RuntimeNode.err_s = "not after (DATA=,SET=)";state = stepError;break;}section_data_n.input_s = section_data_n.input_s + RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i);state = stepNext;break;
						case "SET":if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}sw_data = SW_SET;section_data_n = w_data_n = new ii_data_l(RuntimeNode);RuntimeNode.add_v(set_a , w_data_n);state = stepData;break;
						// SQL appends its text to sql_s and makes the SQL entry of EtcList the
						// target for '=' lines.
						case "SQL":if('M' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (i?_menu.txt)";state = stepError;break;}if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}sql_s = sql_s + RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i) + RuntimeNode.new_line_s();sw_data = EtcMode;section_data_n = w_data_n = (ii_data_l)RuntimeNode.get_n(EtcList , SQL);state = stepNext;break;
						case "SQL_SELECT":if('M' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (i?_menu.txt)";state = stepError;break;}if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}sql_select_s = sql_select_s + (RuntimeNode.equal_b(sql_select_s , "") ? "" : RuntimeNode.new_line_s()) + RuntimeNode.substring_s( RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i) ;state = stepNext;break;
						// CONTROL reads comma-separated names up to a tab and sets CONTROL_IX to 1
						// for each name found in CONTROL_SX; an unknown name is an error. The
						// SQL-related names must also pass menu_check_b. They choose SelectText,
						// or sel_test_s for the test one.
						case "CONTROL":DatabaseHostNode.edit_b(RuntimeNode.prog_s_n , RuntimeNode.prog_s_n.s);RuntimeNode.prog_word_b(WorkStringNode , "\t");SplitCells = RuntimeNode.split_sx(RuntimeNode.upper_s(WorkStringNode.s) , ',');for (idx = 0 ; RuntimeNode.count(SplitCells) > idx ; idx ++){if (!RuntimeNode.equal_b(RuntimeNode.trim_s(SplitCells[idx]) , "")){if (-1 == (jdx = RuntimeNode.index(CONTROL_SX , RuntimeNode.trim_s(SplitCells[idx])))){RuntimeNode.err_s = "bad (control) (" + RuntimeNode.trim_s(SplitCells[idx]) + ")";state = stepError;break;}CONTROL_IX[jdx] = 1;if (RuntimeNode.equal_b(jdx , C_SQL_DBO , C_SQL_D , C_SQL_OUT , C_SQL_O , C_SQL_LOGIN , C_SQL_TEST)){if (!DatabaseHostNode.menu_check_b("CONTROL=" + RuntimeNode.trim_s(SplitCells[idx]))){state = stepError;break;}if (RuntimeNode.equal_b(jdx , C_SQL_DBO , C_SQL_D)){SelectText = "DBO";}else if (RuntimeNode.equal_b(jdx , C_SQL_OUT , C_SQL_O)){SelectText = "OUT";}else if (C_SQL_LOGIN == jdx){SelectText = "LOGIN";}else if (C_SQL_TEST == jdx){sel_test_s = "TEST";}}}}if (stepError != state){ state = stepNext;}break;
						case "MESSAGE":if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}if(!RuntimeNode.equal_b(sw_data , SW_DATA , SW_SET , SW_WORK , SW_START)){RuntimeNode.err_s = "not after (DATA=,SET=,START)";state = stepError;break;}if (0 == messageStarted){messageStarted = 1;section_data_n.message_s = "";}section_data_n.message_s = section_data_n.message_s + RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i);state = stepNext;break;
						// TITLE text accumulates, and the whole title is run through edit_b again
						// after each line.
						case "TITLE":if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}if(!RuntimeNode.equal_b(sw_data , SW_DATA , SW_SET , SW_WORK)){RuntimeNode.err_s = "not after (DATA=,SET=)";state = stepError;break;}if (0 == titleStarted){titleStarted = 1;section_data_n.title_s = "";}section_data_n.title_s = section_data_n.title_s + RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i);holder = new ValueHolder();holder.s = section_data_n.title_s;DatabaseHostNode.edit_b(holder , section_data_n.title_s);section_data_n.title_s = holder.s;state = stepNext;break;
						case "SELECT":if('T' == DatabaseHostNode.program_c){RuntimeNode.err_s = "not use (time-job)";state = stepError;break;}if(!RuntimeNode.equal_b(sw_data , SW_DATA , SW_SET)){RuntimeNode.err_s = "not after (DATA=,SET=)";state = stepError;break;}section_data_n.select_s = section_data_n.select_s + (RuntimeNode.equal_b(section_data_n.select_s ,"") ? "" : RuntimeNode.new_line_s()) + RuntimeNode.substring_s( RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i) ;state = stepNext;break;
					}
					if(stepError <= state){break;}
				}
				// Words that no case handled end here. An empty word, or one starting with NUL, is
				// ignored instead of being reported.
				if(stepBadCommand >= state){if(RuntimeNode.equal_b(cmd_s , "") || 0 < RuntimeNode.length(cmd_s) && '\0' == RuntimeNode.get_c(cmd_s , 0)){state = stepNext;continue;}RuntimeNode.err_s = "bad (command) (" + cmd_s + ")";state = stepError;break;}
				if(stepData >= state){
					// In a MENU main program each new DATA or SET definition resets the started
					// flags, so its CHECK, CHECK2, TITLE and MESSAGE lines replace the old text
					// instead of extending it. WORK keeps the flags.
					if(RuntimeNode.equal_b(RuntimeNode.main_program_s , "MENU") && !RuntimeNode.equal_b(cmd_s , "WORK")){messageStarted = titleStarted = check2Started = checkStarted = 0;}
					// The optional prefix block {marks,alias,filler,color} is read first. Without
					// it, SplitCells is the split of an empty string, so no marks are read.
					DatabaseHostNode.edit_b(RuntimeNode.prog_s_n , RuntimeNode.prog_s_n.s);if (!RuntimeNode.prog_left_b("{")){SplitCells = RuntimeNode.split_sx("" , ',');state = stepDataMark;continue;}if(!(RuntimeNode.prog_word_b(WorkStringNode , "}"))){state = stepError;break;}if(!(DatabaseHostNode.edit_b(WorkStringNode , WorkStringNode.s))){state = stepError;break;}SplitCells = RuntimeNode.split_sx(WorkStringNode.s , ',');
				}
				if(stepDataMark >= state){
					WorkStringNode.s = RuntimeNode.replace_s(RuntimeNode.upper_s(RuntimeNode.trim_s(SplitCells[0])), " " , "");
					if (!RuntimeNode.equal_b(RuntimeNode.trim_s(SplitCells[0]) , "")) {
						for(idx = 0;RuntimeNode.length(WorkStringNode.s) > idx; idx ++){
							// Each mark fills one slot once. K or * go to mark1_c; O, N, /, ! or #
							// go to mark2_c, and O also sets color L. =, <, > and L, I, E, A, C, D
							// go to mark3_s, which can only become one of those letters or =, <,
							// >, <=, >=, <>. G goes to mark4_s and a digit 1-9 to mark5. "K="
							// gives mark1 K and mark3 "=".
							if(RuntimeNode.equal_b(RuntimeNode.get_c(WorkStringNode.s , idx), 'K' , '*')){if(' ' == w_data_n.mark1_c){w_data_n.mark1_c = RuntimeNode.get_c(WorkStringNode.s , idx);}else {state = stepBadMark;break;}}
							else if(RuntimeNode.equal_b(RuntimeNode.get_c(WorkStringNode.s , idx) , 'O' , 'N' , '/' , '!' , '#')){if(' ' == w_data_n.mark2_c){w_data_n.mark2_c = RuntimeNode.get_c(WorkStringNode.s , idx);if('O' == RuntimeNode.get_c(WorkStringNode.s , idx)){w_data_n.org_color_v("L" , RuntimeNode);}}else {state = stepBadMark;break;}}
							else if('=' == RuntimeNode.get_c(WorkStringNode.s , idx)){if(RuntimeNode.equal_b(w_data_n.mark3_s , "" , "<" , ">")){w_data_n.mark3_s = w_data_n.mark3_s + RuntimeNode.get_c(WorkStringNode.s , idx);}else {state = stepBadMark;break;}}
							else if('>' == RuntimeNode.get_c(WorkStringNode.s , idx)){if(RuntimeNode.equal_b(w_data_n.mark3_s , "" , "<")){w_data_n.mark3_s = w_data_n.mark3_s + RuntimeNode.get_c(WorkStringNode.s , idx);}else {state = stepBadMark;break;}}
							else if(RuntimeNode.equal_b(RuntimeNode.get_c(WorkStringNode.s , idx) , '<' , 'L' , 'I' , 'E' , 'A' , 'C' , 'D')){if(RuntimeNode.equal_b(w_data_n.mark3_s , "")){w_data_n.mark3_s = w_data_n.mark3_s + RuntimeNode.get_c(WorkStringNode.s , idx);}else {state = stepBadMark;break;}}
							else if('G' == RuntimeNode.get_c(WorkStringNode.s , idx)){if(RuntimeNode.equal_b(w_data_n.mark4_s , "")){w_data_n.mark4_s = w_data_n.mark4_s + RuntimeNode.get_c(WorkStringNode.s , idx);}else {state = stepBadMark;break;}}
							else if('1' <= RuntimeNode.get_c(WorkStringNode.s , idx) && '9' >= RuntimeNode.get_c(WorkStringNode.s , idx)){if(0 == w_data_n.mark5){w_data_n.mark5 = RuntimeNode.to_int(RuntimeNode.get_c(WorkStringNode.s , idx));}else {state = stepBadMark;break;}}
							else {state = stepBadMark;break;}
						}
					}
					if (stepBadMark == state){break;}
					// In a MENU program, a DATA key field without mark C, or a field marked A or
					// D, makes order_count its index in data_a; a later such field overrides it.
					if(RuntimeNode.equal_b(RuntimeNode.main_program_s , "MENU")){if((SW_DATA == sw_data) && ('K' == w_data_n.mark1_c && ! RuntimeNode.equal_b(w_data_n.mark3_s , "C") || RuntimeNode.equal_b(w_data_n.mark3_s , "A" , "D"))){order_count = RuntimeNode.count(data_a) - 1;}}
					if(1 < RuntimeNode.count(SplitCells) && !RuntimeNode.equal_b(RuntimeNode.trim_s(SplitCells[1]) ,"")){
						w_data_n.alias_s = RuntimeNode.trim_s(SplitCells[1]);}
					if(2 < RuntimeNode.count(SplitCells) && !RuntimeNode.equal_b(RuntimeNode.trim_s(SplitCells[2]) ,"")){
						// The filler cell must pass to_int; a failure reports the filler as not
						// numeric or below 1.
						w_data_n.filler = RuntimeNode.to_int(RuntimeNode.trim_s(SplitCells[2]) , '+' , 0 , 1);if(!RuntimeNode.return_b){state = stepBadFiller;break;}
					}
					if(3 < RuntimeNode.count(SplitCells) && !RuntimeNode.equal_b(RuntimeNode.trim_s(SplitCells[3]) ,"")){
						w_data_n.org_color_v(RuntimeNode.trim_s(SplitCells[3]) , RuntimeNode);
					}
					// The field name runs up to the next '{'. With no '{', the rest of the line is
					// the name and the line is used up.
					if (!RuntimeNode.prog_word_b(WorkStringNode , "{")) { if (RuntimeNode.length(RuntimeNode.prog_s_n.s) > RuntimeNode.prog_n.i){WorkStringNode.s = RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i);RuntimeNode.prog_n.i = RuntimeNode.length(RuntimeNode.prog_s_n.s);}}
					WorkStringNode.s = RuntimeNode.upper_s(WorkStringNode.s);nameStarted = 0;for(col = 0;col < RuntimeNode.length(WorkStringNode.s); col ++) {
						// A name may not begin with a digit or contain '-' anywhere. The message
						// gives the 1-based position: "A-B" reports [2]='-'.
						if(0 == nameStarted && '0' <= RuntimeNode.get_c(WorkStringNode.s , col) && '9' >= RuntimeNode.get_c(WorkStringNode.s , col) || '-' == RuntimeNode.get_c(WorkStringNode.s , col)){RuntimeNode.err_s = "bad (data name) [" + (col+1) + "]='" + RuntimeNode.get_c(WorkStringNode.s , col) + "'";state = stepError;break;}
						nameStarted = 1;}
					if (stepError == state){break;}
					// Names may not start with _, #, &, @, ! or ^.
					if(RuntimeNode.starts_with_b(WorkStringNode.s , "_") || RuntimeNode.starts_with_b(WorkStringNode.s , "#") || RuntimeNode.starts_with_b(WorkStringNode.s , "&") || RuntimeNode.starts_with_b(WorkStringNode.s , "@") || RuntimeNode.starts_with_b(WorkStringNode.s , "!") || RuntimeNode.starts_with_b(WorkStringNode.s , "^")){RuntimeNode.err_s = "bad (data name _..,#..,&..,@..,!..,^..) (" + WorkStringNode.s + ") ";state = stepError;break;}
					// $NAME reuses a value from the previous program; this is allowed for SET and
					// WORK, and for DATA only in a NOT program. When found, the value seeds data_s
					// and SET{NAME=$NAME}; is appended to BEGIN's section1. When missing, it is an
					// error only if the program list has more than one entry.
					if(RuntimeNode.starts_with_b(WorkStringNode.s , "$")){WorkStringNode.s = RuntimeNode.trim_s(RuntimeNode.substring_s(WorkStringNode.s , 1));
						if (RuntimeNode.equal_b(program_s ,"NOT") && RuntimeNode.equal_b(cmd_s ,"DATA") || !RuntimeNode.equal_b(cmd_s ,"DATA")){
							found = set_old_data_data_b(WorkStringNode.s);
							w_data_n.data_s = set_data_data_s;
							if(!found){if(1 < RuntimeNode.count(DatabaseHostNode.program_list_n.a)){state = stepBadName;break;}}
							else{((ii_data_l)RuntimeNode.get_n(EtcList , BEGIN)).section1_s = ((ii_data_l)RuntimeNode.get_n(EtcList , BEGIN)).section1_s + "SET{" + WorkStringNode.s + "=$" + WorkStringNode.s + "};";}
						}else{state = stepBadName;break;}
					}
					if(RuntimeNode.equal_b(WorkStringNode.s ,"")){RuntimeNode.err_s = "data name is null";state = stepError;break;}
					if(find_name_b(WorkStringNode.s)){RuntimeNode.err_s = "same (data name) \"" + WorkStringNode.s + "\"";state = stepError;break;}
					w_data_n.name_s = WorkStringNode.s;
					// The default title is the dotted name after its first '_', so Z_CODE gives
					// CODE. A name without '_' keeps the whole dotted name, since -1 + 1 starts at
					// 0.
					dotName = RuntimeNode.dot_string_s(w_data_n.name_s);idx = RuntimeNode.index(dotName , '_');w_data_n.title_s = RuntimeNode.substring_s(dotName , idx + 1);
					// The size block {length1,length2,type1,type2} is required. Any cell starting
					// with '$' is replaced by the value from get_data_b before conversion.
					if(!RuntimeNode.prog_word_b(WorkStringNode , "}")){state = stepError;break;}if(!(DatabaseHostNode.edit_b(WorkStringNode , WorkStringNode.s))){state = stepError;break;}SplitCells = RuntimeNode.split_sx(WorkStringNode.s , ',');
					for(idx = 0;RuntimeNode.count(SplitCells) > idx; idx ++){
						WorkStringNode.s = RuntimeNode.trim_s(SplitCells[idx]);
						if(!RuntimeNode.equal_b(WorkStringNode.s,"") && '$' == RuntimeNode.get_c(WorkStringNode.s ,0)){holder = new ValueHolder();found = get_data_b(holder , dataType , WorkStringNode.s);SplitCells[idx] = holder.s;if(!found){state = stepError;break;}}}
					if(stepError == state){break;}
					w_data_n.length1 = RuntimeNode.to_int(RuntimeNode.trim_s(SplitCells[0]) , '+' , 0 , 1);
					if(!RuntimeNode.return_b){state = stepError;break;}
					if(1 < RuntimeNode.count(SplitCells)){w_data_n.length2 = RuntimeNode.to_int(RuntimeNode.trim_s(SplitCells[1]) , '+' , 0 , 1);
						if(!RuntimeNode.return_b){state = stepError;break;}
					}
					// An empty type1 becomes a space. A type longer than one character may not
					// contain +, -, D, F, T or E.
					if(2 < RuntimeNode.count(SplitCells)){w_data_n.type1_s = RuntimeNode.equal_b(RuntimeNode.trim_s(SplitCells[2]) ,"") ? " " : RuntimeNode.trim_s(SplitCells[2]);
						if(1 < RuntimeNode.length(w_data_n.type1_s)){
							if(-1 != RuntimeNode.index(w_data_n.type1_s , '+')){state = stepBadType1;break;}
							if(-1 != RuntimeNode.index(w_data_n.type1_s , '-')){state = stepBadType1;break;}
							if(-1 != RuntimeNode.index(w_data_n.type1_s , 'D')){state = stepBadType1;break;}
							if(-1 != RuntimeNode.index(w_data_n.type1_s , 'F')){state = stepBadType1;break;}
							if(-1 != RuntimeNode.index(w_data_n.type1_s , 'T')){state = stepBadType1;break;}
							if(-1 != RuntimeNode.index(w_data_n.type1_s , 'E')){state = stepBadType1;break;}
						}
					}
					if(3 < RuntimeNode.count(SplitCells)){WorkStringNode.s = RuntimeNode.upper_s(RuntimeNode.trim_s(SplitCells[3]));
						// For numeric types (+ or -), type2 must be C, Z or E; for other types it
						// must be I, L, K, X, *, # or R.
						if(!RuntimeNode.equal_b(WorkStringNode.s ,"")){if(RuntimeNode.equal_b(w_data_n.type1_s , "+" , "-")){if(RuntimeNode.equal_b(WorkStringNode.s , "C" , "Z" , "E")){w_data_n.type2_c = RuntimeNode.get_c(WorkStringNode.s , 0);}else {state = stepBadType2;break;}}else if(RuntimeNode.equal_b(WorkStringNode.s , "I" , "L" , "K" , "X" , "*" , "#" , "R")){w_data_n.type2_c = RuntimeNode.get_c(WorkStringNode.s , 0);}else {state = stepBadType2;break;}}
					}
					// The digit mark adds to length1, and length0 starts as the display width. A
					// zero length skips every width rule, leaving the size to the FORM @ runs or
					// the SET layout.
					w_data_n.length1 += w_data_n.mark5;w_data_n.length0 = w_data_n.length1;if(0 == w_data_n.length0){state = stepDataBrace;continue;}
					// Widths above 80 are capped at 80 unless the field is hidden with N.
					if('N' != w_data_n.mark2_c && 80 < w_data_n.length1){w_data_n.length0 = 80;}
					switch (RuntimeNode.get_c(w_data_n.type1_s,0))
					{
					case '-':
					case '+':
						// '-' adds a sign column, decimals add a point, and unless type2 is C or E
						// one separator is added per three integer digits; an all-decimal field
						// gets one more column. length1 9, length2 2, type '-', type2 Z gives
						// 9+1+1+(9-1-2)/3 = 13.
						if('-' == RuntimeNode.get_c(w_data_n.type1_s,0)){w_data_n.length0 ++;}
						if(0 < w_data_n.length2){w_data_n.length0 += 1;}if(!(RuntimeNode.equal_b(w_data_n.type2_c , 'C' , 'E'))){w_data_n.length0 += (w_data_n.length1 - 1 - w_data_n.length2)/3;}if(w_data_n.length1 == w_data_n.length2){w_data_n.length0 += 1;}
						break;
					case 'D':
						// Date fields of width 8 or 9 widen to 10.
						if(7 < w_data_n.length0 && 10 > w_data_n.length0){w_data_n.length0 = 10;}
						break;
					case 'E':
					case 'T':
						if(7 < w_data_n.length0 && 10 > w_data_n.length0){w_data_n.length0 = 10;}
						// E and T widen in bands: 8-9 to 10, 12-13 to 16, 14-16 to 19, and 17-22
						// to 23. Widths 10, 11 and 23 or more stay as they are.
						if(11 < w_data_n.length0 && 14 > w_data_n.length0){w_data_n.length0 = 16;}else if(13 < w_data_n.length0 && 17 > w_data_n.length0){w_data_n.length0 = 19;}else if(16 < w_data_n.length0 && 23 > w_data_n.length0){w_data_n.length0 = 23;}
						break;
					}
				}
				if(stepDataBrace >= state){
					// Up to six optional {...} groups follow in fixed order: check, check2,
					// message, dictionary check, dictionary table and dictionary left. Each probe
					// checks for a second '{'. "{{" starts section1 instead; otherwise the
					// position goes back to just after the single brace.
					if(RuntimeNode.prog_left_b("{")){section1Start = RuntimeNode.prog_n.i;if (RuntimeNode.prog_left_b("{")){state = stepSection1Begin;continue;}RuntimeNode.prog_n.i = section1Start;if(!(RuntimeNode.prog_word_b(WorkStringNode , "}"))){state = stepError;break;}w_data_n.check_s = WorkStringNode.s;}
					if(RuntimeNode.prog_left_b("{")){section1Start = RuntimeNode.prog_n.i;if (RuntimeNode.prog_left_b("{")){state = stepSection1Begin;continue;}RuntimeNode.prog_n.i = section1Start;if(!(RuntimeNode.prog_word_b(WorkStringNode , "}"))){state = stepError;break;}w_data_n.check2_s = WorkStringNode.s;}
					if(RuntimeNode.prog_left_b("{")){section1Start = RuntimeNode.prog_n.i;if (RuntimeNode.prog_left_b("{")){state = stepSection1Begin;continue;}RuntimeNode.prog_n.i = section1Start;if(!(RuntimeNode.prog_word_b(WorkStringNode , "}"))){state = stepError;break;}w_data_n.message_s = WorkStringNode.s;}
					if(RuntimeNode.prog_left_b("{")){section1Start = RuntimeNode.prog_n.i;if (RuntimeNode.prog_left_b("{")){state = stepSection1Begin;continue;}RuntimeNode.prog_n.i = section1Start;if(!(RuntimeNode.prog_word_b(WorkStringNode , "}"))){state = stepError;break;}w_data_n.dictionary_check_s = WorkStringNode.s;}
					if(RuntimeNode.prog_left_b("{")){section1Start = RuntimeNode.prog_n.i;if (RuntimeNode.prog_left_b("{")){state = stepSection1Begin;continue;}RuntimeNode.prog_n.i = section1Start;if(!(RuntimeNode.prog_word_b(WorkStringNode , "}"))){state = stepError;break;}w_data_n.dictionary_table_s = WorkStringNode.s;}
					if(RuntimeNode.prog_left_b("{")){section1Start = RuntimeNode.prog_n.i;if (RuntimeNode.prog_left_b("{")){state = stepSection1Begin;continue;}RuntimeNode.prog_n.i = section1Start;if(!(RuntimeNode.prog_word_b(WorkStringNode , "}"))){state = stepError;break;}w_data_n.dictionary_left_s = WorkStringNode.s;}
					// A final "{{" after the six groups also starts section1; a single '{' here is
					// undone by rewinding.
					section1Start = RuntimeNode.prog_n.i;if (RuntimeNode.prog_left_b("{")) if (RuntimeNode.prog_left_b("{")){state = stepSection1Begin;continue;}RuntimeNode.prog_n.i = section1Start;state = stepDataTail;
				}
				else
				{
					// section1 text begins right after "{{".
					if(stepSection1Begin >= state){section1Start = RuntimeNode.prog_n.i;}
					if(stepSection1 >= state){
						// section1 ends at the first "}}". A lone '}' re-enters stepSection1 to
						// keep scanning, so single braces may appear inside. The stored text
						// leaves out the closing braces and is trimmed.
						if(!(RuntimeNode.prog_word_b(WorkStringNode , "}"))){state = stepError;break;}closePos = RuntimeNode.prog_n.i;if(!(RuntimeNode.prog_left_b("}"))){state = stepSection1;continue;}w_data_n.section1_s = RuntimeNode.trim_s(RuntimeNode.substring_s(RuntimeNode.prog_s_n.s, section1Start , closePos - section1Start - 1));
					}
					if(stepDataTail >= state){
						// Any text after the last block replaces the default title.
						if (RuntimeNode.length(RuntimeNode.prog_s_n.s) > RuntimeNode.prog_n.i){w_data_n.title_s = RuntimeNode.substring_s(RuntimeNode.prog_s_n.s , RuntimeNode.prog_n.i);}
						// Z_ fields without mark1 become '*', and become 'O' if they also have no
						// mark2.
						if(' ' == w_data_n.mark1_c
								&& RuntimeNode.starts_with_b(dotName , "Z_")){w_data_n.mark1_c = '*';if(' ' == w_data_n.mark2_c){w_data_n.mark2_c = 'O';}}
						// Key fields outside WORK build the comma list program_name_key_s, and a
						// DATA key also records data_key_cnt. Unmarked DATA fields build
						// program_name_data_s and turn a ControlThree setting of 2 back to 0.
						if('K' == w_data_n.mark1_c && ! RuntimeNode.equal_b(cmd_s , "WORK")){
							if (RuntimeNode.equal_b(cmd_s , "DATA")){data_key_cnt = RuntimeNode.count(data_a) - 1;}
							program_name_key_s = program_name_key_s + program_name_key_sep_s + dotName;program_name_key_sep_s = ",";}
						else if(' ' == w_data_n.mark1_c && RuntimeNode.equal_b(cmd_s , "DATA")){
							program_name_data_s = program_name_data_s + program_name_data_sep_s + dotName;program_name_data_sep_s = ",";
							if(2 == CONTROL_IX[ControlThree]){CONTROL_IX[ControlThree] = 0;}}
						// DATA names also feed data_all_s and, through set_alias_column_name_s,
						// data_all_sql_s.
						if(RuntimeNode.equal_b(cmd_s , "DATA")){
							data_all_s = data_all_s + (RuntimeNode.equal_b(data_all_s , "") ? "" : "," ) + w_data_n.name_s;
							data_all_sql_s = data_all_sql_s + (RuntimeNode.equal_b(data_all_sql_s , "") ? "" : ",") + DatabaseHostNode.set_alias_column_name_s(w_data_n.name_s);
						}
						// Fields with an input mark (space, /, ! or #) record the last input index
						// of data_a or set_a. At the end, that field's space mark becomes '/' or
						// '#'.
						if(RuntimeNode.equal_b(w_data_n.mark2_c , ' ' , '/' , '!' , '#')){if(RuntimeNode.equal_b(cmd_s , "DATA")){data_input_end_cnt = RuntimeNode.count(data_a) - 1;}else if(RuntimeNode.equal_b(cmd_s , "SET")){set_input_end_cnt = RuntimeNode.count(set_a) - 1;}}
						clearMark = 0 ;aliasFlag1 = new ValueHolder() ;aliasFlag2 = new ValueHolder() ;aliasFlag3 = new ValueHolder() ;aliasFlag4 = new ValueHolder() ;
						// alias_s returns the field's alias into x_s and fills the four flags used
						// below.
						RuntimeNode.x_s = DatabaseHostNode.alias_s(aliasFlag1 , aliasFlag2 , aliasFlag3 , aliasFlag4 , w_data_n);holder = new ValueHolder() ;tableHolder = new ValueHolder() ;tableName = new ValueHolder() ;tableType = new ValueHolder() ;
						// For dictionary fields (SECTION1, SECTION2, SELECT..., LISTBOX...),
						// section1, check2 and check are all dropped when the dictionary table
						// equals the main table with C_SAME off, or when aliasFlag4 is 0.
						// Otherwise &alias.TABLE must name the same table. With aliasFlag3,
						// aliasFlag1 or mark O/N, section1 is dropped for SELECT, LISTBOX and O/N
						// fields.
						if (RuntimeNode.equal_b(w_data_n.dictionary_check_s , "SECTION1" , "SECTION2") || RuntimeNode.starts_with_b(w_data_n.dictionary_check_s , "SELECT") || RuntimeNode.starts_with_b(w_data_n.dictionary_check_s , "LISTBOX")){
							DatabaseHostNode.edit_b(holder , w_data_n.dictionary_table_s);DatabaseHostNode.edit_b(tableHolder , table_s);
							if (RuntimeNode.equal_b(holder.s , tableHolder.s) && CONTROL_IX[C_SAME] == 0 || 0 == aliasFlag4.i){clearMark = 9 ;w_data_n.section1_s = "";}
							else{
								if (get_data_b(tableName , tableType , "&" + RuntimeNode.x_s + ".TABLE")){
									DatabaseHostNode.edit_b(tableHolder , tableName.s);if (!RuntimeNode.equal_b(holder.s , tableHolder.s)){RuntimeNode.err_s = "not equal (table name) (&" + RuntimeNode.x_s + ")!='" + RuntimeNode.dot_string_s(holder.s) + "'";state = stepError;break;
									}if(0 != aliasFlag3.i || 0 != aliasFlag1.i || RuntimeNode.equal_b(w_data_n.mark2_c , 'O' , 'N')){
									if (RuntimeNode.starts_with_b(w_data_n.dictionary_check_s , "SELECT") || RuntimeNode.starts_with_b(w_data_n.dictionary_check_s , "LISTBOX") || RuntimeNode.equal_b(w_data_n.mark2_c , 'O' , 'N')){
										w_data_n.section1_s = "";
									}else if (RuntimeNode.equal_b(w_data_n.dictionary_check_s , "SECTION2")){
										// For SECTION2, an SQL_SET{...} body is emptied but its
										// frame is kept: "SQL_SET{A=1}X" becomes "SQL_SET{}X". The
										// '}' must lie after the 8-character prefix.
										if (RuntimeNode.starts_with_b(w_data_n.section1_s , "SQL_SET{")){
											if (7 < (bracePos = RuntimeNode.index(w_data_n.section1_s , '}'))){w_data_n.section1_s = RuntimeNode.substring_s(w_data_n.section1_s , 0 , 8) + RuntimeNode.substring_s(w_data_n.section1_s , bracePos);}}}}}
							}}
						else{
							// Without a dictionary, a check2 starting with SELECT is removed, and
							// a nonzero aliasFlag2 removes section1, check2 and check.
							if(RuntimeNode.starts_with_b(RuntimeNode.trim_s(RuntimeNode.upper_s(w_data_n.check2_s)) , "SELECT ")){
								w_data_n.check2_s = "";
							}
							if(0 != aliasFlag2.i){
								w_data_n.section1_s = w_data_n.check2_s = w_data_n.check_s = "";
							}
						}
						if (9 == clearMark){w_data_n.section1_s = w_data_n.check2_s = w_data_n.check_s = "";}
						if (RuntimeNode.equal_b(cmd_s , "WORK")){sw_data = sw_data_save;}
					}
					// stepNext moves on to the next three-entry line.
					if(stepNext >= state){program_cnt = program_cnt + 3;}
					if(stepCopyReturn >= state){
						// Returns from finished COPY bodies. While the innermost end is at or
						// before program_cnt, the saved position is restored and both stacks are
						// popped. The repeat lets several copies that end together unwind in one
						// go.
						if (RuntimeNode.count(copy_end_a) > 0){if (!((int)RuntimeNode.get_n(copy_end_a , RuntimeNode.count(copy_end_a) - 1) > program_cnt)){program_cnt = (int)RuntimeNode.get_n(copy_save_a , RuntimeNode.count(copy_save_a) - 1);RuntimeNode.remove_v(copy_end_a , RuntimeNode.count(copy_end_a) - 1);RuntimeNode.remove_v(copy_save_a , RuntimeNode.count(copy_save_a) - 1);state = stepCopyReturn;continue;}}state = stepFetch;
					}else if(stepRepeat >= state){
						// Each loop jump raises its counter and fetches again from the line after
						// the REPEAT that opened it.
						repeat_cnt ++;
						program_cnt = repeat_start;state = stepFetch;
					}else if(stepRepeat0 >= state){
						repeat0_cnt ++;
						program_cnt = repeat0_start;
						state = stepFetch;
					}else if(stepRepeat2 >= state){
						repeat2_cnt ++;
						program_cnt = repeat2_start;
						state = stepFetch;
					}else{
						if(stepEnd >= state){
							// At the end, loops still open keep running, innermost first, so they
							// complete without a final closing REPEAT line.
							if(repeat2_cnt < repeat2_max){state = stepRepeat2;continue;}
							if(repeat_cnt < repeat_max){state = stepRepeat;continue;}
							if(repeat0_cnt < repeat0_max){state = stepRepeat0;continue;}
							// A TIME main program stops after parsing and builds no screen.
							if(RuntimeNode.equal_b(RuntimeNode.main_program_s , "TIME")){return true;}
							// If fewer PROGRAM sections were reached than program_list_n.a holds,
							// sw_program is set to the last list index and no screen is built.
							if(program_no < RuntimeNode.count(DatabaseHostNode.program_list_n.a)){RuntimeNode.sw_program = RuntimeNode.count(DatabaseHostNode.program_list_n.a) - 1;return true;}
							for(idx = 1;idx < RuntimeNode.count(set_a) ;idx ++)
							{
								w_data_n = (ii_data_l) RuntimeNode.get_n(set_a , idx);if('K' == w_data_n.mark1_c && 'O' != w_data_n.mark2_c) {sw_set_key_input_b = true;}if('K' == w_data_n.mark1_c){keyMark = "+";} else {keyMark = "*";}if(RuntimeNode.equal_b(w_data_n.mark2_c , ' ' , '!' , '/' , '#')){sw_set_input_b = true;inputMark = "#";if(0 == set_start){set_input_start = idx;}set_start = 1;} else {if('N' == w_data_n.mark2_c) {if(0 == w_data_n.length0){w_data_n.length0 = 80;}continue;} inputMark = "=";}
								edited = new ValueHolder();DatabaseHostNode.edit_b(edited , w_data_n.title_s);w_data_n.title_s = edited.s;
								label = w_data_n.title_s + keyMark + inputMark;
								labelLength = RuntimeNode.form_length(label);
								// Numeric SET fields default a blank type2 to Z and map C to E.
								if(RuntimeNode.equal_b(w_data_n.type1_s , "+" , "-")){if(' ' == w_data_n.type2_c){w_data_n.type2_c = 'Z';}else if('C' == w_data_n.type2_c){w_data_n.type2_c = 'E';}}
								// An unsized field takes the rest of the row: at column 1 with a
								// 10-wide label it gets 80-(1+10) = 69. If nothing remains, it
								// gets 79 minus the label width.
								if(0 == w_data_n.length0){
									jdx = 80 - (setColumn + labelLength);
									if(1 > jdx){jdx = 79 - labelLength;}
									w_data_n.length0 = jdx;
									w_data_n.length1 = jdx;
								}
								if(-1 == click_set_top){click_set_top = setLine;}
								// The row wraps before the label when label plus field would pass
								// column 80. A field too wide to share any row with its label is
								// left out of this test, so the label stays and the field wraps
								// instead.
								if(80 < setColumn + labelLength + (81 > labelLength + w_data_n.length0 ?  w_data_n.length0 : 0))
								{
									setLine ++;setColumn = 1;
								}
								display_v(label , setLine , setColumn , labelLength , 'N');
								setColumn += labelLength ;
								if(80 < setColumn + w_data_n.length0)
								{
									setLine ++;setColumn = 1;
								}
								if(13 < setLine){RuntimeNode.err_s = "over (display 10 line SET=)";state = stepError;break;}
								w_data_n.line = setLine;
								// A field leaves one blank after its label unless it starts a row;
								// the next label follows after the width, one gap and the filler.
								// A 6-wide label at column 1 with length0 10 puts the field at
								// column 8 and the next label at 18.
								w_data_n.column = setColumn + ((1 == setColumn) ? 0 : 1);
								setColumn += w_data_n.length0;
								setColumn += 1 + w_data_n.filler;
								click_set_bottom = setLine;
							}
							if(stepError == state){break;}
							if(-1 == click_set_top){click_set_bottom = click_set_top = 2;}
							// The last input field of DATA and of SET, if still unmarked, gets the
							// closing marks '/' and '#'.
							if(!(- 1 == data_input_end_cnt)){if(' ' == ((ii_data_l) RuntimeNode.get_n(data_a , data_input_end_cnt)).mark2_c){((ii_data_l) RuntimeNode.get_n(data_a , data_input_end_cnt)).mark2_c = '/';}}
							if(!(- 1 == set_input_end_cnt)){if(' ' == ((ii_data_l) RuntimeNode.get_n(set_a , set_input_end_cnt)).mark2_c){((ii_data_l) RuntimeNode.get_n(set_a , set_input_end_cnt)).mark2_c = '#';}}
							// FORM lines become fixed text plus positions for DATA fields. INPUT
							// screens indent the first record line to column 13, and OUTPUT
							// screens with ControlZero to 2. Each '@' run marks the place of the
							// next visible data_a item.
							firstData = true;indent = 0;if(RuntimeNode.equal_b(program_s , "INPUT")){indent = 13;}else if(RuntimeNode.equal_b(program_s , "OUTPUT") && 1 == CONTROL_IX[ControlZero]){indent = 2;}for(idx = 0 , jdx = 0 , dataIdx = 0;idx < RuntimeNode.count(form_a);idx ++)
							{
								formColumn = 1;fromPos = 0;formLine = RuntimeNode.replace_s((string) RuntimeNode.get_n(form_a , idx) , '\t' , ' ');text = "";
								fromPos = tabPos = 0;
								// Each run of '@' is replaced by a tab plus one character whose
								// code is the run length: "NO @@@@ X" becomes "NO ", tab, (char)4,
								// " X".
								for(;fromPos < RuntimeNode.length(formLine);fromPos = jdx)
								{
									if(-1 == (tabPos = RuntimeNode.index(formLine , '@' , fromPos))){text = text + RuntimeNode.substring_s(formLine , fromPos);break;}
									for(jdx = tabPos;jdx < RuntimeNode.length(formLine);jdx ++)
										if(!('@' == RuntimeNode.get_c(formLine , jdx))){break;}
									text = text + RuntimeNode.substring_s(formLine , fromPos , tabPos - fromPos) + '\t' + (char)(jdx - tabPos);
								}
								edited = new ValueHolder();DatabaseHostNode.edit_b(edited , text);text = edited.s;
								fromPos = tabPos = 0;
								while(fromPos < RuntimeNode.length(text))
								{
									if(-1 == (tabPos = RuntimeNode.index(text , '\t' , fromPos))){tabPos = RuntimeNode.length(text);}else{
										// Without FORM0, the record part starts at the first form
										// line that holds a field.
										if(-1 == form_occurs_start){form_occurs_start = idx;}
										if(firstData)
										{
											firstData = false ;
											// At the first field of the whole form, data_a[0] is
											// placed on that line. If the line's first visible
											// character sits left of the indent, spaces are put in
											// front: text starting at index 3 with indent 13 gets
											// 10 spaces.
											if(0 < indent){
												((ii_data_l) RuntimeNode.get_n(data_a , 0)).line = idx ;
												for(col = 0;col < RuntimeNode.length(text) ;col ++){if(' ' == RuntimeNode.get_c(text , col)){continue;}
													if(col < indent)
													{
														col = indent - col;
														text = RuntimeNode.pad_end_s("" , col , ' ') + text;
														tabPos += col;
													}
													break;}
												indent = 0 ;
											}
										}}
									// Literal text between fields skips its leading spaces, which
									// advance the column, and is stored in form_data_a with its
									// trimmed width. A field right after text that touches it gets
									// a one-column gap.
									for(;RuntimeNode.length(text) > fromPos && ' ' == RuntimeNode.get_c(text , fromPos);fromPos ++ , formColumn ++){}
									if(fromPos < tabPos)
									{
										formItem = new ii_data_l(RuntimeNode);
										formItem.data_s = RuntimeNode.substring_s(text , fromPos , tabPos - fromPos);
										formItem.line = idx;
										formItem.column = formColumn;
										if(0 < tabPos && ' ' != RuntimeNode.get_c(text , tabPos - 1)){formColumn ++;}
										formColumn += RuntimeNode.form_length(formItem.data_s);
										formItem.data_s = RuntimeNode.trim_end_s(formItem.data_s);
										formItem.length0 = RuntimeNode.form_length(formItem.data_s);
										formItem.length1 = RuntimeNode.form_length(formItem.data_s);
										formItem.org_color_v("N" , RuntimeNode);
										if(0 < formItem.length0){RuntimeNode.add_v(form_data_a , formItem);}
										if(form_x_max < formColumn){form_width_v(formColumn);}
									}
									if(tabPos == RuntimeNode.length(text)){break;}
									dataIdx ++;
									// Runs are matched to data_a items in order from index 1,
									// skipping hidden N items. Once the items run out, the rest of
									// that line is dropped.
									for(;dataIdx < RuntimeNode.count(data_a) && 'N' == ((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).mark2_c;dataIdx ++){}
									if(dataIdx >= RuntimeNode.count(data_a)){break;}
									if(0 == ((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).line){((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).line = idx;}
									if(0 == ((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).column){((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).column = formColumn;}
									// The character after the tab carries the run length, which
									// becomes the default field width.
									fieldWidth = RuntimeNode.get_c(text , tabPos + 1);
									// An unsized field takes the run length as its width. For
									// numeric types, length1 then drops the sign, the point and
									// one separator per four remaining columns: a run of 10 with
									// type '-' and length2 2 gives 2+(10-2-2)/4 = 3, so length1 is
									// 7.
									if(0 == ((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).length0)
									{
										((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).length0 = fieldWidth;
										((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).length1 = (((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).length0);if(RuntimeNode.equal_b(RuntimeNode.get_c(((ii_data_l) RuntimeNode.get_n(data_a ,dataIdx)).type1_s , 0) , '+' , '-')){signWidth = 0;if('-' == RuntimeNode.get_c(((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).type1_s , 0)){signWidth ++;}if(0 < ((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).length2){signWidth ++;}if(!(RuntimeNode.equal_b(((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).type2_c , 'C' , 'E'))){signWidth += (((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).length1 - signWidth - ((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).length2)/4;}((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).length1 =((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).length1 - signWidth;}
									}
									fromPos = tabPos + 2;
									formColumn += ((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).length0;
									// A field narrower than its run still reserves the whole run.
									// A wider field absorbs up to its excess from the spaces that
									// follow, and adds one gap column if text comes after.
									if(fieldWidth > ((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).length0){formColumn += fieldWidth - ((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).length0;}else
									{
										jdx = ((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).length0 - fieldWidth;
										for(;0 < jdx && fromPos < RuntimeNode.length(text);jdx -- , fromPos ++){if(' ' != RuntimeNode.get_c(text , fromPos)){break;}}
										if(fromPos < RuntimeNode.length(text) && ' ' != RuntimeNode.get_c(text , fromPos)){formColumn ++;}
									}if(form_x_max < formColumn){form_width_v(formColumn);}
								}
							}
							// Visible data items left without an '@' run each get an empty form
							// line added, at column indent+1; only the first one can be indented.
							if(0 != RuntimeNode.count(form_a))
							{dataIdx ++;
								for(;dataIdx < RuntimeNode.count(data_a);dataIdx ++)
									if(!('N' == ((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).mark2_c))
									{
										if (firstData)
										{
											firstData = false ;
											((ii_data_l) RuntimeNode.get_n(data_a , 0)).line = idx ;
											if(-1 == form_occurs_start){form_occurs_start = idx;}
										}
										if(0 == ((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).line){((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).line = idx;}
										if(0 == ((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).column){((ii_data_l) RuntimeNode.get_n(data_a , dataIdx)).column = indent + 1;}
										indent = 0 ;
										RuntimeNode.add_v(form_a , "");
										idx ++;
									}}
							// Without FORM lines, ii_format_l.format builds the layout. Menus and
							// NOT programs show the form once: texts and fields are drawn, and the
							// window height grows to fit, or shrinks to fit unless C_HIGH is set.
							if(0 == RuntimeNode.count(form_a)){ii_format_l.format(RuntimeNode , DatabaseHostNode);}
							else if ('M' == DatabaseHostNode.program_c || RuntimeNode.equal_b(program_s , "NOT"))
							{
								scroll_y_line_top = 4;
								for(idx = 0;idx < RuntimeNode.count(form_data_a);idx ++){
									display_v(1 , (ii_data_l) RuntimeNode.get_n(form_data_a , idx) , line_offset + line_start - 1 ,column_offset);
								}
								line_max = line_start + RuntimeNode.count(form_a) - 1;
								if(line_max > form_y_max){
									form_high_v(line_max);
								}else if(0 == CONTROL_IX[C_HIGH])
								{
									form_y_max = line_max;
									sw_resize_b = true;
								}
								for(idx = data_start;idx < RuntimeNode.count(data_a);idx ++){
									display_v(1 , (ii_data_l) RuntimeNode.get_n(data_a , idx) , line_offset + line_start - 1 ,column_offset);}
							}
							else
							{
								sw_y_scroll = 2;
								sw_resize_b = true;
								y_largechange = 0;y_maximum = 0;
								if(- 1 == line_start)
								{
									line_offset = 1 ;
									line_start = 3 ;
								}
								else
								{line_offset = RuntimeNode.count(form_a) - form_occurs_start;
									if(4 > click_set_bottom){line_start = 5;}else{line_start = click_set_bottom + 2;}
									click_data_top = line_start - 1;
									if(0 != line_offset && !RuntimeNode.equal_b(program_s , "NOT"))
									{
										// Records per screen are the free lines divided by the
										// lines per record, capped by LINE=. Desktop height 30,
										// click_data_top 4, form_occurs_start 0 and two lines per
										// record give (30-4-1-0)/2 = 12.
										line_occurs = ((0 == CONTROL_IX[C_HIGH]) ? DatabaseHostNode.form_y_desktop : form_y_max) - click_data_top - 1 - form_occurs_start;
										line_occurs /= line_offset;
										if(0 != line_default && line_occurs > line_default){line_occurs = line_default;}
									}
									if(0 < form_occurs_start){form_display_v(0 , form_occurs_start - 1 , line_start);}
									if(0 == line_occurs){line_occurs = 1;}
									// Header lines before form_occurs_start are drawn once, the
									// record block line_occurs times, and '=' rulers above and
									// after the last record. The bottom ruler fixes
									// click_data_bottom and form_y_max.
									for(dataIdx = line_start , idx = 0;idx < line_occurs;idx ++){form_display_v(form_occurs_start , RuntimeNode.count(form_a) , dataIdx);dataIdx += line_offset;}
									WorkStringNode.s = RuntimeNode.pad_end_s("" , RuntimeNode.X_MAX , '=');
									paint_list_n.add_v(WorkStringNode.s , click_data_top , 1 , RuntimeNode.X_MAX , RuntimeNode.font_s, RuntimeNode.Font_n , RuntimeNode.Brush_nx[DatabaseHostNode.BACKCOLOR] , RuntimeNode , DatabaseHostNode);
									dataIdx += form_occurs_start ;
									form_y_max = dataIdx + 1;
									click_data_bottom = dataIdx;
									paint_list_n.add_v(WorkStringNode.s , click_data_bottom , 1 , RuntimeNode.X_MAX , RuntimeNode.font_s, RuntimeNode.Font_n , RuntimeNode.Brush_nx[DatabaseHostNode.BACKCOLOR] , RuntimeNode , DatabaseHostNode);
									column_occurs = 1;
								}
							}
							if(!(form_data_b(0))){return false;}
							for(setIdx = 1;setIdx < RuntimeNode.count(set_a) ;setIdx ++)
							{
								w_data_n = (ii_data_l) RuntimeNode.get_n(set_a , setIdx);
								// SET fields that are visible and have a width are painted as
								// empty boxes at their computed positions.
								if('N' != w_data_n.mark2_c && 0 != w_data_n.length0)
								{
									paint_list_n.add_v("" , w_data_n.line , w_data_n.column , w_data_n.length0 , w_data_n.font_s , w_data_n.Font_n , w_data_n.org_Brush_n , RuntimeNode , DatabaseHostNode);
								}
							}form_max = line_occurs * column_occurs;
							record_limit = record_down_limit = 0;RuntimeNode.clear_v(sql0_a);
							// INPUT programs get row buffers. Afterwards data_a[0] is fixed as a
							// one-column _START item, at column 12 for INPUT and column 1
							// otherwise.
							if(RuntimeNode.equal_b(program_s , "INPUT"))
							{
								((ii_data_l) RuntimeNode.get_n(data_a , 0)).column = 12;
								// record_down_limit follows record_limit unless ControlTwo or
								// C_MAX is set. There are form_max+1 message slots set to -1 and,
								// per slot, 3*(data count+1) empty SQL strings: form_max 12 with 5
								// data items gives 13 and 234 entries.
								RuntimeNode.clear_v(msg_a);record_limit = form_max;if(0 == CONTROL_IX[ControlTwo] && 0 == CONTROL_IX[C_MAX]){record_down_limit = record_limit;}
								sql_column_cnt_ix[0] = RuntimeNode.count(data_a);
								cancel = RuntimeNode.count(data_a);
								line_cnt = 1;record_cnt = record_start_cnt = column_cnt = page_now = line_now = 1;
								for(idx = 0;form_max + 1 > idx ;idx ++){
									RuntimeNode.add_v(msg_a , -1);
									for(jdx = 0;(RuntimeNode.count(data_a) + 1) * 3 > jdx ;jdx ++){RuntimeNode.add_v(sql0_a , "");}}
							}
							else {((ii_data_l) RuntimeNode.get_n(data_a , 0)).column = 1 ;}
							((ii_data_l) RuntimeNode.get_n(data_a , 0)).length0 = 1;
							((ii_data_l) RuntimeNode.get_n(data_a , 0)).length1 = 1;
							((ii_data_l) RuntimeNode.get_n(data_a , 0)).title_s = "_START";
							if(1 == sw_y_scroll){
								sw_resize_b = true;
								scroll_y_line_top = 4;
								if(0 == CONTROL_IX[C_HIGH]){
									form_y_max = DatabaseHostNode.form_y_desktop;
								}y_largechange = form_max = form_y_max - scroll_y_line_top + 1 ;
								y_maximum = line_max - scroll_y_line_top + 1;y_maximum = (y_maximum / y_largechange + ((y_maximum % y_largechange == 0) ? 0 : 1)) * y_largechange - 1;
								scroll_cnt_start = 0;
								scroll_cnt_max = line_max - form_y_max;
							}
							if(sw_resize_b){DatabaseHostNode.sc_n.resize_v(1);}
							DatabaseHostNode.title_bar_v();

							if (RuntimeNode.equal_b(RuntimeNode.test_s , "TEST"))
							{
								// The header shows a red TEST banner in test mode and the person's
								// name otherwise; head_c carries that color to the title.
								display_v("****[ TEST ]****" , 1 , 1 , 16 , 'R');RuntimeNode.head_c = 'R';
							}
							else
							{
								display_v(RuntimeNode.person_name_s , 1 , 1 , 16 , 'N');RuntimeNode.head_c = 'N';
							}
							// Menus show their title in brackets, and other programs show the job
							// name in parentheses.
							display_v((('M' == DatabaseHostNode.program_c) ? "[" + RuntimeNode.title_s + "]" : "(" + RuntimeNode.job_name_s + ")") , 1 , 28 , 32 , RuntimeNode.head_c);
							// The password check covers the first program of a run that is not a
							// menu or F program, unless menu security is X.
							if(! RuntimeNode.equal_b(RuntimeNode.menu_security_s , "X")
									&& 'M' != DatabaseHostNode.program_c
									&& 'F' != DatabaseHostNode.program_c
									&& 1 == program_no)
							{
								// A pass date other than the first eight characters of today's
								// date string clears person_security_s.
								if (RuntimeNode.equal_b(DatabaseHostNode.pass_date_s,"") || !RuntimeNode.equal_b(DatabaseHostNode.pass_date_s , RuntimeNode.substring_s(RuntimeNode.date_time_s(RuntimeNode.date_time_now_s() , 0) , 0 , 8))){RuntimeNode.person_security_s = "";}
								// Unless security is A, a remembered person whose password_b(1)
								// returns true goes straight to begin2_v.
								if (!RuntimeNode.equal_b(RuntimeNode.menu_security_s,"A") && !RuntimeNode.equal_b(RuntimeNode.person_security_s,"")) {if (password_b(1)){state = stepBegin2;continue;}}
								// Otherwise the login prompt is drawn: labels, an empty password
								// field and the current person. main_v then takes over with no
								// key, and fetch_b returns true.
								column = line = 0;display_v((string) RuntimeNode.get_n(RuntimeNode.lang_a , DatabaseHostNode.txt_person) , 2 , 4 , DatabaseHostNode.txt_person_cnt , 'N');display_v((string) RuntimeNode.get_n(RuntimeNode.lang_a , DatabaseHostNode.txt_password) , 2 , 14 + DatabaseHostNode.txt_person_cnt , DatabaseHostNode.txt_password_cnt , 'N');now_a = RuntimeNode.security_a;now_kind_s = "PASSWORD";now_n = (ii_data_l) RuntimeNode.get_n(RuntimeNode.security_a , PASSWORD);
								now_n.data_s = "";
								display_v(2);
								now_cnt = PERSON;
								now_n = (ii_data_l) RuntimeNode.get_n(now_a , now_cnt);
								now_n.data_s = RuntimeNode.person_s;
								display_v(2);
								main_v(Keys.None , false , 0);
								return true;
							}
						}
						if(stepBegin2 >= state){
							begin2_v();return true;
						}
					}
				}
			}
		}
		// The specific error states build err_s from the offending cell or mark. For these and
		// stepError, err2_s names the program (number 0 maps to entry 9), the sequence zero-padded
		// to six digits, and the line text, such as "[000120] DATA=...". sw_err is then set to
		// abort.
		if (stepBadName == state){RuntimeNode.err_s = "bad name \"" + WorkStringNode.s + "\"";}else if(stepBadType1 == state){RuntimeNode.err_s = "bad type1 \"" + RuntimeNode.trim_s(SplitCells[2]) + "\"";}else if(stepBadType2 == state){RuntimeNode.err_s = "bad type2 \"" + RuntimeNode.trim_s(SplitCells[3]) + "\"";}else if(stepBadMark == state){RuntimeNode.err_s = "bad mark \"" + RuntimeNode.get_c(SplitCells[0] , idx) + "\"";}else if(stepBadFiller == state){RuntimeNode.err_s = "not numeric or < 1 filler \"" + RuntimeNode.trim_s(SplitCells[2]) + "\"";}if (!(stepError > state))
		{
			if (RuntimeNode.equal_b(programNoText , "")){RuntimeNode.err2_s = "";}else{idx = RuntimeNode.to_int(programNoText);if (0 == idx){idx = 9;}RuntimeNode.err2_s = ((RuntimeNode.count(RuntimeNode.program_name_a) > idx) ? (string) RuntimeNode.get_n(RuntimeNode.program_name_a , idx) : "") + " [" + RuntimeNode.pad_start_s(seq_s, 6 , '0') + "] " + RuntimeNode.prog_s_n.s;}
			RuntimeNode.err3_s = "" ;
			DatabaseHostNode.sw_err = RuntimeNode.SW_ABORT;
			return false;
		}else return false;
	}
}
