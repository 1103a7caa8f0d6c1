// SQL dialect fragments of the current database (z_mt_n.db_n): one set per db_c, read by the script names _NOW8, _C, _O_IF ... and by the SQL the engine builds.
using System.Collections;

public class ii_db_l
{
    // ---- text, dates and numbers ---------------------------------------------------------
    public string c_s, cl_s, cr_s;                          // concatenation: cl_s + a + c_s + b + cr_s
    public string substr_s, from_s, for_s;                  // substr_s(x from_s a for_s b)
    public string now0_s, now8_s, now17_s, now_date_s;      // now as timestamp, yyyyMMdd, yyyyMMddHHmmssfff, date
    public string date1_s, date2_s, date3_s, date4_s;       // yyyyMMdd text -> date: date1 x [date2 x] [date3 x] date4
    public string day1_s, day2_s, day3_s;                   // date plus days
    public string week1_s, week2_s;                         // day of the week, 0 = Sunday
    public string div1_s, div2_s, mod1_s, mod2_s, mod3_s;   // integer division and remainder
    public string find1_s, find2_s, find3_s;                // position of one text in another
    public string ceil_s, rand_s, repeat_s;
    public string cast_oracle1_s, cast_oracle2_s;
    public string cube1_s, cube2_s, rollup1_s, rollup2_s;
    public string lock1_s, lock2_s;                         // SELECT .. FROM t lock1 WHERE .. lock2
    public string from_dual_s;                              // FROM clause of a one-row SELECT ('*' = system + R/T)
    public string n_s, d_s, e_s, ec_s;                      // N'' prefix, name quote, LIKE escape char and clause
    public string sql_char_set_s, sql_date_time_s, sql_length_s, sql_nchar_s, sql_null_s, sql_nvarchar_s, sql_varchar_s;
    public string set1_s, set2_s;                           // statements around a batch (null: none)
    public string found_s;                                  // db_error_s of "object already exists"
    public string admin_s;                                  // the administrator login of the database
    public string user_sep_s;                               // separator in I<sep>SYSTEM<sep>R
    public int utf8_get, utf8_set;                          // 1: the database keeps text as UTF-8
    public string CHECK_TYPE_S;                             // char,nchar,decimal,datetime,float type names
    // ---- stored code: functions, procedures, cursors ----------------------------------------
    public string func_begin_s, func_end_s, func_returns_s;
    public string object_as_s, object_begin_s, object_main_s, object_end_s;
    public string proc_s, proc_l_s, proc_r_s;
    public string o_data_s, o_data_sql_s, o_declare_s, o_default_s, o_end_if_s, o_end_s, o_end_sw_s, o_equal_s;
    public string o_fd_s, o_fs_s, o_wd_s, o_ws_s, o_from_s, o_if_s, o_in1_s, o_in2_s, o_new_s, o_old_s, o_set_s, o_then_s;
    public string c_begin1_s, c_begin2_s, c_begin3_s, c_begin9_s, c_cursor_s, c_start_s, c_fetch_s, c_loop_s;
    public string c_stop_s, c_end0_s, c_end1_s, c_end2_s, c_end3_s;
    public string cursor_begin1_s, cursor_begin2_s, cursor_begin3_s, cursor_begin9_s, cursor_cursor_s, cursor_start_s;
    public string cursor_fetch_s, cursor_loop_s, cursor_stop_s, cursor_end0_s, cursor_end1_s, cursor_end2_s, cursor_end3_s;
    // ---- _NAME(..) functions: name, left part, right part, argument count, Oracle cast --------
    public ArrayList k_a = new ArrayList(), s1_a = new ArrayList(), s2_a = new ArrayList();
    public ArrayList cnt_a = new ArrayList(), oracle_a = new ArrayList();

    private char db_c;

