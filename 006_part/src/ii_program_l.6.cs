/*
 * Builds SQL fragments from a program's data items, runs the login and permission checks against
 * the security tables, and keeps the message line, the clock, per-computer keep values, small
 * integer expressions, named sections and fixed-data version checks. Most checks report failure by
 * setting z_n.err_s and returning false, and leave showing the error to a caller such as
 * display_msg_v. Each query's results are read from z_mt_n.sql_n.sql_a and z_n.db_record_cnt right
 * after the call, before the next query can replace them. The item lists set_a and data_a are
 * scanned from index 1, so element 0 is never turned into SQL.
 */
using System.Windows.Forms;

public partial class ii_program_l {

  /// <summary>
  /// Stores the item in now_n so that later edit calls work on it. If the item's trimmed select
  /// text is nonblank, its edited form is returned; otherwise a column alias is built from the item
  /// name.
  /// </summary>
  private string select_s(ii_data_l i_n) {
    now_n = i_n;
    return(!z_n.equal_b(z_n.trim_s(i_n.select_s),"") ?
      z_mt_n.edit_s(z_n.trim_s(i_n.select_s)) :
      z_mt_n.set_alias_column_name_s(i_n.name_s));
  }

  /// <summary>
  /// Builds either an insert column/value list or an update SET list from o_insert_update_sx. For
  /// example, {"W.X","F.Y"} with "_O_INSERT" gives "(X,Y,&lt;insert names&gt;)
  /// VALUES(&lt;ws&gt;X,&lt;fs&gt;Y,&lt;insert values&gt;)". The "W." or "F." prefix is stripped in
  /// place, so the array entries are changed.
  /// </summary>
  private string o_insert_update_s(string si) {
    string ws_s="",s1_s="",values_s="";
    for(int l=0; l < z_n.count(o_insert_update_sx); l++) {
      // Reset on every entry so that an "F." prefix on one column does not carry over to the next
      // column.
      ws_s=z_mt_n.db_n.o_ws_s;
      if(z_n.starts_with_b(z_n.upper_s(o_insert_update_sx[l]),"W.")) {
        o_insert_update_sx[l]=z_n.substring_s(o_insert_update_sx[l],2);
      }
      else if(z_n.starts_with_b(z_n.upper_s(o_insert_update_sx[l]),"F.")) {
        o_insert_update_sx[l]=z_n.substring_s(o_insert_update_sx[l],2);
        ws_s=z_mt_n.db_n.o_fs_s;
      }
      // Every si that starts with "_O_INSERT" takes the insert form. Any other si builds "SET
      // col=<prefix>col" pairs.
      if(z_n.starts_with_b(si,"_O_INSERT")) {
        s1_s+=(!z_n.equal_b(s1_s,"") ? "," : "(")+o_insert_update_sx[l];
        values_s+=!z_n.equal_b(values_s,"") ? "," : " VALUES(";
        values_s+=ws_s+o_insert_update_sx[l];
      }
      else s1_s+=(!z_n.equal_b(s1_s,"") ? "," : "SET ")+o_insert_update_sx[l]+"="+ws_s+o_insert_update_sx[l];
    }
    // The standard update columns are added only for the two _O_UPDATE modes, and the standard
    // insert columns only for an exact "_O_INSERT". Any other si adds nothing here.
    if(z_n.equal_b(si,"_O_UPDATE_ADD")) {
      s1_s+=","+z_mt_n.z_update_s("ADD","","");
    }
    else if(z_n.equal_b(si,"_O_UPDATE_CHANGE")) {
      s1_s+=","+z_mt_n.z_update_s("CHANGE","","");
    }
    else if(z_n.equal_b(si,"_O_INSERT")) {
      s1_s+=","+z_mt_n.z_insert_name_s();
      values_s+=","+z_mt_n.z_insert_value_s();
    }
    // Only the insert form is closed with parentheses and followed by its VALUES list.
    return(s1_s+(!z_n.starts_with_b(si,"_O_INSERT") ? "" : ")"+values_s+")"));
  }


  //INPUT DATA SET

  private bool set_data_err_b(string s_si) {
    // Returns false so that a caller can set the error and fail in a single return statement.
    z_n.err_s="not found (data name) ("+s_si+") ";
    return(false);
  }
  private bool set_data_err2_b(string property_s) {
    z_n.err_s="not found (property name) ("+property_s+") ";
    return(false);
  }

  //CHECK

