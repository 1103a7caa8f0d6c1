/*
 * Pulls the values of chosen element, attribute or key names out of XML or JSON text, using a
 * character-by-character state machine. Names are registered with xml_json_data_v, and text is fed
 * in through the constructor and xml_json_continue_v. Each xml_json_run call scans until every
 * registered name has a value or the text runs out. Values sit in xml_json_data_a in registration
 * order, and xml_json tells the caller whether a full record, part of one or nothing was found.
 * Partial keys and values survive between calls, so the text may arrive in pieces.
 */
using System.Collections;

/// <summary>
/// XMLとJSONの変対クラス
/// </summary>
public class ii_xml_json_l {
  private ii_z_l z_n;

  /// <summary>
  /// 取り出した値を保管する配列
  /// </summary>
  public ArrayList xml_json_data_a     = new ArrayList();
  /// <summary>
  /// 取り出した値の処理状態フラグ
  /// </summary>
  public ArrayList xml_json_sw_a       = new ArrayList();
  /// <summary>
  /// 取り出す値名称
  /// </summary>
  public ArrayList xml_json_name_a     = new ArrayList();
  /// <summary>
  /// 取り出す値名称
  /// </summary>
  public ArrayList xml_json_name_org_a = new ArrayList();

  /// <summary>
  /// 0----最後まで処理した場合　1----継続の必要あり　2----途中データあり
  /// </summary>
  public int xml_json                  = 0;

  private string xml_json_s            = "";
  private int xml_json_cnt             = 0;
  private int xml_json_begin           = 0;
  /// <summary>
  /// psw states: NOT is outside any wanted item, KEY reads a tag or key name, and KEY_CHK skips
  /// spaces before element text. KEY2 and VALUE2 read an XML attribute name and value, VALUE reads
  /// a value, VALUE_CHK decides what follows a '&lt;' inside element text, and KEY_END reads a
  /// closing tag name.
  /// </summary>
  private int NOT       = 0;
  private int KEY       = 1;
  private int KEY_CHK   = 2;
  private int KEY2      = 3;
  private int VALUE2    = 4;
  private int VALUE     = 5;
  private int VALUE_CHK = 6;
  private int KEY_END   = 7;

  private string value_s      = "";  
  private string key_s        = "";
  private string key_keep_s   = "";
  private string key2_s       = "";
  private string key_end_s    = "";
  private string key_end_keep_s= "";
  private int psw      = 0;
  private int skip_qute= 0;
  private int sw_quote = 0;
  /// <summary>
  /// level counts nesting depth. now_level is the depth where a wanted name matched, or -1 when
  /// none did; structure characters deeper than now_level are copied into the value.
  /// </summary>
  private int level    = 0;
  private int now_level=-1;
  /// <summary>
  /// Index in xml_json_name_a of the matched element or key (name_cnt) and of the matched attribute
  /// (name2_cnt), or -1 when the name is not wanted.
  /// </summary>
  private int name_cnt =-1;
  private int name2_cnt=-1;

  /// <summary>
  /// XMLとJSONの変換を初期化を行う
  /// </summary>
  /// <param name="z_ni">SqlContext</param>
  /// <param name="s_si">処理対象文字列</param>
  /// <param name="xml_json_begin_ii">0----XML以外　1----XML</param>
  public ii_xml_json_l(ii_z_l z_ni,string s_si,int xml_json_begin_ii) {
    z_n            = z_ni;
    xml_json_s     = s_si;
    xml_json_begin = xml_json_begin_ii;
  }

  /// <summary>
  /// 取り出す値の名称を設定する
  /// </summary>
  /// <param name="si">取り出す値名称</param>
  public void xml_json_data_v(string si) {
    z_n.add_v(xml_json_data_a,"");
    z_n.add_v(xml_json_name_org_a,si);
    // Only the part after the first dot is compared, upper-cased. In JSON mode it is quoted
    // because JSON keys are collected with their quotes, so "R.ID" becomes ID for XML and ID in
    // quotes for JSON. A name with no dot is used whole.
    z_n.add_v(xml_json_name_a,((1 == xml_json_begin)? "\"":"")+z_n.upper_s(z_n.substring_s(si,z_n.index(si,'.')+1))+((1 == xml_json_begin)? "\"":""));
    z_n.add_v(xml_json_sw_a,0);
  }

  /// <summary>
  /// 残りの文字列に次の文字列をセットする
  /// </summary>
  /// <param name="s_si">処理対象文字列</param>
  public void xml_json_continue_v(string s_si) {
    // Keeps the unscanned rest of the current text and adds the new piece, so nothing is lost
    // after a return in mid-text.
    xml_json_s   = z_n.substring_s(xml_json_s,xml_json_cnt)+s_si;
    xml_json_cnt = 0;
  }

