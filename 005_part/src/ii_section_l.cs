/*
 * Builds and runs the SQL for one data-maintenance command and resolves the variable names that
 * commands read and write, working on the SqlContext and SessionContext given to the constructor.
 * Column names sit in key_sx and data_sx, with their values in the parallel lists key_a and
 * data_a. sql_data_s and sql_insert_s join these into WHERE, SET and INSERT text. program selects
 * a row, then picks a cancel, delete, insert or update from the first character of its first
 * argument and the e, p and n flags. w_set_name_b maps a name to w_data_n and w_kind_s by its
 * prefix, and the edit helpers read a braced word into edit_s and scan it with the cursor edit.
 */
using System.Collections;


public partial class ii_section_l
{
    /// <summary>
    /// Continue and skip states, held as readonly instance fields rather than constants.
    /// </summary>
    private readonly int CONTINUE_IF = -1;
    private readonly int CONTINUE_NORMAL = 0;
    private readonly int SKIP_NORMAL = 1;
    private readonly int SKIP_IF = 2;
    private readonly int IF_ERROR = 3;
    /// <summary>
    /// Current command text; prog_edit2_b quotes it in its error message when no "{" follows.
    /// </summary>
    private CsvFieldBuffer cmd_s_n = new CsvFieldBuffer();
    private CsvFieldBuffer wordHolder = new CsvFieldBuffer();

    //参照領域型(class)
    private SqlContext context;
    private SessionContext processContext;
    private ii_data_l w_data_n;
    private ii_read_l read_n;

    private string edit_s;
    private string w_kind_s;
    /// <summary>
    /// When this equals "PROGRAM2", program drops all Z_CANCEL handling: it deletes rows instead of
    /// cancelling them and inserts without the z_insert name and value columns.
    /// </summary>
    private string cmd2_s;
    private string[] work_sx;
    private string userName;
    private int sw_error;
    private int sw_set;
    private int returnCode;
    private int statusCode;
    private string error_s;
    private string property_s;
    private string set_s;
    private bool sw_continue_b;
    private bool sw_ok_password_b;
    private char[] type_cx;
    private string[] opt1_sx;
    private string in_kind_s;
    private ii_data_l in_data_n;

    private bool sw_counter_b = true;
    /// <summary>
    /// The e, p and n flags of program; each changes which row counts are errors, no-ops, inserts
    /// or updates.
    /// </summary>
    private bool sw_e_program_b;
    private bool sw_p_program_b;
    private bool sw_n_program_b;
    /// <summary>
    /// When true, the data_sx names and data_a values join the INSERT column and value lists and
    /// the UPDATE SET list.
    /// </summary>
    private bool sw_data_b = false;
    /// <summary>
    /// Separator character that stopped the last edit_word_b scan.
    /// </summary>
    private char edit_c = '\0';
    private int counter = 1;
    private int counter_len_0 = 1;
    private int counter_len_m = 1;
    private int counter_len_p = 1;
    private int counter_len_old_0 = 1;
    private int counter_len_old_m = 1;
    private int counter_len_old_p = 1;
    /// <summary>
    /// Cursor into edit_s, reset to 0 by prog_edit1_b and prog_edit2_b and advanced by
    /// edit_equal_left_b and edit_word_b.
    /// </summary>
    private int edit = 0;
    private int prog_cmd = 0;
    private int sw_continue = 0;
    private int sw_if_error = 0;
    private int sw_jump_null = 0;
    private int cnt_back_null = 0;
    /// <summary>
    /// Reserved names, each beginning with an underscore; RESERV2_SX holds a second group.
    /// </summary>
    private readonly string[] RESERV_SX = new string[]
    {
        "_PART","_JOB_PART","_JOB_PERMISSION","_SQL_PERMISSION",
        "_WMI","_CLICK","_CODE","_CODE39","_DATE","_DATE_GOOD","_DIGIT11",
        "_EDIT","_DATETIME","_DATETIME_GOOD","_EDIT_ERROR","_ENVIRONMENT",
        "_SPACE","_SPACE_ERASE","_ESC","_RETURN_SQL","_FULL_SIZE","_JAN",
        "_NEXT","_RANDOM","_REAL_TEST","_RESTORE_DB","_TRACE","_JOB",
        "_JOB_CGI",

        "_HEAD","_TITLE","_PASSWORD","_SQL_LIMIT","_PAGE_SW",

        "_LOGIN_PASSWORD","_LOGIN_ID","_UPPER","_LOWER","_X","_SET",
        "_TRIM","_HAVING","_ARG","_FIND_CHAR","_FIND_CHAR_NOT",
        "_FIND_CHAR_LAST","_FIND_CHAR_LAST_NOT","_FIND_COUNT","_FIND_STRING",
        "_FIND_STRING_NOT","_FIND_STRING_LAST","_FIND_STRING_LAST_NOT",
        "_AND_SPACE","_VARIABLE","_URL_DECODE","_URL_ENCODE","_URL_ENCODE_DECODE",
        "_REGISTRY",
    };
    private readonly string[] RESERV2_SX = new string[]
    {
        "_SETUP","_DB_SOFT","_INSTANCE","_SYSTEM","_SYSTEM_NAME",
        "_SERVER_NAME","_PASSWORD_LINK","_PASSWORD_REAL","_PASSWORD_TEST",
        "_PASSWORD64_CHECK","_REGISTRY_WRITE","_LANG_SYSTEM","_PERSON",
    };
    /// <summary>
    /// Drive and path separator characters.
    /// </summary>
    private readonly char[] FILE_CX = new char[] { ':', '/', '\\' };