    public ii_db_l(ii_z_l z_ni)
    {
        // Order matters. The standard forms come first, the database then overrides only what
        // differs, and func_v runs last because LENGTH reads sql_length_s. An unknown db_c keeps
        // the standard forms.
        db_c = z_ni.db_c;
        ansi_v();
        switch (db_c)
        {
            case 'P': postgres_v(); break;
            case 'L': case 'X': mysql_v(); break;     // X: the ODBC data source of .ci/run is MariaDB
            case 'M': sqlserver_v(); break;
            case 'O': oracle_v(); break;
            case 'I': db2_v(); break;
            case 'D': firebird_v(); break;
            case 'H': hirdb_v(); break;
            case 'F': symfoware_v(); break;
        }
        func_v();
    }

    // Prefix of an object name: <schema>.<permission> for master names (s_si[2]=='M'), <schema>.W<I|O>_<permission> for
    // work names ('W'). P and X after the letter add the permission, X also the part. The schema is the one
    // _DB_HEADER names: I<sep><system><sep><R|T> (lower case on P; none on D, which has one file per system).
    public string db_s(string s_si, string real_test_si, string inp_out_si, string permission_si, string part_si, char db_ci, ii_z_l z_ni)
    {
        string schema_s;
        // A name shorter than three characters counts as a master name, and one without a fourth
        // character adds no permission.
        char kind_c = s_si.Length > 2 ? s_si[2] : 'M';
        char add_c = s_si.Length > 3 ? s_si[3] : ' ';
        // Any value other than "REAL" gives the test schema T.
        string rt_s = real_test_si == "REAL" ? "R" : "T";
        // P adds permission_si, X adds permission_si then part_si, and anything else adds nothing.
        string perm_s = (add_c == 'P' || add_c == 'X') ? permission_si + (add_c == 'X' ? part_si : "") : "";
        if (db_ci == 'D')
            schema_s = rt_s + "_";
        else
        {
            schema_s = "I" + (db_ci != 'I' ? user_sep_s : "_") + z_ni.system_s + (db_ci != 'I' ? user_sep_s : "_") + rt_s;
            // Only the schema is lower-cased; the permission and part keep their case.
            if (db_ci == 'P') schema_s = schema_s.ToLower();
            schema_s += ".";
        }
        if (kind_c == 'W')
            return schema_s + "W" + (inp_out_si == "OUT" || inp_out_si == "O" ? "O" : "I") + "_" + perm_s;
        return schema_s + perm_s;
    }

