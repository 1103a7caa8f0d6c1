/*
 * Carries out the section commands that compute, read, write, output, replace, insert and chart or
 * print, and all of them parse their arguments the same way. edit_word_b takes the next word up to
 * one of the given delimiters and leaves that delimiter in edit_c. get_data_b resolves a word into
 * a value in its first argument, and w_set_name_b followed by w_set_data stores a value into the
 * selected w_data_n. compute and read assign named data, output collects values into the shared
 * sql0_a buffer, write sends them to a file, and replace and insert build SQL text shaped by
 * z_n.db_c and run it with sql_usr under usr_s. Most return 0 on success and a non-zero code
 * otherwise, while ichart_iprint_v reports through rc and sw.
 */
using System;
using System.Collections;

public partial class ii_section_l // section
{
    /// <summary>
    /// Evaluates an assignment chain strictly left to right, with no operator precedence. It
    /// returns 0 when '}' ends it, 9 when a word, name or operand cannot be parsed, and 5 when a
    /// value cannot be converted, an exact operation throws or the result cannot be stored. The
    /// first word, ended by one of + - * = / %, selects the target in w_data_n, and the delimiter
    /// left in edit_c decides how the first operand is obtained.
    /// </summary>
    private int compute(int compute_cut_ii) //   1:cut       0: round      -1: none
    {
        ii_zz_l s1 = new ii_zz_l();
        ii_zz_l w1 = new ii_zz_l();
        ii_zz_l w2 = new ii_zz_l();
        double dm1 = 0;
        double dm2 = 0;
        decimal ddlm1 = z_n.decimal_d(0);
        decimal ddlm2 = z_n.decimal_d(0);
        char c;
        char c2 = ' ';
 
        if(edit_word_b(s1,"+-*=/%") == false)
        {
            return 9;
        }
        if(w_set_name_b(s1.s) == false)
        {
            return 9;
        }
        while(true)
        {
            // The target's type picks the arithmetic: '+' or '-' types use decimal with length2 as
            // the number of decimals kept, 'F' uses double, and any other type is parsed as a '+'
            // decimal with no rounding or cutting. compute_cut_ii set to -1 here stays -1 for
            // every later link of the chain.
            int length1_i = 0;
            if(z_n.equal_b(w_data_n.type1_s,"+","-"))
            {
                c2 = z_n.get_c(w_data_n.type1_s,0);
                length1_i = w_data_n.length2;
            }
            else
            {
                length1_i = 0;
                compute_cut_ii = -1;
                if(z_n.equal_b(w_data_n.type1_s,"F"))
                {
                    c2 = z_n.get_c(w_data_n.type1_s,0);
                }
                else
                {
                    c2 = '+';
                }
            }
            // '=' after the target means a fresh first operand follows, ended by the operator.
            // Otherwise the target's own current value is the first operand, so the chain carries
            // on from what was last stored.
            if(edit_c == '=')
            {
                if(edit_word_b(s1,"+*-/%") == false)
                {
                    return 9;
                }
                if(get_data_b(s1,w2,s1.s) == false)
                {
                    return 9;
                }
            }
            else
            {
                s1.s = w_data_n.data_s;
                if(edit_left_b("=") == false)
                {
                    return 9;
                }
            }
            // edit_c now holds the operator that ended the first operand; it is saved because
            // reading the second operand overwrites edit_c with ',' or '}'.
            c = edit_c;
            if(c2 == 'F')
            {
                dm1 = z_n.to_double_o(s1.s,1,0);
            }
            else
            {
                // The first operand is parsed with the target's sign type c2, while the second
                // operand below is always parsed with '-'.
                ddlm1 = z_n.to_decimal_d(s1.s,c2,z_n.decimal_d(0),1);
            }
            // z_n.return_b reports whether the conversion just made succeeded; a failed parse ends
            // the command with 5 before anything is stored.
            if(z_n.return_b == false)
            {
                return 5;
            }
            if(edit_word_b(s1,",}") == false)
            {
                return 9;
            }
            if(get_data_b(s1,w2,s1.s) == false)
            {
                return 9;
            }
            if(c2 == 'F')
            {
                dm2 = z_n.to_double_o(s1.s,1,0);
                if(z_n.return_b == false)
                {
                    return 5;
                }
                // Double arithmetic throws nothing here: dividing by zero gives infinity or NaN,
                // which is then stored as text. An operator outside the five leaves dm1 unchanged.
                if(c == '+')
                {
                    dm1 = dm1 + dm2;
                }
                else if(c == '-')
                {
                    dm1 = dm1 - dm2;
                }
                else if(c == '*')
                {
                    dm1 = dm1 * dm2;
                }
                else if(c == '/')
                {
                    dm1 = dm1 / dm2;
                }
                else if(c == '%')
                {
                    dm1 = dm1 % dm2;
                }
                w1.s = z_n.to_string_s(dm1);
            }
            else
            {
                ddlm2 = z_n.to_decimal_d(s1.s,'-',z_n.decimal_d(0),1);
                if(z_n.return_b == false)
                {
                    return 5;
                }
  
                // Decimal division or remainder by zero, and results outside the decimal range,
                // throw. The message is kept in err_s and the command returns 5 without storing
                // anything.
                try 
                {
                    if(c == '+')
                    {
                        ddlm1 = ddlm1 + ddlm2;
                    }
                    else if(c == '-')
                    {
                        ddlm1 = ddlm1 - ddlm2;
                    }
                    else if(c == '*')
                    {
                        ddlm1 = ddlm1 * ddlm2;
                    }
                    else if(c == '/')
                    {
                        ddlm1 = ddlm1 / ddlm2;
                    }
                    else if(c == '%')
                    {
                        ddlm1 = ddlm1 % ddlm2;
                    }
                }
                catch (System.Exception e)
                {
                    z_n.err_s = z_n.message_s(e);
                    return 5;
                }
                // decimal.Round uses banker's rounding by default, so with length2 = 2 the value
                // 2.345 becomes 2.34 and 2.355 becomes 2.36.
                if(compute_cut_ii == 0) // round
                {
                    ddlm1 = decimal.Round(ddlm1,length1_i);
                }
                w1.s = z_n.to_string_s(ddlm1);
                // Cutting truncates the text instead. "12.3456" with length2 = 2 finds '.' at
                // index 2 and keeps 2 + 2 + 1 = 5 characters, giving "12.34"; with length2 = 0
                // only "12" remains. Text without a dot is kept whole.
                if(compute_cut_ii == 1) // cut
                {
                    int index1_i = 0;
                    if((index1_i = z_n.index(w1.s,'.')) != -1) // int ?
                    {
                        if(0 < length1_i)
                        {
                            index1_i = index1_i + length1_i + 1;
                        }
                        w1.s = z_n.substring_s(w1.s,0,index1_i);
                    }
                }
            }
            if(w_set_data(w1.s) != 0)
            {
                return 5;
            }
            // A '}' after the second operand ends the whole command successfully.
            if(edit_c == '}')
            {
                return 0;
            }
            // Otherwise the next word starts another link. An empty word keeps the current target,
            // so the next operator applies to the value just stored, and a non-empty word switches
            // the target. Running out of words breaks to the final return 9.
            if(edit_word_b(s1,"+*-/%=") == false)
            {
                break;
            }
            if(z_n.equal_b(s1.s,"") == false)
            {
                if(w_set_name_b(s1.s) == false)
                {
                    return 9;
                }
            }
        }
        return 9;
    }