  /// <summary>
  /// 処理対象文字列を処理を行なう
  /// </summary>
  /// <returns>0---正常　1---異常</returns>
  public int xml_json_run() {
    char  c = ' ';

    // The last call handed back a complete record, so a new one begins.
    if (1 == xml_json) xml_json = 0;

    if (0 == z_n.count(xml_json_data_a)) {
      z_n.err_s = "data not found";
      return 1;
    }

    for (;xml_json_cnt < z_n.length(xml_json_s);xml_json_cnt++) {
      c = z_n.get_c(xml_json_s,xml_json_cnt);

      // Tabs are dropped in both modes and never reach keys or values.
      if ('\t' == c) {
        //This Line do not anything
      } else {
        if (0 == xml_json_begin) {
          // In XML mode quotes count only in an attribute value, and only one kind of quote is
          // open at a time. The other quote character inside it is plain text.
          if (VALUE2 == psw && '"' == c)       { if (2 != sw_quote) sw_quote = (0 == sw_quote)? 1:0; }
          else if (VALUE2 == psw && '\'' == c) { if (1 != sw_quote) sw_quote = (0 == sw_quote)? 2:0; }

          if (0 == sw_quote) { 
            if (KEY_CHK == psw) {
              if (' ' == c) continue;
              psw = VALUE;
            }

            // After a '<' in element text, '/' lowers the depth and anything else raises it.
            // Reaching 0 means the wanted element's own closing tag. Otherwise the '<' is put back
            // into the value so nested markup is kept as text.
            if (VALUE_CHK == psw) {
              if      (' '  == c) continue;
              else if ('/'  == c) { if (level > 0) level--;
              } 
              else                     level++;

              if (1 > level) {
                psw = KEY_END;
                continue;
              }
              psw = VALUE;
              value_s +="<";
            }

            if ('<' == c) {
              if      (NOT   == psw) {
                psw = KEY;
                continue;
              }
              else if (VALUE == psw) {
                psw = VALUE_CHK;
                continue;
              } else if (KEY  == psw) continue;
            }

            if (-1 == now_level || now_level >= level) {
              if (' ' == c) {
                // A space ends a tag name that has attributes. A wanted element goes on to read
                // its attributes, and anything else is ignored up to the next '<', so attributes
                // are read only on wanted elements.
                if (KEY == psw) {
                  if      (key_b()) { psw = KEY2;     level = now_level = 1; }
                  else { psw       = NOT;           now_level = -1;        } 
                  continue;
                }
                else if (VALUE2 == psw) { value_b(name2_cnt);  psw = KEY2;    continue; }
              }
              else if ('=' == c) {
                if (KEY2 == psw) {
                  key2_v(); 
                  psw = VALUE2;
                  continue;
                }
              } else if ('>' == c) {
                if (KEY == psw) {
                           if (key_b()) { psw = KEY_CHK;     level = now_level = 1;
                } else { psw = NOT;           now_level = -1;        } continue;
                }
                else if (VALUE2 == psw) { value_b(name2_cnt); psw = VALUE;    continue; }
                else if (KEY_END == psw) {
                  psw = NOT;     now_level = -1;
                  // A closing tag that differs from the opening one, compared without case, stops
                  // the run with error 1.
                  if (key_end_b()){
                    if (value_b(name_cnt)) {
                      // The position moves past '>' so the next call resumes after this record.
                      xml_json_cnt++;
                      return 0;
                    }
                  } else {
                    z_n.err_s = "not equal <"+key_keep_s+">!=</"+key_end_keep_s+">"; 
                    return 1;
                  }
                  continue;
                }
              }
            }
          }
        }
        else {
          // Outside strings, spaces are skipped. A backslash makes the next character plain, so \"
          // does not end a string.
          if (0 == sw_quote && ' ' == c) continue;

          if      (1   == skip_qute) skip_qute = 0;
          else if ('"' == c) sw_quote = (0 == sw_quote)? 1:0;

          else if  ('\\'   == c) skip_qute = 1;
          if (0 == sw_quote) {
            if      ('{' == c || '[' == c) level++;

            if (-1 == now_level || now_level >= level) {
              if (':' == c) {
                if (KEY == psw) {
                  psw = VALUE;
                  // A matching key records the depth of its value, so a nested object or array
                  // under it is captured whole as one value.
                  if (key_b()) now_level = level;
                  else         now_level = -1;
                }
                continue;
              } 
              else if (',' == c || '}' == c) {
                // ',' or '}' ends a value at the matched depth. '}' also leaves the object, and
                // ',' expects the next key.
                if (VALUE == psw) {
                  if ('}' == c) {
                    psw    = NOT;
                    level--;
                  }
                  else psw = KEY;

                  if (value_b(name_cnt)) {
                    xml_json_cnt++;
                    return 0;
                  }
                }
                continue;
              } else if ('{' == c) {
                if (NOT == psw) psw = KEY;
                continue;
              } else if ('[' == c) {
                // An array under a key that is not wanted is entered, so keys of objects inside it
                // are searched too.
                if (VALUE == psw) { if (-1 == now_level) psw = NOT; }
              } else if (']' == c) {
                // After an array left uncollected its key's value ends at ',' or '}' as any
                // other, so the next key of the object is read. Nothing is stored.
                if (NOT == psw) { psw = VALUE; name_cnt = -1; }
              }
            }

            if      ('}' == c || ']' == c) level--;
          }
        }

        if (VALUE == psw || VALUE2 == psw) value_s += c;
        else if (KEY == psw)               key_s   += c;
        else if (KEY2 == psw)              key2_s  += c;
        else if (KEY_END == psw)           key_end_s += c;
      }
    }

    // At the end of the text, xml_json is set from the flags so the caller knows whether to feed
    // more text.
    vml_json_v();
    return 0;
  }