  private int sw_check_b(int i_ii,string s1_si,string s2_si) {
    // Looks at the program text from cursor z_n.prog_n.i. It returns 0 if the next i_ii characters
    // run past the end or contain '='. It also returns 0 if the first non-space character after
    // them is not '+' or '-'.
    int i,sw_ii=0;
    for(i=0; i < i_ii; i++) {
      if(z_n.length(z_n.prog_s_n.s) <= z_n.prog_n.i+i || z_n.get_c(z_n.prog_s_n.s,z_n.prog_n.i+i)=='=') {
        return(0);
      }
    }
    char c_c=' ';
    for(i=0; z_n.prog_n.i+i_ii+i < z_n.length(z_n.prog_s_n.s); i++) {
      if(z_n.equal_b(z_n.get_c(z_n.prog_s_n.s,z_n.prog_n.i+i_ii+i),' ')) {
        continue;
      }
      // On a sign, the cursor is moved and 1 or 2 is returned. The mapping is inverted between the
      // branches: when prog_left_b matches, '+' gives 2, but otherwise '+' gives 1.
      if(z_n.equal_b(c_c=z_n.get_c(z_n.prog_s_n.s,z_n.prog_n.i+i_ii+i),'+','-')) {
        // Because && binds tighter than ||, s2_si is tested only when it is nonempty.
        if(z_n.prog_left_b(s1_si) || !z_n.equal_b(s2_si,"") && z_n.prog_left_b(s2_si)) {
          z_n.prog_n.i+=1+i;
          return(c_c != '+' ? 1 : 2);
        }
        else {
          z_n.prog_n.i+=1+i+i_ii;
          return(c_c != '-' ? 1 : 2);
        }
      }
      break;
    }
    return(sw_ii);
  }
  /// <summary>
  /// Clears the found-item state, then searches the enclosing programs from the one just below the
  /// top of the stack down to the root. In each program it tries data_a, set_a, work_a and then
  /// table_a, and the first hit wins. With only the root on the stack, there is nothing to search.
  /// </summary>
  private bool set_old_data_data_b(string name_si) {
    set_data_data_n=null;
    set_data_data_s="";
    set_data_type_c=' ';
    if(z_n.length(name_si)>0) {
      if(z_n.count(z_mt_n.program_list_n.a)==1) {
        return(false);
      }
      for(int j=z_n.count(z_mt_n.program_list_n.a)-2; 0<=j; j--) {
        // A name starting with "&." gets that program's table alias inserted after the "&". For
        // example, "&.X" with alias "T" becomes "&T.X".
        string sc_s=!z_n.starts_with_b(name_si,"&.") ? name_si :
          "&"+((ii_program_l)z_n.get_n(
          z_mt_n.program_list_n.a,j)).table_alias_s+z_n.substring_s(name_si,1);
        if(set_data_data_b(sc_s,((ii_program_l)z_n.get_n(
            z_mt_n.program_list_n.a,j)).data_a)) return(true);
        if(set_data_data_b(sc_s,((ii_program_l)z_n.get_n(
            z_mt_n.program_list_n.a,j)).set_a)) return(true);
        if(set_data_data_b(sc_s,((ii_program_l)z_n.get_n(
            z_mt_n.program_list_n.a,j)).work_a)) return(true);
        if(set_data_data_b(sc_s,((ii_program_l)z_n.get_n(
            z_mt_n.program_list_n.a,j)).table_a)) return(true);
      }
    }
    return(false);
  }
  public bool now_kind_b() {
    return(z_n.equal_b(now_kind_s,"DATA","SET","PASSWORD","START"));
  }

  //MENU

  public void display_msg_v(string s_si) {
    msg_data_n.data_s=s_si;
    display_msg_v(-1);
  }
  /// <summary>
  /// sw_ii 0 clears the message with brush 'N'. sw_ii -1 shows the current data_s, using 'L' when
  /// it is nonblank. Any other value shows the item's edited message_s if z_mt_n.sw_err equals
  /// SW_OFF; otherwise it shows err_s in 'R' and traces it.
  /// </summary>
  public void display_msg_v(int sw_ii) {
    ii_zz_l zz=new ii_zz_l();
    // Nothing is drawn while the password screen is active.
    if(z_n.equal_b(now_kind_s,"PASSWORD")) {
      return;
    }
    if(sw_ii==0) {
      msg_data_n.org_Brush_n=z_n.Brush_n('N');
      msg_data_n.data_s="";
    }
    else if(sw_ii== -1) {
      msg_data_n.org_Brush_n=z_n.Brush_n(!z_n.equal_b(msg_data_n.data_s,"") ? 'L' : 'N');
    }
    else if(z_n.SW_OFF==z_mt_n.sw_err) {
      z_mt_n.edit_b(zz,now_n.message_s);
      msg_data_n.data_s=zz.s;
      msg_data_n.org_Brush_n=z_n.Brush_n(!z_n.equal_b(msg_data_n.data_s,"") ? 'L' : 'N');
    }
    else {
        msg_data_n.org_Brush_n=z_n.Brush_n('R');
        msg_data_n.data_s=z_n.err_s;
        if(!z_n.equal_b(z_n.db_error_s,"")) {
          z_mt_n.trace_v(1,"*?(DB_ERROR)?*"+z_n.db_error_s);
        }
        z_mt_n.trace_v(1,"*?(ERROR)?*"+z_n.err_s);
    }
    display_v(0,msg_data_n,2,4);
  }