    // SO ___WORD_EDIT___PROG__
    private string w_name_top_s = "";
    private string opt1_s = "";
    private string opt2_s = "";
    private string opt3_s = "";
    private string opt4_s = "";
    private string opt5_s = "";
    private string opt6_s = "";
    private string opt7_s = "";
    /// <summary>
    /// Column names for the WHERE and SET parts; the constructor sets a single "" entry, which
    /// program reads as "no data columns".
    /// </summary>
    private string[] key_sx = new string[1];
    private string[] data_sx = new string[1];
    /// <summary>
    /// Values parallel to key_sx and data_sx, by index; each list needs at least as many entries as
    /// its name array.
    /// </summary>
    private ArrayList key_a = new ArrayList();
    private ArrayList data_a = new ArrayList();
    private ArrayList o_cursor_table_a = new ArrayList();
    private string o_select_s = "";
    private string o_order1_s = "";
    private string o_order2_s = "";
    private string o_declare_s = "";
    private string o_into_s = "";
    private string o_sql_key1_s = "";
    private string o_sql_key2_s = "";
    /// <summary>
    /// prog_edit_org_s_n holds the raw word read from the program, and prog_edit_s_n holds its
    /// edited form that becomes edit_s.
    /// </summary>
    private CsvFieldBuffer prog_edit_s_n = new CsvFieldBuffer();
    private CsvFieldBuffer prog_edit_org_s_n = new CsvFieldBuffer();
    /// <summary>
    /// Set by split_data_sx: false once a name fails to resolve, true after every name resolves.
    /// </summary>
    private bool split_data_b = false;

    //goto
    private int SKIP_LOOP = 1;
    private int LOOP = 2;
    private int COUNTER_SET = 3;
    private int COUNTER_NOT_SET = 4;
    private int IF_NOT_CHECK = 5;
    private int SERVER_PROG = 6;
    private int SQL_NEXT = 8;
    private int CHECK_RC = 10;
    private int ERROR_OPT1_NULL = 11;
    private int ERROR_OPT2_NULL = 12;
    private int ERROR_OPT3_NULL = 13;
    private int ERROR_OPT4_NULL = 14;
    private int ERROR_OPT5_NULL = 15;
    private int CONTINUE = 17;
    private int ABORT_SET = 18;
    private int ABORT_PROGRAM = 19;
    private int ABORT_CMD = 20;
    private int ABORT_TABLE_SPACE = 21;
    private int ABORT_OBJECT_SPACE = 22;
    private int ABORT_MENU = 23;
    private int ABORT = 24;
    private int ABORT2 = 25;
    private int ERR = 26;
    private int ERR_ERR = 27;
    private int return1Code = 28;
    private int return0Code = 29;
    private int RETURN_RETURN = 30;

