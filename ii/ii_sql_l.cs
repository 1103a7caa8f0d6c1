// SQL dispatcher (z_mt_n.sql_n): creates the provider ii_sql2<db_c>_l, runs statements on it under the account the caller names, and builds the table/index/object DDL.
using System;
using System.Collections;

/// <summary>
/// Dispatches to the provider chosen by db_c. Every statement goes through run_i, which picks the
/// account and remembers it for now_s.
/// </summary>
public class ii_sql_l
{
    public ArrayList sql_a = new ArrayList();       // rows of the last statement, one value per column
    public ArrayList table_a = new ArrayList();     // get_table: column name, column type, ...
    public ArrayList index_a = new ArrayList();     // get_table: index number, UNIQUE or "", column, ...
    public string[] z_value_sx = { "0" };           // set_table: [0] "1" when the table has Z_CANCEL

    private ii_z_l z_n;
    private ii_z_mt_l z_mt_n;
    private ii_db_l db_n;
    private sql sql_d;
    private transaction_v transaction_d;
    private close_v close_d;
    /// <summary>
    /// These are used by now_s until the first statement runs.
    /// </summary>
    private string last_usr_s = "DBO";
    private string last_real_test_s = "REAL";

    public ii_sql_l(ii_z_l z_ni, ii_z_mt_l z_mt_ni)
    {
        z_n = z_ni;
        z_mt_n = z_mt_ni;
        db_n = new ii_db_l(z_ni);
        // The transaction delegates always pass "" as the provider's second argument. Any other
        // letter leaves the delegates null: run_i then fails with "bad (db soft)" and sql_close_v
        // does nothing.
        switch (z_ni.db_c)
        {
            case 'M': { ii_sql2m_l p = new ii_sql2m_l(z_ni, z_mt_ni); sql_d = p.ExecuteQuery; transaction_d = c => p.transaction(c, ""); close_d = p.close_v; break; }
            case 'O': { ii_sql2o_l p = new ii_sql2o_l(z_ni, z_mt_ni); sql_d = p.ExecuteSql; transaction_d = c => p.transaction(c, ""); close_d = p.close_v; break; }
            case 'P': { ii_sql2p_l p = new ii_sql2p_l(z_ni, z_mt_ni); sql_d = p.ExecuteSql; transaction_d = c => p.transaction(c, ""); close_d = p.close_v; break; }
            case 'L': { ii_sql2l_l p = new ii_sql2l_l(z_ni, z_mt_ni); sql_d = p.ExecuteQuery; transaction_d = c => p.transaction(c, ""); close_d = p.close_v; break; }
            case 'I': { ii_sql2i_l p = new ii_sql2i_l(z_ni, z_mt_ni); sql_d = p.ExecuteSql; transaction_d = c => p.transaction(c, ""); close_d = p.close_v; break; }
            case 'H': { ii_sql2h_l p = new ii_sql2h_l(z_ni, z_mt_ni); sql_d = p.ExecuteSql; transaction_d = c => p.transaction(c, ""); close_d = p.close_v; break; }
            case 'F': { ii_sql2f_l p = new ii_sql2f_l(z_ni, z_mt_ni); sql_d = p.ExecuteCommand; transaction_d = c => p.transaction(c, ""); close_d = p.close_v; break; }
            case 'D': { ii_sql2d_l p = new ii_sql2d_l(z_ni, z_mt_ni); sql_d = p.ExecuteCommand; transaction_d = c => p.transaction(c, ""); close_d = p.close_v; break; }
            case 'X': { ii_sql2x_l p = new ii_sql2x_l(z_ni, z_mt_ni); sql_d = p.ExecuteSql; transaction_d = c => p.transaction(c, ""); close_d = p.close_v; break; }
        }
    }

    //---- accounts ------------------------------------------------------------------------------
    // The database account of REAL or TEST: I<sep><system><sep><R|T>, the name _DB_HEADER shows (lower case on P).
    public string account_s(string real_test_si)
    {
        // With user_sep_s "_", system ABC and REAL this gives "I_ABC_R", or "i_abc_r" on P.
        string s = "I" + db_n.user_sep_s + z_n.system_s + db_n.user_sep_s + (real_test_si == "REAL" ? "R" : "T");
        return z_n.db_c == 'P' ? s.ToLower() : s;
    }

    // Runs one statement through the provider: LOGIN uses the program's _LOGIN_ID/_LOGIN_PASSWORD, every other
    // account (DBO, OUT, the input/output one) the REAL or TEST account with the engine's password for it.
    private int run_i(ArrayList a, string command_si, string usr_si, string real_test_si, string sql_si,
                      string file_si, string add_si, string encode_si, string login_si)
    {
        string user_s, passwd_s;
        if (sql_d == null)
        {
            z_n.err_s = "bad (db soft) (" + z_n.db_c + ")";
            z_n.db_error_s = "" + z_n.db_c + "?";
            z_n.db_i_error_s = "ERROR";
            return z_n.SW_ERROR;
        }
        if (usr_si == "LOGIN")
        {
            // With no program, LOGIN connects with an empty id and password.
            user_s = z_mt_n.program_n == null ? "" : z_mt_n.program_n.login_id_s;
            passwd_s = z_mt_n.program_n == null ? "" : z_mt_n.program_n.login_password_s;
        }
        else
        {
            // Anything but "REAL" counts as TEST.
            real_test_si = real_test_si == "REAL" ? "REAL" : "TEST";
            user_s = account_s(real_test_si);
            passwd_s = z_mt_n.password_s(real_test_si);
        }
        // Stored before the call, so they change even when the statement fails.
        last_usr_s = usr_si;
        last_real_test_s = real_test_si;
        return sql_d(a, command_si, user_s, passwd_s, sql_si, file_si, add_si, encode_si, login_si);
    }