    // The SQL standard forms; each database below changes what differs.
    private void ansi_v()
    {
        c_s = "||"; cl_s = "("; cr_s = ")";
        substr_s = "SUBSTRING"; from_s = " FROM "; for_s = " FOR ";
        now0_s = "CURRENT_TIMESTAMP"; now_date_s = "CURRENT_DATE";
        now8_s = "SUBSTRING(REPLACE(CAST(CURRENT_DATE AS VARCHAR(30)),'-','') FROM 1 FOR 8)";
        // Removing '-', ' ', ':' and '.' and keeping 17 characters leaves yyyyMMddHHmmss plus
        // three fraction digits.
        now17_s = "SUBSTRING(REPLACE(REPLACE(REPLACE(REPLACE(CAST(CURRENT_TIMESTAMP AS VARCHAR(40)),'-',''),' ',''),':',''),'.','') FROM 1 FOR 17)";
        // With column x, the four parts read CAST(SUBSTRING(x FROM 1 FOR 4)||'-'||SUBSTRING(x FROM
        // 5 FOR 2)||'-'||SUBSTRING(x FROM 7 FOR 2) AS DATE), turning yyyyMMdd into yyyy-MM-dd.
        date1_s = "CAST(SUBSTRING("; date2_s = " FROM 1 FOR 4)||'-'||SUBSTRING("; date3_s = " FROM 5 FOR 2)||'-'||SUBSTRING("; date4_s = " FROM 7 FOR 2) AS DATE)";
        day1_s = "("; day2_s = "+"; day3_s = ")";
        week1_s = "(EXTRACT(DOW FROM "; week2_s = "))";
        div1_s = "TRUNC("; div2_s = ")";
        mod1_s = "MOD("; mod2_s = ","; mod3_s = ")";
        find1_s = "POSITION("; find2_s = " IN "; find3_s = ")";
        ceil_s = "CEILING"; rand_s = "RAND()"; repeat_s = "REPEAT";
        cast_oracle1_s = ""; cast_oracle2_s = "";
        cube1_s = "CUBE"; cube2_s = ""; rollup1_s = "ROLLUP"; rollup2_s = "";
        lock1_s = ""; lock2_s = " FOR UPDATE";
        from_dual_s = "";
        // e_s and the character in ec_s must stay the same, or LIKE patterns escape with one
        // character and declare another.
        n_s = ""; d_s = "\""; e_s = "!"; ec_s = " ESCAPE '!'";
        sql_char_set_s = ""; sql_date_time_s = "TIMESTAMP"; sql_length_s = "CHAR_LENGTH";
        sql_nchar_s = "NCHAR"; sql_null_s = "NULL"; sql_nvarchar_s = "NVARCHAR"; sql_varchar_s = "VARCHAR";
        set1_s = null; set2_s = null;
        // found_s starts with the database letter, as in "P42P07" or "M2714", so an error text
        // carries that letter. "?" stands where no code is set.
        found_s = "" + db_c + "?";
        admin_s = ""; user_sep_s = "_"; utf8_get = 0; utf8_set = 0;
        CHECK_TYPE_S = "CHAR,NCHAR,DECIMAL,TIMESTAMP,FLOAT";
        func_returns_s = " RETURNS "; func_begin_s = " BEGIN"; func_end_s = " END";
        object_as_s = " AS"; object_begin_s = " BEGIN"; object_main_s = ""; object_end_s = " END";
        proc_s = "CALL "; proc_l_s = "("; proc_r_s = ")";
        o_data_s = ""; o_data_sql_s = ""; o_declare_s = ";DECLARE "; o_default_s = " DEFAULT ";
        o_end_if_s = "END IF;"; o_end_s = "END;"; o_end_sw_s = "O_END_SW"; o_equal_s = "=";
        o_fd_s = "F_"; o_fs_s = "F_"; o_wd_s = "W_"; o_ws_s = "W_";
        o_from_s = "="; o_if_s = "IF"; o_in1_s = "IN "; o_in2_s = ""; o_new_s = "NEW."; o_old_s = "OLD."; o_set_s = "SET "; o_then_s = " THEN";
        // The cursor fragments stay empty unless a database sets them; D and F set none.
        c_begin1_s = c_begin2_s = c_begin3_s = c_begin9_s = c_cursor_s = c_start_s = c_fetch_s = c_loop_s = "";
        c_stop_s = c_end0_s = c_end1_s = c_end2_s = c_end3_s = "";
        cursor_begin1_s = cursor_begin2_s = cursor_begin3_s = cursor_begin9_s = cursor_cursor_s = cursor_start_s = "";
        cursor_fetch_s = cursor_loop_s = cursor_stop_s = cursor_end0_s = cursor_end1_s = cursor_end2_s = cursor_end3_s = "";
    }