    /// <summary>
    /// Reads one record and assigns its columns with no leading names skipped.
    /// </summary>
    private int read(ii_read_l read_n) // #READ{file}
    {
        return(read(read_n,0));
    }

    /// <summary>
    /// Reads one record through read_n.read(): a result of 1 is passed back as it is, and any other
    /// non-zero result becomes 5. csv_in_v splits read_data_s into col_x, and the columns are then
    /// assigned in order to the names listed up to '}'.
    /// </summary>
    private int read(ii_read_l read_n,int skip_i) // #READ{file}
    {
        ii_zz_l s1 = new ii_zz_l();
        int rc_i;
        int count_i = 0;
        ArrayList col_x = new ArrayList();

        if((rc_i = read_n.read()) != 0)
        {
            if(rc_i == 1)
            {
                return 1;
            }
            return 5;
        }
        z_n.csv_in_v(col_x,read_n.read_data_s,read_n.read_file_s);
        while(true)
        {
            if(edit_word_b(w_s_n,",}") == false)
            {
                return 9;
            }
            // The first skip_i names are consumed without taking a column. With skip_i = 1 and
            // names A,B,C, column 0 goes to B and column 1 goes to C.
            if(0 < skip_i)
            {
                if(edit_c == '}')
                {
                    break;
                }
                --skip_i;
                continue;
            }
            // An empty name still uses up a column because count_i advances below. Names beyond
            // the last column are given an empty string.
            if(z_n.equal_b(w_s_n.s,"") == false)
            {
                if(w_set_name_b(w_s_n.s) == false)
                {
                    return 9;
                }
                if(count_i < z_n.count(col_x))
                {
                    s1.s = (string)z_n.get_n(col_x,count_i);
                }
                else
                {
                    s1.s = "";
                }
                if(w_set_data(s1.s) != 0)
                {
                    return 5;
                }
            }
            if(edit_c == '}')
            {
                break;
            }
            count_i = count_i + 1;
        }
        return 0;
    }