    public int sql_usr(string sql_si, string usr_si)
    {
        return run_i(sql_a, "SQL", usr_si, z_n.real_test_s, sql_si, "", "", "", "");
    }

    public int sql_usr(ArrayList a, string sql_si, string usr_si)
    {
        return run_i(a, "SQL", usr_si, z_n.real_test_s, sql_si, "", "", "", "");
    }

    // As the owner of the REAL data, where the system tables (m_real_dbo_zzzzzz_s) are.
    public int sql_dbo_zzzz(string sql_si)
    {
        return run_i(sql_a, "SQL", "DBO", "REAL", sql_si, "", "", "", "");
    }

    public int sql_dbo_zzzz(ArrayList a, string sql_si)
    {
        return run_i(a, "SQL", "DBO", "REAL", sql_si, "", "", "", "");
    }

    // As the owner of the current REAL/TEST data: keeps the session's connection and transaction.
    public int sql_dbo_zzzz_real_test(string sql_si)
    {
        return run_i(sql_a, "SQL", "DBO", z_n.real_test_s, sql_si, "", "", "", "");
    }

    // SQL= of a form program: sel_si is the account (CONTROL=SQL_DBO/SQL_OUT/SQL_LOGIN), SQL_TEST reads the TEST data.
    public int sql_sel(ArrayList a, string sel_si, string sel_test_si, string sql_si)
    {
        return run_i(a, "SQL", sel_si, sel_test_si == "TEST" ? "TEST" : z_n.real_test_s, sql_si, "", "", "", "");
    }

    // The provider call itself: command SQL or FILE.. (rows written to file_si through csv_out_s).
    public int sql(ArrayList a, string command_si, string real_test_si, string usr_si, string login_si,
                   string sql_si, string file_si, string add_si, string encode_si)
    {
        // The parameter order differs from run_i: usr and real_test are swapped, and login comes
        // last.
        return run_i(a, command_si, usr_si, real_test_si, sql_si, file_si, add_si, encode_si, login_si);
    }

    // sw_ii 0 closes the connection (the next statement connects again), otherwise only the transaction ends.
    public void sql_close_v(int commit_ii, int sw_ii)
    {
        if (close_d == null) return;
        if (sw_ii == 0) close_d(commit_ii);
        else transaction_d(commit_ii);
    }

    public string sql_time_s()
    {
        return now_s(db_n.now17_s, "yyyyMMddHHmmssfff");
    }

    public string sql_date_s()
    {
        return now_s(db_n.now8_s, "yyyyMMdd");
    }

    // The server's clock through the last used account, leaving sql_a, the counts and the error texts of the last statement as they were.
    private string now_s(string expr_si, string format_si)
    {
        ArrayList a = new ArrayList();
        // run_i overwrites these counts and texts, so they are saved here and put back after the
        // clock query.
        var record_cnt = z_n.db_record_cnt; var column_cnt = z_n.db_column_cnt; var affected_cnt = z_n.db_affected_cnt;
        var cancel = z_n.db_cancel; string s = z_n.sql_s, old_s = z_n.sql_old_s, err3_s = z_n.err3_s;
        string err_s = z_n.err_s, db_error_s = z_n.db_error_s, db_i_error_s = z_n.db_i_error_s;
        int rc = run_i(a, "SQL", last_usr_s, last_real_test_s, "SELECT " + expr_si + from_dual_s(), "", "", "", "");
        z_n.db_record_cnt = record_cnt; z_n.db_column_cnt = column_cnt; z_n.db_affected_cnt = affected_cnt;
        z_n.db_cancel = cancel; z_n.sql_s = s; z_n.sql_old_s = old_s; z_n.err3_s = err3_s;
        z_n.err_s = err_s; z_n.db_error_s = db_error_s; z_n.db_i_error_s = db_i_error_s;
        // The first value of the first row is used. On failure or an empty result the local clock
        // is used, in the same format: "yyyyMMdd" gives 8 digits.
        if (rc == 0 && a.Count > 0) return (string)a[0];
        return DateTime.Now.ToString(format_si);
    }

    private string from_dual_s()
    {
        // The '*' becomes the system plus R or T: system ABC on REAL gives "ABCR".
        return db_n.from_dual_s.Replace("*", z_n.system_s + (z_n.real_test_s == "REAL" ? "R" : "T"));
    }

