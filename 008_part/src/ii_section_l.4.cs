using System;
using System.Collections;

public partial class ii_section_l // section
{
    private int compute(int compute_cut_ii) //   1:cut       0: round      -1: none
    {
        ResultBox s1 = new ResultBox();
        ResultBox w1 = new ResultBox();
        ResultBox w2 = new ResultBox();
        double dm1 = 0;
        double dm2 = 0;
        decimal ddlm1 = helper.decimal_d(0);
        decimal ddlm2 = helper.decimal_d(0);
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
            int length1_i = 0;
            if(helper.equal_b(w_data_n.type1_s,"+","-"))
            {
                c2 = helper.get_c(w_data_n.type1_s,0);
                length1_i = w_data_n.length2;
            }
            else
            {
                length1_i = 0;
                compute_cut_ii = -1;
                if(helper.equal_b(w_data_n.type1_s,"F"))
                {
                    c2 = helper.get_c(w_data_n.type1_s,0);
                }
                else
                {
                    c2 = '+';
                }
            }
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
            c = edit_c;
            if(c2 == 'F')
            {
                dm1 = helper.to_double_o(s1.s,1,0);
                return 5;
            }
            ddlm1 = helper.to_decimal_d(s1.s,c2,helper.decimal_d(0),1);
            if(helper.return_b == false)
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
                dm2 = helper.to_double_o(s1.s,1,0);
                if(helper.return_b == false)
                {
                    return 5;
                }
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
                w1.s = helper.to_string_s(dm1);
            }
            else
            {
                ddlm2 = helper.to_decimal_d(s1.s,'-',helper.decimal_d(0),1);
                if(helper.return_b == false)
                {
                    return 5;
                }
  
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
                    helper.err_s = helper.message_s(e);
                    return 5;
                }
                if(compute_cut_ii == 0) // round
                {
                    ddlm1 = decimal.Round(ddlm1,length1_i);
                }
                w1.s = helper.to_string_s(ddlm1);
                if(compute_cut_ii == 1) // cut
                {
                    int index1_i = 0;
                    if((index1_i = helper.index(w1.s,'.')) != -1) // int ?
                    {
                        if(0 < length1_i)
                        {
                            index1_i = index1_i + length1_i + 1;
                        }
                        w1.s = helper.substring_s(w1.s,0,index1_i);
                    }
                }
            }
            if(w_set_data(w1.s) != 0)
            {
                return 5;
            }
            if(edit_c == '}')
            {
                return 0;
            }
            if(edit_word_b(s1,"+*-/%=") == false)
            {
                break;
            }
            if(helper.equal_b(s1.s,"") == false)
            {
                if(w_set_name_b(s1.s) == false)
                {
                    return 9;
                }
            }
        }
        return 9;
    }

    private int ReadData(ii_read_l read_n) // #READ{file}
    {
        return(ReadData(read_n,0));
    }

    private int ReadData(ii_read_l read_n,int skip_i) // #READ{file}
    {
        ResultBox s1 = new ResultBox();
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
        helper.csv_in_v(col_x,read_n.read_data_s,read_n.read_file_s);
        while(true)
        {
            if(edit_word_b(textBuffer,",}") == false)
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
            if(helper.equal_b(textBuffer.s,"") == false)
            {
                if(w_set_name_b(textBuffer.s) == false)
                {
                    return 9;
                }
                if(count_i < helper.count(col_x))
                {
                    s1.s = (string)helper.get_n(col_x,count_i);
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

    private int replace(string opt1_si,string opt2_si,string opt3_si,string opt4_si,string opt5_si,string opt6_si) // #REPLACE{表名,表名2,keyn1,change,wherecancel,where} ,区切り
    {
        string[] ka_sx;
        string[] c_sx;
        string drs_s;
        string swhere1_s = "";
        string swhere2_s = "";
        ResultBox ws_s = new ResultBox();
        int rc_i = 0;

        programContext.program_n.o_o_s = (helper.db_c != 'P' ? "O" : opt1_si) + ".";
        if(helper.db_c == 'F')
        {
            work_sx = helper.split_sx(opt1_si,'.');
            programContext.program_n.o_o_s = work_sx[helper.count(work_sx) - 1] + ".";
        }
        opt5_si = helper.replace_s(opt5_si,"*O*.",programContext.program_n.o_o_s);
        if(helper.equal_b(opt1_si,"") == true)
        {
            helper.err_s = "output table name is null";
            return 1;      
        }
        if(helper.equal_b(opt2_si,"") == true)
        {
            helper.err_s = "input table name is null";
            return 1;      
        }
        if(helper.equal_b(opt3_si,"") == true)
        {
            helper.err_s = "keys name is null";
            return 1;      
        }
        ka_sx = helper.split_sx(opt3_si,',');
        c_sx = helper.split_sx(opt4_si,',');
        if(helper.equal_b(opt5_si,"") == false)
        {
            swhere1_s = " AND (" + opt5_si + ")";
        }
        if(helper.equal_b(opt6_si,"") == false)
        {
            swhere2_s = " AND (" + opt6_si + ")";
        }
        if(helper.equal_b(cmd2_s,"REPLACE_PART2","REPLACE_PART_CHANGE","REPLACE_PART_CHANGE2",
                              "REPLACE_PART_ADD","REPLACE_PART_ADD2") == false)
        {
            drs_s =
                "UPDATE " + (helper.db_c != 'M' ? opt1_si + " " : "") + (helper.equal_b(helper.db_c,'P','F') == false ? "O " : "") + " SET " + 
                    programContext.z_update_s("CANCEL","","") + (helper.db_c != 'M' ? "" : " FROM " + opt1_si + " O") +
                    " WHERE" + (helper.equal_b(cmd2_s,"REPLACE_ALL","REPLACE_ALL2") == false ? "" : " NOT") + " EXISTS(SELECT " + helper.dot_string_s(ka_sx[0]) + 
                    " FROM " + opt2_si + " I";
            ws_s.s = " WHERE ";
            for(int i = 0;i < helper.count(ka_sx);++i)
            {
                string s = ka_sx[i];
                drs_s = drs_s + ws_s.s + programContext.program_n.o_o_s + helper.dot_string_s(s) 
                    + "=I." + helper.dot_string_s(s);
                ws_s.s = " AND ";
            }
            if(helper.equal_b(cmd2_s,"REPLACE_PART","REPLACE_PART_CANCEL")) // cancelflag <> ' '
            {
                drs_s = drs_s + " AND I.Z_CANCEL<>' '";
            }
            else if(helper.equal_b(cmd2_s,"REPLACE_ALL")) // cancelflag = ' '
            {
                drs_s = drs_s + " AND I.Z_CANCEL=' '";
            }
            drs_s = drs_s + swhere2_s + ")AND " + programContext.program_n.o_o_s + "Z_CANCEL=' '" + swhere1_s;
            if((rc_i = programContext.sql_n.sql_usr(drs_s,userName)) != 0)
            {
                return rc_i;
            }
            if(helper.equal_b(cmd2_s,"REPLACE_PART_CANCEL")) // cancelflag = 'X'
            {
                return rc_i;
            }
        }
            string rws_s = "";
            string rws2_s = "";
            ws_s.s = " FROM " +  (helper.db_c == 'M' ? opt1_si + " O," : "") + opt2_si + " I WHERE ";
            for(int i = 0;i < helper.count(ka_sx);++i)
            {
                string s = ka_sx[i];
                rws_s = rws_s + ws_s.s + programContext.program_n.o_o_s + helper.dot_string_s(s) 
                    + "=I." + helper.dot_string_s(s);
                ws_s.s = " AND ";
            }
            rws2_s = rws_s + swhere2_s;
        if(helper.equal_b(helper.trim_s(opt4_si),"") == false)
        {
            ws_s.s = " AND(";
            for(int i = 0;i < helper.count(c_sx);++i)
            {
                string s = c_sx[i];
                rws_s = rws_s + ws_s.s + programContext.program_n.o_o_s + helper.dot_string_s(s) + "<>I." + helper.dot_string_s(s) +
                    " OR " + programContext.program_n.o_o_s + helper.dot_string_s(s) + " IS NULL AND I." + helper.dot_string_s(s) + " IS NOT NULL OR " +
                    programContext.program_n.o_o_s + helper.dot_string_s(s) + " IS NOT NULL AND I." + helper.dot_string_s(s) + " IS NULL";
                ws_s.s = " OR ";
            }
            rws_s = rws_s + " OR " + programContext.program_n.o_o_s + "Z_CANCEL<>' ')";
        }
        else
        {
            rws_s = rws_s + " AND " + programContext.program_n.o_o_s + "Z_CANCEL<>' '";
        }
        if(helper.ends_with_b(cmd2_s,"2") == false)
        {
            rws_s = rws_s + " AND I.Z_CANCEL=' '";
        }
        rws_s = rws_s + swhere2_s + (helper.equal_b(helper.db_c,'M','P','L','F') == false ? ")" : "") + swhere1_s;
            if(helper.equal_b(cmd2_s,"REPLACE_PART_CHANGE","REPLACE_PART_CHANGE2")) // cancelflag ' '
            {
                rws_s = rws_s + " AND " + programContext.program_n.o_o_s + "Z_CANCEL=' '";
            }
            else if(helper.equal_b(cmd2_s,"REPLACE_PART_ADD","REPLACE_PART_ADD2"))
            {
                rws_s = rws_s + " AND " + programContext.program_n.o_o_s + "Z_CANCEL<>' '";
            }
            drs_s = "UPDATE " +  (helper.db_c != 'M' ? opt1_si : "") + (helper.equal_b(helper.db_c,'P','F') == false ? " O" : "") + " SET ";
            if(helper.equal_b(helper.db_c,'M','P'))
            {
                drs_s = drs_s + programContext.z_update_s("ADD_CHANGE",programContext.program_n.o_o_s,"");
                if(helper.equal_b(helper.trim_s(opt4_si),"") == false)
                {
                    for(int i = 0;i < helper.count(c_sx);++i)
                    {
                        string s = c_sx[i];
                        drs_s = drs_s + "," + helper.dot_string_s(s) + "=I." + helper.dot_string_s(s);
                    }
                }
            }
            else
            {
                if(helper.equal_b(helper.db_c,'O','I'))
                {
                    drs_s = drs_s + "(" + programContext.z_update_s("ADD_CHANGE1",programContext.program_n.o_o_s,"");
                    if(helper.equal_b(helper.trim_s(opt4_si),"") == false)
                    {
                        for(int i = 0;i < helper.count(c_sx);++i)
                        {
                            string s = c_sx[i];
                            drs_s = drs_s + "," + helper.dot_string_s(s);
                        }
                    }
                    drs_s = drs_s + ")=(SELECT " + programContext.z_update_s("ADD_CHANGE2",programContext.program_n.o_o_s,"");
                    if(helper.equal_b(helper.trim_s(opt4_si),"") == false)
                    {
                        for(int i = 0;i < helper.count(c_sx);++i)
                        {
                            string s = c_sx[i];
                            drs_s = drs_s + ",I." + helper.dot_string_s(s);
                        }
                    }
                    ws_s.s = " FROM " + opt2_si + " I WHERE ";
                    for(int i = 0;i < helper.count(ka_sx);++i)
                    {
                        string s = ka_sx[i];
                        drs_s = drs_s + ws_s.s + programContext.program_n.o_o_s + helper.dot_string_s(s) 
                            + "=I." + helper.dot_string_s(s);
                        ws_s.s = " AND ";
                    }
                    drs_s = drs_s + swhere2_s + ")";
                }
                else
                {
                    drs_s = drs_s + programContext.z_update_s("ADD_CHANGE",programContext.program_n.o_o_s,"");
                    if(helper.equal_b(helper.trim_s(opt4_si),"") == false)
                    {
                        for(int i = 0;i < helper.count(c_sx);++i)
                        {
                            string s = c_sx[i];
                            drs_s = drs_s + "," + helper.dot_string_s(s) + "=(SELECT I." + helper.dot_string_s(s) + rws2_s + ")";
                        }
                    }
                }
                drs_s = drs_s + " WHERE EXISTS(SELECT 'X' ";
            }
            drs_s = drs_s + rws_s;
            if(helper.equal_b(helper.db_c,'L','F') == true)
            {
                drs_s = drs_s + ")";
            }
            if((rc_i = programContext.sql_n.sql_usr(drs_s,userName)) != 0)
            {
                return rc_i;
            }
            if(helper.equal_b(cmd2_s,"REPLACE_PART_CHANGE","REPLACE_PART_CHANGE2","REPLACE_PART_CANCEL")) // cancelflag = ' '
            {
                return rc_i;
            }
            drs_s = "INSERT INTO " + opt1_si + "(" + programContext.z_insert_name_s();
            for(int i = 0;i < helper.count(ka_sx);++i)
            {
                drs_s = drs_s + "," + helper.dot_string_s(ka_sx[i]);
            }
            if(helper.equal_b(opt4_si,"") == false)
            {
                for(int i = 0;i < helper.count(c_sx);++i)
                {
                    drs_s = drs_s + "," + helper.dot_string_s(c_sx[i]);
                }
            }
            drs_s = drs_s + ")SELECT " + programContext.z_insert_value_s();
            for(int i = 0;i < helper.count(ka_sx);++i)
            {
                drs_s = drs_s + "," + helper.dot_string_s(ka_sx[i]);
            }
            if(helper.equal_b(opt4_si,"") == false)
            {
                for(int i = 0;i < helper.count(c_sx);++i)
                {
                    drs_s = drs_s + "," + helper.dot_string_s(c_sx[i]);
                }
            }
        drs_s = drs_s + " FROM " + opt2_si + " I WHERE NOT EXISTS(SELECT " + helper.dot_string_s(ka_sx[0]) + " FROM " + opt1_si;
            ws_s.s = (helper.db_c != 'P' ? " O" : "") + " WHERE ";
            for(int i = 0;i < helper.count(ka_sx);++i)
            {
                string s = ka_sx[i];
                drs_s = drs_s + ws_s.s + programContext.program_n.o_o_s + helper.dot_string_s(s) 
                    + "=I." + helper.dot_string_s(s);
                ws_s.s = " AND ";
            }
        drs_s = drs_s + ")";
        if(helper.ends_with_b(cmd2_s,"2") == false)
        {
            drs_s = drs_s + "AND I.Z_CANCEL=' '";
        }
        drs_s = drs_s + swhere2_s;
            if((rc_i = programContext.sql_n.sql_usr(drs_s,userName)) != 0)
            {
                return rc_i;
            }
        return rc_i;
    }

    private int w_set_data(string s_si)
    {
        int rc_i = 0;

        rc_i = w_data_n.set_i(s_si,helper);
        programContext.trace_v(0,":" + w_name_top_s + w_data_n.name_s + "=\"" + w_data_n.data_s + "\"");

        return rc_i;
    }

    private int output_clear_v()
    {
        programContext.program_n.output_record_cnt = 0;
        programContext.program_n.output_column_cnt = 0;
        helper.clear_v(programContext.program_n.sql0_a);
        return 0;
    }

    private int output()
    {
        ResultBox s1 = new ResultBox();
        ResultBox data_s = new ResultBox();
        ResultBox data2_s = new ResultBox();

        programContext.program_n.output_column_cnt = 0;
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
            helper.add_v(programContext.program_n.sql0_a,data_s.s);
            ++programContext.program_n.output_column_cnt;
            if(edit_c == '}')
            {
                break;
            }
        }
        ++programContext.program_n.output_record_cnt;
        return 0;
    }

    private int write(ii_write_l write_ni) // #WRITE{file}
    {
        return(write(write_ni,0));
    }

    private int write(ii_write_l write_ni,int skip_i) // #WRITE{file}
    {
        ResultBox s1 = new ResultBox();
        ResultBox data_s = new ResultBox();
        ResultBox ws_s = new ResultBox();
        ResultBox out_s = new ResultBox();
        ResultBox w1_s = new ResultBox();
        ResultBox w2_s = new ResultBox();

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
            out_s.s = out_s.s + ws_s.s + helper.csv_out_s(w2_s,data_s.s,write_ni.write_file_s);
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

    private bool edit_opt_b(ResultBox s_ni) // opt 
    {
        ResultBox s1 = new ResultBox();
        ResultBox data_s = new ResultBox();
        ResultBox data2_s = new ResultBox();

        while(true)
        {
            if(edit_word_b(s1,",}") == false)
            {
                return false;
            }
            if(helper.equal_b(s1.s,"") == true)
            {
                helper.err_s = "data name is null";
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

    private void table_found_v(string s_si) // org
    {
       helper.err_s = "table (" + s_si + ") found";
        helper.db_error_s = programContext.db_n.found_s;
    }

    #region insert
    public int insert(string table_si,string datas_si) // #INSERT{ default_data_name,data_name}
    {
        string[] datas_sx;
        string drs_s = "";

        drs_s = "INSERT INTO " + table_si + "(" + programContext.z_insert_name_s();
        datas_sx = helper.split_sx(datas_si,',');
        for(int i = 0;i < helper.count(datas_sx);++i)
        {
            drs_s = drs_s + "," + helper.dot_string_s(datas_sx[i]);
        }
        drs_s = drs_s + ")VALUES(" + programContext.z_insert_value_s();
        for(int i = 0;i < helper.count(datas_sx);++i)
        {
            if(programContext.program_n.find_name_b(helper.trim_s(datas_sx[i])) == false)
            {
                helper.err_s = "data name (" + helper.trim_s(datas_sx[i]) + ") not found";
                return 9;
            }
            drs_s = drs_s + "," + programContext.sql_data_s(programContext.program_n.find_name_data_n,"");
        }
        drs_s = drs_s + ")";
        return programContext.sql_n.sql_usr(drs_s,userName);
    }
    #endregion

    private void ichart_iprint_v(string opt1_si,string opt2_si,string opt3_si,string opt4_si)
    { //C ICHART,iprint {,opt{iprint名etcv}}
        bool ws_b = false;
        bool ws2_b = false;
helper.sql_limit = programContext.program_n.sql_limit_org;
programContext.program_n.sql_limit_org = 0;
        string s_s = "";
        string s2_s = "";
        string jobcom_out_s = "";
        int process_cnt_i = 4;
        int seq_i = 0;
        if(helper.equal_b(cmd2_s,"IPRINT"))
        {
            if(helper.equal_b(opt2_si,"PRINT","REAL"))
            {
                process_cnt_i = 1;
                s2_s = "PRINT";
            }
            else if(helper.equal_b(opt2_si,"DISPLAY","TEST"))
            {
                process_cnt_i = 1;
                s2_s = opt2_si;
            }
        }
        if(1 < process_cnt_i)
        {
            if(helper.equal_b(opt2_si,"VERSION","SETTING"))
            {
                process_cnt_i = 0;
                ws2_b = true;
                s2_s = opt2_si + " " + opt2_si;
            }
            else if(helper.equal_b(opt2_si,"HELP"))
            {
                process_cnt_i = 0;
            }
            else if(helper.equal_b(opt2_si,"DATA","TEST_DATA"))
            {
                ws_b = true;
                s2_s = helper.equal_b(cmd2_s,"IPRINT") == false ? "" : opt2_si;
            }
            else if(helper.equal_b(opt2_si,"") == false)
            {
                helper.err_s = cmd2_s + "{," + opt2_si + "}";
                returnCode = helper.SW_ERROR;
                statusFlag = CHECK_RC;
                 return;
            }
        }
        if(0 < process_cnt_i) // ICHART,PRINT.DB
        {
            if(helper.equal_b(cmd2_s,"ICHART"))
            {
                process_cnt_i = 1;
                s_s = "SELECT " +
                    " " + programContext.db_n.cl_s + "RTRIM(SYSTEM_CHART_KEY1)" +
                    programContext.db_n.c_s + "CASE SYSTEM_CHART_KEY1 WHEN ' ' THEN '' ELSE '.' END" +
                    programContext.db_n.c_s + "RTRIM(SYSTEM_CHART_KEY2)" +
                    programContext.db_n.c_s + "CASE SYSTEM_CHART_KEY3 WHEN ' ' THEN '' ELSE '.' END" +
                    programContext.db_n.c_s + "RTRIM(SYSTEM_CHART_KEY3)" +
                    programContext.db_n.c_s + "'='" +
                    programContext.db_n.c_s + "RTRIM(SYSTEM_CHART_CUSTOM_PROPERTIES)" +
                    programContext.db_n.c_s + "CASE SYSTEM_CHART_CUSTOM_PROPERTIES WHEN ' ' THEN '' ELSE '=' END" +
                    programContext.db_n.c_s + "RTRIM(SYSTEM_CHART_DATA1)" +
                    programContext.db_n.c_s + "CASE SYSTEM_CHART_DATA2 WHEN ' ' THEN '' ELSE ',' END" +
                    programContext.db_n.c_s + "RTRIM(SYSTEM_CHART_DATA2)" +
                    programContext.db_n.c_s + "CASE SYSTEM_CHART_DATA3 WHEN ' ' THEN '' ELSE ',' END" +
                    programContext.db_n.c_s + "RTRIM(SYSTEM_CHART_DATA3)" +
                    programContext.db_n.c_s + "CASE SYSTEM_CHART_DATA4 WHEN ' ' THEN '' ELSE ',' END" +
                    programContext.db_n.c_s + "RTRIM(SYSTEM_CHART_DATA4)" +
                    programContext.db_n.cr_s +
                    " FROM " + programContext.program_n._pmx_s("_MP_",helper.real_test_s,helper.inp_out_s,"ZZZZ","ZZ") + "ZZ_CHART_TABLE" +
                    " WHERE SYSTEM_CHART='" + (opt1_si ?? "").Replace("'","''") + "' AND Z_CANCEL=' ' "  +
                    " ORDER BY SYSTEM_CHART_NO,SYSTEM_CHART_KEY1,CASE SYSTEM_CHART_KEY2 WHEN 'CHART_TYPE' THEN 1 ELSE 2 END,SYSTEM_CHART_KEY2,SYSTEM_CHART_KEY3";
            }
            else
            {
                process_cnt_i = 2;
                s_s = "SELECT SYSTEM_PRINT_DATA FROM " + programContext.program_n._pmx_s("_MP_",helper.real_test_s,helper.inp_out_s,"ZZZZ","ZZ") + "ZZ_PRINT_TABLE" +
                    " WHERE SYSTEM_PRINT='" + (opt1_si ?? "").Replace("'","''") + "'" +
                    " AND Z_CANCEL=' '" +
                    " ORDER BY SYSTEM_SEQ";
            }
            if(helper.equal_b(opt1_si,"") == false)
            {
                returnCode = programContext.sql_n.sql(programContext.sql_n.sql_a,"FILE",helper.real_test_s,userName,"",s_s,
                    helper.get_tmp_path_s(helper.dir_s) + helper.job_s + programContext.window_s +
                    cmd2_s + opt3_si + (process_cnt_i++) + ".TXT","OT","");
                if(returnCode != 0)
                {
                     returnCode = helper.SW_ERROR;
                     statusFlag = CHECK_RC;
                     return;
                }
                if(helper.db_record_cnt == 0)
                {
                    helper.err_s = cmd2_s + "{" + opt1_si + "} zero count";
                     returnCode = helper.SW_ERROR;
                     statusFlag = CHECK_RC;
                    return;
                }
            }
            if(helper.equal_b(cmd2_s,"ICHART"))
            {
                seq_i = 0;
                int srt_i = 0;
                int len_i = 0;

                if(ws_b == true)
                {
                    string s3_s = helper.replace_s(programContext.db_n.from_dual_s,"*",
                        helper.system_s + helper.substring_s(helper.real_test_s,0,1));
                    s_s = "SELECT            1,1,2,3,4 " + s3_s +
                          " UNION ALL SELECT 2,4,3,2,1 " + s3_s +
                          " UNION ALL SELECT 3,5,1,9,9 " + s3_s +
                          " UNION ALL SELECT 4,9,1,9,1 " + s3_s +
                          " UNION ALL SELECT 5,2,8,2,8 " + s3_s + ";";
                    s_s = s_s + s_s + s_s + s_s + s_s; // test
                }
                else
                {
                    s_s = opt4_si;
                }
                while(seq_i < helper.length(s_s))
                {
                    for(;seq_i < helper.length(s_s);seq_i++)
                    {
                        if(helper.get_c(s_s,seq_i) == '\'')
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
                        else if((len_i == 0) && (helper.get_c(s_s,seq_i) == ';'))
                        {
                            break;
                        }
                    }
                    if(helper.equal_b(helper.trim_s(helper.substring_s(s_s,srt_i,seq_i - srt_i - 1)),"") == false)
                    {
                        if(programContext.sql_n.sql(programContext.sql_n.sql_a,"FILE",helper.real_test_s,userName,"",helper.substring_s(s_s,srt_i,seq_i - srt_i),
                            helper.get_tmp_path_s(helper.dir_s) + helper.job_s + programContext.window_s +
                            cmd2_s + opt3_si + (process_cnt_i++) + ".TXT","OT","") != 0)
                        {
                            returnCode = helper.SW_ERROR;
                            statusFlag = CHECK_RC;
                             break;
                        }
                    }
                    ++seq_i;
                    if(returnCode == helper.SW_ERROR)
                    {
                        break;
                    }
                    srt_i = seq_i;
                }
                if(returnCode == helper.SW_ERROR)
                {
                     return;
                }
            }
            else
            {
                process_cnt_i = 3;
                if(ws_b == false)
                {
                    if(helper.equal_b(opt4_si,"") == false)
                    {
                        if(programContext.sql_n.sql(programContext.sql_n.sql_a,"FILE",helper.real_test_s,userName,"",opt4_si,
                            helper.get_tmp_path_s(helper.dir_s) + helper.job_s + programContext.window_s +
                            cmd2_s + opt3_si + "1.TXT","OT","") != 0)
                        {
                            returnCode = helper.SW_ERROR;
                            statusFlag = CHECK_RC;
                             return;
                        }
                    }
                }
            }
        }
        seq_i = 1;
        for(;seq_i < process_cnt_i;++seq_i)
        {
            jobcom_out_s = jobcom_out_s +
                        helper.get_tmp_path_s(helper.dir_s) + helper.job_s + programContext.window_s +
                        helper.mm_s + cmd2_s + opt3_si + seq_i + ".TXT ";
        }
        returnCode = helper.process((helper.os_c != 'U' ? helper.get_bin_path_s() + cmd2_s + helper.os_c + helper.FRAMEWORK_C + ".EXE" : "mono"),
            (helper.os_c != 'U' ? "" : 
                helper.get_bin_path_s() + cmd2_s + helper.os_c + helper.FRAMEWORK_C + ".EXE" + " "
            ) + s2_s + " " + jobcom_out_s,ws2_b);
        statusFlag = CHECK_RC;
        return;
    }
}