    /// <summary>
    /// Brings output table opt1_si into line with input table opt2_si on the key columns in
    /// opt3_si, running up to three statements through sql_usr: cancel, update changed rows, then
    /// insert new keys. opt4_si lists the compared and copied columns, opt5_si filters output rows
    /// and opt6_si filters input rows, each wrapped as AND (...). It returns 1 when a required name
    /// is empty, the first non-zero sql_usr result, or 0.
    /// </summary>
    private int replace(string opt1_si,string opt2_si,string opt3_si,string opt4_si,string opt5_si,string opt6_si) // #REPLACE{表名,表名2,keyn1,change,wherecancel,where} ,区切り
    {
        string[] ka_sx;
        string[] c_sx;
        string drs_s;
        string swhere1_s = "";
        string swhere2_s = "";
        ii_zz_l ws_s = new ii_zz_l();
        int rc_i = 0;

        // o_o_s prefixes output-table columns. It is "O." for the alias on most databases, the
        // table name itself when db_c is 'P', and for 'F' the part after the last dot of the name.
        // "*O*." in opt5_si is rewritten to this prefix, so a filter can be written once for every
        // database.
        z_mt_n.program_n.o_o_s = (z_n.db_c != 'P' ? "O" : opt1_si) + ".";
        if(z_n.db_c == 'F')
        {
            work_sx = z_n.split_sx(opt1_si,'.');
            z_mt_n.program_n.o_o_s = work_sx[z_n.count(work_sx) - 1] + ".";
        }
        opt5_si = z_n.replace_s(opt5_si,"*O*.",z_mt_n.program_n.o_o_s);
        if(z_n.equal_b(opt1_si,"") == true)
        {
            z_n.err_s = "output table name is null";
            return 1;      
        }
        if(z_n.equal_b(opt2_si,"") == true)
        {
            z_n.err_s = "input table name is null";
            return 1;      
        }
        if(z_n.equal_b(opt3_si,"") == true)
        {
            z_n.err_s = "keys name is null";
            return 1;      
        }
        // Keys and change columns are split on commas; ka_sx[0] is the column selected inside
        // every EXISTS subquery.
        ka_sx = z_n.split_sx(opt3_si,',');
        c_sx = z_n.split_sx(opt4_si,',');
        if(z_n.equal_b(opt5_si,"") == false)
        {
            swhere1_s = " AND (" + opt5_si + ")";
        }
        if(z_n.equal_b(opt6_si,"") == false)
        {
            swhere2_s = " AND (" + opt6_si + ")";
        }
        // The cancel step runs for every command except the PART2, PART_CHANGE and PART_ADD
        // variants. It applies the z_update_s("CANCEL") columns to live output rows whose keys do
        // exist in the input, or do not exist there for REPLACE_ALL and REPLACE_ALL2.
        if(z_n.equal_b(cmd2_s,"REPLACE_PART2","REPLACE_PART_CHANGE","REPLACE_PART_CHANGE2",
                              "REPLACE_PART_ADD","REPLACE_PART_ADD2") == false)
        {
            // db_c 'M' names the table only after FROM with alias O, 'P' and 'F' use the bare
            // table name, and the others put both the table and alias O after UPDATE.
            drs_s =
                "UPDATE " + (z_n.db_c != 'M' ? opt1_si + " " : "") + (z_n.equal_b(z_n.db_c,'P','F') == false ? "O " : "") + " SET " + 
                    z_mt_n.z_update_s("CANCEL","","") + (z_n.db_c != 'M' ? "" : " FROM " + opt1_si + " O") +
                    " WHERE" + (z_n.equal_b(cmd2_s,"REPLACE_ALL","REPLACE_ALL2") == false ? "" : " NOT") + " EXISTS(SELECT " + z_n.dot_string_s(ka_sx[0]) + 
                    " FROM " + opt2_si + " I";
            ws_s.s = " WHERE ";
            for(int i = 0;i < z_n.count(ka_sx);++i)
            {
                string s = ka_sx[i];
                drs_s = drs_s + ws_s.s + z_mt_n.program_n.o_o_s + z_n.dot_string_s(s) 
                    + "=I." + z_n.dot_string_s(s);
                ws_s.s = " AND ";
            }
            // REPLACE_PART and REPLACE_PART_CANCEL match only cancelled input rows and REPLACE_ALL
            // only live ones; the other commands match input rows whatever their Z_CANCEL.
            if(z_n.equal_b(cmd2_s,"REPLACE_PART","REPLACE_PART_CANCEL")) // cancelflag <> ' '
            {
                drs_s = drs_s + " AND I.Z_CANCEL<>' '";
            }
            else if(z_n.equal_b(cmd2_s,"REPLACE_ALL")) // cancelflag = ' '
            {
                drs_s = drs_s + " AND I.Z_CANCEL=' '";
            }
            drs_s = drs_s + swhere2_s + ")AND " + z_mt_n.program_n.o_o_s + "Z_CANCEL=' '" + swhere1_s;
            if((rc_i = z_mt_n.sql_n.sql_usr(drs_s,usr_s)) != 0)
            {
                return rc_i;
            }
            // REPLACE_PART_CANCEL stops after the cancel step.
            if(z_n.equal_b(cmd2_s,"REPLACE_PART_CANCEL")) // cancelflag = 'X'
            {
                return rc_i;
            }
        }
            // rws_s joins output to input on all keys and becomes the tail of the update's
            // condition. rws2_s keeps that join plus the input filter only, for the per-column
            // subqueries.
            string rws_s = "";
            string rws2_s = "";
            ws_s.s = " FROM " +  (z_n.db_c == 'M' ? opt1_si + " O," : "") + opt2_si + " I WHERE ";
            for(int i = 0;i < z_n.count(ka_sx);++i)
            {
                string s = ka_sx[i];
                rws_s = rws_s + ws_s.s + z_mt_n.program_n.o_o_s + z_n.dot_string_s(s) 
                    + "=I." + z_n.dot_string_s(s);
                ws_s.s = " AND ";
            }
            rws2_s = rws_s + swhere2_s;
        // With change columns, an output row qualifies when any listed column differs or when the
        // output row is cancelled. NULL against non-NULL counts as a difference in either
        // direction. Without change columns only cancelled output rows qualify.
        if(z_n.equal_b(z_n.trim_s(opt4_si),"") == false)
        {
            ws_s.s = " AND(";
            for(int i = 0;i < z_n.count(c_sx);++i)
            {
                string s = c_sx[i];
                rws_s = rws_s + ws_s.s + z_mt_n.program_n.o_o_s + z_n.dot_string_s(s) + "<>I." + z_n.dot_string_s(s) +
                    " OR " + z_mt_n.program_n.o_o_s + z_n.dot_string_s(s) + " IS NULL AND I." + z_n.dot_string_s(s) + " IS NOT NULL OR " +
                    z_mt_n.program_n.o_o_s + z_n.dot_string_s(s) + " IS NOT NULL AND I." + z_n.dot_string_s(s) + " IS NULL";
                ws_s.s = " OR ";
            }
            rws_s = rws_s + " OR " + z_mt_n.program_n.o_o_s + "Z_CANCEL<>' ')";
        }
        else
        {
            rws_s = rws_s + " AND " + z_mt_n.program_n.o_o_s + "Z_CANCEL<>' '";
        }
        // Commands whose name ends in 2 also take cancelled input rows; the others need I.Z_CANCEL
        // = ' '.
        if(z_n.ends_with_b(cmd2_s,"2") == false)
        {
            rws_s = rws_s + " AND I.Z_CANCEL=' '";
        }
        // For db_c other than M, P, L and F, the EXISTS( opened further down is closed here,
        // before the output filter, so opt5_si applies to the updated rows. L and F close it only
        // after the whole condition. M and P join inside the UPDATE and need no parenthesis.
        rws_s = rws_s + swhere2_s + (z_n.equal_b(z_n.db_c,'M','P','L','F') == false ? ")" : "") + swhere1_s;
            // PART_CHANGE variants overwrite only live output rows and PART_ADD variants only
            // revive cancelled ones; the other commands take both.
            if(z_n.equal_b(cmd2_s,"REPLACE_PART_CHANGE","REPLACE_PART_CHANGE2")) // cancelflag ' '
            {
                rws_s = rws_s + " AND " + z_mt_n.program_n.o_o_s + "Z_CANCEL=' '";
            }
            else if(z_n.equal_b(cmd2_s,"REPLACE_PART_ADD","REPLACE_PART_ADD2"))
            {
                rws_s = rws_s + " AND " + z_mt_n.program_n.o_o_s + "Z_CANCEL<>' '";
            }
            drs_s = "UPDATE " +  (z_n.db_c != 'M' ? opt1_si : "") + (z_n.equal_b(z_n.db_c,'P','F') == false ? " O" : "") + " SET ";
            if(z_n.equal_b(z_n.db_c,'M','P'))
            {
                drs_s = drs_s + z_mt_n.z_update_s("ADD_CHANGE",z_mt_n.program_n.o_o_s,"");
                if(z_n.equal_b(z_n.trim_s(opt4_si),"") == false)
                {
                    for(int i = 0;i < z_n.count(c_sx);++i)
                    {
                        string s = c_sx[i];
                        drs_s = drs_s + "," + z_n.dot_string_s(s) + "=I." + z_n.dot_string_s(s);
                    }
                }
            }
            else
            {
                if(z_n.equal_b(z_n.db_c,'O','I'))
                {
                    drs_s = drs_s + "(" + z_mt_n.z_update_s("ADD_CHANGE1",z_mt_n.program_n.o_o_s,"");
                    if(z_n.equal_b(z_n.trim_s(opt4_si),"") == false)
                    {
                        for(int i = 0;i < z_n.count(c_sx);++i)
                        {
                            string s = c_sx[i];
                            drs_s = drs_s + "," + z_n.dot_string_s(s);
                        }
                    }
                    drs_s = drs_s + ")=(SELECT " + z_mt_n.z_update_s("ADD_CHANGE2",z_mt_n.program_n.o_o_s,"");
                    if(z_n.equal_b(z_n.trim_s(opt4_si),"") == false)
                    {
                        for(int i = 0;i < z_n.count(c_sx);++i)
                        {
                            string s = c_sx[i];
                            drs_s = drs_s + ",I." + z_n.dot_string_s(s);
                        }
                    }
                    ws_s.s = " FROM " + opt2_si + " I WHERE ";
                    for(int i = 0;i < z_n.count(ka_sx);++i)
                    {
                        string s = ka_sx[i];
                        drs_s = drs_s + ws_s.s + z_mt_n.program_n.o_o_s + z_n.dot_string_s(s) 
                            + "=I." + z_n.dot_string_s(s);
                        ws_s.s = " AND ";
                    }
                    drs_s = drs_s + swhere2_s + ")";
                }
                else
                {
                    drs_s = drs_s + z_mt_n.z_update_s("ADD_CHANGE",z_mt_n.program_n.o_o_s,"");
                    if(z_n.equal_b(z_n.trim_s(opt4_si),"") == false)
                    {
                        for(int i = 0;i < z_n.count(c_sx);++i)
                        {
                            string s = c_sx[i];
                            drs_s = drs_s + "," + z_n.dot_string_s(s) + "=(SELECT I." + z_n.dot_string_s(s) + rws2_s + ")";
                        }
                    }
                }
                drs_s = drs_s + " WHERE EXISTS(SELECT 'X' ";
            }
            drs_s = drs_s + rws_s;
            if(z_n.equal_b(z_n.db_c,'L','F') == true)
            {
                drs_s = drs_s + ")";
            }
            if((rc_i = z_mt_n.sql_n.sql_usr(drs_s,usr_s)) != 0)
            {
                return rc_i;
            }
            // The change-only commands end here; the others go on to insert input rows whose keys
            // are absent from the output.
            if(z_n.equal_b(cmd2_s,"REPLACE_PART_CHANGE","REPLACE_PART_CHANGE2","REPLACE_PART_CANCEL")) // cancelflag = ' '
            {
                return rc_i;
            }
            // The column list is z_insert_name_s, then keys, then change columns, and the SELECT
            // list follows the same order with z_insert_value_s first, so the two lists line up by
            // position.
            drs_s = "INSERT INTO " + opt1_si + "(" + z_mt_n.z_insert_name_s();
            for(int i = 0;i < z_n.count(ka_sx);++i)
            {
                drs_s = drs_s + "," + z_n.dot_string_s(ka_sx[i]);
            }
            if(z_n.equal_b(opt4_si,"") == false)
            {
                for(int i = 0;i < z_n.count(c_sx);++i)
                {
                    drs_s = drs_s + "," + z_n.dot_string_s(c_sx[i]);
                }
            }
            drs_s = drs_s + ")SELECT " + z_mt_n.z_insert_value_s();
            for(int i = 0;i < z_n.count(ka_sx);++i)
            {
                drs_s = drs_s + "," + z_n.dot_string_s(ka_sx[i]);
            }
            if(z_n.equal_b(opt4_si,"") == false)
            {
                for(int i = 0;i < z_n.count(c_sx);++i)
                {
                    drs_s = drs_s + "," + z_n.dot_string_s(c_sx[i]);
                }
            }
        drs_s = drs_s + " FROM " + opt2_si + " I WHERE NOT EXISTS(SELECT " + z_n.dot_string_s(ka_sx[0]) + " FROM " + opt1_si;
            ws_s.s = (z_n.equal_b(z_n.db_c,'P','F') == false ? " O" : "") + " WHERE ";
            for(int i = 0;i < z_n.count(ka_sx);++i)
            {
                string s = ka_sx[i];
                drs_s = drs_s + ws_s.s + z_mt_n.program_n.o_o_s + z_n.dot_string_s(s) 
                    + "=I." + z_n.dot_string_s(s);
                ws_s.s = " AND ";
            }
        drs_s = drs_s + ")";
        // As in the update, only commands ending in 2 copy cancelled input rows.
        if(z_n.ends_with_b(cmd2_s,"2") == false)
        {
            drs_s = drs_s + "AND I.Z_CANCEL=' '";
        }
        drs_s = drs_s + swhere2_s;
            if((rc_i = z_mt_n.sql_n.sql_usr(drs_s,usr_s)) != 0)
            {
                return rc_i;
            }
        return rc_i;
    }