    // Prefix of the system tables: the REAL schema, permission ZZZZ, part ZZ; + "_ETC_TABLE" gives ..ZZZZZZ_ETC_TABLE.
    public string m_real_dbo_zzzzzz_s()
    {
        return db_n.db_s("__MP", "REAL", "I", "ZZZZ", "ZZ", z_n.db_c, z_n) + "ZZ";
    }

    //---- table definitions ---------------------------------------------------------------------
    private string q_s(string si)
    {
        // Quotes are doubled. On L backslashes are doubled too, so a backslash in a name stays
        // literal.
        si = si.Replace("'", "''");
        return "'" + (z_n.db_c == 'L' ? si.Replace("\\", "\\\\") : si) + "'";
    }

    // schema (or "" when the name has none) and bare name, as the catalog stores them
    private void split_v(string table_si, out string schema_s, out string name_s)
    {
        // Split at the last dot: "A.B.C" gives schema "A.B" and name "C".
        int i = table_si.LastIndexOf('.');
        schema_s = i < 0 ? "" : table_si.Substring(0, i);
        name_s = i < 0 ? table_si : table_si.Substring(i + 1);
        // A name without a schema gets the current REAL/TEST account, except on D, whose catalog
        // query uses no schema.
        if (schema_s == "" && z_n.db_c != 'D') schema_s = account_s(z_n.real_test_s);
        // The case must match how each catalog stores names: lower on P, as given on L, upper
        // elsewhere.
        if (z_n.db_c == 'P') { schema_s = schema_s.ToLower(); name_s = name_s.ToLower(); }
        else if (z_n.db_c != 'L') { schema_s = schema_s.ToUpper(); name_s = name_s.ToUpper(); }
    }