    private CsvFieldBuffer workState1 = new CsvFieldBuffer();
    private CsvFieldBuffer workState2 = new CsvFieldBuffer();
    private CsvFieldBuffer workState3 = new CsvFieldBuffer();
    private CsvFieldBuffer w_type_c_n = new CsvFieldBuffer();
    // EO ___WORD_EDIT___PROG__

    public ii_section_l(SqlContext z_ni, SessionContext z_mt_ni)
    {
        key_sx[0] = "";
        data_sx[0] = "";
        context = z_ni;
        processContext = z_mt_ni;
        read_n = new ii_read_l(context);
    }
    // SO ___WORD_EDIT___PROG__
    private string public_link_s = "";
    private string object_s = "";
    private string linkText = "";
    private string alias_s = "";
    private string add_ot_s = "";
    private string workUserText = "";
    private string encode_s = "";

    public bool next_operand_b()
    {
        CsvFieldBuffer w_s_n = new CsvFieldBuffer();
        // Only a copy of the program position goes into a fresh buffer, so the shared
        // context.prog_n is not handed to equal_left_b.
        w_s_n.i = context.prog_n.i;
        return context.equal_left_b(w_s_n,"{",context.prog_s_n.s);
    }
    public bool edit_equal_left_b(string s1_si,string s2_si) 
    {
        int i;
        // Leading characters with codes at or below a space are skipped; reaching the end means no
        // match, and edit stays unchanged.
        i = edit;
        while (true)
        {
            if (context.length(s2_si) <= i) return false;
            if (' ' < context.get_c(s2_si, i))
            {
                break;
            }
            i++;
        }
        string s_s;
        // The comparison ignores case and has no word boundary, so "SET" also matches "SETUP".
        // Example: edit=0, s2 "  set x", s1 "SET" gives i=2, a match, and edit=5.
        s_s = context.upper_s(context.substring_s(s2_si, i));
        if (!context.starts_with_b(s_s, context.upper_s(s1_si))) return false;
        edit = i + context.length(s1_si);
        return true;
    }
    //SO ___WORD_EDIT___PROG__
    public string sql_insert_s(bool sw_program2_bi)
    {
        int i;
        string q = "";
        string k = "(";
        // Column and value lists must line up: program-managed columns first, then keys, then data
        // columns when sw_data_b. Column counts come from key_sx and data_sx, and values from
        // key_a and data_a.
        if (sw_program2_bi)
        {
            k += processContext.z_insert_name_s();
            q = ",";
        }
        for (i = 0; i < context.count(key_sx); i++)
        {
            k += q + context.dot_string_s(key_sx[i]);
            q = ",";
        }
        if (sw_data_b)
            for (i = 0; i < context.count(data_sx); i++)
            {
                k += q + context.dot_string_s(data_sx[i]);
                q = ",";
            }
        q = "";
        k += ")VALUES(";
        if (sw_program2_bi)
        {
            k += processContext.z_insert_value_s();
            q = ",";
        }
        for (i = 0; i < context.count(key_a); i++)
        {
            k += q + context.get_n(key_a, i);
            q = ",";
        }
        if (sw_data_b)
            for (i = 0; i < context.count(data_a); i++)
                k += "," + context.get_n(data_a, i);
        return (k + ")");
    }
    public int program(string opt1_si, string opt2_si, string opt3_si, string opt4_si, string opt5_si)
    {
        int ii;
        bool sw_not_reverse_b;
        string sql_s, opt5_add_s;
        int y;
        string w_c = "";
        // Slot 3 of the program counters receives this call's selected and affected row counts.
        int sql_y = 3;

        if (!context.equal_b(opt5_si, ""))
            opt5_add_s = " " + context.ifs_s(context.equal_b(opt4_si, ""), "WHERE", "AND") + " (" + opt5_si + ") ";
        else
            opt5_add_s = "";
        sql_s = opt5_add_s;
        sw_not_reverse_b = true;
        if (context.equal_b(cmd2_s, "PROGRAM2")) sw_not_reverse_b = false;
        processContext.program_n.sql_cnt_ix[sql_y] = 0;
        // Mode '0' selects the data columns, unless data_sx is the single blank entry. Other modes
        // select Z_CANCEL, or a blank literal under PROGRAM2, to test for a live row. Z_CANCEL=' '
        // is added for mode '0' or the p flag, except under PROGRAM2.
        sql_s = "SELECT " + ((('0' == context.get_c(opt1_si, 0)) && ((!context.equal_b(context.trim_s(data_sx[0]), "")) || (1 != context.count(data_sx)))) ? sql_data_s("", ",", data_sx) : (sw_not_reverse_b ? "Z_CANCEL" : "' '")) + " FROM " + opt3_si + processContext.db_n.lock1_s + (context.equal_b(opt4_si, "") ? "" : sql_data_s(" WHERE ", " AND ", key_sx, "=", key_a)) + sql_s + ((('0' == context.get_c(opt1_si, 0) || sw_p_program_b) && sw_not_reverse_b) ? " " + context.ifs_s(context.equal_b(opt4_si, "") && context.equal_b(opt5_si, ""), "WHERE", "AND") + " Z_CANCEL=' '" : "") + processContext.db_n.lock2_s;
        // Returns 1 on SQL failure; returns 9 when a name or value can't be set; otherwise returns
        // 0 or the result of the final statement.
        if (0 != processContext.sql_n.sql_usr(sql_s, userName)) return (1);
        processContext.program_n.sql_record_cnt_ix[sql_y] = context.db_record_cnt;
        if ('0' == context.get_c(opt1_si, 0))
        {
            // Nothing to store: the select only ran to refresh the record count.
            if ((context.equal_b(context.trim_s(data_sx[0]), "")) && (1 == context.count(data_sx)))
                return (0);
            for (ii = 0; ii < context.count(data_sx); ii++)
            {
                if (!w_set_name_b(context.trim_s(data_sx[ii]))) return (9);
                // Column ii of the result goes to the ii-th data name; with no row, every name
                // gets "".
                if (0 != w_set_data(0 == context.db_record_cnt ? "" : (string)context.get_n(processContext.sql_n.sql_a, ii))) return (9);
            }
            return (0);
        }

        // A row counts as absent when none came back or its first value is not empty. With n,
        // absent rows end modes '1' and '3', and present rows end mode '2', all without a
        // statement. The else belongs to the inner if.
        if (sw_n_program_b)
            if (context.db_record_cnt == 0 || !context.equal_b((string)context.get_n(processContext.sql_n.sql_a, 0), ""))
            {
                if (context.equal_b(context.get_c(opt1_si, 0), '1', '3')) return (0);
            }
            else if ('2' == context.get_c(opt1_si, 0))
                return (0);

        // Unless p is set, more than one row is an error, and so is a live row in mode '2' without
        // e. Example: one live row with opt1 "2" sets err_s to over (data count) "1" and returns
        // 1.
        if (!sw_p_program_b && (1 < context.db_record_cnt || (0 < context.db_record_cnt && '2' == context.get_c(opt1_si, 0) && !sw_e_program_b && context.equal_b((string)context.get_n(processContext.sql_n.sql_a, 0), ""))))
        {
            context.err_s = "over (data count) \"" + context.db_record_cnt + "\"";
            return (1);
        }
        // Cancelling or updating an absent row fails without e. With e, mode '1' returns 0, and
        // mode '3' also returns 0 when p is set; otherwise mode '3' goes on to an insert.
        if ((context.db_record_cnt == 0 || !context.equal_b((string)context.get_n(processContext.sql_n.sql_a, 0), "")) && context.equal_b(context.get_c(opt1_si, 0), '1', '3'))
        {
            if (!sw_e_program_b)
            {
                context.err_s = "bad (data count is zero) \"0\"";
                return (1);
            }
            if ('1' == context.get_c(opt1_si, 0) || ('3' == context.get_c(opt1_si, 0) && sw_p_program_b && sw_e_program_b))
            {
                return (0);
            }
        }
        // Mode '1' marks the row cancelled through z_update_s("CANCEL"), or deletes it under
        // PROGRAM2.
        if ('1' == context.get_c(opt1_si, 0))
            if (sw_not_reverse_b)
                sql_s = "UPDATE " + opt3_si + " SET " + processContext.z_update_s("CANCEL", "", "") + sql_data_s(" WHERE ", " AND ", key_sx, "=", key_a) + opt5_add_s + " AND Z_CANCEL=' '";
            else
                sql_s = "DELETE FROM " + opt3_si + sql_data_s(" WHERE ", " AND ", key_sx, "=", key_a) + opt5_add_s;
        else if (context.db_record_cnt == 0 && ('2' == context.get_c(opt1_si, 0) || ('3' == context.get_c(opt1_si, 0) && sw_e_program_b)))
            sql_s = "INSERT INTO " + opt3_si + sql_insert_s(sw_not_reverse_b);
        else if ((sw_data_b || (0 < context.db_record_cnt && !context.equal_b((string)context.get_n(processContext.sql_n.sql_a, 0), ""))))
        {
            sql_s = "UPDATE " + opt3_si + " SET ";
            if (sw_not_reverse_b)
            {
                sql_s += processContext.z_update_s("ADD_CHANGE_PROGRAM", "", "");
                w_c = ",";
            }

            // When data columns are present, the trailing AND( a<>x OR b<>y ... OR Z_CANCEL<>' ')
            // limits the update to rows whose values differ or that are cancelled. The cancel test
            // is dropped under PROGRAM2.
            sql_s += (sw_data_b ? sql_data_s(w_c, ",", data_sx, "=", data_a) : "") + sql_data_s(" WHERE ", " AND ", key_sx, "=", key_a) + opt5_add_s + (('3' == context.get_c(opt1_si, 0) && sw_p_program_b && sw_not_reverse_b) ? " AND Z_CANCEL=' '" : "") + ((sw_data_b) ? sql_data_s(" AND(", " OR ", data_sx, "<>", data_a) + (sw_not_reverse_b ? " OR Z_CANCEL<>' '" : "") + ")" : "");
        }
        y = processContext.sql_n.sql_usr(sql_s, userName);
        // Only a successful run overwrites slot 3 with the affected-row count.
        if (0 == y) processContext.program_n.sql_record_cnt_ix[sql_y] = context.db_affected_cnt;
        return (y);
    }
    private bool prog_edit1_b(bool b_bi)
    {
        bool done;
        done = true;
        edit = 0;
        prog_edit_s_n.s = "";
        // Reads the program word up to "}" and then runs it through processContext.edit_b,
        // lowercasing it first when b_bi is true. edit_s is set even on failure.
        if (done = context.prog_word_b(prog_edit_org_s_n, "}"))
            done = processContext.edit_b(prog_edit_s_n, (b_bi) ? context.lower_s(prog_edit_org_s_n.s) : prog_edit_org_s_n.s);
        edit_s = prog_edit_s_n.s;
        return (done);
    }
    private bool prog_edit2_b()
    {
        bool done;
        done = true;
        edit = 0;
        prog_edit_s_n.s = "";
        // Unlike prog_edit1_b, this requires "{" at the current program position and reports a
        // missing brace in err_s.
        if (!(done = context.prog_left_b("{")))
            context.err_s = "not found \"{\" or bad command \"" + cmd_s_n.s + "\"";
        else if (done = context.prog_word_b(prog_edit_org_s_n, "}"))
            done = processContext.edit_b(prog_edit_s_n, prog_edit_org_s_n.s);
        edit_s = prog_edit_s_n.s;
        return (done);
    }
    private string[] split_data_sx(ArrayList data_ai, string s_si)
    {
        int y;
        string[] s_sx;
        // Newlines are removed before splitting on commas, so names may span lines. Each name is
        // trimmed and must exist in processContext.program_n.
        s_sx = context.split_sx(context.replace_s(s_si, context.new_line_s(), ""), ',');
        context.clear_v(data_ai);
        for (y = 0; y < context.count(s_sx); y++)
        {
            if (!processContext.program_n.find_name_b(context.trim_s(s_sx[y])))
            {
                context.err_s = "not found (name) \"" + context.trim_s(s_sx[y]) + "\"";
                split_data_b = false;
                // On an unknown name, data_ai keeps only the values found so far, so callers must
                // check split_data_b rather than the returned array.
                return (s_sx);
            }
            // Stores the text processContext.sql_data_s gives for the variable, parallel to s_sx
            // by index.
            context.add_v(data_ai, processContext.sql_data_s(processContext.program_n.find_name_data_n, ""));
        }
        split_data_b=true;
        return (s_sx);
    }
    private string sql_data_s(string sep1_si,string sep2_si,string[] name_sxi,string pat_si,ArrayList data_ai)
    {
        int y;
        string s_s = "";
        for (y = 0; y < context.count(name_sxi); y++)
            s_s += context.ifs_s(y == 0, sep1_si, sep2_si) + context.dot_string_s(name_sxi[y]) + pat_si + context.get_n(data_ai, y);
        return (s_s);
    }
    private string sql_data_s(string sep1_si, string sep2_si, string[] name_sxi)
    {
        int y;
        string s_s = "";
        for (y = 0; y < context.count(name_sxi); y++)
            s_s += context.ifs_s(y == 0, sep1_si, sep2_si) + context.dot_string_s(name_sxi[y]);
        return (s_s);
    }