  //SET

  private string get_sql_select_s(string s_si,int lock_ii) {
    ii_zz_l zz=new ii_zz_l();
    z_mt_n.edit_b(zz,table_s);
    table_edit_s=zz.s;
    return("SELECT "+s_si+" FROM "+table_edit_s+
      (lock_ii!=1 ? "" : z_mt_n.db_n.lock1_s)+" WHERE"+
      sql_data_all_s(" AND ",'K',1,"")+(lock_ii!=1 ? "" : z_mt_n.db_n.lock2_s));
  }
  /// <summary>
  /// sep_s_ni carries the separator across calls. The first item that is emitted takes its initial
  /// value, and each later item takes sep_si. A skipped item returns "" and leaves the separator
  /// unchanged.
  /// </summary>
  private string sql_data_s(ii_zz_l sep_s_ni,ii_data_l data_ni,string sep_si,int name_ii,string chg_si) {
    string s_s=sep_s_ni.s;
    // In CHANGE mode for an INPUT program, an item whose value matches its saved value is left out
    // of the SET list.
    if(z_n.equal_b(chg_si,"CHANGE") && z_n.equal_b(program_s,"INPUT")) {
      if(z_n.equal_b(data_ni.data_s,data_ni.data_save_s)) {
        return("");
      }
      if(data_ni.compare_save_b(data_ni.data_s,z_n)) {
        return("");
      }
    }
    sep_s_ni.s=sep_si;
    // Uses " IS " instead of "=" only when type1_s is "E" and the value is empty.
    string equal_s=
      !z_n.equal_b(data_ni.type1_s,"E") || !z_n.equal_b(data_ni.data_s,"") ? "=" : " IS ";
    return(s_s+(name_ii!=1 ? "" : z_n.dot_string_s(data_ni.name_s)+equal_s)+z_mt_n.sql_data_s(data_ni,""));
  }
  public string sql_data_all_s(string sep_si,char mark_ci,int name_ii,string chg_si) {
    int i;
    string s_s="";
    ii_zz_l sep_s_n=new ii_zz_l();
    sep_s_n.s=" ";
    // For the 'K' mark, matching items in set_a are emitted before those in data_a.
    if(mark_ci=='K') {
      for(i=1; z_n.count(set_a) > i; i++) {
        if(((ii_data_l)z_n.get_n(set_a,i)).mark1_c=='K') {
          s_s+=sql_data_s(sep_s_n,(ii_data_l)z_n.get_n(set_a,i),sep_si,name_ii,chg_si);
        }
      }
    }
    for(i=1; z_n.count(data_a) > i; i++) {
      if(mark_ci==((ii_data_l)z_n.get_n(data_a,i)).mark1_c) {
        s_s+=sql_data_s(sep_s_n,(ii_data_l)z_n.get_n(data_a,i),sep_si,name_ii,chg_si);
      }
    }
    return(s_s);
  }

  //START

