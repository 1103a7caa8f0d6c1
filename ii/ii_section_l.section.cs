/*
 * Runs one section of a command script and returns rc. It takes the script text from a click, from
 * an input, or from the two section fields joined together, and replaces the $$, $- and $+ tokens
 * with the counter. It records every label, then reads commands of the form NAME{op1}{op2}...; one
 * at a time. A state machine held in sw drives the work: one pass reads a command, and later
 * passes evaluate rc, apply IF results, run queued SQL row assignments and server transfers, and
 * finally set error or return state. Operands are parsed one at a time. After each operand, the
 * commands that are complete with that many operands are dispatched, so one command name can have
 * both a short comma-parameter form and a longer multi-operand form. Variables, files, result
 * lists, cursors and error texts are kept in shared fields of z_n and z_mt_n, so they persist
 * between calls.
 */
using System;
using System.Collections;

public partial class ii_section_l
{
    /// <summary>
    /// prog_i is where reading resumes in the expanded text. If the counter's digit count has
    /// changed, it is remapped before use. rc is set to 0 by RETURN_0 and to 1 by RETURN_1. An
    /// abort keeps the rc that the failing command left.
    /// </summary>
    public int section(string kind_si, 
                       ii_data_l data_ni, 
                       int prog_i)
    {
        // variable/constant
        int idx = 0, idx2 = 0, idx3 = 0, width = 0, quote = 0, found = 0, sql_no = 0, column_no = 0, type_no = 0, pos = 0;
        // Selects the slot in read_nx, write_nx and serialport_nx. The *2 commands use slot 1. The
        // *1 variants set 0 and then jump into the *2 case. It is reset to 1 before each command.
        int file_no = 0;
        // The result list that the SQL_NEXT state reads values from. The command that starts the
        // fetch sets it to sql1_a, sql2_a or sql3_a.
        ArrayList sql_a = new ArrayList();
        ArrayList csv_a = new ArrayList();
        // Holds the INSERT_FILE column types, one entry per named column, in the same order as the
        // CSV fields are consumed.
        ArrayList type_a = new ArrayList();
        // tag_a and tag_pos_a are parallel lists. tag_a holds each label upper-cased, and
        // tag_pos_a holds the cursor just after that label's ':' in the expanded text. Both are in
        // text order, which JUMP and BACK depend on.
        ArrayList tag_a = new ArrayList();
        ArrayList tag_pos_a = new ArrayList();
        // True once the labels of the current expanded text have been collected. It is cleared
        // when the counter expansion changes the text length, because the stored positions are
        // then out of date.
        bool sw_tag_b = false;
        // Set when an IF term starts with a '!' that negates its left name.
        bool sw_not_b = false;
        bool sw_edit_b;
        string values_s = "", columns_s = "", source_s = "", server_file_s = "", server_path_s = "", insert_s = "", separator_s = "";
        string[] name_sx;
        // Modes: CONTINUE_NORMAL runs commands. SKIP_NORMAL parses commands up to the next ';' but
        // does not run them. CONTINUE_IF and SKIP_IF pass an IF result on to the command that
        // follows. IF_ERROR records that the previous command failed while error handling was on.
        int mode = CONTINUE_NORMAL;
        // When 1, a failed command also traces db_error_s in the CHECK_RC state. It is reset for
        // every new command.
        int sw_db_trace = 0;

// Per-call fields are reset here so that no error text, comparison type or flag carries over from
// the previous section.
in_kind_s = kind_si;
in_data_n = data_ni;
type_cx = new char[2];
type_cx[0] = type_cx[1] = ' ';
rc = sw_set = sw_error = 0;
error_s = "";
property_s = "";
set_s = "";
sw_ok_password_b = false;

// Slots 1 to 7 match the up to seven operands a command can take. This code never touches slot 0.
for (idx = 1; idx < 8; idx++)
{
z_mt_n.program_n.text_sx[idx] = "";
z_mt_n.program_n.opt_org_sx[idx] = "";
}

// Read cursor into prog_s_n.s, the expanded text.
z_n.prog_n.i = prog_i;
ii_zz_l work_n = new ii_zz_l();
prog_cmd = 0;

// CLICK and INPUT each run one stored text. Any other kind runs section1_s directly followed by
// section2_s.
if (z_n.equal_b(in_kind_s, "CLICK"))
{
source_s = in_data_n.click_s;
}
else
{
if (z_n.equal_b(in_kind_s, "INPUT"))
{
source_s = in_data_n.input_s;
}
else
{
source_s = in_data_n.section1_s + in_data_n.section2_s;
}
}

// An empty script ends at once through RETURN_0, so rc is 0.
if (z_n.equal_b(source_s, ""))
{
sw = RETURN_0;
}
else
{
// The counter starts at 1 and is also stored as text in the first entry of common_a. sw_counter_b
// asks the COUNTER_SET stage to expand the counter tokens.
counter = 1;
sw_counter_b = true;
((ii_data_l)z_n.get_n(z_n.common_a, 0)).data_s = "1";
sw = COUNTER_SET;
}

// Main state machine. Each stage below runs when sw is at or below its own constant, so one state
// can pass through several stages in a single pass. The loop ends as soon as a state above
// CONTINUE is set.
while (CONTINUE >= sw)
{
// Cleared on every pass. Inner loops and switch cases set it so that their break becomes a
// continue of this outer loop.
sw_continue_b = false;

if (SKIP_LOOP >= sw)
{
// Turns skipping on: commands are parsed but not run until a ';' restores CONTINUE_NORMAL.
z_mt_n.trace_v(0, ":(skip)");
mode = SKIP_NORMAL;
}

if (LOOP >= sw && sw_counter_b)
{
// While an expansion is pending, the counter is read back from the text in common_a's first entry.
counter = z_n.to_int(((ii_data_l)z_n.get_n(z_n.common_a, 0)).data_s, 
                     '+', 1, 0);
}

if (COUNTER_SET >= sw && sw_counter_b)
{
sw_counter_b = false;
// Digit counts of counter, counter-1 and counter+1, which are the lengths that $$, $- and $+
// expand to.
counter_len_0 = z_n.length("" + counter);
counter_len_m = z_n.length("" + (counter - 1));
counter_len_p = z_n.length("" + (counter + 1));

// Once the cursor has moved, it points into the old expansion. If any digit count changed, it must
// be mapped into the new one.
if (z_n.prog_n.i != 0)
{
if (counter_len_0 != counter_len_old_0
    || counter_len_m != counter_len_old_m
    || counter_len_p != counter_len_old_p)
{
// idx walks the raw source, idx2 the old expanded text and idx3 the new one. Each two-character
// token moves idx by 2, idx2 by its old digit count and idx3 by its new one, until idx2 reaches
// the old cursor. Example: source A$$B, counter going from 9 to 10, old cursor 2 (at B in A9B).
// The token moves idx2 by 1 and idx3 by 2, so the cursor becomes 3, which is B in A10B.
idx = idx2 = idx3 = 0;
while (idx2 < z_n.prog_n.i)
{
if (z_n.get_c(source_s, idx) == '$' && idx + 1 < z_n.length(source_s))
{
if (z_n.get_c(source_s, idx + 1) == '$')
{
idx++;
idx2 += counter_len_old_0 - 1;
idx3 += counter_len_0 - 1;
}
else
{
if (z_n.get_c(source_s, idx + 1) == '-')
{
idx++;
idx2 += counter_len_old_m - 1;
idx3 += counter_len_m - 1;
}
else
{
if (z_n.get_c(source_s, idx + 1) == '+')
{
idx++;
idx2 += counter_len_old_p - 1;
idx3 += counter_len_p - 1;
}
}
}
}
idx++;
idx2++;
idx3++;
}
// The label positions were taken from the old text, so a rescan is forced.
z_n.prog_n.i = idx3;
sw_tag_b = false;
}
}
// $$ is replaced first, then $- and $+, each by the decimal value of counter, counter-1 and
// counter+1.
z_n.prog_s_n.s = z_n.replace_s(z_n.replace_s(
                     z_n.replace_s(source_s, "$$", "" + counter),
                     "$-", "" + (counter - 1)),
                     "$+", "" + (counter + 1));
// Remembered so the next expansion can tell whether the cursor needs remapping.
counter_len_old_0 = counter_len_0;
counter_len_old_m = counter_len_m;
counter_len_old_p = counter_len_p;
}

if (COUNTER_NOT_SET >= sw)
{
// Each command starts with database tracing off. The commands that talk to the database turn it
// on.
sw_db_trace = 0;
if (!sw_tag_b)
{
// Labels are collected over the whole text from position 0, so JUMP and BACK can reach any label.
// The command cursor is saved in idx and restored after the scan.
idx = z_n.prog_n.i;
z_n.clear_v(tag_a);
z_n.clear_v(tag_pos_a);
z_n.prog_n.i = 0;

// Each word ends at one of the characters {}:;* and the delimiter found is left in prog_c_n.c.
while (z_n.prog_word_b(cmd_s_n, "{}:;*"))
{
// A label is the last line of text before ':', trimmed, edited and upper-cased. Its stored
// position is the cursor just after the colon. Example: a line reading loop1: stores LOOP1.
if (z_n.prog_c_n.c == ':')
{
if (!z_n.equal_b(cmd_s_n.s, ""))
{
idx2 = z_n.last_index(cmd_s_n.s, '\n');
cmd_s_n.s = z_n.trim_s(z_n.substring_s(cmd_s_n.s, idx2 + 1));
z_mt_n.edit_b(cmd_s_n, cmd_s_n.s);
z_n.add_v(tag_a, z_n.upper_s(cmd_s_n.s));
z_n.add_v(tag_pos_a, z_n.prog_n.i);
}
else
{
// An empty label aborts the section. The message shows the next 25 characters for context.
z_n.err_s = "tag is null(:" + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i, 25) + ")";
sw = ABORT;
sw_continue_b = true;
break;
}
}

// Operand text inside braces is skipped, so a ':' within an operand is never taken as a label.
if (z_n.prog_c_n.c == '{')
{
z_n.prog_word_b(cmd_s_n, "}");
}
}

// The empty-label abort leaves the scan early and goes straight to the ABORT handling.
if (sw_continue_b)
{
continue;
}

z_n.err_s = "";
sw_tag_b = true;
// The scan changed the shared cursor, so the saved command position is put back.
z_n.prog_n.i = idx;
}

// Start of this command, kept for err3_s if the section ends in error.
prog_cmd = z_n.prog_n.i;

// Reads the command name up to '{', ':', ';' or '*'. If the read fails with only blank text or a
// newline left, the script is finished. Any other leftover text is reported as a bad command.
if (!z_n.prog_word_b(cmd_s_n, "{:;*"))
{
if (z_n.equal_b(cmd_s_n.s, "", z_n.new_line_s()))
{
sw = RETURN_0;
}
else
{
sw = ABORT_CMD;
}
}
else
{
// Command names are upper-cased, so the script's spelling of names does not matter.
cmd_s_n.s = z_n.upper_s(cmd_s_n.s);
sw_continue = 0;
// Error handling defaults to the section's C_IF_ERROR control. An IF_ERROR_ prefix on the name
// sets it to 1 further down.
sw_if_error = z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_IF_ERROR];

// ':' ends a label, which has already been recorded, and '*' needs no action. Reading simply goes
// on.
if (z_n.equal_b(z_n.prog_c_n.c, ':', '*'))
{
sw = LOOP;
}
else
{
if (z_n.prog_c_n.c == ';')
{
// The position just after this ';'. BACK with an empty operand returns here.
cnt_back_null = z_n.prog_n.i;

// Set by JUMP{}. This ';' only clears the flag and leaves skip mode on, so skipping lasts until
// the following ';'.
if (sw_jump_null == 1)
{
sw_jump_null = 0;
}
else
{
// An IF governs the command that follows it, so a ';' in that place is an error.
if (z_n.equal_b(mode, CONTINUE_IF, SKIP_IF))
{
z_n.err_s = "find \";\" (IF...{...})";
sw = ABORT;
continue;
}

// The previous command failed under IF_ERROR handling and no handler command came before the ';'.
// The section aborts, or ends through ERR when the C_ERROR control is on.
if (z_n.equal_b(mode, IF_ERROR))
{
if (z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_ERROR] == 0)
{
sw = ABORT;
continue;
}
else
{
sw = ERR;
continue;
}
}

// A ';' ends any skipping, so the next statement runs normally.
mode = CONTINUE_NORMAL;
}
}

// A command right after a failure under IF_ERROR handling is the handler, and it runs normally.
if (z_n.equal_b(mode, IF_ERROR))
{
mode = CONTINUE_NORMAL;
}

// Reached for ';' and any other non-brace delimiter. Only blank text may come before it; stray
// words become the error text.
if (z_n.prog_c_n.c != '{')
{
if (z_n.equal_b(cmd_s_n.s, "", "\n"))
{
sw = LOOP;
}
else
{
z_n.err_s = cmd_s_n.s;
sw = ABORT;
}
}
else
{
// A '{' with no command name in front of it aborts the section.
if (z_n.equal_b(cmd_s_n.s, ""))
{
z_n.err_s = "command is space {"
            + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
sw = ABORT;
}
else
{
// After a true IF the governed commands run; after a false IF they are skipped. Either mode lasts
// until the next ';', so in IF{...}A{...}B{...}; both A and B are governed.
if (CONTINUE_IF == mode)
{
mode = CONTINUE_NORMAL;
}
else
{
if (SKIP_IF == mode)
{
mode = SKIP_NORMAL;
}
}

// The previous command's original operand texts are copied into text_sx before the new ones are
// parsed.
if (z_mt_n.program_n.sw_text_b)
{
for (pos = 1; pos < 8; pos++)
{
z_mt_n.program_n.text_sx[pos] = 
  z_mt_n.program_n.opt_org_sx[pos];
}
}

// Parses and edits the first operand. The edited text lands in prog_edit_s_n and the raw text in
// prog_edit_org_s_n. The flag passed is true only for HEAD, BODY and BODY_FORM.
sw_edit_b = prog_edit1_b(z_n.equal_b(
        cmd_s_n.s, "HEAD", "BODY", "BODY_FORM"));
opt1_s = prog_edit_s_n.s;
z_mt_n.program_n.opt_org_sx[1] = prog_edit_org_s_n.s;
// err21_s rebuilds the command with each operand as parsed, using the raw text when the edited
// text is empty. Later operands are appended to it in the same way.
z_n.err21_s = cmd_s_n.s
            + "{"
            + (!z_n.equal_b(prog_edit_s_n.s, "") ? 
               prog_edit_s_n.s : prog_edit_org_s_n.s)
            + "}";

// An operand that fails to edit aborts only a command that would run. Skipped commands are parsed
// without being validated.
if (!sw_edit_b
    && CONTINUE_NORMAL == mode)
{
sw = ABORT; 
}
else
{
// err11_s keeps the last ordinary command for ERROR{} with an empty operand. ERROR, BACK, JUMP and
// the *_CLOSE commands therefore do not overwrite it.
if (!z_n.equal_b(cmd_s_n.s, "ERROR", "BACK", "JUMP")
   && !z_n.ends_with_b(cmd_s_n.s, "_CLOSE"))
{
z_n.err11_s = cmd_s_n.s + "{" + 
              prog_edit_org_s_n.s + "}";
}

if (CONTINUE_NORMAL == mode)
{
z_mt_n.trace_v(0, "=" + cmd_s_n.s + "{" 
   + z_n.replace_rn_s(opt1_s, ' ') + "}");
}

// cmd2_s is the name with its prefixes removed. The prefixes only set flags and the database user.
cmd2_s = cmd_s_n.s;

// A RESTORE_DB_ prefix copies program_n.restore_db_s into z_mt_n. The length test stops a bare
// prefix from being stripped to nothing.
if (11 < z_n.length(cmd2_s)
    && z_n.starts_with_b(cmd2_s, "RESTORE_DB_"))
{
z_mt_n.restore_db_s = z_mt_n.program_n.restore_db_s;
cmd2_s = z_n.substring_s(cmd2_s, 11);
}

// IF_ERROR_X runs X with error handling on. Names starting IF_ERROR_IF or ending in _NEXT keep the
// prefix as part of their name. If that prefix is not present, CONTINUE_X runs X and sets
// sw_continue, which CHECK_RC reads. Example: IF_ERROR_SQL becomes SQL with sw_if_error set to 1.
if (9 < z_n.length(cmd2_s)
   && z_n.starts_with_b(cmd2_s, "IF_ERROR_")
   && !z_n.starts_with_b(cmd2_s, "IF_ERROR_IF")
   && !z_n.ends_with_b(cmd2_s, "_NEXT"))
{
sw_if_error = 1;
cmd2_s = z_n.substring_s(cmd2_s, 9);
}
else
{
if (9 < z_n.length(cmd2_s)
   && z_n.starts_with_b(cmd2_s, "CONTINUE_"))
{
sw_continue = 1;
cmd2_s = z_n.substring_s(cmd2_s, 9);
}
}

// DBO_, LOGIN_ and OUT_ pick the database user for this command, and menu_check_b must accept the
// remaining name. DBO_ is also refused for the OUTPUT menu kind and for menu security X. With no
// prefix the user is inp_out_s.
if (4 < z_n.length(cmd2_s)
   && z_n.starts_with_b(cmd2_s, "DBO_"))
{
if (z_n.equal_b(z_n.menu_kind_s, "OUTPUT"))
{
z_n.err_s = "BAD DBO_...(MENU_KIND='OUTPUT')";
sw = ABORT;
continue;
}

if (z_n.equal_b(z_n.menu_security_s, "X"))
{
z_n.err_s = "BAD DBO_...(MENU_SECURITY='X')";
sw = ABORT;
continue;
}

usr_s = "DBO";
cmd2_s = z_n.substring_s(cmd2_s, 4);

if (!z_mt_n.menu_check_b(cmd2_s + "{"))
{
sw = ABORT;
continue;
}
}
else
{
if (6 < z_n.length(cmd2_s)
   && z_n.starts_with_b(cmd2_s, "LOGIN_"))
{
usr_s = "LOGIN";
cmd2_s = z_n.substring_s(cmd2_s, 6);

if (!z_mt_n.menu_check_b(cmd2_s + "{"))
{
sw = ABORT;
continue;
}
}
else
{
if (4 < z_n.length(cmd2_s)
    && z_n.starts_with_b(cmd2_s, "OUT_"))
{
usr_s = "OUT";
cmd2_s = z_n.substring_s(cmd2_s, 4);

if (!z_mt_n.menu_check_b(cmd2_s + "{"))
{
sw = ABORT;
continue;
}
}
else
{
usr_s = z_n.inp_out_s;
}
}
}

// Guards the dispatch against an empty command name.
if (z_n.equal_b(cmd2_s, ""))
{
z_n.err_s = "command is null "
       + z_n.substring_s(z_n.prog_s_n.s, z_n.prog_n.i);
sw = ABORT;
}
else
{
// Per-command defaults: rc 0, file slot 1 and SQL result 2. sw_text_b true makes the next command
// copy this command's raw operands into text_sx; commands that set it false opt out of that copy.
rc = 0;
file_no = 1;
sql_no = 2;
z_mt_n.program_n.sw_text_b = true;

// First stage: commands that are complete after one operand. Almost every case checks mode first.
// Outside CONTINUE_NORMAL the command is only parsed and sw becomes LOOP; the IF family instead
// sets SKIP_IF, so the commands governed by a skipped IF are skipped too.
switch (cmd2_s)
{
case "SET":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// When set_set_b fails it has already set sw, so the loop simply continues with that state.
if (!set_set_b(true))
{
continue;
}

break;

case "IF":
case "IF_NOT":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
mode = SKIP_IF;
sw = LOOP;
continue;
}

sw_not_b = false;

// A leading '!' that is not followed by '=', '/' or '%' negates the first name. It is kept as a
// '!' prefix on the name passed to get_data_b.
if (z_n.length(edit_s) > edit + 2
    && z_n.get_c(edit_s, edit) == '!'
    && !z_n.equal_b(z_n.get_c(edit_s, edit + 1), '=', '/', '%'))
{
edit++;
sw_not_b = true;
}

if (!edit_word_b(work_n, "=><!/%"))
{
sw = ABORT;
continue;
}

if (sw_not_b)
{
work_n.s = "!" + work_n.s;
}

// Comma-separated terms are tried in turn until one is true. cmp_next_i tells whether a new left
// value must be fetched: 0 or 1 fetch it, while 2 reuses the previous right value.
int cmp_first_i = 1;
int cmp_second_i = 2;
int cmp_next_i = 0;

for (; ; )
{
if (cmp_first_i >= cmp_next_i)
{
if (!get_data_b(w1_s_n, w_type_c_n, work_n.s))
{
sw = ABORT;
sw_continue_b = true;
break;
}

type_cx[0] = w_type_c_n.c;
type_no = 0;

// When the left name, after an optional '$', starts with '#', '!' or '@', the right operand's type
// is used for the comparison.
if (z_n.length(work_n.s) > 1)
{
if (z_n.get_c(work_n.s, 0) == '$')
{
idx2 = 1;
}
else
{
idx2 = 0;
}

if (z_n.equal_b(z_n.get_c(work_n.s, idx2), '#', '!', '@'))
{
type_no = 1;
}
}
}

int lt_i = 0; 
int eq_i = 0;
int gt_i = 0; 
string match_s = "";

// lt_i, eq_i and gt_i list the outcomes that make the term true. '=' sets eq_i, '<' sets gt_i, '>'
// sets lt_i, '<>' sets gt_i and lt_i, '<=' sets gt_i and eq_i, and '>=' sets lt_i and eq_i. Each
// '!' form gives the same set as its opposite, so '!<' matches '>=' and '!=' sets lt_i and gt_i.
if (edit_c == '!')
{
if (edit_left_b("<"))
{
lt_i = eq_i = 1;
}
else
{
if (edit_left_b(">"))
{
eq_i = gt_i = 1;
}
else
{
if (edit_left_b("="))
{
lt_i = gt_i = 1;
}
else
{
// '/' is a starts-with test and '%' an ends-with test. Their '!' forms leave eq_i at 0, which
// inverts the match result further down.
if (edit_left_b("/"))
{
match_s = "/";
}
else
{
if (edit_left_b("%"))
{
match_s = "%";
}
else
{
sw = ABORT;
sw_continue_b = true;
break;
}
}
}
}
}
}
else
{
if (edit_c == '=')
{
eq_i = 1;
}
else
{
if (edit_c == '/')
{ 
eq_i = 1;
match_s = "/";
}
else
{
if (edit_c == '%')
{ 
eq_i = 1;
match_s = "%";
}
else
{
if (edit_c == '<')
{
gt_i = 1;
if (edit_left_b(">"))
{
lt_i = 1;
}
else
{
if (edit_left_b("="))
{
eq_i = 1;
}
}
}
else
{
lt_i = 1;
if (edit_left_b("<"))
{
gt_i = 1;
}
else
{
if (edit_left_b("="))
{
eq_i = 1;
}
}
}
}
}
}
}

// The right name ends at ',', meaning another term follows, or at '}', meaning this is the last
// term.
if (!edit_word_b(work_n, ",}"))
{
sw = ABORT;
sw_continue_b = true;
break;
}

if (!get_data_b(w2_s_n, w_type_c_n, work_n.s))
{
sw = ABORT;
sw_continue_b = true;
break;
}

type_cx[1] = w_type_c_n.c;

if (z_n.equal_b(match_s, ""))
{
// compare receives w3_s_n's text and hands it back, possibly changed, for the trace line. rc 0
// means the term is true and 9 means a failure.
ii_zz_l compare_n = new ii_zz_l();
compare_n.s = w3_s_n.s;
rc = z_n.compare(compare_n, w1_s_n.s, type_cx[type_no], 
                 lt_i, eq_i, gt_i, w2_s_n.s);
w3_s_n.s = compare_n.s;
}
else
{
if (z_n.equal_b(match_s, "/"))
{
if (z_n.starts_with_b(w1_s_n.s, w2_s_n.s))
{
rc = 0;
}
else
{
rc = 1;
}
}
else
{
if (z_n.ends_with_b(w1_s_n.s, w2_s_n.s))
{
rc = 0;
}
else
{
rc = 1;
}
}

// Negated match: a hit becomes false and a miss becomes true.
if (eq_i == 0)
{
if (rc == 0)
{
rc = 1;
}
else
{
rc = 0;
}
}

// Operator text shown in the trace, such as '!/' for a negated starts-with.
w3_s_n.s = ((eq_i != 0) ? "" : "!") + match_s;
}

z_mt_n.trace_v(0, ":(" + type_cx[type_no] + ")\"" 
    + w1_s_n.s + "\"" + w3_s_n.s + "\"" + w2_s_n.s + "\"");

// The first true term decides: the governed command runs, and IF_NOT_CHECK still applies any _NOT
// inversion.
if (rc == 0)
{
mode = CONTINUE_IF;
sw = IF_NOT_CHECK;
sw_continue_b = true;
break;
}

// rc 9 from compare aborts the section rather than counting as false.
if (rc == 9)
{
sw = ABORT;
sw_continue_b = true;
break;
}

// The last term is false, so the governed command is skipped.
if (edit_c == '}')
{
mode = SKIP_IF;
sw = IF_NOT_CHECK;
sw_continue_b = true;
break;
}

sw_not_b = false;

if (z_n.length(edit_s) > edit + 2
    && z_n.get_c(edit_s, edit) == '!'
    && !z_n.equal_b(z_n.get_c(edit_s, edit + 1), '=', '/', '%'))
{
edit++;
sw_not_b = true;
}

if (!edit_word_b(work_n, "=><!/%"))
{
sw = ABORT;
sw_continue_b = true;
break;
}

if (sw_not_b)
{
work_n.s = "!" + work_n.s;
}

// A non-empty left name starts a fresh term. An empty one chains onto the previous term, so
// IF{A<B,<C} also tests B<C by reusing B as the left value together with its type.
if (!z_n.equal_b(work_n.s, ""))
{
cmp_next_i = cmp_first_i;
}
else
{
cmp_next_i = cmp_second_i;
w1_s_n.s = w2_s_n.s;
type_cx[0] = type_cx[1];
}
}

// Leaving the term loop with sw_continue_b set carries the chosen state to the next pass.
if (sw_continue_b)
{
continue;
}

break;

case "JUMP":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// JUMP{} with no label turns skipping on. sw_jump_null stops the next ';' from ending it.
if (z_n.equal_b(opt1_s, ""))
{
sw = SKIP_LOOP;
sw_jump_null = 1;
continue;
}

opt1_s = z_n.upper_s(opt1_s);

// Labels are searched in text order, and the first one with this name lying after the cursor is
// taken.
for (idx = 0; z_n.count(tag_a) > idx; idx++)
{
if (z_n.equal_b(opt1_s, (string)z_n.get_n(tag_a, idx))
    && (int)z_n.get_n(tag_pos_a, idx) > z_n.prog_n.i)
{
z_n.prog_n.i = (int)z_n.get_n(tag_pos_a, idx);
sw = LOOP;
sw_continue_b = true;
break;
}
}

if (sw_continue_b)
{
continue;
}

// A missing label is an ordinary failure with rc 1, so IF_ERROR handling applies to it.
z_n.err_s = "not found (tag) \"" + opt1_s + ":\"";
sw = CHECK_RC;
rc = 1;
continue;

case "BACK":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// BACK{} resumes just after the most recently read ';'.
if (z_n.equal_b(opt1_s, ""))
{
sw = LOOP;
z_n.prog_n.i = cnt_back_null;
continue;
}

opt1_s = z_n.upper_s(opt1_s);

// Labels are searched from the last one backwards, taking the nearest one before the cursor.
for (idx = z_n.count(tag_a) - 1; 0 <= idx; idx--)
{
if (z_n.equal_b(opt1_s, (string)z_n.get_n(tag_a, idx))
    && (int)z_n.get_n(tag_pos_a, idx) < z_n.prog_n.i)
{
z_n.prog_n.i = (int)z_n.get_n(tag_pos_a, idx);
sw = LOOP;
sw_continue_b = true;
break;
}
}

if (sw_continue_b)
{
continue;
}

z_n.err_s = "not found (tag) \"" + opt1_s + ":\"";
sw = CHECK_RC;
rc = 1;
continue;

case "COMPUTE":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// COMPUTE and COMPUTE_CUT differ only in the argument they pass to compute; rc flows to CHECK_RC.
rc = compute(0);
sw = CHECK_RC;
continue;

case "COMPUTE_CUT":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

rc = compute(1);
sw = CHECK_RC;
continue;

case "EXIT":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// EXIT{} ends the section with rc 0.
if (z_n.equal_b(opt1_s, ""))
{
sw = RETURN_0;
continue;
}

opt1_s = z_n.upper_s(opt1_s);

// _END sets sw_program to the last index of program_list_n.a.
if (z_n.equal_b(opt1_s, "_END"))
{
z_n.sw_program = z_n.count(z_mt_n.program_list_n.a) - 1;
sw = RETURN_0;
continue;
}

// A leading sign is skipped when reading the number. If the rest is not numeric, return_b is false
// and exit_b is used instead.
if (z_n.equal_b(z_n.get_c(opt1_s, 0), '-', '+'))
{
idx = 1;
}
else
{
idx = 0;
}

idx = z_n.to_int(z_n.substring_s(opt1_s, idx), '+', 0, 0);

if (z_n.return_b)
{
// EXIT{+n} is only accepted as +1, only for kind '?', and not while the program kind is END or
// SQL. It sets sw_program to -2.
if (z_n.get_c(opt1_s, 0) == '+')
{
if (idx != 1)
{
z_n.err_s = "bad number \"EXIT{"
          + idx + "}\"";
sw = ABORT;
continue;
}

if (!z_n.equal_b(in_kind_s, "?"))
{
z_n.err_s = "not use (" + in_kind_s + ") \"EXIT{+1}\"";
sw = ABORT;
continue;
}

if (z_n.equal_b(z_mt_n.program_n.now_kind_s, "END", "SQL"))
{
z_n.err_s = "not use (" 
   + z_mt_n.program_n.now_kind_s
   + ") \"EXIT{+1};\"";
sw = ABORT;
continue;
}

z_n.sw_program = -2;
sw = RETURN_0;
continue;
}
else
{
// EXIT{-n} counts back from the list size and stops at 0: with 5 programs, EXIT{-2} gives 3 and
// EXIT{-9} gives 0. EXIT{n} sets n directly if n does not exceed the list size.
if (z_n.get_c(opt1_s, 0) == '-')
{
z_n.sw_program = z_n.count(z_mt_n.program_list_n.a) - idx;

if (0 > z_n.sw_program)
{
z_n.sw_program = 0;
}
}
else
{
if (idx > z_n.count(z_mt_n.program_list_n.a))
{
z_n.err_s = "orver \"EXIT["
         + idx + "]\">"
         + z_n.count(z_mt_n.program_list_n.a);
sw = ABORT;
continue;
}

z_n.sw_program = idx;
}
}

sw = RETURN_0;
continue;
}

// A non-numeric operand goes to exit_b, which selects the target. sw_exit 1 marks a plain EXIT.
if (!z_mt_n.program_n.exit_b(opt1_s, cmd2_s))
{
sw = ABORT; 
continue;
}

z_mt_n.sw_exit = 1;
sw = RETURN_0;
continue;

case "EXIT2":
case "EXIT3":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

opt1_s = z_n.upper_s(opt1_s);

// An empty operand targets the next entry of now_a. This only works when such an entry exists and
// the current kind is DATA or SET; otherwise it is an error.
if (z_n.equal_b(opt1_s, ""))
{
if (z_mt_n.program_n.now_cnt + 1 < z_n.count(z_mt_n.program_n.now_a)
    && z_n.equal_b(z_mt_n.program_n.now_kind_s, "DATA", "SET"))
{
z_mt_n.program_n.exit_cnt = z_mt_n.program_n.now_cnt + 1;
}
else
{
z_n.err_s = "bad (last data) (" + cmd2_s + "{})";
sw = ABORT;
continue;
}
}
else
{
if (!z_mt_n.program_n.exit_b(opt1_s, cmd2_s))
{
sw = ABORT; 
continue;
}
}

// The chosen entry must not have mark2 set to 'O' or 'N'.
if (z_n.equal_b(((ii_data_l)z_n.get_n(z_mt_n.program_n.now_a, z_mt_n.program_n.exit_cnt)).mark2_c, 
                'O', 'N'))
{
z_n.err_s = "bad (mark2 in('O','N')[" 
          + ((ii_data_l)z_n.get_n(z_mt_n.program_n.now_a, 
                                  z_mt_n.program_n.exit_cnt))
          .name_s + "]";
sw = ABORT;
continue;
}

// sw_exit is 2 for EXIT2 and 3 for EXIT3.
z_mt_n.sw_exit = (!z_n.equal_b(cmd2_s, "EXIT2") ? 
                  3
                  :
                  2);
sw = RETURN_0;
continue;

case "SQL":
// 'M' is the menu-job kind, as the ABORT_PROGRAM messages show. Menu jobs may not run SQL.
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// The affected-row count is kept in sql_count_123 for the script to read.
rc = z_mt_n.sql_n.sql_usr(opt1_s, usr_s);
z_n.sql_count_123 = z_n.db_affected_cnt;
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "SQL1":
sql_no = 1;
goto case "SQL2";

case "SQL2":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// SQL1 fills sql1_a and SQL2 fills sql2_a. sw_sql_ix marks the result as present for *_FIRST and
// *_NEXT. The pending row limit from sql_limit_org applies to this query only and is then reset to
// 0. The row cursor restarts at 0, and the record and column counts are saved for the SQL_NEXT
// state.
sql_a = ((sql_no != 1) ? z_mt_n.program_n.sql2_a : z_mt_n.program_n.sql1_a);
z_mt_n.program_n.sw_sql_ix[sql_no] = 1;
z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
z_mt_n.program_n.sql_limit_org = 0;
z_mt_n.program_n.sql_cnt_ix[sql_no] = 0;
rc = z_mt_n.sql_n.sql_usr(sql_a, opt1_s, usr_s);
z_mt_n.program_n.sql_record_cnt_ix[sql_no] = z_n.db_record_cnt;
z_mt_n.program_n.sql_column_cnt_ix[sql_no] = z_n.db_column_cnt;
sw = CHECK_RC;
continue;

case "SQL1_MENU":
sql_no = 1;
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// Every value placed in the SQL text has its single quotes doubled.
string menu_no_s = z_n.replace_s(opt1_s, "'", "''");
string person_q_s = z_n.replace_s(z_n.person_s, "'", "''");
string security_q_s = z_n.replace_s(z_n.person_security_s, "'", "''");
string permission_q_s = z_n.replace_s(z_n.person_permission_s, "'", "''");

// Characters 4-5 and 6-7 of job_s are compared with '00'. When 4-5 are 00, SYSTEM_MENU1 entries up
// to the operand are listed. When only 6-7 are 00, SYSTEM_MENU2 entries under that SYSTEM_MENU1
// are listed. Otherwise SYSTEM_MENU3 entries are listed. w1_s_n picks the first select column and
// w2_s_n holds the SYSTEM_MENU1 condition.
if (z_n.equal_b(z_n.substring_s(z_n.job_s, 4, 2), "00"))
{
w1_s_n.s = "1";
w2_s_n.s = "<='" + menu_no_s + "' "
           + "AND SYSTEM_MENU2='00' "
           + "AND SYSTEM_MENU3='00'";
}
else
{
if (z_n.equal_b(z_n.substring_s(z_n.job_s, 6, 2), "00"))
{
w1_s_n.s = "2";
w2_s_n.s = "='" + z_n.substring_s(z_n.job_s, 4, 2) + "' "
           + "AND SYSTEM_MENU2<='" + menu_no_s + "' "
           + "AND SYSTEM_MENU3='00'";
}
else
{
w1_s_n.s = "3";
w2_s_n.s = "='" + z_n.substring_s(z_n.job_s, 4, 2) + "' "
           + "AND SYSTEM_MENU2 in('00','" + z_n.substring_s(z_n.job_s, 6, 2) + "') "
           + "AND SYSTEM_MENU3<='" + menu_no_s + "'";
}
}

// The last select column is a mark. It is '=' when person_security_s is empty. Otherwise it is '-'
// for security X or blank, for ADMIN or PERSON with a matching permission, or for a current job or
// group grant. In non-REAL runs for non-GUEST users a matching permission gives '+'. Anything else
// gives '*'. Entries 98 and 99 of the job's top menu are always listed, and TEST rows are included
// unless test_s is REAL.
if (z_n.db_c != 'H')
{
w3_s_n.s = "SELECT SYSTEM_MENU" + w1_s_n.s
   + ",SYSTEM_MENU1,SYSTEM_MENU2,SYSTEM_MENU3,SYSTEM_MENU,SYSTEM_SECURITY,"
   + (!z_n.equal_b(z_n.person_security_s, "") ?
      ("CASE WHEN SYSTEM_SECURITY IN('X',' ') "
       + "OR ('" + security_q_s + "'='ADMIN' OR SYSTEM_SECURITY='P' AND '" + security_q_s
       + "'='PERSON') AND SYSTEM_PERMISSION IN('ZZZZ','" + permission_q_s + "') "
       + "OR (EXISTS (SELECT 'A' FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
       + "_I_SECURITY_J_TABLE X2 WHERE " + z_mt_n.db_n.cl_s 
       + "SYSTEM_MENU0" + z_mt_n.db_n.c_s
       + "SYSTEM_MENU1" + z_mt_n.db_n.c_s
       + "SYSTEM_MENU2" + z_mt_n.db_n.c_s
       + "SYSTEM_MENU3" + z_mt_n.db_n.cr_s + "=SYSTEM_JOB"
       + " AND SYSTEM_PERSON='" + person_q_s + "' AND X2.Z_CANCEL=' ' "
       + "AND (SYSTEM_END_DATE=' ' OR SYSTEM_END_DATE>=" + z_mt_n.db_n.now8_s + ") "
       + "AND (SYSTEM_BEGIN_DATE=' ' OR SYSTEM_BEGIN_DATE<=" + z_mt_n.db_n.now8_s + ")) " 
       + "OR EXISTS (SELECT 'A' FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
       + "_I_SECURITY_G_J_TABLE X2 WHERE " + z_mt_n.db_n.cl_s 
       + "SYSTEM_MENU0" + z_mt_n.db_n.c_s
       + "SYSTEM_MENU1" + z_mt_n.db_n.c_s
       + "SYSTEM_MENU2" + z_mt_n.db_n.c_s
       + "SYSTEM_MENU3" + z_mt_n.db_n.cr_s
       + "=SYSTEM_JOB  AND X2.Z_CANCEL=' ' " 
       + "AND EXISTS (SELECT 'A' FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s()
       + "_I_SECURITY_G_TABLE X3 WHERE " 
       + "X3.SYSTEM_GROUP=X2.SYSTEM_GROUP AND X3.SYSTEM_PERSON='" + person_q_s
       + "' AND X3.Z_CANCEL=' ' "
       + "AND (SYSTEM_END_DATE=' ' OR SYSTEM_END_DATE>=" + z_mt_n.db_n.now8_s + ") " 
       + "AND (SYSTEM_BEGIN_DATE=' ' OR SYSTEM_BEGIN_DATE<=" + z_mt_n.db_n.now8_s + ")))) " 
       + "THEN '-' " 
       + (!z_n.equal_b(z_n.test_s, "REAL") 
          && !z_n.equal_b(z_n.person_security_s, "GUEST") ? 
          "WHEN ('" + permission_q_s + "' IN ('ZZZZ',SYSTEM_PERMISSION) "
          + "OR SYSTEM_PERMISSION IN('ZZZZ','" + permission_q_s + "')) "
          + "AND ('A'<>SYSTEM_SECURITY OR 'ADMIN'='" + security_q_s + "') THEN '+' " : "")
       + "ELSE '*' END") : "'='")
   + " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_MENU_TABLE X1 "
   + "WHERE SYSTEM_LANG='" + z_n.lang_s + "' "
   + "AND (SYSTEM_MENU0='" + z_n.substring_s(z_n.job_s, 0, 4) + "' "
   + "AND (SYSTEM_MENU1" + w2_s_n.s + " OR SYSTEM_MENU1='00' AND SYSTEM_MENU2='00') "
   + "OR SYSTEM_MENU0='" + z_n.substring_s(z_n.job_s, 0, 4) + "' "
   + "AND SYSTEM_MENU1='00' AND SYSTEM_MENU2='00' AND SYSTEM_MENU3 IN('98','99')) "
   + "AND SYSTEM_TEST IN(' '" 
   + (!z_n.equal_b(z_n.test_s, "REAL") ? ",'TEST'" : "") 
   + ") AND Z_CANCEL=' ' ORDER BY 2,3,4";
}
else
{
// For db_c 'H' the same job and group grant tests are written as LEFT OUTER JOINs instead of
// EXISTS subqueries.
w3_s_n.s = "SELECT SYSTEM_MENU" + w1_s_n.s
   + ",SYSTEM_MENU1,SYSTEM_MENU2,SYSTEM_MENU3,SYSTEM_MENU,SYSTEM_SECURITY,"
   + (!z_n.equal_b(z_n.person_security_s, "") ?
      ("CASE WHEN SYSTEM_SECURITY IN('X',' ') "
       + "OR ('" + security_q_s + "'='ADMIN' OR SYSTEM_SECURITY='P' AND '" + security_q_s
       + "'='PERSON') AND SYSTEM_PERMISSION IN('ZZZZ','" + permission_q_s + "') "
       + "OR X2.SYSTEM_JOB IS NOT NULL OR X3.SYSTEM_JOB IS NOT NULL THEN '-' "
       + (!z_n.equal_b(z_n.test_s, "REAL") 
          && !z_n.equal_b(z_n.person_security_s, "GUEST") ? 
          "WHEN ('" + permission_q_s + "' IN ('ZZZZ',SYSTEM_PERMISSION) "
          + "OR SYSTEM_PERMISSION IN('ZZZZ','" + permission_q_s + "')) "
          + "AND ('A'<>SYSTEM_SECURITY OR 'ADMIN'='" + security_q_s + "') THEN '+' " : "")
       + "ELSE '*' END") : "'='")
   + " FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_MENU_TABLE X1 "
   + "LEFT OUTER JOIN " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_J_TABLE X2 "
   + "ON " + z_mt_n.db_n.cl_s + "SYSTEM_MENU0" + z_mt_n.db_n.c_s 
   + "SYSTEM_MENU1" + z_mt_n.db_n.c_s 
   + "SYSTEM_MENU2" + z_mt_n.db_n.c_s 
   + "SYSTEM_MENU3" + z_mt_n.db_n.cr_s
   + "=X2.SYSTEM_JOB AND X2.SYSTEM_PERSON='" + person_q_s + "' "
   + "AND X2.Z_CANCEL=' ' AND "
   + "(X2.SYSTEM_END_DATE=' '   OR X2.SYSTEM_END_DATE  >=" + z_mt_n.db_n.now8_s + ") AND "
   + "(X2.SYSTEM_BEGIN_DATE=' ' OR X2.SYSTEM_BEGIN_DATE<=" + z_mt_n.db_n.now8_s + ")  "
   + "LEFT OUTER JOIN " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_J_TABLE X3 "
   + "ON " + z_mt_n.db_n.cl_s + "SYSTEM_MENU0" + z_mt_n.db_n.c_s 
   + "SYSTEM_MENU1" + z_mt_n.db_n.c_s 
   + "SYSTEM_MENU2" + z_mt_n.db_n.c_s
   + "SYSTEM_MENU3" + z_mt_n.db_n.cr_s
   + "=X3.SYSTEM_JOB  AND X3.Z_CANCEL=' ' "
   + "AND EXISTS (SELECT 'A' FROM " + z_mt_n.sql_n.m_real_dbo_zzzzzz_s() + "_I_SECURITY_G_TABLE X4 "
   + "WHERE X4.SYSTEM_GROUP=X3.SYSTEM_GROUP AND X4.SYSTEM_PERSON='" + person_q_s
   + "' AND X4.Z_CANCEL=' ' AND "
   + "(X4.SYSTEM_END_DATE=' '   OR X4.SYSTEM_END_DATE>=" + z_mt_n.db_n.now8_s + ") AND "
   + "(X4.SYSTEM_BEGIN_DATE=' ' OR X4.SYSTEM_BEGIN_DATE<=" + z_mt_n.db_n.now8_s + "))  "
   + "WHERE SYSTEM_LANG='" + z_n.lang_s + "' "
   + "AND (SYSTEM_MENU0='" + z_n.substring_s(z_n.job_s, 0, 4) + "' "
   + "AND (SYSTEM_MENU1" + w2_s_n.s + " OR SYSTEM_MENU1='00' AND SYSTEM_MENU2='00') "
   + "OR SYSTEM_MENU0='" + z_n.substring_s(z_n.job_s, 0, 4) + "' "
   + "AND SYSTEM_MENU1='00' AND SYSTEM_MENU2='00' AND SYSTEM_MENU3 IN('98','99')) "
   + "AND SYSTEM_TEST IN(' '" 
   + (!z_n.equal_b(z_n.test_s, "REAL") ? ",'TEST'" : "") 
   + ") AND X1.Z_CANCEL=' ' ORDER BY 2,3,4";
}

// The query runs through sql_dbo_zzzz into sql1_a. Unlike SQL1, it takes no row limit.
opt1_s = w3_s_n.s;
sql_a = z_mt_n.program_n.sql1_a;
z_mt_n.program_n.sw_sql_ix[sql_no] = 1;
z_mt_n.program_n.sql_cnt_ix[sql_no] = 0;
rc = z_mt_n.sql_n.sql_dbo_zzzz(sql_a, opt1_s);
z_mt_n.program_n.sql_record_cnt_ix[sql_no] = z_n.db_record_cnt;
z_mt_n.program_n.sql_column_cnt_ix[sql_no] = z_n.db_column_cnt;
sw = CHECK_RC;
continue;

case "SQL1_FIRST":
sql_no = 1;
goto case "SQL2_FIRST";

case "SQL2_FIRST":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// FIRST and NEXT need an earlier SQL1 or SQL2 in this program. FIRST only rewinds the row cursor
// to 0.
if (z_mt_n.program_n.sw_sql_ix[sql_no] != 1)
{
sw = ABORT;
z_n.err_s = "not after (SQL" + sql_no + ")";
continue;
}

z_mt_n.program_n.sql_cnt_ix[sql_no] = 0;
sw = CHECK_RC;
continue;

case "SQL1_NEXT":
sql_no = 1;
goto case "SQL2_NEXT";

case "SQL2_NEXT":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (z_mt_n.program_n.sw_sql_ix[sql_no] != 1)
{
sw = ABORT;
z_n.err_s = "not after (SQL" + sql_no + ")";
continue;
}

sql_a = ((sql_no != 1) 
     ? z_mt_n.program_n.sql2_a 
     : z_mt_n.program_n.sql1_a);

// The row is assigned in the SQL_NEXT state, using the comma-separated names still waiting in the
// operand.
sw = SQL_NEXT;
continue;

case "READ1_CLOSE":
file_no = 0;
goto case "READ2_CLOSE";

case "READ2_CLOSE":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

z_mt_n.program_n.read_nx[file_no].read_close_v();
sw = CHECK_RC;
continue;

case "READ1_NEXT":
file_no = 0;
goto case "READ2_NEXT";

case "READ2_NEXT":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// read returns 0 for a record, and then the next command is skipped. It returns 1 when no record
// was read, and then the next command runs, for example to leave a loop. Any other value aborts
// the section.
rc = read(z_mt_n.program_n.read_nx[file_no]);

if (rc == 0)
{
sw = SKIP_LOOP; 
continue;
}

if (rc == 1)
{
sw = LOOP;
continue;
}

sw = ABORT;
continue;

case "WRITE1": 
file_no = 0;
goto case "WRITE2";

case "WRITE2": 
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// write returns the rc used by CHECK_RC.
rc = write(z_mt_n.program_n.write_nx[file_no]);
sw = CHECK_RC;
continue;

case "WRITE1_CLOSE": 
file_no = 0;
goto case "WRITE2_CLOSE";

case "WRITE2_CLOSE":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

z_mt_n.program_n.write_nx[file_no].write_close_v();
sw = CHECK_RC;
continue;

case "DROP_TABLE":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// The table name must be non-empty and free of spaces after trimming.
opt1_s = z_n.trim_s(opt1_s);

if (z_n.index(opt1_s, ' ') != -1
    || z_n.equal_b(opt1_s, ""))
{
sw = ABORT_TABLE_SPACE;
continue;
}

// db_c 'P' and 'F' add CASCADE and 'H' adds WITH PROGRAM. A table that does not exist counts as
// success, and its error text is cleared.
rc = z_mt_n.sql_n.sql_usr("DROP TABLE " + opt1_s
   + (!z_n.equal_b(z_n.db_c, 'P', 'F') ? "" : " CASCADE")
   + (z_n.db_c != 'H' ? "" : " WITH PROGRAM")
  , usr_s);

if (z_n.equal_b(z_n.db_i_error_s, "NOT_EXIST"))
{
z_n.db_error_s = "";
rc = 0;
}

sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "SLEEP":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// The operand is whole seconds; sleep_v receives milliseconds, so 3 waits 3000.
idx2 = z_n.to_int(opt1_s, '+', 0, 0);

if (!z_n.return_b)
{
z_n.err_s = "not numeric (" + opt1_s + ")";
sw = ABORT;
continue;
}

z_n.sleep_v(idx2 * 1000);
sw = CHECK_RC;
continue;

case "COMMAND":
// 'T' is the time-job kind, and COMMAND is refused there.
if (z_mt_n.program_c == 'T')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

ii_zz_l command_n = new ii_zz_l();
command_n.s = opt1_s;

// Line breaks in the operand become spaces. A failure that left no message of its own gets a
// generic one naming the command.
rc = z_n.command(z_n.replace_rn_s(command_n.s, ' '));

if (rc != 0
    && "" == z_n.err_s)
{
z_n.err_s = "error (command{" + command_n.s + "})";
}

sw = CHECK_RC;
continue;

case "DIR":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// DIR lists files ('F') and DIR_DIR lists directories ('D') under the temporary path. DIR_NEXT and
// DIR_DIR_NEXT then step through the lists.
if (z_mt_n.program_n.dir_n.open_b(z_mt_n.get_tmp_file_s(opt1_s), 'F'))
{
rc = 0;
}
else
{
rc = z_n.SW_ERROR;
}

sw = CHECK_RC;
continue;

case "DIR_DIR":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (z_mt_n.program_n.dir_dir_n.open_b(z_mt_n.get_tmp_file_s(opt1_s), 'D'))
{
rc = 0;
}
else
{
rc = z_n.SW_ERROR;
}

sw = CHECK_RC;
continue;

case "DIR_DIR_NEXT":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// With no more entries, the next command runs. Each entry is assigned to the operand's name, and
// then the next command is skipped. DIR_DIR_NEXT accepts exactly one name.
if (!z_mt_n.program_n.dir_dir_n.next_b())
{
sw = LOOP;
continue;
}

if (!edit_word_b(w1_s_n, ",}"))
{
sw = ABORT;
continue;
}

if (edit_c == ',')
{
z_n.err_s = "find ','";
sw = ABORT;
continue;
}

if (!z_n.equal_b(w1_s_n.s, ""))
{
if (!w_set_name_b(w1_s_n.s))
{
sw = ABORT;
continue;
}

w_set_data(z_mt_n.program_n.dir_dir_n.dir_file_s);
}

sw = SKIP_LOOP;
continue;

case "DIR_NEXT":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (!z_mt_n.program_n.dir_n.next_b())
{
sw = LOOP;
continue;
}

if (!edit_word_b(w1_s_n, ",}"))
{
sw = ABORT;
continue;
}

if (!z_n.equal_b(w1_s_n.s, ""))
{
if (!w_set_name_b(w1_s_n.s))
{
sw = ABORT;
continue;
}

w_set_data(z_mt_n.program_n.dir_n.dir_file_s);
}

// DIR_NEXT may give a second name after a comma, which receives the entry's last write time.
if (edit_c == '}')
{
sw = SKIP_LOOP;
continue;
}

if (!edit_word_b(w1_s_n, ",}"))
{
sw = ABORT;
continue;
}

if (edit_c == ',')
{
z_n.err_s = "find ','";
sw = ABORT;
continue;
}

if (!z_n.equal_b(w1_s_n.s, ""))
{
if (!w_set_name_b(w1_s_n.s))
{
sw = ABORT;
continue;
}

w_set_data(z_mt_n.program_n.dir_n.last_write_time_s);
}

sw = SKIP_LOOP; 
continue;

case "ERASE_DIR":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// The name must not contain the directory separator nor be "..", which keeps the delete inside the
// temporary path.
if (z_n.index(opt1_s, z_n.dir_s) != -1 || z_n.equal_b(opt1_s, ".."))
{
z_n.err_s = "bad dir char \"" + z_n.dir_s + "\"";
rc = z_n.SW_ERROR;
}
else
{
if (!z_n.delete_dir_b(z_n.get_tmp_path_s(z_n.dir_s) 
                      + opt1_s, cmd2_s + "{"))
{
rc = z_n.SW_ERROR;
}
}

sw = CHECK_RC;
continue;

case "ERASE_FILE":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// Same rule as ERASE_DIR: the name may not contain the directory separator and may not be '..'.
if (z_n.index(opt1_s, z_n.dir_s) != -1 || z_n.equal_b(opt1_s, ".."))
{
z_n.err_s = "bad file char \"" + z_n.dir_s + "\"";
rc = z_n.SW_ERROR;
}
else
{
if (!z_n.delete_file_b(z_n.get_tmp_path_s(z_n.dir_s) 
                       + opt1_s, cmd2_s + "{"))
{
rc = z_n.SW_ERROR;
}
}

sw = CHECK_RC;
continue;

case "ERROR":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// ERROR{} reports the current err_s plus the last ordinary command. The transaction is rolled back
// before the section returns 1.
string error_text_s = (z_n.equal_b(opt1_s, "") ? 
        z_n.err_s + " " + z_n.err11_s : opt1_s);
z_mt_n.sql_n.sql_close_v(z_n.ROLLBACK, 1);
z_n.err_s = error_text_s;
z_mt_n.sw_err = z_n.SW_ERROR;
sw = RETURN_1;
continue;

case "IF_FILE":
case "IF_FILE_NOT":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
mode = SKIP_IF;
sw = LOOP;
continue;
}

// The file counts as present when read_n can open it in '/' mode. It is closed again either way.
if (read_n.open_b(z_mt_n.get_tmp_file_s(opt1_s), "/"))
{
mode = CONTINUE_IF;
}
else
{
mode = SKIP_IF;
}

read_n.read_close_v();
sw = IF_NOT_CHECK;
continue;

case "IF_NAME":
case "IF_NAME_NOT":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
mode = SKIP_IF;
sw = LOOP;
continue;
}

// True when get_data_b finds the name with flag 1. The type found is kept in type_cx.
if (z_mt_n.program_n.get_data_b(w1_s_n, w_type_c_n, opt1_s, 1))
{
type_cx[0] = w_type_c_n.c;
mode = CONTINUE_IF;
}
else
{
mode = SKIP_IF;
}

sw = IF_NOT_CHECK;
continue;

case "IF_TABLE":
case "IF_TABLE_NOT":
z_mt_n.program_n.sw_text_b = false;
opt1_s = z_n.trim_s(opt1_s);

// The name is checked before the mode, so a bad table name aborts even in a skipped branch.
if (z_n.index(opt1_s, ' ') != -1
    || z_n.equal_b(opt1_s, ""))
{
sw = ABORT_TABLE_SPACE;
continue;
}

if (CONTINUE_NORMAL != mode)
{
mode = SKIP_IF;
sw = LOOP;
continue;
}

// On success the loaded column list is cleared and table_found_v records the table.
rc = z_mt_n.sql_n.get_table(opt1_s, 0, usr_s);

if (rc == 0)
{
z_n.clear_v(z_mt_n.sql_n.table_a);
table_found_v(opt1_s);
mode = CONTINUE_IF;
}
else
{
mode = SKIP_IF;
}

sw = IF_NOT_CHECK;
continue;

case "MAKE_DIR":
// Only file jobs ('F') may create directories.
if (z_mt_n.program_c != 'F')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (!z_n.make_directory_b(opt1_s, cmd2_s + "{"))
{
rc = z_n.SW_ERROR;
}

sw = CHECK_RC;
continue;

case "MESSAGE":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// Only the TIME main program logs text: the operand, or err_s when the operand is empty.
// Everywhere else the command has no effect.
if (z_n.equal_b(z_n.main_program_s, "TIME"))
{
z_mt_n.insert_time_log("", z_n.job_s, "",
  !z_n.equal_b(opt1_s, "") 
  ? z_n.replace_rn_s(opt1_s, ' ') : z_n.err_s);
}

sw = CHECK_RC;
continue;

case "NOP":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

sw = CHECK_RC;
continue;

case "OUTPUT_CLEAR":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

output_clear_v();
sw = CHECK_RC;
continue;

case "OUTPUT":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

rc = output();
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "SET_DICTIONARY":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

rc = z_mt_n.sql_n.set_dictionary(z_mt_n.program_n.table_a, 
     opt1_s, usr_s, z_mt_n.program_n.job_permission_s);
sw = CHECK_RC;
continue;

case "SQL_REAL_TEST":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

rc = z_mt_n.sql_n.sql_usr(opt1_s, usr_s);

if (rc != 0)
{
sw_db_trace = 1;
sw = CHECK_RC;
continue;
}

z_n.sql_count_123 = z_n.db_affected_cnt;

// In a REAL run with real_test_s also REAL, the raw operand is edited again with real_test_s set
// to TEST and run a second time, and then REAL is restored. The second run's rc is the result.
if (z_n.equal_b(z_n.test_s, "REAL")
    && z_n.equal_b(z_n.real_test_s, "REAL"))
{
z_n.real_test_s = "TEST";
ii_zz_l real_edit_n = new ii_zz_l();
if (!z_mt_n.edit_b(real_edit_n, z_mt_n.program_n.opt_org_sx[1]))
{
sw = ABORT;
continue;
}

opt1_s = real_edit_n.s;
rc = z_mt_n.sql_n.sql_usr(opt1_s, usr_s);
z_n.real_test_s = "REAL";
sw_db_trace = 1;
sw = CHECK_RC;
continue;
}
else
{
sw_db_trace = 1;
sw = CHECK_RC;
continue;
}

case "WRITE_SYSTEM":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// Needs setup mode and an existing .CFG file, which is opened only to check that it exists.
if (z_n.sw_setup != 1)
{
z_n.err_s = "not setup";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (!read_n.open_b(z_n.server_file_path_s()
                   + z_n.dir_s + "BIN" + z_n.dir_s 
                   + z_n.server_name_s 
                   + "_" + z_n.system_s + ".CFG",
                   "/"))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

read_n.read_close_v();

// The password is padded to 64 characters before it is checked. The system file is created and
// written only when the check returns "OK".
opt1_s = z_n.pad_end_s(opt1_s, 64);

if (z_n.equal_b(ii_password_l.pwd64_s(opt1_s, z_n), "OK"))
{
ii_write_l system_write_n = new ii_write_l(z_n);

// The .I file is opened as UTF-8 for writing, and one tab-separated line of settings is written,
// ending with pwd32set_s of the padded operand.
if (!system_write_n.open_b(z_n.server_file_path_s()
               + z_n.dir_s + "BIN" + z_n.dir_s 
               + z_n.server_name_s
               + "_" + z_n.system_s + ".I",
               "", "UTF-8,W"))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

system_write_n.write_b(
  z_n.lang_s
  + "\t"
  + z_n.server_name_s + "\t" + z_n.system_s + "\t" + z_n.db_soft_s + "\t"
  + z_n.setup_s + "\t" + z_n.instance_s + "\t" + z_n.system_name_s
  + "\t"
  + z_n.password_real_s + "\t" + z_n.password_test_s + "\t" + z_n.password_link_s + "\t"
  + ii_password_l.pwd32set_s(opt1_s, z_n));
system_write_n.write_close_v();
}

sw = CHECK_RC;
continue;

case "SERIALPORT1_WRITE":
file_no = 0;
goto case "SERIALPORT2_WRITE";

case "SERIALPORT2_WRITE":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (!get_data_b(w1_s_n, w_type_c_n, opt1_s))
{
sw = ABORT;
continue;
}

type_cx[0] = w_type_c_n.c;

// Writing needs an open port in the slot. The value found under the operand's name is what gets
// sent.
if (z_mt_n.program_n.serialport_nx[file_no] == null)
{
z_n.err_s = "not open serialport";
sw = ABORT;
continue;
}

z_mt_n.program_n.serialport_nx[file_no].write_b(w1_s_n.s);
sw = CHECK_RC;
continue;

case "SERIALPORT1_CLOSE":
file_no = 0;
goto case "SERIALPORT2_CLOSE";

case "SERIALPORT2_CLOSE":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// Closing a slot that was never opened is not an error.
if (z_mt_n.program_n.serialport_nx[file_no] != null)
{
z_mt_n.program_n.serialport_nx[file_no].close_v();
z_mt_n.program_n.serialport_nx[file_no] = null;
}

sw = CHECK_RC;
continue;

case "SERVER_PUT":
if (z_mt_n.program_c == 'T')
{
sw = ABORT_PROGRAM;
continue;
}

if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// SERVER_PUT sends the file named by the operand. The transfer runs in the SERVER_PROG state,
// where an empty path becomes TMP.
server_path_s = "";
server_file_s = opt1_s;
sw = SERVER_PROG;
continue;

case "RECEIVE_BEEP":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// sw_beep is set to 2, then RECEIVE's checks run. RECEIVE itself only produces rc 0.
z_n.sw_beep = 2;
goto case "RECEIVE";

case "RECEIVE":
if (z_mt_n.program_c == 'T')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

rc = 0;
sw = CHECK_RC;
continue;

case "BEEP":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

z_n.beep_v();
sw = CHECK_RC;
continue;

case "BODY":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// BODY output happens only when cgi_password_b is set.
if (z_n.cgi_password_b)
{
z_mt_n.cgi_n.body_v();
z_mt_n.cgi_n.console_write_v(opt1_s);
}

sw = CHECK_RC;
continue;

case "BODY_FORM":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

z_mt_n.cgi_n.form_v(opt1_s);
sw = CHECK_RC;
continue;

case "HEAD":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

z_mt_n.cgi_n.console_write_v(opt1_s);
sw = CHECK_RC;
continue;

case "ZIP":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// The archive name may not contain the directory separator; it is resolved under the temporary
// path.
if (z_n.index(opt1_s, z_n.dir_s) != -1)
{
z_n.err_s = "bad zip char \"" + z_n.dir_s + "\"";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

rc = z_mt_n.zip_n.zip(z_n.get_tmp_path_s(z_n.dir_s)
                      + opt1_s);
sw = CHECK_RC;
continue;

case "CURSOR":
case "CURSOR2":
if (CONTINUE_NORMAL != mode)
{
// Outside normal mode this uses break instead of continue, so the remaining CURSOR operands are
// still parsed. The last stage then skips the command.
break;
}

ii_zz_l cursor_edit_n = new ii_zz_l();
// The first operand is edited and split by commas. Its first entry is the cursor table, whose
// columns set_table loads into o_cursor_table_a for the checks on the second operand.
z_mt_n.edit_b(cursor_edit_n, opt1_s);
z_mt_n.program_n.o_table_sx = z_n.split_sx(cursor_edit_n.s, ',');
z_n.clear_v(o_cursor_table_a);
rc = z_mt_n.sql_n.set_table(o_cursor_table_a, "", z_mt_n.program_n.o_table_sx[0], usr_s, 1);
break;

default:
break;
}

// Reached when the first stage did not finish the command. If next_operand_b reports no further
// operand, the commands below take their parameters from the list opt1_sx_v builds from the first
// operand. The same names written with more operands are handled in later stages.
if (!next_operand_b())
{
opt1_sx_v();
ii_xml_json_l xml_json_n;

switch (cmd2_s)
{
case "BAT_SERVER":
if (z_mt_n.program_c != 'T')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// Only time jobs may run BAT_SERVER. The first parameter comes first, followed by bat_param_s and
// the rest of the parameters.
rc = z_n.server_bat(z_mt_n.work_s(), opt1_sx[0] 
     + z_mt_n.bat_param_s() + shift_comma_s(opt1_s, 1));
sw = CHECK_RC;
continue;

case "COPY_FILE":
if (z_mt_n.program_c == 'T')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// Needs exactly two parameters, both non-empty and different. They are passed to copy_file_b with
// the second one first.
if (z_n.count(opt1_sx) != 2)
{
z_n.err_s = "not equal (parameter count)!=2";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[0], ""))
{
z_n.err_s = "(parameter1) is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[1], ""))
{
z_n.err_s = "(parameter2) is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[0], opt1_sx[1]))
{
z_n.err_s = "equal (parameter1,parameter2)";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (!z_n.copy_file_b(opt1_sx[1], opt1_sx[0], cmd2_s + "{"))
{
rc = z_n.SW_ERROR;
}

sw = CHECK_RC;
continue;

case "COPY_TABLE":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (2 > z_n.count(opt1_sx))
{
z_n.err_s = "not equal (parameter count)<2";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.index(opt1_sx[0], ' ') != -1)
{
z_n.err_s = "find (parameter1) (' ')";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[0], ""))
{
z_n.err_s = "(parameter1) is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.index(opt1_sx[1], ' ') != -1)
{
z_n.err_s = "find (parameter2) (' ')";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[1], ""))
{
z_n.err_s = "(parameter2) is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[0], opt1_sx[1]))
{
z_n.err_s = "equal (paramater1=parameter2)";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// get_table loads the definition of the second parameter, and create_table builds the first
// parameter from it. Rows are then copied with INSERT ... SELECT unless the third parameter is
// NOT. The parameters from the third on go to link_set_b, flagged 'I' when they are not blank.
rc = z_mt_n.sql_n.get_table(opt1_sx[1], 1, usr_s);

if (rc != 0)
{
sw_db_trace = 1;
sw = CHECK_RC;
continue;
}

rc = z_mt_n.sql_n.create_table(opt1_sx[0], "", usr_s);

if (rc != 0)
{
sw_db_trace = 1;
sw = CHECK_RC;
continue;
}

if (3 > z_n.count(opt1_sx)
    || !z_n.equal_b(opt1_sx[2], "NOT"))
{
rc = z_mt_n.sql_n.sql_usr("INSERT INTO " + opt1_sx[0] + " "
      + z_mt_n.sql_n.link_set_b("SELECT * FROM", opt1_sx[1],
   !z_n.equal_b(shift_comma_s(opt1_s, 2), "", " ") ? "I" : "",
      shift_comma_s(opt1_s, 2)),
   usr_s);
}

sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "CREATE_INDEX":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// Needs the table, an index number of at most 9, an empty value or UNIQUE, and the column text.
// The whole operand is passed on to create_index.
if (4 > z_n.count(opt1_sx))
{
z_n.err_s = "under (parameter count)<4";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.index(opt1_sx[0], ' ') != -1)
{
z_n.err_s = "find (parameter1) (' ')";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[0], ""))
{
z_n.err_s = "(parameter1) is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

idx = z_n.to_int(opt1_sx[1], '+', 0, 1);

if (!z_n.return_b)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (9 < idx)
{
z_n.err_s = "index["
+ opt1_sx[1] + "] error";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (!z_n.equal_b(opt1_sx[2], "", "UNIQUE"))
{
z_n.err_s = "(parameter3) " + z_n.equal_err_s;
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// define_table_b is called before the index is created, and its result is not checked.
z_mt_n.sql_n.define_table_b(opt1_sx[0], usr_s);
rc = z_mt_n.sql_n.create_index(opt1_sx[0], opt1_sx[1],
                               opt1_s, opt1_sx[2], usr_s, 3);
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "CREATE_OBJECT":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (3 > z_n.count(opt1_sx))
{
z_n.err_s = "under (parameter count)<3";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.index(opt1_sx[0], ' ') != -1)
{
z_n.err_s = "find (parameter1) (' ')";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[0], ""))
{
z_n.err_s = "(parameter1) is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (!z_n.equal_b(opt1_sx[1], "VIEW", "FUNC", "PROC", "TRIG", 
     "FUNCTION", "PROCEDURE", "TRIGGER"))
{
z_n.err_s = z_n.equal_err_s;
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

rc = z_mt_n.sql_n.create_object(opt1_sx[0], opt1_sx[1],
                                shift_comma_s(opt1_s, 2),
                                "", usr_s);
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "DROP_INDEX":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (z_n.index(opt1_sx[0], ' ') != -1)
{
z_n.err_s = "find (parameter1) (' ')";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[0], ""))
{
z_n.err_s = "(parameter1) is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// With no number, drop_index is called with 1 and a missing index is ignored. With a number only
// that index is dropped, and a missing one is not ignored.
if (z_n.count(opt1_sx) == 1
    || z_n.equal_b(opt1_sx[1], ""))
{
rc = z_mt_n.sql_n.drop_index(opt1_sx[0], 1, usr_s);

if (z_n.equal_b(z_n.db_i_error_s, "NOT_EXIST"))
{
rc = 0;
}

sw_db_trace = 1;
sw = CHECK_RC;
continue;
}

idx = z_n.to_int(opt1_sx[1], '+', 0, 1);

if (!z_n.return_b)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (9 < idx)
{
z_n.err_s = "index["
            + opt1_sx[1] + "] error";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

rc = z_mt_n.sql_n.drop_index(opt1_sx[0], idx, 1, usr_s);
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "DROP_OBJECT":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (2 > z_n.count(opt1_sx))
{
z_n.err_s = "under (parameter count)<2";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[0], ""))
{
z_n.err_s = "(parameter1) is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// Spaces are allowed only between '(' and the next ')', so a signature such as F(A INT) passes but
// F X fails. idx2 is 1 while inside the parentheses.
idx = idx2 = 0;

while (idx < z_n.length(opt1_sx[0]))
{
if (idx2 == 0 && z_n.get_c(opt1_sx[0], idx) == ' ')
{
z_n.err_s = "find (parameter1) (' ')";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
else
{
if (z_n.get_c(opt1_sx[0], idx) == '(')
{
idx2 = 1;
}
else
{
if (z_n.get_c(opt1_sx[0], idx) == ')')
{
idx2 = 0;
}
}
}

idx++;
}

if (sw_continue_b)
{
continue;
}

if (!z_n.equal_b(opt1_sx[1], "VIEW", "FUNC", "PROC", "TRIG",
                 "FUNCTION", "PROCEDURE", "TRIGGER"))
{
z_n.err_s = z_n.equal_err_s;
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

rc = z_mt_n.sql_n.drop_object(opt1_sx[0], opt1_sx[1], usr_s);

if (z_n.equal_b(z_n.db_i_error_s, "NOT_EXIST"))
{
rc = 0;
}

sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "EXE":
case "EXE_I":
case "EXE_WAIT":
if (z_mt_n.program_c == 'T')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// EXE_I goes through process_i with test_s. EXE and EXE_WAIT go through process, whose flag is
// false only for EXE.
if (z_n.equal_b(cmd2_s, "EXE_I"))
{
rc = z_mt_n.process_i(opt1_sx[0], 
                      shift_comma_s(opt1_s, 1), z_n.test_s);
}
else
{
rc = z_n.process(
                     opt1_sx[0],
                     shift_comma_s(opt1_s, 1),
                     z_n.equal_b(cmd2_s, "EXE") ? false : true);
}

sw = CHECK_RC;
continue;

case "FIND_REPEAT":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (2 > z_n.count(opt1_sx))
{
z_n.err_s = "not equal (parameter count)<2";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// NAME_COUNT gives how many indexed names NAME1..NAMEn exist. They are compared with the value of
// the second parameter from n down to 1. The first equal index is stored in find_repeat_s, or 0
// when none matches: with a count of 3 and a match at NAME2 the result is 2.
if (!get_data_b(work_n, w_type_c_n, opt1_sx[0] + "_COUNT"))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

idx = z_n.to_int(work_n.s, '+', 0, 1);

if (!z_n.return_b)
{
z_n.err_s = "not numeric " + opt1_sx[0]
            + "_COUNT(" + work_n.s + ")";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (!get_data_b(work_n, w_type_c_n, shift_comma_s(opt1_s, 1)))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

string find_s = work_n.s;
ii_zz_l find_n = new ii_zz_l();

for (; idx > 0; idx--)
{
if (!get_data_b(work_n, w_type_c_n, opt1_sx[0] + idx))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
}
else
{
if (z_n.compare(find_n, work_n.s, w_type_c_n.c, 0, 1, 0, find_s) == 0)
{
break;
}
}
}

z_mt_n.program_n.find_repeat_s = "" + idx;
sw = CHECK_RC;
continue;

case "GRANT":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (z_n.index(opt1_sx[0], ' ') != -1)
{
z_n.err_s = "find (parameter1) (' ')";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[0], ""))
{
z_n.err_s = "(parameter1) is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

public_link_s = "";
object_s = "";

// From the second parameter on, PUBLIC/LINK and the object kind can come in any order, and the
// last one given wins. An unknown empty value only sets the message, while an unknown non-empty
// value also sets rc and ends the command before the grant.
for (idx = 1; idx < z_n.count(opt1_sx); idx++)
{
if (z_n.equal_b(opt1_sx[idx], "PUBLIC", "LINK"))
{
public_link_s = opt1_sx[idx];
}
else
{
if (z_n.equal_b(opt1_sx[idx], "TABLE",
                "VIEW", "FUNC", "FUNCTION", 
                "PROC", "PROCEDURE", "SELECT"))
{
object_s = opt1_sx[idx];
}
else
{
z_n.err_s = z_n.equal_err_s;

if (!z_n.equal_b(opt1_sx[idx], ""))
{
rc = z_n.SW_ERROR;
sw_continue_b = true;
}

sw = CHECK_RC;
}
}
}

if (sw_continue_b)
{
continue;
}

// The object kind and the PUBLIC/LINK choice from the loop are passed to grant_all. Both stay
// empty when they were not given.
z_mt_n.sql_n.define_table_b(opt1_sx[0], usr_s);
rc = z_mt_n.sql_n.grant_all(opt1_sx[0], object_s,
                            public_link_s, usr_s, 1);
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "REVOKE_PERMISSION":
case "GRANT_PERMISSION":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (2 > z_n.count(opt1_sx))
{
z_n.err_s = "under (parameter count)<2";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.index(opt1_sx[0], ' ') != -1)
{
z_n.err_s = "find (parameter1) (' ')";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[0], ""))
{
z_n.err_s = "(parameter1) is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// The permission code must be exactly four characters. Later parameters are L/LNK or an object
// kind, and the last one of each kind wins.
if (z_n.length(opt1_sx[1]) != 4)
{
z_n.err_s = "not equal (parameter2 length)!=4";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

lnk_s = "";
object_s = "";

for (idx = 2; idx < z_n.count(opt1_sx); idx++)
{
if (z_n.equal_b(opt1_sx[idx], "L", "LNK"))
{
lnk_s = opt1_sx[idx];
}
else
{
if (z_n.equal_b(opt1_sx[idx], "TABLE",
                "VIEW", "FUNC", "FUNCTION",
                "PROC", "PROCEDURE", "SELECT"))
{
object_s = opt1_sx[idx];
}
else
{
z_n.err_s = z_n.equal_err_s;

if (!z_n.equal_b(opt1_sx[idx], ""))
{
rc = z_n.SW_ERROR;
sw_continue_b = true;
}

sw = CHECK_RC;
}
}
}

if (sw_continue_b)
{
continue;
}

z_mt_n.sql_n.define_table_b(opt1_sx[0], usr_s);
rc = z_mt_n.sql_n.grant_permission(
            cmd2_s, opt1_sx[0], object_s, opt1_sx[1],
            lnk_s, usr_s);
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "RENAME_FILE":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (z_n.count(opt1_sx) != 2)
{
z_n.err_s = "not equal (parameter count)!=2";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[0], ""))
{
z_n.err_s = "(parameter1) is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[1], ""))
{
z_n.err_s = "(parameter2) is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[0], opt1_sx[1]))
{
z_n.err_s = "equal (parameter1,parameter2)";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// The separator test is applied to the whole operand, so it covers both names at once.
if (z_n.index(opt1_s, z_n.dir_s) != -1)
{
z_n.err_s = "bad file char \"" + z_n.dir_s + "\"";
rc = z_n.SW_ERROR;
}

else if (!z_n.rename_file_b(opt1_sx[1], opt1_sx[0], cmd2_s + "{"))
{
rc = z_n.SW_ERROR;
}

sw = CHECK_RC;
continue;

case "ICHART":
case "IPRINT":
if (z_mt_n.program_c == 'T')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// Parameters 1 to 3, with missing ones as empty, and everything after them are passed to
// ichart_iprint_v.
ichart_iprint_v(opt1_sx[0],
                (2 <= z_n.count(opt1_sx) ? opt1_sx[1] : ""),
                (3 <= z_n.count(opt1_sx) ? opt1_sx[2] : ""),
                shift_comma_s(opt1_s, 3));
continue;

case "INSERT":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (2 > z_n.count(opt1_sx))
{
z_n.err_s = "under (parameter count)<2";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.index(opt1_sx[0], ' ') != -1)
{
z_n.err_s = "find (parameter1) (' ')";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[0], ""))
{
z_n.err_s = "(parameter1) is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// set_set_b(false) checks the name=value list and must leave sw at CHECK_RC. insert then receives
// only the names.
edit_s = shift_comma_s(opt1_s, 1);
edit = 0;

set_set_b(false);

if (CHECK_RC != sw)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
continue;
}

rc = insert(opt1_sx[0], z_n.name_only_s(shift_comma_s(opt1_s, 1)));
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "INSERT_FILE":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (4 > z_n.count(opt1_sx))
{
z_n.err_s = "under (parameter count/operand1)<4";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.index(opt1_sx[0], ' ') != -1)
{
z_n.err_s = "find (parameter1/operand1) (' ')";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[0], ""))
{
z_n.err_s = "(parameter1/operand1) is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_sx[1], ""))
{
z_n.err_s = "(parameter2/operand1) is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// Column names come from the fourth parameter on. The second parameter is the file and the third
// is its read mode.
name_sx = z_n.split_sx(shift_comma_s(opt1_s, 3), ',');
columns_s = "";
values_s = "";
z_n.clear_v(type_a);

rc = z_mt_n.sql_n.get_table(opt1_sx[0], 0, usr_s);

if (rc != 0)
{
sw_db_trace = 1;
sw = CHECK_RC;
continue;
}

found = 0;

// Each name is looked up in table_a, a flat list of name and type pairs. An empty name only adds a
// ' ' type entry, and an unknown name fails the command.
for (int col = 0; col < z_n.count(name_sx); col++)
{
string col_name_s = z_n.dot_string_s(name_sx[col]);

if (z_n.equal_b(col_name_s, ""))
{
z_n.add_v(type_a, " ");
}
else
{
for (idx = 0; ; idx += 2)
{
if (z_n.count(z_mt_n.sql_n.table_a) <= idx)
{
z_n.err_s = "not found (Table data name (" + col_name_s + ")) ";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}

if (z_n.equal_b(col_name_s, (string)z_n.get_n(z_mt_n.sql_n.table_a, idx)))
{
z_n.add_v(type_a, z_n.type_s((string)z_n.get_n(z_mt_n.sql_n.table_a, idx + 1)));
columns_s += ((!z_n.equal_b(columns_s, "")) ? "," : "") + col_name_s;
found = 1;
break;
}
}
}

if (sw_continue_b)
{
break;
}
}

if (sw_continue_b)
{
continue;
}

// At least one real column must be named.
if (found == 0)
{
z_n.err_s = cmd_s_n.s + "{.}{} data name is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// Audit columns that exist in the table get fixed values appended to every row. Z_ADD gets the
// current time, and Z_ADD_PERSON, Z_LAST_COMPUTER and Z_LAST_JOB get the person, computer and job.
for (idx = 0; z_n.count(z_mt_n.sql_n.table_a) > idx; idx += 2)
{
if (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.table_a, idx), "Z_ADD"))
{
columns_s += ((!z_n.equal_b(columns_s, "")) ? "," : "")
+ (string)z_n.get_n(z_mt_n.sql_n.table_a, idx);
values_s += "," + z_mt_n.db_n.now17_s;
}
else
{
if (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.table_a, idx), 
                "Z_ADD_PERSON"))
{
columns_s += ((!z_n.equal_b(columns_s, "")) ? "," : "")
+ (string)z_n.get_n(z_mt_n.sql_n.table_a, idx);
values_s += "," + z_mt_n.sql_char_s(z_n.person_s);
}
else
{
if (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.table_a, idx), 
                "Z_LAST_COMPUTER"))
{
columns_s += ((!z_n.equal_b(columns_s, "")) ? "," : "")
+ (string)z_n.get_n(z_mt_n.sql_n.table_a, idx);
values_s += "," + z_mt_n.sql_char_s(z_n.computer_s);
}
else
{
if (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.table_a, idx), 
                "Z_LAST_JOB"))
{
columns_s += ((!z_n.equal_b(columns_s, "")) ? "," : "")
+ (string)z_n.get_n(z_mt_n.sql_n.table_a, idx);
values_s += "," + z_mt_n.sql_char_s(z_n.job_s);
}
}
}
}
}

z_n.clear_v(z_mt_n.sql_n.table_a);

// The file is opened from the temporary path with the mode in the third parameter.
if (!read_n.open_b(z_mt_n.get_tmp_file_s(opt1_sx[1]), 
                   opt1_sx[2]))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

insert_s = "";
separator_s = "SELECT ";
int read_rc = 0;
pos = 0;

// Each pass reads one record. Rows are joined as SELECT ... UNION ALL SELECT ... and sent as one
// INSERT when 63 are waiting, at end of file, or for every row when db_c is 'F'. Example: 130
// records give inserts of 63, 63 and 4 rows.
while (true)
{
if (((read_rc = read_n.read()) != 0)
    || (pos == 63) || (z_n.db_c == 'F' && pos == 1))
{
if (!z_n.equal_b(insert_s, ""))
{
rc = z_mt_n.sql_n.sql_usr("INSERT INTO "
     + opt1_sx[0] + "(" + columns_s + ")" + z_n.new_line_s()
     + insert_s, usr_s);

if (rc != 0)
{
read_n.read_close_v();
rc = z_n.SW_ERROR;
sw = CHECK_RC;
break;
}
}

if (read_rc != 0)
{
break;
}

separator_s = "SELECT ";
insert_s = "";
pos = 0;
}

z_n.csv_in_v(csv_a, read_n.read_data_s, opt1_sx[1]);

for (idx = 0; z_n.count(type_a) > idx; idx++)
{
string value_s = z_n.count(csv_a) > idx ? (string)z_n.get_n(csv_a, idx) : "";

// ' ' values are quoted as char, '/' values as nchar, and 'E' values as an edited date-time. Every
// other type is numeric, and an empty value becomes 0. Missing CSV fields count as empty.
switch ((string)z_n.get_n(type_a, idx))
{
case " ":
value_s = z_mt_n.sql_char_s(value_s);
break;

case "/":
value_s = z_mt_n.sql_nchar_s(value_s);
break;

case "E":
value_s = z_mt_n.sql_char_s(z_n.date_time_edit_s(value_s, 2));
break;

default:
if (z_n.equal_b(value_s, ""))
{
value_s = "0";
}

break;
}

insert_s = insert_s + separator_s + value_s;
separator_s = ",";
}

// Each row ends with the audit values and the from_dual_s clause. Its '*' is replaced by system_s
// plus the first letter of real_test_s.
insert_s = insert_s + values_s + " " 
   + z_n.replace_s(z_mt_n.db_n.from_dual_s, "*", 
     z_n.system_s + z_n.substring_s(z_n.real_test_s, 0, 1));
separator_s = z_n.new_line_s() + "UNION ALL SELECT ";
pos++;
}

// A failed insert has already closed the file and set rc.
if (rc == z_n.SW_ERROR)
{
continue;
}

z_n.clear_v(type_a);  
z_n.clear_v(z_mt_n.sql_n.sql_a);  
read_n.read_close_v();
sw = CHECK_RC;
continue;

case "READ_CLOSE":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// Named readers are searched from the newest. CLOSE closes the match and removes it from read_a.
idx = z_n.count(z_mt_n.read_a) - 1;

for (; -1 < idx; idx--)
{
if (z_n.equal_b(((ii_read_l)z_n.get_n(z_mt_n.read_a, idx)).read_name_s, opt1_s))
{
break;
}
}

if (idx == -1)
{
z_n.err_s = "name(" + opt1_s + ") not found";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

((ii_read_l)z_mt_n.z_n.get_n(z_mt_n.read_a, idx)).read_close_v();
z_n.remove_v(z_mt_n.read_a, idx);
sw = CHECK_RC;
continue;

case "READ_OPEN":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// The first parameter names the reader, the second is the file and the rest are open options. The
// name must not be in use already. A reader that fails to open is closed and removed again.
if (2 <= z_n.count(opt1_sx) && z_n.equal_b(opt1_sx[1], ""))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "file name is space";
continue;
}

idx = z_n.count(z_mt_n.read_a) - 1;

for (; -1 < idx; idx--)
{
if (z_n.equal_b(((ii_read_l)z_n.get_n(z_mt_n.read_a, idx)).read_name_s, opt1_sx[0]))
{
break;
}
}

if (idx != -1)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "name(" + opt1_sx[0] + ") found";
continue;
}

if (2 > z_n.count(opt1_sx))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "file name not found";
continue;
}

z_n.add_v(z_mt_n.read_a, new ii_read_l(z_n));
idx = z_n.count(z_mt_n.read_a) - 1;
((ii_read_l)z_mt_n.z_n.get_n(z_mt_n.read_a, idx)).read_name_s = opt1_sx[0];

if (((ii_read_l)z_mt_n.z_n.get_n(z_mt_n.read_a, idx)).open_b(
      z_mt_n.get_tmp_file_s(opt1_sx[1]), 
      shift_comma_s(opt1_s, 2)))
{
rc = 0;
} 
else
{
((ii_read_l)z_mt_n.z_n.get_n(z_mt_n.read_a, idx)).read_close_v();
z_n.remove_v(z_mt_n.read_a, idx);
rc = z_n.SW_ERROR;
}

sw = CHECK_RC;
continue;

case "READ_NEXT":
z_mt_n.program_n.sw_text_b = false;

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

idx = z_n.count(z_mt_n.read_a) - 1;

for (; -1 < idx; idx--)
{
if (z_n.equal_b(((ii_read_l)z_n.get_n(z_mt_n.read_a, idx)).read_name_s, opt1_sx[0]))
{
break;
}
}

if (idx == -1)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "name(" + opt1_s + ") not found";
continue;
}

// When a record is read, the line is also kept in program_read_data_s and the next command is
// skipped. rc 1 runs the next command instead.
rc = read((ii_read_l)z_mt_n.z_n.get_n(z_mt_n.read_a, idx), 1);

if (rc == 0)
{
z_mt_n.program_n.program_read_data_s = ((ii_read_l)z_mt_n.z_n.get_n(z_mt_n.read_a, idx)).read_data_s;
sw = SKIP_LOOP;
continue;
}

if (rc == 1)
{
sw = LOOP;
continue;
}

sw = ABORT;
continue;

case "SERIALPORT1_OPEN":
file_no = 0;
goto case "SERIALPORT2_OPEN";

case "SERIALPORT2_OPEN":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (z_mt_n.program_n.serialport_nx[file_no] != null)
{
z_n.err_s = "alreay open serialport";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (2 > z_n.count(opt1_sx))
{
z_n.err_s = "under (parameter count/operand1)<2";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// If opening fails the slot is cleared again, so a later open can retry.
z_mt_n.program_n.serialport_nx[file_no] = new ii_serialport_l(z_n);

if (z_mt_n.program_n.serialport_nx[file_no].open_b(
     shift_comma_s(opt1_s, 1), opt1_sx[0]))
{
rc = 0;
}
else
{
rc = z_n.SW_ERROR;
z_mt_n.program_n.serialport_nx[file_no] = null;
}

sw = CHECK_RC;
continue;

case "SERIALPORT1_READ":
file_no = 0;
goto case "SERIALPORT2_READ";

case "SERIALPORT2_READ":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (2 > z_n.count(opt1_sx))
{
z_n.err_s = "under (parameter count/operand1)<2";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (!w_set_name_b(opt1_sx[0]))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// The rest of the operand must be numeric. It is passed to read, and the data received is stored
// under the name in the first parameter.
idx = z_n.to_int(shift_comma_s(opt1_s, 1), '0', 0, 1);

if (!z_n.return_b)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_mt_n.program_n.serialport_nx[file_no] == null)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "not open serialport";
continue;
}

if (z_mt_n.program_n.serialport_nx[file_no].read(idx) != 0)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (w_set_data(z_mt_n.program_n.serialport_nx[file_no].data_s) != 0)
{
rc = z_n.SW_ERROR;
}

sw = CHECK_RC;
continue;

case "SERVER_BAT":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (z_mt_n.program_c == 'F')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// SERVER_BAT sends a path and a command line, and SERVER_GET sends a file and a path. Menu and
// file jobs may not use either.
server_path_s = opt1_sx[0];
server_file_s = shift_comma_s(opt1_s, 1);
sw = SERVER_PROG;
continue;

case "SERVER_GET":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (z_mt_n.program_c == 'F')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

server_path_s = shift_comma_s(opt1_s, 1);
server_file_s = opt1_sx[0];
sw = SERVER_PROG;
continue;

case "SET_TABLE":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (z_n.count(opt1_sx) != 2)
{
z_n.err_s = "not equal (parameter count)!=2";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// An alias listed in keep_alias_a cannot be redefined. Otherwise every table_a entry named &ALIAS.
// (case ignored) is removed before set_table loads the new definition, so no stale columns remain.
// The index only advances when nothing was removed at that position.
alias_s = z_mt_n.alias_s(z_n.trim_s(opt1_sx[0]));
ii_zz_l table_n = new ii_zz_l();
z_mt_n.edit_b(table_n, opt1_sx[1]);

for (idx = 0; idx < z_n.count(z_mt_n.program_n.keep_alias_a); idx++)
{
if (z_n.equal_b(alias_s, (string)z_n.get_n(z_mt_n.program_n.keep_alias_a, idx)))
{
z_n.err_s = "find (same alias name) \"&" + alias_s + "\"";
rc = z_n.SW_ERROR;
break;
}
}

if (z_n.SW_ERROR != rc)
{
for (idx = 0; idx < z_n.count(z_mt_n.program_n.table_a);)
{
if (z_n.starts_with_b(z_n.upper_s(((ii_data_l)z_n.get_n(z_mt_n.program_n.table_a, idx)).name_s), 
                     "&" + z_n.upper_s(alias_s) + "."))
{
z_n.remove_v(z_mt_n.program_n.table_a, idx);
}
else
{
idx++;
}
}

rc = z_mt_n.sql_n.set_table(z_mt_n.program_n.table_a,
                            "&" + alias_s, table_n.s, usr_s, 0);
}

sw = CHECK_RC;
continue;

case "URL":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (3 > z_n.count(opt1_sx))
{
z_n.err_s = "not equal (parameter count)<3";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// The target file in the first parameter may not contain the separator. URL_POST also passes its
// third parameter, in the slot URL leaves empty, and its query part starts one parameter later.
if (z_n.index(opt1_sx[0], z_n.dir_s) != -1)
{
z_n.err_s = "bad file char \"" + z_n.dir_s + "\"";
rc = z_n.SW_ERROR;
}

else rc = z_mt_n.url_n.url(opt1_sx[0], opt1_sx[1],
                      shift_comma_s(opt1_s, 2),
                      "", "GET");
sw = CHECK_RC;
continue;

case "URL_POST":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (4 > z_n.count(opt1_sx))
{
z_n.err_s = "not equal (parameter count)<4";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.index(opt1_sx[0], z_n.dir_s) != -1)
{
z_n.err_s = "bad file char \"" + z_n.dir_s + "\"";
rc = z_n.SW_ERROR;
}

else rc = z_mt_n.url_n.url(opt1_sx[0], opt1_sx[1],
                      shift_comma_s(opt1_s, 3),
                      opt1_sx[2], "POST");
sw = CHECK_RC;
continue;

case "WRITE":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// Writers are found by name from the newest. write then writes with the second argument set to 1.
idx = z_n.count(z_mt_n.write_a) - 1;

for (; -1 < idx; idx--)
{
if (z_n.equal_b(((ii_write_l)z_n.get_n(z_mt_n.write_a, idx)).write_name_s, opt1_sx[0]))
{
break;
}
}

if (idx == -1)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "name(" + opt1_sx[0] + ") not found";
continue;
}

rc = write(((ii_write_l)z_mt_n.z_n.get_n(z_mt_n.write_a, idx)), 1);
sw = CHECK_RC;
continue;

case "WRITE_CLOSE":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

idx = z_n.count(z_mt_n.write_a) - 1;

for (; -1 < idx; idx--)
{
if (z_n.equal_b(((ii_write_l)z_n.get_n(z_mt_n.write_a, idx)).write_name_s, opt1_sx[0]))
{
break;
}
}

if (idx == -1)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "name(" + opt1_sx[0] + ") not found";
continue;
}

((ii_write_l)z_mt_n.z_n.get_n(z_mt_n.write_a, idx)).write_close_v();
z_n.remove_v(z_mt_n.write_a, idx);
sw = CHECK_RC;
continue;

case "WRITE_OPEN":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (2 > z_n.count(opt1_sx))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "file name not found";
continue;
}

if (z_n.equal_b(opt1_sx[1], ""))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "file name is space";
continue;
}

idx = z_n.count(z_mt_n.write_a) - 1;

for (; -1 < idx; idx--)
{
if (z_n.equal_b(((ii_write_l)z_n.get_n(z_mt_n.write_a, idx)).write_name_s, opt1_sx[0]))
{
break;
}
}

if (idx != -1)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "name(" + opt1_sx[0] + ") found";
continue;
}

// Time jobs may not use file names that contain any FILE_CX character.
if (z_mt_n.program_c == 'T'
    && z_n.index_any(opt1_sx[0], FILE_CX) != -1)
{
z_n.err_s = "find file name (" + new string(FILE_CX) + ")";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

add_ot_s = "";
w_u_s = "";
encode_s = "";

// From the third parameter on, ADD or OT, and W or U, each choose an option, and anything else is
// the encoding. The last value of each kind wins.
for (idx2 = 2; idx2 < z_n.count(opt1_sx); idx2++)
{
if (z_n.equal_b(z_n.upper_s(opt1_sx[idx2]), "ADD"))
{
add_ot_s = "ADD";
}
else
{
if (z_n.equal_b(z_n.upper_s(opt1_sx[idx2]), "OT"))
{
add_ot_s = "OT";
}
else
{
if (z_n.equal_b(z_n.upper_s(opt1_sx[idx2]), "W"))
{
w_u_s = "W";
}
else
{
if (z_n.equal_b(z_n.upper_s(opt1_sx[idx2]), "U"))
{
w_u_s = "U";
}
else
{
encode_s = opt1_sx[idx2];
}
}
}
}
}

z_n.add_v(z_mt_n.write_a, new ii_write_l(z_n));
idx = z_n.count(z_mt_n.write_a) - 1;
((ii_write_l)z_mt_n.z_n.get_n(z_mt_n.write_a, idx)).write_name_s = opt1_sx[0];

if (((ii_write_l)z_mt_n.z_n.get_n(z_mt_n.write_a, idx)).open_b(
      z_mt_n.get_tmp_file_s(opt1_sx[1]), add_ot_s,
      encode_s + "," + w_u_s))
{
rc = 0;
} 
else
{
((ii_write_l)z_mt_n.z_n.get_n(z_mt_n.write_a, idx)).write_close_v();
z_n.remove_v(z_mt_n.write_a, idx);
rc = z_n.SW_ERROR;
}

sw = CHECK_RC;
continue;

case "XML_BEGIN":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (2 > z_n.count(opt1_sx))
{
z_n.err_s = "under (parameter count/operand1)<2";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (!get_data_b(work_n, w_type_c_n, opt1_sx[0]))
{
sw = CHECK_RC;
rc = z_n.SW_ERROR;
continue;
}

// XML_BEGIN pushes a parser over the value of the first parameter (0 selects XML; JSON_BEGIN uses
// 1) and registers each later name as an output. The last list entry is always the innermost open
// parser.
z_n.add_v(z_mt_n.program_n.xml_a, 
          new ii_xml_json_l(z_n, work_n.s, 0));
idx = z_n.count(z_mt_n.program_n.xml_a);

for (pos = 1; pos < z_n.count(opt1_sx); pos++)
{
if (z_n.equal_b(opt1_sx[pos], ""))
{
z_n.err_s = "data name is null";
rc = z_n.SW_ERROR;
break;
}

if (!w_set_name_b(opt1_sx[pos]))
{
rc = z_n.SW_ERROR;
break;
}

((ii_xml_json_l)z_n.get_n(z_mt_n.program_n.xml_a, idx - 1))
.xml_json_data_v(opt1_sx[pos]);
}

sw = CHECK_RC;
continue;

case "XML_CONTINUE":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// Adds the value of the first parameter to the innermost open parser.
idx = z_n.count(z_mt_n.program_n.xml_a);

if (idx == 0)
{
z_n.err_s = "XML_BEGIN not found";
sw = CHECK_RC;
rc = 1;
continue;
}

if (!get_data_b(work_n, w_type_c_n, opt1_sx[0]))
{
sw = CHECK_RC;
rc = z_n.SW_ERROR;
continue;
}

((ii_xml_json_l)z_n.get_n(z_mt_n.program_n.xml_a, idx - 1))
.xml_json_continue_v(work_n.s);
sw = CHECK_RC;
continue;

case "XML_END":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (0 < z_n.count(z_mt_n.program_n.xml_a))
{
// XML_END removes the innermost parser. With none open it does nothing.
z_n.remove_v(z_mt_n.program_n.xml_a, 
             z_n.count(z_mt_n.program_n.xml_a) - 1);
}

sw = CHECK_RC;
continue;

case "XML":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

idx = z_n.count(z_mt_n.program_n.xml_a);

if (idx == 0)
{
z_n.err_s = "XML_BEGIN not found";
sw = CHECK_RC;
rc = 1;
continue;
}

xml_json_n = (ii_xml_json_l)z_n.get_n(z_mt_n.program_n.xml_a, idx - 1);

// After a run, results are written into the registered names: all of them when xml_json is 1,
// otherwise only those flagged 1 in xml_json_sw_a.
rc = xml_json_n.xml_json_run();

if (rc == 0 && xml_json_n.xml_json != 0)
{
for (pos = 0; pos < z_n.count(xml_json_n.xml_json_name_org_a); pos++)
{
if (xml_json_n.xml_json == 1
    || ((int)z_n.get_n(xml_json_n.xml_json_sw_a, pos)) == 1)
{
if (!w_set_name_b((string)z_n.get_n(xml_json_n.xml_json_name_org_a, pos)))
{
rc = z_n.SW_ERROR;
break;
}

if (w_set_data((string)z_n.get_n(xml_json_n.xml_json_data_a, pos)) != 0)
{
rc = z_n.SW_ERROR;
break;
}
}
}
}

sw = CHECK_RC;
continue;

case "JSON_BEGIN":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (2 > z_n.count(opt1_sx))
{
z_n.err_s = "under (parameter count/operand1)<2";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (!get_data_b(work_n, w_type_c_n, opt1_sx[0]))
{
sw = CHECK_RC;
rc = z_n.SW_ERROR;
continue;
}

z_n.add_v(z_mt_n.program_n.json_a, 
          new ii_xml_json_l(z_n, work_n.s, 1));
idx = z_n.count(z_mt_n.program_n.json_a);

for (pos = 1; pos < z_n.count(opt1_sx); pos++)
{
if (z_n.equal_b(opt1_sx[pos], ""))
{
z_n.err_s = "data name is null";
rc = z_n.SW_ERROR;
break;
}

if (!w_set_name_b(opt1_sx[pos]))
{
rc = z_n.SW_ERROR;
break;
}

((ii_xml_json_l)z_n.get_n(z_mt_n.program_n.json_a, idx - 1))
.xml_json_data_v(opt1_sx[pos]);
}

sw = CHECK_RC;
continue;

case "JSON_CONTINUE":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

idx = z_n.count(z_mt_n.program_n.json_a);
if (idx == 0)
{
z_n.err_s = "XML_BEGIN not found";
sw = CHECK_RC;
rc = 1;
continue;
}

if (!get_data_b(work_n, w_type_c_n, opt1_sx[0]))
{
sw = CHECK_RC;
rc = z_n.SW_ERROR;
continue;
}

((ii_xml_json_l)z_n.get_n(z_mt_n.program_n.json_a, idx - 1))
.xml_json_continue_v(work_n.s);
sw = CHECK_RC;
continue;

case "JSON":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

idx = z_n.count(z_mt_n.program_n.json_a);

if (idx == 0)
{
z_n.err_s = "XML_BEGIN not found";
sw = CHECK_RC;
rc = 1;
continue;
}

xml_json_n = (ii_xml_json_l)z_n.get_n(z_mt_n.program_n.json_a, idx - 1);

rc = xml_json_n.xml_json_run();

if (rc == 0 && xml_json_n.xml_json != 0)
{
for (pos = 0; pos < z_n.count(xml_json_n.xml_json_name_org_a); pos++)
{
if (xml_json_n.xml_json == 1
    || ((int)z_n.get_n(xml_json_n.xml_json_sw_a, pos)) == 1)
{
if (!w_set_name_b((string)z_n.get_n(xml_json_n.xml_json_name_org_a, pos)))
{
rc = z_n.SW_ERROR;
break;
}

if (w_set_data((string)z_n.get_n(xml_json_n.xml_json_data_a, pos)) != 0)
{
rc = z_n.SW_ERROR;
break;
}
}
}
}

sw = CHECK_RC;
continue;

case "JSON_END":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

idx = z_n.count(z_mt_n.program_n.json_a);

if (0 < idx)
{
z_n.remove_v(z_mt_n.program_n.json_a, idx - 1);
}

sw = CHECK_RC;
continue;

default:
break;
}
}

// Second operand, parsed and traced the same way as the first. The commands below are complete
// with two operands.
sw_edit_b = prog_edit2_b();

opt2_s = prog_edit_s_n.s; 
z_mt_n.program_n.opt_org_sx[2] = prog_edit_org_s_n.s;
z_n.err21_s = z_n.err21_s
            + "{"
            + (!z_n.equal_b(prog_edit_s_n.s, "") ? 
               prog_edit_s_n.s : prog_edit_org_s_n.s)
            + "}";

if (CONTINUE_NORMAL == mode)
{
z_mt_n.trace_v(0, "{" + z_n.replace_rn_s(opt2_s, ' ') + "}");
}

if (!sw_edit_b
    && CONTINUE_NORMAL == mode)
{
sw = ABORT; 
}
else
{
switch (cmd2_s)
{
case "SQL_REPEAT":
case "SQL_SET":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// The query result goes into sql3_a. SQL_SET assigns one row, and SQL_REPEAT assigns every row,
// suffixing each name with the row number. The first operand becomes the name list read in the
// SQL_NEXT state, and idx starts the row number at 1.
rc = z_mt_n.sql_n.sql_usr(z_mt_n.program_n.sql3_a, opt2_s, usr_s);

if (rc != 0)
{
sw_db_trace = 1;
sw = CHECK_RC;
continue;
}

sql_a = z_mt_n.program_n.sql3_a;
// Result numbers 4 and 5 keep the counts and cursor apart from SQL1 and SQL2.
sql_no = 4;

if (z_n.equal_b(cmd2_s, "SQL_REPEAT"))
{
sql_no = 5;
}

z_mt_n.program_n.sql_record_cnt_ix[sql_no] = z_n.db_record_cnt;
z_mt_n.program_n.sql_column_cnt_ix[sql_no] = z_n.db_column_cnt;
z_mt_n.program_n.sql_cnt_ix[sql_no] = 0;
edit_s = opt1_s;
edit = 0;
idx = 1;
sw = SQL_NEXT;
continue;

case "BAT_SERVER":
if (z_mt_n.program_c != 'T')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// The second operand's line breaks become spaces before it is added to the command line.
rc = z_n.server_bat(z_mt_n.work_s(), opt1_s 
     + z_mt_n.bat_param_s() + z_n.replace_rn_s(opt2_s, ' '));
sw = CHECK_RC;
continue;

case "COPY_FILE":
if (z_mt_n.program_c == 'T')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// Same argument order as the one-operand form: second operand first.
if (!z_n.copy_file_b(opt2_s, opt1_s, cmd2_s + "{"))
{
rc = z_n.SW_ERROR;
}

sw = CHECK_RC;
continue;

case "DROP_OBJECT":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

opt1_s = z_n.trim_s(opt1_s);

if (z_n.equal_b(opt1_s, ""))
{
sw = ERROR_OPT1_NULL;
continue;
}

idx = idx2 = 0;

while (idx < z_n.length(opt1_s))
{
if (idx2 == 0 && z_n.get_c(opt1_s, idx) == ' ')
{
sw = ABORT_OBJECT_SPACE;
}
else
{
if (z_n.get_c(opt1_s, idx) == '(')
{
idx2 = 1;
}
else
{
if (z_n.get_c(opt1_s, idx) == ')')
{
idx2 = 0;
}
}
}

idx++;
}

if (!z_n.equal_b(opt2_s, "VIEW", "FUNC", "PROC", "TRIG",
                 "FUNCTION", "PROCEDURE", "TRIGGER"))
{
z_n.err_s = z_n.equal_err_s;
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// A missing object counts as success.
rc = z_mt_n.sql_n.drop_object(opt1_s, opt2_s, usr_s);

if (z_n.equal_b(z_n.db_i_error_s, "NOT_EXIST"))
{
rc = 0;
}

sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "DROP_INDEX":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

opt1_s = z_n.trim_s(opt1_s);

if (z_n.index(opt1_s, ' ') != -1
    || z_n.equal_b(opt1_s, ""))
{
sw = ABORT_TABLE_SPACE;
continue;
}

if (z_n.equal_b(opt2_s, ""))
{
// Same rules as the one-operand DROP_INDEX, with the number taken from the second operand.
rc = z_mt_n.sql_n.drop_index(opt1_s, 1, usr_s);

if (z_n.equal_b(z_n.db_i_error_s, "NOT_EXIST"))
{
rc = 0;
}

sw_db_trace = 1;
sw = CHECK_RC;
continue;
}

idx = z_n.to_int(opt2_s, '+', 0, 1);

if (!z_n.return_b)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (9 < idx)
{
z_n.err_s = "index[" + opt2_s + "] error";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

rc = z_mt_n.sql_n.drop_index(opt1_s, idx, 1, usr_s);
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "EXE":
case "EXE_I":
case "EXE_WAIT":
if (z_mt_n.program_c == 'T')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (z_n.equal_b(cmd2_s, "EXE_I"))
{
// The second operand is the argument text for the program named by the first.
rc = z_mt_n.process_i(opt1_s, opt2_s, z_n.test_s);
}
else
{
rc = z_n.process(opt1_s, opt2_s,
                 z_n.equal_b(cmd2_s, "EXE") ? false : true);
}

sw = CHECK_RC;
continue;

case "FIND_REPEAT":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// Same search as the one-operand FIND_REPEAT: the first operand is the name base and the second
// holds the value to find.
if (!get_data_b(work_n, w_type_c_n, opt1_s + "_COUNT"))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

idx = z_n.to_int(work_n.s, '+', 0, 1);

if (!z_n.return_b)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "not numeric " + opt1_s + "_COUNT(" + work_n.s + ")";
continue;
}

if (!get_data_b(work_n, w_type_c_n, opt2_s))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

string find2_s = work_n.s;
ii_zz_l find2_n = new ii_zz_l();

for (; idx > 0; idx--)
{
if (!get_data_b(work_n, w_type_c_n, opt1_s + idx))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
}
else
{
if (z_n.compare(find2_n, work_n.s, w_type_c_n.c, 0, 1, 0, find2_s) == 0)
{
break;
}
}
}

z_mt_n.program_n.find_repeat_s = "" + idx;
sw = CHECK_RC;
continue;

case "INSERT":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

opt1_s = z_n.trim_s(opt1_s);

if (z_n.index(opt1_s, ' ') != -1
    || z_n.equal_b(opt1_s, ""))
{
sw = ABORT_TABLE_SPACE;
continue;
}

// The second operand is the name=value list. set_set_b(false) must leave sw at CHECK_RC.
edit_s = opt2_s;
edit = 0;

set_set_b(false);

if (CHECK_RC != sw)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
continue;
}

rc = insert(opt1_s, z_n.name_only_s(opt2_s));
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "READ1_OPEN":
file_no = 0;
goto case "READ2_OPEN";

case "READ2_OPEN":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// Opens the slot's file from the temporary path, using the second operand as the mode.
if (z_mt_n.program_n.read_nx[file_no].open_b(z_mt_n.get_tmp_file_s(opt1_s),
                     opt2_s))
{
rc = 0;
}
else
{
rc = z_n.SW_ERROR;
}

sw = CHECK_RC;
continue;

case "SERIALPORT1_OPEN":
file_no = 0;
goto case "SERIALPORT2_OPEN";

case "SERIALPORT2_OPEN":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (z_mt_n.program_n.serialport_nx[file_no] != null)
{
z_n.err_s = "alreay open serialport";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

z_mt_n.program_n.serialport_nx[file_no] = new ii_serialport_l(z_n);

// The first operand and the second are passed to open_b in that order, and the slot is cleared
// again on failure.
if (z_mt_n.program_n.serialport_nx[file_no].open_b(opt1_s, opt2_s))
{
rc = 0;
}
else
{
rc = z_n.SW_ERROR;
z_mt_n.program_n.serialport_nx[file_no] = null;
}

sw = CHECK_RC;
continue;

case "SERIALPORT1_READ":
file_no = 0;
goto case "SERIALPORT2_READ";

case "SERIALPORT2_READ":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (!w_set_name_b(opt1_s))
{
sw = ABORT;
continue;
}

// The second operand must be numeric. Unlike the one-operand form, an unopened port aborts the
// section.
idx = z_n.to_int(opt2_s, '0', 0, 1);

if (!z_n.return_b)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_mt_n.program_n.serialport_nx[file_no] == null)
{
sw = ABORT;
z_n.err_s = "not open serialport";
continue;
}

if (z_mt_n.program_n.serialport_nx[file_no].read(idx) != 0)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (w_set_data(z_mt_n.program_n.serialport_nx[file_no].data_s) != 0)
{
rc = z_n.SW_ERROR;
}

sw = CHECK_RC;
continue;

case "SERVER_BAT":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (z_mt_n.program_c == 'F')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

server_path_s = opt1_s;
// Line breaks in the command text become spaces.
server_file_s = z_n.replace_rn_s(opt2_s, ' ');
sw = SERVER_PROG;
continue;

case "SERVER_GET":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (z_mt_n.program_c == 'F')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

server_path_s = opt1_s;
server_file_s = opt2_s;
sw = SERVER_PROG;
continue;

case "SET_TABLE":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// Same alias rules as the one-operand SET_TABLE, with the table definition edited from the second
// operand.
opt1_s = z_mt_n.alias_s(z_n.trim_s(opt1_s));
ii_zz_l table2_n = new ii_zz_l();
z_mt_n.edit_b(table2_n, opt2_s);
opt2_s = table2_n.s;

for (idx = 0; idx < z_n.count(z_mt_n.program_n.keep_alias_a); idx++)
{
if (z_n.equal_b(opt1_s, (string)z_n.get_n(z_mt_n.program_n.keep_alias_a, idx)))
{
z_n.err_s = "find (same alias name) \"&" + opt1_s + "\"";
rc = z_n.SW_ERROR;
break;
}
}

if (z_n.SW_ERROR != rc)
{
for (idx = 0; idx < z_n.count(z_mt_n.program_n.table_a);)
{
if (z_n.starts_with_b(z_n.upper_s(((ii_data_l)z_n.get_n(z_mt_n.program_n.table_a, idx)).name_s), 
                     "&" + z_n.upper_s(opt1_s) + "."))
{
z_n.remove_v(z_mt_n.program_n.table_a, idx);
}
else
{
idx++;
}
}

rc = z_mt_n.sql_n.set_table(z_mt_n.program_n.table_a,
                            "&" + opt1_s, opt2_s, usr_s, 0);
}

sw = CHECK_RC;
continue;

case "URL":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// The two operands are passed in reverse order, and no target file is given.
rc = z_mt_n.url_n.url("", opt2_s, opt1_s, "", "GET");
sw = CHECK_RC;
continue;

case "CURSOR":
case "CURSOR2":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
break;
}

// The second operand is a list of column,flag pairs. The appended comma and rounding the count
// down to an even number make an odd list end with an empty flag: A,K,B becomes A K B '' and gives
// two pairs.
work_sx = z_n.split_sx(opt2_s + ",", ',');
int pair_count = z_n.count(work_sx) / 2 * 2;
o_select_s = "";
o_order1_s = "";
o_order2_s = "";
o_declare_s = "";
o_into_s = "";
o_sql_key1_s = "";
o_sql_key2_s = "";
z_mt_n.program_n.o_where_s = "";

// db_c 'O' fetches into one record F. Every other kind fetches into one variable per column,
// prefixed with o_fs_s.
if (z_n.db_c == 'O')
{
o_into_s = "F";
}

for (int col_i = 0; col_i < pair_count; col_i += 2)
{
work_sx[col_i] = z_n.trim_s(work_sx[col_i]);
work_sx[col_i + 1] = z_n.trim_s(work_sx[col_i + 1]);
o_select_s = o_select_s + (!z_n.equal_b(o_select_s, "") ? "," : "SELECT ") + work_sx[col_i];

if (z_n.db_c != 'O')
{
o_into_s = o_into_s + (!z_n.equal_b(o_into_s, "") ? "," : "") + z_mt_n.db_n.o_fs_s + work_sx[col_i];
}

int table_i = 0;

for (; table_i < z_n.count(o_cursor_table_a); table_i++)
{
// Each column must appear in the loaded table as &C&name. Its stored declaration is collected into
// o_declare_s.
if (z_n.equal_b("&C&" + work_sx[col_i], ((ii_data_l)z_n.get_n(o_cursor_table_a, table_i)).name_s))
{
o_declare_s = o_declare_s + (!z_n.equal_b(o_declare_s, "") ? "," : "") 
            + ((ii_data_l)z_n.get_n(o_cursor_table_a, table_i)).data_s;
break;
}
}

if (z_n.count(o_cursor_table_a) == table_i)
{
z_n.err_s = "not found (column name)(" + work_sx[col_i] + ")";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
break;
}

// K marks a break key. It is ordered first, adds a change test (the o_wd_s copy differs from the
// fetched o_fd_s value), adds an assignment that copies the fetched value, and is added to
// o_where_s. A or D add a sort column, with D descending. An empty flag only selects the column.
if (z_n.equal_b(work_sx[col_i + 1], "K"))
{
o_order1_s = o_order1_s + (!z_n.equal_b(o_order1_s, "") ? "," : "") + work_sx[col_i];
o_sql_key1_s = o_sql_key1_s + z_mt_n.db_n.o_wd_s + work_sx[col_i] + "<>" 
             + z_mt_n.db_n.o_fd_s + work_sx[col_i] + " OR ";
o_sql_key2_s = o_sql_key2_s + z_mt_n.db_n.o_set_s + z_mt_n.db_n.o_wd_s + work_sx[col_i] 
             + z_mt_n.db_n.o_from_s + z_mt_n.db_n.o_fd_s + work_sx[col_i] + ";";
z_mt_n.program_n.o_where_s = z_mt_n.program_n.o_where_s 
             + (!z_n.equal_b(z_mt_n.program_n.o_where_s, "") ? " AND " : " WHERE ") 
             + work_sx[col_i] + "=" + z_mt_n.db_n.o_ws_s + work_sx[col_i];
}
else
{
if (z_n.equal_b(work_sx[col_i + 1], "A", "D"))
{
o_order2_s = o_order2_s + (!z_n.equal_b(o_order2_s, "") ? "," : "") + work_sx[col_i];

if (z_n.equal_b(work_sx[col_i + 1], "D"))
{
o_order2_s += " DESC";
}
}
else
{
if (!z_n.equal_b(work_sx[col_i + 1], ""))
{
z_n.err_s = "bad in(K,A,D,) (" + work_sx[col_i + 1] + ")";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
break;
}
}
}
}

// rc is non-zero only when a column or a flag was rejected above, and sw is then already CHECK_RC.
if (rc != 0)
{
continue;
}

ii_zz_l declare_n = new ii_zz_l(), prefix_n = new ii_zz_l(), dummy_n = new ii_zz_l();
prefix_n.s = z_mt_n.db_n.o_fd_s;

// The declarations are built here only to check them. The final stage builds them again.
if (z_n.db_c != 'O'
    && z_mt_n.sql_n.create_table(declare_n, prefix_n, 
         z_n.split_sx(o_declare_s, ','),
         "", usr_s, dummy_n, 1, "") != 0)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

break;

default:
break;
}

if (sw_continue_b)
{
continue;
}

// Third stage: commands that end after two operands when no further operand follows, with
// parameters again from the first operand's list.
if (!next_operand_b())
{
opt1_sx_v();

switch (cmd2_s)
{
case "SQL_FILE2":
if (z_mt_n.program_c == 'T')
{
sw = ABORT_PROGRAM;
continue;
}

goto case "SQL_FILE";

case "SQL_FILE":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

add_ot_s = "";
w_u_s = "";
encode_s = "";

for (idx2 = 1; idx2 < z_n.count(opt1_sx); idx2++)
{
if (z_n.equal_b(z_n.upper_s(opt1_sx[idx2]), "ADD"))
{
add_ot_s = "ADD";
}
else
{
if (z_n.equal_b(z_n.upper_s(opt1_sx[idx2]), "OT"))
{
add_ot_s = "OT";
}
else
{
if (z_n.equal_b(z_n.upper_s(opt1_sx[idx2]), "W"))
{
w_u_s = "W";
}
else
{
if (z_n.equal_b(z_n.upper_s(opt1_sx[idx2]), "U"))
{
w_u_s = "U";
}
else
{
encode_s = opt1_sx[idx2];
}
}
}
}
}

// SQL_FILE writes under the temporary path, with job, hour and minute in front of the name.
// SQL_FILE2 uses the name as given and is refused for time jobs. The text after 'SQL_' tells sql
// which kind to run. Options are parsed as for WRITE_OPEN, and the query is the second operand.
z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
z_mt_n.program_n.sql_limit_org = 0;
rc = z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a,
                      z_n.substring_s(cmd2_s, 4), z_n.real_test_s, usr_s, "", opt2_s,
                      (!z_n.equal_b(cmd2_s, "SQL_FILE") ? "" :
                       z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_n.hh_s + z_n.mm_s) + opt1_sx[0], 
                      add_ot_s, encode_s + "," + w_u_s);
z_mt_n.program_n.file_record_cnt = z_n.db_record_cnt;
z_mt_n.program_n.file_column_cnt = z_n.db_column_cnt;
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "CREATE_TABLE":
case "CREATE_TABLE0":
case "CREATE_TABLE2":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (z_n.index(opt1_sx[0], ' ') != -1
    || z_n.equal_b(opt1_sx[0], ""))
{
z_n.err_s = "(parameter1/operand1) is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// The column text may come from the rest of the first operand or from the second operand, but not
// both empty.
if (z_n.equal_b(shift_comma_s(opt1_s, 1), "")
    && z_n.equal_b(opt2_s, ""))
{
z_n.err_s = "(parameter2/operand1) and operand2 is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

rc = z_mt_n.sql_n.create_table(opt1_sx[0], shift_comma_s(opt1_s, 1), opt2_s, "", usr_s, 
           cmd2_s);
sw_db_trace = 1;
sw = CHECK_RC;
continue;

default:
break;
}
}

// Third operand, parsed and traced like the others.
sw_edit_b = prog_edit2_b();

opt3_s = prog_edit_s_n.s; 
z_mt_n.program_n.opt_org_sx[3] = prog_edit_org_s_n.s;
z_n.err21_s = z_n.err21_s
            + "{"
            + (!z_n.equal_b(prog_edit_s_n.s, "") ? 
               prog_edit_s_n.s : prog_edit_org_s_n.s)
            + "}";

if (CONTINUE_NORMAL == mode)
{
z_mt_n.trace_v(0, "{" + z_n.replace_rn_s(opt3_s, ' ') + "}");
}

if (!sw_edit_b
    && CONTINUE_NORMAL == mode)
{
sw = ABORT; 
}
else
{
ii_zz_l split_data_n = new ii_zz_l();

switch (cmd2_s)
{
case "CREATE_TABLE":
case "CREATE_TABLE0":
case "CREATE_TABLE2":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

opt1_s = z_n.trim_s(opt1_s);

if (z_n.index(opt1_s, ' ') != -1
    || z_n.equal_b(opt1_s, ""))
{
sw = ABORT_TABLE_SPACE;
continue;
}

// All three operands go to create_table, with the command name deciding its variant.
rc = z_mt_n.sql_n.create_table(opt1_s, opt2_s, opt3_s, "", usr_s, 
           cmd2_s);
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "COPY_TABLE":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

opt1_s = z_n.trim_s(opt1_s);

if (z_n.index(opt1_s, ' ') != -1
    || z_n.equal_b(opt1_s, ""))
{
sw = ABORT_TABLE_SPACE;
continue;
}

// The source definition is loaded from the second operand before the target is created.
rc = z_mt_n.sql_n.get_table(opt2_s, 1, usr_s);

if (rc != 0)
{
sw_db_trace = 1;
sw = CHECK_RC;
continue;
}

rc = z_mt_n.sql_n.create_table(opt1_s, "", usr_s);

if (rc != 0)
{
sw_db_trace = 1;
sw = CHECK_RC;
continue;
}

// Rows are copied unless the third operand is NOT. A non-blank third operand is passed to
// link_set_b flagged 'I'.
if (!z_n.equal_b(opt3_s, "NOT"))
{
rc = z_mt_n.sql_n.sql_usr("INSERT INTO " + opt1_s + " "
      + z_mt_n.sql_n.link_set_b("SELECT * FROM", opt2_s,
   !z_n.equal_b(opt3_s, "", " ") ? "I" : "",
       opt3_s),
   usr_s);
}

sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "GRANT":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// The third operand must be PUBLIC, LINK or empty. The second operand is the object kind.
if (!z_n.equal_b(opt3_s, "PUBLIC", "", "LINK"))
{
z_n.err_s = z_n.equal_err_s;
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

opt1_s = z_n.trim_s(opt1_s);

if (z_n.index(opt1_s, ' ') != -1
    || z_n.equal_b(opt1_s, ""))
{
sw = ABORT_TABLE_SPACE;
continue;
}

z_mt_n.sql_n.define_table_b(opt1_s, usr_s);
rc = z_mt_n.sql_n.grant_all(opt1_s, opt2_s, opt3_s, usr_s, 1);
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "CREATE_OBJECT":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

opt1_s = z_n.trim_s(opt1_s);

if (z_n.index(opt1_s, ' ') != -1
    || z_n.equal_b(opt1_s, ""))
{
sw = ABORT_OBJECT_SPACE;
continue;
}

if (!z_n.equal_b(opt2_s, "VIEW", "FUNC", "PROC", "TRIG",
                      "FUNCTION", "PROCEDURE", "TRIGGER"))
{
z_n.err_s = z_n.equal_err_s;
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// Name, kind and definition text come from the three operands in order.
rc = z_mt_n.sql_n.create_object(opt1_s, opt2_s, opt3_s, "", usr_s);
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "ICHART":
case "IPRINT":
if (z_mt_n.program_c == 'T')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

opt1_sx = z_n.split_sx(opt1_s, ',');

ichart_iprint_v(opt1_sx[0],
                (2 <= z_n.count(opt1_sx) ? opt1_sx[1] : ""),
                opt2_s, opt3_s);
continue;

case "SEND":
if (z_mt_n.program_c == 'F')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// The first operand is a destination number from 1 to 99, sent as two digits. There is a
// half-second pause after each send, and a second pause before it when the send fails.
idx = z_n.to_int(opt1_s, '-', 0, 0);

if (!z_n.return_b)
{
z_n.err_s = cmd_s_n.s
          + "{" + opt1_s + "} not numeic";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (1 > idx
    || 99 < idx)
{
z_n.err_s = cmd_s_n.s + "{"
          + opt1_s + "} number error";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_mt_n.socket_n.send(z_n.to_string_s(idx, 2),
                         opt2_s,
                         opt3_s,
                         z_n) != 0)
{
z_n.sleep_v(500);
rc = z_n.SW_ERROR;
}

z_n.sleep_v(500);
sw = CHECK_RC;
continue;

case "SPLIT_CHAR":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// SPLIT_CHAR splits the edited second operand at any character of the third (a space by default)
// into NAME1, NAME2, ..., where NAME is the first operand. The count is left in split_char_count.
z_n.split_count = 0;
z_mt_n.program_n.split_char_count = 0;
ii_zz_l split_char_n = new ii_zz_l();

if (!z_n.equal_b(opt3_s, "") && !edit_opt_b(split_char_n))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(split_char_n.s, ""))
{
split_char_n.s = " ";
}

if (z_n.equal_b(opt1_s, ""))
{
sw = ERROR_OPT1_NULL;
continue;
}

idx = idx2 = idx3 = found = quote = 0;
edit = 0;
edit_s = opt2_s;

if (!edit_opt_b(split_data_n))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

int char_state = 0;

// char_state 0 starts a field, 1 scans it and 2 stores it. A single quote toggles quoting, and
// separators inside quotes do not split. With the space separator, empty fields are dropped, so
// runs of spaces count as one. A non-space separator at the very end adds one empty field.
// Example: a,,b, split at ',' gives a, '', b and ''.
while (true)
{
if (char_state == 0 && idx >= z_n.length(split_data_n.s))
{
w2_s_n.s = "";
char_state = 2;
}
else
{
if (char_state <= 1)
{
if (idx < z_n.length(split_data_n.s) && z_n.get_c(split_data_n.s, idx) == '\'')
{
if (quote == 0)
{
found = quote = 1;
}
else
{
quote = 0;
}
}

// idx3 keeps the separator index found for the last character tested, and the end-of-data check
// relies on it.
if (idx >= z_n.length(split_data_n.s)
    || quote == 0
    && (idx3 = z_n.index(split_char_n.s, z_n.get_c(split_data_n.s, idx))) != -1)
{
if (idx >= idx2)
{
w2_s_n.s = z_n.substring_s(split_data_n.s, idx2, idx - idx2);
}

idx2 = idx = idx + 1;

found = 0;
char_state = 2; 
}
else
{
if (idx < z_n.length(split_data_n.s)
    && idx >= z_n.length(split_data_n.s))
{
w2_s_n.s = "";
char_state = 2;
}
else
{
idx++;
char_state = 1;
}
}
}
else
{
// Empty fields are stored unless the separator is a single space.
if (!z_n.equal_b(split_char_n.s, " ") || !z_n.equal_b(w2_s_n.s, ""))
{
if (!w_set_name_b(
      opt1_s + "" + (++z_n.split_count)))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
else
{
if (w_set_data(w2_s_n.s) != 0)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
}
}

if (idx >= z_n.length(split_data_n.s))
{
// Data that ended on a non-space separator gets a final empty item.
if (idx3 != -1 && 0 < idx
    && z_n.get_c(split_char_n.s, idx3) != ' ')
{
if (!w_set_name_b(
      opt1_s + "" + (++z_n.split_count)))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
else
{
if (w_set_data("") != 0)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
}
}

z_mt_n.program_n.split_char_count = z_n.split_count;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
else
{
char_state = 0;
}
}
}
}

if (sw_continue_b)
{
continue;
}

break;

// Same split, applied to the unedited second operand with the raw third operand as the separators.
case "SPLIT_CHAR_VALUE":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

z_n.split_count = 0;
z_mt_n.program_n.split_char_count = 0;

if (z_n.equal_b(opt3_s, ""))
{
opt3_s = " ";
}

if (z_n.equal_b(opt1_s, ""))
{
sw = ERROR_OPT1_NULL;
continue;
}

idx = idx2 = idx3 = found = quote = 0;
int value_state = 0;

while (true)
{
if (value_state == 0 && idx >= z_n.length(opt2_s))
{
w2_s_n.s = "";
value_state = 2;
}
else
{
if (value_state <= 1)
{
if (idx < z_n.length(opt2_s) && z_n.get_c(opt2_s, idx) == '\'')
{
if (quote == 0)
{
found = quote = 1;
}
else
{
quote = 0;
}
}

if (idx >= z_n.length(opt2_s)
    || quote == 0
    && (idx3 = z_n.index(opt3_s, z_n.get_c(opt2_s, idx))) != -1)
{
if (idx >= idx2)
{
w2_s_n.s = z_n.substring_s(opt2_s, idx2, idx - idx2);
}

idx2 = idx = idx + 1;

found = 0;
value_state = 2;
}
else
{
if (idx < z_n.length(opt2_s)
    && idx >= z_n.length(opt2_s))
{
w2_s_n.s = "";
value_state = 2;
}
else
{
idx++;
value_state = 1;
}
}
}
else
{
if (!z_n.equal_b(opt3_s, " ") || !z_n.equal_b(w2_s_n.s, ""))
{
if (!w_set_name_b(
      opt1_s + "" + (++z_n.split_count)))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
else
{
if (w_set_data(w2_s_n.s) != 0)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
}
}

if (idx >= z_n.length(opt2_s))
{
if (idx3 != -1 && 0 < idx
    && z_n.get_c(opt3_s, idx3) != ' ')
{
if (!w_set_name_b(
      opt1_s + "" + (++z_n.split_count)))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
else
{
if (w_set_data("") != 0)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
}
}

z_mt_n.program_n.split_char_count = z_n.split_count;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
else
{
value_state = 0;
}
}
}
}

if (sw_continue_b)
{
continue;
}

break;

case "SPLIT_FORM":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// SPLIT_FORM cuts the edited second operand into pieces that are at most width characters long and
// at most width wide by form_length. width is the value of the third operand, or 80 when it is
// empty.
z_n.split_count = idx = 0;
z_mt_n.program_n.split_form_count = 0;

if (z_n.equal_b(opt3_s, ""))
{
opt3_s = "80";
}

if (!get_data_b(work_n, w_type_c_n, opt3_s))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

width = z_n.to_int(work_n.s, '+', 0, 1);

if (z_n.return_b == false)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_s, ""))
{
sw = ERROR_OPT1_NULL;
continue;
}

edit = 0;
edit_s = opt2_s;

if (!edit_opt_b(split_data_n))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

while (true)
{
idx3 = 0;

// A surrogate pair moves pos by two, and following UNION-kind characters stay with the character
// before them, so no character is cut apart. The loop stops before the character that would
// overflow. Example: width 3 and abcde, each of width 1, give abc and de.
for (pos = idx2 = idx;
      idx < z_n.length(split_data_n.s);
      idx = pos)
{
idx3 = idx3 + z_n.form_length(z_n.get_c(split_data_n.s, pos));

if (pos < z_n.length(split_data_n.s)
    && z_n.SURROGATE == z_n.kind_code(z_n.get_c(split_data_n.s, pos)))
{
pos++;
pos++;
}
else
{
pos++;

while (pos < z_n.length(split_data_n.s)
       && z_n.UNION == z_n.kind_code(z_n.get_c(split_data_n.s, pos)))
{
pos++;
}
}

if (pos - idx2 > width || idx3 > width)
{
break;
}
}

// If nothing fitted, a single character wider than width is an error. Empty data gives one empty
// piece.
if (idx == idx2)
{
if (z_n.length(split_data_n.s) != 0)
{
z_n.err_s = "length==0 found";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}

w2_s_n.s = "";
}
else
{
w2_s_n.s = z_n.substring_s(split_data_n.s, idx2, idx - idx2);
}

if (!w_set_name_b(opt1_s + "" + (++z_n.split_count)))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
else
{
if (w_set_data(w2_s_n.s) != 0)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
}

// The count is updated after each stored piece, so a later failure leaves the pieces already
// written counted.
z_mt_n.program_n.split_form_count = z_n.split_count;

if (idx >= z_n.length(split_data_n.s))
{
sw = CHECK_RC;
sw_continue_b = true;
break;
}
}

if (sw_continue_b)
{
continue;
}

break;

// Same cutting, applied to the unedited second operand.
case "SPLIT_FORM_VALUE":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

z_n.split_count = idx = 0;
z_mt_n.program_n.split_form_count = 0;

if (z_n.equal_b(opt3_s, ""))
{
opt3_s = "80";
}

if (!get_data_b(work_n, w_type_c_n, opt3_s))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

width = z_n.to_int(work_n.s, '+', 0, 1);

if (z_n.return_b == false)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt1_s, ""))
{
sw = ERROR_OPT1_NULL;
continue;
}

while (true)
{
idx3 = 0;

for (pos = idx2 = idx;
      idx < z_n.length(opt2_s);
      idx = pos)
{
idx3 = idx3 + z_n.form_length(z_n.get_c(opt2_s, pos));

if (pos < z_n.length(opt2_s)
    && z_n.SURROGATE == z_n.kind_code(z_n.get_c(opt2_s, pos)))
{
pos++;
pos++;
}
else
{
pos++;

while (pos < z_n.length(opt2_s)
       && z_n.UNION == z_n.kind_code(z_n.get_c(opt2_s, pos)))
{
pos++;
}
}

if (pos - idx2 > width || idx3 > width)
{
break;
}
}

if (idx == idx2)
{
if (z_n.length(opt2_s) != 0)
{
z_n.err_s = "length==0 found";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}

w2_s_n.s = "";
}
else
{
w2_s_n.s = z_n.substring_s(opt2_s, idx2, idx - idx2);
}

if (!w_set_name_b(opt1_s + "" + (++z_n.split_count)))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
else
{
if (w_set_data(w2_s_n.s) != 0)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
}

z_mt_n.program_n.split_form_count = z_n.split_count;

if (idx >= z_n.length(opt2_s))
{
sw = CHECK_RC;
sw_continue_b = true;
break;
}
}

if (sw_continue_b)
{
continue;
}

break;

case "WRITE1_OPEN":
file_no = 0;
goto case "WRITE2_OPEN";

case "WRITE2_OPEN":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (z_mt_n.program_c == 'T'
    && z_n.index_any(opt1_s, FILE_CX) != -1)
{
z_n.err_s = "find file name (" + new string(FILE_CX) + ")";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// The second operand must be empty, ADD or OT. The third is passed as the encoding.
if (!z_n.equal_b(opt2_s, "", "ADD", "OT"))
{
z_n.err_s = z_n.equal_err_s;
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_mt_n.program_n.write_nx[file_no].open_b(z_mt_n.get_tmp_file_s(opt1_s), opt2_s, opt3_s))
{
rc = 0;
}
else
{
rc = z_n.SW_ERROR;
}

sw = CHECK_RC;
continue;

case "ZZ_ADDLOGIN":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// The first operand chooses LINK, TEST or REAL. The other two have their single quotes doubled.
if (!z_n.equal_b(opt1_s, "LINK", "TEST", "REAL"))
{
z_n.err_s = "BAD OPT1 [LINK,TEST,REAL]";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

rc = z_mt_n.sql_n.zz_addlogin(opt1_s, z_n.replace_s(opt2_s, "'", "''"), 
                              z_n.replace_s(opt3_s, "'", "''"), usr_s);
sw_db_trace = 1;
sw = CHECK_RC;
continue;

default:
break;
}

if (sw_continue_b)
{
continue;
}

// Fourth stage: commands that end after three operands when no further operand follows, with
// parameters from the first operand's list.
if (!next_operand_b())
{
opt1_sx_v();

switch (cmd2_s)
{
case "PROGRAM":
case "PROGRAM2":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

sw_n_program_b = sw_p_program_b = sw_e_program_b = false;

if (2 > z_n.count(opt1_sx))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "under patameter count < 2";
continue;
}

if (z_n.index(opt1_sx[1], ' ') != -1
    || z_n.equal_b(opt1_sx[1], ""))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "patameter2 is null";
continue;
}

// Key names in the second operand are required unless the mode starts with '0'.
if (z_n.equal_b(opt2_s, "")
    && z_n.get_c(opt1_s, 0) != '0')
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "operand2 is null";
continue;
}

key_sx = new string[1];
data_sx = new string[1];
key_sx[0] = "";
data_sx[0] = "";

if (z_n.equal_b(opt1_sx[0], ""))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "patameter1 is null";
continue;
}

// Data names follow the second parameter, and mode '3' requires them.
if (z_n.equal_b(shift_comma_s(opt1_s, 2), ""))
{
sw_data_b = false;

if (z_n.get_c(opt1_sx[0], 0) == '3')
{
z_n.err_s = "parameter2 is null [CHANGE]";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}
}
else
{
sw_data_b = true;
}

// The mode's first character must be 0 to 3, with at most three characters in all. Later
// characters are E (not with 0), P (only with 1 or 3) and N, and each sets its flag. Mode 2
// forbids a third operand. Example: 1PN sets sw_p_program_b and sw_n_program_b.
if (z_n.get_c(opt1_sx[0], 0) != '0'
    && z_n.get_c(opt1_sx[0], 0) != '1'
    && z_n.get_c(opt1_sx[0], 0) != '2' 
    && z_n.get_c(opt1_sx[0], 0) != '3' 
    || 3 < z_n.length(opt1_sx[0]))
{
z_n.err_s = "operand1 {" + opt1_sx[0] + "} error";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.get_c(opt1_sx[0], 0) == '2'
   && !z_n.equal_b(opt3_s, ""))
{
z_n.err_s = "operand3 {" + opt3_s + "}"
          + "{operand3 is not space (2)";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

for (idx = 1; idx < z_n.length(opt1_sx[0]); idx++)
{
if (z_n.get_c(opt1_sx[0], idx) == 'E'
    && z_n.get_c(opt1_sx[0], 0) != '0')
{
sw_e_program_b = true;
}
else
{
if (z_n.get_c(opt1_sx[0], idx) == 'P'
    && z_n.equal_b(z_n.get_c(opt1_sx[0], 0), '1', '3'))
{
sw_p_program_b = true;
}
else
{
if (z_n.get_c(opt1_sx[0], idx) == 'N')
{
sw_n_program_b = true;
}
else
{
z_n.err_s = "operand1 {" 
          + z_n.get_c(opt1_sx[0], idx) + "} error";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
}
}
}

if (sw_continue_b)
{
continue;
}

// The key list and the data list are each checked with set_set_b and then split into key_sx and
// data_sx. split_data_b reports whether the split worked.
if (!z_n.equal_b(opt2_s, ""))
{
edit_s = opt2_s;
edit = 0;

set_set_b(false);

if (CHECK_RC != sw)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
continue;
}

key_sx = split_data_sx(key_a, z_n.name_only_s(opt2_s));

if (!split_data_b)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}
}

edit_s = shift_comma_s(opt1_s, 2);
edit = 0;

set_set_b(false);

if (CHECK_RC != sw)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
continue;
}

if (sw_data_b)
{
data_sx = split_data_sx(data_a, 
                        z_n.name_only_s(shift_comma_s(opt1_s, 2)));

if (!split_data_b)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}
}

// program receives the mode, the data names, the target, the keys and the third operand.
if (program(opt1_sx[0], shift_comma_s(opt1_s, 2), opt1_sx[1], opt2_s, opt3_s) != 0)
{
rc = z_n.SW_ERROR;
}

sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "UPDATE":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (2 > z_n.count(opt1_sx))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "under patameter count < 2";
continue;
}

if (z_n.index(opt1_sx[0], ' ') != -1
    || z_n.equal_b(opt1_sx[0], ""))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "patameter1 is null";
continue;
}

if (z_n.equal_b(shift_comma_s(opt1_s, 1), ""))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "patameter2 is null";
continue;
}

if (z_n.equal_b(opt2_s, ""))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "operand2 is null";
continue;
}

if (z_n.equal_b(opt3_s, ""))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
z_n.err_s = "operand3 is null";
continue;
}

string[] update_name_sx = z_n.split_sx(shift_comma_s(opt1_s, 1), ',');
ArrayList update_value_a = z_n.split_comma_a(opt2_s);
string update_sep_s = " ";

if (z_n.count(update_name_sx) != z_n.count(update_value_a))
{
z_n.err_s = "name_count=" + z_n.count(update_name_sx) 
          + ",values_count=" + z_n.count(update_value_a);
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// Names come from the first operand after the table, values from the second and the source from
// the third, and the counts must match. db_c 'O', 'I' and 'H' set (names)=(SELECT values FROM
// source). 'P' and 'M' set name=value pairs and add FROM source, with 'M' naming the target there
// instead of after UPDATE. 'L' and 'D' give each name its own subquery. Example for 'P': UPDATE T
// O SET A=X.A FROM S X.
work_n.s = "UPDATE" 
     + (z_n.db_c != 'M' ? " " + opt1_sx[0] : "") + (z_n.db_c != 'F' ? " O" : "") + " SET "
     + (!z_n.equal_b(z_n.db_c, 'O', 'I', 'H') ? "" :
        ((z_n.count(update_name_sx) != 1 ? "(" : "") + shift_comma_s(opt1_s, 1) 
       + (z_n.count(update_name_sx) != 1 ? ")" : "")
       + "=(SELECT " + opt2_s + " FROM " + opt3_s + ")"));

if (z_n.equal_b(z_n.db_c, 'P', 'M'))
{
for (idx = 0; idx < z_n.count(update_name_sx); idx++)
{
work_n.s = work_n.s + update_sep_s + z_n.dot_string_s(update_name_sx[idx])
         + "=" + z_n.get_n(update_value_a, idx);
update_sep_s = ",";
}

work_n.s = work_n.s + " FROM ";

if (z_n.db_c == 'M')
{
work_n.s = work_n.s + opt1_sx[0] + " O,";
}

work_n.s = work_n.s + opt3_s;
}
else
{
if (z_n.equal_b(z_n.db_c, 'L', 'D'))
{
for (idx = 0; idx < z_n.count(update_name_sx); idx++)
{
work_n.s = work_n.s + update_sep_s + z_n.dot_string_s(update_name_sx[idx])
         + "=(SELECT " + z_n.get_n(update_value_a, idx) + " FROM " + opt3_s + ")";
update_sep_s = ",";
}
}
}

// db_c 'O', 'I', 'L', 'D' and 'H' only update when the source query returns rows.
work_n.s = work_n.s + (!z_n.equal_b(z_n.db_c, 'O', 'I', 'L', 'D', 'H') ? "" :
       (" WHERE EXISTS(SELECT " + opt2_s 
      + " FROM " + opt3_s + ")"));

rc = z_mt_n.sql_n.sql_usr(work_n.s, usr_s);
z_n.sql_count_123 = z_n.db_affected_cnt;
sw_db_trace = 1;
sw = CHECK_RC;
continue;

default:
break;
}
}

// Fourth operand, parsed and traced like the others.
sw_edit_b = prog_edit2_b();

opt4_s = prog_edit_s_n.s; 
z_mt_n.program_n.opt_org_sx[4] = prog_edit_org_s_n.s;
z_n.err21_s = z_n.err21_s
            + "{"
            + (!z_n.equal_b(prog_edit_s_n.s, "") ? 
               prog_edit_s_n.s : prog_edit_org_s_n.s)
            + "}";

if (CONTINUE_NORMAL == mode)
{
z_mt_n.trace_v(0, "{" + z_n.replace_rn_s(opt4_s, ' ') + "}");
}

if (!sw_edit_b
    && CONTINUE_NORMAL == mode)
{
sw = ABORT; 
}
else
{
switch (cmd2_s)
{
case "CREATE_INDEX":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

opt1_s = z_n.trim_s(opt1_s);

if (z_n.index(opt1_s, ' ') != -1
    || z_n.equal_b(opt1_s, ""))
{
sw = ABORT_TABLE_SPACE;
continue;
}

z_mt_n.sql_n.define_table_b(opt1_s, usr_s);
// Table, index number, column text and a fourth value go straight to create_index.
rc = z_mt_n.sql_n.create_index(opt1_s, opt2_s, opt3_s, opt4_s, usr_s, 0);
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "SQL_FILE":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (!z_n.equal_b(opt2_s, "", "ADD", "OT"))
{
z_n.err_s = z_n.equal_err_s;
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
z_mt_n.program_n.sql_limit_org = 0;

// The four-operand SQL_FILE takes its name, ADD/OT option, encoding and query from the four
// operands.
rc = z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a,
                      "FILE", z_n.real_test_s, usr_s, "", opt4_s,
                      z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_n.hh_s + z_n.mm_s + opt1_s, 
                      opt2_s, opt3_s);

z_mt_n.program_n.file_record_cnt = z_n.db_record_cnt;
z_mt_n.program_n.file_column_cnt = z_n.db_column_cnt;
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "SQL_FILE2":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (z_mt_n.program_c == 'T')
{
sw = ABORT_PROGRAM;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (!z_n.equal_b(opt2_s, "", "ADD", "OT"))
{
z_n.err_s = z_n.equal_err_s;
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
z_mt_n.program_n.sql_limit_org = 0;
// SQL_FILE2 uses the file name as given and is refused for time jobs.
rc = z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a,
                      "FILE2", z_n.real_test_s, usr_s, "", opt4_s,
                      opt1_s, opt2_s, opt3_s);
z_mt_n.program_n.file_record_cnt = z_n.db_record_cnt;
z_mt_n.program_n.file_column_cnt = z_n.db_column_cnt;
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "REVOKE_PERMISSION":
case "GRANT_PERMISSION":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// The fourth operand must be empty, L or LNK, and the third is required.
if (!z_n.equal_b(opt4_s, "", "L", "LNK"))
{
z_n.err_s = z_n.equal_err_s;
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.equal_b(opt3_s, ""))
{
sw = ERROR_OPT3_NULL;
continue;
}

opt1_s = z_n.trim_s(opt1_s);

if (z_n.index(opt1_s, ' ') != -1
    || z_n.equal_b(opt1_s, ""))
{
sw = ABORT_TABLE_SPACE;
continue;
}

z_mt_n.sql_n.define_table_b(opt1_s, usr_s);
rc = z_mt_n.sql_n.grant_permission(cmd2_s, opt1_s, opt2_s, opt3_s,
                                   opt4_s, usr_s);
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "INSERT_FILE":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

opt1_s = z_n.trim_s(opt1_s);

if (z_n.index(opt1_s, ' ') != -1
    || z_n.equal_b(opt1_s, ""))
{
sw = ABORT_TABLE_SPACE;
continue;
}

if (z_n.equal_b(opt1_s, ""))
{
sw = ERROR_OPT1_NULL;
continue;
}

if (z_n.equal_b(opt2_s, ""))
{
sw = ERROR_OPT2_NULL;
continue;
}

if (z_n.equal_b(opt3_s, ""))
{
sw = ERROR_OPT3_NULL;
continue;
}

// Same as the one-operand INSERT_FILE, with the table, column names, file and read mode given as
// four operands.
name_sx = z_n.split_sx(opt2_s, ',');
columns_s = "";
values_s = "";
z_n.clear_v(type_a);

rc = z_mt_n.sql_n.get_table(opt1_s, 0, usr_s);

if (rc != 0)
{
sw_db_trace = 1;
sw = CHECK_RC;
continue;
}

found = 0;

for (int col2 = 0; col2 < z_n.count(name_sx); col2++)
{
string col_name2_s = z_n.dot_string_s(name_sx[col2]);

if (z_n.equal_b(col_name2_s, ""))
{
z_n.add_v(type_a, " ");
}
else
{
for (idx = 0; ; idx += 2)
{
if (z_n.count(z_mt_n.sql_n.table_a) <= idx)
{
z_n.err_s = "not found (Table data name (" + col_name2_s + ")) ";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}

if (z_n.equal_b(col_name2_s, (string)z_n.get_n(z_mt_n.sql_n.table_a, idx)))
{
z_n.add_v(type_a, z_n.type_s((string)z_n.get_n(z_mt_n.sql_n.table_a, idx + 1)));
columns_s += ((!z_n.equal_b(columns_s, "")) ? "," : "") + col_name2_s;
found = 1;
break;
}
}
}

if (sw_continue_b)
{
break;
}
}

if (sw_continue_b)
{
continue;
}

if (found == 0)
{
z_n.err_s = cmd_s_n.s + "{.}{} data name is null";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

for (idx = 0; z_n.count(z_mt_n.sql_n.table_a) > idx; idx += 2)
{
if (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.table_a, idx), "Z_ADD"))
{
columns_s += ((!z_n.equal_b(columns_s, "")) ? "," : "")
+ (string)z_n.get_n(z_mt_n.sql_n.table_a, idx);
values_s += "," + z_mt_n.db_n.now17_s;
}
else
{
if (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.table_a, idx), 
                "Z_ADD_PERSON"))
{
columns_s += ((!z_n.equal_b(columns_s, "")) ? "," : "")
+ (string)z_n.get_n(z_mt_n.sql_n.table_a, idx);
values_s += "," + z_mt_n.sql_char_s(z_n.person_s);
}
else
{
if (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.table_a, idx), 
                "Z_LAST_COMPUTER"))
{
columns_s += ((!z_n.equal_b(columns_s, "")) ? "," : "")
+ (string)z_n.get_n(z_mt_n.sql_n.table_a, idx);
values_s += "," + z_mt_n.sql_char_s(z_n.computer_s);
}
else
{
if (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.table_a, idx), 
                "Z_LAST_JOB"))
{
columns_s += ((!z_n.equal_b(columns_s, "")) ? "," : "")
+ (string)z_n.get_n(z_mt_n.sql_n.table_a, idx);
values_s += "," + z_mt_n.sql_char_s(z_n.job_s);
}
}
}
}
}