    private void postgres_v()
    {
        now0_s = "LOCALTIMESTAMP"; now_date_s = "CURRENT_DATE";
        now8_s = "TO_CHAR(LOCALTIMESTAMP,'YYYYMMDD')";
        now17_s = "TO_CHAR(LOCALTIMESTAMP,'YYYYMMDDHH24MISSMS')";
        date1_s = "TO_DATE("; date2_s = ""; date3_s = ""; date4_s = ",'YYYYMMDD')";
        // The day count is cast to INTEGER because date + integer is the form that adds days on P.
        day1_s = "("; day2_s = "+CAST("; day3_s = " AS INTEGER))";
        div1_s = "TRUNC("; div2_s = ")";
        ceil_s = "CEIL"; rand_s = "RANDOM()";
        sql_length_s = "CHAR_LENGTH"; sql_nchar_s = "CHAR"; sql_nvarchar_s = "VARCHAR"; sql_date_time_s = "TIMESTAMP";
        CHECK_TYPE_S = "CHAR,CHAR,NUMERIC,TIMESTAMP,DOUBLE PRECISION";
        found_s = "P42P07"; admin_s = "postgres"; utf8_get = 1; utf8_set = 1;
        func_begin_s = " LANGUAGE plpgsql AS $$ BEGIN"; func_end_s = " END $$";
        object_as_s = " LANGUAGE plpgsql AS $$"; object_begin_s = " DECLARE"; object_main_s = " BEGIN"; object_end_s = " END $$";
        o_declare_s = ";"; o_from_s = ":="; o_set_s = "";
        // CURSOR: an anonymous DO block; NOT FOUND after FETCH ends the loop at the bottom
        c_begin1_s = "DO $$"; c_cursor_s = " O_CURSOR CURSOR FOR "; c_start_s = ";";
        c_fetch_s = " OPEN O_CURSOR; LOOP FETCH O_CURSOR INTO "; c_loop_s = " IF NOT FOUND THEN O_END_SW:=1; END IF;";
        c_stop_s = " EXIT WHEN O_END_SW<>0; END LOOP;"; c_end0_s = " CLOSE O_CURSOR;";
        // SQL_CURSOR: the same block with the script's own declarations, INTO list and body
        cursor_begin1_s = "DO $$"; cursor_cursor_s = "; O_CURSOR CURSOR FOR"; cursor_start_s = ";";
        // Unlike CURSOR, SQL_CURSOR leaves the loop right after the FETCH and needs no O_END_SW.
        cursor_fetch_s = " OPEN O_CURSOR; LOOP FETCH O_CURSOR INTO"; cursor_loop_s = "; EXIT WHEN NOT FOUND;";
        cursor_stop_s = " END LOOP;"; cursor_end0_s = " CLOSE O_CURSOR;";
    }

    private void mysql_v()
    {
        // With cl_s + a + c_s + b + cr_s, this gives CONCAT(a,b) instead of (a||b).
        c_s = ","; cl_s = "CONCAT("; cr_s = ")";
        now0_s = "NOW()"; now_date_s = "CURDATE()";
        now8_s = "DATE_FORMAT(NOW(),'%Y%m%d')";
        // %f gives six fraction digits, so the cut to 17 characters keeps milliseconds only.
        now17_s = "SUBSTRING(DATE_FORMAT(NOW(3),'%Y%m%d%H%i%s%f') FROM 1 FOR 17)";
        date1_s = "STR_TO_DATE("; date2_s = ""; date3_s = ""; date4_s = ",'%Y%m%d')";
        day1_s = "DATE_ADD("; day2_s = ",INTERVAL "; day3_s = " DAY)";
        // DAYOFWEEK counts Sunday as 1; the -1 gives 0 = Sunday.
        week1_s = "(DAYOFWEEK("; week2_s = ")-1)";
        div1_s = "TRUNCATE("; div2_s = ",0)";
        find1_s = "INSTR("; find2_s = ","; find3_s = ")";
        ceil_s = "CEIL"; rand_s = "RAND()";
        // With cube1_s empty, a CUBE request here also produces WITH ROLLUP.
        cube1_s = ""; cube2_s = "WITH ROLLUP"; rollup1_s = ""; rollup2_s = "WITH ROLLUP";
        d_s = "`";
        sql_char_set_s = " CHARACTER SET utf8mb4"; sql_date_time_s = "DATETIME";
        sql_nchar_s = "CHAR"; sql_nvarchar_s = "VARCHAR";
        CHECK_TYPE_S = "CHAR,CHAR,DECIMAL,DATETIME,DOUBLE";
        // The letter in front gives "L1050" or "X1050", so one set serves both letters.
        found_s = db_c + "1050"; admin_s = "root"; utf8_get = 1; utf8_set = 1;
        object_as_s = ""; object_begin_s = " BEGIN"; object_main_s = ""; object_end_s = " END";
        // CURSOR and SQL_CURSOR: a work procedure <work>__ that is created, called and dropped in one batch
        c_begin1_s = "DROP PROCEDURE IF EXISTS "; c_begin2_s = "__;CREATE PROCEDURE "; c_begin3_s = "__()";
        c_cursor_s = "DECLARE O_CURSOR CURSOR FOR "; c_start_s = ";DECLARE CONTINUE HANDLER FOR NOT FOUND SET O_END_SW=1;";
        c_fetch_s = " OPEN O_CURSOR; O_LOOP: LOOP FETCH O_CURSOR INTO ";
        c_stop_s = " IF O_END_SW<>0 THEN LEAVE O_LOOP; END IF; END LOOP;"; c_end0_s = " CLOSE O_CURSOR;";
        // This gives ";CALL w__();DROP PROCEDURE w__".
        c_end1_s = ";CALL "; c_end2_s = "__();DROP PROCEDURE "; c_end3_s = "__";
        cursor_begin1_s = c_begin1_s; cursor_begin2_s = c_begin2_s; cursor_begin3_s = c_begin3_s;
        // Only the SQL_CURSOR form declares O_END_SW in these fragments.
        cursor_begin9_s = " DECLARE"; cursor_cursor_s = ";DECLARE O_END_SW INT DEFAULT 0;DECLARE O_CURSOR CURSOR FOR";
        cursor_start_s = c_start_s; cursor_fetch_s = " OPEN O_CURSOR; O_LOOP: LOOP FETCH O_CURSOR INTO";
        cursor_loop_s = "; IF O_END_SW<>0 THEN LEAVE O_LOOP; END IF;"; cursor_stop_s = " END LOOP;"; cursor_end0_s = c_end0_s;
        cursor_end1_s = c_end1_s; cursor_end2_s = c_end2_s; cursor_end3_s = c_end3_s;
    }