    /// <summary>
    /// Stores s_si into the selected w_data_n and returns set_i's result, or 1 when a KEEP value
    /// cannot be saved. The trace line is written whether or not the store succeeded.
    /// </summary>
    private int w_set_data(string s_si)
    {
        int rc_i = 0;

        rc_i = w_data_n.set_i(s_si,z_n);
        // A kept value (!NAME) is written to _KEEP_TABLE, where the next job on this computer reads it.
        if (0 == rc_i && z_n.equal_b(w_kind_s, "KEEP") && !z_mt_n.program_n.set_keep_b(z_n.substring_s(w_data_n.name_s, 1), w_data_n.data_s)) rc_i = 1;
        z_mt_n.trace_v(0,":" + w_name_top_s + w_data_n.name_s + "=\"" + w_data_n.data_s + "\"");

        return rc_i;
    }

    /// <summary>
    /// Empties the output buffer shared through z_mt_n.program_n, meaning sql0_a and both counters;
    /// always returns 0.
    /// </summary>
    private int output_clear_v()
    {
        z_mt_n.program_n.output_record_cnt = 0;
        z_mt_n.program_n.output_column_cnt = 0;
        z_n.clear_v(z_mt_n.program_n.sql0_a);
        return 0;
    }

    /// <summary>
    /// Appends one record: each listed name or value up to '}' is resolved by get_data_b and added
    /// to sql0_a. Records lie flat one after another, and output_column_cnt is reset on every call,
    /// so it holds the width of the last record. Two calls with three values each leave six
    /// entries, output_record_cnt 2 and output_column_cnt 3.
    /// </summary>
    private int output()
    {
        ii_zz_l s1 = new ii_zz_l();
        ii_zz_l data_s = new ii_zz_l();
        ii_zz_l data2_s = new ii_zz_l();

        z_mt_n.program_n.output_column_cnt = 0;
        while(true)
        {
            if(edit_word_b(s1,",}") == false)
            {
                return 9;
            }
            if(get_data_b(data_s,data2_s,s1.s) == false)
            {
                return 9;
            }
            z_n.add_v(z_mt_n.program_n.sql0_a,data_s.s);
            ++z_mt_n.program_n.output_column_cnt;
            if(edit_c == '}')
            {
                break;
            }
        }
        ++z_mt_n.program_n.output_record_cnt;
        return 0;
    }

