/*
 * Interprets brace-delimited argument lists read through edit_word_b. It uses them to do
 * arithmetic on named data items, move CSV records between files and named items, collect output
 * rows, and build SQL that merges one table into another or inserts a row. Target items are
 * selected with w_set_name_b and written with w_set_data through the shared w_data_n. edit_c
 * carries the character that ended the last word and drives each loop to its closing '}'. Most
 * methods return 0 on success, 5 when a conversion, I/O or storage step fails and 9 on a list or
 * lookup failure. ichart_iprint_v exports query results to numbered temporary text files and then
 * runs an external program on them.
 */
using System;
using System.Collections;

public partial class ii_section_l{
	//<section>
	private int compute(int compute_cut_ii){
		// Evaluates assignments of the form target=left op right, e.g. {A=B*C,D=E+F}; without '='
		// the target's current value is the left operand. Each result is stored in the selected
		// target, and an empty name after ',' keeps the previous target. For targets typed "+" or
		// "-", compute_cut_ii 0 rounds and 1 truncates to the target's length2 decimal places;
		// other values leave the result as computed.
		CsvFieldBuffer data_zo_n	=new CsvFieldBuffer();
		CsvFieldBuffer w_compute_data_zo_n	=new CsvFieldBuffer();
		CsvFieldBuffer w_s		=new CsvFieldBuffer();
		char ope_c2;
		decimal wk_dec1_d=context.decimal_d(0);
		decimal wk_dec2_d=context.decimal_d(0);
		double wk_double_do	=0;
		double wk_double1_do	=0;
		char type_1_c=' ';
		// The target name is read up to the first operator or '=', and w_set_name_b makes it the
		// current w_data_n.
		if(!(edit_word_b(data_zo_n,"+-*=/%"))) return 9;
		if(!(w_set_name_b(data_zo_n.s))) return 9;
		while(true){
		int keta_suu;
		// Signed decimal targets keep their scale in length2. Any other type sets compute_cut_ii
		// to -1, and because that parameter is changed in place, later targets in the same call
		// are then neither rounded nor truncated.
		if(context.equal_b(w_data_n.type1_s,"+","-")){
			type_1_c=context.get_c(w_data_n.type1_s,0);
			keta_suu=w_data_n.length2;
		}else{
			keta_suu=0;
			compute_cut_ii=-1;
			if(context.equal_b(w_data_n.type1_s,"F")){
				type_1_c=context.get_c(w_data_n.type1_s,0);
			}else{
				type_1_c='+';
			}
		}
		// With '=' the left operand is another data item resolved by get_data_b; otherwise the
		// target's own data is the left operand, so the target accumulates.
		if('='==edit_c){
			if(!(edit_word_b(data_zo_n,"+*-/%"))) return 9;
			if(!(get_data_b(data_zo_n,w_s,data_zo_n.s))) return 9;
		}else{
			data_zo_n.s=w_data_n.data_s;
			if(!(edit_left_b("="))) return 9;
		}
		// The operator is captured here because reading the right operand overwrites edit_c with
		// ',' or '}'.
		ope_c2=edit_c;
		// For an "F" type the first operand is converted to double and used by the double
		// arithmetic further down.
		if('F'==type_1_c){
			wk_double_do=context.to_double_o(data_zo_n.s,1,0);
			if(!(context.return_b)) return 5;
		}else{
		// Non-F targets parse the left operand with the target's sign type; the right operand
		// below is always parsed with '-'.
		wk_dec1_d=context.to_decimal_d(data_zo_n.s,type_1_c,context.decimal_d(0),1);
		if(!(context.return_b)) return 5;
		}
		if(!(edit_word_b(data_zo_n,",}"))) return 9;
		if(!(get_data_b(data_zo_n,w_s,data_zo_n.s))) return 9;
		if('F'==type_1_c){
			wk_double1_do=context.to_double_o(data_zo_n.s,1,0);
			if(!(context.return_b)) return 5;
			// Double arithmetic raises no exception on division by zero. An operator other than +
			// - * / % leaves the left operand unchanged.
			if('+'==ope_c2){
				wk_double_do+=wk_double1_do;
			}else if('-'==ope_c2){
				wk_double_do-=wk_double1_do;
			}else if('*'==ope_c2){
				wk_double_do*=wk_double1_do;
			}else if('/'==ope_c2){
				wk_double_do/=wk_double1_do;
			}else if('%'==ope_c2){
				wk_double_do%=wk_double1_do;
			}
			w_compute_data_zo_n.s=context.to_string_s(wk_double_do);
		}else{
			wk_dec2_d=context.to_decimal_d(data_zo_n.s,'-',context.decimal_d(0),1);
			if(!(context.return_b)) return 5;
			// Decimal division or remainder by zero and decimal overflow throw; the message goes
			// to err_s and the call returns 5.
			try{
			if('+'==ope_c2){
				wk_dec1_d+=wk_dec2_d;
			}else if('-'==ope_c2){
				wk_dec1_d-=wk_dec2_d;
			}else if('*'==ope_c2){
				wk_dec1_d*=wk_dec2_d;
			}else if('/'==ope_c2){
				wk_dec1_d/=wk_dec2_d;
			}else if('%'==ope_c2){
				wk_dec1_d%=wk_dec2_d;
			}
			}catch(System.Exception ex){
				context.err_s=context.message_s(ex);
				return 5;
			}
			// Math.Round on a decimal uses banker's rounding by default: with 2 places, 2.345
			// becomes 2.34 and 2.355 becomes 2.36.
			if(0==compute_cut_ii){
				wk_dec1_d=Math.Round(wk_dec1_d,keta_suu);
			}
			w_compute_data_zo_n.s=context.to_string_s(wk_dec1_d);
			// Truncation cuts the text keta_suu digits past the point. For "12.3456" with 2
			// places, the point at 2 gives cut length 5 and "12.34"; with 0 places the point
			// itself is dropped, giving "12".
			if(1==compute_cut_ii){
				int Ilpos;
				if(-1!=(Ilpos=context.index(w_compute_data_zo_n.s,'.'))){
					if(0<keta_suu){
						Ilpos+=keta_suu+1;
					}
					w_compute_data_zo_n.s=context.substring_s(w_compute_data_zo_n.s,0,Ilpos);
				}
			}
		}
		if(0!=w_set_data(w_compute_data_zo_n.s)) return 5;
		// '}' ends the list. After ',' the next target name is read, and if no word can be read
		// the loop ends with 9.
		if('}'==edit_c)
			return 0;
		if(!(edit_word_b(data_zo_n,"+*-/%="))){
			break;
		}
		if(!(context.equal_b(data_zo_n.s,""))){
			if(!(w_set_name_b(data_zo_n.s))) return 9;
		}
		}
		return 9;
	}
	private int ReadRecord( ii_read_l read_n){
		// Reads one record with no leading names skipped.
		return ReadRecord(read_n,0);
	}
	private int ReadRecord( ii_read_l read_n,int skip_i){
		// Reads one line from read_n, splits it into CSV fields and assigns them in order to the
		// names listed up to '}'. Returns 1 when read() returns 1, 5 for other read or store
		// failures and 9 on a list error.
		CsvFieldBuffer data_zo_n	=new CsvFieldBuffer();
		int rc		=0;
		int csv_no;
		ArrayList		csv_datas_x	=new  ArrayList();
		if(0!=(rc=read_n.read())){
			if(1==rc)
				return 1;
			else
				return 5;
		}
		context.csv_in_v(csv_datas_x,read_n.read_data_s,read_n.read_file_s);
		csv_no=0;
		while(true){
		if(!(edit_word_b(wordHolder,",}"))) return 9;
		// The first skip_i names are consumed without using a column, so the first name after them
		// receives column 0.
		if(0<skip_i){
			if('}'==edit_c)
				break;
			skip_i--;
		}else{
		// An empty name leaves its column unassigned but still advances csv_no. Names beyond the
		// last field receive "", and extra fields are ignored.
		if(!(context.equal_b(wordHolder.s,""))){
			if(!(w_set_name_b(wordHolder.s))) return 9;
			if(csv_no<context.count(csv_datas_x)){
				data_zo_n.s=(string)context.get_n(csv_datas_x,csv_no);
			}else{
				data_zo_n.s="";
			}
			if(0!=w_set_data(data_zo_n.s)) return 5;
		}
		if('}'==edit_c)
			break;
		csv_no++;
		}
		}
		return 0;
	}
	//</section>
	//<utility>
	private int  replace(
		string		opt1_si
	,	string		opt2_si
	,	string		opt3_si
	,	string		opt4_si
	,	string		opt5_si
	,	string		opt6_si
	){
		// Merges input table opt2_si (alias I) into output table opt1_si by the comma-separated
		// keys opt3_si, copying data columns opt4_si; opt5_si filters output rows and opt6_si
		// input rows. Up to three statements run in order: cancel output rows by their match to
		// input, update matching output rows, and insert unmatched input rows. cmd2_s selects
		// which steps run and how Z_CANCEL filters them, and context.db_c selects the dialect.
		// Returns 1 for a missing name, else the last sql_usr result.
		string[]	opt3_sx;
		string[]	opt4_sx;
		string		sql_s;
		string		wk1_s="";
		string		wk2_s="";
		string		where_s="";
		string		key_where_s="";
		CsvFieldBuffer w_s		=new CsvFieldBuffer();
		int rc		=0;
		// Output columns are qualified with this prefix: "O." for most dialects, the table name
		// for 'P', and the part after the last '.' for 'F', so "SCH.TBL" gives "TBL.". The *O*.
		// placeholder in opt5_si becomes the same prefix.
		processContext.program_n.o_o_s = ('P' == context.db_c ? opt1_si : "O") + ".";
		if('F' == context.db_c){
			work_sx	=context.split_sx(opt1_si ,'.');
			processContext.program_n.o_o_s = work_sx[context.count(work_sx)-1] + ".";
		}
		opt5_si	=context.replace_s(opt5_si,"*O*." ,processContext.program_n.o_o_s);
		if(context.equal_b(opt1_si,"")){
			context.err_s	="output table name is null";
			return 1;
		}
		if(context.equal_b(opt2_si,"")){
			context.err_s	="input table name is null";
			return 1;
		}
		if(context.equal_b(opt3_si,"")){
			context.err_s	="keys name is null";
			return 1;
		}
		opt3_sx			=context.split_sx(opt3_si,',');
		opt4_sx			=context.split_sx(opt4_si,',');
		// Both filters are bracketed so an OR inside them cannot escape the surrounding AND.
		if(!(context.equal_b(opt5_si,"")))wk1_s=" AND (" + opt5_si + ")";
		if(!(context.equal_b(opt6_si,"")))wk2_s=" AND (" + opt6_si + ")";
		// Cancel step on live output rows, with the SET clause from z_update_s("CANCEL").
		// REPLACE_ALL targets rows with no live matching input and REPLACE_ALL2 rows with no
		// matching input at all. REPLACE_PART and REPLACE_PART_CANCEL target rows whose matching
		// input is cancelled. REPLACE_PART_CANCEL stops after this step.
		if(!(context.equal_b(cmd2_s,"REPLACE_PART2","REPLACE_PART_ADD","REPLACE_PART_ADD2","REPLACE_PART_CHANGE","REPLACE_PART_CHANGE2"))){
			// For 'M' the statement is UPDATE O ... FROM table O. 'P' and 'F' use no alias, which
			// is why their prefix is the table name.
			sql_s		="UPDATE "
				+ ('M'==context.db_c? "" : opt1_si + " ")
				+ (context.equal_b(context.db_c,'P','F')? "" : "O ")
				+ " SET "
				+ processContext.z_update_s("CANCEL","","")
				+ ('M'==context.db_c ? " FROM " + opt1_si + " O" : "")
				+ " WHERE"
				+ (context.equal_b(cmd2_s,"REPLACE_ALL","REPLACE_ALL2") ? " NOT" : "")
				+ " EXISTS(SELECT "
				+ context.dot_string_s(opt3_sx[0]) + " FROM " + opt2_si + " I";
			w_s.s		=" WHERE ";
			int long0130;
			for(long0130=0;context.count(opt3_sx) > long0130;long0130++){
				string W_S=opt3_sx[long0130]; //WK
				sql_s += w_s.s + processContext.program_n.o_o_s + context.dot_string_s(W_S) + "=I." + context.dot_string_s(W_S);
				w_s.s = " AND ";
			}
			if(context.equal_b(cmd2_s,"REPLACE_PART","REPLACE_PART_CANCEL")){
				sql_s += " AND I.Z_CANCEL<>' '";
			}else if(context.equal_b(cmd2_s,"REPLACE_ALL")){
				sql_s += " AND I.Z_CANCEL=' '";
			}
			sql_s		+=wk2_s + ")"
						+ "AND " + processContext.program_n.o_o_s + "Z_CANCEL=' '" + wk1_s;
			if(0 != (rc=processContext.sql_n.sql_usr(sql_s ,userName))) return rc;
			if(context.equal_b(cmd2_s,"REPLACE_PART_CANCEL")) return rc;
		}
		where_s		="";
		key_where_s	="";
		w_s.s		=" FROM " + ('M'!=context.db_c? "" : opt1_si + " O,") + opt2_si + " I WHERE ";
		int long0131;
		for(long0131=0;context.count(opt3_sx) > long0131;long0131++){
			string W_S=opt3_sx[long0131]; //WK
			where_s += w_s.s + processContext.program_n.o_o_s + context.dot_string_s(W_S) + "=I." + context.dot_string_s(W_S);
			w_s.s = " AND ";
		}
		key_where_s		= where_s + wk2_s;
		// A row qualifies when any data column differs, counting NULL against non-NULL as a
		// difference, or when the output row is cancelled. With no data columns, only cancelled
		// output rows qualify.
		if(!( context.equal_b(context.trim_s(opt4_si),""))){
			w_s.s	=" AND(";
			int long0132;
			for(long0132=0;context.count(opt4_sx) > long0132;long0132++){
				string W_S=opt4_sx[long0132]; //WK
				where_s += w_s.s + processContext.program_n.o_o_s + context.dot_string_s(W_S) + "<>I." + context.dot_string_s(W_S)
					+ " OR " + processContext.program_n.o_o_s + context.dot_string_s(W_S) + " IS NULL AND I." + context.dot_string_s(W_S) + " IS NOT NULL"
					+ " OR " + processContext.program_n.o_o_s + context.dot_string_s(W_S) + " IS NOT NULL AND I." + context.dot_string_s(W_S) + " IS NULL";
				w_s.s=" OR ";
			}
			where_s			+= " OR " + processContext.program_n.o_o_s + "Z_CANCEL<>' ')";
		}else{
			where_s			+= " AND " + processContext.program_n.o_o_s + "Z_CANCEL<>' '";
		}
		// Commands ending in "2" also take cancelled input rows.
		if(!( context.ends_with_b(cmd2_s,"2"))){
			where_s		+=" AND I.Z_CANCEL=' '";
		}
		// For dialects other than M, P, L and F, this ')' closes the EXISTS subquery before
		// opt5_si, so the output filter and the ADD/CHANGE tests apply outside it. L and F close
		// it after them, and M and P have no subquery.
		where_s		+= wk2_s + (context.equal_b(context.db_c, 'M', 'P', 'L', 'F') ? "" : ")") + wk1_s;
		// REPLACE_PART_CHANGE updates only live output rows, and REPLACE_PART_ADD only cancelled
		// ones.
		if(context.equal_b(cmd2_s,"REPLACE_PART_CHANGE","REPLACE_PART_CHANGE2")){
			where_s		+=" AND " + processContext.program_n.o_o_s + "Z_CANCEL=' '";
		}else if(context.equal_b(cmd2_s,"REPLACE_PART_ADD","REPLACE_PART_ADD2")){
			where_s		+=" AND " + processContext.program_n.o_o_s + "Z_CANCEL<>' '";
		}
		sql_s		="UPDATE "
			+ ('M'==context.db_c ? "" : opt1_si)
			+ (context.equal_b(context.db_c,'P','F')? "" : " O")
			+ " SET ";
		// M and P use a joined UPDATE that sets col=I.col directly. 'O' and 'I' assign a row value
		// from one correlated SELECT. Other dialects set each column from its own scalar subquery
		// keyed by key_where_s.
		if(context.equal_b(context.db_c,'M','P')){
			sql_s += processContext.z_update_s("ADD_CHANGE",processContext.program_n.o_o_s ,"");
			if(!( context.equal_b(context.trim_s(opt4_si),""))){
				int long0133;
				for(long0133=0;context.count(opt4_sx) > long0133;long0133++){
					string W_S=opt4_sx[long0133]; //WK
					sql_s+=("," + context.dot_string_s(W_S) + "=I." + context.dot_string_s(W_S));
				}
			}
		}else{
			if(context.equal_b(context.db_c,'O','I')){
				sql_s		+="(" + processContext.z_update_s("ADD_CHANGE1",processContext.program_n.o_o_s,"");
				if(!( context.equal_b(context.trim_s(opt4_si),""))){
					int long0134;
					for(long0134=0;context.count(opt4_sx) > long0134;long0134++){
						string W_S=opt4_sx[long0134]; //WK
						sql_s+=("," + context.dot_string_s(W_S));
					}
				}
				sql_s		+= ")=(SELECT " + processContext.z_update_s("ADD_CHANGE2",processContext.program_n.o_o_s,"");
				if(!( context.equal_b(context.trim_s(opt4_si),""))){
					int long0135;
					for(long0135=0;context.count(opt4_sx) > long0135;long0135++){
						string W_S=opt4_sx[long0135]; //WK
						sql_s		+= ",I." + context.dot_string_s(W_S);
					}
				}
				w_s.s		= " FROM " + opt2_si + " I WHERE ";
				int long0136;
				for(long0136=0;context.count(opt3_sx) > long0136;long0136++){
					string W_S=opt3_sx[long0136]; //WK
					sql_s		+= w_s.s + processContext.program_n.o_o_s + context.dot_string_s(W_S) + "=I." + context.dot_string_s(W_S);
					w_s.s		= " AND ";
				}
				sql_s		+= wk2_s + ")";
			}else{
				sql_s += processContext.z_update_s("ADD_CHANGE",processContext.program_n.o_o_s ,"");
				if(!( context.equal_b(context.trim_s(opt4_si),""))){
					int long0137;
					for(long0137=0;context.count(opt4_sx) > long0137;long0137++){
						string W_S=opt4_sx[long0137]; //WK
						sql_s+=("," + context.dot_string_s(W_S) + "=(SELECT I." + context.dot_string_s(W_S) + key_where_s + ")");
					}
				}
			}
			sql_s		+= " WHERE EXISTS(SELECT 'X' ";
		}
		sql_s		+= where_s;
		if(context.equal_b(context.db_c,'L','F')){
			sql_s		+= ")";
		}
		if(0 != (rc=processContext.sql_n.sql_usr(sql_s ,userName))) return rc;
		// The change-only commands stop here without inserting.
		if(context.equal_b(cmd2_s,"REPLACE_PART_CHANGE","REPLACE_PART_CHANGE2","REPLACE_PART_CANCEL")) return rc;
		// Insert step: copies input rows whose keys have no output row, whatever that row's
		// Z_CANCEL, with the z_insert_name_s/z_insert_value_s columns first. Unless the command
		// ends in "2", only live input rows are copied.
		sql_s=	"INSERT INTO "
				+ opt1_si
				+ "(" + processContext.z_insert_name_s();
		int long0138;
		for(long0138=0;context.count(opt3_sx) > long0138;long0138++){
			sql_s += "," + context.dot_string_s(opt3_sx[long0138]);
		}
		if(!( context.equal_b(opt4_si,""))){
			int long0139;
			for(long0139=0;context.count(opt4_sx) > long0139;long0139++){
				sql_s += "," + context.dot_string_s(opt4_sx[long0139]);
			}
		}
		sql_s +=	")SELECT " + processContext.z_insert_value_s();
		int long0140;
		for(long0140=0;context.count(opt3_sx) > long0140;long0140++){
			sql_s		+=("," + context.dot_string_s(opt3_sx[long0140]));
		}
		if(!( context.equal_b(opt4_si,""))){
			int long0141;
			for(long0141=0;context.count(opt4_sx) > long0141;long0141++){
				sql_s		+=("," + context.dot_string_s(opt4_sx[long0141]));
			}
		}
		sql_s += " FROM " + opt2_si +  " I WHERE NOT EXISTS(SELECT " + context.dot_string_s(opt3_sx[0])
				+ " FROM " + opt1_si;
		w_s.s		=(context.equal_b(context.db_c,'P','F') ? "" : " O") + " WHERE ";
		int long0142;
		for(long0142=0;context.count(opt3_sx) > long0142;long0142++){
			string W_S=opt3_sx[long0142]; //WK
			sql_s		+= w_s.s + processContext.program_n.o_o_s + context.dot_string_s(W_S) + "=I." + context.dot_string_s(W_S);
			w_s.s		= " AND ";
		}
		sql_s		+= ")";
		if(!( context.ends_with_b(cmd2_s,"2"))) sql_s		+="AND I.Z_CANCEL=' '";
		sql_s		+= wk2_s;
		if(0 != (rc=processContext.sql_n.sql_usr(sql_s ,userName))) return rc;
		return rc;
	}
	/// <summary>
	/// Stores s_si into the current target through set_i and writes a trace line of the prefixed
	/// name and stored data; the trace is written whatever set_i returns.
	/// </summary>
	private int w_set_data(string s_si){
		int rc=0;
		rc=w_data_n.set_i(s_si,context);
		processContext.trace_v(0,":"+w_name_top_s+w_data_n.name_s+"=\""+w_data_n.data_s+"\"");
		return rc;
	}
	/// <summary>
	/// Resets the collected output: the record and column counts and the sql0_a value list.
	/// </summary>
	private int output_clear_v() {
		processContext.program_n.output_record_cnt=0;
		processContext.program_n.output_column_cnt=0;
		context.clear_v(processContext.program_n.sql0_a);
		return 0;
	}
	/// <summary>
	/// Appends the resolved values of the names up to '}' to sql0_a as one record. sql0_a holds all
	/// records flat, so output_column_cnt, reset on each call, gives the width of the last record,
	/// and output_record_cnt the number of records.
	/// </summary>
	private int  output(){
		CsvFieldBuffer data_zo_n	=new CsvFieldBuffer();
		CsvFieldBuffer w_compute_data_zo_n	=new CsvFieldBuffer();
		CsvFieldBuffer w_s		=new CsvFieldBuffer();
		processContext.program_n.output_column_cnt=0;
		while(true){
			if(!(edit_word_b(data_zo_n,",}"))) return 9;
			if(!(get_data_b(w_compute_data_zo_n,w_s,data_zo_n.s))) return 9;
			context.add_v(processContext.program_n.sql0_a, w_compute_data_zo_n.s);
			processContext.program_n.output_column_cnt++;
			if('}'==edit_c)break;
		}
		processContext.program_n.output_record_cnt++;
		return 0;
	}
	private int write( ii_write_l write_ni){
		return write(write_ni,0);
	}
	private int  write( ii_write_l write_ni,int skip_i){
		// Builds one CSV line from the values of the names up to '}' and writes it, skipping the
		// first skip_i names without resolving them; a write failure returns 5.
		CsvFieldBuffer data_zo_n	=new CsvFieldBuffer();
		CsvFieldBuffer get_data_zo_n	=new CsvFieldBuffer();
		CsvFieldBuffer csv_work_zo_n	=new CsvFieldBuffer();
		CsvFieldBuffer csv_s	=new CsvFieldBuffer();
		CsvFieldBuffer w_s	=new CsvFieldBuffer();
		CsvFieldBuffer get_data_ds_n	=new CsvFieldBuffer();
		while(true){
			if(!(edit_word_b(data_zo_n,",}"))) return 9;
			if(0<skip_i){
				if('}'==edit_c)
					break;
				skip_i--;
				continue;
			}
			if(!(get_data_b(get_data_zo_n,get_data_ds_n,data_zo_n.s))) return 9;
			// Whatever w_s holds after csv_out_s is placed before the next field. csv_work_zo_n
			// starts empty, so nothing precedes the first field.
			csv_s.s			+=(csv_work_zo_n.s + context.csv_out_s(w_s,get_data_zo_n.s,write_ni.write_file_s));
			csv_work_zo_n.s=w_s.s;
			if('}'==edit_c)break;
		}
		if(!(write_ni.write_b(csv_s.s))) return 5;
		return 0;
	}
	private bool edit_opt_b(CsvFieldBuffer s_ni){
		// Appends the values of the names up to '}' to s_ni with no separator, so {A,B} with A "x"
		// and B "y" appends "xy". An empty name or a failed lookup returns false.
		CsvFieldBuffer name_zo_n	=new CsvFieldBuffer();
		CsvFieldBuffer data_zo_n	=new CsvFieldBuffer();
		CsvFieldBuffer get_data_zo_n	=new CsvFieldBuffer();
		while(true){
			if(!(edit_word_b(name_zo_n,",}"))) return false;
			if(context.equal_b(name_zo_n.s,"")){
				context.err_s="data name is null";
				return false;
			}
			if(!(get_data_b(get_data_zo_n,data_zo_n,name_zo_n.s))) return false;
			s_ni.s+=get_data_zo_n.s;
			if('}'==edit_c)break;
		}
		return true;
	}
	private void table_found_v(string s_si){
		// Records a table-found error: the message goes to err_s and db_n.found_s becomes the
		// database error.
		context.err_s="table (" + s_si + ") found";
		context.db_error_s		=processContext.db_n.found_s;
	}
	public int insert(string table_si,string datas_si) {
		// Inserts one row whose columns are the comma-separated names in datas_si. Each value
		// comes from the program's data item of the same trimmed name, rendered by sql_data_s. An
		// unknown name returns 9 with a message before any SQL runs.
		string[]	datas_sx;
		string		sql_s="";
		sql_s="INSERT INTO " + table_si + "("+ processContext.z_insert_name_s();
		datas_sx	=context.split_sx(datas_si, ',');
		int long0143;
		for(long0143=0;context.count(datas_sx) > long0143;long0143++){
			sql_s += "," + context.dot_string_s(datas_sx[long0143]);
		}
		sql_s += ")VALUES(" + processContext.z_insert_value_s();
		//values
		int long0144;
		for(long0144=0;context.count(datas_sx) > long0144;long0144++){
			if(!(processContext.program_n.find_name_b(context.trim_s(datas_sx[long0144])))){
				context.err_s = "data name (" + context.trim_s(datas_sx[long0144]) + ") not found";
				return 9;
			}
			sql_s += "," + processContext.sql_data_s(processContext.program_n.find_name_data_n,"");
		}
		sql_s += ")";
		return processContext.sql_n.sql_usr(sql_s,userName);
	}
	private void ichart_iprint_v(string opt1_si,string opt2_si,string opt3_si,string opt4_si) {
		// Exports chart or print definitions and query results to numbered temporary files, then
		// runs the program named after cmd2_s on them. The outcome goes to returnCode and
		// statusCode.
		bool test_data_b=false;
		bool setting_b=false;
		// The saved SQL row limit is applied to this command, and the saved value is cleared.
		context.sql_limit = processContext.program_n.sql_limit_org;
		processContext.program_n.sql_limit_org = 0;
		string files_s="";
		string option_s="";
		string select_sql_s="";
		// csv_file_no is the next file number to write, and at the end one past the last file
		// listed. Starting at 4, it becomes 1 for IPRINT with PRINT/REAL/DISPLAY/TEST, and 0 for
		// VERSION, SETTING and HELP, which export nothing. It is set again per command below.
		int csv_file_no=4;
		int Gpos=0;
		if(context.equal_b(cmd2_s,"IPRINT")){
			if(context.equal_b(opt2_si,"PRINT","REAL")){
				csv_file_no=1;
				option_s="PRINT";
			}else if(context.equal_b(opt2_si,"DISPLAY","TEST")){
				csv_file_no=1;
				option_s=opt2_si;
			}
		}
		if(1 < csv_file_no){
			if(context.equal_b(opt2_si,"VERSION","SETTING")){
				csv_file_no=0;
				setting_b=true;
				option_s=opt2_si + " " + opt2_si;
			}else if(context.equal_b(opt2_si,"HELP")){
				csv_file_no=0;
			}else if(context.equal_b(opt2_si,"DATA","TEST_DATA")){
				test_data_b=true;
				option_s=(context.equal_b(cmd2_s,"IPRINT")? opt2_si : "");
			}else if( ! context.equal_b(opt2_si,"")){
				// Any other non-empty option is rejected, with the command echoed in err_s.
				context.err_s=cmd2_s+"{," + opt2_si + "}";
				returnCode=context.SW_ERROR;
				statusCode=CHECK_RC;
				return;
			}
		}
		if(0<csv_file_no){
			if(context.equal_b(cmd2_s,"ICHART")){
				csv_file_no=1;
				// Each chart row becomes one text line built from its keys, custom properties and
				// up to four data values. The '.', '=' and ',' separators are inserted by CASE
				// tests on blank columns, and rows of each first key list the CHART_TYPE entry
				// first.
				select_sql_s="SELECT "
						+ " "
						+ processContext.db_n.cl_s
						+ "RTRIM(SYSTEM_CHART_KEY1)"
						+ processContext.db_n.c_s
						+ "CASE "
						+ "SYSTEM_CHART_KEY1 WHEN ' ' THEN '' ELSE '.' END"
						+ processContext.db_n.c_s
						+ "RTRIM(SYSTEM_CHART_KEY2)"
						+ processContext.db_n.c_s
						+ "CASE "
						+ "SYSTEM_CHART_KEY3 WHEN ' ' THEN '' ELSE '.' END"
						+ processContext.db_n.c_s
						+ "RTRIM(SYSTEM_CHART_KEY3)"
						+ processContext.db_n.c_s
						+ "'='" 
						+ processContext.db_n.c_s
						+ "RTRIM(SYSTEM_CHART_CUSTOM_PROPERTIES)"
						+ processContext.db_n.c_s
						+ "CASE "
						+ "SYSTEM_CHART_CUSTOM_PROPERTIES WHEN ' ' THEN '' ELSE '=' END"
						+ processContext.db_n.c_s
						+ "RTRIM(SYSTEM_CHART_DATA1)"
						+ processContext.db_n.c_s
						+ "CASE SYSTEM_CHART_DATA2 "
						+ "WHEN ' ' THEN '' ELSE ',' END"
						+ processContext.db_n.c_s
						+ "RTRIM(SYSTEM_CHART_DATA2)"
						+ processContext.db_n.c_s
						+ "CASE SYSTEM_CHART_DATA3 "
						+ "WHEN ' ' THEN '' ELSE ',' END"
						+ processContext.db_n.c_s
						+ "RTRIM(SYSTEM_CHART_DATA3)"
						+ processContext.db_n.c_s
						+ "CASE SYSTEM_CHART_DATA4 "
						+ "WHEN ' ' THEN '' ELSE ',' END"
						+ processContext.db_n.c_s
						+ "RTRIM(SYSTEM_CHART_DATA4)"
						+ processContext.db_n.cr_s
						+ " FROM "
						+ processContext.program_n._pmx_s("_MP_",context.real_test_s,context.inp_out_s,"ZZZZ","ZZ")
						+ "ZZ_CHART_TABLE "
						+ "WHERE SYSTEM_CHART='" + context.replace_s(opt1_si,"'","''") + "'"
						+ " AND Z_CANCEL=' '"
						+ "  ORDER BY "
						+ "SYSTEM_CHART_NO,"
						+ "SYSTEM_CHART_KEY1,"
						+ "CASE SYSTEM_CHART_KEY2 WHEN 'CHART_TYPE' "
						+ "THEN 1 ELSE 2 END,SYSTEM_CHART_KEY2,"
						+ "SYSTEM_CHART_KEY3";
			}else{
				csv_file_no=2;
				select_sql_s="SELECT SYSTEM_PRINT_DATA FROM "
						+ processContext.program_n._pmx_s("_MP_",context.real_test_s,context.inp_out_s,"ZZZZ","ZZ")
						+ "ZZ_PRINT_TABLE "
						+ "WHERE SYSTEM_PRINT='" + context.replace_s(opt1_si,"'","''") + "' "
						+ "AND Z_CANCEL=' ' ORDER BY SYSTEM_SEQ";
			}
			// opt1_si has its single quotes doubled above, so it stays one SQL literal. The
			// definition goes to file 1 for ICHART or 2 for IPRINT, and the post-increment moves
			// to the next number. An export error or zero rows ends the command with SW_ERROR.
			if(!(context.equal_b(opt1_si,""))){
				returnCode=processContext.sql_n.sql(processContext.sql_n.sql_a
					,"FILE"
					,context.real_test_s
					,userName
					,""
					,select_sql_s
					,context.get_tmp_path_s(context.dir_s)+context.job_s
					+processContext.window_s+context.mm_s+cmd2_s+opt3_si
					+(csv_file_no++)+".TXT"
					,"OT"
					,""
				);
				if(0 != returnCode){
					returnCode=context.SW_ERROR;
					statusCode=CHECK_RC;
					return;
				}
				if(0==context.db_record_cnt){
					context.err_s=cmd2_s + "{" + opt1_si + "} zero count";
					returnCode=context.SW_ERROR;
					statusCode=CHECK_RC;
					return;
				}
			}
			if(context.equal_b(cmd2_s,"ICHART")){
				Gpos=0;
				int start_pos;
				int quote_flag;
				string ichart_command;
				start_pos=0;
				quote_flag=0;
				// Test data is five copies of one five-row UNION ALL query, each ending in ';'.
				if(test_data_b){
					string i_plus = context.replace_s(processContext.db_n.from_dual_s,"*",context.system_s+context.substring_s(context.real_test_s,0,1));
					ichart_command="SELECT            1,1,2,3,4 " + i_plus + " UNION ALL SELECT 2,4,3,2,1 " + i_plus + " UNION ALL SELECT 3,5,1,9,9 " + i_plus + " UNION ALL SELECT 4,9,1,9,1 " + i_plus + " UNION ALL SELECT 5,2,8,2,8 " + i_plus + ";";
					ichart_command=ichart_command + ichart_command + ichart_command + ichart_command + ichart_command;
				}else{
					ichart_command=opt4_si;
				}
				// Splits the text into statements at ';' outside single quotes; a doubled quote
				// toggles twice and stays inside the literal. Each non-blank statement is exported
				// to the next numbered file, and Gpos++ steps past the ';'. For example, "SELECT
				// 1;SELECT ';'" gives two statements.
				for(;Gpos < context.length(ichart_command);start_pos=Gpos){
					for(;Gpos < context.length(ichart_command);Gpos++){
						if('\'' == context.get_c(ichart_command,Gpos)){
							if(0 == quote_flag){
								quote_flag=1;
							}else{
								quote_flag=0;
							}
						}else if(0 == quote_flag && ';' == context.get_c(ichart_command,Gpos)){
							break;
						}
					}
					if( ! context.equal_b(context.trim_s(context.substring_s(ichart_command,start_pos,Gpos-start_pos-1)),"")){
						if(0 != processContext.sql_n.sql(processContext.sql_n.sql_a
							,"FILE"
							,context.real_test_s
							,userName
							,""
							,context.substring_s(ichart_command,start_pos,Gpos-start_pos)
							,context.get_tmp_path_s(context.dir_s)+context.job_s+processContext.window_s
							+context.mm_s+cmd2_s+opt3_si+(csv_file_no++)
							+".TXT"
							,"OT"
							,""
						)){
							returnCode=context.SW_ERROR;
							statusCode=CHECK_RC;
							break;
						}
					}
					Gpos++;
					if(context.SW_ERROR == returnCode)break;
				}
				if(context.SW_ERROR == returnCode){
					return;
				}
			}else{
				// IPRINT always lists files 1 and 2. File 1 holds the opt4_si query result, which
				// is not written with test data or an empty opt4_si, and file 2 holds the print
				// definition.
				csv_file_no=3;
				if( ! test_data_b){
					if( ! context.equal_b(opt4_si,"")){
						if(0 != processContext.sql_n.sql(processContext.sql_n.sql_a
							,"FILE"
							,context.real_test_s
							,userName
							,""
							,opt4_si
							,context.get_tmp_path_s(context.dir_s)+context.job_s+processContext.window_s
							+context.mm_s+cmd2_s+opt3_si+"1.TXT"
							,"OT"
							,""
						)){
							returnCode=context.SW_ERROR;
							statusCode=CHECK_RC;
							return;
						}
					}
				}
			}
		}
		Gpos=1;
		// The list has files 1 through csv_file_no-1, separated by spaces. It is built with
		// context.mm_s inserted, as in the export paths above.
		for(;Gpos < csv_file_no;Gpos++){
			files_s+=context.get_tmp_path_s(context.dir_s)+context.job_s+processContext.window_s+context.mm_s+cmd2_s+opt3_si+Gpos+".TXT ";
		}
		// On Unix ('U') the executable runs under mono with its path as the first argument;
		// elsewhere it runs directly. The arguments are option_s and the file list, and setting_b
		// is passed through to context.process.
		returnCode=context.process((context.os_c == 'U'
										? "mono"
										: context.get_bin_path_s()+cmd2_s+context.os_c
		                                  +context.FRAMEWORK_C+".EXE")
						,(context.os_c == 'U'
										? context.get_bin_path_s()+cmd2_s+context.os_c
		                                  +context.FRAMEWORK_C+".EXE "
										: "")
										+option_s+" "
										+files_s
						,setting_b
		);
		statusCode=CHECK_RC;
	}
	//</utility>
}