    private void sqlserver_v()
    {
        // SUBSTRING(x,a,b): from_s and for_s become commas.
        c_s = "+"; substr_s = "SUBSTRING"; from_s = ","; for_s = ",";
        now0_s = "GETDATE()"; now_date_s = "CONVERT(DATE,GETDATE())";
        now8_s = "CONVERT(CHAR(8),GETDATE(),112)";
        now17_s = "REPLACE(REPLACE(REPLACE(REPLACE(CONVERT(CHAR(23),GETDATE(),121),'-',''),' ',''),':',''),'.','')";
        date1_s = "CONVERT(DATETIME,"; date2_s = ""; date3_s = ""; date4_s = ",112)";
        day1_s = "DATEADD(DAY,"; day2_s = ","; day3_s = ")";      // the code passes the days first on M
        week1_s = "(DATEPART(WEEKDAY,"; week2_s = ")-1)";
        // ROUND with a non-zero third argument truncates toward zero, which gives the integer
        // quotient.
        div1_s = "ROUND("; div2_s = ",0,1)";
        // The parentheses keep operator precedence intact for compound operands: ((a)%(b)).
        mod1_s = "(("; mod2_s = ")%("; mod3_s = "))";
        find1_s = "CHARINDEX("; find2_s = ","; find3_s = ")";      // the code passes the searched text first on M
        repeat_s = "REPLICATE";
        // The lock is a table hint after the table name, with no trailing FOR UPDATE.
        lock1_s = " WITH (UPDLOCK)"; lock2_s = "";
        n_s = "N"; sql_length_s = "LEN"; sql_date_time_s = "DATETIME";
        // Row-count messages are switched off around a batch and then restored.
        set1_s = "SET NOCOUNT ON;"; set2_s = "SET NOCOUNT OFF;";
        CHECK_TYPE_S = "CHAR,NCHAR,DECIMAL,DATETIME,FLOAT";
        found_s = "M2714"; admin_s = "sa";
        func_begin_s = " AS BEGIN";
        proc_s = "EXEC "; proc_l_s = " "; proc_r_s = "";
        // T-SQL IF has neither END IF nor THEN, so those parts are empty.
        o_declare_s = ";DECLARE "; o_default_s = "="; o_end_if_s = ""; o_end_s = "END"; o_end_sw_s = "@O_END_SW";
        o_fd_s = "@F_"; o_fs_s = "@F_"; o_wd_s = "@W_"; o_ws_s = "@W_";
        o_then_s = ""; o_in1_s = "@"; o_new_s = "INSERTED."; o_old_s = "DELETED.";
        c_cursor_s = "DECLARE O_CURSOR CURSOR LOCAL FOR "; c_start_s = ";";
        // A non-zero @@FETCH_STATUS means no row was fetched.
        c_fetch_s = " OPEN O_CURSOR; WHILE 1=1 BEGIN FETCH NEXT FROM O_CURSOR INTO "; c_loop_s = " IF @@FETCH_STATUS<>0 SET @O_END_SW=1;";
        c_stop_s = " IF @O_END_SW<>0 BREAK; END"; c_end0_s = " CLOSE O_CURSOR; DEALLOCATE O_CURSOR;";
        cursor_begin9_s = " DECLARE"; cursor_cursor_s = ";DECLARE O_CURSOR CURSOR LOCAL FOR"; cursor_start_s = ";";
        cursor_fetch_s = " OPEN O_CURSOR; WHILE 1=1 BEGIN FETCH NEXT FROM O_CURSOR INTO"; cursor_loop_s = "; IF @@FETCH_STATUS<>0 BREAK;";
        cursor_stop_s = " END"; cursor_end0_s = " CLOSE O_CURSOR; DEALLOCATE O_CURSOR;";
    }

