/*
 * Scans XML or JSON text one character at a time and collects the values of registered element,
 * attribute or key names into slots that run parallel to the name lists. A caller adds names with
 * xml_json_data_v and then calls xml_json_run repeatedly. Each call resumes at the saved position,
 * because the scanner state (mode, depth, partly read key or value) lives in fields. That is why
 * text appended with xml_json_continue_v carries on where the previous chunk stopped. When every
 * name holds a value, xml_json_run returns 0 with xml_json at 1, and a return of 1 carries an
 * error text in err_s.
 */
using System.Collections;
using System.Data.SqlClient;
using System.Data.OleDb;
using System.Data.Odbc;
using Oracle.DataAccess.Client;
using System.Management;

using FirebirdSql.Data.FirebirdClient;
using Fujitsu.Symfoware.ADO;
using ibm.data.ids;
using IBM.Data.DB2;
using Npgsql;
using MySql.Data.MySqlClient;

//*****************************************************************************

public class ii_xml_json_l
{
        private CommandContext z_n;

        //********************
        private int NOT  = 0;
        /// <summary>
        /// States kept in psw. NOT (the constant above) is outside anything of interest. KEY reads
        /// a tag or JSON key name and KEY2 an XML attribute name. VALUE and VALUE2 collect element
        /// or key text and attribute text. KEY_CHK and VALUE_CHK inspect the character after a
        /// '&gt;' or '&lt;', and KEY_END reads a closing tag name.
        /// </summary>
        private int KEY = 1;
        private int KEY_CHK = 2;
        private int KEY2 = 3;
        private int VALUE2 = 4;
        private int VALUE = 5;
        private int VALUE_CHK = 6;
        private int KEY_END = 7;
        //********************

        public ArrayList xml_json_data_a = new ArrayList();
        /// <summary>
        /// One flag per registered name, parallel to xml_json_data_a: 1 once the name has a value
        /// in the current record, cleared for all names when the record is complete.
        /// </summary>
        public ArrayList xml_json_sw_a = new ArrayList();
        /// <summary>
        /// Uppercased names to match; in JSON mode they carry double quotes because scanned keys
        /// keep theirs.
        /// </summary>
        public ArrayList xml_json_name_a = new ArrayList();
        public ArrayList xml_json_name_org_a = new ArrayList();

        /// <summary>
        /// Result of vml_json_v: 0 when no name has a value yet, 2 when some do, 1 when all do.
        /// </summary>
        public int xml_json = 0;
        private string xml_json_s = "";
        /// <summary>
        /// Index of the next character of xml_json_s to scan, kept between calls.
        /// </summary>
        private int xml_json_cnt = 0;
        /// <summary>
        /// 0 selects the XML branch of the scanner, 1 the JSON branch.
        /// </summary>
        private int xml_json_begin = 0;
        private string value_s = "";

        private string key_s = "";
        /// <summary>
        /// Opening tag name kept for the closing tag comparison and the mismatch message.
        /// </summary>
        private string key_keep_s = "";
        private string key2_s = "";
        private string key_end_s = "";
        private string key_end_keep_s = "";
        private int psw = 0;
        private int skip_qute = 0;
        /// <summary>
        /// 0 outside quotes, 1 inside double quotes, 2 inside single quotes (single only in XML
        /// attributes).
        /// </summary>
        private int sw_quote = 0;
        /// <summary>
        /// Depth: in XML counted from the matched element, which sets it to 1; in JSON the count of
        /// open braces and brackets.
        /// </summary>
        private int level = 0;

        /// <summary>
        /// Depth at which the pending name matched, or -1; structure deeper than this is copied
        /// into the value instead of being parsed.
        /// </summary>
        private int now_level = -1;
        /// <summary>
        /// Index of the last matched element or key name, -1 if none; name2_cnt is the same for an
        /// attribute.
        /// </summary>
        private int name_cnt = -1;
        private int name2_cnt = -1;

        public ii_xml_json_l(CommandContext z_ni, string s_si, int xml_json_begin_ii)
        {
            z_n = z_ni;
            xml_json_s = s_si; 
            xml_json_begin = xml_json_begin_ii; 
        }  