z_n.clear_v(z_mt_n.sql_n.table_a);

if (!read_n.open_b(z_mt_n.get_tmp_file_s(opt3_s), 
                   opt4_s))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

insert_s = "";
separator_s = "SELECT ";
int read2_rc = 0;
pos = 0;

while (true)
{
if (((read2_rc = read_n.read()) != 0)
    || (pos == 63) || (z_n.db_c == 'F' && pos == 1))
{
if (!z_n.equal_b(insert_s, ""))
{
rc = z_mt_n.sql_n.sql_usr("INSERT INTO "
     + opt1_s + "(" + columns_s + ")" + z_n.new_line_s()
     + insert_s, usr_s);

if (rc != 0)
{
read_n.read_close_v();
rc = z_n.SW_ERROR;
sw = CHECK_RC;
break;
}
}

if (read2_rc != 0)
{
break;
}

separator_s = "SELECT ";
insert_s = "";
pos = 0;
}

z_n.csv_in_v(csv_a, read_n.read_data_s, opt3_s);

for (idx = 0; z_n.count(type_a) > idx; idx++)
{
string value2_s = z_n.count(csv_a) > idx ? (string)z_n.get_n(csv_a, idx) : "";

switch ((string)z_n.get_n(type_a, idx))
{
case " ":
value2_s = z_mt_n.sql_char_s(value2_s);
break;

case "/":
value2_s = z_mt_n.sql_nchar_s(value2_s);
break;

case "E":
value2_s = z_mt_n.sql_char_s(z_n.date_time_edit_s(value2_s, 2));
break;

default:
if (z_n.equal_b(value2_s, ""))
{
value2_s = "0";
}

break;
}

insert_s = insert_s + separator_s + value2_s;
separator_s = ",";
}

insert_s = insert_s + values_s + " " 
   + z_n.replace_s(z_mt_n.db_n.from_dual_s, "*", 
     z_n.system_s + z_n.substring_s(z_n.real_test_s, 0, 1));
separator_s = z_n.new_line_s() + "UNION ALL SELECT ";
pos++;
}