    private void oracle_v()
    {
        substr_s = "SUBSTR"; from_s = ","; for_s = ",";
        now0_s = "SYSDATE"; now_date_s = "TRUNC(SYSDATE)";
        now8_s = "TO_CHAR(SYSDATE,'YYYYMMDD')"; now17_s = "TO_CHAR(SYSTIMESTAMP,'YYYYMMDDHH24MISSFF3')";
        date1_s = "TO_DATE("; date2_s = ""; date3_s = ""; date4_s = ",'YYYYMMDD')";
        week1_s = "(TO_NUMBER(TO_CHAR("; week2_s = ",'D'))-1)";
        find1_s = "INSTR("; find2_s = ","; find3_s = ")";
        ceil_s = "CEIL"; rand_s = "DBMS_RANDOM.VALUE"; repeat_s = "RPAD";
        // These wrap the arguments of functions whose add_v flag is 1: ATAN2, POWER and SQRT.
        cast_oracle1_s = "CAST("; cast_oracle2_s = " AS BINARY_DOUBLE)";
        // A one-row SELECT needs a FROM clause here.
        from_dual_s = " FROM DUAL";
        n_s = "N"; sql_length_s = "LENGTH"; sql_date_time_s = "DATE"; sql_nvarchar_s = "NVARCHAR2"; sql_varchar_s = "VARCHAR2";
        CHECK_TYPE_S = "CHAR,NCHAR,NUMBER,DATE,BINARY_DOUBLE";
        found_s = "O955"; admin_s = "system";
        func_returns_s = " RETURN "; func_begin_s = " AS BEGIN"; func_end_s = " END;";
        object_as_s = " AS"; object_begin_s = ""; object_main_s = " BEGIN"; object_end_s = " END;";
        o_declare_s = ";"; o_default_s = " := "; o_from_s = ":="; o_set_s = "";
        o_fd_s = "F."; o_fs_s = "F."; o_in1_s = ""; o_in2_s = " IN"; o_new_s = ":NEW."; o_old_s = ":OLD.";
        c_begin1_s = "DECLARE"; c_cursor_s = " CURSOR O_CURSOR IS "; c_start_s = "";
        c_fetch_s = " OPEN O_CURSOR; LOOP FETCH O_CURSOR INTO "; c_loop_s = " IF O_CURSOR%NOTFOUND THEN O_END_SW:=1; END IF;";
        c_stop_s = " EXIT WHEN O_END_SW<>0; END LOOP;"; c_end0_s = " CLOSE O_CURSOR;";
        cursor_begin1_s = "DECLARE"; cursor_cursor_s = "; CURSOR O_CURSOR IS"; cursor_start_s = ";";
        cursor_fetch_s = " OPEN O_CURSOR; LOOP FETCH O_CURSOR INTO"; cursor_loop_s = "; EXIT WHEN O_CURSOR%NOTFOUND;";
        cursor_stop_s = " END LOOP;"; cursor_end0_s = " CLOSE O_CURSOR;";
    }