    /// <summary>
    /// Writes one line with no leading names skipped.
    /// </summary>
    private int write(ii_write_l write_ni) // #WRITE{file}
    {
        return(write(write_ni,0));
    }

    /// <summary>
    /// Builds one output line from the resolved values and hands it to write_ni.write_b, returning
    /// 5 when that fails and 9 on a parse error. csv_out_s formats each value for write_file_s and
    /// leaves in w2_s the separator placed before the next field, so the first field has none. The
    /// first skip_i names are not written.
    /// </summary>
    private int write(ii_write_l write_ni,int skip_i) // #WRITE{file}
    {
        ii_zz_l s1 = new ii_zz_l();
        ii_zz_l data_s = new ii_zz_l();
        ii_zz_l ws_s = new ii_zz_l();
        ii_zz_l out_s = new ii_zz_l();
        ii_zz_l w1_s = new ii_zz_l();
        ii_zz_l w2_s = new ii_zz_l();

        while(true)
        {
            if(edit_word_b(s1,",}") == false)
            {
                return 9;
            }
            if(0 < skip_i)
            {
                if(edit_c == '}')
                {
                    break;
                }
                --skip_i;
                continue;
            }
            if(get_data_b(data_s,w1_s,s1.s) == false)
            {
                return 9;
            }
            out_s.s = out_s.s + ws_s.s + z_n.csv_out_s(w2_s,data_s.s,write_ni.write_file_s);
            ws_s.s = w2_s.s;
            if(edit_c == '}')
            {
                break;
            }
        }
        if(write_ni.write_b(out_s.s) == false)
        {
            return 5;
        }
        return 0;
    }