    public bool edit_left_b(string s_si)
    {
        return (edit_equal_left_b(s_si,edit_s));
    }
    private bool edit_word_b(CsvFieldBuffer s_ni, string s_si)
    {
        CsvFieldBuffer e_n = new CsvFieldBuffer();
        CsvFieldBuffer s_c_n = new CsvFieldBuffer();
        e_n.i = edit;
        // Scans edit_s with a "}" appended, starting at edit. edit takes the position word_b
        // leaves in e_n, and edit_c takes the separator it reports.
        bool done=context.word_b(s_ni, e_n, s_c_n, edit_s + "}", s_si, 1);
        edit = e_n.i;
        edit_c = s_c_n.c;
        return (done);
    }
    private bool get_data_b(CsvFieldBuffer s_ni, CsvFieldBuffer c_ni, string s_si)
    {
        bool done;
        done = processContext.program_n.get_data_b(s_ni, c_ni, s_si);
        return (done);
    }
    private bool w_set_name_b(string s_si)
    {
        // Resolution order: _COUNTER, known program names, a W prefix, then # % ! @ for names
        // longer than one character. Anything else, including "", sets the not-found error.
        w_name_top_s = "";
        if (!context.equal_b(s_si, ""))
        {
            if (context.equal_b(s_si, "_COUNTER"))
            {
              sw_counter_b = true;
              // _COUNTER always maps to entry 0 of context.common_a.
              w_data_n = (ii_data_l)context.get_n(context.common_a, 0);
              w_kind_s = "WORK";
              return (true);
            }
            if (processContext.program_n.find_name_b(s_si))
            {
                w_data_n = processContext.program_n.find_name_data_n;
                w_kind_s = processContext.program_n.find_name_kind_s;
                return (true);
            }

            // A name starting with W or w always creates a new work variable appended to work_a.
            // Its second character sets the type: digits set length2 with type "-", E or F becomes
            // the type, and C leaves the type unchanged.
            if ('W' == context.to_upper_c(context.get_c(s_si, 0))) {   /// WORK
              context.add_v(processContext.program_n.work_a, new ii_data_l(s_si, context));
              w_data_n = (ii_data_l)context.get_n(processContext.program_n.work_a, context.count(processContext.program_n.work_a) - 1);
              if (1 < context.length(s_si))
              if ('0' <= context.get_c(s_si, 1) && '9' >= context.get_c(s_si, 1)) {   /// W10-W20
                int y = 2;
                while (context.length(s_si) > y && '0' <= context.get_c(s_si, y) && '9' >= context.get_c(s_si, y)) y++;
                // Example: "W12X" stops y at 3, so substring_s(s, 1, 2) gives "12" and length2 =
                // 12.
                w_data_n.length2 = context.to_int(context.substring_s(s_si, 1, y - 1));
                w_data_n.type1_s = "-";
              } else if (context.equal_b(context.get_c(s_si, 1), 'E', 'F')) {  /// WE WF
                w_data_n.type1_s = "" + context.get_c(s_si, 1);
              } else if (!('C' == context.get_c(s_si, 1))) {/// WCW CW C
                w_data_n.type1_s = "!";
              }
              w_kind_s="WORK";
              return (true);
            } 
            if (1 < context.length(s_si)) {
              if (context.starts_with_b(s_si, "#")) {    /// COMMON
                // Common names are refused when program_c is 'T' and sw_cgi is 0.
                if ('T' == processContext.program_c)
                  if (0 == context.sw_cgi) {
                    context.err_s = "not use (data name time-job #..) \"" + s_si + "\"";
                    return (false);
                  }
                w_data_n = processContext.common_set_data_n(s_si, "");
                w_kind_s="COMMON";
                w_name_top_s="#";
                return (true);
              }
              if (context.starts_with_b(s_si, "%")) {    /// SW
                processContext.get_name_add_b(context.sw_a, context.substring_s(s_si, 1));
                w_data_n = processContext.get_name_data_n;
                w_kind_s="SW";
                w_name_top_s="%";
                return (true);
              }
              if (context.starts_with_b(s_si, "!")) {    /// STOP
                if ('T' == processContext.program_c) {
                  context.err_s = "not use (data name time-job !..)  \"" + s_si + "\"";
                  return (false);
                }
                if (context.starts_with_b(processContext.program_n.now_kind_s, "STOP")) {
                  context.err_s = "not use (data name STOP.. !..) \"" + s_si + "\"";
                  return (false);
                }
                // Every "!" name shares entry 1 of context.common_a and renames it, so it holds
                // the last "!" name set. It is refused when program_c is 'T' or now_kind_s starts
                // with STOP.
                w_data_n = (ii_data_l)context.get_n(context.common_a, 1);
                w_data_n.name_s=s_si;
                w_kind_s="KEEP";
                return (true);
              }
              if (context.starts_with_b(s_si, "@")) {
                context.err_s = "not set (data name @..) \"" + s_si + "\"";
                return (false);
              }
            }


          }
            context.err_s = "not found (data name) \"" + s_si + "\"";
        return (false);
    }//w_set_name_b
    //O___TIME_CGI
    public int section(int prog_i)
    {
      // Runs the current entry of program_n.now_a at now_cnt, passing "?" as the first argument.
      return section("?", (ii_data_l)context.get_n(processContext.program_n.now_a, processContext.program_n.now_cnt), prog_i);
    }
    private string shift_comma_s(string s_si, int cnt_ii)
    {
    int x, y;
    x = -1;
    y = context.length(s_si)-1;
    while (0 < cnt_ii--)
      if (-1 == (x = context.index(s_si, ',', x + 1))) return ("");
    x++;
    while (x < context.length(s_si)) {
      if (!context.equal_b(context.get_c(s_si, x), ' ', '\n', '\r'))break;
      x++;
    }
    while (0 < y) {
      if (!context.equal_b(context.get_c(s_si, y), ' ', '\n', '\r')) break;
      y--;
    }
    return (context.substring_s(s_si, x, y - x + 1));
    }
    private void opt1_sx_v()
    {
        int y;
        // Each comma-separated piece of opt1_s is passed through context.replace_rn_s with a space
        // and then trimmed.
        opt1_sx = context.split_sx(opt1_s, ',');
        for (y = 0; y < context.count(opt1_sx); y++)
            opt1_sx[y] = context.trim_s(context.replace_rn_s(opt1_sx[y], ' '));
    }
}