    // Reads the columns of a table into table_a (name, type as in CREATE TABLE) and, with sw_ii != 0, its
    // indexes into index_a (number, UNIQUE or "", column). Indexes are named <table>_<number>.
    public int get_table(string table_si, int sw_ii, string usr_si)
    {
        string schema_s, name_s, col_sql_s, idx_sql_s = "";
        int rc, i;
        ArrayList a = new ArrayList();
        // Cleared first, so after a failure both lists are empty.
        z_n.clear_v(table_a);
        z_n.clear_v(index_a);
        split_v(table_si.Trim(), out schema_s, out name_s);
        switch (z_n.db_c)
        {
            case 'P':
                // Every column query returns 5 values per row (name, type, length, precision,
                // scale), as the loop below reads them.
                col_sql_s = "SELECT UPPER(column_name),data_type,COALESCE(character_maximum_length,0),COALESCE(numeric_precision,0),COALESCE(numeric_scale,0)"
                          + " FROM information_schema.columns WHERE table_schema=" + q_s(schema_s) + " AND table_name=" + q_s(name_s) + " ORDER BY ordinal_position";
                idx_sql_s = "SELECT UPPER(c.relname),CASE WHEN x.indisunique THEN 'UNIQUE' ELSE '' END,UPPER(a.attname)"
                          + " FROM pg_index x JOIN pg_class t ON t.oid=x.indrelid JOIN pg_namespace n ON n.oid=t.relnamespace"
                          + " JOIN pg_class c ON c.oid=x.indexrelid JOIN generate_subscripts(x.indkey,1) k(i) ON TRUE"
                          + " JOIN pg_attribute a ON a.attrelid=t.oid AND a.attnum=x.indkey[k.i]"
                          + " WHERE n.nspname=" + q_s(schema_s) + " AND t.relname=" + q_s(name_s) + " ORDER BY 1,k.i";
                break;
            case 'L':
                col_sql_s = "SELECT UPPER(COLUMN_NAME),UPPER(COLUMN_TYPE),0,0,0 FROM information_schema.COLUMNS"
                          + " WHERE TABLE_SCHEMA=" + q_s(schema_s) + " AND TABLE_NAME=" + q_s(name_s) + " ORDER BY ORDINAL_POSITION";
                idx_sql_s = "SELECT UPPER(INDEX_NAME),CASE NON_UNIQUE WHEN 0 THEN 'UNIQUE' ELSE '' END,UPPER(COLUMN_NAME) FROM information_schema.STATISTICS"
                          + " WHERE TABLE_SCHEMA=" + q_s(schema_s) + " AND TABLE_NAME=" + q_s(name_s) + " ORDER BY 1,SEQ_IN_INDEX";
                break;
            // O, I, D and the default engines have no index query, so index_a stays empty even
            // with sw_ii != 0.
            case 'O':
                col_sql_s = "SELECT COLUMN_NAME,DATA_TYPE,DATA_LENGTH,NVL(DATA_PRECISION,0),NVL(DATA_SCALE,0) FROM ALL_TAB_COLUMNS"
                          + " WHERE OWNER=" + q_s(schema_s) + " AND TABLE_NAME=" + q_s(name_s) + " ORDER BY COLUMN_ID";
                break;
            case 'I':
                col_sql_s = "SELECT COLNAME,TYPENAME,LENGTH,LENGTH,SCALE FROM SYSCAT.COLUMNS"
                          + " WHERE TABSCHEMA=" + q_s(schema_s) + " AND TABNAME=" + q_s(name_s) + " ORDER BY COLNO";
                break;
            case 'D':
                col_sql_s = "SELECT TRIM(R.RDB$FIELD_NAME),CASE F.RDB$FIELD_TYPE WHEN 14 THEN 'CHARACTER' WHEN 37 THEN 'CHARACTER VARYING' WHEN 35 THEN 'TIMESTAMP'"
                          + " WHEN 12 THEN 'DATE' WHEN 27 THEN 'DOUBLE PRECISION' WHEN 8 THEN 'INTEGER' ELSE 'NUMERIC' END,"
                          + "COALESCE(F.RDB$CHARACTER_LENGTH,0),COALESCE(F.RDB$FIELD_PRECISION,0),0-COALESCE(F.RDB$FIELD_SCALE,0)"
                          + " FROM RDB$RELATION_FIELDS R JOIN RDB$FIELDS F ON F.RDB$FIELD_NAME=R.RDB$FIELD_SOURCE"
                          + " WHERE R.RDB$RELATION_NAME=" + q_s(name_s) + " ORDER BY R.RDB$FIELD_POSITION";
                break;
            default:
                col_sql_s = "SELECT COLUMN_NAME,DATA_TYPE,COALESCE(CHARACTER_MAXIMUM_LENGTH,0),COALESCE(NUMERIC_PRECISION,0),COALESCE(NUMERIC_SCALE,0)"
                          + " FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_SCHEMA=" + q_s(schema_s) + " AND TABLE_NAME=" + q_s(name_s) + " ORDER BY ORDINAL_POSITION";
                break;
        }
        if (0 != (rc = run_i(a, "SQL", usr_si, z_n.real_test_s, col_sql_s, "", "", "", ""))) return rc;
        // A trailing incomplete row is skipped.
        for (i = 0; i + 4 < a.Count; i += 5)
        {
            z_n.add_v(table_a, ((string)a[i]).Trim());
            z_n.add_v(table_a, type_s((string)a[i + 1], (string)a[i + 2], (string)a[i + 3], (string)a[i + 4]));
        }
        // No columns is reported as a missing table, NOT_EXIST.
        if (table_a.Count == 0)
        {
            z_n.err_s = "not found (table) (" + table_si + ")";
            z_n.db_error_s = "" + z_n.db_c + "?";
            z_n.db_i_error_s = "NOT_EXIST";
            return z_n.SW_ERROR;
        }
        if (sw_ii == 0 || idx_sql_s == "") return 0;
        if (0 != (rc = run_i(a, "SQL", usr_si, z_n.real_test_s, idx_sql_s, "", "", "", ""))) return rc;
        for (i = 0; i + 2 < a.Count; i += 3)
        {
            // Only a one-digit suffix counts: "ITEM_3" gives "3", while "ITEM_12" and indexes with
            // other names are skipped.
            string index_s = (string)a[i];
            // <table>_<n> is index n; the primary key stands for index 0
            if (index_s.Length > 2 && index_s[index_s.Length - 2] == '_' && char.IsDigit(index_s[index_s.Length - 1]))
                index_s = index_s.Substring(index_s.Length - 1);
            else if (index_s == "PRIMARY" || index_s.EndsWith("_PKEY"))
                index_s = "0";
            else
                continue;
            z_n.add_v(index_a, index_s);
            z_n.add_v(index_a, (string)a[i + 1]);
            z_n.add_v(index_a, (string)a[i + 2]);
        }
        return 0;
    }

    // A catalog type back to the text CREATE TABLE takes.
    private string type_s(string type_si, string length_si, string precision_si, string scale_si)
    {
        // On L the catalog type (COLUMN_TYPE) is already the full text with its lengths.
        string t = type_si.Trim().ToUpper();
        if (z_n.db_c == 'L') return t;
        switch (t)
        {
            case "CHARACTER": case "CHAR": case "BPCHAR": return "CHAR(" + length_si + ")";
            case "NCHAR": case "NATIONAL CHARACTER": return db_n.sql_nchar_s + "(" + length_si + ")";
            case "CHARACTER VARYING": case "VARCHAR": case "VARCHAR2": return db_n.sql_varchar_s + "(" + length_si + ")";
            case "NVARCHAR": case "NVARCHAR2": case "NATIONAL CHARACTER VARYING": return db_n.sql_nvarchar_s + "(" + length_si + ")";
            case "NUMERIC": case "DECIMAL": case "NUMBER":
                // NUMERIC with precision 9 and scale 2 gives NUMERIC(9,2). Precision "0" leaves
                // the type bare.
                return precision_si == "0" ? t : t + "(" + precision_si + "," + scale_si + ")";
            case "TIMESTAMP WITHOUT TIME ZONE": return "TIMESTAMP";
            case "TIMESTAMP WITH TIME ZONE": return "TIMESTAMPTZ";
            default: return t;
        }
    }