if (rc == z_n.SW_ERROR)
{
continue;
}

z_n.clear_v(type_a);
z_n.clear_v(z_mt_n.sql_n.sql_a);
read_n.read_close_v();

sw = CHECK_RC;
continue;

case "SQL_CURSOR":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// For db_c 'H' the statement becomes a temporary procedure. Any leftover procedure with that name
// is dropped first, and a missing one is not an error.
if (z_n.db_c == 'H')
{
work_n.s = "DROP PROCEDURE "
   + z_mt_n.program_n._pmx_wp_s() 
   + "__";

rc = z_mt_n.sql_n.sql_usr(work_n.s, usr_s);

if (rc != 0)
{
if (z_n.equal_b(z_n.db_i_error_s, "NOT_EXIST"))
{
z_n.db_error_s = "";
z_n.db_i_error_s = "";
rc = 0;
}
else
{
sw_db_trace = 1;
sw = CHECK_RC;
continue;
}
}
}

// The statement is assembled from db_n pieces: each ';'-separated declaration in the first
// operand, the cursor query, the fetch targets and the loop body from the other three operands.
work_n.s = z_mt_n.db_n.cursor_begin1_s
     + (!z_n.equal_b(z_mt_n.db_n.cursor_begin2_s, "") ?
       z_mt_n.program_n._pmx_wp_s() + z_mt_n.db_n.cursor_begin2_s
    : "")
     + (!z_n.equal_b(z_mt_n.db_n.cursor_begin3_s, "") ?
       z_mt_n.program_n._pmx_wp_s() + z_mt_n.db_n.cursor_begin3_s
    : "")
     + z_mt_n.db_n.object_begin_s
     + z_mt_n.db_n.cursor_begin9_s;

