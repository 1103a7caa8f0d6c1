using System.Windows.Forms;

#region " I27MENU "

#if i27menu

public partial class ii_program_l
{
  public
  void main_v(
      Keys keys_ni, // IN:キー値
      bool shift_bi, // IN:シフト状態(TRUE,FALSE)
      int sw_ii // IN:キー操作後に実行（0:しない,1:する）
      )

{
  int step_where = 1;
  int step_section = 2;
  int step_cancel_check = 3;
  int step_next = 4;
  int step_end_check = 5;
  int step_test = 6;
  int step_after_test = 7;
  int step_program = 8;
  int step_after_program = 9;
  int step_set_end = 10;
  int step_data_cancel = 11;
  int step_start = 12;
  int step_set_cancel = 13;
  int step_line_column = 14;
  int step_keys_none = 15;
  int step_keyboard = 16;
  int step_input = 17;
  int step = 0;

  sw_caret_keep = 0;

  if(0 < modori_prog){
    section_nld_kind_s = "";
    if(z_n.equal_b(modori_now_kind_s,"DATA","SET","START")){
      keys_ni = modori_keys;
      step = step_section;
    }
    else if(z_n.equal_b(modori_now_kind_s,"BEGIN")){
      begin2_v();
      return;
    }
    else if(z_n.ends_with_b(modori_now_kind_s,"TEST")){
      step = step_test;
    }
    else if(z_n.starts_with_b(modori_now_kind_s,"STOP")){
      step = step_program;
    }
    if(0 == step){
      modori_prog = 0;
    }
  }

  if(0 == step){
  for(;;){
    if(0 != z_mt_n.listbox_n.sw){
      z_mt_n.listbox_n.clear_v();
    }

    if(0 == sw_ii){
      if(z_n.sw_return_sql != 2){
        step = step_end_check;
        break;
      }
      z_n.sw_return_sql = 0;
      if(z_n.equal_b(this.program_s, "NOT"))
      {
        step = step_end_check;
        break;
      }
      this.begin_set_b(set_start);
      page_s = "PAGE";
      keys_ni = Keys.Enter;
    }

    this.display_v(2);

    if(Keys.Enter == keys_ni){
      step = step_where;
      break;
    }

    if(Keys.Escape == keys_ni){
      if( z_n.equal_b(this.program_s,"INPUT")
      && z_n.equal_b(this.now_kind_s, "DATA")){
        step = step_data_cancel;
        break;
      }
      if(z_n.equal_b(this.now_kind_s, "JUDGE")){
        if(this.sw_set_input_b || z_n.equal_b(this.program_s,"NOT")){
          this.display_v("",2,1,1,'N');
        }
        if(z_n.equal_b(this.program_s,"INPUT")){
          // The record is painted again on its own line, not on JUDGE's line 0.
          now_kind_s = "START";
          this.set_line_column_v();
          this.data_cancel_v("DATA");
          step = step_start;
          break;
        }

        if(-1 != this.data_input_end_cnt){
          this.begin_data_v();
          step = step_end_check;
          break;
        }
      }
      if('M' == z_mt_n.program_c){
        this.keyboard_n.auto_v(1,"00");
        step = step_where;
        break;
      }
      z_n.sw_program = z_n.count(z_mt_n.program_list_n.a) - 1;
      return;
    }

    if(z_n.equal_b(this.now_kind_s, "JUDGE")){
      step = step_keys_none;
      break;
    }

    if(Keys.Tab == keys_ni && !shift_bi && z_n.equal_b(this.now_kind_s, "SET","DATA")){
      step = step_where;
      break;
    }

    break;
    }
  }

  if(0 == step){
    string z_now_kind_ss = now_kind_s;

    if(z_now_kind_ss == "SET"
    && (Keys.None == keys_ni || this.now_cnt == set_input_start))
    {
        if(Keys.Up == keys_ni){
          if( ! z_n.equal_b(page_s,"LINE") && ! shift_bi ){
            this.scroll_y_page_up_v(1);
          }
          else{
            this.scroll_y_line_up_v(1);
          }
          if(z_n.SW_ABORT == z_mt_n.sw_err){
            return;
          }
          step = step_keys_none;
        }
        else if(Keys.Down == keys_ni){
          if( ! z_n.equal_b(page_s,"LINE") && ! shift_bi ){
            this.scroll_y_page_down_v(1);
          }
          else{
            this.scroll_y_line_down_v(1);
          }
          if(z_n.SW_ABORT == z_mt_n.sw_err){
            return;
          }
          step = step_keys_none;
        }
        else if(Keys.Left == keys_ni){
          if( z_n.equal_b(program_s,"INPUT")){
            if( z_n.equal_b(1,this.CONTROL_IX[C_2]
                            ,this.CONTROL_IX[C_MAX])){
              if(0 < this.record_max){
                step = step_set_cancel;
              }
              else{
                step = step_keys_none;
              }
            }
            else if(0 < this.sql_column_cnt_ix[0]){
              step = step_set_cancel;
            }
            else{
              step = step_keys_none;
            }
          }
          else if(z_n.equal_b(program_s,"OUTPUT") && 1 == this.CONTROL_IX[C_0]){
            if(0 < this.record_max){
              step = step_set_cancel;
            }
            else{
              step = step_keys_none;
            }
          }
          else{
            if(z_n.equal_b(page_s,"LINE")){
              page_s = "PAGE";
            }
            else{
              page_s = "LINE";
            }
            step = step_keys_none;
          }
        }
        else if(Keys.None == keys_ni){
          step = step_keys_none;
        }
        else if(keyboard_start_cnt != -1){
          now_cnt = keyboard_start_cnt;
          step = step_end_check;
        }
    }
    else if(z_now_kind_ss == "SET" || z_now_kind_ss == "DATA")
    {
      if(Keys.Up == keys_ni){
        if(keyboard_start_cnt != -1){
          now_cnt = keyboard_start_cnt;
          step = step_end_check;
        }
      }
      else if(Keys.Left == keys_ni || (Keys.Tab == keys_ni && true == shift_bi)){
        if( -1 != now_n.left_cnt){
          now_cnt = now_n.left_cnt;
        }
        step = step_keys_none;
      }
      else if(Keys.None == keys_ni){
        step = step_keys_none;
      }
    }
    else if(z_now_kind_ss == "START")
    {
      if(Keys.None != keys_ni || true == sw_click_program_b){

        now_n.data_s = "";
        display_v(0);
        if(Keys.Tab == keys_ni || Keys.Right == keys_ni){
          bool sw_same = false;
          if(1 < column_occurs){
            if( false == shift_bi){
              if(column_cnt == column_occurs
              || (z_n.equal_b(program_s,"OUTPUT")
              ||  z_n.equal_b(1,this.CONTROL_IX[C_2],this.CONTROL_IX[C_MAX]))
                 && record_cnt + line_occurs > record_max){
                column_cnt = 1;
              }
              else{
                column_cnt = column_cnt + 1;
              }
            }
            else if(1 < column_cnt){
              column_cnt = column_cnt - 1;
            }
            else{
              int column_new = column_occurs;
              if( z_n.equal_b(this.program_s,"OUTPUT") ||
                  z_n.equal_b(   1,this.CONTROL_IX[ C_2],this.CONTROL_IX[ C_MAX])){
                column_new = column_occurs;
                while(record_cnt + line_occurs * (column_new - column_cnt) > record_max){
                  column_new = column_new - 1;
                }
                if(column_new == column_cnt){
                  sw_same = true;
                }
              }
              if(!sw_same){
                column_cnt = column_new;
              }
            }
            if(!sw_same){
              this.set_record_cnt_v();
            }
          }
          if(!sw_same){
            step = step_line_column;
          }
        }
        else if(sw_click_program_b){
          sw_click_program_b = false;
          line_cnt = click_line_cnt;
          column_cnt = click_column_cnt;
          this.set_record_cnt_v();
          step = step_line_column;
        }
        else if(Keys.Down == keys_ni){
          if(record_down_limit <= record_cnt){
            step = step_keys_none;
          }
          else{
          record_cnt = record_cnt + 1;
          if(line_cnt < line_occurs){
            line_cnt = line_cnt + 1;
          }
          else if(column_cnt < column_occurs){
            line_cnt = 1;
            column_cnt = column_cnt + 1;
          }
          else if(sql_cnt_ix[0] + sql_column_cnt_ix[0] < z_n.count(sql0_a)-1){
              scroll_y_line_down_v(0);
              if(z_n.SW_ABORT == z_mt_n.sw_err){
                return;
              }
          }
          step = step_line_column;
          }
        }
        else if(Keys.Up == keys_ni){
          if(record_cnt == 1){
            step = step_keys_none;
          }
          else{
          record_cnt = record_cnt - 1;
          if(1 < line_cnt){
            line_cnt = line_cnt - 1;
          }
          else if(1 < column_cnt){
            line_cnt = line_occurs;
            column_cnt = column_cnt - 1;
          }
          else if(0 < sql_cnt_ix[0]){
              scroll_y_line_up_v(0);
              if(z_n.SW_ABORT == z_mt_n.sw_err){
                return;
              }
          }
          step = step_line_column;
          }
        }
        else if(Keys.Left == keys_ni){
          begin_set_b(set_start);
          page_s = "PAGE";
          step = step_keys_none;
        }
        else if(Keys.Home == keys_ni){
          set_record_cnt_first_v();
          step = step_line_column;
        }
        else if(Keys.End == keys_ni){
          record_cnt = form_max * (page_now - 1) + line_now + form_max - 1;
          if(record_cnt <= record_max || z_n.equal_b(program_s, "INPUT")){
            line_cnt = line_occurs;
            column_cnt = column_occurs;
          }
          else{
            record_cnt = record_max - form_max * (page_now - 1) - line_now;
            line_cnt = record_cnt % line_occurs + 1;
            column_cnt = record_cnt / line_occurs + 1;
            record_cnt = record_max;
          }
          step = step_line_column;
        }
      }
      else{
        keys_ni = Keys.Enter;
      }
    }
    else if(z_now_kind_ss == "PASSWORD")
    {
      if(Keys.Up == keys_ni || Keys.Left == keys_ni){
        now_cnt = PERSON;
        step = step_keys_none;
      }
      else if(Keys.None == keys_ni){
        step = step_keys_none;
      }
    }
  }

  for(;;){
  if(step <= step_where){
    if(z_n.SW_OFF != z_mt_n.sw_err){
      step = step_cancel_check;
      continue;
    }
    z_n.err_s = "";
    display_msg_v(0);
    if(z_n.equal_b(now_kind_s,"START")){
      int sql_ix = (record_cnt - 1) * sql_column_cnt_ix[0];
      int z_i = 1;
      while(z_n.count(data_a) > z_i){
        ((ii_data_l)z_n.get_n(data_a, z_i)).data_s =
            sql_column_cnt_ix[0] < z_i
            || z_n.count(sql0_a) <= sql_ix ? "" : (string)z_n.get_n(sql0_a, sql_ix);
        ++z_i;
        ++sql_ix;
      }
      if(0 != this.section(        "SQL" ,  SQL)){ return ;}
      if(z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s,"2","3")){
        this.data_save_v("DATA");
      }
      if( z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s,"1")
      && 0 != CONTROL_IX[C_1_TABLE]
      && 0 != z_mt_n.sql_n.table_1( program_name_key_s, table_s)){
        if(z_n.SW_ABORT == z_mt_n.sw_err){ return; }
        skip_cnt = -1;
        step = step_keys_none;
        continue;
      }
    }

    z_n.x_s = this.z_mt_n.alias_s(
        w_sya_n,
        w_at_n,
        w_ast_n,
        w_amp_n,
        ((ii_data_l)z_n.get_n(now_a, now_cnt)));
    ((ii_data_l)z_n.get_n(now_a, now_cnt)).where_s = w_ast_n.i == 0 && ! z_n.equal_b(z_n.trim_s(((ii_data_l)z_n.get_n(now_a, now_cnt)).data_s),"")
        ? z_mt_n.set_where_s(((ii_data_l)z_n.get_n(now_a, now_cnt)))
        : "";
  }