    // Items "&alias.COLUMN" (sw_ii 1 with no alias: "&C&COLUMN" holding "COLUMN type" for CURSOR) for each column.
    public int set_table(ArrayList list_a, string alias_si, string table_si, string usr_si, int sw_ii)
    {
        int rc = get_table(table_si, 1, usr_si);
        // Reset even on failure, so a stale "1" never survives.
        z_value_sx = new string[] { "0" };
        if (rc != 0) return rc;
        for (int i = 0; i + 1 < table_a.Count; i += 2)
        {
            string col_s = (string)table_a[i], type_s = (string)table_a[i + 1];
            // Alias "A" and column "NO" give "A.NO". With sw_ii 1 and no alias they give "&C&NO".
            ii_data_l data_n = new ii_data_l((sw_ii == 1 && alias_si == "" ? "&C&" : alias_si + ".") + col_s, z_n);
            if (sw_ii == 1) data_n.data_s = col_s + " " + type_s;
            set_type_v(data_n, type_s);
            z_n.add_v(list_a, data_n);
            if (col_s == "Z_CANCEL") z_value_sx[0] = "1";
        }
        return 0;
    }

    // type1_s of a data item from the column type: ' ' char, '!' national char, '-' number, 'F' float, 'E' date-time, 'D' date
    private void set_type_v(ii_data_l data_ni, string type_si)
    {
        string t = type_si.ToUpper();
        int p = t.IndexOf('('), len1 = 0, len2 = 0;
        if (p >= 0)
        {
            // "DECIMAL(9,2)" gives len1 9 and len2 2. A part that is not a number leaves 0.
            string[] n_sx = t.Substring(p + 1).TrimEnd(')').Split(',');
            int.TryParse(n_sx[0].Trim(), out len1);
            if (n_sx.Length > 1) int.TryParse(n_sx[1].Trim(), out len2);
            t = t.Substring(0, p);
        }
        // The order matters: national types come before plain CHAR, and DATETIME is caught by the
        // date-time test before the DATE test. INT types get fixed digit counts of 18, 5 or 9.
        if (t.StartsWith("N") && t.Contains("CHAR") || t.StartsWith("GRAPHIC") || t.StartsWith("VARGRAPHIC")) data_ni.type1_s = "!";
        else if (t.Contains("CHAR") || t.Contains("TEXT")) data_ni.type1_s = " ";
        else if (t.StartsWith("FLOAT") || t.StartsWith("DOUBLE") || t.StartsWith("REAL") || t.StartsWith("BINARY_DOUBLE")) data_ni.type1_s = "F";
        else if (t.StartsWith("TIMESTAMP") || t.StartsWith("DATETIME")) data_ni.type1_s = "E";
        else if (t.StartsWith("DATE")) data_ni.type1_s = "D";
        else if (t.Contains("INT")) { data_ni.type1_s = "-"; len1 = t.StartsWith("BIGINT") ? 18 : t.StartsWith("SMALLINT") ? 5 : 9; len2 = 0; }
        else data_ni.type1_s = "-";
        data_ni.length1 = len1;
        data_ni.length2 = len2;
    }

    // Loads the columns of the tables a DICTIONARY= line names; a name without a schema is a master table of the job's permission.
    public int set_dictionary(ArrayList list_a, string names_si, string usr_si, string permission_si)
    {
        foreach (string n in names_si.Split(','))
        {
            string name_s = n.Trim();
            if (name_s == "") continue;
            // A dotted name is used as it stands. The alias is the part after the last dot:
            // "S.ITEM" gives "&ITEM". Stops at the first failing table, and list_a keeps the items
            // already added.
            string table_s = name_s.IndexOf('.') >= 0 ? name_s
                           : db_n.db_s("__MP", z_n.real_test_s, usr_si, permission_si, "", z_n.db_c, z_n) + name_s;
            int rc = set_table(list_a, "&" + name_s.Substring(name_s.LastIndexOf('.') + 1), table_s, usr_si, 0);
            if (rc != 0) return rc;
        }
        return 0;
    }

    public bool define_table_b(string table_si, string usr_si)
    {
        return 0 == get_table(table_si, 1, usr_si);
    }

    //---- DDL -------------------------------------------------------------------------------------
    // COPY_TABLE: a new table with the columns and indexes get_table(old, 1, ..) left in table_a and index_a.
    public int create_table(string table_si, string columns_si, string usr_si)
    {
        // Relies on get_table having just filled table_a and index_a.
        string body_s = "";
        for (int i = 0; i + 1 < table_a.Count; i += 2)
            body_s += (body_s == "" ? "" : ",") + table_a[i] + " " + table_a[i + 1];
        int rc = run_i(sql_a, "SQL", usr_si, z_n.real_test_s, "CREATE TABLE " + table_si + "(" + body_s + ")" + db_n.sql_char_set_s, "", "", "", "");
        // Indexes 0-9 are created in order. index_a holds one row per column, so the columns are
        // gathered in catalog order, and UNIQUE comes from the last row of that index. The first
        // failure stops the rest.
        for (int idx = 0; rc == 0 && idx <= 9; idx++)
        {
            string cols_s = "", unique_s = "";
            for (int i = 0; i + 2 < index_a.Count; i += 3)
                if ((string)index_a[i] == "" + idx)
                {
                    cols_s += (cols_s == "" ? "" : ",") + index_a[i + 2];
                    unique_s = (string)index_a[i + 1];
                }
            if (cols_s != "") rc = create_index(table_si, "" + idx, cols_s, unique_s, usr_si, 0);
        }
        return rc;
    }