string[] declare_sx = z_n.split_sx(opt1_s, ';');

for (idx = 0; idx < z_n.count(declare_sx); idx++)
{
work_n.s = work_n.s
     + (idx != 0 ? z_mt_n.db_n.o_declare_s : "") + z_n.new_line_s()
     + declare_sx[idx];
}

work_n.s = work_n.s
     + z_mt_n.db_n.cursor_cursor_s
     + z_n.new_line_s()
     + opt2_s
     + z_mt_n.db_n.cursor_start_s
     + z_mt_n.db_n.object_main_s
     + z_mt_n.db_n.cursor_fetch_s
     + z_n.new_line_s()
     + opt3_s
     + z_mt_n.db_n.cursor_loop_s
     + z_n.new_line_s()
     + opt4_s 
     + z_mt_n.db_n.cursor_stop_s
     + z_mt_n.db_n.cursor_end0_s
     + z_mt_n.db_n.object_end_s
     + z_mt_n.db_n.cursor_end1_s
     + (!z_n.equal_b(z_mt_n.db_n.cursor_end2_s, "") ?
       z_mt_n.program_n._pmx_wp_s() + z_mt_n.db_n.cursor_end2_s
    : "")
     + (!z_n.equal_b(z_mt_n.db_n.cursor_end3_s, "") ?
       z_mt_n.program_n._pmx_wp_s() + z_mt_n.db_n.cursor_end3_s
    : "");

