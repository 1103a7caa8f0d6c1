/*
 * Interprets one SET{...} clause: it reads comma-separated name=value pairs up to '}' and assigns
 * each value to a script data item, one of its @properties, or a reserved underscore setting. The
 * main loop is a state machine on word_a: stages 0–1 resolve the name, 2 prepares the left value
 * for '+=', 3 reads '+'-joined value pieces, 4 traces, and 5 reads the next name or finishes.
 * Fatal problems set statusCode and sw_continue_b and leave at once, while lesser ones wait in
 * sw_error and error_s until '}' hands them back through returnCode. workState1 holds the name,
 * workState2 the value so far, wordHolder the current piece, and workState3 the traced text.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Management;

using FirebirdSql.Data.FirebirdClient;
using Fujitsu.Symfoware.DataClient;
using Fujitsu.Symfoware.DataClient.Native;

using Microsoft.Win32;

using IBM.Data.DB2;
using MySql.Data;
using Oracle.DataAccess;
using Npgsql;

public partial class ii_section_l
{
	 /// <summary>
	 /// When set_bi is true, each name must be followed by '=' or '+=', and anything else aborts
	 /// with "'=' not found". When it is false, names ended by ',' are skipped. Reaching '}' also
	 /// returns false, with statusCode set to CHECK_RC, so callers use statusCode rather than the
	 /// return value to tell a finished clause from an aborted one.
	 /// </summary>
	 private  bool set_set_b(  bool set_bi )
	 {
	 // Scratch counters shared by the search cases below; a also serves as the '@' position and as
	 // the converted _RANDOM value.
	 int		  a=0;
	 int		  c=0,
			  d=0;
	 // sw_continue_b is cleared only in the lenient mode; every early stop below sets it back to
	 // true before leaving the loop.
	 if ( !set_bi )
	    sw_continue_b=false;

	 // Non-fatal errors are collected per clause. Only the first one from w_set_data is kept,
	 // because that branch checks that sw_error is still SW_OFF.
	 sw_error=context.SW_OFF;
	 error_s="";

	 // Skips leading words until one ends with '+' or '=' (an assignment) or the clause closes
	 // with '}'. edit_c holds the delimiter that ended the word just read.
	 while ( true )
	     {
	     if ( !edit_word_b(workState1,"+=,}" ) )
		  {
	          statusCode=ABORT;
	          return false;
		  }
	     if ( context.equal_b(edit_c,'+','=') )
		  break;
	     if ( set_bi )
		  {
		  context.err_s="'=' not found";
	          statusCode=ABORT;
	          return false;
		  }
	     // A clause with no assignment at all finishes here with CHECK_RC, carrying whatever
	     // non-fatal error state was reset above.
	     if ( context.equal_b(edit_c,'}') )
		  {
		  returnCode=sw_error;
		  context.err_s=error_s;
		  statusCode=CHECK_RC;
	          sw_continue_b=true;
		  return false;
		  }
	     }

	 // word_a starts at 0, so the first pass runs every stage. Setting it higher and continuing
	 // re-enters the loop at a later stage.
	 int		  word_a=0;
	 while ( true )
	     {
	     if ( 1 >= word_a )
		 {
		 property_s="";
	 	 // A name in RESERV_SX is a reserved setting: sw_set keeps its index, the name is left
	 	 // unresolved, and control jumps to stage 2. sw_set is -1 for an ordinary data item, which
	 	 // later selects the variable branch.
	 	 if ( -1 != (sw_set=context.index(RESERV_SX,context.upper_s(workState1.s))) )
		     {
		     word_a=2;
		     continue;
		     }
	 	 
	 	 // Names in RESERV2_SX are accepted only when program_c is 'F'. Anywhere else they stop
	 	 // the clause with ABORT_SET.
	 	 if ( -1 != (sw_set=context.index(RESERV2_SX,context.upper_s(workState1.s))) )
		     {
		     if ( 'F' == processContext.program_c )
			 {
			 word_a=2;
			 continue;
			 }
		     statusCode=ABORT_SET;
	    	     sw_continue_b=true;
	             break;
		     }

	 	 // index starts at 1, so a leading '@' does not split the name. For "W01@MARK3", set_s
	 	 // becomes "W01" and property_s becomes "@MARK3".
	 	 set_s=workState1.s;
	 	 if ( !context.equal_b(workState1.s,"") )
		     if ( (a=context.index(workState1.s,'@',1)) != -1 )
			 {
			 property_s=context.substring_s(workState1.s,a);
	     		 set_s=context.substring_s(workState1.s,0,a);
			 }

		 // "_DATA" targets in_data_n directly, and only while the current kind is DATA or SET, or
		 // START when a property is given. Every other name must be resolved by w_set_name_b, or
		 // the clause aborts.
		 if ( 0==set_s.CompareTo("_DATA") )
     		      if ( context.equal_b(processContext.program_n.now_kind_s,"DATA","SET") || 
			   (context.equal_b(processContext.program_n.now_kind_s,"START") && !context.equal_b(property_s,"")) )
			  {
			  w_data_n=in_data_n;
		 	  w_kind_s=processContext.program_n.now_kind_s;
			  }
		      else
			  {
	          	  statusCode=ABORT;
	          	  sw_continue_b=true;
	         	  break;
			  }
	         else
		     {
	             if ( !w_set_name_b(set_s) )
		         {
	        	 statusCode=ABORT;
	        	 sw_continue_b=true;
	     		 break;
		         }
		     }

	 	 // Refuses a plain value assignment to a DATA-kind item outside DATA, START, SQL and STOP*
	 	 // contexts, unless program_s is "NOT" or in_kind_s is "COLOR". Assigning a property of
	 	 // the same item is still allowed.
	 	 if ( !context.equal_b(processContext.program_n.program_s,"NOT") && 
		      context.equal_b(w_kind_s,"DATA") && 
		      !context.equal_b(
			   processContext.program_n.now_kind_s, 
			   "DATA",
			   "START",
			   "SQL") && 
		      !context.starts_with_b(
			   processContext.program_n.now_kind_s, 
			   "STOP") && 
		      !context.equal_b(in_kind_s,"COLOR") )
		     if ( context.equal_b(property_s,"") )
			 {
	     		 context.err_s="not set \""+w_data_n.name_s+"\"";
	     		 statusCode=ABORT;
	     		 sw_continue_b=true;
	     		 break;
			 }
	 	 // Replaces the typed name with the resolved item name, so the trace line shows the real
	 	 // target.
	 	 workState1.s=w_data_n.name_s;
		 }

	     // For '+=', edit_left_b must consume the '='. The value then starts from the target's
	     // current data_s, so the new pieces are appended to it. A plain '=' starts from empty.
	     if ( 2 >= word_a )
		 {
	 	 workState2.s="";
	 	 if ( '+' == edit_c )
		     {
		     if ( !edit_left_b("=") )
		         {
		         statusCode=ABORT;
		         sw_continue_b=true;
	     		 break;
		         }
		     workState2.s=w_data_n.data_s;
		     }
		 else
		     workState2.s="";
		 }

	     if ( 3 >= word_a )
		 {
	 	 // Reads one value piece ending in '+', ',' or '}'. get_data_b then evaluates it into
	 	 // wordHolder and records its type in w_type_c_n.
	 	 if ( !edit_word_b(wordHolder,"+,}") )
		     {
		     statusCode=ABORT;
		     sw_continue_b=true;
	     	     break;
		     }
	     	if ( !get_data_b(wordHolder,w_type_c_n,wordHolder.s) )
		     {
		     statusCode=ABORT;
     	    	     sw_continue_b=true;
	     	     break;
		     }

	 	     type_cx[0]=w_type_c_n.c;
	 	 // A piece ended by '+' is appended to workState2, and stage 3 runs again for the next
	 	 // piece. For X=A+B+C, workState2 holds the values of A and B when C is read.
	 	 if ( '+' == edit_c )
		     {
		     workState2.s+=wordHolder.s;
		     word_a=3;
		     continue;
		     }

	         // These cases use the value in two parts, with workState2 holding the pieces before
	         // the last '+' and wordHolder holding the last piece. A break inside a case leaves
	         // only the switch, so the sw_continue_b test after it ends the loop. Names not listed
	         // fall through to the full-value handling.
	         switch ( context.upper_s(workState1.s) )
			  {
		   	  // Accepted only when program_c is 'F' and the value is exactly two characters long.
		   	  case "_PART":
		             if ( 'F' != processContext.program_c || 2 != context.length(wordHolder.s) )
			         {
			         statusCode=ABORT;
			         sw_continue_b=true;
			         break;
			         }
			     workState3.s=context.part_s=wordHolder.s;
			     word_a=4;
			     continue;

			      // The checker receives the value and a message prefix shaped like cmd2_s +
			      // "{_JOB_PART=". A rejection stops the clause with ERR instead of ABORT.
			      case "_JOB_PART":
			     if ( !processContext.check_part_b(wordHolder.s,cmd2_s+"{"+context.upper_s(workState1.s)+"=") )
			         {
			         statusCode=ERR;
			         sw_continue_b=true;
			         break;
			         }
			     workState3.s=processContext.program_n.job_part_s=wordHolder.s;

			     word_a=4;
			     continue;

			      case "_JOB_PERMISSION":
			     if ( !processContext.check_permission_b(wordHolder.s,cmd2_s+"{"+context.upper_s(workState1.s)+"=") )
			         {
			         statusCode=ERR;
			         sw_continue_b=true;
			         break;
			         }
			     workState3.s=processContext.program_n.job_permission_s=wordHolder.s;
			     
			     word_a=4;
			     continue;

			      case "_SQL_PERMISSION":
			     if ( !processContext.check_permission_b(wordHolder.s,cmd2_s+"{"+context.upper_s(workState1.s)+"=") )
			         {
			         statusCode=ERR;
			         sw_continue_b=true;
			         break;
			         }
			     workState3.s=processContext.program_n.sql_permission_s=wordHolder.s;

			     word_a=4;
			     continue;

			      // Used as _WMI=objectPath+propertyName. Any failure, including a missing
			      // property, yields an empty result rather than an error.
			      case "_WMI":
			     try
			         {
			         ManagementObject	 managementObject=new ManagementObject( workState2.s );
			     	 workState3.s=managementObject[wordHolder.s].ToString();
			         }
   			     catch ( Exception )
				 {
				 workState3.s="";
				 }
			     processContext.program_n.wmi_s=workState3.s;

			     word_a=4;
			     continue;

			      // Used as _REGISTRY=subkey+valueName under HKEY_LOCAL_MACHINE. A failure is
			      // recorded as a non-fatal error and clears workState2, so registry_key_s becomes
			      // empty.
			      case "_REGISTRY":
			     try
				 {
				 RegistryKey key_n=Registry.LocalMachine.OpenSubKey( workState2.s );
			     	 workState3.s=context.registry_s=key_n.GetValue( wordHolder.s ).ToString();
			     	 if ( workState3.s==null )
				     {
			     	     workState3.s=context.registry_s="";
				     }
				 }
   			     catch ( Exception e_n )
				 {
				 sw_error=context.SW_ERROR;
				 error_s=e_n.Message;
			     	 workState2.s="";
				 }
			     // registry_key_s is the key that a later _REGISTRY_WRITE creates or opens, so a
			     // _REGISTRY read must come first in the same run.
			     context.registry_key_s=workState2.s;

			     word_a=4;
			     continue;

			      // Allowed only in setup mode (sw_setup == 1). Written as
			      // _REGISTRY_WRITE=name+value, the value goes under the key remembered by the
			      // last _REGISTRY.
			      case "_REGISTRY_WRITE":
			     if ( 1 != context.sw_setup )
			         {
			         context.err_s="not use (setup)";
			         statusCode=ABORT;
			         sw_continue_b=true;
			         break;
			         }
			     workState3.s=workState2.s+"+"+wordHolder.s;

			     a=0;
			     Object	 obj;
			     try
				 {
				 // Numeric text is stored as an integer, and anything else as a string: "12"
				 // becomes 12, while "1a" stays "1a".
				 obj=System.Convert.ToInt32(wordHolder.s);
				 }
   			     catch ( Exception )
				 {
			         obj=wordHolder.s;
				 }
			     try
				 {
				 RegistryKey key_n=Registry.LocalMachine.CreateSubKey( context.registry_key_s );
			     	 key_n.SetValue( workState2.s, obj );
				 }
   			     catch ( Exception e_n )
				 {
				 sw_error=context.SW_ERROR;
				 error_s=e_n.Message;
				 }

			     word_a=4;
			     continue;

			      case "_UPPER":
			     workState3.s=processContext.program_n.upper_s=context.upper_s(workState2.s)+context.upper_s(wordHolder.s);
			     word_a=4;
			     continue;

			      case "_URL_DECODE":
			     workState3.s=processContext.program_n.url_decode_s=context.url_decode_s(workState2.s+wordHolder.s,processContext.program_n.url_encode_decode_s);
			     word_a=4;
			     continue;

			      case "_URL_ENCODE":
			     workState3.s=processContext.program_n.url_encode_s=context.url_encode_s(workState2.s+wordHolder.s,processContext.program_n.url_encode_decode_s);
			     word_a=4;
			     continue;

			      case "_URL_ENCODE_DECODE":
			     // Validates an encoding name by encoding a fixed non-ASCII sample with it. If the
			     // sample comes back unchanged, the name is rejected as a non-fatal error and the
			     // previous setting is kept.
			     if ( context.equal_b(context.url_encode_s("日本",workState2.s+wordHolder.s),"日本") )
				 {
				 sw_error=context.SW_ERROR;
				 error_s="_URL_ENCODE_DECODE";
			         word_a=4;
			         continue;
				 }
			     workState3.s=processContext.program_n.url_encode_decode_s=workState2.s+wordHolder.s;

			     word_a=4;
			     continue;

			      case "_LOWER":
			     workState3.s=processContext.program_n.lower_s=context.lower_s(workState2.s)+context.lower_s(wordHolder.s);
			     word_a=4;
			     continue;

			      case "_PERSON":
			     workState3.s=context.person_s=wordHolder.s;
			     word_a=4;
			     continue;

			      case "_PASSWORD":
			     // The password is derived only after _PASSWORD64_CHECK has set sw_ok_password_b,
			     // or when job_s is one of the two listed job codes. Otherwise it is cleared.
			     if ( sw_ok_password_b ||
				  context.equal_b(context.job_s,"ZZZZ010121","ZZZZ010124") )
			         {
			         workState3.s=context.password_s=ii_password_l.pwd_s(workState2.s,context.setup_s,wordHolder.s,context);
			         }
			     else
			         {
			         workState3.s=context.password_s="";
			         }
			     word_a=4;
			     continue;

			      case "_LANG_SYSTEM":
			     workState3.s=context.lang_system_s=workState2.s+wordHolder.s;
			     word_a=4;
			     continue;

			      // Gives the 1-based position of the first character of workState2 that occurs
			      // anywhere in wordHolder, or "0" if there is none. For "ABC" and "CX", the match
			      // is at index 2, so the result is "3".
			      case "_FIND_CHAR":
			     for ( a=0 ; context.length(workState2.s) > a ; a++ )
				 {
				 for ( c=0 ; context.length(wordHolder.s) > c ; c++ )
				     {
			             if ( context.get_c(workState2.s,a) == context.get_c(wordHolder.s,c) )
					{
				    	break;
					}
				     }
			     	 if ( context.length(wordHolder.s) > c )
			    	     break;
				 }
			     if ( context.length(workState2.s) == a )
				 a=-1;
			     workState3.s=processContext.program_n.find_char_s=context.to_string_s(a+1);
			     word_a=4;
			     continue;

			      // Gives the 1-based position of the first character of workState2 that is not in
			      // wordHolder. For "AAB" and "A", the result is "3". It is "0" when every
			      // character is in the set or workState2 is empty.
			      case "_FIND_CHAR_NOT":
			     for ( a=0 ; context.length(workState2.s) > a ; a++ )
				 {
				 for ( c=0 ; context.length(wordHolder.s) > c ; c++ )
				     {
			             if ( context.get_c(workState2.s,a) == context.get_c(wordHolder.s,c) )
					{
				    	break;
					}
				     }
				     if ( context.length(wordHolder.s) == c )
					 {
				        break;
					 }
				 }
			     if ( context.length(workState2.s) == a )
				 a=-1;
			     workState3.s=processContext.program_n.find_char_not_s=context.to_string_s(a+1);
			     word_a=4;
			     continue;

			      // Scans from the end, and the loop leaves a at -1 when nothing matches, so the
			      // result is "0". For "ABCA" and "A", the result is "4".
			      case "_FIND_CHAR_LAST":
			     for ( a=context.length(workState2.s)-1 ; 0 <= a ; a-- )
				 {
				 for ( c=0 ; context.length(wordHolder.s) > c ; c++ )
				     {
			             if ( context.get_c(workState2.s,a) == context.get_c(wordHolder.s,c) )
				    	 break;
				     }
			     	 if ( context.length(wordHolder.s) > c )
			    	     break;
				 }
			     workState3.s=processContext.program_n.find_char_last_s=context.to_string_s(a+1);
			     word_a=4;
			     continue;

			      // Mirrors the previous case, giving the last position whose character is not in
			      // wordHolder. For "ABAA" and "A", the result is "2".
			      case "_FIND_CHAR_LAST_NOT":
			     for ( a=context.length(workState2.s)-1 ; 0 <= a ; a-- )
				 {
				 for ( c=0 ; context.length(wordHolder.s) > c ; c++ )
				     {
			             if ( context.get_c(workState2.s,a) == context.get_c(wordHolder.s,c) )
					{
				    	break;
					}
				     }
			     	 if ( context.length(wordHolder.s) == c )
				     {
			    	     break;
				     }
				 }
			     workState3.s=processContext.program_n.find_char_last_not_s=context.to_string_s(a+1);
			     word_a=4;
			     continue;

			      // Counts non-overlapping occurrences, because the search resumes after each
			      // whole match. "AAAA" with "AA" counts 2, and either side being empty counts 0.
			      case "_FIND_COUNT":
		             a=0;
			     if ( !context.equal_b(wordHolder.s,"") && !context.equal_b(workState2.s,"") )
				 {
				 c=0;
				 while ( -1 != (c=context.index(workState2.s,wordHolder.s,c)) )
				     {
				     a++;
				     c+=context.length(wordHolder.s);
				     }
				 }
			     workState3.s=processContext.program_n.find_count_s=a.ToString();
			     word_a=4;
			     continue;

			      // Gives the 1-based position of the first occurrence, and "0" when either side
			      // is empty. A not-found index of -1 also becomes "0".
			      case "_FIND_STRING":
	             	     workState3.s=processContext.program_n.find_string_s=context.to_string_s(!context.equal_b(wordHolder.s,"") && !context.equal_b(workState2.s,"") ? context.index(workState2.s,wordHolder.s)+1 : 0);
			     word_a=4;
			     continue;

			      // Walks workState2 in steps of the pattern's length and stops at the first chunk
			      // that differs from the pattern. An empty workState2 gives "0", and an empty or
			      // longer pattern gives "1".
			      case "_FIND_STRING_NOT":
			     if ( context.equal_b(workState2.s,"") )
			         {
		                 a=-1;
			         }
			     else 
				 {
				 if ( context.equal_b(wordHolder.s,"") || context.length(wordHolder.s) > context.length(workState2.s) )
				     {
				     a=0;
				     }
				 else
				     {
			             // c is the last start index at which a full chunk fits. For "ABABX" and
			             // "AB", c is 4, the chunks at 0 and 2 match, a ends at 4, and the result
			             // is "5". For "ABAB" the whole string matches and the result is "0".
			             c=context.length(workState2.s)-context.length(wordHolder.s)+1;
				     for ( a=0 ; c > a ; a+=context.length(wordHolder.s) )
					 {
				    	 if ( !context.equal_b(
				         context.substring_s(workState2.s,a,context.length(wordHolder.s)),
				         wordHolder.s) )
				    	     break;
					 }
				     if ( context.length(workState2.s) == a )
				    	 a=-1;
				     else if ( context.length(workState2.s) < a )
		    		         a-=context.length(wordHolder.s);
				     }
				 }
		             workState3.s=processContext.program_n.find_string_not_s=context.to_string_s(a+1);
			     word_a=4;
			     continue;

			      // Gives the 1-based position of the last occurrence, and "0" when either side is
			      // empty or the pattern is absent.
			      case "_FIND_STRING_LAST":
	             	     workState3.s=processContext.program_n.find_string_last_s=context.to_string_s(!context.equal_b(wordHolder.s,"") && !context.equal_b(workState2.s,"") ? context.last_index(workState2.s,wordHolder.s)+1 : 0);
			     word_a=4;
			     continue;

			      // Walks back from the end in pattern-sized chunks. An empty pattern points at
			      // the last character, and a pattern longer than the text gives position 1.
			      case "_FIND_STRING_LAST_NOT":
			     if ( context.equal_b(wordHolder.s,"") )
			         {
		                 a=context.length(workState2.s)-1;
			         }
			     else if ( context.length(wordHolder.s) > context.length(workState2.s) )
				     {
				     a=0;
				     }
			     else
				     {
			             // For "XABAB" and "AB", the chunks at 3 and 1 match and a drops to -1,
			             // which is clamped to 0, giving "1". For "ABAB", a reaches -2, so a+2 is
			             // 0 and the result is "0".
			             a=context.length(workState2.s)-context.length(wordHolder.s);
				     for ( ; 0 <= a ; a-=context.length(wordHolder.s) )
					 {
				    	 if ( context.substring_s(workState2.s,a,context.length(wordHolder.s)) != 
		                      wordHolder.s )
				    	     break;
					 }
				     if ( 0 == a+context.length(wordHolder.s) )
				    	 a=-1;
				     else if ( 0 > a )
				    	 a=0;
				     }
		             // An empty workState2 gives "0" whatever the pattern.
		             workState3.s=processContext.program_n.find_string_last_not_s=context.to_string_s(context.equal_b(workState2.s,"") ? 0 : a+1);
			     word_a=4;
			     continue;
			  }

		 if ( sw_continue_b )
		     break;

		 // From here on, workState2 holds the complete value: the left part from '+=' plus every
		 // '+'-joined piece.
		 workState2.s+=wordHolder.s;
		 if ( -1==sw_set )
		     {
		     if ( context.equal_b(property_s,"") )
			 {
			 // A plain item assignment goes through w_set_data, and a nonzero result is a
			 // non-fatal error. word_a 5 skips the trace line for this case.
			 if ( 0 != w_set_data(workState2.s) && context.SW_OFF == sw_error )
			     {
			     sw_error=context.SW_ERROR;
			     error_s=context.err_s;
			     }
     			 word_a=5;
		     	 continue;
			 }

		     workState3.s=workState2.s;
	             switch ( context.upper_s(property_s) )
			  {
		   	  // Rejected when the item's mark2_c is 'N'. Otherwise only "", " ", "/", "!" and "O"
		   	  // are allowed, and an empty value is stored as a space so that get_c has a character
		   	  // to take.
		   	  case "@MARK2":
			     if ( 'N' 
			   	  == w_data_n.mark2_c 
			 	  || !context.equal_b(workState2.s,""," ","/","!","O") )
				 {
			    	 context.err_s="mark2='N' or "+context.equal_err_s+" (SET{..@MARK2=..})";
			     	 statusCode=ABORT;
				 sw_continue_b=true;
			     	 break;
				 }
			     workState3.s=(context.equal_b(workState2.s,"") ? " " : workState2.s);
			     w_data_n.mark2_c=context.get_c(workState3.s,0);
			     word_a=4;
			     continue;

		   	  case "@MARK3":
			     // Only blank or a comparison operator is accepted. A single space is stored as
			     // "", and the same applies to @MARK4 below.
			     if ( !context.equal_b(workState2.s,""," ","=","<",">","<=",">=","<>") )
				 {
			    	 context.err_s=context.equal_err_s+" (SET{..@MARK3=..})";
			     	 statusCode=ABORT;
				 sw_continue_b=true;
			     	 break;
				 }
			     workState3.s=(context.equal_b(workState2.s," ") ? "" : workState2.s);
			     w_data_n.mark3_s=workState3.s;
			     word_a=4;
			     continue;

		   	  case "@MARK4":
			     if ( !context.equal_b(workState2.s,""," ","G") )
				 {
			    	 context.err_s=context.equal_err_s+" (SET{..@MARK4=..})";
			     	 statusCode=ABORT;
				 sw_continue_b=true;
			     	 break;
				 }
			     workState3.s=(context.equal_b(workState2.s," ") ? "" : workState2.s);
			     w_data_n.mark4_s=workState3.s;
			     word_a=4;
			     continue;

		   	  case "@TYPE1":
			     workState3.s=(context.equal_b(workState2.s,"") ? " " : workState2.s);
			     w_data_n.type1_s=workState3.s;
			     word_a=4;
			     continue;
				
		   	  case "@TYPE2":
			     workState3.s=(context.equal_b(workState2.s,"") ? " " : workState2.s);
			     // When type1 starts with '+' or '-', type2 may change only within the group " Z"
			     // or within the group "CE", so "Z" to "C" aborts. For any other type1, the new
			     // type2 must be one of " ILRK*X".
			     if ( context.find_char_b(context.get_c(w_data_n.type1_s,0),"+-") )
				 {
		                 if ( (!context.find_char_b(w_data_n.type2_c," Z") || !context.find_char_b(context.get_c(workState3.s,0)," Z")) &&
		                      (!context.find_char_b(w_data_n.type2_c,"CE") || !context.find_char_b(context.get_c(workState3.s,0),"CE")) )
			     	     {
			    	     context.err_s="not set (SET{..@TYPE2='"+workState3.s+"')";
			     	     statusCode=ABORT;
				     sw_continue_b=true;
			     	     break;
		                     }
				 }
			     else if ( !context.find_char_b(context.get_c(workState3.s,0)," ILRK*X") )
			     	 {
			    	 context.err_s="not set (SET{..@TYPE2='"+workState3.s+"')";
			     	 statusCode=ABORT;
				 sw_continue_b=true;
			     	 break;
		                 }
			     w_data_n.type2_c=context.get_c(workState3.s,0);
			     word_a=4;
			     continue;
				
		   	  // Only items whose name starts with "W" may change this length. When to_int fails,
		   	  // it clears context.return_b, and the clause aborts.
		   	  case "@LENGTH0":
			     if ( !context.starts_with_b(w_data_n.name_s,"W") )
				 {
			    	 context.err_s="not use (W..@LENGTH0) ("+w_data_n.name_s+"@LENGTH0)";
			     	 statusCode=ABORT;
				 sw_continue_b=true;
			     	 break;
				 }
	                     w_data_n.length0=context.to_int(workState2.s,'+',0,1);
	                     if ( !context.return_b )
		                 {
			     	 statusCode=ABORT;
			     	 sw_continue_b=true;
			     	 break;
		                 }
			     word_a=4;
			     continue;
				
		   	  case "@LENGTH1":
			     if ( !context.starts_with_b(w_data_n.name_s,"W") )
				 {
			    	 context.err_s="not use (W..@LENGTH1) ("+w_data_n.name_s+"@LENGTH1)";
			     	 statusCode=ABORT;
				 sw_continue_b=true;
			     	 break;
				 }
	                     w_data_n.length1=context.to_int(workState2.s,'+',0,1);
	                     if ( !context.return_b )
		                 {
			     	 statusCode=ABORT;
			     	 sw_continue_b=true;
			     	 break;
		                 }
			     word_a=4;
			     continue;
				
		   	  // Refused when type1 is exactly "+" or "-".
		   	  case "@LENGTH2":
			     if ( context.equal_b(w_data_n.type1_s,"+","-") )
				 {
			    	 context.err_s="not use (type1!='+','-') ("+w_data_n.name_s+"@LENGTH2)";
			     	 statusCode=ABORT;
				 sw_continue_b=true;
			     	 break;
				 }
	                     w_data_n.length2=context.to_int(workState2.s,'+',0,1);
	                     if ( !context.return_b )
		                 {
			     	 statusCode=ABORT;
			     	 sw_continue_b=true;
			     	 break;
		                 }
			     word_a=4;
			     continue;
				
		   	  // Accepted, but nothing is stored.
		   	  case "@COLOR":
			     word_a=4;
			     continue;
				
		   	  case "@WHERE":
			     w_data_n.where_s=workState2.s;
			     word_a=4;
			     continue;
				
		   	  case "@SELECT":
			     w_data_n.select_s=workState2.s;
			     word_a=4;
			     continue;
				
		      	  // Any other @property is unknown and stops the clause.
		      	  default:
	              	     context.err_s="bad (propaty) \""+property_s+"\"";
	               	     statusCode=ABORT;
	               	     sw_continue_b=true;
	              	     break;
			  }
		     }
	      	 else
		     {
	             // Reserved settings receive the whole value. Most store it in
	             // processContext.program_n or context and echo it in workState3 for the trace.
	             switch ( context.upper_s(workState1.s) )
			  {
		   	  case "_AND_SPACE":
			     workState3.s=processContext.program_n.and_space_s=workState2.s;
			     break;

		   	  case "_CODE":
			     // An empty value gives "1". Otherwise the result is the kind code of the first
			     // character.
			     workState3.s=processContext.program_n.code_s=( context.equal_b(workState2.s,"") ? "1" : context.kind_code(context.get_c(workState2.s,0)).ToString() );
			     break;

		   	  case "_CODE39":
			     workState3.s=processContext.program_n.code39_s=context.code39_s(workState2.s);
			     break;

		   	  case "_DIGIT11":
			     workState3.s=processContext.program_n.digit11_s=context.digit11_s(workState2.s);
			     break;
				
		   	  case "_DATE":
			     workState3.s=processContext.program_n.date_s=context.date_good_s(workState2.s,0);
			     break;
				
		   	  case "_DATE_GOOD":
			     workState3.s=processContext.program_n.date_good_s=context.date_good_s(workState2.s,0);
			     break;
				
		   	  case "_DATETIME":
			     workState3.s=processContext.program_n.date_time_s=context.date_time_edit_s(workState2.s,2);
			     break;
				
		   	  case "_DATETIME_GOOD":
			     workState3.s=processContext.program_n.date_time_good_s=context.date_time_good_s(workState2.s);
			     break;

		          case "_EDIT":
			     if ( !processContext.edit_b(workState3,workState2.s) )
				 {
				 sw_error=context.SW_ERROR;
				 error_s=context.err_s;
			    	 }
			     processContext.program_n.edit_s=workState3.s;
			     break;

		          // Runs the same edit as _EDIT but ignores failure, so no non-fatal error is
		          // recorded.
		          case "_EDIT_ERROR":
			     processContext.edit_b(workState3,workState2.s);
			     processContext.program_n.edit_error_s=workState3.s;
			     break;
				
		   	  case "_ENVIRONMENT":
			     workState3.s=processContext.program_n.environment_s=context.environment_s(workState2.s);
			     break;
				
		   	  case "_ESC":
			     processContext.program_n.sw_esc_b=(context.equal_b(workState2.s,"1") ? true : false);
	     	             workState3.s=workState2.s;
			     break;
				
		   	  case "_FULL_SIZE":
			     workState3.s=processContext.program_n.full_size_s=context.full_size_s(workState2.s);
			     break;
				
		   	  case "_VARIABLE":
			     processContext.program_n.variable_s=workState2.s;
			     break;
				
		   	  case "_RANDOM":
			     // A value below 1, which includes text that converts to 0, is recorded as a
			     // non-fatal error and leaves random_i unchanged.
			     if ( 1 > (a=context.to_int(workState2.s)) )
				 {
				 sw_error=context.SW_ERROR;
				 error_s=workState2.s+" is bad(_RANDOM)";
				 }
			     else
				 {
				 processContext.program_n.random_i=a;
				 }
		             break;
				
		   	  case "_RETURN_SQL":
			     context.sw_return_sql=(context.equal_b(workState2.s,"1") ? 1 : 0);
	     	             workState3.s=workState2.s;
			     break;
				
		   	  // Copies the value with every control character below a space replaced by a space,
		   	  // so "A\tB" becomes "A B".
		   	  case "_SPACE":
			     workState3.s="";
			     for ( d=0 ; d < context.length(workState2.s) ; 
			     	   workState3.s+=(' ' > context.get_c(workState2.s,d) 
			     		      ? ' ' 
					      : context.get_c(workState2.s,d)), d++ );
			     processContext.program_n.space_s=workState3.s;
			     break;

		   	  case "_SPACE_ERASE":
			     workState3.s=processContext.program_n.space_erase_s=context.replace_s(workState2.s," ","");
			     break;

		   	  // Trims the value and adds the "HAVING " prefix unless the value is empty or already
		   	  // has it. "COUNT(*)>1" becomes "HAVING COUNT(*)>1".
		   	  case "_HAVING":
			     workState2.s=context.trim_s(workState2.s);
			     workState3.s=processContext.program_n.having_s=((context.equal_b(workState2.s,"") || 
			                      	 		      context.starts_with_b(workState2.s,"HAVING ")) 
			                     			      ? "" : "HAVING ")+workState2.s;
			     break;
				
		   	  case "_JAN":
			     workState3.s=processContext.program_n.jan_s=context.jan_s(workState2.s);
			     break;
				
		   	  case "_NEXT":
			     workState3.s=processContext.program_n.next_s=context.next_s(workState2.s);
			     break;
				
		   	  // "ALTER" toggles test_s and real_test_s between REAL and TEST, but only for the one
		   	  // listed job code, and then reinitialises through init_fix_b. Other values are
		   	  // honoured only for the listed job prefixes, setup mode or the listed menu
		   	  // permission.
		   	  case "_REAL_TEST":
			     if ( context.equal_b(workState2.s,"ALTER") )
			         {
		             	 if ( context.equal_b(context.job_s,"ZZZZ010220") )
				     {
				     if ( context.equal_b(context.test_s,"REAL") )
			             	 {
				         workState3.s=context.test_s=context.real_test_s="TEST";
			             	 }
				     else
			             	 {
				         workState3.s=context.test_s=context.real_test_s="REAL";
			             	 }
			             processContext.init_fix_b();
			             }
		             	 }
			     else if ( context.starts_with_b(context.job_s,"ZZZZ01") ||
		             	       context.starts_with_b(context.job_s,"ZZZZ99") ||
		             	       1 == context.sw_setup || 
				       context.equal_b(context.menu_permission_s,"ZZZZ") )
			         if ( context.equal_b(workState2.s,"REAL") )
				     {
				     // Only "REAL" can select REAL, and only when test_s is already REAL. Any
				     // other value selects TEST.
				     if ( context.equal_b(context.test_s,"REAL") )
				         {
		    		         workState3.s=context.real_test_s="REAL";
				         }
				     }
				 else
				     {
		    		     workState3.s=context.real_test_s="TEST";
				     }
			     break;
				
		   	  case "_RESTORE_DB":
			     processContext.program_n.restore_db_s=workState2.s;
			     break;
				
		   	  case "_SQL_LIMIT":
			     processContext.program_n.sql_limit_org=context.to_int(workState2.s,'+',0,0);
			     workState3.s=workState2.s;
			     break;
				
		   	  case "_TRACE":
			     // Changes trace only on a real transition, 0 to 1 or 1 to 0. Any other
			     // combination leaves sw_trace_s unchanged and traces an empty value.
			     if ( context.equal_b(context.sw_trace_s,"0") && 
		                  context.equal_b(workState2.s,"1") )
				 {
				 workState3.s=context.sw_trace_s="1";
				 }
			     else if ( context.equal_b(context.sw_trace_s,"1") && 
		                       context.equal_b(workState2.s,"0") )
				 {
				 workState3.s=context.sw_trace_s="0";
				 }
			     else
		            	 workState3.s="";
			     break;
				
		   	  case "_TRIM":
			     context.trim_trim_s=context.trim_s(workState2.s);
			     break;
				
		   	  case "_JOB_CGI":
			     workState3.s=context.job_cgi_s=workState2.s;
			     break;

		   	  case "_JOB":
			     if ( context.equal_b(processContext.program_c,'M','F') )
			         {
			         workState3.s=context.job_s=workState2.s;
			         }
			     else
			         {
			         context.err_s="not use (not menu-job,file-job) \"_JOB\"";
			         statusCode=ABORT;
				 sw_continue_b=true;
				 }
			     break;
				
		   	  case "_ARG":
			     workState3.s=processContext.program_n.arg_s=context.arg_set_s(workState2.s);
			     break;
				
		   	  // Outside setup mode the value is silently ignored.
		   	  case "_SETUP":
			     if ( 1 == context.sw_setup )
				 {
				 workState3.s=context.setup_s=workState2.s;
				 }
			     break;
				
		   	  // The stored value is passed to set_db_soft_v, which applies it immediately.
		   	  case "_DB_SOFT":
			     workState3.s=workState2.s;
			     processContext.set_db_soft_v(workState3.s);
			     break;
				
		   	  // After the instance name changes, the current SQL session is closed with COMMIT.
		   	  case "_INSTANCE":
			     workState3.s=context.instance_s=workState2.s;
			     processContext.sql_n.sql_close_v(context.COMMIT,0);
			     break;
				
		   	  case "_LOGIN_PASSWORD":
			     workState3.s=processContext.program_n.login_password_s=workState2.s;
			     break;

		   	  case "_LOGIN_ID":
			     workState3.s=processContext.program_n.login_id_s=workState2.s;
			     break;
				
		   	  // set_db_v runs right after the name is stored. Because _SYSTEM also reads
		   	  // server_name_s, _SERVER_NAME should come before _SYSTEM.
		   	  case "_SERVER_NAME":
			     workState3.s=context.server_name_s=workState2.s;
			     processContext.set_db_v();
			     break;
				
		   	  case "_SYSTEM":
			     workState3.s=context.system_s=workState2.s;
			     processContext.set_db_v();
			     // With server "S1" and system "AB", exe_option_s becomes exe_param_s + "
			     // S1_AB.I".
			     context.exe_option_s=context.exe_param_s+" "+context.server_name_s+"_"+context.system_s+".I";
			     break;
				
		   	  case "_SYSTEM_NAME":
			     workState3.s=context.system_name_s=workState2.s;
		             break;

		   	  // These three password settings are converted with pwddb_s only in setup mode.
		   	  // Otherwise they trace an empty value and leave the stored password unchanged.
		   	  case "_PASSWORD_LINK":
			     if ( 1 == context.sw_setup )
				 {
				 workState3.s=context.password_link_s
				  			=ii_password_l.pwddb_s(workState2.s,workState1.s,context,"IN");
				 }
			     else
				 {
				 workState3.s="";
				 }
		             break;
				
		   	  case "_PASSWORD_REAL":
			     if ( 1 == context.sw_setup )
				 {
				 workState3.s=context.password_real_s
				  			=ii_password_l.pwddb_s(workState2.s,workState1.s,context,"IN");
				 }
			     else
				 {
				 workState3.s="";
				 }
		             break;
				
		   	  case "_PASSWORD_TEST":
			     if ( 1 == context.sw_setup )
				 {
				 workState3.s=context.password_test_s
				  			=ii_password_l.pwddb_s(workState2.s,workState1.s,context,"IN");
				 }
			     else
				 {
				 workState3.s="";
				 }
		             break;
				
		   	  // In setup mode, a non-empty value is padded to 64 characters and checked by
		   	  // pwd64_s. Otherwise the result is "NG". An "OK" result sets sw_ok_password_b, which
		   	  // later _PASSWORD settings depend on.
		   	  case "_PASSWORD64_CHECK":
			     workState3.s=context.password64_check_s=
				     	(1 == context.sw_setup && !context.equal_b(workState2.s,""))
				        ? ii_password_l.pwd64_s(context.pad_end_s(workState2.s,64),context) 
			                : "NG";
			     if ( context.equal_b(context.password64_check_s,"OK") )
				 sw_ok_password_b=true;
		             break;

		   	  case "_X":
			     workState3.s=context.x_s=workState2.s;
			     break;
			
		   	  case "_SET":
			     workState3.s=context.set_s=workState2.s;
			     break;
			
		      	  // A name listed as reserved but handled by neither switch ends up here.
		      	  default:
		             context.err_s="program error \""+context.upper_s(workState1.s)+"\"";
		             statusCode=ABORT;
		             sw_continue_b=true;
		             break;
			  }
		     }
		 }

	     if ( sw_continue_b )
		 break;
	     // The trace line masks the value as "****" when the name contains PASSWORD.
	     if ( 4 >= word_a )
		 {
	         processContext.trace_v(0,":"+w_name_top_s+workState1.s+context.upper_s(property_s)+"=\""+(context.upper_s(workState1.s).Contains("PASSWORD") ? "****" : workState3.s)+"\"");
		 }

	     if ( 5 >= word_a )
		 {
		 // A value ended by '}' closes the clause. CHECK_RC tells the caller to take the
		 // accumulated non-fatal error from returnCode and err_s.
		 if ( '}' == edit_c )
		     {
		     returnCode=sw_error;
		     context.err_s=error_s;
		     statusCode=CHECK_RC;
	             sw_continue_b=true;
		     break;
		     }

		 // The next name is read with the same rules as at the start. Words ended by ',' are
		 // skipped in lenient mode.
		 while ( true )
		     {
		     if ( !edit_word_b(workState1,"+=,}" ) )
			  {
	         	  statusCode=ABORT;
	          	  return false;
			  }
		     if ( context.equal_b(edit_c,'+','=') )
			  break;
		     if ( set_bi )
			  {
		          context.err_s="'=' not found";
	         	  statusCode=ABORT;
	          	  return false;
			  }
		     if ( context.equal_b(edit_c,'}') )
			  {
			  returnCode=sw_error;
			  context.err_s=error_s;
			  statusCode=CHECK_RC;
	             	  sw_continue_b=true;
			  return false;
			  }
		     }

		 // An empty name, as in ",+=B", keeps the previous target, property and sw_set, and
		 // resumes at stage 2. A new name goes back through resolution at stage 0.
		 if ( context.equal_b(workState1.s,"") )
		     word_a=2;
		 else
		     word_a=0;
		 }
	     }

	 // Every break out of the loop sets sw_continue_b, including the normal '}' exit.
	 if ( sw_continue_b )
	     return false;
	 return true;
	 }
}