    // CREATE_TABLE{table,column definitions}{more definitions}: the Z_ columns are added except for CREATE_TABLE0.
    public int create_table(string table_si, string columns_si, string definition_si, string option_si, string usr_si, string cmd_si)
    {
        string body_s = columns_si.Trim();
        if (definition_si.Trim() != "") body_s += (body_s == "" ? "" : ",") + definition_si.Trim();
        // The Z_ columns are added unless the command name ends in "0".
        if (!cmd_si.EndsWith("0")) body_s += "," + z_mt_n.z_create_s();
        return run_i(sql_a, "SQL", usr_si, z_n.real_test_s,
                     "CREATE TABLE " + table_si + "(" + body_s + ")" + db_n.sql_char_set_s + (option_si == "" ? "" : " " + option_si), "", "", "", "");
    }

    // CURSOR: the variable declarations (prefix + "COLUMN type") of a stored block, added to declare_ni.s; names_ni.s gets the names.
    // Text columns start as ' ' and numbers as 0, so the first key comparison sees a change.
    public int create_table(ii_zz_l declare_ni, ii_zz_l prefix_ni, string[] definition_sx, string option_si, string usr_si,
                            ii_zz_l names_ni, int sw_ii, string x_si)
    {
        string keyword_s = db_n.o_declare_s.TrimStart(';');
        string declare_s = declare_ni.s ?? "", names_s = "", def_s = "";
        for (int i = 0; i < definition_sx.Length; i++)
        {
            // the list was split at every ',', also inside "DECIMAL(9,2)": the pieces go back together
            def_s += (def_s == "" ? "" : ",") + definition_sx[i];
            // More '(' than ')' means the piece ended inside parentheses, so the next piece is
            // joined back with its comma: "X DECIMAL(9" and "2)" give "X DECIMAL(9,2)". The last
            // piece is always taken.
            if (def_s.Split('(').Length > def_s.Split(')').Length && i + 1 < definition_sx.Length) continue;
            def_s = def_s.Trim();
            if (def_s == "") continue;
            string t = def_s.ToUpper();
            // CHAR/TEXT is tested first, so a character type never gets the date-time rule. Dates
            // and times get no default.
            string default_s = t.Contains("CHAR") || t.Contains("TEXT") ? db_n.o_default_s + "' '"
                             : t.Contains("DATE") || t.Contains("TIME") ? "" : db_n.o_default_s + "0";
            declare_s += keyword_s + prefix_ni.s + def_s + default_s + ";";
            int sp = def_s.IndexOfAny(new char[] { ' ', '\t' });
            // The variable name is the definition up to its first blank or tab.
            names_s += (names_s == "" ? "" : ",") + prefix_ni.s + (sp < 0 ? def_s : def_s.Substring(0, sp));
            def_s = "";
        }
        declare_ni.s = declare_s;
        names_ni.s = names_s;
        return 0;
    }

    private string index_name_s(string table_si, string idx_si)
    {
        // "S.ITEM" and "3" give "ITEM_3", the form get_table reads back as index 3.
        return table_si.Substring(table_si.LastIndexOf('.') + 1) + "_" + idx_si;
    }

    // Index idx_si (0-9) over the comma list cols_si from its field skip_ii on.
    public int create_index(string table_si, string idx_si, string cols_si, string unique_si, string usr_si, int skip_ii)
    {
        string[] col_sx = cols_si.Split(',');
        string list_s = "";
        int idx;
        // The first skip_ii fields of the list are not columns.
        for (int i = skip_ii; i < col_sx.Length; i++)
            if (col_sx[i].Trim() != "") list_s += (list_s == "" ? "" : ",") + col_sx[i].Trim();
        // An empty number means index 0. Only 0-9 are accepted, so get_table can read the single
        // digit back. An empty column list is rejected.
        if (!int.TryParse(idx_si.Trim() == "" ? "0" : idx_si.Trim(), out idx) || idx < 0 || idx > 9 || list_s == "")
        {
            z_n.err_s = "bad (index) (" + table_si + "," + idx_si + ")";
            return z_n.SW_ERROR;
        }
        return run_i(sql_a, "SQL", usr_si, z_n.real_test_s,
                     "CREATE " + (unique_si.Trim().ToUpper() == "UNIQUE" ? "UNIQUE " : "") + "INDEX " + index_name_s(table_si, "" + idx)
                     + " ON " + table_si + "(" + list_s + ")", "", "", "", "");
    }

