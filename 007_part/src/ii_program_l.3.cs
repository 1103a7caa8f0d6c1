public partial class ii_program_l{
public void display_page_v(){
// The org_Brush_n is set first because the main display_v clones it into Brush_n unless edit_ii is
// 2.
msg_data_n.org_Brush_n = (System.Drawing.Brush) RuntimeNode.Brush_n('N') ;
     ii_data_l o ;
                int a ;
        o = msg_data_n ;
        // The page part stays "{}" when page_s is empty, length2 is left out when it is 0, and
        // type2_c is left out when it is a space.
        o.data_s = "{" + ( RuntimeNode.equal_b(page_s,"") ? "" : page_s + " " + page_now + "(" + line_now + ")/" + page_max + " " + record_cnt + "/" + record_max ) + "}" + "{" + now_n.length1 + "," + ( 0 == now_n.length2 ? "" : RuntimeNode.to_string_s(now_n.length2) ) + "," + now_n.type1_s + ( ' ' == now_n.type2_c ? "" : "," + RuntimeNode.to_string_s(now_n.type2_c) ) + "}" + "{" + DatabaseHostNode.edit_s(now_n.check_s) + "}" + now_n.title_s ;
// form_length measures the text as it will be shown, so the loop adds spaces only while it is
// shorter than 80.
a = 80 - RuntimeNode.form_length(msg_data_n.data_s) ;
for(; 0 < a ; a-- ) msg_data_n.data_s = msg_data_n.data_s + " " ;
display_v(0 , msg_data_n , 3 , 1) ;
}
public void display_v( int edit_ii , ii_data_l data_ni , string kind_si ){
// The current line and column are used as the offset only for the kinds DATA and START; any other
// kind draws at the field's own position.
display_v(edit_ii , data_ni , ( RuntimeNode.equal_b(kind_si,"DATA","START") ? line : 0 ) , ( RuntimeNode.equal_b(kind_si,"DATA","START") ? column : 0 )) ;
}
public void display_v(string s_si , int line_ii , int column_ii , int length0_ii , char color_ci ){
// Queues a raw string with the runtime's own font, and a brush chosen by color_ci.
paint_list_n.add_v(s_si , line_ii , column_ii , length0_ii , RuntimeNode.font_s , RuntimeNode.Font_n , RuntimeNode.Brush_n(color_ci) , RuntimeNode , DatabaseHostNode ) ;
}
public void display_v( int edit_ii ){
display_v(edit_ii , now_n , line , column ) ;
}
/// <summary>
/// Formats data_ni.data_s for display and queues it at the field position plus the given offset.
/// Nothing is drawn when data_ni is null or mark2_c is 'N'. Formatting runs only when edit_ii is
/// nonzero and the text is not empty.
/// </summary>
public void display_v( int edit_ii , ii_data_l data_ni , int line_ii , int column_ii ){
if( null == data_ni ) return ;
int a ;
int c ;
                string d ;
d = data_ni.data_s ;
if ('N' == data_ni.mark2_c ) return ;
if (edit_ii != 0 && ! RuntimeNode.equal_b(d,"") ) {
if (RuntimeNode.equal_b(data_ni.type1_s,"+","-") ) {
// Unless type2_c is Z or E, a value made only of '0', '.' and '-' is shown blank.
if ( ! RuntimeNode.equal_b(data_ni.type2_c,'Z','E') ) {
 a=0 ;
for(; a < RuntimeNode.length(d) ; a++ ) if ( RuntimeNode.equal_b(RuntimeNode.get_c(d , a),'0','.','-'))
 { }
 else {
break ;
 }
if ( a == RuntimeNode.length(d) ) d = "" ;
}
if ( ! RuntimeNode.equal_b(d,"") ) {
a = RuntimeNode.last_index(d , '.' ) ;
if (0 != data_ni.length2 ) {
if( - 1 == a ) {
a = RuntimeNode.length(d) ;
d = d + "." ;
}
// Pads or cuts the fraction to length2 digits, so "12.3" with length2 2 becomes "12.30".
if (RuntimeNode.length(d) - a - 1 < data_ni.length2 ) d = d + RuntimeNode.pad_end_s("" , (data_ni.length2 - (RuntimeNode.length(d) - a - 1)) , '0') ; else if (RuntimeNode.length(d) - a - 1 > data_ni.length2 ) d = RuntimeNode.substring_s(d , 0 , data_ni.length2 + a + 1) ;
}
else if( ! (- 1 == a)) d = RuntimeNode.substring_s(d , 0 , a ) ; else a = RuntimeNode.length(d) ;
if ( ! RuntimeNode.equal_b(data_ni.type2_c,'C','E') ) {
// A leading minus is not counted as an integer digit.
if (1 < RuntimeNode.length(d) && '-' == RuntimeNode.get_c(d , 0 ) ) a -- ;
c = (a - 1) / 3 ;
// Commas are added only when length0 has room for all of them. For "1234567", a is 7 and c is 2,
// so length0 must be at least 9; the first group then has 7 % 3 = 1 digit, which gives
// "1,234,567".
if (0 < c && data_ni.length0 - RuntimeNode.length(d) >= c ) {
c = a % 3 ;
if (0 == c ) c = 3 ;
                string f ;
f = d ;
d = "" ;
 a=0 ;
for(; RuntimeNode.length(f) > a ; a++ ) {
d = d + RuntimeNode.get_c(f , a ) ;
// Grouping stops at the last character or at the decimal point, so the fraction never gets commas.
if (a + 1 == RuntimeNode.length(f) ||'.' == RuntimeNode.get_c(f , a + 1) ) c = - 1 ;
if (- 1 != c && '-' != RuntimeNode.get_c(f , a ) ) c -- ;
             if (0 == c) {

d = d + "," ;
c = 3 ;
}
}
}
}
}
d = RuntimeNode.pad_start_s(d , data_ni.length0 ) ;
// A value wider than length0 is replaced by '?' for the whole width. Otherwise trailing zeros in
// the fraction are dropped, and so is a point left with no digits after it.
if (data_ni.length0 < RuntimeNode.length(d) ) d = RuntimeNode.pad_start_s("" , data_ni.length0 , '?') ; else if( - 1 != (a = RuntimeNode.last_index(d , '.')) ) {
a = RuntimeNode.length(d) - 1 ;
for(; 0 < a ; a-- ) if ('0' == RuntimeNode.get_c(d , a ) ) d = RuntimeNode.substring_s(d , 0 , a ) ; else {
if ('.' == RuntimeNode.get_c(d , a )) {
d = RuntimeNode.substring_s(d , 0 , a ) ;
break ;
 }
break ;
 }
}
 }
if (RuntimeNode.equal_b(data_ni.type1_s,"D","T","E") && RuntimeNode.equal_b(RuntimeNode.length(d),8,12,14,17) ) {
c = 0 ;
if (RuntimeNode.equal_b(data_ni.type1_s,"D") && 17 == RuntimeNode.length(d)) d = RuntimeNode.substring_s(d , 0 , 8) ;
     // Sets c to 1 only when length0 is wide enough for that length of value: 10 for 8, 16 for 12,
     // 19 for 14, 23 for 17.
     if(( 8 == RuntimeNode.length(d) && 10 <= data_ni.length0 )||( 12 == RuntimeNode.length(d) && 16 <= data_ni.length0 )||( 14 == RuntimeNode.length(d) && 19 <= data_ni.length0 )||( 17 == RuntimeNode.length(d) && 23 <= data_ni.length0 )) c = 1 ;
d = RuntimeNode.date_time_edit_s(d , c ) ;
}
}
// Edit mode 2 keeps whatever brush the field has now.
if ( !(2 == edit_ii )) data_ni.Brush_n = (System.Drawing.Brush 
)data_ni.org_Brush_n.Clone() ;
if (RuntimeNode.length(d) > data_ni.length0 ) d = RuntimeNode.substring_s(d , 0 , data_ni.length0 ) ;
paint_list_n.add_v(RuntimeNode.set_display_s(data_ni.type2_c , d) , data_ni.line + line_ii , data_ni.column + column_ii , data_ni.length0 , data_ni.font_s , data_ni.Font_n , data_ni.Brush_n , RuntimeNode , DatabaseHostNode) ;
}
/// <summary>
/// Builds one join clause from the pending join_* fields, appends it to join_a, and then clears the
/// pending state for the next join.
/// </summary>
private void join_after_v(){
 string a ;
a = " ON  " ;
SplitCells = RuntimeNode.split_sx(join_key_s,',') ; 
 CursorIndex=0;
for(; CursorIndex < RuntimeNode.count(SplitCells) ; CursorIndex++ ) if ( ! RuntimeNode.equal_b(RuntimeNode.trim_s(SplitCells[CursorIndex]),"")) {
// Each non-blank comma item replaces the other-side key at the same index, so that index must
// already exist in join_key_othor_a.
RuntimeNode.remove_v(join_key_othor_a , CursorIndex ) ;
RuntimeNode.insert_v(join_key_othor_a , CursorIndex , RuntimeNode.trim_s(SplitCells[CursorIndex]) ) ;
}
CursorIndex2 = RuntimeNode.count(join_alias_my_a) - 1 ;
string c;
c = (string) RuntimeNode.get_n(join_alias_my_a , CursorIndex2 ) ;
 WorkStringNode.s = RuntimeNode.ends_with_b(join_cmd_s,"2") ? RuntimeNode.substring_s(join_cmd_s , 0 , RuntimeNode.length(join_cmd_s) - 1) : join_cmd_s ;
// A trailing "2" is stripped from join_cmd_s, so "LEFT2" yields "LEFT OUTER JOIN table alias",
// while "COMMA" yields only ", table alias".
WorkStringNode.s = (RuntimeNode.equal_b(join_cmd_s,"COMMA") ? "," : ( WorkStringNode.s + (RuntimeNode.equal_b(WorkStringNode.s,"INNER") ? "" : " OUTER" ) + " JOIN " )) + join_table_s + " " + c + RuntimeNode.new_line_s() ;
if ( ! RuntimeNode.equal_b(join_cmd_s,"COMMA") ) {
 CursorIndex=0;
for(; CursorIndex < RuntimeNode.count(join_key_my_a) ; CursorIndex++ ) {
 WorkStringNode.s = WorkStringNode.s +  a + (string)RuntimeNode.get_n(join_alias_my_a , CursorIndex2 ) + "." + (string)RuntimeNode.get_n(join_key_my_a , CursorIndex ) + "=" + (string)RuntimeNode.get_n(join_alias_other_a , CursorIndex2 ) + "." + (string)RuntimeNode.get_n(join_key_othor_a , CursorIndex ) +  RuntimeNode.new_line_s() ;
 a = " AND " ;
}
if ( ! RuntimeNode.equal_b(RuntimeNode.trim_s(join_on_s),"")) {
WorkStringNode.s = WorkStringNode.s + a + "(" + join_on_s + ")" +  RuntimeNode.new_line_s() ;
a = " AND " ;
}
// Commands that end in "2" skip the Z_CANCEL condition.
if ( ! RuntimeNode.ends_with_b(join_cmd_s,"2") ) WorkStringNode.s = WorkStringNode.s + a + (string)RuntimeNode.get_n(join_alias_my_a , CursorIndex2 ) + ".Z_CANCEL=' '" +  RuntimeNode.new_line_s() ;
}
RuntimeNode.add_v(join_a , WorkStringNode.s ) ;
 join_cmd_s = "" ;
join_key_s = "" ;
join_on_s = "" ;
RuntimeNode.clear_v(join_key_my_a ) ;
RuntimeNode.clear_v(join_key_othor_a ) ;
}
}