    private void db2_v()
    {
        substr_s = "SUBSTR"; from_s = ","; for_s = ",";
        now8_s = "VARCHAR_FORMAT(CURRENT TIMESTAMP,'YYYYMMDD')"; now17_s = "VARCHAR_FORMAT(CURRENT TIMESTAMP,'YYYYMMDDHH24MISSFF3')";
        now0_s = "CURRENT TIMESTAMP"; now_date_s = "CURRENT DATE";
        date1_s = "DATE(SUBSTR("; date2_s = ",1,4)||'-'||SUBSTR("; date3_s = ",5,2)||'-'||SUBSTR("; date4_s = ",7,2))";
        // This gives (d + n DAYS), a labelled duration.
        day1_s = "("; day2_s = "+"; day3_s = " DAYS)";
        week1_s = "(DAYOFWEEK("; week2_s = ")-1)";
        find1_s = "INSTR("; find2_s = ","; find3_s = ")";
        ceil_s = "CEIL"; from_dual_s = " FROM SYSIBM.SYSDUMMY1";
        sql_length_s = "LENGTH"; sql_nchar_s = "GRAPHIC"; sql_nvarchar_s = "VARGRAPHIC";
        CHECK_TYPE_S = "CHAR,GRAPHIC,DECIMAL,TIMESTAMP,DOUBLE";
        found_s = "I-601"; admin_s = "db2admin";
        o_declare_s = ";DECLARE "; o_set_s = "SET "; o_from_s = "=";
        c_begin1_s = "BEGIN"; c_cursor_s = "DECLARE O_CURSOR CURSOR FOR "; c_start_s = ";DECLARE CONTINUE HANDLER FOR NOT FOUND SET O_END_SW=1;";
        c_fetch_s = " OPEN O_CURSOR; O_LOOP: LOOP FETCH O_CURSOR INTO "; c_stop_s = " IF O_END_SW<>0 THEN LEAVE O_LOOP; END IF; END LOOP;";
        c_end0_s = " CLOSE O_CURSOR;";
        object_begin_s = ""; object_end_s = " END";
    }

    private void firebird_v()
    {
        now0_s = "LOCALTIMESTAMP";
        from_dual_s = " FROM RDB$DATABASE";
        // This gives DATEADD(n DAY TO d).
        day1_s = "DATEADD("; day2_s = " DAY TO "; day3_s = ")";    // the code passes the days first on D
        week1_s = "EXTRACT(WEEKDAY FROM "; week2_s = ")";
        div1_s = "TRUNC("; find1_s = "POSITION(";
        rand_s = "RAND()"; ceil_s = "CEIL"; cube1_s = ""; rollup1_s = "";
        sql_length_s = "CHAR_LENGTH"; sql_nchar_s = "NCHAR"; sql_nvarchar_s = "VARCHAR";
        found_s = "D-?"; admin_s = "SYSDBA"; utf8_get = 1; utf8_set = 1;
        object_as_s = " AS"; object_begin_s = ""; object_main_s = " BEGIN"; object_end_s = " END";
        o_declare_s = ";DECLARE VARIABLE "; o_from_s = "="; o_set_s = "";
        // The two name forms differ only on D, where the second carries a leading colon.
        o_fd_s = "F_"; o_fs_s = ":F_"; o_wd_s = "W_"; o_ws_s = ":W_";
    }