rc = z_mt_n.sql_n.sql_usr(work_n.s, usr_s);

// For 'H' the created procedure is called and then dropped. An error from creating or calling it
// is saved and restored after the drop, so that is the error reported. Only on success does the
// drop's own result count.
if (z_n.db_c == 'H')
{
if (rc == 0)
{
work_n.s = "CALL " + z_mt_n.program_n._pmx_wp_s() + "__()";
rc = z_mt_n.sql_n.sql_usr(work_n.s, usr_s);
}

string saved_error_s = "", saved_i_error_s = "";
int drop_rc = 0;

if (rc != 0)
{
saved_error_s = z_n.db_error_s;
saved_i_error_s = z_n.db_i_error_s;
}

work_n.s = "DROP PROCEDURE "
+ z_mt_n.program_n._pmx_wp_s() 
+ "__";

drop_rc = z_mt_n.sql_n.sql_usr(work_n.s, usr_s);

if (rc != 0)
{
z_n.db_error_s = saved_error_s;
z_n.db_i_error_s = saved_i_error_s;
}
else
{
rc = drop_rc;
}
}

sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "UPDATE":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

opt1_s = z_n.trim_s(opt1_s);

if (z_n.index(opt1_s, ' ') != -1
    || z_n.equal_b(opt1_s, ""))
{
sw = ABORT_TABLE_SPACE;
continue;
}