        //***********************
        public void xml_json_data_v(string si)
        {
            z_n.add_v(xml_json_data_a, "");
            z_n.add_v(xml_json_name_org_a, si);
            // Keeps the text after the first '.' in uppercase, quoted in JSON mode, so it compares
            // directly with an uppercased scanned key.
            z_n.add_v(xml_json_name_a, ((xml_json_begin==1) ? "\"" : "")+z_n.upper_s(z_n.substring_s(si, z_n.index(si, '.') + 1))+((xml_json_begin==1) ? "\"" : ""));
            z_n.add_v(xml_json_sw_a, 0); 
        }
        //***********************
        public void xml_json_continue_v(string s_si)
        {
            // Drops the scanned prefix and appends the new chunk; partial keys and values in the
            // state fields continue across the join.
            xml_json_s = z_n.substring_s(xml_json_s, xml_json_cnt) + s_si;
            xml_json_cnt = 0;
        }
        
        //***********************
        public int xml_json_run()
        {
            char cc = ' ';
        
            //***********************      
            if (xml_json == 1)
            {
                // The previous call returned a full record, so start collecting the next one.
                xml_json = 0;
            }
            
            if (z_n.count(xml_json_data_a) == 0)
            {
                z_n.err_s = "data not found";
                return 1;
            }   
            //***********************      
            for (; xml_json_cnt<z_n.length(xml_json_s); xml_json_cnt++)
            {
                cc = z_n.get_c(xml_json_s, xml_json_cnt);
                // Tabs are ignored everywhere, inside quoted text too.
                if (cc == '\t') { continue; }
                //***********************
                if (xml_json_begin == 0)
                {
                    //***********************
                    if (VALUE2 == psw && cc == '"') { if (sw_quote == 2) { } else { sw_quote = (sw_quote==0 ? 1 : 0); } }
                    else if (VALUE2 == psw && cc == '\'') { if (sw_quote == 1) { } else { sw_quote = (sw_quote==0 ? 2 : 0); } }
                    // Only attribute values track quotes; the other quote kind is plain text, and
                    // while quoted every character goes to the value.
                    if (sw_quote == 0)
                    {
                        if (KEY_CHK == psw)
                        {
                            // Leading spaces after a matched opening tag are dropped.
                            if (cc == ' ') { continue; }
                            psw = VALUE;
                        }
                        //***********************
                        if (VALUE_CHK == psw)
                        {
                            // After a '<' inside a matched element, '/' closes one level and
                            // anything else opens a child.
                            if (cc == ' ') { continue; }
                            if (cc == '/')
                            {
                                if (0 < level) { level--; }
                            }
                            else
                            {
                                level++;
                            }
                            // Example: for <a><b>x</b></a> with A registered, level runs 1, 2 at
                            // <b, 1 at </b and 0 at </a, which switches to reading the closing tag
                            // name.
                            if (level < 1)
                            {
                                psw = KEY_END;
                                continue;
                            }
                            psw = VALUE;
                            // Nested markup stays raw, so the consumed '<' is put back; the value
                            // above ends as <b>x</b>.
                            value_s = value_s + "<";
                        }
                        if (cc == '<')
                        {
                            if (NOT == psw) { psw = KEY; continue; }
                            else if (VALUE == psw) { psw = VALUE_CHK; continue; }
                            else if (KEY == psw) { continue; }
                        }

                        //***********************
                        if (now_level == -1 || now_level >= level)
                        {
                            //***********************
                            if (cc == ' ')
                            {
                                //***********************             
                                if (KEY == psw)
                                {
                                    //***********************                                                      
                                    if (key_b())
                                    {
                                        // A space after a matched tag name means attributes
                                        // follow.
                                        now_level = level = 1;
                                        psw = KEY2;
                                    }
                                    else
                                    {
                                        // Unregistered element: its text is skipped, but child
                                        // tags are still checked as names.
                                        psw = NOT;
                                        now_level = -1;
                                    }
                                }
                                else if (VALUE2 == psw)
                                {
                                    // An unquoted space ends an attribute value; it is stored
                                    // under name2_cnt, or dropped if that is -1.
                                    value_b(name2_cnt);
                                    psw = KEY2;
                                }
                            }
                            else if (cc == '=')
                            {
                                //***********************
                                if (KEY2 == psw)
                                {
                                    key2_v();
                                    psw = VALUE2;
                                }
                            }
                            else if (cc == '>')
                            {
                                //***********************             
                                if (KEY == psw)
                                {
                                    if (key_b()) 
                                    { 
                                        now_level = level = 1;
                                        psw = KEY_CHK; 
                                    } 
                                    else
                                    {
                                        psw = NOT;
                                        now_level = -1;
                                    }
                                    // The '>' itself is never part of a name.
                                    continue;
                                }
                                else if (VALUE2 == psw)
                                {
                                    // The last attribute value ends at '>', and the element text
                                    // follows.
                                    value_b(name2_cnt);
                                    psw = VALUE;
                                    continue;
                                }
                                else if (KEY_END == psw)
                                {
                                    // Closing tag of the matched element: compare names, then
                                    // store the collected text.
                                    psw = NOT;
                                    now_level = -1;   
                                    //***********************                                                      
                                    if (key_end_b())
                                    {                      
                                        //***********************                               
                                        if (value_b(name_cnt))
                                        {
                                            // Returning skips the loop increment, so step past
                                            // this character for the next call.
                                            xml_json_cnt++;
                                            return 0;
                                        }
                                    }
                                    else
                                    {
                                        z_n.err_s = "not equal <"+key_keep_s+">!=</"+key_end_keep_s+">";
                                        return 1; 
                                    }
                                    continue;
                                }     
                            }
                        }                 
                    }
                }
                //***********************json    
                else
                {
                    //***********************
                    if (sw_quote == 0 && cc == ' ') { continue; }
                    //***********************
                    if (skip_qute == 1) {skip_qute = 0;}
                    else if (cc == '"') {sw_quote = (sw_quote==0 ? 1 : 0);}

                    else if (cc == '\\') {skip_qute = 1;}
                    //***********************
                    if (sw_quote == 0)
                    {
                        // Depth rises before the guard, so a '{' or '[' opening a matched key's
                        // value is already deeper than now_level and is copied into the value.
                        if (cc == '{' || cc == '[') { level++; }        
                        if (now_level == -1 || now_level >= level)
                        {
                            //***********************
                            if (cc == ':')
                            {
                                if (KEY == psw)
                                {
                                    psw = VALUE;
                                    // Example: in {"a":{"b":1},"c":2} with "A" registered,
                                    // now_level is 1 here. The inner object runs at level 2, so
                                    // its ':' and ',' are copied, and the value stored at the next
                                    // ',' is {"b":1}.
                                    if (key_b()) { now_level = level; } else { now_level = -1; }
                                }
                                continue;
                            }
                            else if (cc == ',' || cc == '}')
                            {
                                // A ',' or '}' at the matched depth ends the value; for '}' the
                                // decrement is done here, because continue skips the one at the
                                // end of the loop.
                                if (VALUE == psw)
                                {
                                    if (cc == '}') { psw = NOT; level--; } else { psw = KEY; }
                                    if (value_b(name_cnt))
                                    {
                                        xml_json_cnt++;
                                        return 0;
                                    }
                                }
                                // Separators are not copied into any buffer.
                                continue;
                            }
                            else if (cc == '{')
                            {
                                // An object opens and its first key follows; objects inside a
                                // skipped array start this way too.
                                if (NOT == psw)
                                {
                                    psw = KEY;
                                }
                                continue;
                            }
                            else if (cc == '[' && VALUE == psw && now_level == -1)
                            {
                                // An array under an unmatched key is entered in NOT state, so
                                // objects inside it are scanned for names.
                                psw = NOT;
                            }  
                            else if (cc == ']' && NOT == psw)
                            {
                                // After the array its key's value ends as any other at ',' or '}',
                                // so the next key of the object is read. Nothing is stored.
                                psw = VALUE; name_cnt = -1;
                            }
                        }
                        // Closers at deeper levels, or not handled above, lower the depth after
                        // their character is processed.
                        if (cc == '}' || cc == ']') { level--; }
                    }
                }
                //***********************
                if (VALUE == psw || VALUE2 == psw)
                {
                    //***********************
                    value_s = value_s + "" + cc;
                }
                else
                {
                    // Characters go to the buffer of the current state; JSON keys keep their
                    // quotes here.
                    if (KEY == psw)
                    {
                        key_s = key_s + "" + cc;
                    }
                    else if (KEY2 == psw)
                    {
                        key2_s = key2_s + "" + cc;
                    }
                    else if (KEY_END == psw)
                    {
                        key_end_s = key_end_s + "" + cc;
                    }    
                }
            }
                     
            //***********************
            vml_json_v();
            // Text ran out: xml_json reports 0, 1 or 2, and more text can be added with
            // xml_json_continue_v.
            return 0;
        }
        //***********************
        private bool key_end_b()
        {
            key_end_s = replace_s(key_end_s);
            key_end_keep_s = key_end_s;

            // Compared without case; key_end_s is cleared either way for the next closing tag.
            if (z_n.equal_b(z_n.upper_s(key_keep_s), z_n.upper_s(key_end_s))) 
            { 
                key_end_s = ""; 
                return true; 
            }             
            key_end_s = ""; 
            return false; 
        }
        //***********************
        private bool key_b()
        {
            key_s = replace_s(key_s);
            key_keep_s = key_s;

            // Searches from the last name down, so the latest duplicate wins; name_cnt ends at -1
            // without a match.
            name_cnt = z_n.count(xml_json_name_a) - 1;
            while (-1 < name_cnt)
            {
                //***********************
                if (z_n.equal_b(z_n.upper_s(key_s), (string)z_n.get_n(xml_json_name_a, name_cnt))) { break; }
                name_cnt--;
            }      
            key_s = "";
            return (-1 == name_cnt) ? false : true; 
        }
        //***********************
        private void key2_v()
        {
            key2_s = replace_s(key2_s);

            // Same search for an attribute name; name2_cnt is used when the value after '=' ends.
            name2_cnt = z_n.count(xml_json_name_a) - 1;
            while (-1 < name2_cnt)
            {
                //***********************
                if (z_n.equal_b(z_n.upper_s(key2_s), (string)z_n.get_n(xml_json_name_a, name2_cnt))) { break; }
                name2_cnt--;
            }
            key2_s = ""; 
            return; 
        }
//***********************
private bool value_b(int name_cnt_ii)
{
    //***********************
    if (-1 < name_cnt_ii)
    {
        //***********************
        if (z_n.starts_with_b(z_n.trim_s(value_s), "\"") && z_n.ends_with_b(z_n.trim_s(value_s), "\""))
        {
            // Double-quoted text loses its quotes and is unescaped; XML fragments and JSON objects
            // below are stored as read.
            value_s = z_n.substring_s(z_n.trim_s(value_s), 1, z_n.length(z_n.trim_s(value_s)) - 2);

            //***********************
            value_s = replace_s(value_s);
        }
        else if (z_n.starts_with_b(z_n.trim_s(value_s), "<") && z_n.ends_with_b(z_n.trim_s(value_s), ">"))
        {

        }
        else if (z_n.starts_with_b(z_n.trim_s(value_s), "{") && z_n.ends_with_b(z_n.trim_s(value_s), "}"))
        {

        }
        else
        {
            // Other text, such as numbers or arrays, is only unescaped.
            value_s = replace_s(value_s);
        }
        //***********************
        if (1 == (int)z_n.get_n(xml_json_sw_a, name_cnt_ii))
        {
            // A second value for the same name within one record is appended after a comma.
            z_n.set_v(xml_json_data_a, name_cnt_ii, (string)z_n.get_n(xml_json_data_a, name_cnt_ii) + "," + value_s);
        }
        else
        {
            // First value for this name in the record: store it, mark it, then recompute xml_json.
            z_n.set_v(xml_json_data_a, name_cnt_ii, value_s);
            z_n.set_v(xml_json_sw_a, name_cnt_ii, 1);
            vml_json_v();
            if (xml_json == 1)
            {
                // Every name is filled: clear the flags so the next values start a new record;
                // xml_json_data_a keeps this one until overwritten.
                for (int i = 0; i < z_n.count(xml_json_sw_a); i++)
                {
                    z_n.set_v(xml_json_sw_a, i, 0);
                }
            }
        }
    }
    // The buffer is cleared even for an unregistered name, discarding its text.
    value_s = "";
    // true makes xml_json_run return 0 with the record.
    return (xml_json == 1) ? true : false;
}
        //***********************
        private void vml_json_v()
        {
            // not_end marks an unfilled name, not_start a filled one. Example: flags 1,0,1 set
            // both and give 2; flags 1,1,1 give 1.
            int not_end = 0;
            int not_start = 0;
            for (int i = 0; i < z_n.count(xml_json_sw_a); i++)
            {
                //***********************
                if (0 == (int)z_n.get_n(xml_json_sw_a, i)) { not_end = 1; } else { not_start = 1; }
            }
            //***********************
            if (not_start == 0)
            {
                xml_json = 0; return;
            }
            else if (not_end == 0)
            {
                xml_json = 1; return;
            }
            xml_json = 2; return;
        }
        //***********************
        private string replace_s(string si)
        {
            //***********************
            if (xml_json_begin == 0)
            {
                //***********************
                return z_n.replace_s(z_n.replace_s(z_n.replace_s(z_n.replace_s(z_n.replace_s(si, "&apos;", "'"), "&quot;", "\""), "&lt;", "<"), "&gt;", ">"), "&amp;", "&");
            }
            //***********************
            else
            {
                // Unescapes \" \/ and \\. In the XML branch above, &amp; is replaced last, so
                // "&amp;lt;" becomes "&lt;" and not "<".
                return z_n.replace_s(z_n.replace_s(z_n.replace_s(si, "\\\"", "\""), "\\/", "/"), "\\\\", "\\");
            }
        }
}