    /// <summary>
    /// Appends the resolved values of the listed names to s_ni with no separator between them,
    /// keeping whatever s_ni already held. An empty name or any parse failure returns false.
    /// </summary>
    private bool edit_opt_b(ii_zz_l s_ni) // opt 
    {
        ii_zz_l s1 = new ii_zz_l();
        ii_zz_l data_s = new ii_zz_l();
        ii_zz_l data2_s = new ii_zz_l();

        while(true)
        {
            if(edit_word_b(s1,",}") == false)
            {
                return false;
            }
            if(z_n.equal_b(s1.s,"") == true)
            {
                z_n.err_s = "data name is null";
                return false;
            };
            if(get_data_b(data_s,data2_s,s1.s) == false)
            {
                return false;
            }
            s_ni.s = s_ni.s + data_s.s;
            if(edit_c == '}')
            {
                break;
            }
        }
        return true;
    }

    /// <summary>
    /// Records that a table was found: err_s names the table and db_error_s is set to db_n.found_s.
    /// </summary>
    private void table_found_v(string s_si) // org
    {
       z_n.err_s = "table (" + s_si + ") found";
        z_n.db_error_s = z_mt_n.db_n.found_s;
    }

    #region insert
    /// <summary>
    /// Inserts one row into table_si built from named data. The columns are z_insert_name_s plus
    /// the comma-separated names, and the values are z_insert_value_s plus each name's data
    /// formatted by sql_data_s. Names are trimmed only for the lookup, and the first unknown name
    /// returns 9 before any SQL runs; otherwise sql_usr's result is returned.
    /// </summary>
    public int insert(string table_si,string datas_si) // #INSERT{ default_data_name,data_name}
    {
        string[] datas_sx;
        string drs_s = "";

        drs_s = "INSERT INTO " + table_si + "(" + z_mt_n.z_insert_name_s();
        datas_sx = z_n.split_sx(datas_si,',');
        for(int i = 0;i < z_n.count(datas_sx);++i)
        {
            drs_s = drs_s + "," + z_n.dot_string_s(datas_sx[i]);
        }
        drs_s = drs_s + ")VALUES(" + z_mt_n.z_insert_value_s();
        for(int i = 0;i < z_n.count(datas_sx);++i)
        {
            if(z_mt_n.program_n.find_name_b(z_n.trim_s(datas_sx[i])) == false)
            {
                z_n.err_s = "data name (" + z_n.trim_s(datas_sx[i]) + ") not found";
                return 9;
            }
            drs_s = drs_s + "," + z_mt_n.sql_data_s(z_mt_n.program_n.find_name_data_n,"");
        }
        drs_s = drs_s + ")";
        return z_mt_n.sql_n.sql_usr(drs_s,usr_s);
    }
    #endregion