  private bool key_end_b() {
    key_end_s = replace_s(key_end_s);

    key_end_keep_s = key_end_s;
    if (z_n.equal_b(z_n.upper_s(key_keep_s),z_n.upper_s(key_end_s))) {
      key_end_s = "";
      return true;
    }

    key_end_s = "";
    return false;
  }
  private bool key_b() {
    key_s      = replace_s(key_s);
    key_keep_s = key_s;
    // The search runs from the end, so when a name is registered twice the later entry gets the
    // value.
    for(name_cnt =z_n.count(xml_json_name_a)-1;-1 < name_cnt;name_cnt--) {
      if (z_n.equal_b(z_n.upper_s(key_s),(string)z_n.get_n(xml_json_name_a,name_cnt))) {
        break;
      }
    }

    key_s        = "";
    return (-1 == name_cnt)? false:true;
  }
  private void key2_v() {
    key2_s = replace_s(key2_s);
    for(name2_cnt=z_n.count(xml_json_name_a)-1;-1 < name2_cnt;name2_cnt--) {
      if (z_n.equal_b(z_n.upper_s(key2_s),(string)z_n.get_n(xml_json_name_a,name2_cnt))) {
        break;
      }
    }
    key2_s = "";
  }
  private bool value_b(int name_cnt_ii) {
    if (-1 < name_cnt_ii) {
      // Quoted values lose their quotes and are decoded. Values that look like markup or a JSON
      // object, such as "<a>x</a>" or "{...}", are kept as they are, and anything else is decoded.
      if (     z_n.starts_with_b(z_n.trim_s(value_s),"\"")  &&
          z_n.ends_with_b(z_n.trim_s(value_s),"\"")) {
        value_s = z_n.substring_s(z_n.trim_s(value_s),1,z_n.length(z_n.trim_s(value_s))-2);
        value_s = replace_s(value_s);
      }
      else if (!z_n.starts_with_b(z_n.trim_s(value_s),"<") ||
               !z_n.ends_with_b(  z_n.trim_s(value_s),">")) {
        if (!z_n.starts_with_b(z_n.trim_s(value_s),"{") ||
            !z_n.ends_with_b(  z_n.trim_s(value_s),"}")) value_s = replace_s(value_s);
      }

      // A name seen again while other names still lack a value gets the new value after a comma,
      // so two ID elements 1 and 2 give "1,2".
      if (1 == (int)z_n.get_n(xml_json_sw_a,name_cnt_ii)) z_n.set_v(xml_json_data_a,name_cnt_ii,(string)z_n.get_n(xml_json_data_a,name_cnt_ii)+","+value_s);
      else {
        z_n.set_v(xml_json_data_a,name_cnt_ii,value_s);
        z_n.set_v(xml_json_sw_a,name_cnt_ii,1);

        // When this value completes the record, every flag is cleared so the next record starts
        // empty, and true tells the caller to return.
        vml_json_v();
        if (1 == xml_json) {
          for(int i=0;i<z_n.count(xml_json_sw_a);i++) z_n.set_v(xml_json_sw_a,i,0);
        }
      }
    }

    value_s = "";
    return (1 == xml_json)? true:false;
  }
  /// <summary>
  /// xml_json becomes 0 when no name has a value, 1 when all have one and 2 when only some do.
  /// </summary>
  private void vml_json_v() {
    int sw      = 0;
    int sw_want = 0;

    for(int i=0;i<z_n.count(xml_json_sw_a);i++)
      if (0 == (int)z_n.get_n(xml_json_sw_a,i)) sw = 1;
      else sw_want = 1;

    if      (0 == sw_want) xml_json = 0;
    else if (0 == sw     ) xml_json = 1;
    else                   xml_json = 2;
  }

  private string replace_s(string si) {
    if (0 == xml_json_begin) {
      // "&amp;" is decoded last, so "&amp;lt;" becomes "&lt;" and is not decoded a second time.
      return z_n.replace_s(
             z_n.replace_s(
             z_n.replace_s(
             z_n.replace_s(
             z_n.replace_s(si,"&apos;","'"),"&quot;","\""),"&lt;","<"),"&gt;",">"),"&amp;","&");
    } else {
      // The JSON escapes \", \/ and \\ are decoded, so "a\/b" becomes a/b.
      return z_n.replace_s(
             z_n.replace_s(
             z_n.replace_s(si,"\\\"","\""),"\\/","/"),"\\\\","\\");
    }
  }
}