  if(step <= step_section){
    this.rc = section_n.section( modori_prog );
    modori_prog = 0;
    if( z_n.sw_program == -2 ){
      modori_prog = z_n.prog_n.i;
      modori_now_kind_s = now_kind_s;
      modori_keys = keys_ni;
      return ;
    }
    if(0 != this.rc){
      if(z_n.SW_ABORT == z_mt_n.sw_err){ return; }
      if(0 < exit2_cnt){
        now_cnt = exit2_cnt;
      }
      exit2_cnt = 0;
      skip_cnt = -1;
      step = step_keys_none;
      continue;
    }
    else{
      exit2_cnt = 0;
      if(z_n.equal_b(now_kind_s,"START")
      && z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s,"0")
      && z_n.SW_OFF == z_mt_n.sw_err
      && ( true == z_n.equal_b(z_mt_n.sw_exit,0,1,2,3) )
      || z_n.sw_program == -2
      ){
        if( 0 > z_n.sw_program || z_n.sw_program == z_n.count(z_mt_n.program_list_n.a) ){
          z_mt_n.sw_exit = 0;
          z_n.sw_program = -2;
          return;
        }
      }
      if( 0 != section_color() ){ return; }
    }
  }

  if(step <= step_cancel_check){
    if( data_key_cnt == now_cnt && z_n.equal_b(now_kind_s,"DATA")
    && z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s,"2","")
    && 0 == CONTROL_IX[C_2] && 0 == CONTROL_IX[C_2_KEY]
    && ! z_n.equal_b(table_s,"")
    && ! z_n.equal_b(((ii_data_l)z_n.get_n(now_a, now_cnt)).mark2_c,'O','N')
    ){
      if(0 != z_mt_n.sql_n.sql_usr(this.get_sql_select_s("Z_CANCEL",0),z_n.inp_out_s)){
        z_mt_n.sw_err = z_n.SW_ERROR;
      }
      else if(0 != z_n.db_record_cnt && z_n.equal_b(((string)z_n.get_n(z_mt_n.sql_n.sql_a, 0)),"")){
        z_n.err_s = z_n.substring_s(((string)z_n.get_n(z_n.lang_a, z_mt_n.txt_ng_find)),1);
        z_mt_n.sw_err = z_n.SW_ERROR;
      }
    }
  }

  if(step <= step_next){
    if(z_n.SW_ERROR != z_mt_n.sw_err){}
    else{
      skip_cnt = -1;
      if(keyboard_cnt != -1){
        step = step_keyboard;
        continue;
      }
      else if(z_n.equal_b(program_s,"INPUT") && z_n.equal_b(now_kind_s,"DATA")){
        step = step_data_cancel;
        continue;
      }
      else{
        z_mt_n.sw_err = z_n.SW_ABORT;
      }
    }
    if(z_n.SW_OFF != z_mt_n.sw_err || z_n.sw_program != -1){
      z_mt_n.sw_exit = 0;
      return ;
    }
    if(0 <= z_n.sw_program && z_n.sw_program != z_n.count(z_mt_n.program_list_n.a)){ return ;}
    if(z_n.equal_b(now_kind_s,"START")){
      keyboard_cnt = -1;
      if(z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s,"2","3")){
        if(sw_y_scroll != 0){
          z_mt_n.sc_n.y_scroll_n.set_max_large_v(0,0);
        }
        now_kind_s = "DATA";
        if(0 == z_mt_n.sw_exit){
          now_cnt = now_cnt + 1;
        }
        else{
          now_cnt = exit_cnt;
        }
        keyboard_start_cnt = -1;
      }
      else if(z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s,"1")){
          this.data_save_v("DATA");
          if(sw_y_scroll != 0){
            z_mt_n.sc_n.y_scroll_n.set_max_large_v(0,0);
          }
          now_a = etc_a;
          now_kind_s = "JUDGE";
          line = 0;
          column = 0;
          now_n = ((ii_data_l)z_n.get_n(etc_a, JUDGE));
          now_cnt = JUDGE;
          now_n.check2_s = "1," + 
                       z_n.lang_find_s(           "STOP_1");
          now_n.data_s = "";
          if(this.sw_set_input_b || z_n.equal_b(this.program_s,"NOT")){
            this.display_v("",2,1,1,'W');
          }
      }
      z_mt_n.sw_exit = 0;
      step = step_end_check;
      continue;  
    }
    else{
      exit2_cnt = 0;
      if(0 == z_mt_n.sw_exit){
        now_cnt = now_cnt + 1;
      }
      else if(1 == z_mt_n.sw_exit){
        if(now_cnt == exit_cnt){
          keys_ni = Keys.None;
        }
        now_cnt = exit_cnt;
        z_mt_n.sw_exit = 0;
      }
      else if(2 == z_mt_n.sw_exit){
        z_mt_n.sw_exit = 0;
        exit2_cnt = now_cnt;
        now_cnt = exit_cnt;
        now_n = ((ii_data_l)z_n.get_n(now_a, now_cnt));
        z_mt_n.trace_v(0,"*=(" + z_n.to_string_s(z_n.count(z_mt_n.program_list_n.a)) + "," + now_kind_s + "=" + now_n.name_s + ")(SECTION,EXIT2)=*");
        step = step_where;
        continue;
      }
      else if(3 == z_mt_n.sw_exit){
        now_cnt = exit_cnt;
      }
    }
  }

  if(step <= step_end_check){
    if(now_cnt < z_n.count(now_a)){ step = step_input; continue; }
    if( z_n.equal_b(now_kind_s,"DATA") && z_n.equal_b(program_s,"NOT")
     && !z_n.equal_b(table_s,"") && 0 == CONTROL_IX[C_PROGRAM] ){
      now_a = etc_a;
      now_kind_s = "JUDGE";
      line = 0;
      column = 0;
      now_n = ((ii_data_l)z_n.get_n(etc_a, JUDGE));
      now_cnt = JUDGE;
      if(0 == CONTROL_IX[C_2]){
        now_n.check2_s = "2," + 
                    z_n.lang_find_s(           "STOP_2");
        ((ii_data_l)z_n.get_n(data_a, 0)).data_s = "2";
      }
      else if(0 == CONTROL_IX[C_3]){
        now_n.check2_s = "3," + 
                    z_n.lang_find_s(           "STOP_3");
        ((ii_data_l)z_n.get_n(data_a, 0)).data_s = "3";
      }
      else if(0 == CONTROL_IX[C_1]){
        now_n.check2_s = "1," + 
                    z_n.lang_find_s(           "STOP_1");
        ((ii_data_l)z_n.get_n(data_a, 0)).data_s = "1";
      }
      else{
        ((ii_data_l)z_n.get_n(data_a, 0)).data_s = "";
      }
      now_n.data_s = "";
      if(0 == CONTROL_IX[C_JUDGE]){
        display_v(0);
        step = step_end_check;
        continue;
      }
    }

    if(( !z_n.equal_b(now_kind_s,"JUDGE","DATA") || z_n.equal_b(program_s,"OUTPUT"))
    ){
      step = step_set_end;
      continue;
    }
    rc = 0;
    if(z_n.equal_b(now_kind_s, "JUDGE")){
      if(sw_set_input_b || z_n.equal_b(this.program_s,"NOT")){
        this.display_v("",2,1,1,'N');
      }
    }

    if(0 == CONTROL_IX[C_PROGRAM_TEST] 
    || ! z_n.equal_b(z_n.test_s,"REAL")
    || ! z_n.equal_b(z_n.real_test_s, "REAL")){
      step = step_after_test;
      continue;
    }
  }

  if(step <= step_test){
    this.rc = this.program_i(1,"TEST");
    if( z_n.sw_program == -2 ){
      modori_now_kind_s += "_TEST";
      return ;
    }
    if(z_n.SW_OFF != rc && z_n.SW_ABORT == z_mt_n.sw_err){ return; }
  }
  if( step <= step_after_test && 0 != this.rc ){
    step = step_after_program;
  }
  else{
  if(step <= step_program ){
    rc = program_i(
         this.CONTROL_IX[C_PROGRAM_ERROR],
         z_n.test_s);
    if( z_n.sw_program == -2 ){
      return ;
    }
    if(0 != rc){
      if(z_n.SW_ABORT == z_mt_n.sw_err){ return; }
      if(z_n.SW_OFF == z_mt_n.sw_err){
        z_mt_n.sw_err = z_n.SW_ERROR;
      }
    }
  }
  if(step <= step_after_program){
    if(z_mt_n.program_c == 'J'){
      z_mt_n.sw_use_job = 1;
    }
    ((ii_data_l)z_n.get_n(data_a, 0)).data_s = "";
    if(z_n.equal_b(program_s,"INPUT")){
      step = step_start;
    }
    else{
      if(sw_program_next != 0){
        z_n.sw_program = -2;
        now_cnt = data_start;
        return;
      }
      else if(data_input_end_cnt == -1){
        z_n.sw_program = z_n.count(z_mt_n.program_list_n.a) - 1;
        return;
      }
      else{
      this.begin_data_v();
      this.data_save_v("DATA");
      step = step_input;
      }
    }
  } else

  if(step <= step_set_end ){
    if( z_n.equal_b(now_kind_s,"PASSWORD")){
      if(!password_b(0)){
        now_cnt = PERSON;
        step = step_input;
      }
      else{
        begin2_v();
        return;
      }
    }
    else if(z_n.equal_b(now_kind_s,"SET") && keys_ni != Keys.None){
      if(  ! run_sql_b()){
      if(z_n.SW_ABORT == z_mt_n.sw_err){ return; }
      }
      if(z_mt_n.program_c == 'J'){
        z_mt_n.sw_use_job = 1;
      }
      begin_set_b(set_start);
      keys_ni = Keys.None;
      step = step_input;
    }
    else{
      now_cnt = set_start;
      step = step_keys_none;
    }
  }
  else{
  if(step <= step_data_cancel){
    this.data_cancel_v("DATA");
  }
  if(step <= step_start){
    now_kind_s = "START";
    now_a = data_a;
    now_cnt = 0;
    if(sw_y_scroll != 0){
      z_mt_n.sc_n.y_scroll_n.set_max_large_v(
          this.y_maximum,this.y_largechange);
    }
    step = step_line_column;
  }
  if(step <= step_set_cancel){
    data_cancel_v("SET");
    now_kind_s = "START";
    now_a = data_a;
    now_cnt = 0;
    if(0 != CONTROL_IX[C_0]){
      ((ii_data_l)z_n.get_n(now_a, 0)).check2_s = "0," + 
        z_n.lang_find_s(     "START_0");
    }
    page_s = "LINE";
  }
  if(step <= step_line_column){
    this.set_line_column_v();
  }
  if(step <= step_keys_none){
    keys_ni = Keys.None;
    step = step_input;
  }
  if(step <= step_keyboard){
    z_mt_n.sw_exit = 0;
    now_cnt = keyboard_cnt;
    sw_caret_keep = sw_ii;
    if(keys_ni == Keys.Down){
      keys_ni = Keys.Tab;
      shift_bi = false;
    }
  }
  z_mt_n.sw_keyboard = 0;
  z_mt_n.sw_on_keyboard = 0;

  now_n = ((ii_data_l)z_n.get_n(now_a, now_cnt));
  z_mt_n.trace_v(0,"*=(" + z_n.to_string_s(z_n.count(z_mt_n.program_list_n.a)) + "," + now_kind_s + "=" + now_n.name_s + ")=*");
  section_nld_kind_s = "";
  z_n.x_s = this.z_mt_n.alias_s(
        w_sya_n,
        w_at_n ,
        w_ast_n,
        w_amp_n,
        ((ii_data_l)z_n.get_n(now_a, now_cnt)));
  z_n.set_s= !z_n.equal_b(now_kind_s,"SET") ? "" : "S";
  if( ! z_n.equal_b( ((ii_data_l)z_n.get_n(now_a, now_cnt)).mark2_c,' ','!','/','#')
      && z_mt_n.sw_exit != 3 ){
    step = step_where;
  }
  else
  if(((ii_data_l)z_n.get_n(now_a, now_cnt)).mark1_c == 'K' && z_n.equal_b(((ii_data_l)z_n.get_n(data_a, 0)).data_s,"3")
  ){
    step = step_next;
  }
  else{
    if((z_n.equal_b(now_n.mark2_c,'/','#') && keys_ni == Keys.Down) ||
        true == (z_mt_n.program_c == 'M') ){
      keys_ni = Keys.None;
    }

    display_msg_v(1);
    if(keyboard_cnt < now_cnt){
      now_n.left_cnt = keyboard_cnt;
    }
    if(-1 == keyboard_start_cnt){
      keyboard_start_cnt = now_cnt;
    }
    keyboard_cnt = now_cnt;
    z_mt_n.sw_err = z_n.SW_OFF;
    z_n.err_s = "";
    if( z_mt_n.sw_exit != 0 ){
      now_cnt = exit_cnt;
      z_mt_n.sw_exit = 0;
      step = step_where;
    }
    else{

      if(sw_y_scroll == 2){
        int i_yy = (page_now - 1) * line_occurs + line_now - 1;
        if(0 > i_yy ){
          i_yy = 0;
        }
        else if(z_mt_n.sc_n.y_scroll_n.get_max() < i_yy){
          i_yy = z_mt_n.sc_n.y_scroll_n.get_max();
        }
        z_mt_n.sc_n.y_scroll_n.set_value_v(i_yy);
      }
      display_page_v();
      if(sw_msg != -1){
        if(z_n.equal_b(program_s,"INPUT")){
          z_n.set_v(msg_a, record_cnt, sw_msg);
          this.display_v(z_n.substring_s(((string)z_n.get_n(z_n.lang_a, sw_msg)),1)
                        ,line + ((ii_data_l)z_n.get_n(data_a, 0)).line
                        ,1 + column
                        ,10,'L');
          sw_msg = -1;
        }
        else{
          msg_data_n.data_s = 
                     z_n.substring_s(((string)z_n.get_n(z_n.lang_a, sw_msg)),1);
          display_msg_v(-1);
          sw_msg = -1;
        }
      }

      if(z_n.equal_b(now_kind_s,"START") && z_n.equal_b(program_s,"INPUT")){
        now_n.check2_s = "";
        string koma_suzu = "";
        if(z_n.count(msg_a) > record_cnt){
          if(-2 == (int)z_n.get_n(msg_a, record_cnt)
          ||
             -1 < (int)z_n.get_n(msg_a, record_cnt)
             && 
            '2' == z_n.get_c(((string)z_n.get_n(z_n.lang_a, (int)z_n.get_n(msg_a, record_cnt))),0)){
            if(0 != CONTROL_IX[C_0]){
              now_n.check2_s +=          "0," + 
        z_n.lang_find_s(     "START_0");
              koma_suzu = ",";
            }
            if(0 == CONTROL_IX[C_1]){
              now_n.check2_s +=          koma_suzu + "1," + 
        z_n.lang_find_s(     "START_1");
              koma_suzu = ",";
            }
          }
          if(0 == CONTROL_IX[C_2]){
            now_n.check2_s +=          koma_suzu + "2," + 
        z_n.lang_find_s(     "START_2");
              koma_suzu = ",";

          }
          if(-2 == (int)z_n.get_n(msg_a, record_cnt)
          ||
             -1 < (int)z_n.get_n(msg_a, record_cnt)
             && 
            '2' == z_n.get_c(((string)z_n.get_n(z_n.lang_a, (int)z_n.get_n(msg_a, record_cnt))),0)){
            if(0 == CONTROL_IX[C_3]){
              now_n.check2_s +=          koma_suzu + "3," + 
        z_n.lang_find_s(     "START_3");
              koma_suzu = ",";
            }
          }
        }
      }

      if( z_mt_n.listbox_n.listbox(
          line,
          column,
          keys_ni) == 9
      ){
        z_mt_n.sw_err = z_n.SW_ON;
      }
      keyboard_n.keyboard_v(
          now_n,
          line,
          column,
          0,
          sw_caret_keep,
          now_kind_s);
      z_mt_n.sc_n.keyboard_scroll_v();
      if( z_mt_n.listbox_n.sw == 2
          && z_n.count(z_mt_n.listbox_n.data_a) == z_mt_n.listbox_n.offset
          && ! z_n.equal_b(((string)z_n.get_n(z_mt_n.listbox_n.data_a, 0)),"\0")
          && z_n.equal_b(
            now_kind_s,"DATA","SET")
          && now_n.length1 >= z_n.length(
              ((string)z_n.get_n(z_mt_n.listbox_n.data_a, 0)))
      ){
        if(0 >= now_n.length2
        || z_n.length(((string)z_n.get_n(z_mt_n.listbox_n.data_a, 0))) >= now_n.length2
        || z_n.equal_b(now_n.type1_s,"+","-","F")){
            keyboard_n.caret_v(0);
            keyboard_n.auto_v(
              1,
              (string)z_n.get_n(
              z_mt_n.listbox_n.data_a, 0));
        }

      }

      if( z_n.equal_b(now_kind_s,"DATA","SET") 
          && keys_ni == Keys.Down ||
      ( ( z_n.equal_b(now_kind_s,"SET","START")
          || ( z_n.equal_b(now_kind_s,"DATA")
               && z_n.equal_b(program_s,"NOT")
               && sw_data_first_b
            )
        ) 
        && keys_ni == Keys.Enter
      )
     || (
       skip_cnt > now_cnt || z_mt_n.sw_exit != 0
     )) {
        z_mt_n.sw_exit = 0;
        Keys z_keys = Keys.None;
        z_keys = Keys.Tab;
        if( z_n.equal_b(now_kind_s,"DATA")
        && z_n.equal_b(this.program_s,"NOT")
        && sw_data_first_b){
          z_keys = Keys.Enter;
          sw_data_first_b = false;
          keyboard_n.caret_v(0);
          z_mt_n.form_n.repaint_v();
        }

        if(z_mt_n.listbox_n.sw != 0){
          if( ! z_mt_n.listbox_n.key_down_b(keys_ni)){
            if(z_n.SW_OFF == z_mt_n.sw_err){
              z_mt_n.listbox_n.listbox(line, column, Keys.None);
            }
            skip_cnt = -1;
            return ;
          }
        }
        else if(0 != keyboard_n.key_down_v(
                           z_keys,
                           false,false)){
          skip_cnt = -1;
          return;
        }
        display_v(2);
        z_mt_n.sw_on_keyboard = z_mt_n.sw_keyboard = 0;
        step = step_where;
      }
      else{
        if(z_n.equal_b(now_kind_s,"DATA")){
          sw_data_first_b = false;
        }
        skip_cnt = -1;

        if(z_mt_n.sw_exit != 0){
          z_mt_n.sw_exit = 0;
          step = step_where;
        }
        else {
          break;
        }
      }
    }
  }
  }
  }
  }
  z_mt_n.sql_n.sql_close_v(z_n.COMMIT, 1);
  if(z_n.sw_return_sql == 2){
  this.main_v(Keys.Enter, false, 0);
  }
}
}
#endif

#endregion
