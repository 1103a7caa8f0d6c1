/*
 * Runs the body of a SET{...}-style statement one NAME=value or NAME+=value item at a time. It
 * reads words through edit_word_b and branches on the delimiter left in edit_c. A value can be
 * joined from several '+' pieces. Names found in RESERV_SX or RESERV2_SX run a built-in action,
 * such as string searches, registry and WMI reads, URL coding, or job, title and database
 * settings. Any other name, optionally with an @property suffix, updates a data item through
 * w_set_data or one of its property fields. A local status counter picks which stages run on each
 * pass of the main loop. Hard failures set sw and sw_continue_b and stop at once; soft failures
 * only record sw_error and error_s, which become rc and z_n.err_s when '}' is reached. Some items
 * rely on state left by earlier ones, such as _REGISTRY before _REGISTRY_WRITE and
 * _PASSWORD64_CHECK before _PASSWORD.
 */
using System;

public partial class ii_section_l
{
  /// <summary>
  /// set_bi selects check mode, where every word read as a name must be followed by '+' or '='. The
  /// caller learns the outcome from sw, rc and z_n.err_s: ABORT, ABORT_SET or ERR for a hard stop,
  /// or CHECK_RC when '}' ends the body.
  /// </summary>
  private bool set_set_b(bool set_bi)
  {
    int i, j;
    string s;

    // In check mode sw_continue_b is left as the caller had it. Otherwise it is cleared, so that
    // the tests of it below only see flags raised by this call.
    if (!set_bi) sw_continue_b = false;                                         // Set continue
    // sw_error and error_s gather soft errors across all items. They are handed back only when '}'
    // is met, so every item in the body still runs after such an error.
    sw_error = z_n.SW_OFF;                                                      // Set set error off
    error_s = "";                                                               // Clear error-message

    // Looks for the first item name. A word ended by '+' or '=' starts an item. In normal mode a
    // word ended by any other delimiter except '}' is passed over and the next word is read. A '}'
    // closes a body with no assignment.
    while (true)
    {
      if (!edit_word_b(w1_s_n, "+=,}"))                                         // Edit get word
      {
        sw = ABORT;
        return false;
      }
      if (z_n.equal_b(edit_c, '+', '='))                                        // Is next character '+' or '='
        break;                                                                  // Yes, data-out
      if (set_bi)                                                               // Is mode = check
      {
        z_n.err_s = "'=' not found";
        sw = ABORT;
        return false;
      }
      if (z_n.equal_b(edit_c, '}'))                                             // Is next character '}'
      {
        rc = sw_error;                                                          // Yes, set return code
        z_n.err_s = error_s;
        sw = CHECK_RC;                                                          // Set SW
        sw_continue_b = true;                                                   // Set continue
        return false;                                                           // End of function
      }
    }

    // Stages of one pass, in order: resolve the name (SET_NAME), reset the value buffer
    // (SET_PROPERTY), read one value piece (SET_EQUAL), run the action (SET_DATA), then trace and
    // move to the next item (SET_DO). Setting status to a later stage and continuing skips every
    // earlier stage on the next pass.
    int SET_NAME = 1;		                    // Status of function process
    int SET_PROPERTY = 2;
    int SET_EQUAL = 3;
    int SET_DATA = 4;
    int SET_DO = 5;
    int status = 0;                             // Now status

    while (true)
    {
      // Entered with status 0 for a new named item. An item with an empty name enters with
      // SET_PROPERTY, skips this stage, and keeps w_data_n, sw_set and property_s from the item
      // before it.
      if (status <= SET_NAME)                                                   // Is 'status' <= SET_NAME
      {
        property_s = "";
        // sw_set keeps the index of the matched reserved name. Later the split between a built-in
        // action and a data assignment tests only whether it is -1.
        if (-1 != (sw_set = z_n.index(RESERV_SX, z_n.upper_s(w1_s_n.s))))	    // Is reserved name
        {
          status = SET_PROPERTY;                                                // Yes, move to property-mode
          continue;
        }
        // Names from the second reserved list are accepted only when z_mt_n.program_c is 'F'. In
        // any other program they stop the whole statement with ABORT_SET rather than ABORT.
        if (-1 != (sw_set = z_n.index(RESERV2_SX, z_n.upper_s(w1_s_n.s))))     // Is reserved name (2)
        {
          if ('F' == z_mt_n.program_c)
          {
            status = SET_PROPERTY;                                              // Yes, move to property-mode
            continue;
          }

          sw = ABORT_SET;
          sw_continue_b = true;
            
          break;
        }

        // The '@' search starts at position 1, so a leading '@' stays part of the name. For
        // example, "W1@LENGTH0" gives set_s "W1" and property_s "@LENGTH0"; the property keeps its
        // '@' because the property switch matches on it.
        if (!z_n.equal_b(w1_s_n.s, "")                                          // Is work-area <> empty
            && -1 != (i = z_n.index(w1_s_n.s, '@', 1)))                         // Is property name
        {
          property_s = z_n.substring_s(w1_s_n.s, i);                            // Data of after '@'
          set_s = z_n.substring_s(w1_s_n.s, 0, i);                              // Set work-area is data before '@'
        }
        else
          set_s = w1_s_n.s;

        // Because && binds tighter than ||, _DATA is accepted when the current kind is DATA or
        // SET, or when it is START and a property is given. The item then targets in_data_n.
        if (z_n.equal_b(set_s, "_DATA"))
          if (z_n.equal_b(z_mt_n.program_n.now_kind_s, "DATA", "SET")
              || z_n.equal_b(z_mt_n.program_n.now_kind_s, "START")
              && !z_n.equal_b(property_s, ""))
          {
            w_data_n = in_data_n;
            w_kind_s = z_mt_n.program_n.now_kind_s;
          }
          else
          {
            sw = ABORT;
            sw_continue_b = true;
            break;
          }
        else if (!w_set_name_b(set_s))                                          // Error edit of work-data
        {
          sw = ABORT;
          sw_continue_b = true;
          break;
        }

        // Refuses a plain value assignment, with no property, to an item whose kind is DATA. The
        // exceptions are an IF-NOT program, a current kind of DATA, START, SQL or STOP..., or an
        // input kind of COLOR.
        if (!z_n.equal_b(z_mt_n.program_n.program_s, "NOT")                     // Is not IF-NOT
            && z_n.equal_b(w_kind_s, "DATA")                                    // Is word-kind "DATA"
            && !z_n.equal_b(z_mt_n.program_n.now_kind_s, "DATA", "START", "SQL")// Is now-kind not ("DATA","START","SQL")
            && !z_n.starts_with_b(z_mt_n.program_n.now_kind_s, "STOP")          // Is now-kind not "STOP..."
            && !z_n.equal_b(in_kind_s, "COLOR")                                 // Is input-kind not "COLOR"
            && z_n.equal_b(property_s, ""))                                     // Is property-name is empty
        {
          z_n.err_s = "not set \"" + w_data_n.name_s + "\"";
          sw = ABORT;
          sw_continue_b = true;
          break;
        }

        // From here w1 holds the item's stored name instead of the text as typed. The trace and
        // the built-in switch below read this name; reserved names never reach this step and keep
        // their typed form.
        w1_s_n.s = w_data_n.name_s;
      }

      if (status < SET_EQUAL)                                                   // Is 'status' < SET_EQUAL
      {
        // w2 collects the value being built. For built-in actions it holds every piece except the
        // last one, which stays in w_s.
        w2_s_n.s = "";
        if ('+' == edit_c)                                                      // Is next character '+'
        {
          // Handles the "NAME+=value" form: w2 starts from the target's current data_s, so the new
          // pieces are appended to it.
          if (!edit_left_b("="))                                                // Set-position is before '='
          {
            sw = ABORT;
            sw_continue_b = true;
            break;
          }

          w2_s_n.s = w_data_n.data_s;
        }
        else
          w2_s_n.s = "";
      }

      if (status < SET_DATA)
      {
        // Reads one value piece up to '+', ',' or '}'. get_data_b then turns the word into its
        // data and fills a type character, which is copied into type_cx[0].
        if (!edit_word_b(w_s_n, "+,}"))                                          // Edit get word
        {
          sw = ABORT;
          sw_continue_b = true;
          break;
        }

        if (!get_data_b(w_s_n, w_type_c_n, w_s_n.s))                                  // Error get data of input
        {
          sw = ABORT;
          sw_continue_b = true;
          break;
        }
        type_cx[0] = w_type_c_n.c;

        // A '+' after the piece means more pieces follow. The piece is appended and status goes to
        // SET_EQUAL, so the next pass reads one more piece without resetting w2. For example,
        // A=X+Y+Z ends with w2 "XY" and w_s "Z".
        if ('+' == edit_c)                                                      // Is next character '+'
        {
          w2_s_n.s += w_s_n.s;                                                  // Yes add data
          status = SET_EQUAL;
          continue;
        }

        s = z_n.upper_s(w1_s_n.s);

        // Built-ins here take w2 and the last piece w_s as separate arguments. A break inside this
        // switch leaves only the switch; an abort is caught by the sw_continue_b test after it.
        // Cases that finish jump to the trace step through status SET_DATA.
        switch (s)
        {
          case "_PART":
            // _PART is accepted only in an 'F' program and only with a value of exactly two
            // characters.
            if ('F' != z_mt_n.program_c || 2 != z_n.length(w_s_n.s))
            {
              sw = ABORT;
              sw_continue_b = true;
              break;
            }
            w3_s_n.s = z_n.part_s = w_s_n.s;                                  // Set input to tag-data
            status = SET_DATA;
            continue;
          case "_JOB_PART":
            // The check gets a prefix made from cmd2_s and the name, for example "SET{_JOB_PART="
            // when cmd2_s is "SET". A failure here stops with ERR rather than ABORT.
            if (!z_mt_n.check_part_b(w_s_n.s, cmd2_s + "{" + z_n.upper_s(w1_s_n.s) + "="))
            {
              sw = ERR;
              sw_continue_b = true;
              break;
            }
            w3_s_n.s = z_mt_n.program_n.job_part_s = w_s_n.s;                 // Set input to tag-data
            status = SET_DATA;
            continue;
          case "_JOB_PERMISSION":
            if (!z_mt_n.check_permission_b(w_s_n.s, cmd2_s + "{" + z_n.upper_s(w1_s_n.s) + "="))
            {
              sw = ERR;
              sw_continue_b = true;
              break;
            }
            w3_s_n.s = z_mt_n.program_n.job_permission_s = w_s_n.s;           // Set input to tag-data
            status = SET_DATA;
            continue;
          case "_SQL_PERMISSION":
            if (!z_mt_n.check_permission_b(w_s_n.s, cmd2_s + "{" + z_n.upper_s(w1_s_n.s) + "="))
            {
              sw = ERR;
              sw_continue_b = true;
              break;
            }
            w3_s_n.s = z_mt_n.program_n.sql_permission_s = w_s_n.s;           // Set input to tag-data
            status = SET_DATA;
            continue;
          case "_WMI":
            try
            {
              // w2 is the WMI object path and w_s the property name. Any failure, including a
              // missing property, leaves an empty result and no recorded error.
              w3_s_n.s = new System.Management.ManagementObject(w2_s_n.s)[w_s_n.s].ToString();
            }
            catch (Exception)
            {
              w3_s_n.s = "";
            }
            z_mt_n.program_n.wmi_s = w3_s_n.s;
            status = SET_DATA;
            continue;
          case "_REGISTRY":
            try
            {
              // w2 is the HKLM subkey and w_s_n the value name. A missing key throws here and is
              // caught below; a missing value gives null, which the null test turns into empty.
              w3_s_n.s = z_n.registry_s = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(w2_s_n.s).GetValue(w_s_n.s)?.ToString();
              if (w3_s_n.s == null)
                w3_s_n.s = z_n.registry_s = "";
            }
            catch (Exception ex)
            {
              // On failure the key is cleared, so registry_key_s becomes empty. On success it
              // keeps the subkey for a later _REGISTRY_WRITE.
              sw_error = z_n.SW_ERROR;
              error_s = ex.Message;
              w2_s_n.s = "";
            }
            z_n.registry_key_s = w2_s_n.s;
            status = SET_DATA;
            continue;
          case "_REGISTRY_WRITE":
            // Writing to the registry is allowed only in setup mode (sw_setup 1).
            if (1 != z_n.sw_setup)
            {
              z_n.err_s = "not use (setup)";
              sw = ABORT;
              sw_continue_b = true;
              break;
            }
            // w2 is the value name and w_s the data. The key is not taken from this item but from
            // the last _REGISTRY read, so that item must come first.
            w3_s_n.s = w2_s_n.s + "+" + w_s_n.s;
            i = 0;
            object value;
            try
            {
              // Text that Convert.ToInt32 accepts, such as "5", is stored as a 32-bit number
              // (REG_DWORD). Text it rejects, such as "5a" or an out-of-range number, is stored as
              // a string.
              value = Convert.ToInt32(w_s_n.s);
            }
            catch (Exception)
            {
              value = w_s_n.s;
            }
            try
            {
              Microsoft.Win32.Registry.LocalMachine.CreateSubKey(z_n.registry_key_s).SetValue(w2_s_n.s, value);
            }
            catch (Exception ex)
            {
              sw_error = z_n.SW_ERROR;
              error_s = ex.Message;
            }
            status = SET_DATA;
            continue;
          case "_UPPER":
            w3_s_n.s = z_mt_n.program_n.upper_s = z_n.upper_s(w2_s_n.s) + z_n.upper_s(w_s_n.s);
            status = SET_DATA;
            continue;
          case "_URL_DECODE":
            // Both URL actions code the joined text with the scheme saved by _URL_ENCODE_DECODE.
            w3_s_n.s = z_mt_n.program_n.url_decode_s = z_n.url_decode_s(w2_s_n.s + w_s_n.s, z_mt_n.program_n.url_encode_decode_s);
            status = SET_DATA;
            continue;
          case "_URL_ENCODE":
            w3_s_n.s = z_mt_n.program_n.url_encode_s = z_n.url_encode_s(w2_s_n.s + w_s_n.s, z_mt_n.program_n.url_encode_decode_s);
            status = SET_DATA;
            continue;
          case "_URL_ENCODE_DECODE":
            // Tests the requested scheme by encoding a fixed non-ASCII sample. If the sample comes
            // back unchanged, a soft error is recorded and the previous scheme is kept.
            if (z_n.equal_b(z_n.url_encode_s("日本", w2_s_n.s + w_s_n.s), "日本"))
            {
              sw_error = z_n.SW_ERROR;
              error_s = "_URL_ENCODE_DECODE";
              status = SET_DATA;
              continue;
            }
            w3_s_n.s = z_mt_n.program_n.url_encode_decode_s = w2_s_n.s + w_s_n.s;
            status = SET_DATA;
            continue;
          case "_LOWER":
            w3_s_n.s = z_mt_n.program_n.lower_s = z_n.lower_s(w2_s_n.s) + z_n.lower_s(w_s_n.s);
            status = SET_DATA;
            continue;
          case "_PERSON":
            // Only the last piece is stored; any earlier '+' pieces in w2 are not used.
            w3_s_n.s = z_n.person_s = w_s_n.s;
            status = SET_DATA;
            continue;
          case "_PASSWORD":
            // A password is derived only after an earlier _PASSWORD64_CHECK returned "OK", or
            // within the two listed jobs; otherwise the result is empty. This method sets
            // sw_ok_password_b but never clears it.
            if (sw_ok_password_b || z_n.equal_b(z_n.job_s, "ZZZZ010121", "ZZZZ010124"))
              w3_s_n.s = z_n.password_s = ii_password_l.pwd_s(w2_s_n.s, z_n.setup_s, w_s_n.s, z_n);
            else
              w3_s_n.s = z_n.password_s = "";

            status = SET_DATA;
            continue;
          case "_LANG_SYSTEM":
            w3_s_n.s = z_n.lang_system_s = w2_s_n.s + w_s_n.s;
            status = SET_DATA;
            continue;
          case "_FIND_CHAR":
            // Gives the 1-based position of the first character of w2 that occurs anywhere in w_s,
            // or 0 if none does. For example, w2 "ABC" with w_s "XC" stops at i 2 and gives "3";
            // an empty w2 gives "0".
            for (i = 0; z_n.length(w2_s_n.s) > i; i++)
            {
              for (j = 0; z_n.length(w_s_n.s) > j; j++)
              {
                if (z_n.get_c(w2_s_n.s, i) == z_n.get_c(w_s_n.s, j)) break;
              }
              if (z_n.length(w_s_n.s) > j) break;
            }
            if (z_n.length(w2_s_n.s) == i) i = -1;
            w3_s_n.s = z_mt_n.program_n.find_char_s = z_n.to_string_s(i + 1);
            status = SET_DATA;
            continue;
          case "_FIND_CHAR_NOT":
            // Same scan as _FIND_CHAR, but stops at the first character not found in w_s. For
            // example, "AAB" with set "A" gives "3", and a string made only of set characters
            // gives "0".
            for (i = 0; z_n.length(w2_s_n.s) > i; i++)
            {
              for (j = 0; z_n.length(w_s_n.s) > j; j++)
              {
                if (z_n.get_c(w2_s_n.s, i) == z_n.get_c(w_s_n.s, j)) break;
              }
              if (z_n.length(w_s_n.s) == j) break;
            }
            if (z_n.length(w2_s_n.s) == i) i = -1;
            w3_s_n.s = z_mt_n.program_n.find_char_not_s = z_n.to_string_s(i + 1);
            status = SET_DATA;
            continue;
          case "_FIND_CHAR_LAST":
            // Scans from the end. If no character matches, the loop leaves i at -1, which gives
            // "0". For example, "ABCA" with set "A" gives "4".
            for (i = z_n.length(w2_s_n.s) - 1; 0 <= i; i--)
            {
              for (j = 0; z_n.length(w_s_n.s) > j; j++)
              {
                if (z_n.get_c(w2_s_n.s, i) == z_n.get_c(w_s_n.s, j)) break;
              }
              if (z_n.length(w_s_n.s) > j) break;
            }
            w3_s_n.s = z_mt_n.program_n.find_char_last_s = z_n.to_string_s(i + 1);
            status = SET_DATA;
            continue;
          case "_FIND_CHAR_LAST_NOT":
            // Backward scan for the last character not in w_s. For example, "ABAA" with set "A"
            // gives "2", and an empty w2 gives "0".
            for (i = z_n.length(w2_s_n.s) - 1; 0 <= i; i--)
            {
              for (j = 0; z_n.length(w_s_n.s) > j; j++)
              {
                if (z_n.get_c(w2_s_n.s, i) == z_n.get_c(w_s_n.s, j)) break;
              }
              if (z_n.length(w_s_n.s) == j) break;
            }
            w3_s_n.s = z_mt_n.program_n.find_char_last_not_s = z_n.to_string_s(i + 1);
            status = SET_DATA;
            continue;
          case "_FIND_COUNT":
            // Counts matches that do not overlap, because the search resumes after each match. For
            // example, "AAAA" with "AA" counts 2. If either string is empty the count is 0.
            i = 0;
            if (!z_n.equal_b(w_s_n.s, "") && !z_n.equal_b(w2_s_n.s, ""))
            {
              for (j = 0; 0 <= (j = z_n.index(w2_s_n.s, w_s_n.s, j)); i++)
              {
                j += z_n.length(w_s_n.s);
              }
            }
            w3_s_n.s = z_mt_n.program_n.find_count_s = i.ToString();
            status = SET_DATA;
            continue;
          case "_FIND_STRING":
            // Gives the 1-based first position of w_s in w2. It is 0 when w_s is not found (index
            // -1 plus 1), or when either string is empty.
            w3_s_n.s = z_mt_n.program_n.find_string_s = z_n.to_string_s(!z_n.equal_b(w_s_n.s, "") && !z_n.equal_b(w2_s_n.s, "") ? z_n.index(w2_s_n.s, w_s_n.s) + 1 : 0);
            status = SET_DATA;
            continue;
          case "_FIND_STRING_NOT":
            // Checks w2 in w_s-sized blocks from the start and gives the 1-based start of the
            // first block that differs. For example, "ABABX" with "AB" gives 5, and "ABAB" gives
            // 0. An empty w2 gives 0; an empty or longer w_s gives 1.
            if (z_n.equal_b(w2_s_n.s, ""))
              i = -1;
            else if (z_n.equal_b(w_s_n.s, "") || z_n.length(w_s_n.s) > z_n.length(w2_s_n.s))
              i = 0;
            else
            {
              for (j = z_n.length(w2_s_n.s) - z_n.length(w_s_n.s) + 1,
                     i = 0; j > i; i += z_n.length(w_s_n.s))
              {
                if (!z_n.equal_b(z_n.substring_s(w2_s_n.s, i, z_n.length(w_s_n.s)), w_s_n.s))
                  break;
              }
              if (z_n.length(w2_s_n.s) == i)
                i = -1;
              else if (z_n.length(w2_s_n.s) < i)
                i -= z_n.length(w_s_n.s);
            }
            w3_s_n.s = z_mt_n.program_n.find_string_not_s = z_n.to_string_s(i + 1);
            status = SET_DATA;
            continue;
          case "_FIND_STRING_LAST":
            w3_s_n.s = z_mt_n.program_n.find_string_last_s = z_n.to_string_s(!z_n.equal_b(w_s_n.s, "") && !z_n.equal_b(w2_s_n.s, "") ? z_n.last_index(w2_s_n.s, w_s_n.s) + 1 : 0);
            status = SET_DATA;
            continue;
          case "_FIND_STRING_LAST_NOT":
            // Works like _FIND_STRING_NOT, but with blocks counted back from the end. For example,
            // "ABCAB" with "AB" matches at 3 and differs at 1, giving 2. "ABAB" gives 0, and
            // "XABAB" runs past the start and gives 1. An empty w_s gives the last position.
            if (z_n.equal_b(w_s_n.s, ""))
              i = z_n.length(w2_s_n.s) - 1;
            else if (z_n.length(w_s_n.s) > z_n.length(w2_s_n.s))
              i = 0;
            else
            {
              i = z_n.length(w2_s_n.s) - z_n.length(w_s_n.s);
              for (; 0 <= i; i -= z_n.length(w_s_n.s))
              {
                if (z_n.substring_s(w2_s_n.s, i, z_n.length(w_s_n.s)) != w_s_n.s)
                  break;
              }
              if (0 == i + z_n.length(w_s_n.s))
                i = -1;
              else if (0 > i)
                i = 0;
            }
            w3_s_n.s = z_mt_n.program_n.find_string_last_not_s = z_n.to_string_s(z_n.equal_b(w2_s_n.s, "") ? 0 : i + 1);
            status = SET_DATA;
            continue;
          default:
            break;
        }

        // Catches aborts raised in the switch above, since a break there only leaves the switch.
        if (sw_continue_b) break;

        // Adds the last piece, so w2 now holds the full joined value for both the data path and
        // the reserved-name path.
        w2_s_n.s += w_s_n.s;
        if (-1 == sw_set)                                                       // Is mode = set-data
        {
          // A plain data item is stored through w_set_data. Its failure is recorded only if no
          // soft error is held yet, and status SET_DO skips the trace line.
          if (z_n.equal_b(property_s, ""))										// Not exist property-name
          {
            if ((w_set_data(w2_s_n.s) != 0) && (z_n.SW_OFF == sw_error))
            {
              sw_error = z_n.SW_ERROR;
              error_s = z_n.err_s;
            }
            status = SET_DO;
            continue;
          }
          w3_s_n.s = w2_s_n.s;                                                  // Set w2_s_n data to w3_s_n data

          // Applies the value to one property of w_data_n. Every accepted case goes on to the
          // trace; an unknown property aborts.
          switch (s = z_n.upper_s(property_s))
          {
            case "@MARK2":
              // @MARK2 cannot be changed when the current mark2_c is 'N', and only the listed
              // values are accepted. An empty value is stored as a space, because only the first
              // character is kept.
              if ('N' == w_data_n.mark2_c
                  || !z_n.equal_b(w2_s_n.s, "", " ", "/", "!", "O"))
              {
                z_n.err_s = "mark2='N' or " + z_n.equal_err_s + " (SET{..@MARK2=..})";
                sw = ABORT;
                sw_continue_b = true;
                break;
              }
              w3_s_n.s = z_n.equal_b(w2_s_n.s, "") ? " " : w2_s_n.s;            // Set one space
              w_data_n.mark2_c = z_n.get_c(w3_s_n.s, 0);
              status = SET_DATA;
              continue;

            case "@MARK3":
              // Only empty text, a space, or one of the listed comparison operators is accepted. A
              // single space is then stored as empty.
              if (!z_n.equal_b(w2_s_n.s, "", " ", "=", "<", ">", "<=", ">=", "<>"))
              {
                z_n.err_s = z_n.equal_err_s + " (SET{..@MARK3=..})";
                sw = ABORT;
                sw_continue_b = true;
                break;
              }
              w3_s_n.s = z_n.equal_b(w2_s_n.s, " ") ? "" : w2_s_n.s;            // One space -> empty
              w_data_n.mark3_s = w3_s_n.s;
              status = SET_DATA;
              continue;

            case "@MARK4":
              if (!z_n.equal_b(w2_s_n.s, "", " ", "G"))
              {
                z_n.err_s = z_n.equal_err_s + " (SET{..@MARK4=..})";
                sw = ABORT;
                sw_continue_b = true;
                break;
              }
              w3_s_n.s = z_n.equal_b(w2_s_n.s, " ") ? "" : w2_s_n.s;            // One space -> empty
              w_data_n.mark4_s = w3_s_n.s;
              status = SET_DATA;
              continue;

            case "@TYPE1":
              w3_s_n.s = z_n.equal_b(w2_s_n.s, "") ? " " : w2_s_n.s;            // Set -> one space
              w_data_n.type1_s = w3_s_n.s;
              status = SET_DATA;
              continue;

            case "@TYPE2":
              w3_s_n.s = z_n.equal_b(w2_s_n.s, "") ? " " : w2_s_n.s;            // Set -> one space
              // For a type1 starting with '+' or '-', type2 may only move within the group {'
              // ','Z'} or within {'C','E'}. For example, 'Z' to ' ' is allowed but 'Z' to 'C'
              // aborts. For any other type1, the new type2 must be one of " ILRK*X".
              if (z_n.find_char_b(z_n.get_c(w_data_n.type1_s, 0), "+-"))
              {
                if ((!z_n.find_char_b(w_data_n.type2_c, " Z") || !z_n.find_char_b(z_n.get_c(w3_s_n.s, 0), " Z"))
                    && (!z_n.find_char_b(w_data_n.type2_c, "CE") || !z_n.find_char_b(z_n.get_c(w3_s_n.s, 0), "CE")))
                {
                  z_n.err_s = "not set (SET{..@TYPE2='" + w3_s_n.s + "')";
                  sw = ABORT;
                  sw_continue_b = true;
                  break;
                }
              }
              else if (!z_n.find_char_b(z_n.get_c(w3_s_n.s, 0), " ILRK*X"))
              {
                z_n.err_s = "not set (SET{..@TYPE2='" + w3_s_n.s + "')";
                sw = ABORT;
                sw_continue_b = true;
                break;
              }

              w_data_n.type2_c = z_n.get_c(w3_s_n.s, 0);
              status = SET_DATA;
              continue;
            case "@LENGTH0":
              // @LENGTH0 and @LENGTH1 are accepted only for items whose name starts with "W". A
              // conversion that clears z_n.return_b aborts.
              if (!z_n.starts_with_b(w_data_n.name_s, "W"))
              {
                z_n.err_s = "not use (W..@LENGTH0) (" + w_data_n.name_s + "@LENGTH0)";
                sw = ABORT;
                sw_continue_b = true;
                break;
              }

              w_data_n.length0 = z_n.to_int(w2_s_n.s, '+', 0, 1);
              if (!z_n.return_b)
              {
                sw = ABORT;
                sw_continue_b = true;
                break;
              }
              status = SET_DATA;
              continue;
            case "@LENGTH1":
              if (!z_n.starts_with_b(w_data_n.name_s, "W"))
              {
                z_n.err_s = "not use (W..@LENGTH1) (" + w_data_n.name_s + "@LENGTH1)";
                sw = ABORT;
                sw_continue_b = true;
                break;
              }
              w_data_n.length1 = z_n.to_int(w2_s_n.s, '+', 0, 1);
              if (!z_n.return_b)
              {
                sw = ABORT;
                sw_continue_b = true;
                break;
              }
              status = SET_DATA;
              continue;
            case "@LENGTH2":
              // @LENGTH2 is refused when type1 is exactly "+" or "-".
              if (z_n.equal_b(w_data_n.type1_s, "+", "-"))
              {
                z_n.err_s = "not use (type1!='+','-') (" + w_data_n.name_s + "@LENGTH2)";
                sw = ABORT;
                sw_continue_b = true;
                break;
              }
              w_data_n.length2 = z_n.to_int(w2_s_n.s, '+', 0, 1);
              if (!z_n.return_b)
              {
                sw = ABORT;
                sw_continue_b = true;
                break;
              }
              status = SET_DATA;
              continue;
            case "@COLOR":
              // A color is applied and shown only in the MENU main program for SET or DATA items.
              // Anywhere else the item is accepted and does nothing.
              if (z_n.equal_b(z_n.main_program_s, "MENU"))
                if (z_n.equal_b(w_kind_s, "SET", "DATA"))
                {
                  w_data_n.color_v(w2_s_n.s, z_n);
                  z_mt_n.program_n.display_v(2, w_data_n, w_kind_s);
                }

              status = SET_DATA;
              continue;
            case "@WHERE":
              w_data_n.where_s = w2_s_n.s;
              status = SET_DATA;
              continue;
            case "@SELECT":
              w_data_n.select_s = w2_s_n.s;
              status = SET_DATA;
              continue;
            default:
              z_n.err_s = "bad (propaty) \"" + property_s + "\"";
              sw = ABORT;
              sw_continue_b = true;
              break;
          }
        }
        else
        {
          // Runs the action of a reserved name on the full joined value. A break ends the case
          // normally and moves on to the trace, unless sw_continue_b was set.
          s = z_n.upper_s(w1_s_n.s);
          
          switch (s)
          {
            case "_AND_SPACE":
              w3_s_n.s = z_mt_n.program_n.and_space_s = w2_s_n.s;
              break;
            case "_CLICK":                                                                  // Set click-data
              w3_s_n.s = w2_s_n.s;
              z_mt_n.program_n.keyboard_n.auto_v(1, w2_s_n.s);
              if (z_n.equal_b(in_kind_s, "CLICK"))                              // Is input-kind = "CLICK"
                z_n.sw_click_b = true;
              break;
            case "_CODE":                                                                   // Set code
              // An empty value gives code "1"; any other value uses only its first character.
              w3_s_n.s = z_mt_n.program_n.code_s = z_n.equal_b(w2_s_n.s, "") ? "1" : z_n.kind_code(z_n.get_c(w2_s_n.s, 0)) + "";
              break;
            case "_CODE39":                                                                 // Set code39
              w3_s_n.s = z_mt_n.program_n.code39_s = z_n.code39_s(w2_s_n.s);
              break;
            case "_DIGIT11":                                                                // Set digit
              w3_s_n.s = z_mt_n.program_n.digit11_s = z_n.digit11_s(w2_s_n.s);
              break;
            case "_DATE":                                                                   // Set date
              w3_s_n.s = z_mt_n.program_n.date_s = z_n.date_good_s(w2_s_n.s, 0);
              break;
            case "_DATE_GOOD":                                                              // Set date-good
              w3_s_n.s = z_mt_n.program_n.date_good_s = z_n.date_good_s(w2_s_n.s, 0);
              break;
            case "_DATETIME":                                                               // Set date-time
              w3_s_n.s = z_mt_n.program_n.date_time_s = z_n.date_time_edit_s(w2_s_n.s, 2);
              break;
            case "_DATETIME_GOOD":                                                          // Set date-time-good
              w3_s_n.s = z_mt_n.program_n.date_time_good_s = z_n.date_time_good_s(w2_s_n.s);
              break;
            case "_EDIT":                                                                   // Set edit data
              if (!z_mt_n.edit_b(w3_s_n, w2_s_n.s))
              {
                sw_error = z_n.SW_ERROR;
                error_s = z_n.err_s;
              }
              z_mt_n.program_n.edit_s = w3_s_n.s;
              break;
            case "_EDIT_ERROR":                                                             // Set edit error data
              z_mt_n.edit_b(w3_s_n, w2_s_n.s);
              z_mt_n.program_n.edit_error_s = w3_s_n.s;
              break;
            case "_ENVIRONMENT":                                                            // Set environment data
              w3_s_n.s = z_mt_n.program_n.environment_s = z_n.environment_s(w2_s_n.s);
              break;
            case "_ESC":                                                                    // Set ESC switch
              z_mt_n.program_n.sw_esc_b = z_n.equal_b(w2_s_n.s, "1") ? true : false;
              w3_s_n.s = w2_s_n.s;
              break;
            case "_FULL_SIZE":                                                              // Set full-size
              w3_s_n.s = z_mt_n.program_n.full_size_s = z_n.full_size_s(w2_s_n.s);
              break;
            case "_VARIABLE":       // Set variable-data
              z_mt_n.program_n.variable_s = w2_s_n.s;
              break;
            case "_RANDOM":         // Set random-count
              // A count below 1 records a soft error and keeps the previous random_i.
              i = z_n.to_int(w2_s_n.s);
              if (1 > i)
              {
                sw_error = z_n.SW_ERROR;
                error_s = w2_s_n.s + " is bad(_RANDOM)";
              }
              else
                z_mt_n.program_n.random_i = i;
              break;
            case "_RETURN_SQL":     // Set SQL return
              z_n.sw_return_sql = z_n.equal_b(w2_s_n.s, "1") ? 1 : 0;
              w3_s_n.s = w2_s_n.s;
              break;
            case "_SPACE":          // Set one space
              w3_s_n.s = "";
              // Replaces each character below a space, such as a tab, with a space. For example,
              // "A\tB" becomes "A B".
              for (i = 0; i < z_n.length(w2_s_n.s); i++)
                w3_s_n.s += ' ' > z_n.get_c(w2_s_n.s, i) ? ' ' : z_n.get_c(w2_s_n.s, i);
              z_mt_n.program_n.space_s = w3_s_n.s;
              break;
            case "_SPACE_ERASE":
              w3_s_n.s = z_mt_n.program_n.space_erase_s = z_n.replace_s(w2_s_n.s, " ", "");
              break;
            case "_HAVING":                                                                 // Set having
              // The value is trimmed, and "HAVING " is put in front unless it is empty or already
              // starts with it. For example, "SUM(X)>0" becomes "HAVING SUM(X)>0".
              w2_s_n.s = z_n.trim_s(w2_s_n.s);
              w3_s_n.s = z_mt_n.program_n.having_s =
                           (z_n.equal_b(w2_s_n.s, "") || z_n.starts_with_b(w2_s_n.s, "HAVING ")) ? "" : "HAVING ";
              w3_s_n.s = z_mt_n.program_n.having_s += w2_s_n.s;
              break;
            case "_JAN":
              w3_s_n.s = z_mt_n.program_n.jan_s = z_n.jan_s(w2_s_n.s);
              break;
            case "_NEXT":
              w3_s_n.s = z_mt_n.program_n.next_s = z_n.next_s(w2_s_n.s);
              break;
            case "_REAL_TEST":      // Set status to real/test
              // "ALTER" swaps test_s and real_test_s between REAL and TEST, then reruns
              // init_fix_b, but only in the restore job. Outside that job "ALTER" has no effect.
              if (z_n.equal_b(w2_s_n.s, "ALTER"))      // Is "ALTER"?
              {
                if (z_n.equal_b(z_n.job_s, "ZZZZ010220")) // Is restore job
                {
                  if (z_n.equal_b(z_n.test_s, "REAL"))    // Is "REAL"
                    w3_s_n.s = z_n.real_test_s = z_n.test_s = "TEST"; // Yes, change to "TEST"
                  else
                    w3_s_n.s = z_n.real_test_s = z_n.test_s = "REAL"; // No, change to "REAL"
                  
                  z_mt_n.init_fix_b();
                }
              }
              else if (z_n.starts_with_b(z_n.job_s, "ZZZZ01")
                       || z_n.starts_with_b(z_n.job_s, "ZZZZ99")
                       || 1 == z_n.sw_setup
                       || z_n.equal_b(z_n.menu_permission_s, "ZZZZ"))
              {
                // In the allowed jobs, in setup, or with menu permission ZZZZ, "REAL" takes effect
                // only when test_s is already REAL; any other value selects TEST.
                if (z_n.equal_b(w2_s_n.s, "REAL"))
                {
                  if (z_n.equal_b(z_n.test_s, "REAL"))
                    w3_s_n.s = z_n.real_test_s = "REAL";
                }
                else
                  w3_s_n.s = z_n.real_test_s = "TEST";
              }

              break;
            case "_RESTORE_DB":     // Set restore-db
              z_mt_n.program_n.restore_db_s = w2_s_n.s;
              break;
            case "_SQL_LIMIT":
              z_mt_n.program_n.sql_limit_org = z_n.to_int(w2_s_n.s, '+', 0, 0);
              w3_s_n.s = w2_s_n.s;
              break;
            case "_TRACE":          // No debugger and debugger
              // The trace switch changes only from "0" to "1" or from "1" to "0". Any other
              // request leaves it as it is and traces an empty value.
              if (z_n.equal_b(z_n.sw_trace_s, "0")
                  && z_n.equal_b(w2_s_n.s, "1"))
                w3_s_n.s = z_n.sw_trace_s = "1";
              else if (z_n.equal_b(z_n.sw_trace_s, "1")
                       && z_n.equal_b(w2_s_n.s, "0"))
                w3_s_n.s = z_n.sw_trace_s = "0";
              else
                w3_s_n.s = "";
              break;
            case "_TRIM":
              z_n.trim_trim_s = z_n.trim_s(w2_s_n.s);
              break;
            case "_JOB_CGI":                                                                // Set job of CGI
              w3_s_n.s = z_n.job_cgi_s = w2_s_n.s;
              break;
            case "_JOB":            // Set job
              // _JOB is accepted only in 'M' or 'F' programs and aborts elsewhere. _HEAD and
              // _TITLE are silently skipped in other programs.
              if (z_n.equal_b(z_mt_n.program_c, 'M', 'F'))
              {
                w3_s_n.s = z_n.job_s = w2_s_n.s;
                z_mt_n.title_bar_v();
              }
              else
              {
                z_n.err_s = "not use (not menu-job,file-job) \"_JOB\"";
                sw = ABORT;
                sw_continue_b = true;
                break;
              }
              break;
            case "_HEAD":           // Set head
              if (z_n.equal_b(z_mt_n.program_c, 'M', 'F'))
              {
                w3_s_n.s = z_n.job_name_s = w2_s_n.s;
                z_mt_n.title_bar_v();
              }
              break;
            case "_PAGE_SW":
              w3_s_n.s = z_n.page_sw_s = w2_s_n.s;
              break;
            case "_TITLE":          // Set title
              if (z_n.equal_b(z_mt_n.program_c, 'M', 'F'))
              {
                w3_s_n.s = z_n.title_s = w2_s_n.s;
                z_mt_n.title_bar_v();
                z_mt_n.program_n.display_v("[" + z_n.title_s + "]", 1, 28, 34, z_n.head_c);
              }
              break;
            case "_ARG":            // Set arg
              w3_s_n.s = z_mt_n.program_n.arg_s = z_n.arg_set_s(w2_s_n.s);
              break;
            case "_SETUP":          // Set setup
              if (1 == z_n.sw_setup)
                w3_s_n.s = z_n.setup_s = w2_s_n.s;
              break;
            case "_DB_SOFT":        // Set DB-soft
              w3_s_n.s = w2_s_n.s;
              z_mt_n.set_db_soft_v(w3_s_n.s);
              break;
            case "_INSTANCE":       // Set instance
              w3_s_n.s = z_n.instance_s = w2_s_n.s;
              // The open SQL session is closed with COMMIT after the instance changes.
              z_mt_n.sql_n.sql_close_v(z_n.COMMIT, 0);
              break;
            case "_LOGIN_PASSWORD":
              w3_s_n.s = z_mt_n.program_n.login_password_s = w2_s_n.s;
              break;
            case "_LOGIN_ID":
              w3_s_n.s = z_mt_n.program_n.login_id_s = w2_s_n.s;
              break;
            case "_SERVER_NAME":    // Set server-name
              w3_s_n.s = z_n.server_name_s = w2_s_n.s;
              z_mt_n.set_db_v();
              break;
            case "_SYSTEM":         // Set system
              w3_s_n.s = z_n.system_s = w2_s_n.s;
              // exe_option_s is rebuilt only here, from the server name already held. For example,
              // exe_param_s "X", server "S1" and system "AB" give "X S1_AB.I", so _SERVER_NAME
              // must come before _SYSTEM to take part.
              z_mt_n.set_db_v();
              if (z_n.equal_b(z_mt_n.program_c, 'M', 'F'))    // Is menu-program
                z_mt_n.title_bar_v();                         // Yes, display title-bar

              z_n.exe_option_s = z_n.exe_param_s + " " + z_n.server_name_s + "_" + z_n.system_s + ".I";
              break;
            case "_SYSTEM_NAME":    // Set system-name
              w3_s_n.s = z_n.system_name_s = w2_s_n.s;
              break;
            case "_PASSWORD_LINK":  // Set password-link
              // The three database passwords are stored only in setup mode; outside it, the trace
              // shows an empty value.
              if (1 == z_n.sw_setup)
                w3_s_n.s = z_n.password_link_s = ii_password_l.pwddb_s(w2_s_n.s, w1_s_n.s, z_n, "IN");
              else
                w3_s_n.s = "";
              break;
            case "_PASSWORD_REAL":  // Set password-real
              if (1 == z_n.sw_setup)
                w3_s_n.s = z_n.password_real_s = ii_password_l.pwddb_s(w2_s_n.s, w1_s_n.s, z_n, "IN");
              else
                w3_s_n.s = "";
              break;
            case "_PASSWORD_TEST":  // Set password-test
              if (1 == z_n.sw_setup)
                w3_s_n.s = z_n.password_test_s = ii_password_l.pwddb_s(w2_s_n.s, w1_s_n.s, z_n, "IN");
              else
                w3_s_n.s = "";
              break;
            case "_PASSWORD64_CHECK":
              // The value is padded to 64 characters before it is checked. An empty value, or any
              // use outside setup mode, gives "NG" without a check.
              w3_s_n.s = z_n.password64_check_s = 
                (1 == z_n.sw_setup && !z_n.equal_b(w2_s_n.s, "")) 
                  ? ii_password_l.pwd64_s(z_n.pad_end_s(w2_s_n.s, 64), z_n) 
                  : "NG";
              // An "OK" result unlocks _PASSWORD for later items.
              if (z_n.equal_b(z_n.password64_check_s, "OK"))
                sw_ok_password_b = true;
              break;
            case "_X":																						// Set X (trace-x use)
              w3_s_n.s = z_n.x_s = w2_s_n.s;
              break;
            case "_SET":																					// Set SET (trace use)
              w3_s_n.s = z_n.set_s = w2_s_n.s;
              break;
            // A reserved name with no case here aborts the statement.
            default:															                        // Error
              z_n.err_s = "program error \"" + z_n.upper_s(w1_s_n.s) + "\"";
              sw = ABORT;
              sw_continue_b = true;
              break;
          }
        }
      }    //End of status:SET_DATA

      // Ends the main loop on any abort raised while resolving the name or running the action.
      if (sw_continue_b) break;

      if (status < SET_DO) // Is status before DATA-OUT
      {
        // Traces the item as name, property and value. Any name containing PASSWORD has its value
        // shown as "****".
        z_mt_n.trace_v(0, ":" + w_name_top_s + w1_s_n.s + z_n.upper_s(property_s) + "=\""
                          + (0 <= z_n.index(z_n.upper_s(w1_s_n.s), "PASSWORD") ? "****" : w3_s_n.s) + "\"");
      }

      if (status <= SET_DO)
      {
        // '}' after the value ends the body: the held soft error becomes rc and z_n.err_s.
        if ('}' == edit_c)
        {
          rc = sw_error;
          z_n.err_s = error_s;
          sw = CHECK_RC;
          sw_continue_b = true;
          break;              // End of loop
        }

        // Reads the next item name with the same rules as the first scan, so a ',' between items
        // is passed over.
        while (true)
        {
          if (!edit_word_b(w1_s_n, "+=,}"))                                    // Edit get word
          {
            sw = ABORT;
            return false;
          }
          if (z_n.equal_b(edit_c, '+', '='))                                   // Is next character '+' or '='
            break;                                                                  // Yes, data-out
          if (set_bi)                                                             // Is mode = check
          {
            z_n.err_s = "'=' not found";
            sw = ABORT;
            return false;
          }
          if (z_n.equal_b(edit_c, '}'))                                        // Is next character '}'
          {
            rc = sw_error;                                                          // Yes, set return code
            z_n.err_s = error_s;
            sw = CHECK_RC;                                                          // Set SW
            sw_continue_b = true;                                                   // Set continue
            return false;                                                           // End of function
          }
        }

        // An empty name skips name resolution and reuses the previous target and its property.
        if (z_n.equal_b(w1_s_n.s, ""))                                          // Is set-name empty
          status = SET_PROPERTY;                                                    // Yes, move to property-mode
        else
          status = SET_NAME;                                                        // No, check next set-name
      }
    }

    // Every stop inside the main loop sets sw_continue_b, so the caller reads the outcome from sw.
    if (sw_continue_b) return false;

    return true;
  }
}
