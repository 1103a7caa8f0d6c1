public partial class ii_program_l
{
  /// <summary>
  /// Resolves one data name or expression to its text and a one-character type code. The results go
  /// into s_ni.s and type_c_ni.c, and the method returns false with CoreUtils.err_s set, directly
  /// or through set_data_err_b, when the name cannot be resolved. It tries the name as empty,
  /// quoted literal, optional [from;count] slice, numeric or hex literal, underscore built-in,
  /// function call, operator expression, prefixed lookup (^ @ &amp; $ # !), and finally a search of
  /// data_a, set_a and work_a. Several underscore forms read and rewrite instance fields, so the
  /// order in which names are resolved changes the output.
  /// </summary>
  bool get_data_b
  (
    CsvFieldBuffer s_ni,
    CsvFieldBuffer type_c_ni,
    string s1_si,
    string s2_si,
    int    sw_ii
  )
  {
    // s1_si and s2_si are resolved as one name, but only s2_si is echoed in most error messages,
    // through set_data_err_b( s2_si ) and the file-job and time-job checks.
    string name_s = s1_si + s2_si;
    // Both outputs are cleared first so every early return leaves a defined value. ' ' is the
    // plain type code; it is later replaced by '+' for numeric results or by the first letter of a
    // stored item's type1_s.
    s_ni.s = "";
    type_c_ni.c = ' ';
    ii_data_l data_n = new ii_data_l();
    CsvFieldBuffer from_ni  = new CsvFieldBuffer();
    CsvFieldBuffer count_ni = new CsvFieldBuffer();
    // -1 in from_ni.i means no [..] slice was given, and the final step then returns value_s
    // untouched. -1 in count_ni.i means the slice had no part after its ';'.
    from_ni.i = -1;
    count_ni.i = -1;
    // Passed to CoreUtils.set_unicode_s together with the slice. A doubled ';;' inside the
    // brackets sets it to 0.
    int unicode_sw_i = 1;
    string   value_s = "";
    string   attribute_s = "";
    string   key_s;
    CsvFieldBuffer pos_ni   = new CsvFieldBuffer();
    CsvFieldBuffer word_ni  = new CsvFieldBuffer();
    CsvFieldBuffer delim_ni = new CsvFieldBuffer();
    data_n = new ii_data_l();
    // dot_i controls how the column part of an operator expression is cut. -5 means no N or R flag
    // was seen: the column goes through set_alias_column_name_s and is used whole. 0 means cut
    // after the last '.', and -9 (the C flag) leaves the column out entirely.
    int      dot_i = -5;
    string   data_sw_s = "";
    string   like_kind_s = "";
    string   operator_s = "";
    string   operator2_s = "";
    // An empty combined name is not an error. It resolves to an empty string with the default ' '
    // type.
    if( CoreUtils.equal_b( name_s, "" ) ) { s_ni.s = ""; return true; }
    // A name wrapped in single quotes is a string literal: the quotes are stripped and each
    // doubled quote becomes one, so 'It''s' yields It's. Requiring a length above 1 keeps a lone
    // quote from counting as both the opening and the closing quote.
    if( 1 < CoreUtils.length( name_s )
     && '\'' == CoreUtils.get_c( name_s, 0 ) && '\'' == CoreUtils.get_c( name_s, CoreUtils.length( name_s ) - 1 ) )
    { s_ni.s = CoreUtils.replace_s( CoreUtils.substring_s( name_s, 1, CoreUtils.length( name_s ) - 2 ), "''", "'" ); return true; }
    // key_s is the trimmed, upper-cased name used for every lookup below, so built-in names, table
    // keys and prefixes all match regardless of case. name_s keeps the original text for literals
    // and the slice parser.
    key_s       = CoreUtils.trim_s( CoreUtils.upper_s( name_s ) );
    // The stage codes are ordered on purpose: each closing step tests !(st_x < stage_i), so a
    // lower stage passes through every later step. Stages 0 to 2 still need the data search, and
    // st_set and st_found copy from a stored item. st_number forces type '+', st_value drops
    // data_n, and st_result applies slicing and @attributes. st_literal (8) skips all of these
    // because s_ni is already filled.
    int st_position = 1;
    int st_short    = 2;
    int st_set      = 3;
    int st_found    = 4;
    int st_number   = 5;
    int st_value    = 6;
    int st_result   = 7;
    int st_literal  = 8;
    int stage_i     = 0;
    // A '[' after the first character starts a slice such as NAME[3;2]. The while(true) below is a
    // one-pass block that exits with break. A '[' at index 0 is not treated as a slice.
    pos_ni.i = CoreUtils.index( name_s, '[' );
    if( 0 < pos_ni.i )
    { 
      while( true )
      {
        // Only the text before '[' becomes key_s, and nothing after ']' is read again. An
        // @attribute therefore has to be written before the bracket: NAME@LENGTH[2;3] keeps the
        // attribute, while NAME[2;3]@LENGTH keeps only NAME.
        key_s = CoreUtils.upper_s( CoreUtils.trim_s( CoreUtils.substring_s( name_s, 0, pos_ni.i ) ) );
        pos_ni.i++;
        // If only blanks precede '[', the bracket counts as part of the name. key_s becomes the
        // whole name again, pos is reset and stage_i stays 0, so the literal checks still run.
        if( CoreUtils.equal_b( key_s, "" ) )
        { key_s = CoreUtils.trim_s( CoreUtils.upper_s( name_s ) ); pos_ni.i = 0; break; }
        // Reads the start position up to ';' or ']'. A false result from word_b ends the whole
        // call with false.
        if( ! CoreUtils.word_b( word_ni, pos_ni, delim_ni, name_s, ";]", 1 ) ) return false;
        if( ';' == delim_ni.c )
        { 
          // After a ';', characters below space are skipped from where word_b left pos_ni. A
          // second ';' there, as in [3;;2], clears unicode_sw_i before the count is read.
          while( true )
          { if( CoreUtils.length( name_s ) > pos_ni.i && ' ' > CoreUtils.get_c( name_s, pos_ni.i ) ) { pos_ni.i++; continue; } break; }
          if( CoreUtils.length( name_s ) > pos_ni.i && ';' == CoreUtils.get_c( name_s, pos_ni.i ) ) { unicode_sw_i = 0; pos_ni.i++; }
        }
        // The start goes through compute_b, so it may be an expression rather than a digit string.
        // A result of 0 is rejected with a 'bad (position)' error, while the count is accepted as
        // computed.
        if( ! compute_b( from_ni, word_ni.s ) ) return false;
        if( 0 == from_ni.i ) { CoreUtils.err_s = "bad (position) (" + word_ni.s + ") "; return false; }
        if( ';' == delim_ni.c )
        {
          if( ! CoreUtils.word_b( word_ni, pos_ni, delim_ni, name_s, "]", 1 ) ) return false;
          if( ! compute_b( count_ni, word_ni.s ) ) return false;
        }
        // st_position (1) is still low enough for the main resolution loop. The part before the
        // bracket is resolved like any other name and sliced at the end.
        stage_i = st_position;
        break;
      }
    }
    // Numeric and hex literals are recognised only when no slice was parsed, so bracketed names
    // always go through lookup.
    if( 0 == stage_i )
    {
      int hex_i = 0;
      while( true )
      {
        // The parsed decimal is discarded; only CoreUtils.return_b is read, as a success flag. On
        // success the original text is returned unchanged with type '-'. The JSON builder below
        // leaves types '+', '-' and 'E' unquoted, so numeric literals come out bare.
        CoreUtils.to_decimal_d( name_s, '-', CoreUtils.decimal_d( 0 ) , 0 );
        if( CoreUtils.return_b ) { s_ni.s = name_s; type_c_ni.c = '-'; stage_i = st_literal; break; }
        // The double parse is tried only when the decimal parse failed, and it gives the same
        // pass-through result with type '-'.
        CoreUtils.to_double_o( name_s, 0.00d , 0 );
        if( CoreUtils.return_b ) { s_ni.s = name_s; type_c_ni.c = '-'; stage_i = st_literal; break; }
        value_s = CoreUtils.upper_s( name_s );
        // 0X followed by one to four more characters is a character code. Hex digits are
        // accumulated until the first non-hex character, and the total becomes a single char. For
        // 0X41 the loop computes 4*16+1 = 65, and s_ni.s becomes the character with code 65 while
        // the type stays ' '. Longer 0X strings fall out of this block and are looked up as names.
        if( CoreUtils.starts_with_b( value_s, "0X" ) && 3 <= CoreUtils.length( value_s ) && 6 >= CoreUtils.length( value_s ) )
        {
          for( i = 2; CoreUtils.length( value_s ) > i; i++ )
          {
            if( -1 == CoreUtils.hex( CoreUtils.get_c( value_s, i ) ) ) break;
            hex_i = hex_i * 16 + CoreUtils.hex( CoreUtils.get_c( value_s, i ) );
          }
          s_ni.s = CoreUtils.to_string_s( (char)hex_i );
          stage_i = st_literal; break;
        }
        break;
      }
    }
    // The resolution loop runs at most once and admits only stage 0 or st_position, so literals
    // skip it. Each branch does one of three things: leaves value_s with a stage above st_position
    // and breaks, returns false, or keeps the stage low so the data search after the loop runs.
    while( ! ( st_position < stage_i ) )
    {
      // A '@' found from index 1 on splits off a post-processing attribute: AMOUNT@LENGTH becomes
      // key AMOUNT with attribute @LENGTH. Searching from index 1 keeps a leading '@' (the
      // fixed-name prefix) in the key. Keys of two characters or fewer are never split.
      if( 2 < CoreUtils.length( key_s ) )
      { 
        i = CoreUtils.index( key_s, '@', 1 );
        if( -1 != i )
        {
          attribute_s = CoreUtils.upper_s( CoreUtils.substring_s( key_s, i ) );
          key_s       = CoreUtils.upper_s( CoreUtils.substring_s( key_s, 0, i ) );
        }
      }
      // Names starting with '_' are built-ins, tried in this order: exact table entries, function
      // calls ending in ')', '&' operator expressions, then numbered and prefixed families. A name
      // none of these claim leaves the block and continues to the prefix checks and the data
      // search.
      if( CoreUtils.starts_with_b( key_s, "_" ) )
      {
        string lookup_s = key_s;
        int    key_i;
        if( lookup_s != null )
        {
          // The name-to-case table is built lazily by the first call that needs it and reused by
          // later calls while LookupTables.MessageIndexes stays set. The capacity matches its 323
          // entries, indexes 0 to 322. Keys are upper case to match key_s, and each index must
          // match a case label in the switch, so a new name needs both an entry and a case.
          if( null == LookupTables.MessageIndexes )
          {
            LookupTables.MessageIndexes = new System.Collections.Generic.Dictionary<string, int>( 323 );
            LookupTables.MessageIndexes.Add( "_", 0 );
            LookupTables.MessageIndexes.Add( "_$", 1 );
            LookupTables.MessageIndexes.Add( "_#", 2 );
            LookupTables.MessageIndexes.Add( "_A", 3 );
            LookupTables.MessageIndexes.Add( "_AND_SPACE", 4 );
            LookupTables.MessageIndexes.Add( "_ARG", 5 );
            LookupTables.MessageIndexes.Add( "_C", 6 );
            LookupTables.MessageIndexes.Add( "_CGI_INFO", 7 );
            LookupTables.MessageIndexes.Add( "_CGI_INFO_BEGIN", 8 );
            LookupTables.MessageIndexes.Add( "_CGI_INFO_JOB", 9 );
            LookupTables.MessageIndexes.Add( "_CGI_INFO_END", 10 );
            LookupTables.MessageIndexes.Add( "_CHECK_TYPE", 11 );
            LookupTables.MessageIndexes.Add( "_CHECK1_TYPE", 12 );
            LookupTables.MessageIndexes.Add( "_CHECK2_TYPE1", 13 );
            LookupTables.MessageIndexes.Add( "_CHECK2_TYPE1_CHAR", 14 );
            LookupTables.MessageIndexes.Add( "_CHECK2_TYPE1_NCHAR", 15 );
            LookupTables.MessageIndexes.Add( "_CHECK2_TYPE1_DECIMAL", 16 );
            LookupTables.MessageIndexes.Add( "_CHECK2_TYPE1_FLOAT", 17 );
            LookupTables.MessageIndexes.Add( "_CHECK2_TYPE1_DATETIME", 18 );
            LookupTables.MessageIndexes.Add( "_CHECK2_TYPE1_INT", 19 );
            LookupTables.MessageIndexes.Add( "_CHECK2_TYPE2_CHAR", 20 );
            LookupTables.MessageIndexes.Add( "_CHECK2_TYPE2_NCHAR", 21 );
            LookupTables.MessageIndexes.Add( "_CHECK2_TYPE2_DECIMAL", 22 );
            LookupTables.MessageIndexes.Add( "_(C", 23 );
            LookupTables.MessageIndexes.Add( "_C(", 24 );
            LookupTables.MessageIndexes.Add( "_CL", 25 );
            LookupTables.MessageIndexes.Add( "_CODE", 26 );
            LookupTables.MessageIndexes.Add( "_CODE39", 27 );
            LookupTables.MessageIndexes.Add( "_COMPUTER", 28 );
            LookupTables.MessageIndexes.Add( "_COMPUTER_NAME", 29 );
            LookupTables.MessageIndexes.Add( "_COUNTER", 30 );
            LookupTables.MessageIndexes.Add( "_)C", 31 );
            LookupTables.MessageIndexes.Add( "_C)", 32 );
            LookupTables.MessageIndexes.Add( "_CR", 33 );
            LookupTables.MessageIndexes.Add( "_CURSOR_BEGIN" , 34 );
            LookupTables.MessageIndexes.Add( "_CURSOR_CURSOR", 35 );
            LookupTables.MessageIndexes.Add( "_CURSOR_END"   , 36 );
            LookupTables.MessageIndexes.Add( "_CURSOR_FETCH" , 37 );
            LookupTables.MessageIndexes.Add( "_CURSOR_LOOP"  , 38 );
            LookupTables.MessageIndexes.Add( "_CURSOR_START" , 39 );
            LookupTables.MessageIndexes.Add( "_CURSOR_STOP"  , 40 );
            LookupTables.MessageIndexes.Add( "_DATE", 41 );
            LookupTables.MessageIndexes.Add( "_DATE_GOOD", 42 );
            LookupTables.MessageIndexes.Add( "_DATETIME", 43 );
            LookupTables.MessageIndexes.Add( "_DATETIME_GOOD", 44 );
            LookupTables.MessageIndexes.Add( "_DIGIT11", 45 );
            LookupTables.MessageIndexes.Add( "_DB", 46 );
            LookupTables.MessageIndexes.Add( "_DB_ERROR", 47 );
            LookupTables.MessageIndexes.Add( "_DB_HEADER", 48 );
            LookupTables.MessageIndexes.Add( "_DB_I_ERROR", 49 );
            LookupTables.MessageIndexes.Add( "_DB_SOFT", 50 );
            LookupTables.MessageIndexes.Add( "_DRIVES", 51 );
            LookupTables.MessageIndexes.Add( "_E", 52 );
            LookupTables.MessageIndexes.Add( "_EC", 53 );
            LookupTables.MessageIndexes.Add( "_EDIT", 54 );
            LookupTables.MessageIndexes.Add( "_EDIT_ERROR", 55 );
            LookupTables.MessageIndexes.Add( "_ENVIRONMENT", 56 );
            LookupTables.MessageIndexes.Add( "_ERROR", 57 );
            LookupTables.MessageIndexes.Add( "_EXE_NAME", 58 );
            LookupTables.MessageIndexes.Add( "_EXE_OPTION", 59 );
            LookupTables.MessageIndexes.Add( "_EXE_PARAM", 60 );
            LookupTables.MessageIndexes.Add( "_EXE_PATH", 61 );
            LookupTables.MessageIndexes.Add( "_FIND_CHAR", 62 );
            LookupTables.MessageIndexes.Add( "_FIND_CHAR_NOT", 63 );
            LookupTables.MessageIndexes.Add( "_FIND_CHAR_LAST", 64 );
            LookupTables.MessageIndexes.Add( "_FIND_CHAR_LAST_NOT", 65 );
            LookupTables.MessageIndexes.Add( "_FIND_COUNT", 66 );
            LookupTables.MessageIndexes.Add( "_FIND_REPEAT", 67 );
            LookupTables.MessageIndexes.Add( "_FIND_STRING", 68 );
            LookupTables.MessageIndexes.Add( "_FIND_STRING_NOT", 69 );
            LookupTables.MessageIndexes.Add( "_FIND_STRING_LAST", 70 );
            LookupTables.MessageIndexes.Add( "_FIND_STRING_LAST_NOT", 71 );
            LookupTables.MessageIndexes.Add( "_FOR", 72 );
            LookupTables.MessageIndexes.Add( "_FROM", 73 );
            LookupTables.MessageIndexes.Add( "_PART", 74 );
            LookupTables.MessageIndexes.Add( "_PI", 75 );
            LookupTables.MessageIndexes.Add( "_SETUP", 76 );
            LookupTables.MessageIndexes.Add( "_SPACE", 77 );
            LookupTables.MessageIndexes.Add( "_SPACE_ERASE", 78 );
            LookupTables.MessageIndexes.Add( "_SQL", 79 );
            LookupTables.MessageIndexes.Add( "_SQL_FILE", 80 );
            LookupTables.MessageIndexes.Add( "_SQL_FILE_COUNT", 81 );
            LookupTables.MessageIndexes.Add( "_SQL_FILE_COLUMN", 82 );
            LookupTables.MessageIndexes.Add( "_SQL_OLD", 83 );
            LookupTables.MessageIndexes.Add( "_FRAMEWORK", 84 );
            LookupTables.MessageIndexes.Add( "_FROM_WORK", 85 );
            LookupTables.MessageIndexes.Add( "_FROM_COUNT", 86 );
            LookupTables.MessageIndexes.Add( "_FROM_DUAL", 87 );
            LookupTables.MessageIndexes.Add( "_FULL_SIZE", 88 );
            LookupTables.MessageIndexes.Add( "_FUNC_BEGIN", 89 );
            LookupTables.MessageIndexes.Add( "_FUNC_END", 90 );
            LookupTables.MessageIndexes.Add( "_FUNC_RETURNS", 91 );
            LookupTables.MessageIndexes.Add( "_HAVING", 92 );
            LookupTables.MessageIndexes.Add( "_HHMM", 93 );
            LookupTables.MessageIndexes.Add( "_ICHART", 94 );
            LookupTables.MessageIndexes.Add( "_IPRINT", 95 );
            LookupTables.MessageIndexes.Add( "_ICHART2", 96 );
            LookupTables.MessageIndexes.Add( "_IPRINT2", 97 );
            LookupTables.MessageIndexes.Add( "_INP_OUT", 98 );
            LookupTables.MessageIndexes.Add( "_INSTANCE", 99 );
            LookupTables.MessageIndexes.Add( "_I", 100 );
            LookupTables.MessageIndexes.Add( "_IDB_L", 101 );
            LookupTables.MessageIndexes.Add( "_IV", 102 );
            LookupTables.MessageIndexes.Add( "_JAN", 103 );
            LookupTables.MessageIndexes.Add( "_JOB", 104 );
            LookupTables.MessageIndexes.Add( "_JOB_CGI", 105 );
            LookupTables.MessageIndexes.Add( "_JOB_NAME", 106 );
            LookupTables.MessageIndexes.Add( "_JOB_PART", 107 );
            LookupTables.MessageIndexes.Add( "_JOB_PERMISSION", 108 );
            LookupTables.MessageIndexes.Add( "_JSON", 109 );
            LookupTables.MessageIndexes.Add( "_SQL_PERMISSION", 110 );
            LookupTables.MessageIndexes.Add( "_L", 111 );
            LookupTables.MessageIndexes.Add( "_LANG", 112 );
            LookupTables.MessageIndexes.Add( "_LANG_SYSTEM", 113 );
            LookupTables.MessageIndexes.Add( "_LOCK1", 114 );
            LookupTables.MessageIndexes.Add( "_LOCK2", 115 );
            LookupTables.MessageIndexes.Add( "_LOGIN_ID", 116 );
            LookupTables.MessageIndexes.Add( "_LOGIN_ID_ADMIN", 117 );
            LookupTables.MessageIndexes.Add( "_LOWER", 118 );
            LookupTables.MessageIndexes.Add( "_M", 119 );
            LookupTables.MessageIndexes.Add( "_MM", 120 );
            LookupTables.MessageIndexes.Add( "_MX", 121 );
            LookupTables.MessageIndexes.Add( "_M_REAL", 122 );
            LookupTables.MessageIndexes.Add( "_M_TEST", 123 );
            LookupTables.MessageIndexes.Add( "_MM_REAL", 124 );
            LookupTables.MessageIndexes.Add( "_MM_TEST", 125 );
            LookupTables.MessageIndexes.Add( "_MENU_KIND", 126 );
            LookupTables.MessageIndexes.Add( "_MENU_PERMISSION", 127 );
            LookupTables.MessageIndexes.Add( "_MENU_SECURITY", 128 );
            LookupTables.MessageIndexes.Add( "_N", 129 );
            LookupTables.MessageIndexes.Add( "_NEXT", 130 );
            LookupTables.MessageIndexes.Add( "_NEW_LINE", 131 );
            LookupTables.MessageIndexes.Add( "_NOW_DATE", 132 );
            LookupTables.MessageIndexes.Add( "_NOW0", 133 );
            LookupTables.MessageIndexes.Add( "_NOW8", 134 );
            LookupTables.MessageIndexes.Add( "_NOW17", 135 );
            LookupTables.MessageIndexes.Add( "_O", 136 );
            LookupTables.MessageIndexes.Add( "_O_INSERT", 137 );
            LookupTables.MessageIndexes.Add( "_O_INSERT2", 138 );
            LookupTables.MessageIndexes.Add( "_O_UPDATE_ADD", 139 );
            LookupTables.MessageIndexes.Add( "_O_UPDATE_ADD2", 140 );
            LookupTables.MessageIndexes.Add( "_O_UPDATE_CHANGE", 141 );
            LookupTables.MessageIndexes.Add( "_O_UPD_CHA", 142 );
            LookupTables.MessageIndexes.Add( "_O_UPDATE_CHANGE2", 143 );
            LookupTables.MessageIndexes.Add( "_O_UPD_CHA2", 144 );
            LookupTables.MessageIndexes.Add( "_O_DATA", 145 );
            LookupTables.MessageIndexes.Add( "_O_DATA_SQL", 146 );
            LookupTables.MessageIndexes.Add( "_O_DEFAULT", 147 );
            LookupTables.MessageIndexes.Add( "_O_ELSE", 148 );
            LookupTables.MessageIndexes.Add( "_O_END", 149 );
            LookupTables.MessageIndexes.Add( "_O_END_IF", 150 );
            LookupTables.MessageIndexes.Add( "_O_EQUAL", 151 );
            LookupTables.MessageIndexes.Add( "_O_FD", 152 );
            LookupTables.MessageIndexes.Add( "_O_FROM", 153 );
            LookupTables.MessageIndexes.Add( "_O_FS", 154 );
            LookupTables.MessageIndexes.Add( "_O_IF", 155 );
            LookupTables.MessageIndexes.Add( "_O_IF_END", 156 );
            LookupTables.MessageIndexes.Add( "_O_IN1", 157 );
            LookupTables.MessageIndexes.Add( "_O_IN2", 158 );
            LookupTables.MessageIndexes.Add( "_O_INTO", 159 );
            LookupTables.MessageIndexes.Add( "_O_NEW", 160 );
            LookupTables.MessageIndexes.Add( "_O_OLD", 161 );
            LookupTables.MessageIndexes.Add( "_O_DECLARE", 162 );
            LookupTables.MessageIndexes.Add( "_O_SET", 163 );
            LookupTables.MessageIndexes.Add( "_O_SQL", 164 );
            LookupTables.MessageIndexes.Add( "_O_THEN", 165 );
            LookupTables.MessageIndexes.Add( "_O_WD", 166 );
            LookupTables.MessageIndexes.Add( "_O_WHERE", 167 );
            LookupTables.MessageIndexes.Add( "_O_WHERE2", 168 );
            LookupTables.MessageIndexes.Add( "_O_WS", 169 );
            LookupTables.MessageIndexes.Add( "_OBJECT_AS", 170 );
            LookupTables.MessageIndexes.Add( "_OBJECT_BEGIN", 171 );
            LookupTables.MessageIndexes.Add( "_OBJECT_END", 172 );
            LookupTables.MessageIndexes.Add( "_OBJECT_MAIN", 173 );
            LookupTables.MessageIndexes.Add( "_ORDER_COUNT", 174 );
            LookupTables.MessageIndexes.Add( "_OS", 175 );
            LookupTables.MessageIndexes.Add( "_OS_DRIVE", 176 );
            LookupTables.MessageIndexes.Add( "_OS_VERSION", 177 );
            LookupTables.MessageIndexes.Add( "_P", 178 );
            LookupTables.MessageIndexes.Add( "_PASS_DAY", 179 );
            LookupTables.MessageIndexes.Add( "_PASSWORD", 180 );
            LookupTables.MessageIndexes.Add( "_PASSWORD64_CHECK", 181 );
            LookupTables.MessageIndexes.Add( "_PASSWORD_LINK", 182 );
            LookupTables.MessageIndexes.Add( "_PAGE_SW", 183 );
            LookupTables.MessageIndexes.Add( "_PATH", 184 );
            LookupTables.MessageIndexes.Add( "_PERMISSION", 185 );
            LookupTables.MessageIndexes.Add( "_PERSON", 186 );
            LookupTables.MessageIndexes.Add( "_SECURITY", 187 );
            LookupTables.MessageIndexes.Add( "_PERSON_NAME", 188 );
            LookupTables.MessageIndexes.Add( "_PP", 189 );
            LookupTables.MessageIndexes.Add( "_PP1", 190 );
            LookupTables.MessageIndexes.Add( "_PP2", 191 );
            LookupTables.MessageIndexes.Add( "_PROC", 192 );
            LookupTables.MessageIndexes.Add( "_PROC_L", 193 );
            LookupTables.MessageIndexes.Add( "_PROC_R", 194 );
            LookupTables.MessageIndexes.Add( "_PROGRAM_COUNT", 195 );
            LookupTables.MessageIndexes.Add( "_PROGRAM_NO", 196 );
            LookupTables.MessageIndexes.Add( "_Q", 197 );
            LookupTables.MessageIndexes.Add( "_R", 198 );
            LookupTables.MessageIndexes.Add( "_RAND()", 199 );
            LookupTables.MessageIndexes.Add( "_RANDOM", 200 );
            LookupTables.MessageIndexes.Add( "_READ_DATA", 201 );
            LookupTables.MessageIndexes.Add( "_READ1_DATA", 202 );
            LookupTables.MessageIndexes.Add( "_READ2_DATA", 203 );
            LookupTables.MessageIndexes.Add( "_REAL_TEST", 204 );
            LookupTables.MessageIndexes.Add( "_REAL_TEST_L", 205 );
            LookupTables.MessageIndexes.Add( "_RECEIVE_LANG", 206 );
            LookupTables.MessageIndexes.Add( "_RECEIVE_SYSTEM", 207 );
            LookupTables.MessageIndexes.Add( "_RECEIVE_JOB", 208 );
            LookupTables.MessageIndexes.Add( "_RECEIVE_PERSON", 209 );
            LookupTables.MessageIndexes.Add( "_RECEIVE_COMPUTER_NAME", 210 );
            LookupTables.MessageIndexes.Add( "_RECEIVE", 211 );
            LookupTables.MessageIndexes.Add( "_RECEIVE_SW", 212 );
            LookupTables.MessageIndexes.Add( "_REGISTRY", 213 );
            LookupTables.MessageIndexes.Add( "_REPEAT", 214 );
            LookupTables.MessageIndexes.Add( "_S", 215 );
            LookupTables.MessageIndexes.Add( "_PERSON_ADMIN", 216 );
            LookupTables.MessageIndexes.Add( "_SERVER", 217 );
            LookupTables.MessageIndexes.Add( "_SERVER_NAME", 218 );
            LookupTables.MessageIndexes.Add( "_SET", 219 );
            LookupTables.MessageIndexes.Add( "_SET1", 220 );
            LookupTables.MessageIndexes.Add( "_SET2", 221 );
            LookupTables.MessageIndexes.Add( "_SPLIT_COUNT", 222 );
            LookupTables.MessageIndexes.Add( "_SPLIT_CHAR_COUNT", 223 );
            LookupTables.MessageIndexes.Add( "_SPLIT_FORM_COUNT", 224 );
            LookupTables.MessageIndexes.Add( "_SQL_1_UPDATE"  , 225 );
            LookupTables.MessageIndexes.Add( "_SQL_CHAR_SET"  , 226 );
            LookupTables.MessageIndexes.Add( "_SQL_COUNT"     , 227 );
            LookupTables.MessageIndexes.Add( "_SQL_COUNT_123" , 228 );
            LookupTables.MessageIndexes.Add( "_SQL_COLUMN"    , 229 );
            LookupTables.MessageIndexes.Add( "_SQL_DATETIME"  , 230 );
            LookupTables.MessageIndexes.Add( "_SQL_LENGTH"    , 231 );
            LookupTables.MessageIndexes.Add( "_SQL_NCHAR"     , 232 );
            LookupTables.MessageIndexes.Add( "_SQL_NULL"      , 233 );
            LookupTables.MessageIndexes.Add( "_SQL_NVARCHAR"  , 234 );
            LookupTables.MessageIndexes.Add( "_SQL_REPEAT_COUNT" , 235 );
            LookupTables.MessageIndexes.Add( "_SQL_REPEAT_COLUMN", 236 );
            LookupTables.MessageIndexes.Add( "_SQL_SET_COUNT" , 237 );
            LookupTables.MessageIndexes.Add( "_SQL_SET_COLUMN", 238 );
            LookupTables.MessageIndexes.Add( "_SQL_VARCHAR"   , 239 );
            LookupTables.MessageIndexes.Add( "_SQL1_COUNT"    , 240 );
            LookupTables.MessageIndexes.Add( "_SQL1_COLUMN"   , 241 );
            LookupTables.MessageIndexes.Add( "_SQL2_COUNT"    , 242 );
            LookupTables.MessageIndexes.Add( "_SQL2_COLUMN"   , 243 );
            LookupTables.MessageIndexes.Add( "_START", 244 );
            LookupTables.MessageIndexes.Add( "_STRING_0_9" , 245 );
            LookupTables.MessageIndexes.Add( "_STRING_A_Z" , 246 );
            LookupTables.MessageIndexes.Add( "_SUBSTR" , 247 );
            LookupTables.MessageIndexes.Add( "_SYSTEM" , 248 );
            LookupTables.MessageIndexes.Add( "_SYSTEM_L" , 249 );
            LookupTables.MessageIndexes.Add( "_SYSTEM_NAME", 250 );
            LookupTables.MessageIndexes.Add( "_T"       , 251 );
            LookupTables.MessageIndexes.Add( "_TILDE"   , 252 );
            LookupTables.MessageIndexes.Add( "_TT"      , 253 );
            LookupTables.MessageIndexes.Add( "_TABLE"   , 254 );
            LookupTables.MessageIndexes.Add( "_TIMEOUT_CONNECT", 255 );
            LookupTables.MessageIndexes.Add( "_TIMEOUT_SQL"    , 256 );
            LookupTables.MessageIndexes.Add( "_TMP"     , 257 );
            LookupTables.MessageIndexes.Add( "_TODAY"   , 258 );
            LookupTables.MessageIndexes.Add( "_TODAY_CLIENT", 259 );
            LookupTables.MessageIndexes.Add( "_TODAY_TIME", 260 );
            LookupTables.MessageIndexes.Add( "_TODAY_TIME_CLIENT" , 261 );
            LookupTables.MessageIndexes.Add( "_TRIM", 262 );
            LookupTables.MessageIndexes.Add( "_UPPER", 263 );
            LookupTables.MessageIndexes.Add( "_URL", 264 );
            LookupTables.MessageIndexes.Add( "_URL_DECODE", 265 );
            LookupTables.MessageIndexes.Add( "_URL_ENCODE", 266 );
            LookupTables.MessageIndexes.Add( "_USER", 267 );
            LookupTables.MessageIndexes.Add( "_USER_DOMAIN", 268 );
            LookupTables.MessageIndexes.Add( "_UTF8_GET", 269 );
            LookupTables.MessageIndexes.Add( "_UTF8_SET", 270 );
            LookupTables.MessageIndexes.Add( "_VARIABLE"        , 271 );
            LookupTables.MessageIndexes.Add( "_VERSION1"        , 272 );
            LookupTables.MessageIndexes.Add( "_VERSION2"        , 273 );
            LookupTables.MessageIndexes.Add( "_W"               , 274 );
            LookupTables.MessageIndexes.Add( "_WW"              , 275 );
            LookupTables.MessageIndexes.Add( "_WX"              , 276 );
            LookupTables.MessageIndexes.Add( "_W_I"             , 277 );
            LookupTables.MessageIndexes.Add( "_W_INP"           , 278 );
            LookupTables.MessageIndexes.Add( "_W_O"             , 279 );
            LookupTables.MessageIndexes.Add( "_W_OUT"           , 280 );
            LookupTables.MessageIndexes.Add( "_W_REAL"          , 281 );
            LookupTables.MessageIndexes.Add( "_W_TEST"          , 282 );
            LookupTables.MessageIndexes.Add( "_W_REAL_I"        , 283 );
            LookupTables.MessageIndexes.Add( "_W_REAL_INP"      , 284 );
            LookupTables.MessageIndexes.Add( "_W_REAL_O"        , 285 );
            LookupTables.MessageIndexes.Add( "_W_REAL_OUT"      , 286 );
            LookupTables.MessageIndexes.Add( "_W_TEST_I"        , 287 );
            LookupTables.MessageIndexes.Add( "_W_TEST_INP"      , 288 );
            LookupTables.MessageIndexes.Add( "_W_TEST_O"        , 289 );
            LookupTables.MessageIndexes.Add( "_W_TEST_OUT"      , 290 );
            LookupTables.MessageIndexes.Add( "_WW_I"            , 291 );
            LookupTables.MessageIndexes.Add( "_WW_INP"          , 292 );
            LookupTables.MessageIndexes.Add( "_WW_O"            , 293 );
            LookupTables.MessageIndexes.Add( "_WW_OUT"          , 294 );
            LookupTables.MessageIndexes.Add( "_WW_REAL"         , 295 );
            LookupTables.MessageIndexes.Add( "_WW_TEST"         , 296 );
            LookupTables.MessageIndexes.Add( "_WW_REAL_I"       , 297 );
            LookupTables.MessageIndexes.Add( "_WW_REAL_INP"     , 298 );
            LookupTables.MessageIndexes.Add( "_WW_REAL_O"       , 299 );
            LookupTables.MessageIndexes.Add( "_WW_REAL_OUT"     , 300 );
            LookupTables.MessageIndexes.Add( "_WW_TEST_I"       , 301 );
            LookupTables.MessageIndexes.Add( "_WW_TEST_INP"     , 302 );
            LookupTables.MessageIndexes.Add( "_WW_TEST_O"       , 303 );
            LookupTables.MessageIndexes.Add( "_WW_TEST_OUT"     , 304 );
            LookupTables.MessageIndexes.Add( "_WHERE_AND"       , 305 );
            LookupTables.MessageIndexes.Add( "_WINDOW"          , 306 );
            LookupTables.MessageIndexes.Add( "_WMI"             , 307 );
            LookupTables.MessageIndexes.Add( "_WORK"            , 308 );
            LookupTables.MessageIndexes.Add( "_WORK_TABLE"      , 309 );
            LookupTables.MessageIndexes.Add( "_X"        , 310 );
            LookupTables.MessageIndexes.Add( "_XML"      , 311 );
            LookupTables.MessageIndexes.Add( "_YEN"      , 312 );
            LookupTables.MessageIndexes.Add( "_Z_ALL_NAME"      , 313 );
            LookupTables.MessageIndexes.Add( "_Z_ALL_NAME_VALUE", 314 );
            LookupTables.MessageIndexes.Add( "_Z_CREATE"        , 315 );
            LookupTables.MessageIndexes.Add( "_Z_INSERT_NAME"   , 316 );
            LookupTables.MessageIndexes.Add( "_Z_INSERT_VALUE"  , 317 );
            LookupTables.MessageIndexes.Add( "_Z_UPDATE_ADD"    , 318 );
            LookupTables.MessageIndexes.Add( "_Z_UPDATE_CANCEL" , 319 );
            LookupTables.MessageIndexes.Add( "_Z_UPDATE_CHANGE" , 320 );
            LookupTables.MessageIndexes.Add( "_(SUBSTR"  , 321 );
            LookupTables.MessageIndexes.Add( "_)SUBSTR"  , 322 );
          }
          // A hit sets value_s and picks st_value or st_number. st_number makes the final type
          // '+', while st_value keeps whatever type_c_ni.c already holds, so a case that copies a
          // stored type (such as _COUNTER) must use st_value. Names missing from the table fall
          // through with stage_i unchanged.
          if( LookupTables.MessageIndexes.TryGetValue( lookup_s, out key_i ) ) switch( key_i )
          {
            case 0:  value_s = " "; stage_i = st_value; break;
            case 1:  value_s = "$"; stage_i = st_value; break;
            case 2:  value_s = "#"; stage_i = st_value; break;
            case 3:  value_s = "@"; stage_i = st_value; break;
            // _AND_SPACE returns an empty string while and_space_s is empty. Otherwise it wraps
            // the value, so X yields ' AND(X)', with the leading space ready for appending to a
            // condition.
            case 4:  value_s = CoreUtils.equal_b( and_space_s, "" ) ? "" : ( " AND(" + and_space_s + ")" ); stage_i = st_value; break; // _AND_SPACE
            case 5:  value_s = arg_s; stage_i = st_value; break; // _ARG
            case 6:  value_s = CommandRunner.db_n.c_s; stage_i = st_value; break; // _C
            case 7:  value_s = CoreUtils.cgi_info_s; stage_i = st_value; break; // _CGI_INFO
            case 8:  value_s = CoreUtils.cgi_info_begin_s; stage_i = st_value; break; // _CGI_INFO_BEGIN
            case 9:  value_s = CoreUtils.cgi_info_job_s; stage_i = st_value; break; // _CGI_INFO_JOB
            case 10:  value_s = CoreUtils.cgi_info_end_s; stage_i = st_value; break; // _CGI_INFO_END
            case 11:  value_s = CommandRunner.db_n.CHECK_TYPE_S; stage_i = st_value; break; // _CHECK_TYPE
            case 12:  value_s = CommandRunner.db_n.CHECK_TYPE_S; stage_i = st_value; break; // _CHECK1_TYPE
            case 13:  value_s = CoreUtils.CHECK2_TYPE1_CHAR_S+","+CoreUtils.CHECK2_TYPE1_NCHAR_S+","+CoreUtils.CHECK2_TYPE1_DECIMAL_S+","+CoreUtils.CHECK2_TYPE1_DATETIME_S+","+CoreUtils.CHECK2_TYPE1_FLOAT_S; stage_i = st_value; break;
            case 14:  value_s = CoreUtils.CHECK2_TYPE1_CHAR_S; stage_i = st_value; break;
            case 15:  value_s = CoreUtils.CHECK2_TYPE1_NCHAR_S; stage_i = st_value; break;
            case 16:  value_s = CoreUtils.CHECK2_TYPE1_DECIMAL_S; stage_i = st_value; break;
            case 17:  value_s = CoreUtils.CHECK2_TYPE1_FLOAT_S; stage_i = st_value; break;
            case 18:  value_s = CoreUtils.CHECK2_TYPE1_DATETIME_S; stage_i = st_value; break;
            case 19:  value_s = CoreUtils.CHECK2_TYPE1_INT_S; stage_i = st_value; break;
            case 20:  value_s = CoreUtils.CHECK2_TYPE2_CHAR_S; stage_i = st_value; break;
            case 21:  value_s = CoreUtils.CHECK2_TYPE2_NCHAR_S; stage_i = st_value; break;
            case 22:  value_s = CoreUtils.CHECK2_TYPE2_DECIMAL_S; stage_i = st_value; break;
            case 23: case 24: case 25:  value_s = CommandRunner.db_n.cl_s; stage_i = st_value; break;
            case 26:  value_s = code_s; stage_i = st_value; break;
            case 27:  value_s = code39_s; stage_i = st_value; break;
            // _COMPUTER replaces '-' with '_' in the upper-case machine name, while _COMPUTER_NAME
            // keeps the name unchanged. _SERVER and _SERVER_NAME further down pair up the same way
            // for server_name_s.
            case 28:  value_s = CoreUtils.replace_s( CoreUtils.upper_s( CoreUtils.machine_name_s() ), '-', '_' ); stage_i = st_value; break;
            case 29:  value_s = CoreUtils.upper_s( CoreUtils.machine_name_s() );  stage_i = st_value; break;
            // _COUNTER reads entry 0 of CoreUtils.common_a and also copies the first letter of its
            // type1_s. That type survives only because the stage is st_value.
            case 30:  // _COUNTER
                      value_s = ((ii_data_l)CoreUtils.get_n( CoreUtils.common_a, 0 )).data_s;
                      type_c_ni.c = CoreUtils.get_c( ((ii_data_l)CoreUtils.get_n( CoreUtils.common_a, 0 )).type1_s, 0 );
                      stage_i = st_value;
                      break;
            case 31: case 32: case 33:  value_s = CommandRunner.db_n.cr_s; stage_i = st_value; break;
            case 34:  value_s = CommandRunner.db_n.cursor_begin9_s; stage_i = st_value; break;
            case 35:  value_s = CommandRunner.db_n.cursor_cursor_s; stage_i = st_value; break;
            case 36:  value_s = CommandRunner.db_n.cursor_end0_s; stage_i = st_value; break;
            case 37:  value_s = CommandRunner.db_n.cursor_fetch_s; stage_i = st_value; break;
            case 38:  value_s = CommandRunner.db_n.cursor_loop_s; stage_i = st_value; break;
            case 39:  value_s = CommandRunner.db_n.cursor_start_s; stage_i = st_value; break;
            case 40:  value_s = CommandRunner.db_n.cursor_stop_s; stage_i = st_value; break;
            case 41:  value_s = date_s; stage_i = st_value; break; // _DATE
            case 42:  value_s = date_good_s; stage_i = st_value; break; // _DATE_GOOD
            case 43:  value_s = date_time_s; stage_i = st_value; break; // _DATETIME
            case 44:  value_s = date_time_good_s; stage_i = st_value; break; // _DATETIME_GOOD
            case 45:  value_s = digit11_s; stage_i = st_value; break; // _DIGIT11
            case 46:  value_s = CoreUtils.db_c.ToString(); stage_i = st_value; break; // _DB
            case 47:  value_s = CoreUtils.db_error_s; stage_i = st_value; break; // _DB_ERROR
            // For database code 'D' only the first letter of real_test_s remains. For other codes
            // it is preceded by 'I', the system name and two separators: '_' for code 'I' and
            // user_sep_s otherwise. Code 'P' then lower-cases the result. With code 'I', system_s
            // AB and a real_test_s starting with R, the result is I_AB_R.
            case 48:  value_s = ( 'D' == CoreUtils.db_c ? "" : ( "I" + ( 'I' == CoreUtils.db_c ? "_" : CommandRunner.db_n.user_sep_s ) + CoreUtils.system_s + ( 'I' == CoreUtils.db_c ? "_" : CommandRunner.db_n.user_sep_s ) ) )
                       + CoreUtils.substring_s( CoreUtils.real_test_s, 0, 1 );
                        if( 'P' == CoreUtils.db_c ) value_s = CoreUtils.lower_s( value_s );
                        stage_i = st_value; break;
            case 49:  value_s = CoreUtils.db_i_error_s; stage_i = st_value; break;
            case 50:  value_s = CoreUtils.db_soft_s; stage_i = st_value; break;
            case 51:  value_s = CoreUtils.drives_s(); stage_i = st_value; break; // _DRIVES
            case 52:  value_s = CommandRunner.db_n.e_s; stage_i = st_value; break;
            case 53:  value_s = CommandRunner.db_n.ec_s; stage_i = st_value; break;
            case 54: // _EDIT
                      value_s = edit_s;
                      stage_i = st_value;
                      break;
            case 55:  value_s = edit_error_s; stage_i = st_value; break;
            case 56:  value_s = environment_s; stage_i = st_value; break; // _ENVIRONMENT
            case 57:  value_s = CoreUtils.err_s; stage_i = st_value; break;
            case 58:  value_s = CoreUtils.exe_name_s; stage_i = st_value; break;
            case 59:  value_s = CoreUtils.exe_option_s; stage_i = st_value; break;
            case 60:  value_s = CoreUtils.exe_param_s; stage_i = st_value; break;
            case 61:  value_s = CoreUtils.exe_path_s; stage_i = st_value; break;
            // The find results are marked st_number, so their final type is '+' whatever text the
            // matching field holds.
            case 62:  value_s = find_char_s; stage_i = st_number; break; // _FIND_CHAR
            case 63:  value_s = find_char_not_s; stage_i = st_number; break; // _FIND_CHAR_NOT
            case 64:  value_s = find_char_last_s; stage_i = st_number; break; // _FIND_CHAR_LAST
            case 65:  value_s = find_char_last_not_s; stage_i = st_number; break; // _FIND_CHAR_LAST_NOT
            case 66:  value_s = find_count_s; stage_i = st_number; break; // _FIND_COUNT
            case 67:  value_s = find_repeat_s; stage_i = st_number; break; // _FIND_REPEAT
            case 68:  value_s = find_string_s; stage_i = st_number; break; // _FIND_STRING
            case 69:  value_s = find_string_not_s; stage_i = st_number; break; // _FIND_STRING_NOT
            case 70:  value_s = find_string_last_s; stage_i = st_number; break; // _FIND_STRING_LAST
            case 71:  value_s = find_string_last_not_s; stage_i = st_number; break; // _FIND_STRING_LAST_NOT
            case 72:  value_s = CommandRunner.db_n.for_s; stage_i = st_number; break;
            case 73:  value_s = CommandRunner.db_n.from_s; stage_i = st_number; break;
            case 74:  value_s = CoreUtils.part_s; stage_i = st_value; break; // _PART
            case 75:  value_s = "3.14159265358979"; stage_i = st_number; break; // _PI
            case 76:  value_s = CoreUtils.setup_s; stage_i = st_value; break; // _SETUP
            case 77:  value_s = space_s; stage_i = st_value; break; // _SPACE
            case 78:  value_s = space_erase_s; stage_i = st_value; break; // _SPACE_ERASE
            case 79:  value_s = CoreUtils.sql_s; stage_i = st_value; break; // _SQL
            case 80:  value_s = CoreUtils.job_s + CoreUtils.hh_s + CoreUtils.mm_s; stage_i = st_value; break;
            case 81:  value_s = file_record_cnt.ToString(); stage_i = st_number; break;
            case 82:  value_s = file_column_cnt.ToString(); stage_i = st_number; break;
            case 83:  value_s = CoreUtils.sql_old_s; stage_i = st_value; break;
            case 84:  value_s = CoreUtils.FRAMEWORK_C.ToString(); stage_i = st_value; break;
            case 85: // _FROM_WORK
                      value_s = "";
                      stage_i = st_number;
                      break;
            // _FROM_COUNT is the number of join_a entries, which is also the upper limit the
            // numbered _FROMn form accepts.
            case 86:  value_s = CoreUtils.count( join_a ).ToString(); stage_i = st_number; break;
            // _FROM_DUAL puts the system name followed by the first letter of real_test_s in place
            // of the * in from_dual_s.
            case 87:  value_s = CoreUtils.replace_s( CommandRunner.db_n.from_dual_s, "*", CoreUtils.system_s + CoreUtils.substring_s( CoreUtils.real_test_s, 0, 1 ) ); stage_i = st_value; break;
            case 88:  value_s = full_size_s; stage_i = st_value; break;
            case 89:  value_s = CommandRunner.db_n.func_begin_s; stage_i = st_value; break;
            case 90:  value_s = CommandRunner.db_n.func_end_s; stage_i = st_value; break;
            case 91:  value_s = CommandRunner.db_n.func_returns_s; stage_i = st_value; break;
            case 92:  value_s = having_s; stage_i = st_value; break;
            case 93:  value_s = CoreUtils.hh_s + CoreUtils.mm_s; stage_i = st_value; break; // _HHMM
            // _ICHART and _IPRINT build an executable path from the key itself. The parts are the
            // bin path, the key without its leading '_', os_c, FRAMEWORK_C and .EXE, so _ICHART
            // gives the bin path + ICHART + os_c + FRAMEWORK_C + .EXE. Their 2 variants resolve to
            // an empty string.
            case 94: case 95:  value_s = CoreUtils.get_bin_path_s() + CoreUtils.substring_s( key_s, 1 ) + CoreUtils.os_c + CoreUtils.FRAMEWORK_C + ".EXE"; stage_i = st_value; break;
            case 96: case 97:  value_s = ""; stage_i = st_value; break;
            case 98:  value_s = CoreUtils.inp_out_s; stage_i = st_value; break; // _INP_OUT
            case 99:  value_s = CoreUtils.instance_s; stage_i = st_value; break;
            case 100: value_s = CoreUtils.get_bin_path_s(); stage_i = st_value; break;
            case 101: value_s = CoreUtils.lower_s( "I_" + CoreUtils.system_s + "_" + CoreUtils.real_test_s ); stage_i = st_value; break; // _IDB_L
            case 102: value_s = CoreUtils.iv_s; stage_i = st_value; break;
            case 103: value_s = jan_s; stage_i = st_value; break;
            case 104: // _JOB
                      value_s = CoreUtils.job_s;
                      stage_i = st_value;
                      break;
            case 105: value_s = CoreUtils.job_cgi_s; stage_i = st_value; break; // _JOB_CGI
            case 106: value_s = CoreUtils.job_name_s; stage_i = st_value; break;
            case 107: value_s = job_part_s; stage_i = st_value; break;
            case 108: value_s = job_permission_s; stage_i = st_value; break; // _JOB_PERMISSION
            // _JSON reports the xml_json value of the last json_a entry, or 0 when the list is
            // empty. _XML does the same with xml_a.
            case 109: value_s = CoreUtils.count( json_a ) == 0 ? "0" : ( ( (ii_xml_json_l)CoreUtils.get_n( json_a, CoreUtils.count( json_a ) - 1 ) ).xml_json.ToString() ); stage_i = st_number; break; // _JSON
            case 110: value_s = sql_permission_s; stage_i = st_value; break; // _SQL_PERMISSION
            case 111: value_s = "{"; stage_i = st_value; break; // _L
            case 112: value_s = CoreUtils.lang_s; stage_i = st_value; break; // _LANG
            case 113: value_s = CoreUtils.lang_system_s; stage_i = st_value; break;
            case 114: value_s = CommandRunner.db_n.lock1_s; stage_i = st_value; break;
            case 115: value_s = CommandRunner.db_n.lock2_s; stage_i = st_value; break;
            case 116: value_s = login_id_s; stage_i = st_value; break; // _LOGIN_ID
            case 117: value_s = CommandRunner.db_n.admin_s; stage_i = st_value; break;
            case 118: value_s = lower_s; stage_i = st_value; break; // _LOWER
            // The permission families all call _pmx_s with five slots: the key, a real/test part,
            // an input/output part, a permission and job_part_s. The plain forms _M, _MM and _MX
            // take real_test_s and an empty input/output part; the suffixed forms cut those parts
            // from the key itself.
            case 119: case 120: case 121: value_s = _pmx_s( key_s, CoreUtils.real_test_s, "", job_permission_s, job_part_s ); stage_i = st_value; break;
            // _M_REAL and _M_TEST take the four characters from index 3 of the key, REAL or TEST.
            // _MM_REAL and _MM_TEST start one position later, at index 4, because of the second M.
            case 122: case 123: value_s = _pmx_s( key_s, CoreUtils.substring_s( key_s, 3, 4 ), "", job_permission_s, job_part_s ); stage_i = st_value; break;
            case 124: case 125: value_s = _pmx_s( key_s, CoreUtils.substring_s( key_s, 4, 4 ), "", job_permission_s, job_part_s ); stage_i = st_value; break;
            case 126: value_s = CoreUtils.menu_kind_s; stage_i = st_value; break;
            case 127: value_s = CoreUtils.menu_permission_s; stage_i = st_value; break;
            case 128: value_s = CoreUtils.menu_security_s; stage_i = st_value; break;
            case 129: value_s = CommandRunner.db_n.n_s; stage_i = st_value; break;
            case 130: value_s = next_s; stage_i = st_value; break;
            case 131: value_s = CoreUtils.new_line_s(); stage_i = st_value; break;
            case 132: value_s = CommandRunner.db_n.now_date_s; stage_i = st_value; break; // _NOW_DATE
            case 133: value_s = CommandRunner.db_n.now0_s; stage_i = st_value; break; // _NOW0
            case 134: value_s = CommandRunner.db_n.now8_s; stage_i = st_value; break; // _NOW8
            case 135: value_s = CommandRunner.db_n.now17_s; stage_i = st_value; break; // _NOW17
            case 136: value_s = o_o_s; stage_i = st_value; break; // _O
            // Every insert and update form without arguments passes its bare key to
            // o_insert_update_s. The argument forms further down call the same method after
            // storing their values in o_insert_update_sx.
            case 137: case 138: case 139: case 140: case 141: case 142: case 143: case 144:  value_s = o_insert_update_s( key_s ); stage_i = st_value; break;
            case 145: value_s = CommandRunner.db_n.o_data_s; stage_i = st_value; break;
            case 146: value_s = CommandRunner.db_n.o_data_sql_s; stage_i = st_value; break;
            case 147: value_s = CommandRunner.db_n.o_default_s; stage_i = st_value; break;
            // _O_ELSE closes the current block with o_end_s and opens an ELSE BEGIN. _O_IF_END
            // below joins o_end_s and o_end_if_s with a space.
            case 148: value_s = CommandRunner.db_n.o_end_s + "  ELSE BEGIN "; stage_i = st_value; break;
            case 149: value_s = CommandRunner.db_n.o_end_s; stage_i = st_value; break;
            case 150: value_s = CommandRunner.db_n.o_end_if_s; stage_i = st_value; break;
            case 151: value_s = CommandRunner.db_n.o_equal_s; stage_i = st_value; break;
            case 152: value_s = CommandRunner.db_n.o_fd_s; stage_i = st_value; break;
            case 153: value_s = CommandRunner.db_n.o_from_s; stage_i = st_value; break;
            case 154: value_s = CommandRunner.db_n.o_fs_s; stage_i = st_value; break;
            case 155: value_s = CommandRunner.db_n.o_if_s; stage_i = st_value; break;
            case 156: value_s = CommandRunner.db_n.o_end_s + " " + CommandRunner.db_n.o_end_if_s; stage_i = st_value; break;
            case 157: value_s = CommandRunner.db_n.o_in1_s; stage_i = st_value; break;
            case 158: value_s = CommandRunner.db_n.o_in2_s; stage_i = st_value; break;
            case 159: value_s = o_into_s; stage_i = st_value; break;
            case 160: value_s = CommandRunner.db_n.o_new_s; stage_i = st_value; break;
            case 161: value_s = CommandRunner.db_n.o_old_s; stage_i = st_value; break;
            case 162: value_s = CommandRunner.db_n.o_declare_s; stage_i = st_value; break;
            case 163: value_s = CommandRunner.db_n.o_set_s; stage_i = st_value; break;
            case 164: value_s = o_sql_s; stage_i = st_value; break;
            case 165: value_s = CommandRunner.db_n.o_then_s; stage_i = st_value; break;
            case 166: value_s = CommandRunner.db_n.o_wd_s; stage_i = st_value; break;
            // _O_WHERE appends a Z_CANCEL=' ' test to o_where_s, while _O_WHERE2 returns o_where_s
            // alone.
            case 167: value_s = (o_where_s + " AND Z_CANCEL=' '" ); stage_i = st_value; break;
            case 168: value_s = (o_where_s); stage_i = st_value; break;
            case 169: value_s = CommandRunner.db_n.o_ws_s; stage_i = st_value; break;
            case 170: value_s = CommandRunner.db_n.object_as_s; stage_i = st_value; break;
            case 171: value_s = CommandRunner.db_n.object_begin_s; stage_i = st_value; break;
            case 172: value_s = CommandRunner.db_n.object_end_s; stage_i = st_value; break;
            case 173: value_s = CommandRunner.db_n.object_main_s; stage_i = st_value; break;
            // When order_count is 0, the count of data_a minus one is used instead, so a data_a of
            // 5 entries yields 4.
            case 174: value_s = ( 0 == order_count ? CoreUtils.count( data_a ) - 1 : order_count ).ToString(); stage_i = st_number; break;
            case 175: value_s = CoreUtils.os_c.ToString(); stage_i = st_value; break; // _OS
            case 176: value_s = CoreUtils.os_drive_s; stage_i = st_value; break; // _OS_DRIVE
            case 177: value_s = CoreUtils.os_ver_s; stage_i = st_value; break; // _OS_VERSION
            case 178: value_s = CoreUtils.dir_s; stage_i = st_value; break; // _P
            // _PASS_DAY takes the two characters at offset 6 of pass_date_s, or an empty string
            // when pass_date_s is empty.
            case 179: value_s = CoreUtils.equal_b( CommandRunner.pass_date_s, "" ) ? "" : CoreUtils.substring_s( CommandRunner.pass_date_s, 6, 2 ); stage_i = st_value; break;
            case 180: value_s = CoreUtils.password_s; stage_i = st_value; break;
            case 181: value_s = CoreUtils.password64_check_s; stage_i = st_value; break;
            case 182: value_s = CoreUtils.password_s; stage_i = st_value; break;
            case 183: value_s = CoreUtils.page_sw_s; stage_i = st_value; break;
            case 184: value_s = CoreUtils.get_tmp_path_s( "" ); stage_i = st_value; break; // _PATH
            // Person-related names are available only once sw_security_b is set. Before that, the
            // call fails with a 'not ready' error naming the key instead of returning an empty
            // value.
            case 185:  if( ! sw_security_b ) { CoreUtils.err_s = "not ready (" + key_s + ")"; return false; }
                       value_s = CoreUtils.person_permission_s;
                       stage_i = st_value;
                       break;
            case 186:  if( ! sw_security_b ) { CoreUtils.err_s = "not ready (" + key_s + ")"; return false; }
                       value_s = CoreUtils.person_s; stage_i = st_value; break;
            case 187:  if( ! sw_security_b ) { CoreUtils.err_s = "not ready (" + key_s + ")"; return false; }
                       value_s = CoreUtils.person_security_s; stage_i = st_value; break;
            case 188:  if( ! sw_security_b ) { CoreUtils.err_s = "not ready (" + key_s + ")"; return false; }
                       value_s = CoreUtils.person_name_s; stage_i = st_value; break;
            case 189:  value_s = CoreUtils.menu_permission_s + CoreUtils.part_s; stage_i = st_value; break;
            case 190:  value_s = CoreUtils.menu_permission_s; stage_i = st_value; break;
            case 191:  value_s = CoreUtils.part_s; stage_i = st_value; break;
            case 192:  value_s = CommandRunner.db_n.proc_s; stage_i = st_value; break;
            case 193:  value_s = CommandRunner.db_n.proc_l_s; stage_i = st_value; break;
            case 194:  value_s = CommandRunner.db_n.proc_r_s; stage_i = st_value; break;
            // sql_record_cnt_ix and sql_column_cnt_ix are indexed by result set. Index 0 serves
            // _SQL_COUNT and _SQL_COLUMN, 1 and 2 the _SQL1 and _SQL2 forms, and 3 _PROGRAM_COUNT.
            // Index 4 serves the _SQL_SET forms and 5 the _SQL_REPEAT forms.
            case 195:  value_s = sql_record_cnt_ix[ 3 ].ToString(); stage_i = st_number; break;
            case 196:  value_s = CoreUtils.count( CommandRunner.program_list_n.a ).ToString(); stage_i = st_number; break;
            case 197:  value_s = "?"; stage_i = st_value; break;
            case 198:  value_s = "}"; stage_i = st_value; break;
            case 199:  value_s = CommandRunner.db_n.cast_oracle1_s + CommandRunner.db_n.rand_s + CommandRunner.db_n.cast_oracle2_s; stage_i = st_value; break;
            case 200:  value_s = CommandRunner.random_s( random_i ); stage_i = st_number; break;
            case 201: // _READ_DATA
                      value_s = program_read_data_s;
                      stage_i = st_value;
                      break;
            case 202: // _READ1_DATA
                      value_s = read_nx[0].read_data_s;
                      stage_i = st_value;
                      break;
            case 203: // _READ2_DATA
                      value_s = read_nx[1].read_data_s;
                      stage_i = st_value;
                      break;
            case 204: value_s = CoreUtils.real_test_s; stage_i = st_value; break;
            case 205: value_s = CoreUtils.lower_s( CoreUtils.real_test_s ); stage_i = st_value; break;
            case 206: value_s = CoreUtils.receive_lang_s; stage_i = st_value; break;
            case 207: value_s = CoreUtils.receive_system_s; stage_i = st_value; break;
            case 208: value_s = CoreUtils.receive_job_s; stage_i = st_value; break;
            case 209: value_s = CoreUtils.receive_person_s; stage_i = st_value; break;
            case 210: value_s = CoreUtils.receive_computer_name_s; stage_i = st_value; break;
            case 211: value_s = CoreUtils.receive_s; stage_i = st_value; break;
            case 212: value_s = CoreUtils.receive_sw_s; stage_i = st_value; break;
            case 213: value_s = CoreUtils.registry_s; stage_i = st_value; break;
            case 214: value_s = CommandRunner.db_n.repeat_s; stage_i = st_value; break;
            case 215: value_s = "#"; stage_i = st_value; break;
            case 216: if( ! sw_security_b ) { CoreUtils.err_s = "not ready (" + key_s + ")"; return false; }
                      // _PERSON_ADMIN returns person_security_s for GUEST, or for PERSON or ADMIN
                      // when menu_permission_s is ZZZZ or equals person_permission_s. Any other
                      // combination yields an empty string. Because the stage is st_number, the
                      // type becomes '+'.
                      value_s = ( ( CoreUtils.equal_b( CoreUtils.person_security_s, "PERSON", "ADMIN" ) && ( CoreUtils.equal_b( CoreUtils.menu_permission_s, "ZZZZ", CoreUtils.person_permission_s ) ) )
                           || CoreUtils.equal_b( CoreUtils.person_security_s, "GUEST" ) ) ? CoreUtils.person_security_s : "";
                      stage_i = st_number;
                      break;
            case 217: value_s = CoreUtils.replace_s( CoreUtils.server_name_s, '-', '_' ); stage_i = st_value; break;
            case 218: value_s = CoreUtils.server_name_s; stage_i = st_value; break;
            case 219: value_s = CoreUtils.set_s; stage_i = st_value; break;
            case 220: value_s = CommandRunner.db_n.set1_s == null ? "" : CommandRunner.db_n.set1_s; stage_i = st_value; break;
            case 221: value_s = CommandRunner.db_n.set2_s == null ? "" : CommandRunner.db_n.set2_s; stage_i = st_value; break;
            case 222: value_s = CoreUtils.split_count.ToString(); stage_i = st_number; break;
            case 223: value_s = split_char_count.ToString(); stage_i = st_number; break;
            case 224: value_s = split_form_count.ToString(); stage_i = st_number; break;
            case 225: value_s = CoreUtils.db_record_cnt.ToString(); stage_i = st_number; break;
            case 226: value_s = CommandRunner.db_n.sql_char_set_s; stage_i = st_value; break;
            case 227: value_s = sql_record_cnt_ix[ 0 ].ToString(); stage_i = st_number; break;
            case 228: value_s = CoreUtils.sql_count_123.ToString(); stage_i = st_number; break;
            case 229: value_s = sql_column_cnt_ix[ 0 ].ToString(); stage_i = st_number; break;
            case 230: value_s = CommandRunner.db_n.sql_date_time_s; stage_i = st_value; break;
            case 231: value_s = CommandRunner.db_n.sql_length_s; stage_i = st_number; break;
            case 232: value_s = CommandRunner.db_n.sql_nchar_s; stage_i = st_value; break;
            case 233: value_s = CommandRunner.db_n.sql_null_s; stage_i = st_value; break;
            case 234: value_s = CommandRunner.db_n.sql_nvarchar_s; stage_i = st_value; break;
            case 235: value_s = sql_record_cnt_ix[ 5 ].ToString(); stage_i = st_number; break;
            case 236: value_s = sql_column_cnt_ix[ 5 ].ToString(); stage_i = st_number; break;
            case 237: value_s = sql_record_cnt_ix[ 4 ].ToString(); stage_i = st_number; break;
            case 238: value_s = sql_column_cnt_ix[ 4 ].ToString(); stage_i = st_number; break;
            case 239: value_s = CommandRunner.db_n.sql_varchar_s; stage_i = st_value; break;
            case 240: value_s = sql_record_cnt_ix[ 1 ].ToString(); stage_i = st_number; break;
            case 241: value_s = sql_column_cnt_ix[ 1 ].ToString(); stage_i = st_number; break;
            case 242: value_s = sql_record_cnt_ix[ 2 ].ToString(); stage_i = st_number; break;
            case 243: value_s = sql_column_cnt_ix[ 2 ].ToString(); stage_i = st_number; break;
            // _START returns data_s of data_a entry 0, the one entry the numbered _NAME, _SELECT
            // and _n forms cannot reach.
            case 244: value_s =((ii_data_l)CoreUtils.get_n( data_a, 0 )).data_s; stage_i = st_value; break;
            case 245:  value_s = "0123456789"; stage_i = st_value; break;
            case 246:  value_s = "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; stage_i = st_value; break;
            case 247:  value_s = CommandRunner.db_n.substr_s; stage_i = st_value; break;
            case 248:  value_s = CoreUtils.system_s; stage_i = st_value; break;
            case 249:  value_s = CoreUtils.lower_s( CoreUtils.system_s ); stage_i = st_value; break;
            case 250:  value_s = CoreUtils.system_name_s; stage_i = st_value; break;
            case 251:  value_s = table_alias_s; stage_i = st_value; break;
            case 252:  value_s = "~"; stage_i = st_value; break;
            case 253:  value_s = "~~"; stage_i = st_value; break;
            // _TABLE fails through set_data_err_b when table_s is empty. Otherwise table_s passes
            // through CommandRunner.edit_b and the edited text is returned.
            case 254: if( CoreUtils.equal_b( table_s, "" ) ) return set_data_err_b( s2_si );
                      CommandRunner.edit_b( word_ni, table_s );
                      value_s = word_ni.s; stage_i = st_value; break; // _TABLE
            case 255: value_s = CoreUtils.timeout_connect.ToString(); stage_i = st_number; break;
            case 256: value_s = CoreUtils.timeout_sql.ToString(); stage_i = st_number; break;
            case 257: value_s = CoreUtils.get_tmp_path_s( CoreUtils.dir_s ) == null ? "" : CoreUtils.get_tmp_path_s( CoreUtils.dir_s ); stage_i = st_value; break;
            case 258: value_s = CommandRunner.sql_n.sql_date_s(); stage_i = st_value; break;
            case 259: value_s = CoreUtils.substring_s( CoreUtils.date_time_s( CoreUtils.date_time_now_s(), 0 ), 0, 8 ); stage_i = st_value; break;
            case 260: value_s = CommandRunner.sql_n.sql_time_s(); stage_i = st_value; break;
            case 261: value_s = CoreUtils.substring_s( CoreUtils.date_time_s( CoreUtils.date_time_now_s(), 0 ), 0, 17 ); stage_i = st_value; break;
            case 262: value_s = CoreUtils.trim_trim_s; stage_i = st_value; break;
            case 263: value_s = upper_s; stage_i = st_value; break;
            case 264: value_s = url_s; stage_i = st_value; break;
            case 265: value_s = url_decode_s; stage_i = st_value; break;
            case 266: value_s = url_encode_s; stage_i = st_value; break;
            case 267: value_s = CoreUtils.user_name_s(); stage_i = st_value; break;
            case 268: value_s = System.Environment.UserDomainName; stage_i = st_value; break;
            case 269: // _UTF8_GET
                      value_s = CoreUtils.to_string_s( CommandRunner.db_n.utf8_get );
                      stage_i = st_number;
                      break;
            case 270: // _UTF8_SET
                      value_s = CoreUtils.to_string_s( CommandRunner.db_n.utf8_set );
                      stage_i = st_number;
                      break;
            case 271: value_s = variable_s; stage_i = st_value; break; // _VARIABLE
            case 272: value_s = ii_version_l.VERSION1.ToString(); stage_i = st_number; break;
            case 273: value_s = ii_version_l.VERSION2.ToString(); stage_i = st_number; break;
            case 274: case 275: case 276: value_s = _pmx_s( key_s, CoreUtils.real_test_s, CoreUtils.inp_out_s, job_permission_s, job_part_s ); stage_i = st_value; break;
            case 277: case 278: case 279: case 280: value_s = _pmx_s( key_s, CoreUtils.real_test_s, CoreUtils.substring_s( key_s, 3, 1 ), job_permission_s, job_part_s ); stage_i = st_value; break;
            case 281: case 282: value_s = _pmx_s( key_s, CoreUtils.substring_s( key_s, 3, 4 ), CoreUtils.inp_out_s, job_permission_s, job_part_s ); stage_i = st_value; break;
            case 283: case 284: case 285: case 286: case 287: case 288: case 289: case 290:
                                         value_s = _pmx_s( key_s, CoreUtils.substring_s( key_s, 3, 4 ), CoreUtils.substring_s( key_s, 8, 1 ), job_permission_s, job_part_s ); stage_i = st_value; break;
            case 291: case 292: case 293: case 294: value_s = _pmx_s( key_s, CoreUtils.real_test_s, CoreUtils.substring_s( key_s, 4, 1 ), job_permission_s, job_part_s ); stage_i = st_value; break;
            case 295: case 296: value_s = _pmx_s( key_s, CoreUtils.substring_s( key_s, 4, 4 ), CoreUtils.inp_out_s, job_permission_s, job_part_s ); stage_i = st_value; break;
            case 297: case 298: case 299: case 300: case 301: case 302: case 303: case 304:
                 value_s = _pmx_s( key_s, CoreUtils.substring_s( key_s, 4, 4 ), CoreUtils.substring_s( key_s, 9, 1 ), job_permission_s, job_part_s ); stage_i = st_value; break;
            // _WHERE_AND returns the current joiner and then switches it to AND. After _WHERE## or
            // _WHERE1 has set it to WHERE, the first use yields WHERE and every later one AND.
            case 305: value_s = where_and_s; where_and_s = "AND";  stage_i = st_value; break; // _WHERE_AND
            case 306: value_s = CommandRunner.window_s; stage_i = st_value; break;
            case 307: value_s = wmi_s; stage_i = st_value; break;
            case 308: value_s = CommandRunner.work_s(); stage_i = st_value; break;
            case 309: value_s = CommandRunner.work_table_s(); stage_i = st_value; break;
            case 310: value_s = CoreUtils.x_s; stage_i = st_value; break;
            case 311: value_s = CoreUtils.count( xml_a ) == 0 ? "0" : ( ( (ii_xml_json_l)CoreUtils.get_n( xml_a, CoreUtils.count( xml_a ) - 1 ) ).xml_json.ToString() ); stage_i = st_number; break;
            case 312: value_s = "\\"; stage_i = st_value; break;
            case 313: value_s = CommandRunner.z_all_name_s( "" ); stage_i = st_value; break;
            case 314: value_s = CommandRunner.z_all_name_s( "'" ); stage_i = st_value; break;
            case 315: value_s = CommandRunner.z_create_s(); stage_i = st_value; break;
            case 316: value_s = CommandRunner.z_insert_name_s(); stage_i = st_value; break;
            case 317: value_s = CommandRunner.z_insert_value_s(); stage_i = st_value; break;
            case 318: value_s = CommandRunner.z_update_s( "ADD", "", "" ); stage_i = st_value; break;
            case 319: value_s = CommandRunner.z_update_s( "CANCEL", "", "" ); stage_i = st_value; break;
            case 320: value_s = CommandRunner.z_update_s( "CHANGE", "", "" ); stage_i = st_value; break;
            case 321: value_s = CommandRunner.db_n.substr_s + "("; stage_i = st_value; break; // _(SUBSTR
            case 322: value_s = ")"; stage_i = st_value; break; // _)SUBSTR
          }
        }
        // Any table hit leaves the block here. Table entries such as _(C and _(SUBSTR therefore
        // take priority over the function forms that would also match them.
        if( st_position < stage_i ) break;
        do
        {
          // The do/while(false) block handles function calls. break leaves it early, either with a
          // result or to let the families below try the key.
          string open_s = "", close_s = "";
          int    func_i = -1;
          int    func_from_i = 1;
          // markup_i selects XML (1) or JSON (2), markup2_i marks the 2 variants, and case_i
          // selects lower-case (1) or proper-case (2) tags.
          int    markup_i = 0;
          int    markup2_i = 0;
          int    case_i = 0;
          // The '(' search starts at index 2, so a function name has at least one character after
          // the '_'.
          int    paren_i = CoreUtils.index( key_s, '(', 2 );
          // _(NAME and _)NAME with no '(' after them ask for only the opening or the closing text
          // of a function. The name is read from index 2 to the end of the key.
          if( -1 == paren_i )
            if( CoreUtils.starts_with_b( key_s, "_(" )
             || CoreUtils.starts_with_b( key_s, "_)" ) )
            { func_from_i = 2; paren_i = CoreUtils.length( key_s ); }
          // The name between the prefix and '(' is looked up in CommandRunner.db_n.k_a. Its index
          // selects the opening text in s1_a, the closing text in s2_a, the minimum argument count
          // in cnt_a and a flag in oracle_a.
          if( -1 != paren_i ) func_i = CoreUtils.index( CommandRunner.db_n.k_a, CoreUtils.substring_s( key_s, func_from_i, paren_i - func_from_i ) );
          if( -1 != func_i )
          {
            open_s  = (string)CoreUtils.get_n( CommandRunner.db_n.s1_a, func_i );
            close_s = (string)CoreUtils.get_n( CommandRunner.db_n.s2_a, func_i );
            // When both texts are empty, the function's own name is the opening text, and an empty
            // closing text turns the pair into name( and ). So if k_a holds ABS with empty
            // entries, _ABS(X) becomes ABS(X). A flag of 1 in oracle_a wraps the call in
            // cast_oracle1_s and cast_oracle2_s.
            if( CoreUtils.equal_b( open_s + close_s, "" ) ) open_s = (string)CoreUtils.get_n( CommandRunner.db_n.k_a, func_i );
            if( CoreUtils.equal_b( close_s, "" ) ) { open_s += "("; close_s = ")"; }
            if( 1 == (int)CoreUtils.get_n( CommandRunner.db_n.oracle_a, func_i ) )
            { open_s = CommandRunner.db_n.cast_oracle1_s + open_s; close_s = close_s + CommandRunner.db_n.cast_oracle2_s; }
            // For the _( and _) forms, only the matching half is returned.
            if( 2 == func_from_i )
            { if( CoreUtils.starts_with_b( key_s, "_(" ) ) { value_s = open_s; stage_i = st_value; break; }
              value_s = close_s; stage_i = st_value; break; }
          }
          // Keys not ending in ')' are not calls, so the block is left and the numbered and
          // prefixed families below get the key.
          if( ! CoreUtils.ends_with_b( key_s, ")" ) ) break;
          // arg_from_i is the length of the prefix up to and including '('. It also acts as a
          // selector further down: prefixes of equal length share an output branch and are told
          // apart there by param_min_i, date_i or another prefix test. Any key ending in ')' that
          // matches no listed prefix and no k_a name becomes a generic call.
          int arg_from_i = 0;
          // date_i is -1 for _CONTINUE(. For _DATE, _DAY_DATE and _WEEK_DATE it is 1: that sends
          // _DATE to its func_date_s branch, and the _DAY and _WEEK forms pass it on to
          // func_date_s.
          int date_i = 0;
          // param_min_i is the least argument count accepted. The negative codes -1, -2 and -5
          // instead select the text-rewrite modes of _O_IF, _O_SET and _O_SQL.
          int param_min_i = 1;
          int generic_i = 0;
          // insert_i marks the insert and update forms, whose arguments are handed to
          // o_insert_update_s.
          int insert_i = 0;
          if( -1 != func_i )
          { arg_from_i = paren_i + 1; param_min_i = (int)CoreUtils.get_n( CommandRunner.db_n.cnt_a, func_i ); }
          else if( CoreUtils.starts_with_b( key_s, "_CONCAT(" ) ) { arg_from_i = 8; param_min_i = 2; }
          else if( CoreUtils.starts_with_b( key_s, "_CONTINUE(" ) ) { arg_from_i = 10; date_i = -1; }
          else if( CoreUtils.starts_with_b( key_s, "_DATE(" ) ) { arg_from_i =6; date_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_DAY_CHAR(" ) ) { arg_from_i = 10; param_min_i = 2; }
          else if( CoreUtils.starts_with_b( key_s, "_DAY_DATE(" ) ) { arg_from_i = 10; param_min_i = 2; date_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_DIV(" ) ) { arg_from_i = 5; param_min_i = 2; }
          else if( CoreUtils.starts_with_b( key_s, "_FIND(" ) ) { arg_from_i = 6; param_min_i = 2; }
          else if( CoreUtils.starts_with_b( key_s, "_FUNC(" ) ) { arg_from_i = 6; }
          else if( CoreUtils.starts_with_b( key_s, "_JSON(" ) ) { arg_from_i = 6; markup_i = 2; }
          else if( CoreUtils.starts_with_b( key_s, "_JSON_L(" ) ) { arg_from_i = 8; markup_i = 2; case_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_JSON_P(" ) ) { arg_from_i = 8; markup_i = 2; case_i = 2; }
          else if( CoreUtils.starts_with_b( key_s, "_JSON2(" ) ) { arg_from_i = 7; markup_i = 2; markup2_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_JSON2_L(" ) ) { arg_from_i = 9; markup_i = 2; markup2_i = 1; case_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_JSON2_P(" ) ) { arg_from_i = 9; markup_i = 2; markup2_i = 1; case_i = 2; }
          else if( CoreUtils.starts_with_b( key_s, "_INPUT(" ) ) { arg_from_i = 7; param_min_i = 3; }
          else if( CoreUtils.starts_with_b( key_s, "_L(" ) ) { arg_from_i = 3; }
          else if( CoreUtils.starts_with_b( key_s, "_MOD(" ) ) { arg_from_i = 5; param_min_i = 2; }
          else if( CoreUtils.starts_with_b( key_s, "_O_IF(" ) ) { arg_from_i = 6; param_min_i = -1; }
          else if( CoreUtils.starts_with_b( key_s, "_O_INSERT(" ) ) { arg_from_i = 10; param_min_i = 1; insert_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_O_INSERT2(" ) ) { arg_from_i = 11; param_min_i = 1; insert_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_O_INTO(" ) ) { arg_from_i = 8; param_min_i = 2; }
          else if( CoreUtils.starts_with_b( key_s, "_O_SET(" ) ) { arg_from_i = 7; param_min_i = -2; }
          else if( CoreUtils.starts_with_b( key_s, "_O_SQL(" ) ) { arg_from_i = 7; param_min_i = -5; }
          else if( CoreUtils.starts_with_b( key_s, "_O_UPDATE_ADD(" ) ) { arg_from_i = 14; param_min_i = 1; insert_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_O_UPDATE_ADD2(" ) ) { arg_from_i = 15; param_min_i = 1; insert_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_O_UPDATE_CHANGE(" ) ) { arg_from_i = 17; param_min_i = 1; insert_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_O_UPD_CHA(" ) ) { arg_from_i = 11; param_min_i = 1; insert_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_O_UPDATE_CHANGE2(" ) ) { arg_from_i = 18; param_min_i = 1; insert_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_O_UPD_CHA2(" ) ) { arg_from_i = 12; param_min_i = 1; insert_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_P(" ) ) { arg_from_i = 3; }
          else if( CoreUtils.starts_with_b( key_s, "_R(" ) ) { arg_from_i = 3; param_min_i = 3; }
          else if( CoreUtils.starts_with_b( key_s, "_REPEAT(" ) ) { arg_from_i = 8; param_min_i = 2; }
          else if( CoreUtils.starts_with_b( key_s, "_ROUNDUP(" ) ) { arg_from_i = 9; param_min_i = 2; }
          else if( CoreUtils.starts_with_b( key_s, "_SUBSTR(" ) ) { arg_from_i = 8; param_min_i = 3; }
          else if( CoreUtils.starts_with_b( key_s, "_WEEK_CHAR(" ) ) { arg_from_i = 11; }
          else if( CoreUtils.starts_with_b( key_s, "_WEEK_DATE(" ) ) { arg_from_i = 11; date_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_XML(" ) ) { arg_from_i = 5; markup_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_XML_L(" ) ) { arg_from_i = 7; markup_i = 1; case_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_XML_P(" ) ) { arg_from_i = 7; markup_i = 1; case_i = 2; }
          else if( CoreUtils.starts_with_b( key_s, "_XML2(" ) ) { arg_from_i = 6; markup_i = 1; markup2_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_XML2_L(" ) ) { arg_from_i = 8; markup_i = 1; markup2_i = 1; case_i = 1; }
          else if( CoreUtils.starts_with_b( key_s, "_XML2_P(" ) ) { arg_from_i = 8; markup_i = 1; markup2_i = 1; case_i = 2; }
          else if( -1 != ( arg_from_i = CoreUtils.index( key_s, '(' ) + 1 ) ) generic_i = 1;
          else                         break;
          // args_s is the text between the prefix and the final ')', still upper case. For
          // _SUBSTR(X;1;3) it is X;1;3.
          string args_s = CoreUtils.substring_s( key_s, arg_from_i, CoreUtils.length( key_s ) - arg_from_i - 1 );
          // _L( and _P( change the case of their argument text directly, without splitting it:
          // _L(ABC) gives abc and _P(ABC) gives Abc.
          if( 0 == generic_i && 3 == arg_from_i )
          {
            if( CoreUtils.starts_with_b( key_s, "_L(" ) ) { value_s = CoreUtils.lower_s( args_s ); stage_i = st_value; break; } // _L
            if( CoreUtils.starts_with_b( key_s, "_P(" ) ) { value_s = CoreUtils.upper_s( CoreUtils.substring_s( args_s, 0, 1 ) ) + CoreUtils.lower_s( CoreUtils.substring_s( args_s, 1 ) ); stage_i = st_value; break; } // _P
          }
          // An argument written as (NAME), with no ';' or space inside, is itself a data name. It
          // is resolved recursively and its value replaces the argument text; a failed lookup ends
          // the call with a 'not found (data name)' error.
          if( CoreUtils.starts_with_b( args_s, "(" ) && CoreUtils.ends_with_b( args_s, ")" ) && -1 == CoreUtils.index( args_s, ';' ) && -1 == CoreUtils.index( args_s, ' ') )
          {
            CsvFieldBuffer sub_ni = new CsvFieldBuffer();
            CsvFieldBuffer sub_type_ni = new CsvFieldBuffer();
            if( get_data_b( sub_ni, sub_type_ni, CoreUtils.substring_s( args_s, 1, CoreUtils.length( args_s ) - 2 ) ) ) args_s = sub_ni.s;
            else { CoreUtils.err_s = "not found (data name) " + args_s + " (" + key_s + ")"; return false; }
          }
          // _CONTINUE( lets an argument list span several names. Its text is stored in continue_s
          // and it resolves to nothing; the next call with arguments gets continue_s prepended and
          // then cleared. _CONTINUE(A;B;) followed by _CONCAT(C) therefore yields the arguments
          // A;B;C.
          if( -1 == date_i ) { continue_s = continue_s + args_s; value_s = ""; stage_i = st_value; break; }
          args_s = continue_s + args_s; continue_s = "";
          // The _O_IF, _O_SET and _O_SQL forms rewrite short table prefixes in free text instead
          // of splitting arguments. A C, F or W followed by '.', at the start or after a
          // delimiter, is replaced: C. is dropped, F. becomes o_fd_s and W. becomes o_wd_s (o_fs_s
          // and o_ws_s for _O_SQL). Dots in other positions are copied unchanged.
          if( param_min_i < 0 )
          {
            string last_alias_s = "", out_s = "", prefix_s = "", delims_s = " ()+-*/%=<>!,;:";
            int    start_i = 0, skip_i = 0;
            // _O_SQL starts a fresh o_sql_s, which this call's output then extends. _O_SET first
            // turns each (=) into o_from_s.
            if( -5 == param_min_i ) o_sql_s = "";
            if( -2 == param_min_i ) args_s = CoreUtils.replace_s( args_s, "(=)", CommandRunner.db_n.o_from_s );
            int pos_i = 1; for( ; pos_i < CoreUtils.length( args_s ); pos_i++ )
            {
              if( '.' == CoreUtils.get_c( args_s, pos_i ) )
              {
                skip_i = 0; prefix_s = "";
                if( CoreUtils.equal_b( CoreUtils.to_upper_c( CoreUtils.get_c( args_s, pos_i - 1 ) ), 'C', 'F', 'W' ) && ( 1 == pos_i || -1 != CoreUtils.index( delims_s, CoreUtils.get_c( args_s, pos_i - 2 ) ) ) )
                {
                  skip_i = 1;
                  if( 'F' == CoreUtils.to_upper_c( CoreUtils.get_c( args_s, pos_i - 1 ) ) ) prefix_s = -5 < param_min_i ? CommandRunner.db_n.o_fd_s : CommandRunner.db_n.o_fs_s;
                  else if( 'W' == CoreUtils.to_upper_c( CoreUtils.get_c( args_s, pos_i - 1 ) ) ) prefix_s = -5 < param_min_i ? CommandRunner.db_n.o_wd_s : CommandRunner.db_n.o_ws_s;
                }
                else continue;
                // A prefix with nothing after its dot repeats the column named after the previous
                // prefix, held in last_alias_s. For _O_SET(F.A=W.), the first dot gives o_fd_s and
                // records A. The second finds '=' before W and the end of text after the dot, so
                // the output is o_fd_s + A= + o_wd_s + A.
                out_s = out_s + CoreUtils.substring_s( args_s, start_i, pos_i - skip_i - start_i ) + prefix_s; start_i = pos_i + 1;
                if( pos_i + 1 == CoreUtils.length( args_s ) || -1 != CoreUtils.index( delims_s, CoreUtils.get_c( args_s, pos_i + 1 ) ) ) out_s = out_s + last_alias_s;
                else { int end_i = start_i; for( ; end_i < CoreUtils.length( args_s ); end_i++ ) if( -1 != CoreUtils.index( delims_s, CoreUtils.get_c( args_s, end_i ) ) ) break; last_alias_s = CoreUtils.substring_s( args_s, start_i, end_i - start_i ); }
              }
            }
            out_s = out_s + CoreUtils.substring_s( args_s, start_i );
            // _O_IF wraps the text between o_if_s and o_then_s plus BEGIN, and _O_SET between
            // o_set_s and ';'. _O_SQL returns the text and also appends it, after a space, to
            // o_sql_s, which the argument-less _O_SQL name returns later.
            if( -1 == param_min_i ) value_s = CommandRunner.db_n.o_if_s + out_s + CommandRunner.db_n.o_then_s + " BEGIN";
            else if( -2 == param_min_i ) value_s = CommandRunner.db_n.o_set_s + out_s + ";";
            else { value_s = out_s; o_sql_s = o_sql_s + " " + out_s; } stage_i = st_value; break;
          }
          // Every remaining form splits its arguments on ';'.
          string[] params_sx = CoreUtils.split_sx( args_s, ';' );
          int      param_cnt = CoreUtils.count( params_sx );
          // The XML and JSON forms build one element or object from their arguments. Each argument
          // is a data name, and its tag is the part after the first '.', or the whole name if it
          // has none. Since key_s is upper case the tags are too, unless an _L variant lowers them
          // or a _P variant capitalises only the first letter.
          if( 0 != markup_i )
          {
            int    kind_xml = 1, kind_json = 2, case_lower = 1, case_proper = 2;
            string sep_s, tail_s, quote_s;
            value_s = "";
            CsvFieldBuffer item_ni = new CsvFieldBuffer();
            CsvFieldBuffer item_type_ni = new CsvFieldBuffer();
            sep_s = ""; tail_s = ""; quote_s = "";
            if( kind_json == markup_i ) { sep_s = "{"; tail_s = "}"; }
            for( int j = 0; j < param_cnt; j++ )
            {
              // Items are resolved with the four-argument get_data_b. A missing item aborts the
              // whole call with a 'not found (data name)' error rather than emitting an empty
              // field.
              if( ! get_data_b( item_ni, item_type_ni, params_sx[ j ], 0 ) ) { CoreUtils.err_s = "not found (data name) " + params_sx[ j ] + " (" + key_s + ")"; return false; }
              string tag_s = CoreUtils.substring_s( params_sx[ j ], CoreUtils.index( params_sx[ j ], '.' ) + 1 );
              if( case_lower == case_i ) tag_s = CoreUtils.lower_s( tag_s );
              else if( case_proper == case_i ) tag_s = CoreUtils.substring_s( tag_s, 0, 1 ) + CoreUtils.lower_s( CoreUtils.substring_s( tag_s, 1 ) );
              // The 2 variants skip escaping, so values that already hold markup pass through
              // unchanged. Plain JSON escapes the backslash before quotes and slashes, so the
              // backslashes added for quotes are not doubled again. Plain XML escapes &, < and >.
              if( 0 == markup2_i )
              {
                if( kind_json == markup_i )
                  item_ni.s = CoreUtils.replace_s( CoreUtils.replace_s( CoreUtils.replace_s( item_ni.s, @"\", @"\\" ), "\"", "\\\"" ), "/", @"\/" );
                else
                {
                  item_ni.s = CoreUtils.replace_s( CoreUtils.replace_s( CoreUtils.replace_s( item_ni.s,  "&", "&amp;"  ), "<", "&lt;" ), ">",  "&gt;" );
                  // The first XML item becomes element text, where '"' needs no escaping. Later
                  // items are attribute values in double quotes, so '"' becomes &quot;.
                  if( 0 != j )
                    item_ni.s = CoreUtils.replace_s( item_ni.s, "\"", "&quot;"  );
                }
              }
              quote_s = "";
              // XML values are always quoted. JSON values are quoted unless their type is '+', '-'
              // or 'E'. The JSON2 forms also leave a value bare when it starts with { and ends
              // with }, so an object built by an inner _JSON call nests as an object rather than a
              // string.
              if( kind_xml == markup_i || ( kind_json == markup_i && ! CoreUtils.equal_b( item_type_ni.c, '+', '-', 'E' ) ) )
                if( 0 == markup2_i || kind_xml == markup_i || 0 == CoreUtils.length( item_ni.s ) || ! CoreUtils.equal_b( CoreUtils.substring_s( item_ni.s, 0, 1 ), "{" ) || ! CoreUtils.equal_b( CoreUtils.substring_s( item_ni.s, CoreUtils.length( item_ni.s ) - 1, 1 ), "}" ) )
                  quote_s = "\"";
              // The first XML item opens the element with its tag and supplies the element text.
              // That text waits in tail_s until every later item has been added as an attribute,
              // so _XML(A.ROOT;B.ID) gives <ROOT ID="v2">v1</ROOT> for the resolved values v1 and
              // v2.
              if( 0 == j && kind_xml == markup_i )
              {
                value_s = value_s + "<" + tag_s;
                tail_s = ">" + item_ni.s + "</" + tag_s + ">";
              }
              else value_s = value_s + sep_s + ( kind_xml == markup_i ? " " : "\"" ) + tag_s + ( kind_xml == markup_i ? "=" : "\":" ) + quote_s + item_ni.s + quote_s;
              // JSON opens with '{' and switches the separator to ',' after the first pair.
              // _JSON_L(T.CODE;T.QTY), with values A1 and 5 and QTY of type '+', gives
              // {"code":"A1","qty":5}.
              if( kind_json == markup_i ) sep_s = ",";
            }
            value_s += tail_s; stage_i = st_value; break;
          }
          // The remaining forms check the argument count against param_min_i. Too few arguments
          // fail with a message giving both counts, while extra arguments are accepted.
          if( param_cnt < param_min_i )
          { CoreUtils.err_s = "under (parameter count) (" + param_cnt + "<" + param_min_i + ")(" + key_s + ")"; return false; }
          string[] values_sx = new string[ ( param_cnt ) ];
          for( int j = 0; j < param_cnt; j++ )
          {
            params_sx[ j ] = CoreUtils.trim_s( params_sx[ j ] );
            // Each argument is trimmed. One in parentheses or double quotes is resolved as a data
            // name, and a double-quoted one is then turned into an SQL string literal by
            // CommandRunner.sql_string_s inside single quotes. Other arguments are used as literal
            // text.
            if( CoreUtils.starts_with_b( params_sx[ j ], "(" ) && CoreUtils.ends_with_b( params_sx[ j ], ")" ) || CoreUtils.starts_with_b( params_sx[ j ], "\"" ) && CoreUtils.ends_with_b( params_sx[ j ], "\"" ) )
            {
              CsvFieldBuffer val_ni = new CsvFieldBuffer();
              CsvFieldBuffer val_type_ni = new CsvFieldBuffer();
              if( get_data_b( val_ni, val_type_ni, CoreUtils.substring_s( params_sx[ j ], 1, CoreUtils.length( params_sx[ j ] ) - 2 ) ) ) values_sx[ j ] = val_ni.s;
              else { CoreUtils.err_s = "not found (data name) " + params_sx[ j ] + " (" + key_s + ")"; return false; }
              if( CoreUtils.starts_with_b( params_sx[ j ], "\"" ) && CoreUtils.ends_with_b( params_sx[ j ], "\"" ) ) values_sx[ j ] = "'" + CommandRunner.sql_string_s( values_sx[ j ] ) + "'";
            }
            else values_sx[ j ] = params_sx[ j ];
            // An argument starting with '.' gets table_alias_s in front, so .COL becomes
            // alias.COL. _R( is excluded because its arguments are plain search and replacement
            // text.
            if( ! CoreUtils.starts_with_b( key_s, "_R(" ) )
              if( CoreUtils.starts_with_b( values_sx[ j ], "." ) )
                values_sx[ j ] = table_alias_s + values_sx[ j ];
          }
          // Insert and update forms hand the whole value array to o_insert_update_s through the
          // o_insert_update_sx field. They pass the key without its '(' and arguments, such as
          // _O_INSERT.
          if( 0 != insert_i )
          {
            o_insert_update_sx = values_sx;
            value_s = o_insert_update_s( CoreUtils.substring_s( key_s, 0, arg_from_i - 1 ) ); stage_i = st_value; break;
          }
          // A generic call keeps its name without the leading '_' and joins the resolved arguments
          // with commas. If FOO is not in k_a, _FOO(A;B) becomes FOO(A,B).
          if( 1 == generic_i )
          { value_s = CoreUtils.substring_s( key_s, 1, arg_from_i - 1 ) + values_sx[ 0 ];
            for( int j = 1; j < CoreUtils.count( values_sx ); j++ ) value_s = value_s + "," + values_sx[ j ];
            value_s = value_s + ")"; stage_i = st_value; break; }
          // The output branches are chosen first by func_i and then by arg_from_i, and each one
          // ends with stage_i = st_value and break. A k_a function joins its arguments with commas
          // between open_s and close_s, except _ATAN2, which puts the second argument first under
          // database code 'I'. Length 3 is _R(, which replaces the second argument with the third
          // inside the first.
          if( -1 != func_i )
            if( CoreUtils.starts_with_b( key_s, "_ATAN2" ) )
              value_s = open_s + values_sx[ 'I' == CoreUtils.db_c ? 1 : 0 ] + "," + values_sx[ 'I' == CoreUtils.db_c ? 0 : 1 ] + close_s;
            else
            { value_s = open_s + values_sx[ 0 ];
              for( int j = 1; j < CoreUtils.count( values_sx ); j++ ) value_s = value_s + "," + values_sx[ j ];
              // In the branches after this one, length 5 gives _DIV as div1_s x/y div2_s and _MOD
              // through mod1_s to mod3_s. Length 6 is _FUNC (name(args)), _FIND (two arguments,
              // swapped for codes D, M and P) or _DATE via func_date_s. Length 7 is _INPUT, a text
              // input field named after the lower-cased first argument, sized by the second,
              // prefixed by the third and filled with the escaped value of #name.
              value_s = value_s + close_s; stage_i = st_value; break; }
          else if( 3 == arg_from_i ) value_s = CoreUtils.replace_s( values_sx[ 0 ], values_sx[ 1 ], values_sx[ 2 ] );
          else if( 5 == arg_from_i )
            if( CoreUtils.starts_with_b( key_s, "_DIV(" ) ) value_s = CommandRunner.db_n.div1_s + values_sx[ 0 ] + "/" + values_sx[ 1 ] + CommandRunner.db_n.div2_s;
            else value_s = CommandRunner.db_n.mod1_s + values_sx[ 0 ] + CommandRunner.db_n.mod2_s + values_sx[ 1 ] + CommandRunner.db_n.mod3_s;
          else if( 6 == arg_from_i )
            if( 0 == date_i )
              if( 1 == param_min_i )
              { value_s = values_sx[ 0 ] + "("; for( int j = 1; j < param_cnt; j++ ) value_s = value_s + ( 1 == j ? "" : "," ) + values_sx[ j ]; value_s = value_s + ")"; }
              else value_s = CommandRunner.db_n.find1_s + ( ! CoreUtils.equal_b( CoreUtils.db_c, 'D', 'M', 'P' ) ? values_sx[ 0 ] : values_sx[ 1 ] )
                      + CommandRunner.db_n.find2_s + ( CoreUtils.equal_b( CoreUtils.db_c, 'D', 'M', 'P' ) ? values_sx[ 0 ] : values_sx[ 1 ] ) + CommandRunner.db_n.find3_s;
            else value_s = func_date_s( values_sx[ 0 ] , 0 );
          else if( 7 == arg_from_i )
            value_s = values_sx[ 2 ] + ' ' + '<' + "input" + ' ' + "type=\"" + "text" + "\" "
               + "name=\"" + CoreUtils.lower_s( values_sx[ 0 ] ) + "\" "
               + "value=\"" + CoreUtils.replace_s( CoreUtils.replace_s( CoreUtils.replace_s( CoreUtils.replace_s( get_data_s( "#" + values_sx[ 0 ] ), "&", "&amp;" ), "<", "&lt;" ), ">", "&gt;" ), "\"", "&quot;" ) + "\" "
               + "size=\"" + values_sx[ 1 ] + "\" "
               + "maxlength=\"" + values_sx[ 1 ] + "\">";
          else if( 8 == arg_from_i )
            if( CoreUtils.starts_with_b( key_s, "_REPEAT(" ) )
              value_s = ( 'O' == CoreUtils.db_c
                     ? ( "RPAD(" + values_sx[ 0 ] + ",LENGTH(" + values_sx[ 0 ] + ")*" + values_sx[ 1 ] + "," ) : ( ( 'M' == CoreUtils.db_c ? "REPLICATE" : "REPEAT" ) + "(" ) )
                 + values_sx[ 0 ] + ( 'O' == CoreUtils.db_c ? "" : ( "," + values_sx[ 1 ] ) ) + ")";
            else if( 3 == param_min_i )
              value_s = CommandRunner.db_n.substr_s + "(" + values_sx[ 0 ] + CommandRunner.db_n.from_s + values_sx[ 1 ] + CommandRunner.db_n.for_s + values_sx[ 2 ] + ")";
            else if( CoreUtils.starts_with_b( key_s, "_CONCAT(" ) )
            { value_s = CommandRunner.db_n.cl_s + values_sx[ 0 ];
              // _REPEAT uses RPAD over LENGTH times the count for code 'O', REPLICATE for 'M' and
              // REPEAT otherwise. _SUBSTR builds substr_s(x from_s start for_s length). _CONCAT
              // puts c_s between its arguments inside cl_s and cr_s.
              for( int j = 1; j < param_cnt; j++ ) value_s = value_s + CommandRunner.db_n.c_s + values_sx[ j ];
              value_s = value_s + CommandRunner.db_n.cr_s; }
            else
            {
              // The remaining length-8 form is _O_INTO, read as name and value pairs. A W. or F.
              // prefix on a name picks o_ws_s or o_fs_s as its table prefix, and a missing or
              // empty value falls back to the name itself. Code 'M' writes prefix+name=value
              // pairs; other codes emit only the values and collect the targets in o_into_s.
              o_into_s = "";
              value_s = "";
              for( int j = 0; j < param_cnt; j = j + 2 )
              {
                string table_prefix_s = CommandRunner.db_n.o_ws_s;
                if( CoreUtils.starts_with_b( CoreUtils.upper_s( values_sx[ j ] ), "W." ) ) values_sx[ j ] = CoreUtils.substring_s( values_sx[ j ], 2 );
                else if( CoreUtils.starts_with_b( CoreUtils.upper_s( values_sx[ j ] ), "F." ) )
                { values_sx[ j ] = CoreUtils.substring_s( values_sx[ j ], 2 ); table_prefix_s = CommandRunner.db_n.o_fs_s; }
                // For W.A;1;F.B with a code other than 'M', the values come out as 1,B and
                // o_into_s as INTO + o_ws_s + A, + o_fs_s + B.
                value_s = value_s + ( CoreUtils.equal_b( value_s, "" ) ? "" : "," ) + ( 'M' == CoreUtils.db_c ? table_prefix_s + values_sx[ j ] + "=" : "" ) + ( ( j + 1 < param_cnt && ! CoreUtils.equal_b( values_sx[ j + 1 ], "" ) ) ? values_sx[ j + 1 ] : values_sx[ j ] );
                if( ! ( 'M' == CoreUtils.db_c ) ) o_into_s = o_into_s + ( CoreUtils.equal_b( o_into_s, "" ) ? "INTO " : ",") + table_prefix_s + values_sx[ j ];
              }
              // Codes other than 'D' and 'M' get the INTO list appended and cleared at once; for
              // 'D' it stays in o_into_s, which the argument-less _O_INTO returns. Length 9 is
              // _ROUNDUP: _ROUNDUP(X;2) computes ceil_s(X*POWER(10,2))/POWER(10,2), so 1.231
              // becomes 1.24. Length 10 is the _DAY forms, and the rest are the _WEEK forms, all
              // through func_date_s.
              if( 'D' != CoreUtils.db_c && 'M' != CoreUtils.db_c ) { value_s = value_s + " " + o_into_s; o_into_s = ""; }
            }
          else if( 9 == arg_from_i ) value_s = "CASE WHEN " + values_sx[ 1 ] + "<0 THEN " + CommandRunner.db_n.ceil_s + "((" + values_sx[ 0 ] + ")/POWER(10,0-(" + values_sx[ 1 ] + ")))*POWER(10,0-(" + values_sx[ 1 ] + ")) ELSE " + CommandRunner.db_n.ceil_s + "((" + values_sx[ 0 ] + ")*POWER(10," + values_sx[ 1 ] + "))/POWER(10," + values_sx[ 1 ] + ") END";
          else if( 10 == arg_from_i ) value_s = CommandRunner.db_n.day1_s + ( ! CoreUtils.equal_b( CoreUtils.db_c, 'D', 'M') ? func_date_s( values_sx[ 0 ] , date_i ) : values_sx[ 1 ] ) + CommandRunner.db_n.day2_s + ( CoreUtils.equal_b( CoreUtils.db_c, 'D', 'M') ? func_date_s( values_sx[ 0 ] , date_i ) : values_sx[ 1 ] ) + CommandRunner.db_n.day3_s;
          else value_s = CommandRunner.db_n.week1_s + func_date_s( values_sx[ 0 ] , date_i ) + CommandRunner.db_n.week2_s; stage_i = st_value; break;
        } while( false );
        if( st_position < stage_i ) break;
        // i is the shared scratch field. Here it points just past the leading '_' for the operator
        // parser.
        i = 1;
        if( 0 < CoreUtils.index( key_s, '&' ) )
        {
          string head_s, column_s, operand_s;
          head_s = ""; dot_i = -5;
          if( ! ( i < CoreUtils.length( key_s ) ) ) return set_data_err_b( s2_si );
          if( CoreUtils.equal_b( CoreUtils.get_c( key_s, i ) , 'L', 'I', 'E' ) )
          { data_sw_s = "?"; operator_s = " LIKE "; like_kind_s = "" + CoreUtils.get_c( key_s, i ); }
          else if( 'N' == CoreUtils.get_c( key_s, i ) ) dot_i = 0;
          else if( 'V' == CoreUtils.get_c( key_s, i ) ) data_sw_s = "?";
          else return set_data_err_b( s2_si ); i++;
          if( ! ( i < CoreUtils.length( key_s ) ) ) return set_data_err_b( s2_si );
          // R is accepted only while dot_i is still -5 and sets the cut-after-last-dot mode. C
          // sets dot_i to -9, so only the operator and operand are emitted.
          if( 'R' == CoreUtils.get_c( key_s, i ) )
            if( -5 == dot_i ) { dot_i = 0; i++; }
            else return set_data_err_b( s2_si );
          if( 'C' == CoreUtils.get_c( key_s, i ) ) { dot_i = -9; i++; }
          if( i > CoreUtils.length( key_s ) ) return set_data_err_b( s2_si );
          // LIKE has already fixed the operator, so comparison letters are read only for the other
          // flags. E gives =; G gives >, or >= with a following E; L gives <, or <= or <> with a
          // following E or G.
          if( CoreUtils.equal_b( operator_s, "" ) )
             if( 'E' == CoreUtils.get_c( key_s, i ) ) { operator_s = "="; i++; }
             else if( 'G' == CoreUtils.get_c( key_s, i ) ) { operator_s = ">"; i++; if( i < CoreUtils.length( key_s ) ) if( 'E' == CoreUtils.get_c( key_s, i ) ) { operator2_s = "="; i++; } }
             else if( 'L' == CoreUtils.get_c( key_s, i ) ) { operator_s = "<"; i++; if( i < CoreUtils.length( key_s ) ) if( 'E' == CoreUtils.get_c( key_s, i ) ) { operator2_s = "="; i++; }
                                                                                            else if( 'G' == CoreUtils.get_c( key_s, i ) ) { operator2_s = ">"; i++; } }
          if( ! ( i < CoreUtils.length( key_s ) ) ) return set_data_err_b( s2_si );
          if( ! ( '&' == CoreUtils.get_c( key_s, i ) ) ) return set_data_err_b( s2_si ); i++;
          // The text after the second '&' serves as both column and operand. Only V and LIKE forms
          // look it up as data: old values first for a $ name, then data_a, set_a, work_a and the
          // old values, failing through set_data_err_b when none has it. N forms treat it as a
          // column and alias it.
          column_s = CoreUtils.substring_s( key_s, i ); operand_s = CoreUtils.substring_s( key_s, i );
          if( 0 == dot_i ) dot_i = CoreUtils.last_index( column_s, '.' );
          int found_i = 0;
          if( CoreUtils.equal_b( data_sw_s, "?" ) )
          {
            if( CoreUtils.starts_with_b( column_s, "$" ) )
              if( set_old_data_data_b( CoreUtils.substring_s( column_s, 1 ) ) ) found_i = 1;
            if( 0 == found_i ) if( set_data_data_b( column_s, data_a ) ) found_i = 1;
            else if( set_data_data_b( column_s, set_a ) ) found_i = 1;
            else if( set_data_data_b( column_s, work_a ) ) found_i = 1;
            else if( set_old_data_data_b( column_s ) ) found_i = 1;
            else return set_data_err_b( s2_si );
          }
          else operand_s = CommandRunner.set_alias_column_name_s( operand_s );
          // A found item replaces the operand with its SQL form from CommandRunner.sql_data_s,
          // using like_kind_s, and its type becomes the result type. data_n stays set, so item
          // attributes still work on this result.
          if( 1 == found_i )
          { data_n = set_data_data_n; operand_s = set_data_data_s; type_c_ni.c = set_data_type_c;
            operand_s = CommandRunner.sql_data_s( data_n, like_kind_s ); }
          if( -5 == dot_i ) column_s = CommandRunner.set_alias_column_name_s( column_s );
          // dot_i -5 keeps the whole aliased column, -9 drops it, and a dot at position k keeps
          // the text from k+1. _NE&T.COL cuts after the dot at index 1 and yields COL= followed by
          // the aliased T.COL.
          value_s = head_s + ( ( -9 != dot_i ) ? CoreUtils.substring_s( column_s, ( -1 > dot_i ) ? 0 : ++dot_i ) : "" ) + operator_s + operator2_s + operand_s;
          stage_i = st_result; break;
        }
        // _A_ followed by one capital letter gives its position in the alphabet, so _A_C gives 3.
        // Any other _A_ form ends in an error.
        if( CoreUtils.starts_with_b( key_s, "_A_" ) )
        { value_s = ""; if( 4 == CoreUtils.length( key_s ) ) if( 'A' <= CoreUtils.get_c( key_s, 3 ) && 'Z' >= CoreUtils.get_c( key_s, 3 ) ) { value_s = CoreUtils.to_string_s( CoreUtils.get_c( key_s, 3 ) - 'A' + 1 ); stage_i = st_number; break; } return set_data_err_b( s2_si ); }
        // _A followed by a number from 1 to 26 gives the matching capital letter, so _A3 gives C.
        // Any other name starting with _A that reaches this point ends in an error instead of the
        // data search.
        if( CoreUtils.starts_with_b( key_s, "_A" ) && 2 < CoreUtils.length( key_s ) ) { value_s = "";
          i = CoreUtils.to_int( CoreUtils.substring_s( key_s, 2 ) , '-', 0, 1 ); if( ( 2 < CoreUtils.length( key_s ) ) && ( CoreUtils.return_b ) ) if( 0 < i && 27 > i ) { value_s = "" + (char)( 'A' + i - 1 ); stage_i = st_value; break; } return set_data_err_b( s2_si ); }
        // _NAMEn returns name_s of data_a entry n, which must lie from 1 to one below the count.
        // The ## and $$ endings resolve to nothing, and a non-numeric ending fails.
        if( CoreUtils.starts_with_b( key_s, "_NAME" ) )
        { if( CoreUtils.equal_b( key_s, "_NAME##", "_NAME$$" ) ) { value_s = ""; stage_i = st_value; break; }
          i = CoreUtils.to_int( CoreUtils.substring_s( key_s, 5 ) , '-', 0, 1 );
          if( ( 5 < CoreUtils.length( key_s ) ) && ( CoreUtils.return_b ) ) { if( ( 1 > i ) || ( CoreUtils.count( data_a ) <= i ) ) { CoreUtils.err_s = "bad number count[" + i + "]"; return false; } } else return set_data_err_b( s2_si );
          value_s = ( (ii_data_l)CoreUtils.get_n( data_a, i ) ).name_s; stage_i = st_value; break; }
        // _SELECT1 opens the list with SELECT, plus the edited sql_select_s and a space when it is
        // set. Every other _SELECTn adds a comma, so _SELECT1, _SELECT2 and _SELECT3 build one
        // select list from data_a entries 1 to 3 through select_s.
        if( CoreUtils.starts_with_b( key_s, "_SELECT" ) )
        { if( CoreUtils.equal_b( key_s, "_SELECT##", "_SELECT$$" ) ) { value_s = "SELECT ' '"; stage_i = st_value; break; }
          i = CoreUtils.to_int( CoreUtils.substring_s( key_s, 7 ) , '-', 0, 1 );
          if( ( 7 < CoreUtils.length( key_s ) ) && ( CoreUtils.return_b ) ) { if( ( 1 > i ) || ( CoreUtils.count( data_a ) <= i ) ) { CoreUtils.err_s = "bad number count[" + i + "]"; return false; } } else return set_data_err_b( s2_si );
          value_s = ( CoreUtils.equal_b( key_s, "_SELECT1" ) ? ( "SELECT " + ( CoreUtils.equal_b( sql_select_s, "" ) ? "" : ( CommandRunner.edit_s( sql_select_s ) + " " ) ) ) : "," ) + select_s( (ii_data_l)CoreUtils.get_n( data_a, i ) );
          stage_i = st_value; break;
        }
        // _O_TABLEn indexes o_table_sx from 1. A number outside the array yields the text ?????
        // instead of an error.
        if( CoreUtils.starts_with_b( key_s, "_O_TABLE" ) ) { value_s = "";
          i = CoreUtils.to_int( CoreUtils.substring_s( key_s, 8 ) , '-', 0, 1 ) - 1;
          if( 0 > i || CoreUtils.count( o_table_sx ) <= i ) value_s = "?????";
          else value_s = o_table_sx[ i ];
          stage_i = st_value; break; }
        CsvFieldBuffer edit_ni = new CsvFieldBuffer();
        // _TEXT1 to _TEXT6 return text_sx at that same index after CommandRunner.edit_b; other
        // numbers fail.
        if( CoreUtils.starts_with_b( key_s, "_TEXT" ) ) { value_s = "";
          i = CoreUtils.to_int( CoreUtils.substring_s( key_s, 5 ) , '-', 0, 1 );
          if( ( 5 < CoreUtils.length( key_s ) ) && ( CoreUtils.return_b ) ) if( 0 < i && 7 > i ) { CommandRunner.edit_b( edit_ni, text_sx[ i ] ); value_s = edit_ni.s; stage_i = st_value; break; } return set_data_err_b( s2_si ); }
        // _EXE_PARAMETERn is 1-based into CoreUtils.parameter_sx. It resolves to an empty string,
        // not an error, when the number is out of range or the array is null.
        if( CoreUtils.starts_with_b( key_s, "_EXE_PARAMETER" ) ) { value_s = "";
          i = CoreUtils.to_int( CoreUtils.substring_s( key_s, 14 ) , '-', 0, 1 );
          if( CoreUtils.return_b ) if( 0 < i && null != CoreUtils.parameter_sx && i - 1 < CoreUtils.count( CoreUtils.parameter_sx ) ) value_s = CoreUtils.parameter_sx[ i - 1 ]; stage_i = st_value; break; }
        // _ORDER_BY has to be tested before _ORDER, which it also starts with. _ORDER_BY1 gives
        // ORDER BY 1, the ## and $$ endings give a space, and any other ending gives a comma plus
        // that ending, so _ORDER_BY2 adds ,2.
        if( CoreUtils.starts_with_b( key_s, "_ORDER_BY" ) )
        { value_s = ( CoreUtils.equal_b( key_s, "_ORDER_BY1" ) ? "ORDER BY 1" : ( CoreUtils.equal_b( key_s, "_ORDER_BY##", "_ORDER_BY$$" ) ? " " : "," + CoreUtils.substring_s( key_s, 9 ) ) ); stage_i = st_value; break; }
        // _ORDER## and _ORDER$$ reset order_by_s. _ORDERn emits position n: n = 1 restarts with
        // ORDER BY, entries whose mark3_s is C are left out, D adds DESC, and order_by_s then
        // becomes a comma. With entry 3 marked D, _ORDER1 and _ORDER3 give ORDER BY 1 and ,3 DESC.
        if( CoreUtils.starts_with_b( key_s, "_ORDER" ) )
        { if( CoreUtils.equal_b( key_s, "_ORDER##", "_ORDER$$" ) ) { value_s = " "; order_by_s = "ORDER BY "; stage_i = st_value; break; }
          i = CoreUtils.to_int( CoreUtils.substring_s( key_s, 6 ) , '-', 0, 1 );
          if( ( 6 < CoreUtils.length( key_s ) ) && ( CoreUtils.return_b ) )
          {
            if( CoreUtils.equal_b( cube_rollup_s, "" ) )
            {
              if( 1 == i ) order_by_s = "ORDER BY "; string desc_s = ""; if( CoreUtils.count( data_a ) > i )
              { if( CoreUtils.equal_b( ( (ii_data_l)CoreUtils.get_n( data_a, i ) ).mark3_s, "C" ) ) { value_s = ""; stage_i = st_value; break; }
                if( CoreUtils.equal_b( ( (ii_data_l)CoreUtils.get_n( data_a, i ) ).mark3_s, "D" ) ) desc_s = " DESC"; } value_s = ( order_by_s + CoreUtils.substring_s( key_s, 6 ) ) + desc_s; order_by_s = ","; stage_i = st_value; break; }
            // While _GROUP1 has left cube_rollup_s set under CUBE or ROLLUP, _ORDER1 emits that
            // closing text instead and every other _ORDERn emits nothing. The _GROUP names
            // therefore have to be resolved before the _ORDER names.
            value_s = ( 1 == i ? cube_rollup_s : "" ); stage_i = st_value; break;
          }
        }
        // _GROUP1 restarts group_by_s. When the CUBE or ROLLUP control is on, CUBE being checked
        // first, it opens with cube1_s( or rollup1_s( and stores the matching closing text in
        // cube_rollup_s. Each _GROUPn then adds select_s of entry n only if its mark4_s is G,
        // after which group_by_s becomes a comma.
        if( CoreUtils.starts_with_b( key_s, "_GROUP" ) )
        {
          if( CoreUtils.equal_b( key_s, "_GROUP##", "_GROUP$$" ) ) { value_s = " "; group_by_s = "GROUP BY "; stage_i = st_value; break; }
          i = CoreUtils.to_int( CoreUtils.substring_s( key_s, 6 ) , '-', 0, 1 );
          if( ( 6 < CoreUtils.length( key_s ) ) && ( CoreUtils.return_b ) )
          { if(( 1 == i ) ) { cube_rollup_s = ""; group_by_s = "GROUP BY "; if( 1 == CONTROL_IX[ C_CUBE ] ) { group_by_s = group_by_s + ( CoreUtils.equal_b( CommandRunner.db_n.cube1_s, "" ) ? "" : ( CommandRunner.db_n.cube1_s + "(" ) );
              cube_rollup_s = ( CoreUtils.equal_b( CommandRunner.db_n.cube2_s, "" ) ? ")" : ( CommandRunner.db_n.cube2_s + " " ) ); } else if( 1 == CONTROL_IX[ C_ROLLUP ] ) {
                group_by_s = group_by_s + ( CoreUtils.equal_b( CommandRunner.db_n.rollup1_s, "" ) ? "" : ( CommandRunner.db_n.rollup1_s + "(" ) );
                cube_rollup_s = ( CoreUtils.equal_b( CommandRunner.db_n.rollup2_s, "" ) ? ")" : ( CommandRunner.db_n.rollup2_s + " " ) ); } }
            if( CoreUtils.count( data_a ) > i ) if( ! CoreUtils.equal_b( ((ii_data_l)CoreUtils.get_n( data_a, i ) ).mark4_s, "G" ) ) { value_s = ""; stage_i = st_value; break; } value_s = group_by_s + select_s( (ii_data_l)CoreUtils.get_n( data_a, i ) ); group_by_s = ","; stage_i = st_value; break; }
        }
        // _SQL_VALUE_n reads the n-th value of sql0_a, counting from 1, and gives an empty string
        // past its end. The type comes from the data_a column the value falls in: with 3 columns,
        // n = 5 gives index 4 and column 1 + 4 % 3 = 2.
        if( CoreUtils.starts_with_b( key_s, "_SQL_VALUE_" ) )
        { i = CoreUtils.to_int( CoreUtils.substring_s( key_s, 11 ) , '-', 0, 1 );
          if( ( 11 < CoreUtils.length( key_s ) ) && ( CoreUtils.return_b ) ) { if( 1 > i ) { CoreUtils.err_s = "bad _SQL_VALUE_[" + i + "]"; return false; } } else return set_data_err_b( s2_si ); if( CoreUtils.count( sql0_a ) < i ) value_s = ""; else value_s = (string)CoreUtils.get_n( sql0_a, --i );
          i = 1 + i % sql_column_cnt_ix[ 0 ]; if( CoreUtils.count( data_a ) > i ) type_c_ni.c = CoreUtils.get_c( ((ii_data_l)CoreUtils.get_n( data_a, i ) ).type1_s, 0 ); stage_i = st_value; break; }
        // These permission names are told apart by length and underscore positions. _MP_PPPP (8
        // characters) takes the permission from index 4, and _MP_RRRR_PPPP (13) also takes a
        // real/test part. Lengths 10, 12, 15 and 17 add an input/output part of 1 or 3 characters.
        // Any other shape fails.
        if( CoreUtils.starts_with_b( key_s, "_MP_" ) || CoreUtils.starts_with_b( key_s, "_MX_" ) || CoreUtils.starts_with_b( key_s, "_WP_" ) || CoreUtils.starts_with_b( key_s, "_WX_" ) )
        {
          if(  8 == CoreUtils.length( key_s ) ) { value_s = _pmx_s( key_s, CoreUtils.real_test_s,           CoreUtils.inp_out_s, CoreUtils.substring_s( key_s, 4, 4 ), job_part_s ); stage_i = st_value; break; }
          if( 13 == CoreUtils.length( key_s ) && '_' == CoreUtils.get_c( key_s, 8 ) ) { value_s = _pmx_s( key_s, CoreUtils.substring_s( key_s, 4, 4 ), CoreUtils.inp_out_s, CoreUtils.substring_s( key_s, 9, 4 ), job_part_s ); stage_i = st_value; break; }
          if( 'M' == CoreUtils.get_c( key_s, 2 ) ) return set_data_err_b( s2_si );
          if( 10 == CoreUtils.length( key_s ) && '_' == CoreUtils.get_c( key_s,  5 ) ) { value_s = _pmx_s( key_s, CoreUtils.real_test_s, CoreUtils.substring_s( key_s, 4, 1 ), CoreUtils.substring_s( key_s,  6, 4 ), job_part_s ); stage_i = st_value; break; }
          if( 12 == CoreUtils.length( key_s ) && '_' == CoreUtils.get_c( key_s,  7 ) ) { value_s = _pmx_s( key_s, CoreUtils.real_test_s, CoreUtils.substring_s( key_s, 4, 3 ), CoreUtils.substring_s( key_s,  8, 4 ), job_part_s ); stage_i = st_value; break; }
          if( 15 == CoreUtils.length( key_s ) && '_' == CoreUtils.get_c( key_s,  8 ) && '_' == CoreUtils.get_c( key_s, 10 ) ) { value_s = _pmx_s( key_s, CoreUtils.substring_s( key_s, 4, 4 ), CoreUtils.substring_s( key_s,  9, 1 ), CoreUtils.substring_s( key_s, 11, 4 ), job_part_s ); stage_i = st_value; break; }
          if( 17 == CoreUtils.length( key_s ) && '_' == CoreUtils.get_c( key_s,  8 ) && '_' == CoreUtils.get_c( key_s, 12 ) ) { value_s = _pmx_s( key_s, CoreUtils.substring_s( key_s, 4, 4 ), CoreUtils.substring_s( key_s,  9, 3 ), CoreUtils.substring_s( key_s, 13, 4 ), job_part_s ); stage_i = st_value; break; }
          return set_data_err_b( s2_si );
        }
        // _MA_ reads SYSTEM_ETC from the ETC table for the current menu permission and part and
        // the key text after _MA_, in rows with Z_CANCEL=' '. A failed query or an empty result
        // fails the call. The first four characters of the value act as the permission for _pmx_s,
        // and the next two are appended to its output.
        if( CoreUtils.starts_with_b( key_s, "_MA_" ) )
        { rc = CommandRunner.sql_n.sql_dbo_zzzz( "SELECT SYSTEM_ETC FROM " + CommandRunner.sql_n.m_real_dbo_zzzzzz_s() + "_ETC_TABLE" +
                                          " WHERE SYSTEM_KEY1='ZZZZZZ_PART2:" + CommandRunner.sql_string_s( CoreUtils.menu_permission_s + CoreUtils.part_s ) + "'" +
                                          " AND SYSTEM_KEY2='" + CommandRunner.sql_string_s( CoreUtils.substring_s( key_s, 4 ) ) + "'" +
                                          " AND Z_CANCEL=' '" );
          if( 0 != rc || 0 == CoreUtils.count( CommandRunner.sql_n.sql_a ) )
          { CoreUtils.err_s = "(" + key_s + ") not found ZZZZZZ_ETC_TABLE/ZZZZZZ_PART2:" + CoreUtils.menu_permission_s + CoreUtils.part_s + "/" + CoreUtils.substring_s( key_s, 4 ); return false; }
          string etc_s = (string)CoreUtils.get_n( CommandRunner.sql_n.sql_a, 0 );
          value_s = _pmx_s( "_MP", CoreUtils.real_test_s, "", CoreUtils.substring_s( etc_s, 0, 4 ), job_part_s ) + CoreUtils.substring_s( etc_s, 4, 2 ); stage_i = st_value; break; }
        // _UNION_ALL is tested before _UNION for the same prefix reason. Number 1 and the ## and
        // $$ endings resolve to nothing, and every other number to UNION ALL or UNION, so
        // numbering each select puts the joiner only between them.
        if( CoreUtils.starts_with_b( key_s, "_UNION_ALL" ) ) { if( CoreUtils.equal_b( key_s, "_UNION_ALL1", "_UNION_ALL##", "_UNION_ALL$$" ) ) value_s = ""; else value_s = "UNION ALL"; stage_i = st_value; break; }
        if( CoreUtils.starts_with_b( key_s, "_UNION" ) ) { if( CoreUtils.equal_b( key_s, "_UNION1", "_UNION##", "_UNION$$" ) ) value_s = ""; else value_s = "UNION"; stage_i = st_value; break; }
        // _FROMn returns join_a entry n - 1 after CommandRunner.edit_b, with n from 1 to the join
        // count. CoreUtils.x_s is set to that join's alias first, and the _X name reads x_s, so
        // the alias is in place while the text is edited.
        if( CoreUtils.starts_with_b( key_s, "_FROM" ) )
        { if( CoreUtils.equal_b( key_s, "_FROM##", "_FROM$$" ) ) { value_s = " "; stage_i = st_value; break; }
          i = CoreUtils.to_int( CoreUtils.substring_s( key_s, 5 ) , '-', 0, 1 );
          if( ( 5 < CoreUtils.length( key_s ) ) && ( CoreUtils.return_b ) ) { if( ( 1 > i ) || ( CoreUtils.count( join_a ) < i ) ) { CoreUtils.err_s = "over (_FROM" + i + " > _FROM_COUNT(" + CoreUtils.count( join_a ) + "))"; return false; } else
            { CoreUtils.x_s = CommandRunner.alias_s( (string)CoreUtils.get_n( join_alias_my_a, i - 1 ) ); value_s = (string)CoreUtils.get_n( join_a, i - 1 ); CommandRunner.edit_b( edit_ni, value_s ); value_s = edit_ni.s; stage_i = st_value; break; } } }
        // _WHERE1 restarts the joiner with WHERE. Each _WHEREn whose set_a entry has a non-blank
        // where_s adds ' WHERE(cond)' or ' AND  (cond)' and switches the joiner to AND; blank ones
        // add nothing, so leading blank sets leave no stray AND.
        if( CoreUtils.starts_with_b( key_s, "_WHERE" ) )
        { if( CoreUtils.equal_b( key_s, "_WHERE##", "_WHERE$$" ) ) { value_s = " "; where_and_s = "WHERE"; stage_i = st_value; break; }
          i = CoreUtils.to_int( CoreUtils.substring_s( key_s, 6 ) , '-', 0, 1 );
          if( ( 6 < CoreUtils.length( key_s ) ) && ( CoreUtils.return_b ) ) { if( ( 1 > i ) || ( CoreUtils.count( set_a ) <= i ) ) { CoreUtils.err_s = "over (_WHERE" + i + " > _SET_COUNT(" + ( CoreUtils.count( set_a ) - 1 ) + "))"; return false; }
            if( 1 == i ) where_and_s = "WHERE"; if( CoreUtils.equal_b( CoreUtils.trim_s( ((ii_data_l)CoreUtils.get_n( set_a, i ) ).where_s ), "" ) ) value_s = ""; else { value_s = " "
            + where_and_s + ( CoreUtils.equal_b( where_and_s, "AND" ) ? "  " : "" ) + "(" + CoreUtils.trim_s( ((ii_data_l)CoreUtils.get_n( set_a, i ) ).where_s ) + ")"; where_and_s = "AND"; } stage_i = st_value; break; }
        }
        // _LEFTn yields a LEFT OUTER JOIN only for a data_a entry meeting two tests.
        // CommandRunner.alias_s must leave alias4 set and the other three flags clear, and
        // dictionary_check_s must start with SECTION2, SELECT2 or LISTBOX2. Otherwise it resolves
        // to nothing. The join text uses ?_X? for the alias and passes through edit_b after x_s is
        // set.
        if( CoreUtils.starts_with_b( key_s, "_LEFT" ) )
        { if( CoreUtils.equal_b( key_s, "_LEFT##", "_LEFT$$" ) ) { value_s = " "; stage_i = st_value; break; }
          i = CoreUtils.to_int( CoreUtils.substring_s( key_s, 5 ) , '-', 0, 1 );
          if( ( 5 < CoreUtils.length( key_s ) ) && ( CoreUtils.return_b ) ) { if( ( 1 > i ) || ( CoreUtils.count( data_a ) <= i ) ) { CoreUtils.err_s = "over (_LEFT" + i + " > _DATA_COUNT(" + ( CoreUtils.count( data_a ) - 1 ) + "))"; return false; }
            CsvFieldBuffer alias1_ni = new CsvFieldBuffer(); CsvFieldBuffer alias2_ni = new CsvFieldBuffer(); CsvFieldBuffer alias3_ni = new CsvFieldBuffer(); CsvFieldBuffer alias4_ni = new CsvFieldBuffer(); CoreUtils.x_s = CommandRunner.alias_s( alias1_ni, alias2_ni, alias3_ni, alias4_ni, (ii_data_l)CoreUtils.get_n( data_a, i ) );
            if( 0 != alias3_ni.i || 0 == alias4_ni.i || 0 != alias2_ni.i || 0 != alias1_ni.i )
            {
              value_s = ""; stage_i = st_value; break;
            }
            if( ! CoreUtils.starts_with_b( ((ii_data_l)CoreUtils.get_n( data_a, i ) ).dictionary_check_s, "SECTION2" ) && ! CoreUtils.starts_with_b( ((ii_data_l)CoreUtils.get_n( data_a, i ) ).dictionary_check_s, "SELECT2" )
             && ! CoreUtils.starts_with_b( ((ii_data_l)CoreUtils.get_n( data_a, i ) ).dictionary_check_s, "LISTBOX2" ) ) { value_s = ""; stage_i = st_value; break; }
            value_s = "LEFT OUTER JOIN " + ((ii_data_l)CoreUtils.get_n( data_a, i ) ).dictionary_table_s + " ?_X?" + CoreUtils.new_line_s() + " ON  " + CommandRunner.set_alias_s( CoreUtils.trim_s( ((ii_data_l)CoreUtils.get_n( data_a, i ) ).name_s ) )
                 + "." + CoreUtils.dot_string_s( ((ii_data_l)CoreUtils.get_n( data_a, i ) ).name_s ) + "=?_X?." + ((ii_data_l)CoreUtils.get_n( data_a, i ) ).dictionary_left_s;
            CommandRunner.edit_b( edit_ni, value_s ); value_s = edit_ni.s; stage_i = st_value; break; }
        }
        // A bare _n resolves to the aliased column name of data_a entry n, with n from 1 to one
        // below the count.
        i = CoreUtils.to_int( CoreUtils.substring_s( key_s, 1 ) , '-', 0, 1 );
        if( ( 1 < CoreUtils.length( key_s ) ) && ( CoreUtils.return_b ) ) { if( ( 1 > i ) || ( CoreUtils.count( data_a ) <= i ) ) { CoreUtils.err_s = "bad (data count[" + i + "])"; return false; }
          value_s = CommandRunner.set_alias_column_name_s( ((ii_data_l)CoreUtils.get_n( data_a, i ) ).name_s ); stage_i = st_value; break; }
      }
      // Names outside the underscore families arrive here, as do underscore names that nothing
      // matched. i is copied into find_name_i before each find_name_b call and read back after it.
      i = 0;
      // One-character names skip the prefix checks and go straight to the data search as st_short.
      if( 2 > CoreUtils.length( key_s ) )
      {
        stage_i = st_short;
        break;
      }
      int  link_i = 0;
      bool found_b;
      // ^NAME is shorthand for a link entry among the fixed names. It becomes @ZZZZZZ_LINK_NAME_
      // plus the first letter of real_test_s, '_' and job_permission_s. ^NAME_PPPP puts PPPP in
      // place of job_permission_s, while an underscore at index 1 or at the end, or no underscore
      // at all, keeps job_permission_s.
      if( CoreUtils.starts_with_b( key_s, "^" ) )
      { link_i = 1; int under_i = CoreUtils.index( key_s, '_' );
        if( 2 > under_i || under_i + 1 == CoreUtils.length( key_s ) ) key_s = "@ZZZZZZ_LINK_" + CoreUtils.substring_s( key_s, 1 ) + "_" + CoreUtils.substring_s( CoreUtils.real_test_s, 0, 1 ) + '_' + job_permission_s;
        else key_s = "@ZZZZZZ_LINK_" + CoreUtils.substring_s( key_s, 1, under_i - 1 ) + "_" + CoreUtils.substring_s( CoreUtils.real_test_s, 0, 1 ) + '_' + CoreUtils.substring_s( key_s, under_i + 1 ); }
      // @ names are looked up in CoreUtils.fix_a and rejected when program_c is F. find_name_b
      // reports its result through find_name_i and find_name_data_n, which are read right after
      // the call. A link hit returns I_ + system_s + _ + its data, and any other hit moves to
      // st_found. A miss gives an empty string when CONTROL_IX[C_ERROR] is nonzero and an error
      // otherwise.
      if( CoreUtils.starts_with_b( key_s, "@" ) )
      { if( 'F' == CommandRunner.program_c ) { CoreUtils.err_s = "bad (data name file-job @..) (" + s2_si + ")"; return false; }
        find_name_i = i;
        found_b = find_name_b( CoreUtils.substring_s( key_s, 1 ), CoreUtils.fix_a );
        i = find_name_i;
        data_n = find_name_data_n;
        if( found_b ) if( 1 == link_i ) { value_s = "I_" + CoreUtils.system_s + "_" + data_n.data_s; stage_i = st_value; break; } else { stage_i = st_found; break; }
        if( 0 != CONTROL_IX[ C_ERROR ] ) { value_s = ""; stage_i = st_value; break; }
        return set_data_err_b( s2_si );
      }
      // & names are looked up in table_a. &.COL first gets table_alias_s inserted, so it is
      // searched as & + alias + .COL.
      if( CoreUtils.starts_with_b( key_s, "&" ) )
      { find_name_i = i;
        found_b = find_name_b( ( CoreUtils.starts_with_b( key_s, "&." ) ? ( "&" + table_alias_s + CoreUtils.substring_s( key_s, 1 ) ) : key_s ), table_a );
        i = find_name_i; data_n = find_name_data_n;
        if( found_b ) { stage_i = st_found; break; }
        return set_data_err_b( s2_si ); }
      // $ names read an old value through set_old_data_data_b, which leaves its result in
      // set_data_data_s and set_data_type_c. They are rejected when program_c is T.
      if( CoreUtils.starts_with_b( key_s, "$" ) )
      { if( 'T' == CommandRunner.program_c ) { CoreUtils.err_s = "bad (data name time-job $..) (" + s2_si + ")"; return false; }
        found_b = set_old_data_data_b( CoreUtils.substring_s( key_s, 1 ) ); value_s = set_data_data_s; type_c_ni.c = set_data_type_c; if( found_b ) { stage_i = st_value; break; }
        // $_SQL_COUNT, $_SQL_COLUMN and $_SQL_VALUE_n read counts and values from an entry of
        // CommandRunner.program_list_n.a. The search runs backwards from the next-to-last entry,
        // skips entries whose program_s is NOT, and stops at the first other one. If no such entry
        // exists, the counts stay 0 and the value empty.
        if( CoreUtils.equal_b( key_s, "$_SQL_COUNT", "$_SQL_COLUMN" ) || CoreUtils.starts_with_b( key_s, "$_SQL_VALUE_" ) )
        {
          if( CoreUtils.equal_b( key_s, "$_SQL_COUNT", "$_SQL_COLUMN" ) ) { value_s = "0"; stage_i = st_number; }
          else { value_s = ""; stage_i = st_value; }
          for( int j = CoreUtils.count( CommandRunner.program_list_n.a ) - 2; 0 <= j; j-- )
          {
            if( CoreUtils.equal_b( ((ii_program_l)CoreUtils.get_n( CommandRunner.program_list_n.a, j ) ).program_s, "NOT" ) ) continue;
            if( CoreUtils.starts_with_b( key_s, "$_SQL_VALUE_" ) )
            { i = CoreUtils.to_int( CoreUtils.substring_s( key_s, 12 ) , '-', 0, 1 );
              if( ( 12 < CoreUtils.length( key_s ) ) && ( CoreUtils.return_b ) ) { if( 1 > i ) return set_data_err_b( s2_si ); } else return set_data_err_b( s2_si );
              // The value index and column type work as for _SQL_VALUE_n, but on that entry's
              // sql0_a, sql_column_cnt_ix and data_a.
              if( CoreUtils.count( ((ii_program_l)CoreUtils.get_n( CommandRunner.program_list_n.a, j ) ).sql0_a ) < i ) value_s = ""; else value_s = (string)CoreUtils.get_n( ((ii_program_l)CoreUtils.get_n( CommandRunner.program_list_n.a, j ) ).sql0_a, --i );
              i = 1 + i % ((ii_program_l)CoreUtils.get_n( CommandRunner.program_list_n.a, j ) ).sql_column_cnt_ix[ 0 ]; if( CoreUtils.count( ((ii_program_l)CoreUtils.get_n( CommandRunner.program_list_n.a, j ) ).data_a ) > i ) type_c_ni.c = CoreUtils.get_c( ((ii_data_l)CoreUtils.get_n( ((ii_program_l)CoreUtils.get_n( CommandRunner.program_list_n.a, j ) ).data_a, i ) ).type1_s, 0 ); stage_i = st_value; break; }
            if( CoreUtils.equal_b( key_s, "$_SQL_COUNT" ) ) { value_s = ( (ii_program_l)CoreUtils.get_n( CommandRunner.program_list_n.a, j ) ).sql_record_cnt_ix[ 0 ].ToString(); stage_i = st_number; break; }
            if( CoreUtils.equal_b( key_s, "$_SQL_COLUMN" ) ) { value_s = ( (ii_program_l)CoreUtils.get_n( CommandRunner.program_list_n.a, j ) ).sql_column_cnt_ix[ 0 ].ToString(); stage_i = st_number; break; }
          }
          break;
        }
        return set_data_err_b( s2_si );
      }
      // # names are looked up in CoreUtils.common_a; for program_c T they are allowed only when
      // sw_cgi is set. A miss is an error only when sw_ii is 1; otherwise it resolves to an empty
      // string.
      if( CoreUtils.starts_with_b( key_s, "#" ) )
      { if( 'T' == CommandRunner.program_c && 0 == CoreUtils.sw_cgi ) { CoreUtils.err_s = "bad (data name time-job #..) (" + s2_si + ")"; return false; } find_name_i = i;
        found_b = find_name_b( key_s, CoreUtils.common_a ); i = find_name_i; data_n = find_name_data_n; if( found_b ) { stage_i = st_found; break; }
        if( 1 == sw_ii ) { CoreUtils.err_s = "not found (data name) (#" + s2_si + ")"; return false; }
        value_s = ""; stage_i = st_value; break; }
      // ! names are rejected for program_c T and while now_kind_s starts with STOP. Otherwise no
      // lookup is done and value_s is returned as it stands.
      if( CoreUtils.starts_with_b( key_s, "!" ) )
      { if( 'T' == CommandRunner.program_c ) { CoreUtils.err_s = "bad (data name time-job !..) (" + s2_si + ")"; return false; }
        if( CoreUtils.starts_with_b( now_kind_s, "STOP" ) ) { CoreUtils.err_s = "bad (data name STOP.. !..) (" + s2_si + ")"; return false; }
        stage_i = st_value; break; }
      // Names that no prefix claimed leave the loop with the stage still at 0 or st_position,
      // which sends them to the data search below.
      break;
    }
    // The plain data search tries data_a, then set_a, then work_a, and takes the first hit. A name
    // found in none of them fails through set_data_err_b.
    if( ! ( st_short < stage_i ) )
      if( set_data_data_b( key_s, data_a ) ) stage_i = st_set;
      else if( set_data_data_b( key_s, set_a ) ) stage_i = st_set;
      else if( set_data_data_b( key_s, work_a ) ) stage_i = st_set;
      else return set_data_err_b( s2_si );
    // A set_data_data_b hit is read back from the set_data_data_n, set_data_data_s and
    // set_data_type_c fields that the call filled.
    if( ! ( st_set < stage_i ) ) { data_n = set_data_data_n; value_s = set_data_data_s; type_c_ni.c = set_data_type_c; stage_i = st_result; }
    // An st_found item gives its data_s, with the first letter of its type1_s as the type, or ' '
    // when type1_s is empty.
    if( ! ( st_found < stage_i ) )
    { value_s = data_n.data_s; type_c_ni.c = 1 > CoreUtils.length( data_n.type1_s ) ? ' ' : CoreUtils.get_c( data_n.type1_s, 0 ); stage_i = st_result; }
    if( ! ( st_number < stage_i ) )
    { type_c_ni.c = '+'; }
    // data_n is cleared for built-in values and numbers. Only results taken from a stored item or
    // an operator expression keep it for the item-based attributes further down.
    if( ! ( st_value < stage_i ) ) data_n = null;
    if( ! ( st_result < stage_i ) )
    {
      // Without a slice the value is returned as is. Otherwise the start, the count and
      // unicode_sw_i go to CoreUtils.set_unicode_s, before any attribute is applied.
      s_ni.s = ( -1 == from_ni.i ) ? value_s : CoreUtils.set_unicode_s( value_s, from_ni.i, count_ni.i, unicode_sw_i );
      // Text attributes work on any result. Those yielding a number (@COUNT, @FORM_LENGTH,
      // @LENGTH, @CODE) set type '+', and most others reset the type to ' '. @SPACE only turns
      // characters below space into spaces and keeps the type. @CODE of an empty string gives 1.
      if( ! CoreUtils.equal_b( attribute_s, "" ) )
        if( CoreUtils.equal_b( attribute_s, "@COUNT" ) ) { s_ni.s = CoreUtils.to_string_s( CoreUtils.unicode_length( s_ni.s ) ); type_c_ni.c = '+'; }
        else if( CoreUtils.equal_b( attribute_s, "@FORM_LENGTH" ) ) { s_ni.s = CoreUtils.to_string_s( CoreUtils.form_length( s_ni.s ) ); type_c_ni.c = '+'; }
        else if( CoreUtils.equal_b( attribute_s, "@LENGTH" ) ) { s_ni.s = CoreUtils.to_string_s( CoreUtils.length( s_ni.s ) ); type_c_ni.c = '+'; }
        else if( CoreUtils.equal_b( attribute_s, "@LOWER" ) ) { s_ni.s = CoreUtils.lower_s( s_ni.s ); type_c_ni.c = ' '; }
        else if( CoreUtils.equal_b( attribute_s, "@UPPER" ) ) { s_ni.s = CoreUtils.upper_s( s_ni.s ); type_c_ni.c = ' '; }
        else if( CoreUtils.equal_b( attribute_s, "@ARG" ) ) { s_ni.s = CoreUtils.arg_set_s( s_ni.s ); type_c_ni.c = ' '; }
        else if( CoreUtils.equal_b( attribute_s, "@CODE" ) ) { s_ni.s = CoreUtils.equal_b( s_ni.s, "" ) ? "1" : ( "" + CoreUtils.kind_code( CoreUtils.get_c( s_ni.s, 0 ) ) ); type_c_ni.c = '+'; }
        else if( CoreUtils.equal_b( attribute_s, "@CODE39" ) ) { s_ni.s = CoreUtils.code39_s( s_ni.s ); type_c_ni.c = ' '; }
        else if( CoreUtils.equal_b( attribute_s, "@DATE_GOOD" ) ) { s_ni.s = CoreUtils.date_good_s( s_ni.s, 0 ); type_c_ni.c = ' '; }
        else if( CoreUtils.equal_b( attribute_s, "@DATETIME" ) ) { s_ni.s = CoreUtils.date_time_edit_s( s_ni.s, 2 ); type_c_ni.c = ' '; }
        else if( CoreUtils.equal_b( attribute_s, "@DATETIME_GOOD" ) ) { s_ni.s = CoreUtils.date_time_good_s( s_ni.s ); type_c_ni.c = ' '; }
        else if( CoreUtils.equal_b( attribute_s, "@DIGIT11" ) ) { s_ni.s = CoreUtils.digit11_s( s_ni.s ); type_c_ni.c = ' '; }
        else if( CoreUtils.equal_b( attribute_s, "@EDIT_ERROR" ) ) { CommandRunner.edit_b( s_ni, s_ni.s ); type_c_ni.c = ' '; }
        else if( CoreUtils.equal_b( attribute_s, "@FULL_SIZE" ) ) { s_ni.s = CoreUtils.full_size_s( s_ni.s ); type_c_ni.c = ' '; }
        else if( CoreUtils.equal_b( attribute_s, "@JAN" ) ) { s_ni.s = CoreUtils.jan_s( s_ni.s ); type_c_ni.c = ' '; }
        else if( CoreUtils.equal_b( attribute_s, "@NEXT" ) ) { s_ni.s = CoreUtils.next_s( s_ni.s ); type_c_ni.c = ' '; }
        else if( CoreUtils.equal_b( attribute_s, "@SPACE" ) ) { string value_copy_s = s_ni.s; s_ni.s = ""; for( i = 0; i < CoreUtils.length( value_copy_s ); i++ ) s_ni.s = s_ni.s + ( ' ' > CoreUtils.get_c( value_copy_s, i ) ? ' ' : CoreUtils.get_c( value_copy_s, i ) ); }
        else if( CoreUtils.equal_b( attribute_s, "@SPACE_ERASE" ) ) { s_ni.s = CoreUtils.replace_s( s_ni.s, " ", "" ); type_c_ni.c = ' '; }
        else if( CoreUtils.equal_b( attribute_s, "@TRIM" ) ) { s_ni.s = CoreUtils.trim_s( s_ni.s ); type_c_ni.c = ' '; }
        else if( CoreUtils.equal_b( attribute_s, "@URL_DECODE" ) ) { s_ni.s = CoreUtils.url_decode_s( s_ni.s, url_encode_decode_s ); type_c_ni.c = ' '; }
        else if( CoreUtils.equal_b( attribute_s, "@URL_ENCODE" ) ) { s_ni.s = CoreUtils.url_encode_s( s_ni.s, url_encode_decode_s ); type_c_ni.c = ' '; }
        else
        { if( null == data_n ) return set_data_err2_b( attribute_s );
          // The remaining attributes read fields of the stored item, so they fail through
          // set_data_err2_b when data_n was cleared. @OLD returns data_save_s with the item's own
          // type, and an unknown attribute also fails.
          if( CoreUtils.equal_b( attribute_s, "@LENGTH0" ) ) { s_ni.s = CoreUtils.to_string_s( data_n.length0 ); type_c_ni.c = '+'; }
          else if( CoreUtils.equal_b( attribute_s, "@LENGTH1" ) ) { s_ni.s = CoreUtils.to_string_s( data_n.length1 ); type_c_ni.c = '+'; }
          else if( CoreUtils.equal_b( attribute_s, "@LENGTH2" ) ) { s_ni.s = CoreUtils.to_string_s( data_n.length2 ); type_c_ni.c = '+'; }
          else if( CoreUtils.equal_b( attribute_s, "@MARK1" ) ) { s_ni.s = "" + data_n.mark1_c; type_c_ni.c = ' '; }
          else if( CoreUtils.equal_b( attribute_s, "@MARK2" ) ) { s_ni.s = "" + data_n.mark2_c; type_c_ni.c = ' '; }
          else if( CoreUtils.equal_b( attribute_s, "@MARK3" ) ) { s_ni.s = data_n.mark3_s; type_c_ni.c = ' '; }
          else if( CoreUtils.equal_b( attribute_s, "@MARK4" ) ) { s_ni.s = data_n.mark4_s; type_c_ni.c = ' '; }
          else if( CoreUtils.equal_b( attribute_s, "@OLD" ) ) { s_ni.s = data_n.data_save_s; type_c_ni.c = 1 > CoreUtils.length( data_n.type1_s ) ? ' ' : CoreUtils.get_c( data_n.type1_s, 0 ); }
          else if( CoreUtils.equal_b( attribute_s, "@SELECT" ) ) { s_ni.s = data_n.select_s; type_c_ni.c = ' '; }
          else if( CoreUtils.equal_b( attribute_s, "@TITLE" ) ) { s_ni.s = data_n.title_s; type_c_ni.c = ' '; }
          else if( CoreUtils.equal_b( attribute_s, "@TYPE1" ) ) { s_ni.s = data_n.type1_s; type_c_ni.c = ' '; }
          else if( CoreUtils.equal_b( attribute_s, "@TYPE2" ) ) { s_ni.s = "" + data_n.type2_c; type_c_ni.c = ' '; }
          else if( CoreUtils.equal_b( attribute_s, "@WHERE" ) ) { s_ni.s = data_n.where_s; type_c_ni.c = ' '; }
          else return set_data_err2_b( attribute_s ); }
    }
    // Reaching this point means the name resolved, with s_ni and type_c_ni holding the result.
    return true;
  }
}