    private void hirdb_v()
    {
        substr_s = "SUBSTR"; from_s = ","; for_s = ",";
        now0_s = "CURRENT_TIMESTAMP"; now8_s = "VARCHAR_FORMAT(CURRENT_TIMESTAMP,'YYYYMMDD')";
        now17_s = "VARCHAR_FORMAT(CURRENT_TIMESTAMP(3),'YYYYMMDDHH24MISSFF3')";
        date1_s = "DATE(SUBSTR("; date2_s = ",1,4)||'-'||SUBSTR("; date3_s = ",5,2)||'-'||SUBSTR("; date4_s = ",7,2))";
        find1_s = "INSTR("; find2_s = ","; find3_s = ")";
        // The '*' is replaced as from_dual_s describes, so each system and R/T gets its own
        // correlation name.
        from_dual_s = " FROM (VALUES(0)) AS DUAL_*(X)";
        sql_length_s = "LENGTH"; sql_nchar_s = "NCHAR"; sql_nvarchar_s = "NVARCHAR";
        found_s = "H-601";
        // CURSOR and SQL_CURSOR run as a work procedure <work>__, created here and called and dropped by the code
        o_declare_s = ";DECLARE "; o_set_s = "SET "; o_from_s = "=";
        c_begin1_s = "CREATE PROCEDURE "; c_begin3_s = "__() "; object_begin_s = " BEGIN"; object_end_s = " END";
        c_cursor_s = "DECLARE O_CURSOR CURSOR FOR "; c_start_s = ";DECLARE CONTINUE HANDLER FOR NOT FOUND SET O_END_SW=1;";
        c_fetch_s = " OPEN O_CURSOR; O_LOOP: LOOP FETCH O_CURSOR INTO "; c_stop_s = " IF O_END_SW<>0 THEN LEAVE O_LOOP; END IF; END LOOP;";
        c_end0_s = " CLOSE O_CURSOR;";
        cursor_begin1_s = "CREATE PROCEDURE "; cursor_begin3_s = "__() "; cursor_begin9_s = " DECLARE";
        cursor_cursor_s = ";DECLARE O_END_SW INT DEFAULT 0;DECLARE O_CURSOR CURSOR FOR"; cursor_start_s = c_start_s;
        cursor_fetch_s = " OPEN O_CURSOR; O_LOOP: LOOP FETCH O_CURSOR INTO"; cursor_loop_s = "; IF O_END_SW<>0 THEN LEAVE O_LOOP; END IF;";
        cursor_stop_s = " END LOOP;"; cursor_end0_s = " CLOSE O_CURSOR;";
    }

    private void symfoware_v()
    {
        now0_s = "CURRENT_TIMESTAMP";
        from_dual_s = " FROM (VALUES(0)) AS DUAL_*(X)";
        find1_s = "INSTR("; find2_s = ","; find3_s = ")";
        sql_length_s = "CHAR_LENGTH"; sql_nchar_s = "NCHAR"; sql_nvarchar_s = "NCHAR VARYING";
        found_s = "F-3003";
        o_declare_s = ";DECLARE "; o_set_s = "SET "; o_from_s = "=";
    }

    // The _NAME(..) functions the script may call: same name everywhere unless a database names it otherwise.
    private void func_v()
    {
        add_v("ABS", "", "", 1, 0);
        // On M, ATAN2(a,b) is written ATN2(a,b). The last argument 1 marks it for the O cast.
        add_v("ATAN2", db_c == 'M' ? "ATN2(" : "", db_c == 'M' ? ")" : "", 2, 1);
        add_v("CEILING", db_c == 'O' || db_c == 'P' ? "CEIL(" : "", db_c == 'O' || db_c == 'P' ? ")" : "", 1, 0);
        add_v("COALESCE", "", "", 2, 0);
        add_v("FLOOR", "", "", 1, 0);
        // This reads sql_length_s as set by the dialect, so func_v must run after it.
        add_v("LENGTH", sql_length_s + "(", ")", 1, 0);
        add_v("LOWER", "", "", 1, 0);
        add_v("LTRIM", "", "", 1, 0);
        add_v("POWER", "", "", 2, 1);
        add_v("REPLACE", "", "", 3, 0);
        add_v("ROUND", "", "", 2, 0);
        add_v("RTRIM", "", "", 1, 0);
        add_v("SIGN", "", "", 1, 0);
        add_v("SQRT", "", "", 1, 1);
        // On M, TRIM(x) becomes LTRIM(RTRIM(x)).
        add_v("TRIM", db_c == 'M' ? "LTRIM(RTRIM(" : "", db_c == 'M' ? "))" : "", 1, 0);
        add_v("UPPER", "", "", 1, 0);
    }

    private void add_v(string k_si, string s1_si, string s2_si, int cnt_ii, int oracle_ii)
    {
        // The five lists are kept in step: index i of each describes function i.
        k_a.Add(k_si); s1_a.Add(s1_si); s2_a.Add(s2_si); cnt_a.Add(cnt_ii); oracle_a.Add(oracle_ii);
    }
}