  public bool password_b(int sw_ii) {
    int i=0;
    string person_s="";
    string password_s="";
    if(z_n.sw_cgi==0) {
      person_s=((ii_data_l)z_n.get_n(z_n.security_a,PERSON)).data_s;
      password_s=((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).data_s;
    }
    else {
      person_s=z_n.upper_s(z_n.person_cgi_s);
      password_s=z_n.upper_s(z_n.password_cgi_s);
    }
    string pwd_s="";
    // Stamps the last-use time and computer name. Each UPDATE below reuses this text.
    string set_s="SYSTEM_USE_DATE17="+z_mt_n.db_n.now17_s+
      ",SYSTEM_USE_COMPUTER="+z_mt_n.sql_char_s(z_n.computer_s);
    if(sw_ii!=1) {
      // The result columns are: 0 password, 1 security mark, 2 name, 3 permission, 4 status, 5
      // error count. Status is the begin date if it is still in the future, the end date if it has
      // passed, "LIMIT" if the password limit has passed, and blank otherwise. Login fails unless
      // exactly one row is found.
      if(
        z_mt_n.sql_n.sql_dbo_zzzz("SELECT "+(z_n.db_c!='D' ? "" : "CAST(")+
          "SYSTEM_PASSWORD"+(z_n.db_c!='D' ? "" : " AS VARCHAR(16))")+
          ",SYSTEM_SECURITY_MARK,SYSTEM_PERSON_NAME,"+(z_n.db_c!='D' ? "" : "CAST(")+
          "SYSTEM_PERMISSION"+(z_n.db_c!='D' ? "" : " AS VARCHAR(4))")+
          ",CASE WHEN SYSTEM_BEGIN_DATE>"+z_mt_n.db_n.now8_s+" THEN SYSTEM_BEGIN_DATE "+
          " WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<"+z_mt_n.db_n.now8_s+
          " THEN SYSTEM_END_DATE WHEN SYSTEM_PASSWORD_LIMIT_DATE!=' ' AND SYSTEM_PASSWORD_LIMIT_DATE<"+
          z_mt_n.db_n.now8_s+" THEN 'LIMIT' ELSE ' ' END,"+
          "SYSTEM_ERROR_COUNT FROM "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+"_I_SECURITY_TABLE WHERE SYSTEM_PERSON="+
          z_mt_n.sql_char_s(person_s)+" AND SYSTEM_SECURITY_MARK IN('PERSON','ADMIN','GUEST') AND Z_CANCEL=' '")!=0) {
        return(false);
      }
      if(z_n.db_record_cnt!=1) {
        return(false);
      }
      if(z_n.sw_cgi==0) {
        // Shows "Change Password" for LIMIT, "Person <date>" for a date, and nothing for a blank
        // status. Any nonblank status is shown in red.
        display_v(!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,4),"LIMIT") ?
          (z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,4),"") ? "" :
          "Person "+z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a,4),1)) : "Change Password",2,10+
          ((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).column+z_mt_n.txt_password_cnt,17,
          !z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,4),"") ? 'R' : 'N');
        // The stored error count, for example "3", is shown as "3/5". A count of 5 or a LIMIT
        // status starts job ZZZZ010121 for this person, and a count above 4 rejects the login.
        i=z_n.to_int((string)z_n.get_n(z_mt_n.sql_n.sql_a,5),'+',5,0);
        if(i==5 || z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,4),"LIMIT")) {
          z_mt_n.process_i("ZZZZ010121","ZZZZZZ_ARG_PERSON="+
            z_n.arg_set_s(person_s),"REAL");
        }
        display_v(i <= 0 ? "" : (string)z_n.get_n(z_mt_n.sql_n.sql_a,5)+"/5",
          2,6+((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).column+z_mt_n.txt_password_cnt,3,i >= 5 ? 'R' : 'N');
        if(i > 4) {
          return(false);
        }
      }
      // Any nonblank status rejects the login, even after the change-password job has been
      // started.
      if(!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,4),"")) {
        return(false);
      }
      pwd_s=ii_password_l.pwd_s(person_s,z_n.setup_s,password_s,z_n);
      string zz=(string)z_n.get_n(z_mt_n.sql_n.sql_a,0);
      // The stored password is padded with spaces to 16 characters before it is compared with the
      // computed value.
      while(z_n.length(zz) < 16) {
        zz+=" ";
      }
      if(!z_n.equal_b(pwd_s,zz)) {
        // On a mismatch in screen mode, the database count is raised only while it is below 5, and
        // the shown count becomes i+1. In CGI mode the count is not changed.
        if(z_n.sw_cgi==0) {
          if(i < 5) {
            z_mt_n.sql_n.sql_dbo_zzzz("UPDATE "+z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+
              "_I_SECURITY_TABLE SET "+set_s+
              ",SYSTEM_ERROR_COUNT=SYSTEM_ERROR_COUNT+1 WHERE SYSTEM_PERSON="+
              z_mt_n.sql_char_s(person_s));
          }
          i++;
          display_v(""+i+"/5",2,6+((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).column+
            z_mt_n.txt_password_cnt,3,i >= 5 ? 'R' : 'N');
        }
        return(false);
      }
      i=0;
      z_n.person_security_s=(string)z_n.get_n(z_mt_n.sql_n.sql_a,1);
      z_n.person_name_s=(string)z_n.get_n(z_mt_n.sql_n.sql_a,2);
      z_n.person_permission_s=(string)z_n.get_n(z_mt_n.sql_n.sql_a,3);
      if(!z_n.equal_b(z_n.person_s,person_s)) {
        z_n.person_s=person_s;
      }
      if(z_n.sw_cgi==0) {
        display_v(z_n.person_name_s,1,1,16,'N');
      }
      z_mt_n.pass_date_s=z_n.substring_s(z_n.date_time_s(z_n.date_time_now_s(),0),0,8);
    }
    // When security_check_b fails, the person needs an active row for this job. If there is none,
    // access goes through a group linked to this job. In both cases a nonblank date status rejects
    // the login, and the matching row gets the use stamp.
    if(!security_check_b()) {
      if(
        z_mt_n.sql_n.sql_dbo_zzzz("SELECT "+
          "CASE WHEN SYSTEM_BEGIN_DATE>"+z_mt_n.db_n.now8_s+" THEN SYSTEM_BEGIN_DATE "+
          " WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<"+z_mt_n.db_n.now8_s+
          " THEN SYSTEM_END_DATE ELSE ' ' END FROM "+
          z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+
          "_I_SECURITY_J_TABLE WHERE SYSTEM_PERSON="+z_mt_n.sql_char_s(person_s)+
          " AND SYSTEM_JOB="+z_mt_n.sql_char_s(z_n.job_s)+" AND Z_CANCEL=' '")!=0) {
        return(false);
      }
      if(1 > z_n.db_record_cnt) {
        if(
          z_mt_n.sql_n.sql_dbo_zzzz("SELECT CASE WHEN SYSTEM_BEGIN_DATE>"+z_mt_n.db_n.now8_s+
            " THEN SYSTEM_BEGIN_DATE  WHEN SYSTEM_END_DATE!=' ' AND SYSTEM_END_DATE<"+
            z_mt_n.db_n.now8_s+" THEN SYSTEM_END_DATE ELSE ' ' END,G2.SYSTEM_GROUP FROM "+
            z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+
            "_I_SECURITY_G_TABLE G2,"+
            z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+
            "_I_SECURITY_G_J_TABLE G3 WHERE "+
            "SYSTEM_PERSON="+z_mt_n.sql_char_s(person_s)+" AND SYSTEM_JOB="+z_mt_n.sql_char_s(z_n.job_s)+" AND "+
            "G2.SYSTEM_GROUP=G3.SYSTEM_GROUP AND G2.Z_CANCEL=' ' AND G3.Z_CANCEL=' ' "+
            "ORDER BY 1")!=0) {
          return(false);
        }
        if(1 > z_n.db_record_cnt) {
          return(false);
        }
        // Only the first result row's status and group are used. That group's row is the one that
        // gets the use stamp.
        if(!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),"")) {
          if(z_n.sw_cgi==0) {
            display_v("Group "+z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),1),
              2,10+((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).column+
              z_mt_n.txt_password_cnt,17,'R');
          }
          return(false);
        }
        z_mt_n.sql_n.sql_dbo_zzzz("UPDATE "+
          z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+
          "_I_SECURITY_G_TABLE SET "+set_s+
          " WHERE SYSTEM_PERSON="+z_mt_n.sql_char_s(person_s)+" AND SYSTEM_GROUP="+
          z_mt_n.sql_char_s((string)z_n.get_n(z_mt_n.sql_n.sql_a,1)));
      }
      else {
        if(!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),"")) {
          if(z_n.sw_cgi==0) {
            display_v("Job "+z_n.date_time_edit_s((string)z_n.get_n(z_mt_n.sql_n.sql_a,0),1),
              2,10+((ii_data_l)z_n.get_n(z_n.security_a,PASSWORD)).column+z_mt_n.txt_password_cnt,17,'R');
          }
          return(false);
        }
        z_mt_n.sql_n.sql_dbo_zzzz("UPDATE "+
          z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+
          "_I_SECURITY_J_TABLE SET "+set_s+
          "  WHERE SYSTEM_PERSON="+z_mt_n.sql_char_s(person_s)+" AND SYSTEM_JOB="+z_mt_n.sql_char_s(z_n.job_s));
      }
    }
    // Reached on every successful path, including sw_ii 1. It resets the error count, removes
    // paint layer 2 and marks the session as checked.
    z_mt_n.sql_n.sql_dbo_zzzz("UPDATE "+
      z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+
      "_I_SECURITY_TABLE SET "+set_s+
      ",SYSTEM_ERROR_COUNT=0 WHERE SYSTEM_PERSON="+z_mt_n.sql_char_s(person_s));
    paint_list_n.remove_v(2,z_n);
    sw_security_b=true;
    return(true);
  }
  /// <summary>
  /// Passes for ADMIN, or for PERSON when menu security is "P", provided the menu permission is
  /// "ZZZZ" or equals the person's permission. In TEST mode, a non-guest also passes when either
  /// permission is "ZZZZ" or equal to the other, unless the menu is "A" and the person is not
  /// ADMIN.
  /// </summary>
  private bool security_check_b() {
    if(z_n.equal_b(z_n.person_security_s,"ADMIN") ||
        z_n.equal_b(z_n.menu_security_s,"P") && z_n.equal_b(z_n.person_security_s,"PERSON")) {
      if(z_n.equal_b(z_n.menu_permission_s,"ZZZZ",z_n.person_permission_s)) {
        return(true);
      }
    }
    if(z_n.equal_b(z_n.test_s,"TEST") && !z_n.equal_b(z_n.person_security_s,"GUEST")) {
      if(z_n.equal_b(z_n.person_permission_s,"ZZZZ",z_n.menu_permission_s) ||
          z_n.equal_b(z_n.menu_permission_s,"ZZZZ",z_n.person_permission_s)) {
        if(!z_n.equal_b(z_n.menu_security_s,"A") || z_n.equal_b(z_n.person_security_s,"ADMIN")) {
          return(true);
        }
      }
    }
    return(false);
  }
  //DISPLAY

  public void display_time_v() {
    // Keeps the first 16 characters of the edited server time and draws them at row 1, column 62.
    z_mt_n.time_s=
      z_n.substring_s(z_n.date_time_edit_s(z_mt_n.sql_n.sql_time_s(),1),0,16);
    display_v(z_mt_n.time_s,1,62, 16,'N');
  }

  public void set_record_cnt_first_v() {
    set_record_cnt_v(0);
  }
  public void set_record_cnt_v() {
    set_record_cnt_v(1);
  }
  /// <summary>
  /// Record number = form_max*(page_now-1)+line_now, plus the line and column offsets. For example,
  /// form_max 10, page 3, line_now 2, line_cnt 3, column_cnt 2 and line_occurs 5 give 20+2+2+5=29.
  /// Mode 0 first resets line_cnt and column_cnt to 1.
  /// </summary>
  private void set_record_cnt_v(int sw_ii) {
    record_cnt=form_max*(page_now-1)+line_now;
    if(sw_ii==0) {
      line_cnt=column_cnt=1;
    }
    else {
      record_cnt+=line_cnt-1+(column_cnt-1)*line_occurs;
    }
  }
  public int section_color() {
    // Coloring applies only in the DATA, SQL and START kinds. It runs with tracing off and
    // restores the kind, real_test_s and trace flag afterwards.
    if(!z_n.equal_b(now_kind_s,"DATA","SQL","START")) {
      return(0);
    }
    string save_now_kind_s=now_kind_s;
    string save_real_test_s=z_n.real_test_s;
    string save_sw_trace_s=z_n.sw_trace_s;
    now_kind_s="COLOR";
    z_n.sw_trace_s="0";
    int wei_ii=section_n.section("COLOR",(ii_data_l)z_n.get_n(etc_a,COLOR),0);
    now_kind_s=save_now_kind_s;
    z_n.real_test_s=save_real_test_s;
    z_n.sw_trace_s=save_sw_trace_s;
    return(wei_ii);
  }
  /// <summary>
  /// Turns screen coordinates into form coordinates in place. Rows above scroll_y_line_top are
  /// fixed and accepted unchanged. For example, with top 5 and offset 10, y 12 becomes 2, which is
  /// above the top, so false is returned.
  /// </summary>
  public bool scroll_set_b(ii_zz_l x_ni,ii_zz_l y_ni) {
    if(sw_y_scroll==1) {
      if(y_ni.i < scroll_y_line_top) {
        return(true);
      }
      y_ni.i-=scroll_y_offset;
      if(y_ni.i < scroll_y_line_top) {
        return(false);
      }
    }
    // Without horizontal scrolling, or at or above click_set_bottom, x is left unshifted.
    if(sw_x_scroll==0 || y_ni.i <= click_set_bottom) {
      return(true);
    }
    x_ni.i-=scroll_x_offset;
    if(x_ni.i > form_x_max) {
      return(false);
    }
    return(true);
  }
  /// <summary>
  /// Returns the query status. The keep value and cancel mark for this computer and name are read
  /// from sql_a.
  /// </summary>
  public int get_keep(string name_si) {
    return(z_mt_n.sql_n.sql_dbo_zzzz_real_test("SELECT SYSTEM_KEEP,Z_CANCEL FROM "+
      z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+
      "_KEEP_TABLE WHERE "+
      "SYSTEM_COMPUTER="+z_mt_n.sql_char_s(z_n.computer_s)+" AND SYSTEM_NAME="+
      z_mt_n.sql_nchar_s(name_si)));
  }
  public bool set_keep_b(string name_si,string data_si) {
    // Both limits use form_length: 30 for the name and 80 for the value.
    if(z_n.form_length(name_si) > 30) {
      z_n.err_s="over (from length(NAME)>30) (!"+name_si+")";
      return(false);
    }
    if(z_n.form_length(data_si) > 80) {
      z_n.err_s="over (from length(VALUE)>80) (!"+name_si+")";
      return(false);
    }
    get_keep(name_si);
    // Anything other than two result values is treated as no existing row, so a new one is
    // inserted. A row with a nonblank Z_CANCEL is updated in ADD mode, and any other row in CHANGE
    // mode.
    if(z_n.count(z_mt_n.sql_n.sql_a)!=2) {
      if(z_mt_n.sql_n.sql_dbo_zzzz_real_test("INSERT INTO "+
          z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+
          "_KEEP_TABLE("+z_mt_n.z_insert_name_s()+
          ",SYSTEM_COMPUTER,SYSTEM_NAME,SYSTEM_KEEP)VALUES("+z_mt_n.z_insert_value_s()+
          ","+z_mt_n.sql_char_s(z_n.computer_s)+","+z_mt_n.sql_nchar_s(name_si)+","+
          z_mt_n.sql_nchar_s(data_si)+")")!=0) {
        return(false);
      }
    }
    else {
      if(z_mt_n.sql_n.sql_dbo_zzzz_real_test("UPDATE "+
          z_mt_n.sql_n.m_real_dbo_zzzzzz_s()+
          "_KEEP_TABLE SET "+
          z_mt_n.z_update_s(!z_n.equal_b((string)z_n.get_n(z_mt_n.sql_n.sql_a,1),"") ? "ADD" : "CHANGE","","")+
          ",SYSTEM_KEEP="+z_mt_n.sql_nchar_s(data_si)+" WHERE SYSTEM_COMPUTER="+
          z_mt_n.sql_char_s(z_n.computer_s)+" AND SYSTEM_NAME="+
          z_mt_n.sql_nchar_s(name_si))!=0) {
        return(false);
      }
    }
    return(true);
  }

  /// <summary>
  /// Accepts a single data name, or two names joined by exactly one of + - * / %. Each name is
  /// resolved through get_data_b and parsed as an integer. For example, A-B with 7 and 3 stores 4,
  /// but with 3 and 7 it fails as "not plus".
  /// </summary>
  public bool compute_b(ii_zz_l i_ni,string s_si) {
    char[] s1_ci={'+','-','*','/','%'};
    int i=0, i_ii, i1_ii=0;
    string[] s_sx=new string[2];
    ii_zz_l s1_ni=new ii_zz_l();
    ii_zz_l zz=new ii_zz_l();
    if((i=z_n.index_any(s_si,s1_ci)) != -1) {
      if(z_n.index_any(z_n.substring_s(s_si,i+1),s1_ci) != -1) {
        z_n.err_s="only one (+-*/%)";
        return(false);
      }
      s_sx=z_n.split_sx(s_si,z_n.get_c(s_si,i));
      if(!get_data_b(s1_ni,zz,s_sx[0])) {
        z_n.err_s="not found (data name) ("+s_sx[0]+") ";
        return(false);
      }
      i_ii=z_n.to_int(z_n.trim_s(s1_ni.s),'-',0,0);
      if(!z_n.return_b) {
        z_n.err_s="not numeric ("+z_n.trim_s(s1_ni.s)+")";
        return(false);
      }
      if(!get_data_b(s1_ni,zz,s_sx[1])) {
        z_n.err_s="not found (data name) ("+s_sx[1]+") ";
        return(false);
      }
      i1_ii=z_n.to_int(z_n.trim_s(s1_ni.s),'-',0,0);
      if(!z_n.return_b) {
        z_n.err_s="not numeric ("+z_n.trim_s(s1_ni.s)+")";
        return(false);
      }
      if(z_n.get_c(s_si,i)=='+') {
        i_ii+=i1_ii;
      }
      else if(z_n.get_c(s_si,i)=='-') {
        i_ii-=i1_ii;
      }
      else if(z_n.get_c(s_si,i)=='*') {
        i_ii*=i1_ii;
      }
      else if(i1_ii==0) {
        z_n.err_s="zero divide ("+s_si+")";
        return(false);
      }
      else if(z_n.get_c(s_si,i)=='/') {
        i_ii/=i1_ii;
      }
      else {
        i_ii%=i1_ii;
      }
    }
    else {
      if(!get_data_b(s1_ni,zz,s_si)) {
        z_n.err_s="not found (data name) ("+s_si+") ";
        return(false);
      }
      i_ii=z_n.to_int(z_n.trim_s(s1_ni.s),'-',0,0);
      if(!z_n.return_b) {
        z_n.err_s="not numeric ("+z_n.trim_s(s1_ni.s)+")";
        return(false);
      }
    }
    if(0 > i_ii) {
      z_n.err_s="not plus ("+s_si+"="+i_ii+")";
      return(false);
    }
    i_ni.i=i_ii;
    return(true);
  }
  /// <summary>
  /// Saves the current kind, list and count in fields, runs the section on etc_a, and then restores
  /// them. It traces only when the kind differs from the last traced kind.
  /// </summary>
  public int section(string kind_si,int cnt_ii) {
    int wei_ii;
    save_now_kind_s=now_kind_s;
    save_now_a=now_a;
    save_now_cnt=now_cnt;
    now_kind_s=kind_si;
    now_a=etc_a;
    now_cnt=cnt_ii;
    if(!z_n.equal_b(section_nld_kind_s,now_kind_s)) {
      z_mt_n.trace_v(0,"*=("+z_n.to_string_s(
        z_n.count(z_mt_n.program_list_n.a))+","+now_kind_s+")=*");
      section_nld_kind_s=now_kind_s;
    }
    z_n.set_s= !z_n.equal_b(now_kind_s,"SET") ? "" : "S";
    // The resume position modori_prog is used once and then cleared. If the section ends with
    // sw_program -2, the cursor and kind are stored so that the next call can resume there.
    wei_ii=section_n.section(modori_prog);
    modori_prog=0;
    if(z_n.sw_program== -2) {
      modori_prog=z_n.prog_n.i;
      modori_now_kind_s=kind_si;
    }
    now_kind_s=save_now_kind_s;
    now_a=save_now_a;
    now_cnt=save_now_cnt;
    return(wei_ii);
  }

  //LINE

  public void set_line_column_v() {
    line=line_start+line_offset*(line_cnt-1);
    column=column_offset*(column_cnt-1);
  }

  //ETC

  public bool read_etc_b() {
    find_name_i=0;
    int i=0;
    if(!z_mt_n.init_sw_b()) {
      return(false);
    }
    if(!z_mt_n.init_fix_b()) {
      return(false);
    }
    if(!find_name_b("ZZZZZZ_VERSION1",z_n.fix_a)) {
      z_n.err_s="not found (data name) (@ZZZZZZ_VERSION1)";
      return(false);
    }
    i=z_n.to_int(find_name_data_n.data_s,'+',0,0);
    if(!z_n.return_b) {
      z_n.err_s="not numeric (@ZZZZZZ_VERSION1)";
      return(false);
    }
    if(i!=ii_version_l.VERSION1) {
      z_n.err_s="not equal (@ZZZZZZ_VERSION1("+i+") != "+ii_version_l.VERSION1+")";
      return(false);
    }
    if(!z_n.equal_b(z_n.job_s,"ZZZZ010511","ZZZZ010531","ZZZZ010121","ZZZZ010137")) {
      if(!find_name_b("ZZZZZZ_VERSION2",z_n.fix_a)) {
        z_n.err_s="not found (data name) (@ZZZZZZ_VERSION2)";
        return(false);
      }
      i=z_n.to_int(find_name_data_n.data_s,'+',0,0);
      if(!z_n.return_b) {
        z_n.err_s="not numeric (@ZZZZZZ_VERSION2)";
        return(false);
      }
      if(i > ii_version_l.VERSION2) {
        z_n.err_s="over (version) (@ZZZZZZ_VERSION2("+i+") > "+ii_version_l.VERSION2+
          ") old version ok (ZZZZ010121,ZZZZ010137,ZZZZ010511,ZZZZ010531)";
        return(false);
      }
    }
    return(true);
  }
}