if (z_n.equal_b(opt2_s, ""))
{
sw = ERROR_OPT2_NULL;
continue;
}

if (z_n.equal_b(opt3_s, ""))
{
sw = ERROR_OPT3_NULL;
continue;
}

if (z_n.equal_b(opt4_s, ""))
{
sw = ERROR_OPT4_NULL;
continue;
}

// Same rules as the three-operand UPDATE, with the table, names, values and source as four
// operands.
opt1_sx = z_n.split_sx(opt2_s, ',');
ArrayList update_value2_a = z_n.split_comma_a(opt3_s);
string update_sep2_s = " ";

if (z_n.count(opt1_sx) != z_n.count(update_value2_a))
{
z_n.err_s = "name_count=" + z_n.count(opt1_sx) 
          + ",values_count=" + z_n.count(update_value2_a);
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

work_n.s = "UPDATE" + (z_n.db_c != 'M' ? " " + opt1_s : "") 
     + (z_n.db_c != 'F' ? " O" : "") + " SET "
     + (!z_n.equal_b(z_n.db_c, 'O', 'I', 'H') ? "" :
       ((z_n.count(opt1_sx) != 1 ? "(" : "") + opt2_s + (z_n.count(opt1_sx) != 1 ? ")" : "")
      + "=(SELECT " + opt3_s + " FROM " + opt4_s + ")"));

if (z_n.equal_b(z_n.db_c, 'P', 'M'))
{
for (idx = 0; idx < z_n.count(opt1_sx); idx++)
{
work_n.s = work_n.s + update_sep2_s + z_n.dot_string_s(opt1_sx[idx])
+ "=" + z_n.get_n(update_value2_a, idx);
update_sep2_s = ",";
}

work_n.s = work_n.s + " FROM ";

if (z_n.db_c == 'M')
{
work_n.s = work_n.s + opt1_s + " O,";
}

work_n.s = work_n.s + opt4_s;
}
else
{
if (z_n.equal_b(z_n.db_c, 'L', 'D'))
{
for (idx = 0; idx < z_n.count(opt1_sx); idx++)
{
work_n.s = work_n.s + update_sep2_s + z_n.dot_string_s(opt1_sx[idx])
+ "=(SELECT " + z_n.get_n(update_value2_a, idx) + " FROM " + opt4_s + ")";
update_sep2_s = ",";
}
}
}

work_n.s = work_n.s + (!z_n.equal_b(z_n.db_c, 'O', 'I', 'L', 'D', 'H') ? "" :
             " WHERE EXISTS(SELECT " + opt3_s 
             + " FROM " + opt4_s + ")");

rc = z_mt_n.sql_n.sql_usr(work_n.s, usr_s);
z_n.sql_count_123 = z_n.db_affected_cnt;
sw_db_trace = 1;
sw = CHECK_RC;
continue;

default:
break;
}