    /// <summary>
    /// Runs the external program named by cmd2_s, ICHART or IPRINT. Query results are written to
    /// numbered files (job, window, cmd2_s, opt3_si, n, ".TXT") in the temp path, and files 1 to
    /// process_cnt_i - 1 go on the command line. Errors set rc to SW_ERROR, and every exit sets sw
    /// = CHECK_RC.
    /// </summary>
    private void ichart_iprint_v(string opt1_si,string opt2_si,string opt3_si,string opt4_si)
    { //C ICHART,iprint {,opt{iprint名etcv}}
        bool ws_b = false;
        bool ws2_b = false;
// sql_limit_org is put back into z_n.sql_limit and then cleared, so a saved limit is restored only
// once.
z_n.sql_limit = z_mt_n.program_n.sql_limit_org;
z_mt_n.program_n.sql_limit_org = 0;
        string s_s = "";
        string s2_s = "";
        string jobcom_out_s = "";
        // process_cnt_i starts at 4 to mean that no mode is chosen yet. The IPRINT modes
        // PRINT/REAL and DISPLAY/TEST set it to 1 and so skip the option checks below.
        int process_cnt_i = 4;
        int seq_i = 0;
        if(z_n.equal_b(cmd2_s,"IPRINT"))
        {
            if(z_n.equal_b(opt2_si,"PRINT","REAL"))
            {
                process_cnt_i = 1;
                s2_s = "PRINT";
            }
            else if(z_n.equal_b(opt2_si,"DISPLAY","TEST"))
            {
                process_cnt_i = 1;
                s2_s = opt2_si;
            }
        }
        if(1 < process_cnt_i)
        {
            // VERSION and SETTING pass the option twice as arguments and set ws2_b for
            // z_n.process. They and HELP set 0, which skips every query and passes no files. DATA
            // and TEST_DATA swap the user queries for built-in rows, and any other non-empty
            // option is an error.
            if(z_n.equal_b(opt2_si,"VERSION","SETTING"))
            {
                process_cnt_i = 0;
                ws2_b = true;
                s2_s = opt2_si + " " + opt2_si;
            }
            else if(z_n.equal_b(opt2_si,"HELP"))
            {
                process_cnt_i = 0;
            }
            else if(z_n.equal_b(opt2_si,"DATA","TEST_DATA"))
            {
                ws_b = true;
                s2_s = z_n.equal_b(cmd2_s,"IPRINT") == false ? "" : opt2_si;
            }
            else if(z_n.equal_b(opt2_si,"") == false)
            {
                z_n.err_s = cmd2_s + "{," + opt2_si + "}";
                rc = z_n.SW_ERROR;
                sw = CHECK_RC;
                 return;
            }
        }
        if(0 < process_cnt_i) // ICHART,PRINT.DB
        {
            if(z_n.equal_b(cmd2_s,"ICHART"))
            {
                process_cnt_i = 1;
                // Each row is built as key1.key2.key3=properties=data1,data2,data3,data4, and the
                // CASE expressions drop separators next to blank columns. The pieces are joined
                // with db_n.cl_s, c_s and cr_s, and opt1_si's apostrophes are doubled inside the
                // literal.
                s_s = "SELECT " +
                    " " + z_mt_n.db_n.cl_s + "RTRIM(SYSTEM_CHART_KEY1)" +
                    z_mt_n.db_n.c_s + "CASE SYSTEM_CHART_KEY1 WHEN ' ' THEN '' ELSE '.' END" +
                    z_mt_n.db_n.c_s + "RTRIM(SYSTEM_CHART_KEY2)" +
                    z_mt_n.db_n.c_s + "CASE SYSTEM_CHART_KEY3 WHEN ' ' THEN '' ELSE '.' END" +
                    z_mt_n.db_n.c_s + "RTRIM(SYSTEM_CHART_KEY3)" +
                    z_mt_n.db_n.c_s + "'='" +
                    z_mt_n.db_n.c_s + "RTRIM(SYSTEM_CHART_CUSTOM_PROPERTIES)" +
                    z_mt_n.db_n.c_s + "CASE SYSTEM_CHART_CUSTOM_PROPERTIES WHEN ' ' THEN '' ELSE '=' END" +
                    z_mt_n.db_n.c_s + "RTRIM(SYSTEM_CHART_DATA1)" +
                    z_mt_n.db_n.c_s + "CASE SYSTEM_CHART_DATA2 WHEN ' ' THEN '' ELSE ',' END" +
                    z_mt_n.db_n.c_s + "RTRIM(SYSTEM_CHART_DATA2)" +
                    z_mt_n.db_n.c_s + "CASE SYSTEM_CHART_DATA3 WHEN ' ' THEN '' ELSE ',' END" +
                    z_mt_n.db_n.c_s + "RTRIM(SYSTEM_CHART_DATA3)" +
                    z_mt_n.db_n.c_s + "CASE SYSTEM_CHART_DATA4 WHEN ' ' THEN '' ELSE ',' END" +
                    z_mt_n.db_n.c_s + "RTRIM(SYSTEM_CHART_DATA4)" +
                    z_mt_n.db_n.cr_s +
                    " FROM " + z_mt_n.program_n._pmx_s("_MP_",z_n.real_test_s,z_n.inp_out_s,"ZZZZ","ZZ") + "ZZ_CHART_TABLE" +
                    " WHERE SYSTEM_CHART='" + (opt1_si ?? "").Replace("'","''") + "' AND Z_CANCEL=' ' "  +
                    " ORDER BY SYSTEM_CHART_NO,SYSTEM_CHART_KEY1,CASE SYSTEM_CHART_KEY2 WHEN 'CHART_TYPE' THEN 1 ELSE 2 END,SYSTEM_CHART_KEY2,SYSTEM_CHART_KEY3";
            }
            else
            {
                // IPRINT writes its print definition to file 2 and then fixes process_cnt_i at 3,
                // so file 1 is left for opt4_si's data.
                process_cnt_i = 2;
                s_s = "SELECT SYSTEM_PRINT_DATA FROM " + z_mt_n.program_n._pmx_s("_MP_",z_n.real_test_s,z_n.inp_out_s,"ZZZZ","ZZ") + "ZZ_PRINT_TABLE" +
                    " WHERE SYSTEM_PRINT='" + (opt1_si ?? "").Replace("'","''") + "'" +
                    " AND Z_CANCEL=' '" +
                    " ORDER BY SYSTEM_SEQ";
            }
            // An empty opt1_si skips the definition query, and a definition that returns no rows
            // is an error. For ICHART the file number then advances, so the statements below start
            // at file 2.
            if(z_n.equal_b(opt1_si,"") == false)
            {
                rc = z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a,"FILE",z_n.real_test_s,usr_s,"",s_s,
                    z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_mt_n.window_s +
                    cmd2_s + opt3_si + (process_cnt_i++) + ".TXT","OT","");
                if(rc != 0)
                {
                     rc = z_n.SW_ERROR;
                     sw = CHECK_RC;
                     return;
                }
                if(z_n.db_record_cnt == 0)
                {
                    z_n.err_s = cmd2_s + "{" + opt1_si + "} zero count";
                     rc = z_n.SW_ERROR;
                     sw = CHECK_RC;
                    return;
                }
            }
            if(z_n.equal_b(cmd2_s,"ICHART"))
            {
                // The statements in s_s are split at semicolons outside apostrophes. len_i flips
                // on each apostrophe, so a doubled '' inside a literal flips twice and leaves the
                // state unchanged. Each non-blank statement is run into the next numbered file.
                seq_i = 0;
                int srt_i = 0;
                int len_i = 0;

                if(ws_b == true)
                {
                    string s3_s = z_n.replace_s(z_mt_n.db_n.from_dual_s,"*",
                        z_n.system_s + z_n.substring_s(z_n.real_test_s,0,1));
                    s_s = "SELECT            1,1,2,3,4 " + s3_s +
                          " UNION ALL SELECT 2,4,3,2,1 " + s3_s +
                          " UNION ALL SELECT 3,5,1,9,9 " + s3_s +
                          " UNION ALL SELECT 4,9,1,9,1 " + s3_s +
                          " UNION ALL SELECT 5,2,8,2,8 " + s3_s + ";";
                    // Each copy is one five-row UNION ALL statement ending in ';', so five
                    // statements and five files result.
                    s_s = s_s + s_s + s_s + s_s + s_s; // test
                }
                else
                {
                    s_s = opt4_si;
                }
                while(seq_i < z_n.length(s_s))
                {
                    for(;seq_i < z_n.length(s_s);seq_i++)
                    {
                        if(z_n.get_c(s_s,seq_i) == '\'')
                        {
                            if(len_i == 0)
                            {
                                len_i = 1;
                            }
                            else
                            {
                                len_i = 0;
                            }
                        }
                        else if((len_i == 0) && (z_n.get_c(s_s,seq_i) == ';'))
                        {
                            break;
                        }
                    }
                    if(z_n.equal_b(z_n.trim_s(z_n.substring_s(s_s,srt_i,seq_i - srt_i - 1)),"") == false)
                    {
                        if(z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a,"FILE",z_n.real_test_s,usr_s,"",z_n.substring_s(s_s,srt_i,seq_i - srt_i),
                            z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_mt_n.window_s +
                            cmd2_s + opt3_si + (process_cnt_i++) + ".TXT","OT","") != 0)
                        {
                            rc = z_n.SW_ERROR;
                            sw = CHECK_RC;
                             break;
                        }
                    }
                    // The ';' is stepped over and the next statement starts just after it; at the
                    // end of the text the loop exits once the last piece has run.
                    ++seq_i;
                    if(rc == z_n.SW_ERROR)
                    {
                        break;
                    }
                    srt_i = seq_i;
                }
                if(rc == z_n.SW_ERROR)
                {
                     return;
                }
            }
            else
            {
                // IPRINT runs opt4_si into file 1, beside the definition in file 2, unless
                // built-in data was asked for.
                process_cnt_i = 3;
                if(ws_b == false)
                {
                    if(z_n.equal_b(opt4_si,"") == false)
                    {
                        if(z_mt_n.sql_n.sql(z_mt_n.sql_n.sql_a,"FILE",z_n.real_test_s,usr_s,"",opt4_si,
                            z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_mt_n.window_s +
                            cmd2_s + opt3_si + "1.TXT","OT","") != 0)
                        {
                            rc = z_n.SW_ERROR;
                            sw = CHECK_RC;
                             return;
                        }
                    }
                }
            }
        }
        // For process_cnt_i = 3 this lists files 1 and 2; for 0 or 1 it lists none.
        seq_i = 1;
        for(;seq_i < process_cnt_i;++seq_i)
        {
            jobcom_out_s = jobcom_out_s +
                        z_n.get_tmp_path_s(z_n.dir_s) + z_n.job_s + z_mt_n.window_s +
                        cmd2_s + opt3_si + seq_i + ".TXT ";
        }
        // When os_c is 'U' the executable is started through mono with its path as the first
        // argument; elsewhere it is started directly. The mode word s2_s comes before the file
        // list, and process's result becomes rc.
        rc = z_n.process((z_n.os_c != 'U' ? z_n.get_bin_path_s() + cmd2_s + z_n.os_c + z_n.FRAMEWORK_C + ".EXE" : "mono"),
            (z_n.os_c != 'U' ? "" : 
                z_n.get_bin_path_s() + cmd2_s + z_n.os_c + z_n.FRAMEWORK_C + ".EXE" + " "
            ) + s2_s + " " + jobcom_out_s,ws2_b);
        sw = CHECK_RC;
        return;
    }
}