    // Every index 0-9 of the table; none found gives NOT_EXIST.
    public int drop_index(string table_si, int sw_ii, string usr_si)
    {
        int rc = get_table(table_si, 1, usr_si), cnt = 0;
        if (rc != 0) return rc;
        ArrayList done_a = new ArrayList();
        for (int i = 0; rc == 0 && i + 2 < index_a.Count; i += 3)
        {
            // index_a has a row per column, so each index number is dropped once. The first
            // failure stops the loop.
            if (done_a.Contains(index_a[i])) continue;
            done_a.Add(index_a[i]);
            rc = drop_index(table_si, int.Parse((string)index_a[i]), sw_ii, usr_si);
            cnt++;
        }
        if (rc == 0 && cnt == 0)
        {
            z_n.err_s = "not found (index) (" + table_si + ")";
            z_n.db_i_error_s = "NOT_EXIST";
            return z_n.SW_ERROR;
        }
        return rc;
    }

    public int drop_index(string table_si, int idx_ii, int sw_ii, string usr_si)
    {
        string name_s = index_name_s(table_si, "" + idx_ii);
        // The schema keeps its dot: "S.ITEM" gives "S.".
        string schema_s = table_si.LastIndexOf('.') < 0 ? "" : table_si.Substring(0, table_si.LastIndexOf('.') + 1);
        // L and M need ON table. D takes the bare name. The other engines qualify the name with
        // the schema.
        string sql_s = z_n.db_c == 'L' || z_n.db_c == 'M' ? "DROP INDEX " + name_s + " ON " + table_si
                     : z_n.db_c == 'D' ? "DROP INDEX " + name_s : "DROP INDEX " + schema_s + name_s;
        return run_i(sql_a, "SQL", usr_si, z_n.real_test_s, sql_s, "", "", "", "");
    }

    private string object_kind_s(string kind_si)
    {
        switch (kind_si)
        {
            case "FUNC": return "FUNCTION";
            case "PROC": return "PROCEDURE";
            case "TRIG": return "TRIGGER";
            default: return kind_si;
        }
    }

    // CREATE VIEW/FUNCTION/PROCEDURE/TRIGGER name text (a view's SELECT gets its AS).
    public int create_object(string name_si, string kind_si, string text_si, string option_si, string usr_si)
    {
        string kind_s = object_kind_s(kind_si);
        string text_s = text_si.Trim();
        // "SELECT * FROM T" becomes "CREATE VIEW V AS SELECT * FROM T". Any other text must
        // already carry its AS.
        if (kind_s == "VIEW" && (text_s.ToUpper().StartsWith("SELECT") || text_s.ToUpper().StartsWith("WITH"))) text_s = "AS " + text_s;
        return run_i(sql_a, "SQL", usr_si, z_n.real_test_s, "CREATE " + kind_s + " " + name_si + " " + text_s, "", "", "", "");
    }

    public int drop_object(string name_si, string kind_si, string usr_si)
    {
        return run_i(sql_a, "SQL", usr_si, z_n.real_test_s, "DROP " + object_kind_s(kind_si) + " " + name_si, "", "", "", "");
    }

    //---- rights and logins ---------------------------------------------------------------------
    private string rights_s(string kind_si, string obj_si)
    {
        switch (kind_si)
        {
            case "SELECT": return "SELECT ON " + obj_si;
            case "FUNC": case "FUNCTION": return "EXECUTE ON FUNCTION " + obj_si;
            case "PROC": case "PROCEDURE": return "EXECUTE ON PROCEDURE " + obj_si;
            // TABLE, VIEW and any other kind get the four data rights.
            default: return "SELECT,INSERT,UPDATE,DELETE ON " + obj_si;
        }
    }

    // A grantee as the database writes it (MySQL/MariaDB users carry a host: both entries .ci/run creates).
    private ArrayList grantee_a(string name_si, bool role_b)
    {
        ArrayList a = new ArrayList();
        // On L an account gives two grantees, '<name>'@'localhost' and '<name>'@'%'. A role is one
        // quoted name with no host, and PUBLIC or other engines use the name as it stands.
        if (name_si == "PUBLIC" || z_n.db_c != 'L' || role_b) a.Add(name_si == "PUBLIC" || z_n.db_c != 'L' ? name_si : "'" + name_si + "'");
        else { a.Add("'" + name_si + "'@'localhost'"); a.Add("'" + name_si + "'@'%'"); }
        return a;
    }

    private int grant_i(string head_si, ArrayList grantee_ai, string to_si, string usr_si)
    {
        int rc = 0;
        foreach (string g in grantee_ai)
            if (rc == 0) rc = run_i(sql_a, "SQL", usr_si, z_n.real_test_s, head_si + to_si + g, "", "", "", "");
        return rc;
    }

    // GRANT{object,PUBLIC|LINK|"",TABLE|VIEW|SELECT|FUNC|PROC}: "" grants to the REAL and TEST accounts, LINK to the link account.
    public int grant_all(string obj_si, string kind_si, string public_link_si, string usr_si, int sw_ii)
    {
        ArrayList a = new ArrayList();
        if (public_link_si == "PUBLIC") a = grantee_a("PUBLIC", false);
        else if (public_link_si == "LINK") a = grantee_a(link_account_s(), false);
        else { a.AddRange(grantee_a(account_s("REAL"), false)); a.AddRange(grantee_a(account_s("TEST"), false)); }
        return grant_i("GRANT " + rights_s(kind_si, obj_si), a, " TO ", usr_si);
    }