if (sw_continue_b)
{
continue;
}

// Fifth stage: REPLACE commands that end after four operands, with parameters from the first
// operand's list.
if (!next_operand_b())
{
opt1_sx_v();

switch (cmd2_s)
{
case "REPLACE_PART":
case "REPLACE_PART2":
case "REPLACE_PART_ADD":
case "REPLACE_PART_ADD2":
case "REPLACE_PART_CANCEL":
case "REPLACE_PART_CHANGE":
case "REPLACE_PART_CHANGE2":
case "REPLACE_ALL":
case "REPLACE_ALL2":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// REPLACE_PART_CANCEL needs two parameters and the others need three.
if (z_n.equal_b(cmd2_s, "REPLACE_PART_CANCEL"))
{
if (2 > z_n.count(opt1_sx))
{
z_n.err_s = "under (parameter count)<2";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}
}
else
{
if (3 > z_n.count(opt1_sx))
{
z_n.err_s = "under (parameter count)<3";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}
}

rc = replace(opt1_sx[0], opt1_sx[1], opt2_s,
             shift_comma_s(opt1_s, 2), opt3_s, opt4_s);
sw_db_trace = 1;
sw = CHECK_RC;
continue;

default:
break;
}
}

// Fifth operand, parsed and traced like the others.
sw_edit_b = prog_edit2_b();

opt5_s = prog_edit_s_n.s; 
z_mt_n.program_n.opt_org_sx[5] = prog_edit_org_s_n.s;
z_n.err21_s = z_n.err21_s
            + "{"
            + (!z_n.equal_b(prog_edit_s_n.s, "") ? 
               prog_edit_s_n.s : prog_edit_org_s_n.s)
            + "}";

if (CONTINUE_NORMAL == mode)
{
z_mt_n.trace_v(0, "{" + z_n.replace_rn_s(opt5_s, ' ') + "}");
}

if (!sw_edit_b
    && CONTINUE_NORMAL == mode)
{
sw = ABORT; 
}
else
{
switch (cmd2_s)
{
case "PROGRAM":
case "PROGRAM2":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// The operands are mode, data names, target (no spaces allowed), keys, and a fifth operand that
// mode 2 forbids.
sw_n_program_b = sw_p_program_b = sw_e_program_b = false;
opt3_s = z_n.trim_s(opt3_s);

if (z_n.index(opt3_s, ' ') != -1
    || z_n.equal_b(opt3_s, ""))
{
sw = ABORT_TABLE_SPACE;
continue;
}

if (z_n.equal_b(opt4_s, "")
    && z_n.get_c(opt1_s, 0) != '0')
{
sw = ERROR_OPT4_NULL;
continue;
}

key_sx = new string[1];
data_sx = new string[1];
key_sx[0] = "";
data_sx[0] = "";

if (z_n.equal_b(opt1_s, ""))
{
sw = ERROR_OPT1_NULL;
continue;
}

if (z_n.equal_b(opt2_s, ""))
{
sw_data_b = false;

if (z_n.get_c(opt1_s, 0) == '3')
{
z_n.err_s = "operand2 is null [CHANGE]";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}
}
else
{
sw_data_b = true;
}

if (z_n.get_c(opt1_s, 0) != '0'
    && z_n.get_c(opt1_s, 0) != '1'
    && z_n.get_c(opt1_s, 0) != '2' 
    && z_n.get_c(opt1_s, 0) != '3' 
    || 3 < z_n.length(opt1_s))
{
z_n.err_s = "operand1 {" + opt1_s + "} error";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

if (z_n.get_c(opt1_s, 0) == '2'
   && !z_n.equal_b(opt5_s, ""))
{
z_n.err_s = "operand5 {" + opt5_s + "}{2 not space";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

for (idx = 1; idx < z_n.length(opt1_s); idx++)
{
if (z_n.get_c(opt1_s, idx) == 'E'
    && z_n.get_c(opt1_s, 0) != '0')
{
sw_e_program_b = true;
}
else
{
if (z_n.get_c(opt1_s, idx) == 'P'
    && z_n.equal_b(z_n.get_c(opt1_s, 0), '1', '3'))
{
sw_p_program_b = true;
}
else
{
if (z_n.get_c(opt1_s, idx) == 'N')
{
sw_n_program_b = true;
}
else
{
z_n.err_s = "operand1 {" 
          + z_n.get_c(opt1_s, idx) + "} error";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
break;
}
}
}
}

if (sw_continue_b)
{
continue;
}

if (!z_n.equal_b(opt4_s, ""))
{
edit_s = opt4_s;
edit = 0;

set_set_b(false);

if (CHECK_RC != sw)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
continue;
}

key_sx = split_data_sx(key_a, z_n.name_only_s(opt4_s));

if (!split_data_b)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}
}

edit_s = opt2_s;
edit = 0;

set_set_b(false);

if (CHECK_RC != sw)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
sw_continue_b = true;
continue;
}

if (sw_data_b)
{
data_sx = split_data_sx(data_a, z_n.name_only_s(opt2_s));

if (!split_data_b)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}
}

