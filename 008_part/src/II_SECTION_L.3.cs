/*
 * Interprets one brace-delimited list of assignments: entries of the form name=value or
 * name+=value, separated by commas and closed by '}'. Each value is assigned to a data item, to an
 * @attribute of that item, or to a reserved setting; reserved names can also run string searches,
 * conversions, registry and WMI reads. Parsing is driven by edit_word_b and by edit_c, the
 * character that ended the last word. A stage number decides which parts of the loop run for each
 * entry. Errors that do not stop parsing build up in sw_error and error_s and are reported at the
 * closing '}', while fatal ones set statusFlag and leave at once.
 */
using Microsoft.Win32;
using System;
using System.Management;

public partial class ii_section_l
{
    // --------------------------------------------------------------------------------
    //  指定項目
    // --------------------------------------------------------------------------------
    private bool set_set_b(           // ret : set のとき : false
        bool  set_bi                  // in  : true=(dictionary) set
    )
    {
        int   i;
        int   i2;
        int   i3;

        // Only a call with set_bi false resets sw_continue_b; with set_bi true the incoming value
        // is kept as is.
        if (!set_bi)
        {
            sw_continue_b = false;
        }
        // sw_error and error_s hold the first error that does not stop parsing, for the whole
        // block; at the closing '}' they are copied into returnCode and helper.err_s.
        sw_error = helper.SW_OFF;
        error_s = "";
        // Reads the first target name. In non-set mode a word ended by ',' is dropped and the next
        // word is read, so "{,,A=1}" reaches A; set mode demands that the name end with '+' or
        // '='.
        for (;;)
        {
            //                          // set
            if (!edit_word_b(           // ret : ok=true
                    w1_s_n,             // out : name
                    "+=,}"              // in  : end char
                ))
            {
                statusFlag = ABORT;     // abort 
                return false;			// ret : set のとき : false
            }
            // '+' here means the append form "+=", and '=' means plain assignment; any other end
            // character is handled below.
            if (helper.equal_b(edit_c, '+', '='))
            {                           // +=
                break;                  // set of sub = no }
            }
            // In set mode every entry must be an assignment, so a name ended by ',' or '}' aborts.
            if (set_bi)
            {                           // set
                helper.err_s = "'=' not found";
                statusFlag = ABORT;     // abort 
                return false;			// ret : set のとき : false
            }
            //                          // }
            if (helper.equal_b(edit_c, '}'))
            {
                // A '}' before any assignment ends the block with statusFlag CHECK_RC, and the
                // collected error status goes out through returnCode.
                returnCode = sw_error;
                helper.err_s = error_s;
                statusFlag = CHECK_RC;
                sw_continue_b = true;
                return false;			// ret : set のとき : false
            }
        }
        // Stage numbers for the loop below: name resolution, start value, operand reading, trace,
        // then the separator. A block guarded by "stage >= ab" runs whenever ab is at or below
        // that stage, so setting ab and calling continue skips the earlier stages and runs all
        // later ones in turn.
        int ab_l = 1;
        int ab_set = 2;
        int ab_get = 3;
        int ab_data = 4;
        int ab_sub = 5;
        int ab;

        // Starting ab at 0 makes the first entry pass through every stage.
        for (ab = 0;;)
        {
            // Name stage: decides whether the name is a reserved word or a data item, and splits
            // off an @attribute.
            if (ab_l >= ab)
            {                           // 名称
                property_s = "";        // 項目名クリア
                // sw_set keeps the index of the name in the reserved tables, or -1 for an ordinary
                // item; later stages branch on it. A reserved name skips item lookup, so
                // property_s stays empty and w_data_n is left as it was.
                if ((sw_set = helper.index(RESERV_SX, helper.upper_s(w1_s_n.s))) != -1)
                {                       // 予約内部
                    ab = ab_set;
                    continue;			// while 先頭へ
                }
                // Names in the second reserved table are accepted only when program_c is 'F';
                // otherwise the entry ends with ABORT_SET.
                if ((sw_set = helper.index(RESERV2_SX, helper.upper_s(w1_s_n.s))) != -1)
                {                       // 予約外部
                    if (programContext.program_c != 'F')
                    {
                        statusFlag = ABORT_SET; // Abort_set
                        sw_continue_b = true;
                        break;			// break
                    }
                    ab = ab_set;
                    continue;			// while 先頭へ
                }
                // A name such as "W01@LENGTH0" splits at the '@' into set_s "W01" and property_s
                // "@LENGTH0". The '@' stays in property_s, which is why the attribute cases below
                // include it.
                if (!helper.equal_b(w1_s_n.s, ""))
                {
                    if ((i = helper.index(w1_s_n.s, '@', 1)) != -1)
                    {                       // (名前@項目)
                        property_s = helper.substring_s(w1_s_n.s, i);
                        set_s = helper.substring_s(w1_s_n.s, 0, i);
                    }
                    else
                    {
                        set_s = w1_s_n.s;
                    }
                }
                else
                {
                    set_s = w1_s_n.s;
                }
                // "_DATA" points at the incoming record in_data_n, and only while the current kind
                // is DATA or SET, or START with an attribute given. Any other name is resolved
                // through w_set_name_b, and a failed lookup aborts.
                if (helper.equal_b(set_s, "_DATA"))
                {
                    if (helper.equal_b(programContext.program_n.now_kind_s, "DATA", "SET")
                        || (helper.equal_b(programContext.program_n.now_kind_s, "START") && !helper.equal_b(property_s, "")))
                    {
                        w_data_n = in_data_n;
                        w_kind_s = programContext.program_n.now_kind_s;
                    }
                    else
                    {
                        statusFlag = ABORT;    
                        sw_continue_b = true;
                        break;			
                    }
                }
                else if (!w_set_name_b(set_s))
                {
                    statusFlag = ABORT;    
                    sw_continue_b = true;
                    break;			
                }
                // A plain value (no attribute) may not be written to a DATA-kind item outside
                // DATA, START, SQL or STOP-prefixed processing. The exceptions are a program_s of
                // "NOT" and an in_kind_s of "COLOR".
                if (!helper.equal_b(programContext.program_n.program_s, "NOT")
                    && helper.equal_b(w_kind_s, "DATA")
                    && !helper.equal_b(programContext.program_n.now_kind_s, "DATA", "START", "SQL")
                    && !helper.starts_with_b(programContext.program_n.now_kind_s, "STOP")
                    && !helper.equal_b(in_kind_s, "COLOR")
                    && helper.equal_b(property_s, ""))
                {
                    helper.err_s = "not set \"" + w_data_n.name_s + "\"";
                    statusFlag = ABORT;    
                    sw_continue_b = true;
                    break;			
                }
                // The entry name is replaced by the resolved item's name, so the trace line and
                // later checks use that name.
                w1_s_n.s = w_data_n.name_s; // 項目名の修正
            }
            // Start-value stage: w2_s_n collects the value being built, and the last operand is
            // kept apart in textBuffer until it is used.
            if (ab_set >= ab)
            {                           //                      w2_s_n.s=""
                w2_s_n.s = "";          // 初期化
                // For "+=", edit_left_b must find the '='. The value then starts from the item's
                // current data, so new operands are appended to it.
                if (edit_c == '+')
                {                       //          +...=
                    if (!edit_left_b(   // attribute= の判定 ret : ok=true
                        "="             // long str
                    ))
                    {
                        statusFlag = ABORT;     // abort 
                        sw_continue_b = true;
                        break;			// break
                    }
                    w2_s_n.s = w_data_n.data_s; // 編集編集用
                }
                else
                {
                    w2_s_n.s = "";      //      =
                }
            }
            // Operand stage: reads one operand up to '+', ',' or '}', and get_data_b replaces the
            // raw word in textBuffer with its value and type.
            if (ab_get >= ab)
            {                           // w2_s_n.s+(textBuffer.s)
                if (!edit_word_b(       // ret : ok=true
                        textBuffer,     // out : name
                        "+,}"           // in  : end char
                ))
                {
                    statusFlag = ABORT;    
                    sw_continue_b = true;
                    break;			
                }
                if (!get_data_b(        // 項目内容取得 ret : ok=true
                        textBuffer,     // i/o : 
                        w_type_c_n,     // out : w_();
                        textBuffer.s    // in  : 
                ))
                {
                    statusFlag = ABORT;    
                    sw_continue_b = true;
                    break;			
                }
                // The type of the last operand is kept in type_cx[0].
                type_cx[0] = w_type_c_n.c;
                // A '+' after an operand means concatenation: the operand is appended and the loop
                // comes back here for the next one. For A="x"+"y"+"z", w2_s_n ends as "xy" and
                // textBuffer holds "z". The cases below therefore treat w2_s_n as all operands but
                // the last, and textBuffer as the last.
                if (edit_c == '+')
                {                       // +
                    w2_s_n.s += textBuffer.s;
                    ab = ab_get;
                    continue;			// while 先頭へ
                }
                // ----------------------------------
                //          予約名数値式
                // (今回限定)
                switch (helper.upper_s(w1_s_n.s))
                {
                    // Each case below stores its result in w3_s_n for the trace and then jumps to
                    // the trace stage. A failing case breaks out of the switch with sw_continue_b
                    // set, and the check after the switch then leaves the loop.
                    case "_PART":       // 部品コードプログラム用  _PART{=ブランク、Ｆ}{.体系}
                        // _PART needs program_c 'F' and a value exactly two characters long.
                        if (programContext.program_c != 'F'
                            || helper.length(textBuffer.s) != 2)
                        {               // Ｆ以外または２桁以外
                            statusFlag = ABORT;    // abort 
                            sw_continue_b = true;
                            break;			// break
                        }
                        //              { ゼロ... }
                        w3_s_n.s = helper.part_s = textBuffer.s;
                        // Setting ab to ab_data skips the general assignment code and goes
                        // straight to the trace and separator stages.
                        ab = ab_data;
                        continue;		// while 先頭へ

                    case "_JOB_PART":   // 職種別チェック  _JOB_PART{=ブランク、Ｆ}{.部障害}
                        // The value is accepted only if check_part_b approves it. The second
                        // argument is built from cmd2_s and the upper-cased name; a refusal gives
                        // ERR, not ABORT.
                        if (!programContext.check_part_b(// 項目全体取得 個人の処理権チェック ret : ok=true
                            textBuffer.s,    // in  : 
                            cmd2_s +"{"+ helper.upper_s(w1_s_n.s) +"="
                        ))
                        {
                            statusFlag = ERR;    // abort
                            sw_continue_b = true;
                            break;		// break
                        }
                        //              { ゼロ.. }
                        w3_s_n.s = programContext.program_n.job_part_s = textBuffer.s;
                        ab = ab_data;
                        continue;		// while 先頭へ

                    case "_JOB_PERMISSION": // 職種別権限宣言  _JOB_PERMISSION={ゼロ...}
                        // Same pattern as _JOB_PART, but the value goes through check_permission_b
                        // and is stored as job_permission_s.
                        if (!programContext.check_permission_b(textBuffer.s, // ret : ok=true
                            cmd2_s +"{"+ helper.upper_s(w1_s_n.s) +"="
                        ))
                        {
                            statusFlag = ERR;    // abort
                            sw_continue_b = true;
                            break;		// break
                        }
                        //              { ゼロ.. }
                        w3_s_n.s = programContext.program_n.job_permission_s = textBuffer.s;
                        ab = ab_data;
                        continue;		// while 先頭へ

                    case "_SQL_PERMISSION": // 職種別ＳＱＬ権限宣言  _SQL_PERMISSION={ゼロ...}
                        // Checked with the same check_permission_b as _JOB_PERMISSION, but stored
                        // as sql_permission_s.
                        if (!programContext.check_permission_b(textBuffer.s, // ret : ok=true
                            cmd2_s +"{"+ helper.upper_s(w1_s_n.s) +"="
                        ))
                        {
                            statusFlag = ERR;    // abort
                            sw_continue_b = true;
                            break;		// break
                        }
                        //              { ゼロ.. }
                        w3_s_n.s = programContext.program_n.sql_permission_s = textBuffer.s;
                        ab = ab_data;
                        continue;		// while 先頭へ

                    // The WMI object path is made of all operands but the last, and the last
                    // operand names the property to read.
                    case "_WMI": // WMI instance  _WMI+MarkLabel={\\ComputerName\root\cimv2:Win32_ComputerSystem.Name="MyComputerName"}{Computer_model}
                        try
                        {
                            // Any failure while reading gives an empty result without an error.
                            // That covers a bad path, an unknown property, and a null property
                            // value, which makes ToString throw.
                            w3_s_n.s = new ManagementObject(w2_s_n.s)[textBuffer.s].ToString();
                        }
                        catch (System.Exception)
                        {
                            w3_s_n.s = "";
                        }
                        // The result is kept in wmi_s even when it is empty.
                        programContext.program_n.wmi_s = w3_s_n.s;
                        ab = ab_data;
                        continue;		// while 先頭へ

                    // Reads from HKEY_LOCAL_MACHINE: all operands but the last give the subkey
                    // path, and the last names the value.
                    case "_REGISTRY":        // HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Run  _REGISTRY+ValueName{SubKey}
                        try
                        {
                            // OpenSubKey opens the key for reading and returns null when the key
                            // is absent; rk.GetValue then throws, and the catch below records the
                            // error.
                            RegistryKey rk = Registry.LocalMachine.OpenSubKey(w2_s_n.s);
                            w3_s_n.s = helper.registry_s = rk.GetValue(textBuffer.s)?.ToString();
                            // A value that is missing from an existing key gives an empty string,
                            // not an error.
                            if (w3_s_n.s == null)
                            {
                                w3_s_n.s = helper.registry_s = "";
                            }
                        }
                        catch (System.Exception e)
                        {
                            // A failed read is recorded as an error that does not stop parsing.
                            // The key path is cleared, so registry_key_s below becomes empty.
                            sw_error = helper.SW_ERROR;
                            error_s = e.Message;
                            w2_s_n.s = "";
                        }
                        // registry_key_s remembers the key just read; _REGISTRY_WRITE writes under
                        // it, so a _REGISTRY entry has to come before any write.
                        helper.registry_key_s = w2_s_n.s;
                        ab = ab_data;
                        continue;		// while 先頭へ

                    // Writes the value named by all operands but the last, under the key saved by
                    // the last _REGISTRY, using the last operand as the data.
                    case "_REGISTRY_WRITE":        // HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows\CurrentVersion\Run  _REGISTRY_WRITE+ValueName{Value}
                        // Writing is refused, with an abort, unless helper.sw_setup is 1.
                        if (helper.sw_setup != 1)
                        {
                            helper.err_s = "not use (setup)";
                            statusFlag = ABORT;    // abort 
                            sw_continue_b = true;
                            break;			// break
                        }
                        // The trace shows the write as "name+value".
                        w3_s_n.s = w2_s_n.s + "+" + textBuffer.s;
                        object value;
                        try
                        {
                            // Text that converts to Int32 is stored as an int, so SetValue creates
                            // a DWORD; anything else, an empty string included, makes Convert
                            // throw and is stored as a string value.
                            value = Convert.ToInt32(textBuffer.s);
                        }
                        catch (System.Exception)
                        {
                            value = textBuffer.s;
                        }
                        try
                        {
                            // CreateSubKey opens the key for writing and creates it if needed.
                            RegistryKey rk = Registry.LocalMachine.CreateSubKey(
                                helper.registry_key_s);
                            rk.SetValue(w2_s_n.s, value);
                        }
                        catch (System.Exception e)
                        {
                            // A failed write is recorded as an error but does not stop the block.
                            sw_error = helper.SW_ERROR;
                            error_s = e.Message;
                        }
                        ab = ab_data;
                        continue;		// while 先頭へ

                    // Upper-cases the whole concatenated value and also keeps it in
                    // program_n.upper_s.
                    case "_UPPER":      // 大文字  _UPPER{=} S"ABC",S"ｱｽ"
                        w3_s_n.s = programContext.program_n.upper_s = helper.upper_s(w2_s_n.s)
                            + helper.upper_s(textBuffer.s);
                        ab = ab_data;
                        continue;		// while 先頭へ

                    // Decodes the concatenated value with the encoding name held in
                    // url_encode_decode_s, which _URL_ENCODE_DECODE sets.
                    case "_URL_DECODE": // URLデコード _URL_DECODE{=} SJIS "%XX"" ---> ﾊｲﾌﾝ
                        w3_s_n.s = programContext.program_n.url_decode_s = helper.url_decode_s(
                            w2_s_n.s + textBuffer.s, programContext.program_n.url_encode_decode_s);
                        ab = ab_data;
                        continue;		// while 先頭へ

                    // Encodes using the same stored encoding name as _URL_DECODE.
                    case "_URL_ENCODE": // URLエンコード _URL_ENCODE{=} SJIS ﾊｲﾌﾝ ---> URLエンコード "%XX""
                        w3_s_n.s = programContext.program_n.url_encode_s = helper.url_encode_s(
                            w2_s_n.s + textBuffer.s, programContext.program_n.url_encode_decode_s);
                        ab = ab_data;
                        continue;		// while 先頭へ

                    // Checks the proposed encoding name by encoding a fixed two-character sample
                    // with it. If the output equals the input, the name is refused as an error
                    // that does not stop parsing, and the old setting is kept.
                    case "_URL_ENCODE_DECODE": // 全角 _URL_ENCODE_DECODE{=} ( ShiftJIS "日本",SJIS "_UTF-8" ) ---> * (ASCIIコード以外の他の漢字) 
                        if (helper.equal_b(
                            helper.url_encode_s("日本",
                                w2_s_n.s + textBuffer.s),
                            "日本"))
                        {
                            sw_error = helper.SW_ERROR;
                            error_s = "_URL_ENCODE_DECODE";
                            ab = ab_data;
                            continue;		// while 先頭へ
                        }
                        // Accepted names are stored for later _URL_ENCODE and _URL_DECODE entries.
                        w3_s_n.s = programContext.program_n.url_encode_decode_s = w2_s_n.s + textBuffer.s;
                        ab = ab_data;
                        continue;		// while 先頭へ

                    case "_LOWER":      // 小文字  _LOWER{=} S"ABC",S"ｱｽ"
                        w3_s_n.s = programContext.program_n.lower_s = helper.lower_s(w2_s_n.s)
                            + helper.lower_s(textBuffer.s);
                        ab = ab_data;
                        continue;		// while 先頭へ

                    // Stores the last operand only; earlier concatenated operands are ignored.
                    case "_PERSON":     // 略号 _PERSON{=}略号
                        w3_s_n.s = helper.person_s = textBuffer.s;
                        ab = ab_data;
                        continue;		// while 先頭へ

                    case "_PASSWORD":       // パスワード  _PASSWORD{=}ABC | 01
                        //              警告
                        //              sw_ok_password_b=true のとき出来る
                        if (sw_ok_password_b
                            || helper.equal_b(helper.job_s, "ZZZZ010121", "ZZZZ010124"))
                        {
                            // The password is derived by ii_password_l.pwd_s only after
                            // _PASSWORD64_CHECK has set sw_ok_password_b, or when job_s is one of
                            // two fixed codes. Its inputs are all operands but the last,
                            // helper.setup_s, and the last operand.
                            w3_s_n.s = helper.password_s = ii_password_l.pwd_s(
                                w2_s_n.s, helper.setup_s, textBuffer.s, helper);
                        }
                        else
                        {
                            // When not allowed, the result is emptied and no error is raised.
                            w3_s_n.s = helper.password_s = "";
                        }
                        ab = ab_data;
                        continue;		// while 先頭へ

                    // The complete concatenated value is stored unchanged.
                    case "_LANG_SYSTEM":        // システム言語(system language) _LANG_SYSTEM{=},"10.0.1","ja_JP.SJIS"
                        w3_s_n.s = helper.lang_system_s
                            = w2_s_n.s + textBuffer.s; // 編集済みの値
                        ab = ab_data;
                        continue;		// while 先頭へ

                    // Gives the 1-based position of the first character in w2_s_n that is any
                    // character of textBuffer, or 0 when none is found. For "1234.56" with "." the
                    // scan stops at i = 4, giving "5"; an empty set never matches, so the result
                    // is 0.
                    case "_FIND_CHAR":  // 文字検索 _FIND_CHAR{=}"1234.56",""
                        i = 0;
                        for (; helper.length(w2_s_n.s) > i; i++)
                        {
                            for (i2 = 0; helper.length(textBuffer.s) > i2; i2++)
                            {           // 複数検索
                                if (helper.get_c(w2_s_n.s, i) == helper.get_c(textBuffer.s, i2))
                                {
                                    break;
                                }
                            }
                            // The inner loop ending early (i2 below the set length) means a match
                            // was found at i.
                            if (helper.length(textBuffer.s) > i2)
                            {
                                break;
                            }
                        }
                        // A scan that ran off the end is turned into -1 so that the +1 below gives
                        // 0.
                        if (helper.length(w2_s_n.s) == i)
                        {                   // 見つからない
                            i = -1;
                        }
                        //                  i+1
                        w3_s_n.s = programContext.program_n.find_char_s
                            = helper.to_string_s(i + 1);
                        ab = ab_data;
                        continue;		    // while 先頭へ

                    // Gives the 1-based position of the first character that is in none of the
                    // set. For "1234.56" with "0123456789" it gives "5". An empty set makes the
                    // first character count, giving "1" for any non-empty text.
                    case "_FIND_CHAR_NOT":  // 文字非検索 _FIND_CHAR_NOT{=}"1234.56",""
                        i = 0;
                        for (; helper.length(w2_s_n.s) > i; i++)
                        {
                            for (i2 = 0; helper.length(textBuffer.s) > i2; i2++)
                            {           // 複数検索
                                if (helper.get_c(w2_s_n.s, i) == helper.get_c(textBuffer.s, i2))
                                {
                                    break;	// 検索文字一致
                                }
                            }
                            // The inner loop running to the end means no set character matched at
                            // i, which is what this case looks for.
                            if (helper.length(textBuffer.s) == i2)
                            {           // 複数検索なし
                                break;
                            }
                        }
                        if (helper.length(w2_s_n.s) == i)
                        {                   // 見つからない
                            i = -1;
                        }
                        //                  i+1
                        w3_s_n.s = programContext.program_n.find_char_not_s
                            = helper.to_string_s(i + 1);
                        ab = ab_data;
                        continue;		    // while 先頭へ

                    // Scans from the end for the last character that is in the set. For "1.2.3"
                    // with "." it stops at i = 3, giving "4". When nothing matches, i ends at -1
                    // and the result is "0".
                    case "_FIND_CHAR_LAST": // 文字後方検索 _FIND_CHAR_LAST{=}"1234.56",""
                        i = helper.length(w2_s_n.s) - 1;
                        for (; 0 <= i; i--)
                        {
                            for (i2 = 0; helper.length(textBuffer.s) > i2; i2++)
                            {           // 複数検索
                                if (helper.get_c(w2_s_n.s, i) == helper.get_c(textBuffer.s, i2))
                                {
                                    break;	// 検索文字一致
                                }
                            }
                            // A match stops the backward scan at i.
                            if (helper.length(textBuffer.s) > i2)
                            {           // 複数検索
                                break;
                            }
                        }
                        //                  i+1
                        w3_s_n.s = programContext.program_n.find_char_last_s
                            = helper.to_string_s(i + 1);
                        ab = ab_data;
                        continue;		// while 先頭へ

                    // Scans from the end for the last character not in the set. For "12.." with
                    // "." it stops at i = 1, giving "2"; text made only of set characters leaves i
                    // at -1, giving "0".
                    case "_FIND_CHAR_LAST_NOT": // 文字後方非検索 _FIND_CHAR_LAST_NOT{=}"1234.56",""
                        i = helper.length(w2_s_n.s) - 1;
                        for (; 0 <= i; i--)
                        {
                            for (i2 = 0; helper.length(textBuffer.s) > i2; i2++)
                            {           // 複数検索
                                if (helper.get_c(w2_s_n.s, i) == helper.get_c(textBuffer.s, i2))
                                {
                                    break;	// 検索文字一致
                                }
                            }
                            // No set character matched at i, so this is the position wanted.
                            if (helper.length(textBuffer.s) == i2)
                            {           // 複数検索なし
                                break;
                            }
                        }
                        //                  i+1
                        w3_s_n.s = programContext.program_n.find_char_last_not_s
                            = helper.to_string_s(i + 1);
                        ab = ab_data;
                        continue;		// while 先頭へ

                    // Counts occurrences that do not overlap, because the search resumes just
                    // after each match. "aaaa" with "aa" counts 2; an empty text or pattern counts
                    // 0.
                    case "_FIND_COUNT": // 文字列数 _FIND_COUNT{=}"1234.56",""
                        i = 0;
                        if (!helper.equal_b(textBuffer.s, "")
                            && !helper.equal_b(w2_s_n.s, ""))
                        {
                            i2 = 0;
                            // The loop ends when the search from i2 returns a negative index, that
                            // is, no further match.
                            while (0 <= (i2 = helper.index(w2_s_n.s, textBuffer.s, i2)))
                            {
                                i++;
                                i2 += helper.length(textBuffer.s);
                            }
                        }
                        w3_s_n.s = programContext.program_n.find_count_s
                            = "" + i;
                        ab = ab_data;
                        continue;		// while 先頭へ

                    // Gives the 1-based position of the first occurrence, or 0. A missing pattern
                    // gives index -1, which +1 also turns into 0, and an empty text or pattern is
                    // 0 directly.
                    case "_FIND_STRING":    // 文字列検索 _FIND_STRING{=}"1234.56",""
                        //                  i+1
                        w3_s_n.s = programContext.program_n.find_string_s = helper.to_string_s(
                            (!helper.equal_b(textBuffer.s, "")
                            && !helper.equal_b(w2_s_n.s, ""))
                            ? helper.index(w2_s_n.s, textBuffer.s) + 1
                            : 0);
                        ab = ab_data;
                        continue;		// while 先頭へ

                    // Walks the text in steps of the pattern length from the start and gives the
                    // 1-based start of the first step that is not the pattern. "abc" with "ab"
                    // gives "3", "ababx" gives "5", and "abab" gives "0".
                    case "_FIND_STRING_NOT":     // 文字列非検索 _FIND_STRING_NOT{=}"1234.56",""
                        // An empty text yields -1 and so "0". An empty pattern, or one longer than
                        // the text, yields position "1".
                        if (helper.equal_b(w2_s_n.s, ""))
                        {               // ""
                            i = -1;
                        }
                        else if (helper.equal_b(textBuffer.s, "")
                            || helper.length(textBuffer.s) > helper.length(w2_s_n.s))
                        {               // ""
                            i = 0;
                        }
                        else
                        {
                            // i is one past the last start where a whole pattern still fits; the
                            // loop stops when i2 reaches it, or at the first step that does not
                            // match.
                            i = helper.length(w2_s_n.s) - helper.length(textBuffer.s) + 1;
                            for (i2 = 0; i > i2; i2 += helper.length(textBuffer.s))
                            {
                                if (!helper.equal_b(
                                    helper.substring_s(w2_s_n.s, i2,
                                        helper.length(textBuffer.s)), textBuffer.s))
                                {
                                    break;
                                }
                            }
                            // Stepping exactly to the end means every step matched, so the result
                            // is "0".
                            if (helper.length(w2_s_n.s) == i2)
                            {           // 検索なし
                                i = -1;
                            }
                            else if (helper.length(w2_s_n.s) < i2)
                            {
                                i = i2 - helper.length(textBuffer.s);
                            }
                            else
                            {           // 不一致位置
                                // Otherwise i2 is where the first step that differs begins, or the
                                // leftover tail that is too short to hold the pattern.
                                i = i2;
                            }
                        }
                        //                  i+1
                        w3_s_n.s = programContext.program_n.find_string_not_s
                            = helper.to_string_s(i + 1);
                        ab = ab_data;
                        continue;		// while 先頭へ

                    // Gives the 1-based start of the last occurrence, with the same 0 rules as
                    // _FIND_STRING.
                    case "_FIND_STRING_LAST":   // 文字列後方検索 _FIND_STRING_LAST{=}"1234.56",""
                        //                  i+1
                        w3_s_n.s = programContext.program_n.find_string_last_s = helper.to_string_s(
                            (!helper.equal_b(textBuffer.s, "")
                            && !helper.equal_b(w2_s_n.s, ""))
                            ? helper.last_index(w2_s_n.s, textBuffer.s) + 1
                            : 0);
                        ab = ab_data;
                        continue;		// while 先頭へ

                    // Walks back from the end in steps of the pattern length and gives the 1-based
                    // start of the last step that is not the pattern. "abcab" with "ab" gives "2",
                    // and "abab" gives "0".
                    case "_FIND_STRING_LAST_NOT":   // 文字列後方非検索 _FIND_STRING_LAST_NOT{=}"1234.56",""
                        // An empty pattern gives the last position of the text.
                        if (helper.equal_b(textBuffer.s, ""))
                        {               // ""
                            i = helper.length(w2_s_n.s) - 1;
                        }
                        else if (helper.length(textBuffer.s) > helper.length(w2_s_n.s))
                        {               // 長過ぎ
                            // A pattern longer than the text gives "1".
                            i = 0;
                        }
                        else
                        {
                            i = helper.length(w2_s_n.s) - helper.length(textBuffer.s);
                            // The first step back that does not equal the pattern stops the loop,
                            // with i at its start.
                            for (; 0 <= i; i -= helper.length(textBuffer.s))
                            {
                                if (helper.substring_s(w2_s_n.s, i,
                                    helper.length(textBuffer.s)) != textBuffer.s)
                                {
                                    break;
                                }
                            }
                            // Landing exactly one pattern length below zero means the whole text
                            // was repeats of the pattern. For "abab" with "ab", i goes 2, 0, -2,
                            // so the result is -1 and the output "0".
                            if (i + helper.length(textBuffer.s) == 0)
                            {           // 検索なし
                                i = -1;
                            }
                            else if (0 > i)
                            {           // 外のとき
                                // A short leftover head, as in "xabab" with "ab" where i ends at
                                // -1, is clamped to the first position, "1". An empty text still
                                // gives "0" through the test below.
                                i = 0;
                            }
                        }
                        //                  i+1
                        w3_s_n.s = programContext.program_n.find_string_last_not_s
                            = helper.to_string_s(
                            (!helper.equal_b(w2_s_n.s, ""))
                            ? i + 1
                            : 0);
                        ab = ab_data;
                        continue;		// while 先頭へ

                }
                // Set by a refused case in the switch above.
                if (sw_continue_b)
                {                           // ... ERR
                    break;                  // break
                }
                //          予約名通常
                // (全章共通)
                w2_s_n.s += textBuffer.s;
                // The last operand is now appended, so w2_s_n holds the complete value. sw_set -1
                // marks a data item; any other value marks a reserved setting.
                if (sw_set == -1)
                {                           // 名称
                    if (helper.equal_b(property_s, ""))
                    {                       // 通常
                        // Writes the value into the resolved item. A non-zero result is kept only
                        // as the first error, using helper.err_s for the message, and parsing goes
                        // on.
                        if (w_set_data(     // i/o : w_data_n; set w_data_n  ret : ok=0
                                w2_s_n.s)   // in  : new data
                            != 0
                            && helper.SW_OFF == sw_error)
                        {
                            sw_error = helper.SW_ERROR;
                            error_s = helper.err_s;
                        }
                        // Plain item assignments go straight to the separator stage, so they do
                        // not produce a trace line.
                        ab = ab_sub;
                        continue;			// while 先頭へ
                    }
                    //                          @属性のとき
                    w3_s_n.s = w2_s_n.s;    // 編集済みの値
                    // Attribute assignments check the new value against the rules of that
                    // attribute before storing it on w_data_n; a refusal aborts the block.
                    switch (helper.upper_s(property_s))
                    {
                        // Refused when the item's mark2_c is already 'N' or when the value is
                        // outside the listed choices; helper.equal_err_s is part of the message.
                        case "@MARK2":            // マーク２  @MARK2{=} N /!
                            if (w_data_n.mark2_c == 'N'
                                || !helper.equal_b(w2_s_n.s,
                                    "", " ", "/", "!", "O"))
                            {
                                helper.err_s =
                                    "mark2='N' or " + helper.equal_err_s + " (SET{..@MARK2=..})";
                                statusFlag = ABORT;    
                                sw_continue_b = true;
                                break;			
                            }
                            // An empty value is stored as a blank, because only the first
                            // character is kept.
                            w3_s_n.s = (!helper.equal_b(w2_s_n.s, "")
                                ? w2_s_n.s
                                : " ");
                            w_data_n.mark2_c = helper.get_c(w3_s_n.s, 0);
                            ab = ab_data;
                            continue;			// while 先頭へ

                        // Only the listed comparison operators, an empty value or a blank are
                        // accepted; a blank is stored as an empty string.
                        case "@MARK3":            // マーク３  @MARK3{=} (>以外) = < > <= >= <>
                            if (!helper.equal_b(w2_s_n.s,
                                    "", " ", "=", "<", ">", "<=", ">=", "<>"))
                            {
                                helper.err_s =
                                    helper.equal_err_s + " (SET{..@MARK3=..})";
                                statusFlag = ABORT;    
                                sw_continue_b = true;
                                break;			
                            }
                            w3_s_n.s = (!helper.equal_b(w2_s_n.s, " ")
                                ? w2_s_n.s
                                : "");
                            w_data_n.mark3_s = w3_s_n.s;
                            ab = ab_data;
                            continue;			// while 先頭へ

                        // Accepts only an empty value, a blank or "G"; a blank is stored as empty.
                        case "@MARK4":            // マーク４  @MARK4{=} (G以外)
                            if (!helper.equal_b(w2_s_n.s,
                                    "", " ", "G"))
                            {
                                helper.err_s =
                                    helper.equal_err_s + " (SET{..@MARK4=..})";
                                statusFlag = ABORT;    // abort 
                                sw_continue_b = true;
                                break;			
                            }
                            w3_s_n.s = (!helper.equal_b(w2_s_n.s, " ")
                                ? w2_s_n.s
                                : "");
                            w_data_n.mark4_s = w3_s_n.s;
                            ab = ab_data;
                            continue;			// while 先頭へ

                        // Stored with no checks; an empty value becomes a blank.
                        case "@TYPE1":              // 内部タイプ１  @TYPE1{=}#XN+-$/.%,
                            w3_s_n.s = (!helper.equal_b(w2_s_n.s, "")
                                ? w2_s_n.s
                                : " ");
                            w_data_n.type1_s = w3_s_n.s;
                            ab = ab_data;
                            continue;			// while 先頭へ

                        // The new first character is checked against the item's current type1 and
                        // type2 before it replaces type2_c.
                        case "@TYPE2":              // 外部タイプ１  @TYPE2{=}#XN+-$/.% AKM ZYX JLR CE
                            w3_s_n.s = (!helper.equal_b(w2_s_n.s, "")
                                ? w2_s_n.s
                                : " ");
                            // When type1 starts with '+' or '-', the old and new type2 must both
                            // come from " Z" or both from "CE"; a change between those groups is
                            // refused.
                            if (helper.find_char_b(helper.get_c(w_data_n.type1_s, 0), "+-"))
                            {
                                if (!helper.find_char_b(w_data_n.type2_c,      " Z")
                                    || !helper.find_char_b(helper.get_c(w3_s_n.s, 0), " Z"))
                                {
                                    if (!helper.find_char_b(w_data_n.type2_c,  "CE")
                                        || !helper.find_char_b(helper.get_c(w3_s_n.s, 0), "CE"))
                                    {
                                        helper.err_s =
                                            "not set (SET{..@TYPE2='" + w3_s_n.s + "')";
                                        statusFlag = ABORT;    
                                        sw_continue_b = true;
                                        break;			
                                    }
                                }
                            }
                            else
                            {
                                // For other type1 values, the new type2 must be one of " ILRK*X".
                                if (!helper.find_char_b(helper.get_c(w3_s_n.s, 0), " ILRK*X"))
                                {
                                    helper.err_s =
                                        "not set (SET{..@TYPE2='" + w3_s_n.s + "')";
                                    statusFlag = ABORT;    
                                    sw_continue_b = true;
                                    break;			
                                }
                            }
                            w_data_n.type2_c = helper.get_c(w3_s_n.s, 0);
                            ab = ab_data;
                            continue;			// while 先頭へ

                        // Only items whose name starts with "W" may take this attribute.
                        case "@LENGTH0":            // 入力文字長  @LENGTH0{=}{+}307	 "ﾘﾖｳﾋ"
                            if (!helper.starts_with_b(
                                    w_data_n.name_s, "W"))
                            {
                                helper.err_s = "not use (W..@LENGTH0)"
                                    + " (" + w_data_n.name_s + "@LENGTH0)";
                                statusFlag = ABORT;    
                                sw_continue_b = true;
                                break;			
                            }
                            // to_int parses the value, and helper.return_b false after the call is
                            // treated as a bad number and aborts.
                            w_data_n.length0 = helper.to_int(w2_s_n.s, '+', 0, 1);
                            if (!helper.return_b)
                            {
                                statusFlag = ABORT;    
                                sw_continue_b = true;
                                break;			
                            }
                            ab = ab_data;
                            continue;			// while 先頭へ

                        case "@LENGTH1":            // 出力文字長  @LENGTH1{=}{+}307　"ﾘﾖｳﾋ"
                            if (!helper.starts_with_b(
                                    w_data_n.name_s, "W"))
                            {
                                helper.err_s = "not use (W..@LENGTH1)"
                                    + " (" + w_data_n.name_s + "@LENGTH1)";
                                statusFlag = ABORT;    
                                sw_continue_b = true;
                                break;			
                            }
                            w_data_n.length1 = helper.to_int(w2_s_n.s, '+', 0, 1);
                            if (!helper.return_b)
                            {
                                statusFlag = ABORT;    
                                sw_continue_b = true;
                                break;			
                            }
                            ab = ab_data;
                            continue;			// while 先頭へ

                        // Refused when type1 is exactly "+" or "-"; otherwise parsed the same way
                        // as the other length attributes.
                        case "@LENGTH2":            // 整数文字長  @LENGTH2{=}{+}482 "１２３４５.６７"
                            if (helper.equal_b(w_data_n.type1_s,
                                     "+", "-"))
                            {
                                helper.err_s = "not use (type1!='+','-')"
                                    + " (" + w_data_n.name_s + "@LENGTH2)";
                                statusFlag = ABORT;    
                                sw_continue_b = true;
                                break;			
                            }
                            w_data_n.length2 = helper.to_int(w2_s_n.s, '+', 0, 1);
                            if (!helper.return_b)
                            {
                                statusFlag = ABORT;    
                                sw_continue_b = true;
                                break;			
                            }
                            ab = ab_data;
                            continue;			// while 先頭へ

                        // Accepted and traced, but nothing is stored.
                        case "@COLOR":            // 項目色  @COLOR={Ａ２}  黒
                            //              色は使われない
                            ab = ab_data;
                            continue;			// while 先頭へ

                        // Stored as given, with no checks.
                        case "@WHERE":            // ＳＱＬ編集順  @WHERE{=}0--100
                            w_data_n.where_s = w2_s_n.s;
                            ab = ab_data;
                            continue;			// while 先頭へ

                        case "@SELECT":           // ＳＱＬ selectリマーク文  @SELECT{=}changeﾁｪﾝｼﾞ｡
                            w_data_n.select_s = w2_s_n.s;
                            ab = ab_data;
                            continue;			// while 先頭へ

                        // Any attribute not listed aborts the block, with its name in the message.
                        default:
                            helper.err_s = "bad (propaty) \""
                                 + property_s + "\"";
                            statusFlag = ABORT;    
                            sw_continue_b = true;
                            break;
                    }
                }
                else
                {
                    //                          予約設定
                    switch (helper.upper_s(w1_s_n.s))
                    {											
                        // Reserved settings: each case stores the complete value, often after a
                        // conversion, and then falls through to the trace stage.
                        case "_AND_SPACE":              // 予約初期  _AND_SPACE{=}
                            w3_s_n.s = programContext.program_n.and_space_s = w2_s_n.s;
                            break;

                        case "_CODE":           // コード入力種別  _CODE{=0123456789ABCDEFGHJKLMNOPQ
                            // Only the first character is used, converted by kind_code; an empty
                            // value gives "1".
                            w3_s_n.s = programContext.program_n.code_s
                                = (!helper.equal_b(w2_s_n.s, "")
                                ? "" + helper.kind_code(helper.get_c(w2_s_n.s, 0))
                                : "1");
                            break;

                        case "_CODE39":         // READ39  _CODE39{=}123456
                            w3_s_n.s = programContext.program_n.code39_s
                                = helper.code39_s(w2_s_n.s);
                            break;

                        case "_DIGIT11":        // DIGIT_11  _DIGIT11{=}90
                            w3_s_n.s = programContext.program_n.digit11_s
                                = helper.digit11_s(w2_s_n.s);
                            break;

                        case "_DATE":           // 入力変換の日付  _DATE{=}19990101
                            w3_s_n.s = programContext.program_n.date_s
                                = helper.date_good_s(w2_s_n.s, 0);
                            break;

                        case "_DATE_GOOD":      // 入力変換の完全な日付  _DATE_GOOD{=}990101
                            w3_s_n.s = programContext.program_n.date_good_s
                                = helper.date_good_s(w2_s_n.s, 0);
                            break;

                        case "_DATETIME":       // 入力変換の年月  _DATETIME{=}199901010101
                            w3_s_n.s = programContext.program_n.date_time_s
                                = helper.date_time_edit_s(w2_s_n.s, 2);
                            break;

                        case "_DATETIME_GOOD":  // 入力変換の完全な年月  _DATETIME_GOOD{=}19990101
                            w3_s_n.s = programContext.program_n.date_time_good_s
                                = helper.date_time_good_s(w2_s_n.s);
                            break;

                        case "_EDIT":           // 入力変換の編集  _EDIT{=}(Compile,"00￥.##￥.","−￥,￥.￥0",＋, 90 ,Ｚ９９９—)
                            // edit_b writes the edited result into w3_s_n. A false return is
                            // recorded as an error that does not stop parsing, and the result is
                            // stored either way.
                            if (!programContext.edit_b(w3_s_n, w2_s_n.s))
                            {               //
                                sw_error = helper.SW_ERROR;
                                error_s = helper.err_s;
                            }
                            programContext.program_n.edit_s = w3_s_n.s;
                            break;

                        case "_EDIT_ERROR":   // 編集エラー時のＲＤＢ＿格納項目編集
                            // Same conversion as _EDIT, but a false return raises no error.
                            programContext.edit_b(w3_s_n, w2_s_n.s);
                            programContext.program_n.edit_error_s = w3_s_n.s;
                            break;

                        case "_ENVIRONMENT":    //  _ENVIRONMENT{=}｛A=B{¦C}...}  あとの定義は優先される
                            programContext.program_n.environment_s = w3_s_n.s
                                = helper.environment_s(w2_s_n.s);
                            break;

                        // Only the exact value "1" turns the switch on; anything else turns it
                        // off.
                        case "_ESC":            // ESCG終了  _ESC={ゼロ,１}
                            programContext.program_n.sw_esc_b
                                = (helper.equal_b(w2_s_n.s, "1"));
                            w3_s_n.s = w2_s_n.s;
                            break;

                        case "_FULL_SIZE":      // 最大入力長  _FULL_SIZE{=}{Ｚ＋}9
                            w3_s_n.s = programContext.program_n.full_size_s
                                = helper.full_size_s(w2_s_n.s);
                            break;

                        // Stored with no conversion.
                        case "_VARIABLE":       // 外部変数  _変数名{=文字列}
                            programContext.program_n.variable_s = w2_s_n.s;
                            break;

                        // The value must convert to an integer of at least 1. A smaller one is
                        // recorded as an error and the previous random_i is kept.
                        case "_RANDOM":     // 乱数  _RANDOM{=乱数の最大}
                            i = helper.to_int(w2_s_n.s);
                            if (1 > i)
                            {
                                sw_error = helper.SW_ERROR;
                                error_s = w2_s_n.s + " is bad(_RANDOM)";
                            }
                            else
                            {
                                programContext.program_n.random_i = i;
                            }
                            break;

                        // Only "1" sets the flag to 1; any other value sets it to 0.
                        case "_RETURN_SQL":    
                            helper.sw_return_sql
                                = (helper.equal_b(w2_s_n.s, "1") ? 1 : 0);
                            w3_s_n.s = w2_s_n.s;
                            break;

                        // Each character below a space, such as a tab or line feed, is replaced by
                        // a space; other characters are copied unchanged.
                        case "_SPACE":          // _SPACE{=}Ｚ＋＼＼ｘ０
                            w3_s_n.s = "";
                            for (i3 = 0; i3 < helper.length(w2_s_n.s); i3++)
                            {
                                w3_s_n.s += (' ' <= helper.get_c(w2_s_n.s, i3)
                                    ? helper.get_c(w2_s_n.s, i3)
                                    : ' ');
                            }
                            programContext.program_n.space_s = w3_s_n.s;
                            break;

                        // Removes every half-width space; other blank characters are left alone.
                        case "_SPACE_ERASE":    // 空白削除  _SPACE_ERASE{=}{+}全角12,123帳
                            programContext.program_n.space_erase_s = w3_s_n.s
                                = helper.replace_s(w2_s_n.s, " ", "");
                            break;

                        // The trimmed value gets a "HAVING " prefix unless it is empty or already
                        // starts with that word, so "HAVING X" and "X" both store "HAVING X".
                        case "_HAVING":         // 外部ＨＡＶＩＮＧ句  _HAVING{=}{+}BRANCH_='002' (ｱｲｳ)
                            w2_s_n.s = helper.trim_s(w2_s_n.s); // 余分な空白削除
                            w3_s_n.s = programContext.program_n.having_s
                                = (!helper.equal_b(w2_s_n.s, "")
                                && !helper.starts_with_b(w2_s_n.s, "HAVING ")
                                ? "HAVING "
                                : "")
                                + w2_s_n.s;
                            break;

                        case "_JAN":            // 内部ＪＡＮコード  _JAN{=}{+}491234567
                            w3_s_n.s = programContext.program_n.jan_s
                                = helper.jan_s(w2_s_n.s);
                            break;

                        case "_NEXT":           // 次の動作  _NEXT{=}{＋}HJS
                            w3_s_n.s = programContext.program_n.next_s
                                = helper.next_s(w2_s_n.s);
                            break;

                        case "_REAL_TEST":        // 本番テスト  _REAL_TEST{=}{ゼロ,REAL,TEST}
                            // "ALTER" flips test_s between REAL and TEST, only for one fixed job
                            // code, and then calls init_fix_b to act on the switch; for any other
                            // job it does nothing.
                            if (helper.equal_b(w2_s_n.s, "ALTER"))
                            {               // ALTER
                                if (helper.equal_b(helper.job_s, "ZZZZ010220"))
                                {
                                    if (helper.equal_b(helper.test_s, "REAL"))
                                    {
                                        w3_s_n.s = helper.real_test_s
                                            = helper.test_s = "TEST";
                                    }
                                    else
                                    {
                                        w3_s_n.s = helper.real_test_s
                                            = helper.test_s = "REAL";
                                    }
                                    // Called only after a flip, never on the other paths.
                                    programContext.init_fix_b();
                                }
                            }
                            else if (helper.starts_with_b(  // 条件
                                    helper.job_s, "ZZZZ01")
                                || helper.starts_with_b(helper.job_s, "ZZZZ99")
                                || helper.sw_setup == 1
                                || helper.equal_b(
                                    helper.menu_permission_s, "ZZZZ"))
                            {
                                // For the listed job prefixes, setup mode, or menu permission
                                // "ZZZZ": "REAL" takes effect only when test_s is already REAL,
                                // and any other value selects TEST. Outside those, the setting is
                                // left alone.
                                if (helper.equal_b(w2_s_n.s, "REAL"))
                                {
                                    if (helper.equal_b(helper.test_s, "REAL"))
                                    {
                                        w3_s_n.s = helper.real_test_s
                                            = "REAL";
                                    }
                                }
                                else
                                {
                                    w3_s_n.s = helper.real_test_s
                                        = "TEST";
                                }
                            }
                            break;

                        case "_RESTORE_DB":     // リストア  _RESTORE_DB{=}DB名.8
                            programContext.program_n.restore_db_s = w2_s_n.s;
                            break;

                        // Parsed with to_int, using the '+' form.
                        case "_SQL_LIMIT":      // SQK制限数  _SQL_LIMIT{=}10
                            programContext.program_n.sql_limit_org = helper.to_int(w2_s_n.s, '+', 0, 0);
                            w3_s_n.s = w2_s_n.s;
                            break;

                        // The trace switch changes only from "0" to "1" or from "1" to "0"; any
                        // other request leaves it and shows an empty value.
                        case "_TRACE":        // トレース  _TRACE{=}{ゼロ,１}
                            if (helper.equal_b(helper.sw_trace_s, "0")
                                && helper.equal_b(w2_s_n.s, "1"))
                            {
                                w3_s_n.s = helper.sw_trace_s = "1";
                            }
                            else if (helper.equal_b(helper.sw_trace_s, "1")
                                && helper.equal_b(w2_s_n.s, "0"))
                            {
                                w3_s_n.s = helper.sw_trace_s = "0";
                            }
                            else
                            {
                                w3_s_n.s = "";
                            }
                            break;

                        // The trimmed value is stored, but w3_s_n is not set here.
                        case "_TRIM":           // トリミング  _TRIM{=}="／¦＼＼ＣＲ＼＼ＬＦ*/*
                            helper.trim_trim_s = helper.trim_s(w2_s_n.s);
                            break;

                        case "_JOB_CGI":        // 自 WEB 職種略号  _JOB={職種略名}
                            w3_s_n.s = helper.job_cgi_s = w2_s_n.s;
                            break;

                        case "_JOB":            // 自動起動時専用
                            // Allowed only when program_c is 'M' or 'F'; otherwise the block
                            // aborts.
                            if (helper.equal_b(programContext.program_c, 'M', 'F'))
                            {
                                w3_s_n.s = helper.job_s = w2_s_n.s;
                            }
                            else
                            {
                                helper.err_s = "not use (not menu-job,file-job) \"_JOB\"";
                                statusFlag = ABORT;    
                                sw_continue_b = true;
                            }
                            break;

                        case "_ARG":        // 引数設定  _ARG={["]abc}{,,"}{,..}
                            programContext.program_n.arg_s = w3_s_n.s
                                = helper.arg_set_s(w2_s_n.s);
                            break;

                        // Honored only in setup mode; otherwise ignored without an error.
                        case "_SETUP":          // 個人初期設定  _SETUP={ゼロ,１}
                            if (helper.sw_setup == 1)
                            {                   // 設定チェック
                                w3_s_n.s = helper.setup_s = w2_s_n.s;
                            }
                            break;

                        // set_db_soft_v applies the new value.
                        case "_DB_SOFT":        // DBソフト i-nest,DBStage  _DB_SOFT{=}DB-Stage
                            w3_s_n.s = w2_s_n.s;
                            programContext.set_db_soft_v(w3_s_n.s);
                            break;

                        // After the instance changes, sql_close_v is called with helper.COMMIT.
                        case "_INSTANCE":        // 認証用インスタンス  _INSTANCE{=}データベース.１
                            w3_s_n.s = helper.instance_s = w2_s_n.s;
                            programContext.sql_n.sql_close_v(helper.COMMIT, 0);
                            break;

                        case "_LOGIN_PASSWORD":  // DB Login PW  _LOGIN_PASSWORD{=}{‥}
                            w3_s_n.s = programContext.program_n.login_password_s = w2_s_n.s;
                            break;

                        case "_LOGIN_ID":       // DB ログイン ID  _LOGIN_ID{=}{‥},="9"
                            w3_s_n.s = programContext.program_n.login_id_s = w2_s_n.s;
                            break;

                        // set_db_v is called after each change of server name or system, so those
                        // database settings follow the stored values.
                        case "_SERVER_NAME":    // サーバー名  _SERVER_NAME{=}サーバー名
                            w3_s_n.s = helper.server_name_s = w2_s_n.s;
                            programContext.set_db_v();
                            break;

                        // exe_option_s is rebuilt from the current server name. With server "SV"
                        // and system "A" it ends with " SV_A.I", so _SERVER_NAME should come
                        // first.
                        case "_SYSTEM":         // プログラム体系記号  _SYSTEM{=}{＋},A
                            w3_s_n.s = helper.system_s = w2_s_n.s;
                            programContext.set_db_v();
                            helper.exe_option_s = helper.exe_param_s + " "
                                + helper.server_name_s + "_" + helper.system_s + ".I";
                            break;

                        case "_SYSTEM_NAME":    // プログラム体系名称  _SYSTEM_NAME{=}{＋}船舶
                            w3_s_n.s = helper.system_name_s = w2_s_n.s;
                            break;

                        // Setup mode only: the value is passed with the entry name and "IN" to
                        // ii_password_l.pwddb_s. Outside setup the result is empty and no error is
                        // raised.
                        case "_PASSWORD_LINK": // リンクサインオンＰＷ  _PASSWORD_LINK{=}パスワード
                            if (helper.sw_setup == 1)
                            {                   // 設定チェック
                                w3_s_n.s = helper.password_link_s
                                    = ii_password_l.pwddb_s(w2_s_n.s, w1_s_n.s, helper, "IN");
                            }
                            else
                            {
                                w3_s_n.s = "";
                            }
                            break;

                        case "_PASSWORD_REAL":  // 本番データベースユーザＩＤ＆パスワード  _PASSWORD_REAL{=}パスワード
                            if (helper.sw_setup == 1)
                            {                   // 設定チェック
                                w3_s_n.s = helper.password_real_s
                                    = ii_password_l.pwddb_s(w2_s_n.s, w1_s_n.s, helper, "IN");
                            }
                            else
                            {
                                w3_s_n.s = "";
                            }
                            break;

                        case "_PASSWORD_TEST":  // テストデータベースユーザＩＤ＆パスワード  _PASSWORD_TEST{=}パスワード
                            if (helper.sw_setup == 1)
                            {                   // 設定チェック
                                w3_s_n.s = helper.password_test_s
                                    = ii_password_l.pwddb_s(w2_s_n.s, w1_s_n.s, helper, "IN");
                            }
                            else
                            {
                                w3_s_n.s = "";
                            }
                            break;

                        case "_PASSWORD64_CHECK": // パスワードチェック  _PASSWORD64_CHECK{=}{‥}12345
                            // In setup mode a non-empty value is padded to 64 characters and given
                            // to pwd64_s; otherwise the result is "NG".
                            w3_s_n.s = helper.password64_check_s
                                = (helper.sw_setup == 1 && !helper.equal_b(w2_s_n.s, "")
                                    ? ii_password_l.pwd64_s(    // パスワード暗号(64桁) ret : 暗号文
                                        helper.pad_end_s(       // (DY) ret : len=終端ブランク/end
                                            w2_s_n.s, 64),      // in  : 文字列
                                        helper)                 // o : 
                                    : "NG");
                            // A result of "OK" sets sw_ok_password_b, which later _PASSWORD
                            // entries need. Nothing in this method clears it again.
                            if (helper.equal_b(helper.password64_check_s, "OK"))
                            {
                                sw_ok_password_b = true;
                            }
                            break;

                        case "_X":              // X 予約専用  _X{=}{#}{“}abc{“};;;
                            w3_s_n.s = helper.x_s = w2_s_n.s;
                            break;

                        case "_SET":            //     予約専用  _SET{=}{+}abc;;;
                            w3_s_n.s = helper.set_s = w2_s_n.s;
                            break;

                        // A name found in a reserved table but missing from this switch aborts
                        // with "program error".
                        default:
                            helper.err_s = "program error \""
                                 + helper.upper_s(w1_s_n.s) + "\"";
                            statusFlag = ABORT;    
                            sw_continue_b = true;
                            break;
                    }
                }
            }
            // Leaves the loop after any refusal from the switches above.
            if (sw_continue_b)
            {                           // ... ERR
                break;                  // break
            }
            // Every stage below ab_data writes a trace line of name, attribute and value. The
            // value is shown as "****" when the name contains PASSWORD, compared in upper case.
            if (ab_data >= ab)
            {                           // ; 処理未終了
                programContext.trace_v(0,
                    ":" + w_name_top_s + w1_s_n.s
                    + helper.upper_s(property_s) + "=\""
                    + ((w1_s_n.s ?? "").ToUpperInvariant().Contains("PASSWORD") ? "****" : w3_s_n.s)
                    + "\"");
            }
            //                          セパレータ
            if (ab_sub >= ab)
            {                           // クローズor初期化
                // Separator stage: a '}' ends the block with CHECK_RC and returns the collected
                // error status; anything else goes on to the next entry.
                if (edit_c == '}')
                {
                    returnCode = sw_error;
                    helper.err_s = error_s;
                    statusFlag = CHECK_RC;
                    sw_continue_b = true;
                    break;			// break
                }
                // Reads the next name with the same rules as the first read at the top.
                for (;;)
                {
                    if (!edit_word_b(   // ret : ok=true
                            w1_s_n,     // out : name
                            "+=,}"      // in  : end char
                        ))
                    {
                        statusFlag = ABORT;     // abort 
                        return false;	// ret : set のとき : false
                    }
                    if (helper.equal_b(edit_c, '+', '='))
                    {                   // +=
                        break;          // set of sub = no }
                    }
                    if (set_bi)
                    {                   // set
                        helper.err_s = "'=' not found";
                        statusFlag = ABORT;     // abort 
                        return false;	// ret : set のとき : false
                    }
                    if (helper.equal_b(edit_c, '}'))
                    {
                        returnCode = sw_error;
                        helper.err_s = error_s;
                        statusFlag = CHECK_RC;
                        sw_continue_b = true;
                        return false;	// ret : set のとき : false
                    }
                }
                // An empty name, as in ",=x", skips name resolution. The entry then writes to the
                // previous target again, because w_data_n, sw_set and property_s are left
                // unchanged.
                if (helper.equal_b(w1_s_n.s, ""))
                {                       // 初期化のとき
                    ab = ab_set;
                }
                else
                {                       // 名称のとき
                    // A new name goes back through the name stage.
                    ab = ab_l;
                }
            }
        }
        // Every break out of the loop above comes after sw_continue_b is set, so those exits
        // return false and statusFlag carries the outcome.
        if (sw_continue_b)
        {                               // ... ERR
            return false;			    // ret : set のとき : false
        }
        return true;					// ret : set のとき : false
    }
}
