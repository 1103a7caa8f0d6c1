/*
 * Parses a script held in stringHelper.program_a as consecutive triples of file number, sequence
 * text and line text, turning its commands and field definitions into state on this instance, on
 * stringHelper and on engine. The single method fetch_b runs one while loop whose stage number
 * inf_procedure picks the block that handles the current line. Blocks test the stage with <=, so a
 * low stage falls through every later block in the same pass, and a stage set without continue is
 * picked up on the next pass. NAME and NAME2 record line ranges that COPY jumps into, and the
 * REPEAT commands jump back to loop starts. It returns true once the script and every open loop
 * are finished, and false after filling the error fields.
 */
using System;
using System.Web;
using System.Windows.Forms;
using System.Data.Odbc;


public partial class ii_program_l {

// fetch routine
public bool fetch_b() {
/////////////
// /* define */
/////////////
const int P_FETCH         = 1;
// Stage numbers for inf_procedure; their order matters because each handling block runs when the
// stage is less than or equal to its own constant, so a line fetched at P_FETCH goes on through
// comment and condition handling in one pass. Every value from P_ERROR up means failure, and
// P_BAD_NAME to P_BAD_FILLER only choose the message written after the loop.
const int P_COMMENT       = 2;
const int P_CONDITION     = 3;
const int P_COND_TRUE     = 4;
const int P_COND_FALSE    = 5;
const int P_COMMAND       = 6;
const int P_BAD_COMMAND   = 7;
const int P_FORMAT        = 8;
const int P_KEY           = 9;
const int P_CHECK         = 10;
const int P_SECTION1      = 11;
const int P_SECTION1_END  = 12;
const int P_TITLE         = 13;
const int P_NEXT          = 14;
const int P_COPY_RETURN   = 15;
const int P_REPEAT        = 16;
const int P_REPEAT0       = 17;
const int P_REPEAT2       = 18;
const int P_END           = 19;
const int P_ERROR         = 21;
const int P_BAD_NAME      = 22;
const int P_BAD_TYPE1     = 23;
const int P_BAD_TYPE2     = 24;
const int P_BAD_MARK      = 25;
const int P_BAD_FILLER    = 26;
//
string data_key_s = "";
// Scratch buffers: name_work_s_n takes the second output of get_data_b when a definition field
// starts with '$', and type_work_s_n takes the type character from set_old_data_data_b.
CsvFieldBuffer name_work_s_n = new CsvFieldBuffer();
CsvFieldBuffer type_work_s_n = new CsvFieldBuffer();
// kind_i links conditions joined by '|': it is reset for every fetched line, becomes 1 when a
// false condition is followed by '|', and 2 when a true one is (see P_COND_TRUE and P_COND_FALSE).
int kind_i = 0;
//
///////////////////
// /* db-controler */
///////////////////
char[] cond_cc = {'+','-'};
// file_s and seq_s keep the first two fields of the current triple for the error line built after
// the loop; cond_s holds a switch's sign while a '%' condition is tested.
String file_s = "";
String cond_s = "";
int inf_i = 0;
int inf_j = 0;
stringHelper.prog_save_s = "";
sw_data = SW_NON;
sw_comment = 0;
sw_comment2 = 0;
column  = 0;
line = begin_line;
//
name_start = 0;
name2_start = 0;
// Three nested loops, each with a start index, a limit and a current count; a loop is open while
// its count is below its limit. REPEAT2 is checked first, then REPEAT, then REPEAT0, so REPEAT2 is
// the innermost and REPEAT0 the outermost.
repeat_start = 0;
repeat_max = 0;
repeat_cnt = 0; 
repeat2_start = 0;
repeat2_max = 0;
repeat2_cnt = 0; 
repeat0_start = 0;
repeat0_max = 0;
repeat0_cnt = 0; 
// program_cnt is the index of the current triple's first field in program_a and advances by three
// per line, so the fourth line starts at index 9.
program_cnt = 0;
//
set_input_start = 0;
keyboard_start_cnt = -1;
keyboard_cnt     = -1;
now_cnt = 0;
sw_program_next = 0;
//
set_input_end_cnt = -1;
data_input_end_cnt = -1;
data_key_cnt = -1;
set_input_start = 0;
//
click_set_top      =  -1;
click_set_bottom   =  -1;
click_data_top     =  -1;
click_data_bottom  =  -1;
sw_x_scroll = 0;
//
line_start  =  4;
line_occurs =  0;
line_offset =  1;
//
column_max      = stringHelper.X_MAX;
column_occurs   = 0;
form_column_offset = 0;
column_offset      = 0;
scroll_cnt_max     = stringHelper.X_MAX;
scroll_cnt_start   = 0;
//
scroll_x_line_top = stringHelper.max_value();
scroll_y_line_top = stringHelper.max_value();
record_max   = 0;
sw_y_scroll  = 0;
record_cnt   = 1;
record_start_cnt = 1;
//
sw_set_input_b     = false;
sw_set_key_input_b = false;
//
page_now  = 0;
page_max  = 0;
line_now  = 1;
form_y_max  = stringHelper.Y_MAX;
line_max  = stringHelper.Y_MAX;
form_x_max  = stringHelper.X_MAX;
form_right_max  = stringHelper.X_MAX;
// program_s starts empty: until PROGRAM= (or the 'T' branch below) sets it, '=' lines, DICTIONARY,
// JOB_PART, PERMISSION, join and TABLE lines and every command after the first switch are skipped
// with P_NEXT.
program_s = "";
w_data_dummy_s_n.s = "";
wmi_s = "";
code39_s = "";
digit11_s = "";
jan_s  = "";
full_size_s = "";
page_s = "";
stringHelper.sw_program = -1;
///////////
// /* inf */
///////////
int     inf_procedure = 0;
int     inf_k = 0;
int     inf_tmp_i = 0;
int     inf2_j = 0;
int     kind2_i = 0;
bool    inf_b = false;
bool    numeric_b = false;
ii_data_l inf_temp_data_n = null;
CsvFieldBuffer inf_value_s_n = null;

/////////////////////
// / T : TIME_JOB
/////////////////////
if ( 'T' == engine.program_c ) {
   // A time job ('T') has PROGRAM= rejected below, so the settings PROGRAM=NOT would make are
   // applied here: permissions and part from the menu, the BEGIN entry of etcList as the target of
   // '=' lines, and program_s set to NOT.
   job_permission_default_s = 
   job_permission_s = 
   sql_permission_s = stringHelper.menu_permission_s;
   job_part_s = stringHelper.part_s;
   sw_data = SW_ETC;
   section_data_n = (ii_data_l)stringHelper.get_n(etcList,BEGIN);
   w_data_n       = (ii_data_l)stringHelper.get_n(etcList,BEGIN);
   program_s =  "NOT";
}
// Each pass handles one stage and continue switches stage at once. Inside the command switches a
// break only leaves the switch, and the checks after each switch turn an error stage into a loop
// exit; the only successful exit is the return in the P_END block.
while (true) {
if (inf_procedure<=P_FETCH) {
    kind_i = 0;
    // The script ends only when no COPY is active and program_cnt has reached program_a_max. Lines
    // that COPY of an '@' name appends to program_a lie past that limit, so they are reached only
    // while copy_end_a holds their end. A pending join is flushed before finishing and the line
    // fields are cleared.
    if (0==stringHelper.count(copy_end_a) && program_cnt>=stringHelper.program_a_max) {
        if (!stringHelper.equal_b(join_cmd_s,"")) {
            join_after_v();
        }
        stringHelper.prog_s_n.s = seq_s = file_s = "";
        inf_procedure = P_END;continue;  // empty set
    }
    // An index past the loaded list does not end the script; P_NEXT steps on and lets
    // P_COPY_RETURN unwind any copy whose range ran past the list.
    if (! (program_cnt<stringHelper.count(stringHelper.program_a))) {
        inf_procedure = P_NEXT;continue;  // empty set
    }
    file_s   = (String)stringHelper.get_n(stringHelper.program_a, program_cnt);
    seq_s    = stringHelper.trim_s((String)stringHelper.get_n(stringHelper.program_a, program_cnt + 1));
    stringHelper.prog_s_n.s = stringHelper.trim_s((String)stringHelper.get_n(stringHelper.program_a, program_cnt + 2));
    // Placeholders are replaced when the line is fetched, so each pass of a loop sees the current
    // counts. $$, $- and $+ use the REPEAT0 count if non-zero, otherwise a non-zero REPEAT2 count;
    // ##, #- and #+ use the REPEAT count. With repeat_cnt 3, 'A##B#+' becomes 'A3B4'.
    if (0!=repeat0_cnt) stringHelper.prog_s_n.s = stringHelper.replace_s(stringHelper.replace_s(stringHelper.replace_s(stringHelper.prog_s_n.s,"$$",""+repeat0_cnt), "$-",""+(repeat0_cnt-1)), "$+",""+(repeat0_cnt+1));
    else if (0!=repeat2_cnt) stringHelper.prog_s_n.s = stringHelper.replace_s(stringHelper.replace_s(stringHelper.replace_s(stringHelper.prog_s_n.s,"$$",""+repeat2_cnt), "$-",""+(repeat2_cnt-1)), "$+",""+(repeat2_cnt+1));
    if (0!=repeat_cnt) stringHelper.prog_s_n.s = stringHelper.replace_s(stringHelper.replace_s(stringHelper.replace_s(stringHelper.prog_s_n.s,"##",""+repeat_cnt), "#-",""+(repeat_cnt-1)), "#+",""+(repeat_cnt+1));
    // ~~ becomes the menu permission, ~- the part and ~+ the two joined; prog_n.i then restarts at
    // 0 as the read position that prog_left_b and prog_word_b consume from.
    stringHelper.prog_s_n.s = stringHelper.replace_s(stringHelper.prog_s_n.s, "~~", stringHelper.menu_permission_s);
    stringHelper.prog_s_n.s = stringHelper.replace_s(stringHelper.prog_s_n.s, "~+", stringHelper.menu_permission_s + stringHelper.part_s);
    stringHelper.prog_s_n.s = stringHelper.replace_s(stringHelper.prog_s_n.s, "~-", stringHelper.part_s);
    //    
    stringHelper.prog_n.i = 0;
  }
if (inf_procedure<=P_COMMENT) {
    // A leading '*' makes the whole line a comment. COMMENT_BEGIN and COMMENT2_BEGIN open a
    // comment block; COMMENT_END closes both kinds, while COMMENT2_END closes only the second.
    if (stringHelper.prog_left_b("*")) {
        inf_procedure = P_NEXT;continue;  // comment
    }
    if (stringHelper.prog_left_b("COMMENT_BEGIN")) {
        sw_comment = 1;
        inf_procedure = P_NEXT;continue;  // comment
    }
    if (stringHelper.prog_left_b("COMMENT2_BEGIN")) {
        sw_comment2 = 1;
        inf_procedure = P_NEXT;continue;  // comment2
    }
    if (stringHelper.prog_left_b("COMMENT_END")) {
        sw_comment = 0;
        sw_comment2 = 0;
        inf_procedure = P_NEXT;continue;  // comment
    }
    if (stringHelper.prog_left_b("COMMENT2_END")) {
        sw_comment2 = 0;
        inf_procedure = P_NEXT;continue;  // comment2
    }
    // Inside a comment block a line still goes through condition parsing, but a line that reaches
    // the command stage is dropped by the sw_comment test at the end of the condition chain.
    if (1==sw_comment || 1==sw_comment2) {
        inf_procedure = P_CONDITION;continue;  // comment
    }
    // -----------------
    // / section =
    // -----------------
    if (stringHelper.prog_left_b("=")) {
        // '=' lines append their text and a newline to section2_s of section_data_n, which needs a
        // prior section switch (SW_NON is an error); in SW_BEGIN_END mode the same text also goes
        // to the END entry of etcList.
        if (stringHelper.equal_b(program_s, "")) {
            inf_procedure = P_NEXT;continue;  // loop
        }
        if (SW_NON == sw_data) {
            stringHelper.err_s = "not after (DATA=,SET=,SQL=,START,STOP_BEFORE,STOP_AFTER,BEGIN_END,END)";
            inf_procedure = P_ERROR;break;
        }
        section_data_n.section2_s += stringHelper.substring_s(stringHelper.prog_s_n.s,stringHelper.prog_n.i) + stringHelper.new_line_s();
        if (SW_BEGIN_END == sw_data) {
            inf_temp_data_n = (ii_data_l)stringHelper.get_n(etcList,END);
            inf_temp_data_n.section2_s += stringHelper.substring_s(stringHelper.prog_s_n.s,stringHelper.prog_n.i) + stringHelper.new_line_s();
        }
        inf_procedure = P_NEXT;continue;  // loop
    }
}
if (inf_procedure<=P_CONDITION) {
    // condition
    if (stringHelper.prog_left_b("%")) {
        // %name followed by '+' or '-' tests a switch in stringHelper.sw_a. The switch counts as
        // '-' only when its value is exactly '-'; a missing switch or any other value counts as
        // '+'. The condition is true when the written sign matches: with X set to '-', '%X-' is
        // true and '%X+' false. A missing sign or an empty name is an error.
        inf_i = stringHelper.index_any(stringHelper.prog_s_n.s,cond_cc,stringHelper.prog_n.i);
        if (stringHelper.equal_b(inf_i,-1,stringHelper.prog_n.i)) {
            inf_procedure = P_ERROR;break;  // error
        }
        cond_s = stringHelper.substring_s(stringHelper.prog_s_n.s,stringHelper.prog_n.i,inf_i - stringHelper.prog_n.i);
        if (engine.get_name_b(stringHelper.sw_a,cond_s)) {
            cond_s = engine.get_name_data_n.data_s;
            if (!stringHelper.equal_b(cond_s,"-")) cond_s = "+";
        } else cond_s = "+";
        // Reading resumes right after the sign.
        stringHelper.prog_n.i = inf_i + 1;
        if (stringHelper.get_c(stringHelper.prog_s_n.s,inf_i) == stringHelper.get_c(cond_s,0)) {
            inf_procedure = P_COND_TRUE;
        } else {
            inf_procedure = P_COND_FALSE;
        }
    } else {
        // num
        inf_i = stringHelper.prog_n.i;
        // A leading run of digits is compared through sw_check_b with the REPEAT count formatted
        // by to_string_s to the same number of characters. A result of 2 means true, 1 means
        // false, and any other value leaves the line undecided so the next test runs.
        while (stringHelper.length(stringHelper.prog_s_n.s) > inf_i && '0' <= stringHelper.get_c(stringHelper.prog_s_n.s,inf_i) && '9' >= stringHelper.get_c(stringHelper.prog_s_n.s,inf_i)) {
            ++inf_i;
        }
        if (inf_i!=stringHelper.prog_n.i) {
            if (2==(inf_i = sw_check_b(inf_i - stringHelper.prog_n.i,""+stringHelper.to_string_s(repeat_cnt,inf_i - stringHelper.prog_n.i),""))) {
                inf_procedure = P_COND_TRUE;
                continue;  // continue
            } else if (1==inf_i) {
                inf_procedure = P_COND_FALSE;
                continue;  // loop
            }
        }
        // '$' followed by digits does the same with the REPEAT0 count when it is non-zero,
        // otherwise with the REPEAT2 count; a result of 1 from either makes the condition false
        // through the shared test.
        if (stringHelper.prog_left_b("$")) {
            inf_i = stringHelper.prog_n.i;
            while (stringHelper.length(stringHelper.prog_s_n.s) > inf_i && '0' <= stringHelper.get_c(stringHelper.prog_s_n.s,inf_i) && '9' >= stringHelper.get_c(stringHelper.prog_s_n.s,inf_i)) {
                ++inf_i;
            }
            if (inf_i!=stringHelper.prog_n.i) {
                if (0!=repeat0_cnt) {
                    if (2==(inf_i = sw_check_b(inf_i - stringHelper.prog_n.i,""+stringHelper.to_string_s(repeat0_cnt,inf_i - stringHelper.prog_n.i),""))) {
                        inf_procedure = P_COND_TRUE;
                        continue;  // continue
                    }
                } else {
                    if (2==(inf_i = sw_check_b(inf_i - stringHelper.prog_n.i,""+stringHelper.to_string_s(repeat2_cnt,inf_i - stringHelper.prog_n.i),""))) {
                        inf_procedure = P_COND_TRUE;
                        continue;  // continue
                    }
                }
                if (1==inf_i) {
                    inf_procedure = P_COND_FALSE;
                    continue;  // loop
                }
            }
        }
        // The remaining prefixes are tried in order through sw_check_b with kinds 1 to 6, 10 and
        // 11, against stringHelper.os_c and db_c, lang_s, program_s, test_s and 'MENU_' plus
        // menu_kind_s. The first kind returning 1 or 2 decides. If none does, the text is a
        // command, unless a comment block is open or kind_i is 1, in which case the line is
        // skipped.
        if (2==(inf_i = sw_check_b(1,""+stringHelper.os_c,""+stringHelper.db_c))) {
            inf_procedure = P_COND_TRUE;
        } else if (1==inf_i) {
            inf_procedure = P_COND_FALSE;
        } else if (2==(inf_i = sw_check_b(2,stringHelper.lang_s,""))) {
            inf_procedure = P_COND_TRUE;
        } else if (1==inf_i) {
            inf_procedure = P_COND_FALSE;
        } else if (2==(inf_i = sw_check_b(3,program_s,""))) {
            inf_procedure = P_COND_TRUE;
        } else if (1==inf_i) {
            inf_procedure = P_COND_FALSE;
        } else if (2==(inf_i = sw_check_b(4,stringHelper.test_s,""))) {
            inf_procedure = P_COND_TRUE;
        } else if (1==inf_i) {
            inf_procedure = P_COND_FALSE;
        } else if (2==(inf_i = sw_check_b(5,program_s,""))) {
            inf_procedure = P_COND_TRUE;
        } else if (1==inf_i) {
            inf_procedure = P_COND_FALSE;
        } else if (2==(inf_i = sw_check_b(6,program_s,""))) {
            inf_procedure = P_COND_TRUE;
        } else if (1==inf_i) {
            inf_procedure = P_COND_FALSE;
        } else if (2==(inf_i = sw_check_b(10,"MENU_"+stringHelper.menu_kind_s,""))) {
            inf_procedure = P_COND_TRUE;
        } else if (1==inf_i) {
            inf_procedure = P_COND_FALSE;
        } else if (2==(inf_i = sw_check_b(11,"MENU_"+stringHelper.menu_kind_s,""))) {
            inf_procedure = P_COND_TRUE;
        } else if (1==inf_i) {
            inf_procedure = P_COND_FALSE;
        } else if (1==sw_comment || 1==sw_comment2 || 1==kind_i) {
            inf_procedure = P_NEXT;continue;  // loop
        } else inf_procedure = P_COMMAND;
    }
} else if (inf_procedure<=P_COND_TRUE) {
    // After a true condition a following '|' sets kind_i to 2, so a later false condition on the
    // same line does not cancel it; blanks are skipped and the rest is parsed again from
    // P_COMMENT, which allows several conditions in a row.
    if (stringHelper.prog_left_b("|")) kind_i = 2; else kind_i = 0;
    for ( ; stringHelper.prog_n.i<stringHelper.length(stringHelper.prog_s_n.s); ++stringHelper.prog_n.i) {
        if (' '!=stringHelper.get_c(stringHelper.prog_s_n.s,stringHelper.prog_n.i)) {
            break;
        }
    }
    inf_procedure = P_COMMENT;
} else if (inf_procedure<=P_COND_FALSE) {
    // After a false condition '|' gives another chance: kind_i becomes 1 unless already 2, and the
    // rest is parsed again. Without '|' the line is dropped unless kind_i is 2, which is reset so
    // parsing goes on. For '%A+|%B+ X' with A '-' and B '+': A is false, '|' sets kind_i to 1, B
    // is true with no '|' after it so kind_i returns to 0, and X runs; with both '-', B is false
    // without '|' and the line is skipped.
    if (stringHelper.prog_left_b("|")) {
        if (0==kind_i) kind_i = 1;
        for ( ; stringHelper.prog_n.i<stringHelper.length(stringHelper.prog_s_n.s); ++stringHelper.prog_n.i) {
            if (' '!=stringHelper.get_c(stringHelper.prog_s_n.s,stringHelper.prog_n.i)) {
                break;
            }
        }
        inf_procedure = P_COMMENT;
    } else if (2==kind_i) {
        kind_i = 0;
        inf_procedure = P_COMMENT;
    } else inf_procedure = P_NEXT;
} else {
    // command & variable
    if (inf_procedure<=P_COMMAND) {
        // -----------------
        // / command =
        // -----------------
        // cmd
        inf_b = stringHelper.prog_word_b(joinTarget, "=");
        // The command word is the text before '='. When none is read, the line is ignored before
        // PROGRAM= and otherwise goes to P_BAD_COMMAND, which still skips an empty word.
        cmd_s = joinTarget.s;
        if (! inf_b) {
            if (stringHelper.equal_b(program_s, "")) {
                inf_procedure = P_NEXT;continue;  // loop
            } else {
                inf_procedure = P_BAD_COMMAND;continue;  // error
            }
        }
        cmd_s = stringHelper.upper_s(cmd_s);
        // JOIN_KEY, JOIN_ON and JOIN_WHERE only extend a join opened by a join command other than
        // COMMA, and they keep it open. JOIN_KEY text accumulates and may list no more columns
        // than the join's index supplied: with two entries in join_key_my_a, 'A,B,C' fails as 3>2.
        // JOIN_ON and JOIN_WHERE lines are joined with newlines.
        if (stringHelper.equal_b(cmd_s,"JOIN_KEY")) {
           if (stringHelper.equal_b(program_s, "")) {
               inf_procedure = P_NEXT;continue;
           }
           if (stringHelper.equal_b(join_cmd_s,"","COMMA")) {
               stringHelper.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
               inf_procedure = P_ERROR;break;
           }
           join_key_s += stringHelper.trim_s(stringHelper.substring_s(stringHelper.prog_s_n.s,stringHelper.prog_n.i));
           splitParts = stringHelper.split_sx(join_key_s,',');
           if (stringHelper.count(splitParts) > stringHelper.count(join_key_my_a)) {
               stringHelper.err_s = "over (index) (" + stringHelper.count(splitParts) + ">" + stringHelper.count(join_key_my_a) + ")";
               inf_procedure = P_ERROR;break;
           }
           inf_procedure = P_NEXT;continue;
        } else if (stringHelper.equal_b(cmd_s,"JOIN_ON","JOIN_WHERE")) {
           if (stringHelper.equal_b(program_s, "")) {
               inf_procedure = P_NEXT;continue;
           }
           if (stringHelper.equal_b(join_cmd_s,"","COMMA")) {
               stringHelper.err_s = "not after (INNER=,LEFT=,RIGHT=,FULL=)";
               inf_procedure = P_ERROR;break;
           }
           join_on_s += (stringHelper.equal_b(join_on_s,"")? "": stringHelper.new_line_s()) +
                           stringHelper.substring_s(stringHelper.prog_s_n.s,stringHelper.prog_n.i);
           inf_procedure = P_NEXT;continue;
        } else {
           // Any other command first closes a pending join through join_after_v, so join lines
           // must come before the next command.
           if (!stringHelper.equal_b(join_cmd_s,"")) {
               join_after_v();
           }
        }
        // cmd cord
        inf_procedure = P_COMMAND;
        // The stage stays P_COMMAND for commands this switch does not handle, and those go on to
        // the second switch.
        switch (cmd_s) {
           // COPY= runs a named block like a subroutine. The name is looked up in name_a, which
           // NAME and NAME2 fill. An '@' name not found there is loaded once from the database,
           // cached in copy_etc_name_a with its start and end in program_a, and then registered in
           // name_a so later COPY lines find it directly. Any other unknown name is an error.
           case "COPY" :
              if (!data_set_b(name_copy_s_n, 2)) {
                  inf_procedure = P_ERROR;break;  // error
              }
              //
              if (stringHelper.equal_b(name_copy_s_n.s, "")) {
                  stringHelper.err_s = "COPY is null";
                  inf_procedure = P_ERROR;break;
              }
              else if (-1==(inf_i = stringHelper.index(name_a,name_copy_s_n.s))) if (stringHelper.starts_with_b(name_copy_s_n.s,"@")) {
                     if (-1==(inf_i = stringHelper.index(stringHelper.copy_etc_name_a,name_copy_s_n.s))) {
                        // Reads the ZZZZZZ_COPY rows of _ETC_TABLE whose first 25 characters of
                        // SYSTEM_KEY2, trimmed, equal the name without '@' (single quotes
                        // doubled), keeping only rows whose Z_CANCEL is one blank, ordered by the
                        // second selected column. Each value of the result list is appended to
                        // program_a; the three selected columns ('9', five characters of
                        // SYSTEM_KEY2 from position 26, and SYSTEM_ETC) line up with the file,
                        // sequence and text fields read at P_FETCH.
                        if (0!=engine.sql_n.sql_dbo_zzzz("SELECT '9'," + engine.db_n.substr_s + "(SYSTEM_KEY2" + engine.db_n.from_s + "26" + engine.db_n.for_s + "5),SYSTEM_ETC FROM " + engine.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE WHERE SYSTEM_KEY1='ZZZZZZ_COPY' AND " + ('F'==stringHelper.db_c? "": "R") + "TRIM(" 
                               + engine.db_n.substr_s + "(SYSTEM_KEY2" + engine.db_n.from_s + "1" + engine.db_n.for_s + "25))='"
                               + stringHelper.replace_s(stringHelper.substring_s(name_copy_s_n.s,1), "'", "''") + "' AND Z_CANCEL=' ' ORDER BY 2")) {
                            stringHelper.err_s = "bad (program) ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + stringHelper.substring_s(name_copy_s_n.s,1) + ")";
                            inf_procedure = P_ERROR;break;
                        }
                        if (0==stringHelper.count(engine.sql_n.sql_a)) {
                            stringHelper.err_s = "not found ZZZZZZ_ETC_TABLE/ZZZZZZ_COPY(" + stringHelper.substring_s(name_copy_s_n.s,1) + ")";
                            inf_procedure = P_ERROR;break;
                        }
                        stringHelper.add_v(stringHelper.copy_etc_name_a,name_copy_s_n.s);
                        stringHelper.add_v(stringHelper.copy_etc_start_a, stringHelper.count(stringHelper.program_a));
                        for (inf_i=0; inf_i<stringHelper.count(engine.sql_n.sql_a); ++inf_i) stringHelper.add_v(stringHelper.program_a,stringHelper.get_n(engine.sql_n.sql_a,inf_i));
                        stringHelper.clear_v(engine.sql_n.sql_a);
                        stringHelper.add_v(stringHelper.copy_etc_end_a, stringHelper.count(stringHelper.program_a));
                        // inf_i is pointed at the new cache slot so the registration below uses
                        // it.
                        inf_i = stringHelper.count(stringHelper.copy_etc_end_a) - 1;
                     }
                     stringHelper.add_v(name_a,stringHelper.get_n(stringHelper.copy_etc_name_a,inf_i));
                     stringHelper.add_v(name_start_a,stringHelper.get_n(stringHelper.copy_etc_start_a,inf_i));
                     stringHelper.add_v(name_end_a,stringHelper.get_n(stringHelper.copy_etc_end_a,inf_i));
                     inf_i = stringHelper.count(name_end_a) - 1;
                 } else {
                     stringHelper.err_s = "not found (NAME? =" + name_copy_s_n.s + ")";
                     inf_procedure = P_ERROR;break;
                 }
              // An empty block is skipped. Otherwise the index of the line after COPY is pushed on
              // copy_save_a and the block end on copy_end_a, and reading jumps to the block start;
              // P_COPY_RETURN pops both when the end is reached, so a copied block may itself
              // COPY.
              if ((int)stringHelper.get_n(name_end_a, inf_i) <= (int)stringHelper.get_n(name_start_a, inf_i)) {
                  inf_procedure = P_NEXT;continue;
              }
              stringHelper.add_v(copy_save_a, program_cnt + 3);
              stringHelper.add_v(copy_end_a, (int)stringHelper.get_n(name_end_a, inf_i));
              program_cnt = (int)stringHelper.get_n(name_start_a, inf_i);
              inf_procedure = P_FETCH;continue;
           case "DICTIONARY" :
              if (stringHelper.equal_b(program_s,"")) {
                 inf_procedure = P_NEXT;continue;
              }
              if (!data_set_b(joinTarget)) {
                  inf_procedure = P_ERROR;break;  // error
              }
              //
              if (0!=engine.sql_n.set_dictionary(table_a,joinTarget.s,stringHelper.inp_out_s,job_permission_s)) {
                   inf_procedure = P_ERROR;break;
              }
              inf_procedure = P_NEXT;continue;
           // NAME= closes any open NAME2 and NAME block, then opens a new one. A block covers the
           // lines after its NAME line up to but not including the next NAME line: NAME=A at index
           // 30 followed by NAME= at index 42 records A with start 33 and end 42, three lines. A
           // block without lines or a name already recorded is an error; an empty name only
           // closes.
           case "NAME" :
              if (0!=name2_start) {
                  if (name2_start==program_cnt) {
                      stringHelper.err_s = "program is null (NAME2=" + name2_name_n.s + ")";
                      inf_procedure = P_ERROR;break;
                  } 
                  stringHelper.add_v(name_a, name2_name_n.s);
                  stringHelper.add_v(name_start_a, name2_start);
                  stringHelper.add_v(name_end_a, program_cnt);
                  name2_start = 0;
              }
              if (0 != name_start) {
                  if (name_start==program_cnt) {
                      stringHelper.err_s = "program is null (NAME=" + name_name_n.s + ")";
                      inf_procedure = P_ERROR;break;
                  } 
                  stringHelper.add_v(name_a, name_name_n.s);
                  stringHelper.add_v(name_start_a, name_start);
                  stringHelper.add_v(name_end_a, program_cnt);
                  name_start = 0;
              }
              if (!data_set_b(name_name_n, 1)) {
                  inf_procedure = P_ERROR;break;  // error
              }
              if (-1 != stringHelper.index(name_a,name_name_n.s)) {
                  stringHelper.err_s = "same (NAME) (NAME?=" + name_name_n.s + ")";
                  inf_procedure = P_ERROR;break; // error
              }
              if (!stringHelper.equal_b(name_name_n.s,"")) name_start = program_cnt + 3;
              inf_procedure = P_NEXT;continue;
           // NAME2= is ignored while a copy runs. It closes only an open NAME2 block, so a NAME
           // block can stay open around it, and its name must differ from every recorded name and
           // from name_name_n.
           case "NAME2" :
              if (stringHelper.count(copy_save_a) > 0) {
                  inf_procedure = P_NEXT;continue;  // erase
              }
              if (0!=name2_start) {
                  if (name2_start==program_cnt) {
                      stringHelper.err_s = "program is null (NAME2=" + name2_name_n.s + ")";
                      inf_procedure = P_ERROR;break;
                  } 
                  stringHelper.add_v(name_a, name2_name_n.s);
                  stringHelper.add_v(name_start_a, name2_start);
                  stringHelper.add_v(name_end_a, program_cnt);
                  name2_start = 0;
              }
              if (!data_set_b(name2_name_n, 1)) {
                  inf_procedure = P_ERROR;break;  // error
              }
              if (-1 != stringHelper.index(name_a,name2_name_n.s) || (!stringHelper.equal_b(name2_name_n.s,"") && stringHelper.equal_b(name_name_n.s, name2_name_n.s))) {
                  stringHelper.err_s = "find (same name) (NAME?=" + name2_name_n.s + ")";
                  inf_procedure = P_ERROR;break; // error
              }
              if (!stringHelper.equal_b(name2_name_n.s,"")) name2_start = program_cnt + 3;
              inf_procedure = P_NEXT;continue;
           // JOB_PART= and PERMISSION=/JOB_PERMISSION= are refused when engine.program_c is 'M' or
           // 'T'; engine checks the value before it replaces the part, or all three permission
           // fields at once.
           case "JOB_PART" :
              if (stringHelper.equal_b(program_s,"")) {
                 inf_procedure = P_NEXT;continue;
              }
              if ('M' == engine.program_c) {
                  stringHelper.err_s = "not use (i?_menu.txt)";
                  inf_procedure = P_ERROR;break;  // error
              }
              if ('T' == engine.program_c) {
                  stringHelper.err_s = "not use (time-job)";
                  inf_procedure = P_ERROR;break;  // error
              }
              if (!data_set_b(joinTarget, 2)) {
                  inf_procedure = P_ERROR;break;  // error
              }
              if (!engine.check_part_b(joinTarget.s,cmd_s + "=")) {
                   inf_procedure = P_ERROR;break;
              }
              job_part_s = joinTarget.s;
              inf_procedure = P_NEXT;continue;  // loop
           case "PERMISSION" :
           case "JOB_PERMISSION" :
              if (stringHelper.equal_b(program_s,"")) {
                 inf_procedure = P_NEXT;continue;
              }
              if ('M' == engine.program_c) {
                  stringHelper.err_s = "not use (i?_menu.txt)";
                  inf_procedure = P_ERROR;break;  // error
              }
              if ('T' == engine.program_c) {
                  stringHelper.err_s = "not use (time-job)";
                  inf_procedure = P_ERROR;break;  // error
              }
              if (!data_set_b(joinTarget, 2)) {
                  inf_procedure = P_ERROR;break;  // error
              }
              if (!engine.check_permission_b(joinTarget.s,cmd_s + "=")) {
                   inf_procedure = P_ERROR;break;
              }
              job_permission_default_s = 
              job_permission_s = 
              sql_permission_s = joinTarget.s;
              inf_procedure = P_NEXT;continue;  // loop
           // FROM=alias,table sets the main table. It is refused for program_c 'M' or 'J' and once
           // keep_alias_a holds any alias; with fewer than two fields nothing is set.
           case "FROM" :
              if ('M' == engine.program_c) {
                  stringHelper.err_s = "not use (i?_menu.txt)";
                  inf_procedure = P_ERROR;break;  // error
              }
              if ('J' == engine.program_c) {
                  stringHelper.err_s = "not use (MENU)";
                  inf_procedure = P_ERROR;break;  // error
              }
              if (0 < stringHelper.count(keep_alias_a)) {
                  stringHelper.err_s = "only one (FROM)";
                  inf_procedure = P_ERROR;break;
              }
              splitParts = stringHelper.split_sx(stringHelper.substring_s(stringHelper.prog_s_n.s,stringHelper.prog_n.i),',');
              if (1 < stringHelper.count(splitParts)) {
                 table_alias_s = engine.alias_s(stringHelper.trim_s(splitParts[0]));
                 table_s       = stringHelper.trim_s(splitParts[1]);
                 if (!set_table_b()) {
                      inf_procedure = P_ERROR;break;
                 }
              }
              inf_procedure = P_NEXT;continue;  // loop
           // PROGRAM=kind[,alias,table] resets permissions and part to the menu values and takes
           // the upper-cased kind, menu_kind_s when blank, which must be OUTPUT, INPUT or NOT. It
           // points '=' lines at the BEGIN entry and sets switches that '%' conditions read:
           // Z_CANCEL_SELECT '-' and Z_CANCEL_WHERE '+' for OUTPUT, the reverse otherwise, and
           // every ZZZZZZ_SQL_ switch '+'. Alias and table are taken only when both are given.
           case "PROGRAM" :
              if ('M' == engine.program_c) {
                  stringHelper.err_s = "not use (i?_menu.txt)";
                  inf_procedure = P_ERROR;break;  // error
              }
              if ('T' == engine.program_c) {
                  stringHelper.err_s = "not use (time-job)";
                  inf_procedure = P_ERROR;break;  // error
              }
              job_permission_default_s = 
              job_permission_s = 
              sql_permission_s = stringHelper.menu_permission_s;
              job_part_s = stringHelper.part_s;
              //
              splitParts = stringHelper.split_sx(stringHelper.substring_s(stringHelper.prog_s_n.s,stringHelper.prog_n.i),',');
              program_s = stringHelper.upper_s(stringHelper.trim_s(splitParts[0]));
              if (stringHelper.equal_b(program_s, "")) program_s = stringHelper.menu_kind_s;
              if (!stringHelper.equal_b(program_s, "OUTPUT","INPUT","NOT")) {
                   stringHelper.err_s = stringHelper.equal_err_s;
                   inf_procedure = P_ERROR;break;
              }
              sw_data = SW_ETC;
              section_data_n = (ii_data_l)stringHelper.get_n(etcList,BEGIN);
              w_data_n       = (ii_data_l)stringHelper.get_n(etcList,BEGIN);
              selectText = stringHelper.inp_out_s;
              engine.set_name_data_b(stringHelper.sw_a,"Z_CANCEL_SELECT", 
                 stringHelper.equal_b(program_s, "OUTPUT")? "-": "+");
              engine.set_name_data_b(stringHelper.sw_a,"Z_CANCEL_WHERE", 
                 stringHelper.equal_b(program_s, "OUTPUT")? "+": "-");
              engine.set_name_data_b(stringHelper.sw_a,"ZZZZZZ_SQL_SELECT","+");
              engine.set_name_data_b(stringHelper.sw_a,"ZZZZZZ_SQL_FROM","+");
              engine.set_name_data_b(stringHelper.sw_a,"ZZZZZZ_SQL_LEFT","+");
              engine.set_name_data_b(stringHelper.sw_a,"ZZZZZZ_SQL_WHERE","+");
              engine.set_name_data_b(stringHelper.sw_a,"ZZZZZZ_SQL_GROUP","+");
              engine.set_name_data_b(stringHelper.sw_a,"ZZZZZZ_SQL_HAVING","+");
              engine.set_name_data_b(stringHelper.sw_a,"ZZZZZZ_SQL_ORDER","+");
              if (2 < stringHelper.count(splitParts)) {
                 table_alias_s = engine.alias_s(stringHelper.trim_s(splitParts[1]));
                 table_s       = stringHelper.trim_s(splitParts[2]);
                 if (!set_table_b()) {
                      inf_procedure = P_ERROR;break;
                 }
              }
              inf_procedure = P_NEXT;continue;  // loop
           // A REPEAT= line both closes and opens. If a REPEAT2 loop is still counting it acts as
           // that loop's end; else if the REPEAT loop is, it jumps back for the next count.
           // Otherwise finished loops are cleared and a new one is read: with firstHolder 3 and
           // secondHolder 1 the count starts at 1 with limit 3, the body up to the next REPEAT=
           // line runs with counts 1, 2 and 3, and when the count reaches 3 that line reads its
           // own values. If firstHolder is below secondHolder no loop opens.
           case "REPEAT" :
              if (!(repeat2_cnt < repeat2_max)) {
                 repeat2_cnt = repeat2_max = repeat2_start = 0;
                 // 
                 if (!(repeat_cnt < repeat_max)) {
                    repeat_cnt = repeat_max = repeat_start = 0;
                    // 
                    if (!repeat_set_b(firstHolder,secondHolder)) {
                        inf_procedure = P_ERROR;break;
                    }
                    if (!(firstHolder.i<secondHolder.i)) {
                       repeat_max   = firstHolder.i;
                       repeat_cnt   = secondHolder.i;
                       repeat_start = program_cnt + 3;
                    }
                 } else {
                    inf_procedure = P_REPEAT;
                    continue;  // loop
                 }
              } else {
                 inf_procedure = P_REPEAT2;
                 continue;  // loop2
              } 
              inf_procedure = P_NEXT;continue;
           // REPEAT0= checks REPEAT2, then REPEAT, then REPEAT0 the same way, so it also ends the
           // two inner loops; its count feeds the '$' placeholders and conditions.
           case "REPEAT0" :
              if (!(repeat2_cnt < repeat2_max)) {
                 repeat2_cnt = repeat2_max = repeat2_start = 0;
                 // 
                 if (!(repeat_cnt < repeat_max)) {
                    repeat_cnt = repeat_max = repeat_start = 0;
                    //
                    if (!(repeat0_cnt < repeat0_max)) {
                       repeat0_cnt = repeat0_max = repeat0_start = 0;
                       // 
                       if (!repeat_set_b(firstHolder,secondHolder)) {
                           inf_procedure = P_ERROR;break;
                       }
                       if (!(firstHolder.i<secondHolder.i)) {
                          repeat0_max   = firstHolder.i;
                          repeat0_cnt   = secondHolder.i;
                          repeat0_start = program_cnt + 3;
                       }
                    } else {
                       inf_procedure = P_REPEAT0;
                       continue;  // loop0
                    }
                 } else {
                    inf_procedure = P_REPEAT;
                    continue;  // loop
                 }
              } else {
                 inf_procedure = P_REPEAT2;
                 continue;  // loop2
              } 
              inf_procedure = P_NEXT;continue;
           // REPEAT2= looks only at its own loop.
           case "REPEAT2" :
              if (!(repeat2_cnt < repeat2_max)) {
                 repeat2_cnt = repeat2_max = repeat2_start = 0;
                 // 
                 if (!repeat_set_b(firstHolder,secondHolder)) {
                     inf_procedure = P_ERROR;break;
                 }
                 if (!(firstHolder.i<secondHolder.i)) {
                    repeat2_max   = firstHolder.i;
                    repeat2_cnt   = secondHolder.i;
                    repeat2_start = program_cnt + 3;
                 }
              } else {
                 inf_procedure = P_REPEAT2;
                 continue;  // loop2
              }
              inf_procedure = P_NEXT;continue;
           // TABLE=alias,table adds a table; the join commands do the same and also record a join,
           // which needs a main alias from PROGRAM or FROM first. The alias from engine.alias_s
           // may not start with 'S' or repeat one already in keep_alias_a.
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
              if (!stringHelper.equal_b(cmd_s,"TABLE")) {
                  if (stringHelper.equal_b(program_s,"")) {
                      inf_procedure = P_NEXT;continue;
                  }
                  join_cmd_s = cmd_s;
                  if (stringHelper.equal_b(table_alias_s,"")) {
                      stringHelper.err_s = "not after(PROGRAM=...TABLE)";
                      inf_procedure = P_ERROR;break;  // error
                  }
              }
              //
              if (stringHelper.equal_b(program_s,"")) {
                 inf_procedure = P_NEXT;continue;
              }
              //     0         1         2      3
              // 'G':alias,'R':table,'L':check,'I':index
              splitParts = stringHelper.split_sx(stringHelper.substring_s(stringHelper.prog_s_n.s,stringHelper.prog_n.i),',');
              //
              if (2 > stringHelper.count(splitParts)) {
                 stringHelper.err_s = "not found (,)";
                 inf_procedure = P_ERROR;break;
              }
              joinTarget.s = engine.alias_s(stringHelper.trim_s(splitParts[0]));
              if (stringHelper.starts_with_b(joinTarget.s,"S")) {
                  stringHelper.err_s = "bad (alias name S..) (" + joinTarget.s + ") ";
                  inf_procedure = P_ERROR;break;  // error
              }
              //
              for (inf_i=0; inf_i<stringHelper.count(keep_alias_a); ++inf_i) 
                 if (stringHelper.equal_b(joinTarget.s, (String)stringHelper.get_n(keep_alias_a,inf_i))) {
                    stringHelper.err_s = "find (same alias name) \"&" + joinTarget.s + "\"";
                    inf_procedure = P_ERROR;break;
                 }
              // A duplicate found in the loop only ends the loop, so the stage is checked again
              // here.
              if (P_ERROR==inf_procedure) break;
              stringHelper.add_v(keep_alias_a, joinTarget.s);
              stringHelper.add_v(keep_table_a, stringHelper.trim_s(splitParts[1]));
              if (0!=engine.sql_n.set_table(table_a,"&"+joinTarget.s,engine.edit_s(stringHelper.trim_s(splitParts[1])),stringHelper.inp_out_s,0)) {
                   inf_procedure = P_ERROR;break;
              }
              //     0              1              2      3
              // join_alias_other+:main_file_alias, &file, index_no,
              if (! stringHelper.equal_b(join_cmd_s,"")) {
                  for (inf_i=0; inf_i<stringHelper.count(join_alias_my_a); ++inf_i) 
                     if (stringHelper.equal_b(joinTarget.s, (String)stringHelper.get_n(join_alias_my_a,inf_i))) {
                        stringHelper.err_s = "find (same alias name) \"&" + joinTarget.s + "\"";
                        inf_procedure = P_ERROR;break;
                     }
                  stringHelper.add_v(join_alias_my_a, joinTarget.s);
                  join_table_s       = stringHelper.trim_s(splitParts[1]);
                  joinTarget.s = (2<stringHelper.count(splitParts)? engine.alias_s(stringHelper.trim_s(splitParts[2])): "");
                  if (stringHelper.equal_b(joinTarget.s, "")) joinTarget.s = (String)stringHelper.get_n(join_alias_my_a, 0);
                  else {
                     for (inf_i=0; inf_i<stringHelper.count(join_alias_my_a); ++inf_i) 
                         if (stringHelper.equal_b(joinTarget.s, (String)stringHelper.get_n(join_alias_my_a,inf_i))) break;
                     if (inf_i==stringHelper.count(join_alias_my_a)) {
                        stringHelper.err_s = "not found (alias name) (&" + joinTarget.s + ") ";
                        inf_procedure = P_ERROR;break;
                     }
                  }
                  if (P_ERROR==inf_procedure) break;
                  stringHelper.add_v(join_alias_other_a, joinTarget.s);
                  joinTarget.s = (3<stringHelper.count(splitParts)? stringHelper.trim_s(splitParts[3]) : "0");
                  if (! stringHelper.equal_b(joinTarget.s, "*") && ! stringHelper.equal_b(join_cmd_s, "COMMA")) {
                      if (stringHelper.equal_b(joinTarget.s,"")) joinTarget.s = "0";
                      inf_i = stringHelper.to_int(joinTarget.s,'+',0,0);
                      if (!stringHelper.return_b) {
                          stringHelper.err_s = "bad (index not plus) index(" + joinTarget.s + ")";
                          inf_procedure = P_ERROR;break;
                      }
                      if (9 < inf_i) {
                          stringHelper.err_s = "over (index) (" + joinTarget.s + ">9)";
                          inf_procedure = P_ERROR;break;
                      }
                      for (inf_i=0; inf_i<stringHelper.count(engine.sql_n.index_a); inf_i += 3) 
                         if (stringHelper.equal_b(joinTarget.s, (String)stringHelper.get_n(engine.sql_n.index_a, inf_i))) {
                             stringHelper.add_v(join_key_my_a, stringHelper.get_n(engine.sql_n.index_a, inf_i + 2));
                             stringHelper.add_v(join_key_othor_a, stringHelper.get_n(engine.sql_n.index_a, inf_i + 2));
                         }
                      if (0 == stringHelper.count(join_key_my_a)) {
                          stringHelper.err_s = "not found (index) (" + joinTarget.s + ")";
                          inf_procedure = P_ERROR;break;
                      }
                  }
              }
              inf_procedure = P_NEXT;continue;
           // MINUS=%name and PLUS=%name set the switch that '%name-' and '%name+' test to '-' or
           // '+'; after engine.space_cut_v the value needs a leading '%' and at least one more
           // character.
           case "MINUS" :
              if (!data_set_b(joinTarget, 2)) {
                  inf_procedure = P_ERROR;break;  // error
              }
              engine.space_cut_v(joinTarget);
              if (stringHelper.length(joinTarget.s) < 2 || '%' != stringHelper.get_c(joinTarget.s,0)) {
                  inf_procedure = P_ERROR;break;  // error
              }
              engine.set_name_data_b(stringHelper.sw_a, stringHelper.substring_s(joinTarget.s,1), "-");
              inf_procedure = P_NEXT;continue;
           case "PLUS" :
              if (!data_set_b(joinTarget, 2)) {
                  inf_procedure = P_ERROR;break;  // error
              }
              engine.space_cut_v(joinTarget);
              if (stringHelper.length(joinTarget.s) < 2 || '%' != stringHelper.get_c(joinTarget.s,0)) {
                  inf_procedure = P_ERROR;break;  // error
              }
              engine.set_name_data_b(stringHelper.sw_a, stringHelper.substring_s(joinTarget.s,1), "+");
              inf_procedure = P_NEXT;continue;
           default :
              break;
        }
        // A break inside the switch only leaves it, so an error stage becomes a loop exit here.
        if (P_ERROR<=inf_procedure) break;
        // Every command from here on, and every data definition, needs a PROGRAM= line first.
        if (stringHelper.equal_b(program_s,"")) {
            inf_procedure = P_NEXT;continue;
        }
        switch (cmd_s) {
           // WORK= saves sw_data, makes a new ii_data_l the current w_data_n and adds it to
           // work_a, and parses the rest of the line as a definition from P_FORMAT; sw_data is
           // restored at P_TITLE.
           case "WORK" :
              sw_data_save = sw_data;
              sw_data = SW_WORK;
              stringHelper.add_v(work_a, w_data_n = new ii_data_l(stringHelper));
              inf_procedure = P_FORMAT;
              break;
           // CONTROL= takes comma-separated flags up to the first tab after engine.edit_b. Each
           // nonblank flag must be in CONTROL_SX and sets its CONTROL_IX slot to 1; the SQL flags
           // also need engine.menu_check_b and set selectText to DBO, OUT or LOGIN, or sel_test_s
           // to TEST.
           case "CONTROL" :
              engine.edit_b(stringHelper.prog_s_n, stringHelper.prog_s_n.s);
              stringHelper.prog_word_b(joinTarget, "\t");
              splitParts = stringHelper.split_sx(stringHelper.upper_s(joinTarget.s),',');
              // 0    1    2
              // -,PRO,GRAM
              for (inf_i=0; inf_i<stringHelper.count(splitParts); inf_i++) {
                 if (stringHelper.equal_b(stringHelper.trim_s(splitParts[inf_i]), "")) continue;
                 if (-1==(inf_j = stringHelper.index(CONTROL_SX, stringHelper.trim_s(splitParts[inf_i])))) {
                     stringHelper.err_s = "bad (control) (" + stringHelper.trim_s(splitParts[inf_i]) + ")";
                     inf_procedure = P_ERROR;break;
                 }
                 CONTROL_IX[inf_j] = 1;
                 if (stringHelper.equal_b(inf_j,C_SQL_DBO,C_SQL_D,C_SQL_OUT,C_SQL_O,C_SQL_LOGIN,C_SQL_TEST)) {
                     if (!engine.menu_check_b("CONTROL=" + stringHelper.trim_s(splitParts[inf_i]))) {
                         inf_procedure = P_ERROR;break;
                     }
                     if (stringHelper.equal_b(inf_j,C_SQL_DBO,C_SQL_D)) {
                         selectText = "DBO";
                     } else if (stringHelper.equal_b(inf_j,C_SQL_OUT,C_SQL_O)) {
                         selectText = "OUT";
                     } else if (inf_j==C_SQL_LOGIN) {
                         selectText = "LOGIN";
                     } else if (inf_j==C_SQL_TEST) {
                         sel_test_s = "TEST";
                     }
                 }
              }
              if (P_ERROR!=inf_procedure) inf_procedure = P_NEXT;  // loop
              break;
           default :
              break;
        }
        if (P_ERROR<=inf_procedure) break;
    }
    // variable
    if (inf_procedure<=P_BAD_COMMAND) {
        // ---------------
        // / data name
        // ---------------
        if (stringHelper.equal_b(cmd_s,"") || 0<stringHelper.length(cmd_s) && '\0'==stringHelper.get_c(cmd_s,0)) {
            // A command neither switch handled is skipped only when its word is empty or starts
            // with '\0'; anything else is reported as a bad command.
            inf_procedure = P_NEXT;continue;  // eof
        }
        stringHelper.err_s = "bad (command) (" + cmd_s + ")";
        inf_procedure = P_ERROR;break;  // error
    } else if (inf_procedure<=P_FORMAT) {
        // change format
        engine.edit_b(stringHelper.prog_s_n,stringHelper.prog_s_n.s);
        if (!stringHelper.prog_left_b("{")) {
            splitParts = stringHelper.split_sx("",',');
            inf_procedure = P_KEY;
        } else {
            if (!stringHelper.prog_word_b(joinTarget, "}")) {
                inf_procedure = P_ERROR;break;  // error
            }
            if (!engine.edit_b(joinTarget,joinTarget.s)) {
                inf_procedure = P_ERROR;break;  // error
            }
            splitParts = stringHelper.split_sx(joinTarget.s,',');
        }
    }
    if (inf_procedure<=P_KEY) {
        // key
        joinTarget.s = stringHelper.replace_s(stringHelper.upper_s(stringHelper.trim_s(splitParts[0]))," ","");
        // Marks are read one character at a time after upper-casing and removing blanks, each
        // group once: K or * (mark1), O N / ! # (mark2, O also sets color L), G (mark4), 1-9
        // (mark5, later added to the length), and mark3 built from one of < L I E A C D, or from
        // '=' and '>' where allowed, so '<=', '>=' and '<>' pass but '=<' does not. 'K<=3' gives
        // K, '<=' and 3.
        if (!stringHelper.equal_b(stringHelper.trim_s(splitParts[0]),"")) {
            for (inf_i=0; stringHelper.length(joinTarget.s) > inf_i; ++inf_i) {
                if (stringHelper.equal_b(stringHelper.get_c(joinTarget.s,inf_i),'K','*')) if (' '==w_data_n.mark1_c) w_data_n.mark1_c = stringHelper.get_c(joinTarget.s,inf_i) ; else {inf_procedure = P_BAD_MARK;break;} else 
                if (stringHelper.equal_b(stringHelper.get_c(joinTarget.s,inf_i),'O','N','/','!','#')) if (' '==w_data_n.mark2_c) {w_data_n.mark2_c = stringHelper.get_c(joinTarget.s,inf_i); if ('O'==stringHelper.get_c(joinTarget.s,inf_i)) w_data_n.org_color_v("L",stringHelper);} else {inf_procedure = P_BAD_MARK;break;} else 
                if ('='==stringHelper.get_c(joinTarget.s,inf_i)) if (stringHelper.equal_b(w_data_n.mark3_s,"","<",">")) w_data_n.mark3_s += stringHelper.get_c(joinTarget.s,inf_i) ; else {inf_procedure = P_BAD_MARK;break;} else 
                if ('>'==stringHelper.get_c(joinTarget.s,inf_i)) if (stringHelper.equal_b(w_data_n.mark3_s,"","<")) w_data_n.mark3_s += stringHelper.get_c(joinTarget.s,inf_i) ; else {inf_procedure = P_BAD_MARK;break;} else 
                if (stringHelper.equal_b(stringHelper.get_c(joinTarget.s,inf_i),'<','L','I','E','A','C','D')) if (stringHelper.equal_b(w_data_n.mark3_s,"")) w_data_n.mark3_s += stringHelper.get_c(joinTarget.s,inf_i) ; else {inf_procedure = P_BAD_MARK;break;} else 
                if ('G'==stringHelper.get_c(joinTarget.s,inf_i)) if (stringHelper.equal_b(w_data_n.mark4_s,"")) w_data_n.mark4_s += stringHelper.get_c(joinTarget.s,inf_i) ; else {inf_procedure = P_BAD_MARK;break;} else 
                if ('1'<=stringHelper.get_c(joinTarget.s,inf_i) && '9'>=stringHelper.get_c(joinTarget.s,inf_i)) if (0==w_data_n.mark5) w_data_n.mark5 = stringHelper.to_int(stringHelper.get_c(joinTarget.s,inf_i)) ; else {inf_procedure = P_BAD_MARK;break;} else 
                {inf_procedure = P_BAD_MARK;break;}
            }
        }
        if (P_BAD_MARK==inf_procedure) {
            break;
        }
        // Field 1 sets the alias, field 2 a filler that must convert to a number of at least 1,
        // field 3 a color.
        if (1<stringHelper.count(splitParts) && !stringHelper.equal_b(stringHelper.trim_s(splitParts[1]),"")) {
            w_data_n.alias_s  = stringHelper.trim_s(splitParts[1]);
        }
        if (2<stringHelper.count(splitParts) && !stringHelper.equal_b(stringHelper.trim_s(splitParts[2]),"")) {
            w_data_n.filler = stringHelper.to_int(stringHelper.trim_s(splitParts[2]),'+',0,1);
            if (!stringHelper.return_b) {
                inf_procedure = P_BAD_FILLER;break;  // error
            }
        }
        if (3<stringHelper.count(splitParts) && !stringHelper.equal_b(stringHelper.trim_s(splitParts[3]),"")) w_data_n.org_color_v(stringHelper.trim_s(splitParts[3]),stringHelper);
        // The data name runs up to the next '{'; if there is none, the rest of the line is the
        // name and reading moves to its end.
        if (!stringHelper.prog_word_b(joinTarget, "{")) if (stringHelper.length(stringHelper.prog_s_n.s) > stringHelper.prog_n.i) {
              joinTarget.s = stringHelper.substring_s(stringHelper.prog_s_n.s,stringHelper.prog_n.i);
              stringHelper.prog_n.i = stringHelper.length(stringHelper.prog_s_n.s);
        }
        joinTarget.s = stringHelper.upper_s(joinTarget.s);
        inf_j=0;
        // The name may not begin with a digit and may not contain '-' anywhere: '1AB' fails at
        // [1], 'AB-C' at [3].
        for(inf_i=0; inf_i<stringHelper.length(joinTarget.s); ++inf_i) {
           if (0==inf_j && '0'<=stringHelper.get_c(joinTarget.s,inf_i) && '9'>=stringHelper.get_c(joinTarget.s,inf_i) ||
              	'-' == stringHelper.get_c(joinTarget.s,inf_i)) {
               stringHelper.err_s = "bad (data name) [" + (inf_i + 1) + "]='" + stringHelper.get_c(joinTarget.s,inf_i) + "'";
               inf_procedure = P_ERROR;break;  // error
           }
           inf_j=1;
        }
        if (P_ERROR==inf_procedure) {  // error
            break;
        }
        if (stringHelper.starts_with_b(joinTarget.s,"_") ||  stringHelper.starts_with_b(joinTarget.s,"#") ||  stringHelper.starts_with_b(joinTarget.s,"&") || 
              stringHelper.starts_with_b(joinTarget.s,"@") || 
                  stringHelper.starts_with_b(joinTarget.s,"!") ||
                  stringHelper.starts_with_b(joinTarget.s,"^")) { 
             stringHelper.err_s = "bad (data name _..,#..,&..,@..,!..,^..) (" + joinTarget.s + ") ";
             inf_procedure = P_ERROR;break;  // error
        }
        // '$name' reuses an earlier definition: set_old_data_data_b supplies its data and type,
        // and on success 'SET{name=$name};' is added to section1_s of the BEGIN entry. It is
        // allowed for commands other than DATA, and for DATA only under PROGRAM=NOT; a failed
        // lookup is an error only when engine.program_list_n.a has more than one entry.
        if (stringHelper.starts_with_b(joinTarget.s,"$")) {
            joinTarget.s = stringHelper.trim_s(stringHelper.substring_s(joinTarget.s,1));
            if ((stringHelper.equal_b(program_s, "NOT") && stringHelper.equal_b(cmd_s, "DATA")) || !stringHelper.equal_b(cmd_s, "DATA")) {
                inf_b = set_old_data_data_b(joinTarget.s);
                w_data_n.data_s = set_data_data_s;
                type_work_s_n.c = set_data_type_c;
                if (!inf_b) {
                    if (1<stringHelper.count(engine.program_list_n.a)) {
                        inf_procedure = P_BAD_NAME;break;
                    }
                } else {
                    inf_temp_data_n = (ii_data_l)(stringHelper.get_n(etcList,BEGIN));
                    inf_temp_data_n.section1_s += (
                       "SET{" + joinTarget.s + "=$" + joinTarget.s + "};");
                }
            } else {
                inf_procedure = P_BAD_NAME;break;
            }
        }
        if (stringHelper.equal_b(joinTarget.s, "")) {
            stringHelper.err_s = "data name is null";
            inf_procedure = P_ERROR;break;
        }
        if (find_name_b(joinTarget.s)) {
            stringHelper.err_s = "same (data name) \"" + joinTarget.s + "\"";
            inf_procedure = P_ERROR;break;
        }
        w_data_n.name_s = joinTarget.s;
        // The default title is the key after its first '_': 'A_PRICE' gives 'PRICE', and with no
        // '_' index gives -1 so the whole key is used.
        data_key_s = stringHelper.dot_string_s(w_data_n.name_s);
        inf_i = stringHelper.index(data_key_s,'_');
        w_data_n.title_s   = stringHelper.substring_s(data_key_s,inf_i+1);
        if (!stringHelper.prog_word_b(joinTarget, "}")) {
            inf_procedure = P_ERROR;break;  // error
        }
        if (!engine.edit_b(joinTarget,joinTarget.s)) {
            inf_procedure = P_ERROR;break;  // error
        }
        // '{length,decimals,type1,type2}' follows. A field starting with '$' is replaced by the
        // value get_data_b returns for it before conversion.
        splitParts = stringHelper.split_sx(joinTarget.s,',');
        // *           0        1       2     3
        // 'Q':length*0:full,'+':plus,'D'ate..
        for (inf_i=0; stringHelper.count(splitParts) > inf_i; ++inf_i) {
            joinTarget.s = stringHelper.trim_s(splitParts[inf_i]);
            if (!stringHelper.equal_b(joinTarget.s,"") && '$'==stringHelper.get_c(joinTarget.s,0)) {
                inf_value_s_n = new CsvFieldBuffer();
                inf_b = get_data_b(inf_value_s_n, name_work_s_n, joinTarget.s);
                splitParts[inf_i] = inf_value_s_n.s;
                if (!inf_b) {
                     inf_procedure = P_ERROR;break;  // error
                }
            }
        }
        if (P_ERROR==inf_procedure) break;
        // Both lengths must convert through to_int with the '+' option; a failure stops parsing.
        w_data_n.length1 = stringHelper.to_int(stringHelper.trim_s(splitParts[0]),'+',0,1);
        if (!stringHelper.return_b) {
            inf_procedure = P_ERROR;break;  // error
        }
        if (1<stringHelper.count(splitParts)) {
            w_data_n.length2 = stringHelper.to_int(stringHelper.trim_s(splitParts[1]),'+',0,1);
            if (!stringHelper.return_b) {
                inf_procedure = P_ERROR;break;  // error
            }
        }
        if (2<stringHelper.count(splitParts)) {
            // A blank type1 becomes one space. A type1 longer than one character may not contain +
            // - D F T or E, so those work only as single-letter types, which the width switch
            // reads from the first character.
            w_data_n.type1_s = stringHelper.equal_b(stringHelper.trim_s(splitParts[2]),"")? " ": stringHelper.trim_s(splitParts[2]);
            if (1 < stringHelper.length(w_data_n.type1_s)) {
                if (-1!=stringHelper.index(w_data_n.type1_s,'+')) {
                  inf_procedure = P_BAD_TYPE1;break;  // error
                } else if (-1!=stringHelper.index(w_data_n.type1_s,'-')) {
                  inf_procedure = P_BAD_TYPE1;break;  // error
                } else if (-1!=stringHelper.index(w_data_n.type1_s,'D')) {
                  inf_procedure = P_BAD_TYPE1;break;  // error
                } else if (-1!=stringHelper.index(w_data_n.type1_s,'F')) {
                  inf_procedure = P_BAD_TYPE1;break;  // error
                } else if (-1!=stringHelper.index(w_data_n.type1_s,'T')) {
                  inf_procedure = P_BAD_TYPE1;break;  // error
                } else if (-1!=stringHelper.index(w_data_n.type1_s,'E')) {
                  inf_procedure = P_BAD_TYPE1;break;  // error
                }
            }
        }
        // Allowed type2 letters depend on type1: '+' and '-' take C, Z or E; every other type
        // takes I, L, K, X, *, # or R.
        if (3<stringHelper.count(splitParts)) {
            joinTarget.s = stringHelper.upper_s(stringHelper.trim_s(splitParts[3]));
            if (!stringHelper.equal_b(joinTarget.s, "")) 
            	if (stringHelper.equal_b(w_data_n.type1_s,"+","-")) 
            		if (stringHelper.equal_b(joinTarget.s,"C","Z","E")) w_data_n.type2_c = stringHelper.get_c(joinTarget.s,0) ; else {inf_procedure = P_BAD_TYPE2;break;} else 
            		if (stringHelper.equal_b(joinTarget.s,"I","L","K","X","*","#","R")) w_data_n.type2_c = stringHelper.get_c(joinTarget.s,0) ; else {inf_procedure = P_BAD_TYPE2;break;}
        }
        // The mark digit is added to length1 before the display width length0 is derived; a zero
        // length skips the width work and goes to the check groups.
        w_data_n.length1 += w_data_n.mark5;
        w_data_n.length0  = w_data_n.length1;
        if (0==w_data_n.length0) {
            inf_procedure = P_CHECK;continue;  // loop
        }
        // The width is capped at 80 unless mark2 is 'N'. Then '-' adds one; D widens 8 or 9 to 10;
        // E and T widen 8 or 9 to 10, 12 or 13 to 16, 14 to 16 to 19, and 17 to 22 to 23.
        if ('N'!=w_data_n.mark2_c && 80<w_data_n.length1) w_data_n.length0 = 80;
        numeric_b = false;
        switch(stringHelper.get_c(w_data_n.type1_s,0)) {
            case '-' :
                 ++w_data_n.length0;
                 numeric_b = true;
                 break;
            case '+' :
                 numeric_b = true;
                 break; 
            case 'D' :
                 if (7<w_data_n.length0 && 10>w_data_n.length0) w_data_n.length0 = 10;
                 break;
            case 'E' :
            case 'T' :
                 if (7<w_data_n.length0 && 10>w_data_n.length0) w_data_n.length0 = 10;
                 if (11<w_data_n.length0 && 14>w_data_n.length0) w_data_n.length0 = 16;
                 else if (13<w_data_n.length0 && 17>w_data_n.length0) w_data_n.length0 = 19;
                 else if (16<w_data_n.length0 && 23>w_data_n.length0) w_data_n.length0 = 23;
                 break;
            default :
                 break;
        }
        // Numeric widths grow by one when length2 is positive, by (length1 - 1 - length2) / 3 in
        // integer division unless type2 is C or E, and by one more when length1 equals length2.
        // '+' with 9 and 2 gives 9 + 1 + 2 = 12; '-' gives 13.
        if (numeric_b) {
           if (0<w_data_n.length2) w_data_n.length0 += 1;
           if (! stringHelper.equal_b(w_data_n.type2_c,'C','E')) w_data_n.length0 += (w_data_n.length1 - 1 - w_data_n.length2)/3;
           if (w_data_n.length1==w_data_n.length2) w_data_n.length0 += 1;
        }
    }
    // line check--
    if (inf_procedure<=P_CHECK) {
        // Up to six optional '{...}' groups follow, assigned by position to check_s, check2_s,
        // message_s, dictionary_check_s, dictionary_table_s and dictionary_left_s. Wherever '{{'
        // appears instead, the section1 block starts; the position is saved before the second '{'
        // test so a single '{' can be read back as a group.
        if (stringHelper.prog_left_b("{")) {
            inf_k = stringHelper.prog_n.i;
            if (stringHelper.prog_left_b("{")) {
                inf_procedure = P_SECTION1;continue;  // loop
            }
            stringHelper.prog_n.i = inf_k;
            if (!stringHelper.prog_word_b(joinTarget, "}")) {
                inf_procedure = P_ERROR;break;  // error
            }
            w_data_n.check_s = joinTarget.s;
        }
        if (stringHelper.prog_left_b("{")) {
            inf_k = stringHelper.prog_n.i;
            if (stringHelper.prog_left_b("{")) {
                inf_procedure = P_SECTION1;continue;  // loop
            }
            stringHelper.prog_n.i = inf_k;
            if (!stringHelper.prog_word_b(joinTarget, "}")) {
                inf_procedure = P_ERROR;break;  // error
            }
            w_data_n.check2_s = joinTarget.s;
        }
        if (stringHelper.prog_left_b("{")) {
            inf_k = stringHelper.prog_n.i;
            if (stringHelper.prog_left_b("{")) {
                inf_procedure = P_SECTION1;continue;  // loop
            }
            stringHelper.prog_n.i = inf_k;
            if (!stringHelper.prog_word_b(joinTarget, "}")) {
                inf_procedure = P_ERROR;break;  // error
            }
            w_data_n.message_s = joinTarget.s;
        }
        if (stringHelper.prog_left_b("{")) {
            inf_k = stringHelper.prog_n.i;
            if (stringHelper.prog_left_b("{")) {
                inf_procedure = P_SECTION1;continue;  // loop
            }
            stringHelper.prog_n.i = inf_k;
            if (!stringHelper.prog_word_b(joinTarget, "}")) {
                inf_procedure = P_ERROR;break;  // error
            }
            w_data_n.dictionary_check_s = joinTarget.s;
        }
        if (stringHelper.prog_left_b("{")) {
            inf_k = stringHelper.prog_n.i;
            if (stringHelper.prog_left_b("{")) {
                inf_procedure = P_SECTION1;continue;  // loop
            }
            stringHelper.prog_n.i = inf_k;
            if (!stringHelper.prog_word_b(joinTarget, "}")) {
                inf_procedure = P_ERROR;break;  // error
            }
            w_data_n.dictionary_table_s = joinTarget.s;
        }
        if (stringHelper.prog_left_b("{")) {
            inf_k = stringHelper.prog_n.i;
            if (stringHelper.prog_left_b("{")) {
                inf_procedure = P_SECTION1;continue;  // loop
            }
            stringHelper.prog_n.i = inf_k;
            if (!stringHelper.prog_word_b(joinTarget, "}")) {
                inf_procedure = P_ERROR;break;  // error
            }
            w_data_n.dictionary_left_s = joinTarget.s;
        }
        // After the last group '{{' may still open a section1 block; otherwise the position is
        // restored and the rest of the line is the title.
        inf_k = stringHelper.prog_n.i;
        if (stringHelper.prog_left_b("{")) if (stringHelper.prog_left_b("{")) {
            inf_procedure = P_SECTION1;continue;  // loop
        }
        stringHelper.prog_n.i = inf_k;
        inf_procedure = P_TITLE;
    } else {
        // P_SECTION1 marks where the '{{' text starts. P_SECTION1_END reads up to each '}' and
        // loops until it meets '}}', so single '}' inside are kept: '{{A}B}}' stores 'A}B', the
        // final pair excluded.
        if (inf_procedure<=P_SECTION1) inf_k = stringHelper.prog_n.i;
        if (inf_procedure<=P_SECTION1_END) {
            if (!stringHelper.prog_word_b(joinTarget, "}")) {
                inf_procedure = P_ERROR;break;  // error
            }
            inf_tmp_i = stringHelper.prog_n.i;
            if (!stringHelper.prog_left_b("}")) {
                inf_procedure = P_SECTION1_END;continue;  // loop
            }
            w_data_n.section1_s = stringHelper.trim_s(stringHelper.substring_s(stringHelper.prog_s_n.s,inf_k,inf_tmp_i - inf_k - 1));
        }
        // Any text left on the line replaces the default title. A Z_ key without mark1 gets '*',
        // and mark2 'O' if blank.
        if (inf_procedure<=P_TITLE) {
            // title
            if (stringHelper.length(stringHelper.prog_s_n.s) > stringHelper.prog_n.i) w_data_n.title_s = stringHelper.substring_s(stringHelper.prog_s_n.s,stringHelper.prog_n.i);
            if (' '==w_data_n.mark1_c && stringHelper.starts_with_b(data_key_s,"Z_")) {
                w_data_n.mark1_c = '*';
                if (' '==w_data_n.mark2_c) w_data_n.mark2_c = 'O';
            }
            // Key fields (K, outside WORK) join program_name_key_s as a comma list and, for DATA,
            // set data_key_cnt to the last index of data_a; unmarked DATA fields join
            // program_name_data_s and turn CONTROL_IX[C_3] from 2 to 0.
            if ('K'==w_data_n.mark1_c && !stringHelper.equal_b(cmd_s, "WORK")) {
                if (stringHelper.equal_b(cmd_s, "DATA")) data_key_cnt = stringHelper.count(data_a) - 1;
                program_name_key_s += program_name_key_sep_s + data_key_s;
                program_name_key_sep_s = ",";
            } else if (' '==w_data_n.mark1_c && stringHelper.equal_b(cmd_s, "DATA")) {
                program_name_data_s += program_name_data_sep_s + data_key_s;
                program_name_data_sep_s = ",";
                if (2==CONTROL_IX[C_3]) CONTROL_IX[C_3] = 0;
            }
            if (stringHelper.equal_b(cmd_s, "DATA")) {
                data_all_s += (stringHelper.equal_b(data_all_s, "")? "": ",") + w_data_n.name_s;
                data_all_sql_s += (stringHelper.equal_b(data_all_sql_s, "")? "": ",") + engine.set_alias_column_name_s(w_data_n.name_s);
            }
            // Fields whose mark2 is blank, '/', '!' or '#' move the input end index to the last
            // entry of data_a or set_a; 'O' and 'N' fields do not.
            if (stringHelper.equal_b(w_data_n.mark2_c,' ','/','!','#')) if (stringHelper.equal_b(cmd_s, "DATA")) data_input_end_cnt = stringHelper.count(data_a) - 1; else if (stringHelper.equal_b(cmd_s, "SET")) 
                  set_input_end_cnt = stringHelper.count(set_a) - 1;
            // SQL COLUMN CHECK
            kind2_i = 0;
            CsvFieldBuffer inf3_s_n = new CsvFieldBuffer();
            CsvFieldBuffer inf4_s_n = new CsvFieldBuffer();
            CsvFieldBuffer inf5_s_n = new CsvFieldBuffer();
            CsvFieldBuffer inf6_s_n = new CsvFieldBuffer();
            // engine.alias_s fills the four buffers and returns this field's alias into
            // stringHelper.x_s; their numbers steer the clearing below.
            stringHelper.x_s=engine.alias_s(inf3_s_n,inf4_s_n,inf5_s_n,inf6_s_n,w_data_n);
            CsvFieldBuffer inf_temp1_s_n = new CsvFieldBuffer();
            CsvFieldBuffer inf_temp2_s_n = new CsvFieldBuffer();
            CsvFieldBuffer inf_temp3_s_n = new CsvFieldBuffer();
            CsvFieldBuffer inf_temp4_s_n = new CsvFieldBuffer();
            // For dictionary checks SECTION1, SECTION2, SELECT... or LISTBOX..., the dictionary
            // table and the main table are compared after engine.edit_b. The same table without
            // the C_SAME flag, or a zero inf6_s_n, sets kind2_i to 9, which clears section1_s,
            // check_s and check2_s.
            if (stringHelper.equal_b(w_data_n.dictionary_check_s,"SECTION1","SECTION2") || 
                stringHelper.starts_with_b(w_data_n.dictionary_check_s,"SELECT") ||
                stringHelper.starts_with_b(w_data_n.dictionary_check_s,"LISTBOX")) {
                engine.edit_b(inf_temp1_s_n,w_data_n.dictionary_table_s);
                engine.edit_b(inf_temp2_s_n,table_s);
                if (stringHelper.equal_b(inf_temp1_s_n.s,inf_temp2_s_n.s) && CONTROL_IX[C_SAME]==0 || inf6_s_n.i==0) {
                   kind2_i = 9;
                   w_data_n.section1_s = "";
                } else {
                   // Otherwise the dictionary table must equal the table recorded for
                   // '&alias.TABLE'. With non-zero inf5_s_n or inf3_s_n, or mark2 O or N, SELECT
                   // and LISTBOX checks and O/N fields lose section1_s, and a SECTION2 check keeps
                   // 'SQL_SET{' plus the text from its first '}' on: 'SQL_SET{X=1};' becomes
                   // 'SQL_SET{};'.
                   if (get_data_b(inf_temp3_s_n,inf_temp4_s_n,"&"+stringHelper.x_s+".TABLE")) {
                       engine.edit_b(inf_temp2_s_n,inf_temp3_s_n.s);
                       if (!stringHelper.equal_b(inf_temp1_s_n.s,inf_temp2_s_n.s)) {
                            stringHelper.err_s = "not equal (table name) (&" + stringHelper.x_s + ")!='" + stringHelper.dot_string_s(inf_temp1_s_n.s) + "'";
                            inf_procedure = P_ERROR;break;
                       }
                       if (inf5_s_n.i!=0 || inf3_s_n.i!=0 || stringHelper.equal_b(w_data_n.mark2_c,'O','N')) if (stringHelper.starts_with_b(w_data_n.dictionary_check_s,"SELECT") || 
                           stringHelper.starts_with_b(w_data_n.dictionary_check_s,"LISTBOX") || stringHelper.equal_b(w_data_n.mark2_c,'O','N')) {
                           w_data_n.section1_s = "";
                       } else if (stringHelper.equal_b(w_data_n.dictionary_check_s,"SECTION2")) if (stringHelper.starts_with_b(w_data_n.section1_s,
                           "SQL_SET{")) if (7<(inf2_j = stringHelper.index(
                           w_data_n.section1_s,'}'))) w_data_n.section1_s = stringHelper.substring_s(
                           w_data_n.section1_s,0,8) + stringHelper.substring_s(
                           w_data_n.section1_s,inf2_j);
                   }
                }
            } else {
                 // Fields without such a dictionary check drop a check2_s starting 'SELECT ', and
                 // a non-zero inf4_s_n clears check_s, check2_s and section1_s.
                 if (stringHelper.starts_with_b(stringHelper.trim_s(stringHelper.upper_s(w_data_n.check2_s)),"SELECT ")) w_data_n.check2_s = "";
                 if (0!=inf4_s_n.i) {
                    w_data_n.check2_s = 
                    w_data_n.check_s = 
                    w_data_n.section1_s = "";
                 }
            }
            if (9==kind2_i) {
               w_data_n.section1_s = 
               w_data_n.check2_s = 
               w_data_n.check_s = "";
            }
            if (stringHelper.equal_b(cmd_s, "WORK")) sw_data = sw_data_save;
        }
        // P_NEXT steps past the current triple. P_COPY_RETURN then unwinds: while the innermost
        // copy's end is not beyond program_cnt, reading returns to its saved index and both stacks
        // are popped, repeating for copies that end together.
        if (inf_procedure<=P_NEXT) program_cnt += 3;
        if (inf_procedure<=P_COPY_RETURN) {
            // copy
            if (stringHelper.count(copy_end_a) > 0) 
            if (!((int)stringHelper.get_n(copy_end_a, stringHelper.count(copy_end_a)-1) > program_cnt)) {
                program_cnt = (int)stringHelper.get_n(copy_save_a, stringHelper.count(copy_save_a)-1);
                stringHelper.remove_v(copy_end_a,stringHelper.count(copy_end_a)-1);
                stringHelper.remove_v(copy_save_a,stringHelper.count(copy_save_a)-1);
                inf_procedure = P_COPY_RETURN;continue;  // loop
            }
            inf_procedure = P_FETCH;continue;  // while
        } else if (inf_procedure<=P_REPEAT) {
            // Loop stages bump their count and jump back to the loop start, bypassing the step
            // past the REPEAT line.
            ++repeat_cnt;
            program_cnt = repeat_start;
            inf_procedure = P_FETCH;continue;  // while
        } else if (inf_procedure<=P_REPEAT0) {
            ++repeat0_cnt;
            program_cnt = repeat0_start;
            inf_procedure = P_FETCH;continue;  // while
        } else if (inf_procedure<=P_REPEAT2) {
            ++repeat2_cnt;
            program_cnt = repeat2_start;
            inf_procedure = P_FETCH;continue;  // while
        } else if (inf_procedure<=P_END) {
            // At the end of the script, loops still open keep running, inner before outer, so a
            // loop without a closing REPEAT line repeats the rest of the script; only when all are
            // done does parsing succeed.
            if (repeat2_cnt < repeat2_max) {
               inf_procedure = P_REPEAT2;continue;  // while
            } else if (repeat_cnt < repeat_max) {
               inf_procedure = P_REPEAT;continue;  // while
            } else if (repeat0_cnt < repeat0_max) {
               inf_procedure = P_REPEAT0;continue;  // while
            }
            return true; // end
        }
    }
}
}
// Stages from P_BAD_NAME to P_BAD_FILLER carry no message yet, so one is built here from the text
// they stopped on.
if (inf_procedure==P_BAD_NAME) {
   stringHelper.err_s = "bad name \"" + joinTarget.s + "\"";
} else if (inf_procedure==P_BAD_TYPE1) {
   stringHelper.err_s = "bad type1 \"" + stringHelper.trim_s(splitParts[2]) + "\"";
} else if (inf_procedure==P_BAD_TYPE2) {
   stringHelper.err_s = "bad type2 \"" + stringHelper.trim_s(splitParts[3]) + "\"";
} else if (inf_procedure==P_BAD_MARK) {
   stringHelper.err_s = "bad mark \"" + stringHelper.get_c(splitParts[0],inf_i) + "\"";
} else if (inf_procedure==P_BAD_FILLER) {
   stringHelper.err_s = "not numeric or < 1 filler \"" + stringHelper.trim_s(splitParts[1]) + "\"";
}
// The error location shows the program name for the file number (index 9 when the number converts
// to 0), the sequence passed through pad_start_s with width 6 and '0', and the line text;
// engine.sw_err is then set to SW_ABORT.
if (P_ERROR<=inf_procedure) {
    if (stringHelper.equal_b(file_s, "")) stringHelper.err2_s = "";
    else {
        inf_i = stringHelper.to_int(file_s);
        if (0==inf_i) inf_i = 9;
        stringHelper.err2_s = (stringHelper.count(stringHelper.program_name_a) > inf_i? (String)stringHelper.get_n(stringHelper.program_name_a,inf_i): "") 
                   + " [" + stringHelper.pad_start_s(seq_s, 6, '0') + "] " + stringHelper.prog_s_n.s;
    }
    stringHelper.err3_s = "";
    engine.sw_err = stringHelper.SW_ABORT;
}
return false; // error
}
}