if (program(opt1_s, opt2_s, opt3_s, opt4_s, opt5_s) != 0)
{
rc = z_n.SW_ERROR;
}

sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "LINK_SET":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// LINK_SET stores link_set_b of operands 2 to 5 in the name given by operand 1. A bad name returns
// 9 directly.
if (!w_set_name_b(opt1_s))
{
rc = 9;
sw = RETURN_RETURN;
continue;
}

w_data_n.data_s = z_mt_n.sql_n.link_set_b(
                   opt2_s, opt3_s, opt4_s, opt5_s);
sw = CHECK_RC;
continue;

default:
break;
}

// Sixth operand, parsed and traced like the others.
sw_edit_b = prog_edit2_b();

opt6_s = prog_edit_s_n.s; 
z_mt_n.program_n.opt_org_sx[6] = prog_edit_org_s_n.s;
z_n.err21_s = z_n.err21_s
            + "{"
            + (!z_n.equal_b(prog_edit_s_n.s, "") ? 
               prog_edit_s_n.s : prog_edit_org_s_n.s)
            + "}";

if (CONTINUE_NORMAL == mode)
{
z_mt_n.trace_v(0, "{" + z_n.replace_rn_s(opt6_s, ' ') + "}");
}

if (!sw_edit_b
    && CONTINUE_NORMAL == mode)
{
sw = ABORT; 
}
else
{
switch (cmd2_s)
{
case "REPLACE_PART":
case "REPLACE_PART2":
case "REPLACE_PART_ADD":
case "REPLACE_PART_ADD2":
case "REPLACE_PART_CANCEL":
case "REPLACE_PART_CHANGE":
case "REPLACE_PART_CHANGE2":
case "REPLACE_ALL":
case "REPLACE_ALL2":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// All six operands go to replace in order.
rc = replace(opt1_s, opt2_s, opt3_s, opt4_s, opt5_s, opt6_s);
sw_db_trace = 1;
sw = CHECK_RC;
continue;

case "SMTP":
if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

// The operands are server, port, recipients separated by ';', sender, subject and body. An empty
// server or port is taken from the fixed names ZZZZZZ_SMTP_SERVER and ZZZZZZ_SMTP_PORT.
if (z_n.equal_b(opt3_s, ""))
{
sw = ERROR_OPT3_NULL;
continue;
}

if (z_n.equal_b(opt4_s, ""))
{
sw = ERROR_OPT4_NULL;
continue;
}

if (z_n.equal_b(opt1_s, ""))
{
z_mt_n.program_n.find_name_i = 0;

if (!z_mt_n.program_n.find_name_b("ZZZZZZ_SMTP_SERVER",
    z_n.fix_a))
{
z_n.err_s = "(@ZZZZZZ_SMTP_SERVER) not found";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

opt1_s = z_n.lower_s(z_mt_n.program_n.find_name_data_n.data_s);
}

opt1_s = z_n.lower_s(opt1_s);

if (z_n.equal_b(opt2_s, ""))
{
z_mt_n.program_n.find_name_i = 0;

if (!z_mt_n.program_n.find_name_b("ZZZZZZ_SMTP_PORT",
    z_n.fix_a))
{
z_n.err_s = "(@ZZZZZZ_SMTP_PORT) not found";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

opt2_s = z_n.lower_s(z_mt_n.program_n.find_name_data_n.data_s);
}

// The port must be numeric.
int smtp_port = z_n.to_int(opt2_s, '0', 0, 0);
if (!z_n.return_b)
{
z_n.err_s = "port not numeric";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

opt3_s = z_n.lower_s(opt3_s);

opt4_s = z_n.lower_s(opt4_s);

// Outside REAL runs, the subject and body are marked *(TEST)*.
if (!z_n.equal_b(z_n.real_test_s, "REAL"))
{
opt5_s = "*(TEST)*" + opt5_s;
opt6_s = "*(TEST)*" + opt6_s;
}

// One message is sent per recipient. Recipients are cut at each ';' and trimmed, and empty ones
// are skipped. The first exception stops the loop and its message becomes err_s. With p;q the loop
// sends to p, then to q, then stops because no ';' is left.
for (idx = 0; ;)
{
idx2 = z_n.index(opt3_s, ';', idx);

work_n.s = ((idx2 != -1) ? 
         z_n.trim_s(z_n.substring_s(opt3_s, idx, idx2 - idx))
      :
         z_n.substring_s(opt3_s, idx));

try
{
if (!z_n.equal_b(work_n.s, ""))
{
// A new SmtpClient is created and disposed for each recipient. Send takes the sender, recipient,
// subject and body.
using (System.Net.Mail.SmtpClient smtp_n = new System.Net.Mail.SmtpClient(opt1_s, smtp_port))
smtp_n.Send(opt4_s, work_n.s, opt5_s, opt6_s);
}
}
catch (System.Exception ex)
{
z_n.err_s = ex.Message;
rc = z_n.SW_ERROR;
break;
}

idx = idx2 + 1;

if (idx2 == -1
    || z_n.length(opt3_s) <= idx)
{
break;
}
}

sw = CHECK_RC;
continue;

default:
break;
}

if (sw_continue_b)
{
continue;
}

// Seventh operand, parsed and traced like the others.
sw_edit_b = prog_edit2_b();

opt7_s = prog_edit_s_n.s; 
z_mt_n.program_n.opt_org_sx[7] = prog_edit_org_s_n.s;
z_n.err21_s = z_n.err21_s
            + "{"
            + (!z_n.equal_b(prog_edit_s_n.s, "") ? 
               prog_edit_s_n.s : prog_edit_org_s_n.s)
            + "}";

if (CONTINUE_NORMAL == mode)
{
z_mt_n.trace_v(0, "{" + z_n.replace_rn_s(opt7_s, ' ') + "}");
}

if (!sw_edit_b
    && CONTINUE_NORMAL == mode)
{
sw = ABORT; 
}
else
{
switch (cmd2_s)
{
case "CURSOR":
case "CURSOR2":
if (z_mt_n.program_c == 'M')
{
sw = ABORT_MENU;
continue;
}

if (CONTINUE_NORMAL != mode)
{
sw = LOOP;
continue;
}

if (z_n.equal_b(opt1_s, ""))
{
sw = ERROR_OPT1_NULL;
continue;
}

if (z_n.equal_b(opt2_s, ""))
{
sw = ERROR_OPT2_NULL;
continue;
}

// CURSOR reads only rows whose Z_CANCEL is blank. CURSOR2 reads all rows.
string where_s = (z_n.equal_b(cmd2_s, "CURSOR") ? 
              " WHERE Z_CANCEL=' '" : "");

if (z_n.db_c == 'H')
{
work_n.s = "DROP PROCEDURE "
+ z_mt_n.program_n._pmx_wp_s() 
+ "__";

rc = z_mt_n.sql_n.sql_usr(work_n.s, usr_s);

if (rc != 0)
{
if (z_n.equal_b(z_n.db_i_error_s, "NOT_EXIST"))
{
z_n.db_error_s = "";
z_n.db_i_error_s = "";
rc = 0;
}
else
{
sw_db_trace = 1;
sw = CHECK_RC;
continue;
}
}
}

ii_zz_l declare3_n = new ii_zz_l(), prefix3_n = new ii_zz_l(), dummy3_n = new ii_zz_l();
prefix3_n.s = z_mt_n.db_n.o_fd_s;

// Fetch variables are declared with the o_fd_s prefix, except for db_c 'O', which uses the record
// F.
if (z_n.db_c != 'O'
    && z_mt_n.sql_n.create_table(declare3_n, prefix3_n, 
         z_n.split_sx(o_declare_s, ','),
         "", usr_s, dummy3_n, 1, "") != 0)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}

// A non-empty third operand is added as an extra condition in parentheses.
if (!z_n.equal_b(opt3_s, ""))
{
where_s = where_s + (!z_n.equal_b(where_s, "") ? " AND (" : " WHERE (") + z_n.new_line_s()
   + opt3_s + ")";
}

// When the fourth operand names extra variables, declarations are rebuilt with the o_wd_s prefix
// for the fetched columns plus those names.
if (!z_n.equal_b(opt4_s, ""))
{
prefix3_n.s = z_mt_n.db_n.o_wd_s;

if (z_mt_n.sql_n.create_table(declare3_n, prefix3_n, 
         z_n.split_sx(o_declare_s 
                      + (!z_n.equal_b(opt4_s, "") ? "," 
                         + opt4_s : ""),
                   ','),
         "", usr_s, dummy3_n, 1, "") != 0)
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
continue;
}
}

// The procedure loops over the cursor. With break keys, a key change or the end flag first runs
// the seventh operand; then, if not at the end, the keys are copied and the fifth operand runs.
// The sixth runs for each fetched row. Without keys the fifth, sixth and seventh operands all run
// for each row. Keys are ordered first, then the A/D columns: A,K,B,D orders by A,B DESC.
work_n.s = z_mt_n.db_n.c_begin1_s
     + (!z_n.equal_b(z_mt_n.db_n.c_begin2_s, "") ?
       z_mt_n.work_table_s() + z_mt_n.db_n.c_begin2_s
    : "")
     + (!z_n.equal_b(z_mt_n.db_n.c_begin3_s, "") ?
       z_mt_n.work_table_s() + z_mt_n.db_n.c_begin3_s
    : "")
     + z_mt_n.db_n.object_begin_s
     + z_mt_n.db_n.c_begin9_s
     + " DECLARE " + z_mt_n.db_n.o_end_sw_s + " INT" + z_mt_n.db_n.o_default_s + "0;"
     + declare3_n.s
     + z_mt_n.db_n.c_cursor_s
     + o_select_s
     + " FROM " + z_mt_n.program_n.o_table_sx[0] + " X1 "
     + where_s
     + ((!z_n.equal_b(o_order1_s, "")) ?
        (" ORDER BY " + o_order1_s
       + ((!z_n.equal_b(o_order2_s, "")) ?
          ("," + o_order2_s)
       : ""))
     :
        ((!z_n.equal_b(o_order2_s, "")) ?
         (" ORDER BY " + o_order2_s)
        : ""))
     + ((z_n.db_c != 'O') ?
        ""
     :
        ";F O_CURSOR%ROWTYPE")
     + z_mt_n.db_n.c_start_s
     + z_mt_n.db_n.object_main_s
     + z_mt_n.db_n.c_fetch_s
     + o_into_s
     + ";"
     + z_mt_n.db_n.c_loop_s
     + ((!z_n.equal_b(o_sql_key1_s, "")) ?
        (z_n.new_line_s() 
       + z_mt_n.db_n.o_if_s + " " + o_sql_key1_s 
       + z_mt_n.db_n.o_end_sw_s + "<>0 " + z_mt_n.db_n.o_then_s + " BEGIN" 
       + z_n.new_line_s() + opt7_s
       + z_n.new_line_s() + z_mt_n.db_n.o_if_s + " " + z_mt_n.db_n.o_end_sw_s + "=0 " 
       + z_mt_n.db_n.o_then_s + " BEGIN "
       + o_sql_key2_s + z_n.new_line_s()
       + opt5_s
       + z_n.new_line_s() + z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s
       + z_n.new_line_s()
       + z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s)
     :
        "")
     + z_n.new_line_s()
     + z_mt_n.db_n.o_if_s + " " + z_mt_n.db_n.o_end_sw_s + "=0 " 
     + z_mt_n.db_n.o_then_s + " BEGIN"
     + ((!z_n.equal_b(o_sql_key1_s, "")) ? "" :
       (z_n.new_line_s()
      + opt5_s))
     + z_n.new_line_s()
     + opt6_s
     + ((!z_n.equal_b(o_sql_key1_s, "")) ? "" :
       (z_n.new_line_s()
      + opt7_s))
     + z_n.new_line_s()
     + z_mt_n.db_n.o_end_s + " " + z_mt_n.db_n.o_end_if_s
     + z_mt_n.db_n.c_stop_s
     + z_mt_n.db_n.c_end0_s
     + z_mt_n.db_n.object_end_s
     + z_mt_n.db_n.c_end1_s
     + (!z_n.equal_b(z_mt_n.db_n.c_end2_s, "") ?
       z_mt_n.work_table_s() + z_mt_n.db_n.c_end2_s
    : "")
     + (!z_n.equal_b(z_mt_n.db_n.c_end3_s, "") ?
       z_mt_n.work_table_s() + z_mt_n.db_n.c_end3_s
    : "");

rc = z_mt_n.sql_n.sql_usr(work_n.s, usr_s);

// Same create, call and drop sequence and error preservation as SQL_CURSOR, using work_table_s for
// the name.
if (z_n.db_c == 'H')
{
if (rc == 0)
{
work_n.s = "CALL " + z_mt_n.work_table_s() + "__()";
rc = z_mt_n.sql_n.sql_usr(work_n.s, usr_s);
}

string saved_error2_s = "", saved_i_error2_s = "";
int drop2_rc = 0;

if (rc != 0)
{
saved_error2_s = z_n.db_error_s;
saved_i_error2_s = z_n.db_i_error_s;
}

work_n.s = "DROP PROCEDURE "
+ z_mt_n.work_table_s() 
+ "__";

drop2_rc = z_mt_n.sql_n.sql_usr(work_n.s, usr_s);

if (rc != 0)
{
z_n.db_error_s = saved_error2_s;
z_n.db_i_error_s = saved_i_error2_s;
}
else
{
rc = drop2_rc;
}
}

sw = CHECK_RC;
continue;

default:
// Any name that no stage matched ends here.
z_n.err_s = "commnd (" + cmd_s_n.s + ") error";
sw = ABORT;
break;
}
}
}
}
}
}
}
}
}
}
}
}
}
}
else if (IF_NOT_CHECK >= sw)
{
// IF_NOT, IF_FILE_NOT, IF_NAME_NOT and IF_TABLE_NOT invert the result. A skipped IF goes straight
// to LOOP and is never inverted.
if (z_n.ends_with_b(cmd2_s, "_NOT"))
{
mode = (SKIP_IF != mode ? SKIP_IF : CONTINUE_IF);
}

if (mode == SKIP_IF)
{
z_mt_n.trace_v(0, ":(skip)");
}

sw = LOOP;
}
else if (SERVER_PROG >= sw)
{
// The server path may not contain spaces, and both path and file must pass dot_dot_check_b.
if (z_n.index(server_path_s, ' ') != -1)
{
z_n.err_s = "find ' ' (path name) " + cmd2_s + "{" + server_path_s + "}";
rc = z_n.SW_ERROR;
sw = CHECK_RC;
}
else if (!z_n.dot_dot_check_b(server_path_s))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
}
else if (!z_n.dot_dot_check_b(server_file_s))
{
rc = z_n.SW_ERROR;
sw = CHECK_RC;
}
else
{
if (z_n.equal_b(server_path_s, ""))
{
server_path_s = "TMP";
}

// The command name tells the client which transfer to run.
rc = z_mt_n.socket_n.client(cmd2_s, server_path_s, server_file_s, z_n, z_mt_n);
sw = CHECK_RC;
}
}
else if (SQL_NEXT >= sw)
{
// Assigns one row of sql_a, a flat list read one value at a time, to the comma-separated names
// waiting at edit_s. An empty name skips its value, and names beyond the column count get ''. When
// the data is used up, SQL_REPEAT and SQL_SET end through CHECK_RC if C_IF_ERROR is off and
// through LOOP otherwise. SQL*_NEXT always ends through LOOP, which runs the next command.
column_no = 0;

for (; ; )
{
if (z_n.count(sql_a) <= z_mt_n.program_n.sql_cnt_ix[sql_no])
{
if (z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_IF_ERROR] == 0
    && z_n.equal_b(cmd2_s, "SQL_REPEAT", "SQL_SET"))
{
sw = CHECK_RC;
}
else
{
sw = LOOP;
}

sw_continue_b = true;
break;
}

if (!edit_word_b(work_n, ",}"))
{
sw = ABORT;
sw_continue_b = true;
break;
}

if (!z_n.equal_b(work_n.s, ""))
{
if (z_n.equal_b(cmd2_s, "SQL_REPEAT"))
{
// SQL_REPEAT suffixes the row number: with names A,B the second row sets A2 and B2.
work_n.s = work_n.s + idx;
}

if (!w_set_name_b(work_n.s))
{
sw = ABORT;
sw_continue_b = true;
break;
}
}

column_no++;

if (z_n.count(sql_a) <= z_mt_n.program_n.sql_cnt_ix[sql_no]
    || column_no > z_mt_n.program_n.sql_column_cnt_ix[sql_no])
{
w2_s_n.s = "";
}
else
{
w2_s_n.s = (string)z_n.get_n(sql_a, z_mt_n.program_n.sql_cnt_ix[sql_no]++);
}

// A failed assignment is an ordinary failure for SQL_REPEAT and SQL_SET, and aborts the section
// for SQL*_NEXT.
if (!z_n.equal_b(work_n.s, "") && w_set_data(w2_s_n.s) != 0)
{
if (z_n.equal_b(cmd2_s, "SQL_REPEAT", "SQL_SET"))
{
sw = CHECK_RC;
rc = 1;
sw_continue_b = true;
break;
}

sw = ABORT;
sw_continue_b = true;
break;
}

if (edit_c != ',')
{
break;
}
}

if (sw_continue_b)
{
continue;
}

// If there are fewer names than columns, the rest of the row is skipped so the next fetch starts
// on a row boundary. With 3 columns and 2 names the cursor moves on by one more.
if (column_no < z_mt_n.program_n.sql_column_cnt_ix[sql_no])
{
z_mt_n.program_n.sql_cnt_ix[sql_no] += z_mt_n.program_n.sql_column_cnt_ix[sql_no] - column_no;
}

// SQL_REPEAT rewinds the name list and repeats for the next row. SQL_SET stops after one row.
// SQL*_NEXT skips the next command because a row was read.
if (z_n.equal_b(cmd2_s, "SQL_REPEAT"))
{
edit = 0;
idx++;
sw = SQL_NEXT;
}
else if (z_n.equal_b(cmd2_s, "SQL_SET"))
{
sw = CHECK_RC;
}
else
{
sw = SKIP_LOOP;
}
}
else if (CHECK_RC >= sw)
{
// rc 9 aborts. On success, if error handling is on and CONTINUE_ was not given, the next command
// (the handler) is skipped; otherwise the loop goes on with LOOP. A failure under error handling
// without CONTINUE_ runs the next command as the handler in IF_ERROR mode. Any other failure
// aborts, or ends through ERR when C_ERROR is on.
if (sw_db_trace == 1 && rc != 0)
{
z_mt_n.trace_v(0, "*?(db_error)?*=" + z_n.db_error_s);
}

if (rc == 9)
{
sw = ABORT2;
}
else if (rc == 0)
{
sw = (sw_continue != 1 && sw_if_error != 0) ? SKIP_LOOP : LOOP;
}
else if (sw_if_error == 1 && sw_continue == 0)
{
sw = LOOP;
mode = IF_ERROR;
}
else if (z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_ERROR] == 0)
{
sw = ABORT2;
}
else
{
sw = ERR;
}
}
else if (ERROR_OPT1_NULL >= sw)
{
// A missing operand becomes an ordinary failure with rc 1.
z_n.err_s = " operand1 is null";
sw = CHECK_RC;
rc = 1;
}
else if (ERROR_OPT2_NULL >= sw)
{
z_n.err_s = " operand2 is null";
sw = CHECK_RC;
rc = 1;
}
else if (ERROR_OPT3_NULL >= sw)
{
z_n.err_s = " operand3 is null";
sw = CHECK_RC;
rc = 1;
}
else if (ERROR_OPT4_NULL >= sw)
{
z_n.err_s = " operand4 is null";
sw = CHECK_RC;
rc = 1;
}
else if (ERROR_OPT5_NULL >= sw)
{
z_n.err_s = " operand5 is null";
sw = CHECK_RC;
rc = 1;
}
else
{
// For any other state: if a '{' comes before the next ';', the statement goes on with LOOP.
// Otherwise it ends through ERR or ABORT, depending on C_ERROR.
rc = 0;

for (idx = z_n.prog_n.i; z_n.length(z_n.prog_s_n.s) > idx; idx++)
{
if (z_n.get_c(z_n.prog_s_n.s, idx) == ';')
{
break;
}

if (z_n.get_c(z_n.prog_s_n.s, idx) == '{')
{
sw = LOOP;
sw_continue_b = true;
break;
}
}

if (sw_continue_b)
{
continue;
}

if (z_mt_n.program_n.CONTROL_IX[z_mt_n.program_n.C_ERROR] == 1)
{
sw = ERR;
}
else
{
sw = ABORT;
}
}
}

// Terminal handling after the loop. As above, each test runs when sw is at or below its constant,
// and each specific abort sets its message and then moves to ABORT.
if (ABORT_SET >= sw)
{
z_n.err_s = "(SET{" + w1_s_n.s + "=...})error";
sw = ABORT;
}

if (ABORT_PROGRAM >= sw)
{
if (z_mt_n.program_c == 'M')
{
z_n.err_s = "menu-job command (" + cmd_s_n.s + ") error";
}
else if (z_mt_n.program_c == 'T')
{
z_n.err_s = "time-job command (" + cmd_s_n.s + ") error";
}
else
{
z_n.err_s = "file-job command (" + cmd_s_n.s + ") error";
}

sw = ABORT;
}

if (ABORT_CMD >= sw)
{
z_n.err_s = "command(" + cmd_s_n.s + ") error";
sw = ABORT;
}

if (ABORT_TABLE_SPACE >= sw)
{
z_n.err_s = "table name space found [" + cmd_s_n.s + "{" + opt1_s + "}]";
sw = ABORT;
}

if (ABORT_OBJECT_SPACE >= sw)
{
z_n.err_s = "object name space found [" + cmd_s_n.s + "{" + opt1_s + "}]";
sw = ABORT;
}

if (ABORT_MENU >= sw)
{
z_n.err_s = "menu not use(" + cmd_s_n.s + "{})";
sw = ABORT;
}

if (ABORT >= sw)
{
// An abort reports err_s only and clears db_error_s.
z_n.db_error_s = "";
}

if (ABORT2 >= sw)
{
// ABORT2 records an abort in sw_err and then moves on to the ERR_ERR reporting.
z_mt_n.sw_err = z_n.SW_ABORT;
sw = ERR_ERR;
}

if (ERR >= sw)
{
z_mt_n.sw_err = z_n.SW_ERROR;
}

if (ERR_ERR >= sw)
{
// err2_s holds the depth of program_list_n.a and the section name. err3_s keeps the script from
// the failing command onward unless a database error is set or CGI mode is active.
z_n.err2_s = "[" + z_n.to_string_s(z_n.count(z_mt_n.program_list_n.a)) + "," + in_data_n.name_s + "]";

if (z_n.equal_b(z_n.db_error_s, "") && z_n.sw_cgi == 0)
{
z_n.err3_s = z_n.substring_s(z_n.prog_s_n.s, prog_cmd);
}
}

if (RETURN_1 >= sw)
{
rc = 1;
sw = RETURN_RETURN;
}

if (RETURN_0 >= sw)
{
// A normal return clears every error text.
rc = 0;
z_n.err_s = "";
z_n.db_error_s = "";
z_n.db_i_error_s = "";
}

// Permission and real/test overrides made by commands last for this section only.
z_mt_n.program_n.job_permission_s = z_mt_n.program_n.job_permission_default_s;
z_n.real_test_s = z_n.test_s;

if (z_n.equal_b(in_kind_s, "?"))
{
// receive_sw_s is cleared after every '?' section.
z_n.receive_sw_s = "";
}

   return rc;
}
}