    // GRANT_/REVOKE_PERMISSION{object,permission,[L|LNK],kind}: to/from the role <account>_<permission>[_L].
    public int grant_permission(string cmd_si, string obj_si, string kind_si, string permission_si, string lnk_si, string usr_si)
    {
        string role_s = account_s(z_n.real_test_s) + db_n.user_sep_s + permission_si + (lnk_si == "" ? "" : db_n.user_sep_s + "L");
        if (z_n.db_c == 'P') role_s = role_s.ToLower();
        // A command not starting with GRANT revokes.
        bool grant_b = cmd_si.StartsWith("GRANT");
        return grant_i((grant_b ? "GRANT " : "REVOKE ") + rights_s(kind_si, obj_si), grantee_a(role_s, true), grant_b ? " TO " : " FROM ", usr_si);
    }

    private string link_account_s()
    {
        string s = "I" + db_n.user_sep_s + z_n.system_s + db_n.user_sep_s + "L";
        return z_n.db_c == 'P' ? s.ToLower() : s;
    }

    // ZZ_ADDLOGIN{LINK|TEST|REAL}{login}{default}: the password is the engine's one for that kind, put into the
    // statement by the provider (password_s(login)) and never into the trace.
    public int zz_addlogin(string kind_si, string id_si, string default_si, string usr_si)
    {
        string head_s, tail_s = "'";
        switch (z_n.db_c)
        {
            case 'L': head_s = "CREATE USER '" + id_si + "'@'%' IDENTIFIED BY '"; break;
            case 'M': head_s = "CREATE LOGIN " + id_si + " WITH PASSWORD='"; if (default_si != "") tail_s += ",DEFAULT_DATABASE=" + default_si; break;
            case 'O': head_s = "CREATE USER " + id_si + " IDENTIFIED BY \""; tail_s = "\"" + (default_si == "" ? "" : " DEFAULT TABLESPACE " + default_si); break;
            case 'P': head_s = "CREATE ROLE " + id_si + " LOGIN PASSWORD '"; break;
            default: head_s = "CREATE USER " + id_si + " PASSWORD '"; break;
        }
        // The statement goes in as head and tail (add_si), and the provider puts the kind's
        // password between them.
        int rc = run_i(sql_a, "SQL", usr_si, z_n.real_test_s, head_s, "", tail_s, "", kind_si);
        // On L the same login is created a second time for localhost, matching the two grantees
        // above.
        if (rc == 0 && z_n.db_c == 'L')
            rc = run_i(sql_a, "SQL", usr_si, z_n.real_test_s, "CREATE USER '" + id_si + "'@'localhost' IDENTIFIED BY '", "", "'", "", kind_si);
        // default_si sets the search path only on P. On L and the default engines it is not used.
        if (rc == 0 && z_n.db_c == 'P' && default_si != "")
            rc = run_i(sql_a, "SQL", usr_si, z_n.real_test_s, "ALTER ROLE " + id_si + " SET search_path TO " + default_si, "", "", "", "");
        return rc;
    }

    //---- reading helpers --------------------------------------------------------------------------
    // LINK_SET / COPY_TABLE: prefix_si table [WHERE list_si] (mode "I": the list is a condition).
    public string link_set_b(string prefix_si, string table_si, string mode_si, string list_si)
    {
        return prefix_si + " " + table_si + (mode_si == "I" && list_si.Trim() != "" ? " WHERE " + list_si.Trim() : "");
    }

    // CONTROL=1_TABLE: the chosen record must still be live (Z_CANCEL=' ') in the table; non-zero skips it.
    public int table_1(string keys_si, string table_si)
    {
        string where_s = "";
        foreach (string k in keys_si.Split(','))
        {
            string key_s = k.Trim();
            // Keys the program does not know are skipped. With none left there is no WHERE, and
            // the first row of the table decides.
            if (key_s == "" || !z_mt_n.program_n.find_name_b(key_s)) continue;
            ii_data_l data_n = z_mt_n.program_n.find_name_data_n;
            // Number types go in unquoted, with blank meaning 0. Every other type goes through
            // sql_char_s.
            string value_s = data_n.type1_s == "+" || data_n.type1_s == "-" || data_n.type1_s == "F"
                           ? (data_n.data_s.Trim() == "" ? "0" : data_n.data_s.Trim()) : z_mt_n.sql_char_s(data_n.data_s);
            where_s += (where_s == "" ? " WHERE " : " AND ") + key_s + "=" + value_s;
        }
        int rc = sql_usr("SELECT Z_CANCEL FROM " + table_si + where_s, z_n.inp_out_s);
        if (rc != 0)
        {
            // A failing SELECT aborts the program. A missing or cancelled record only returns 1.
            z_mt_n.sw_err = z_n.SW_ABORT;
            return rc;
        }
        // No row, or a Z_CANCEL that is not blank, means the record is not live.
        if (sql_a.Count == 0 || ((string)sql_a[0]).Trim() != "")
        {
            z_n.err_s = "not found (" + table_si + ")";
            return 1;
        }
        return 0;
    }
}
