-- System tables of system II on PostgreSQL, and the fix data read_etc_b checks. Run as a superuser in database i_ii,
-- after the accounts i_ii_r (REAL), i_ii_t (TEST) and i_ii_l (link) exist; safe to run again.
-- Names: <schema>.ZZZZZZ_<name>_TABLE, the schema being the account of REAL or TEST (ii_sql_l.m_real_dbo_zzzzzz_s).
CREATE SCHEMA IF NOT EXISTS i_ii_r AUTHORIZATION i_ii_r;
CREATE SCHEMA IF NOT EXISTS i_ii_t AUTHORIZATION i_ii_t;

SET ROLE i_ii_r;
CREATE TABLE IF NOT EXISTS i_ii_r.zzzzzz_etc_table (
 system_key1 CHAR(40) NOT NULL, system_key2 CHAR(60) NOT NULL, system_etc VARCHAR(2000) NOT NULL DEFAULT ' ',
 z_cancel CHAR(1) NOT NULL DEFAULT ' ', z_add CHAR(17) NOT NULL DEFAULT ' ', z_add_person VARCHAR(20) NOT NULL DEFAULT ' ',
 z_add_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_add_job CHAR(10) NOT NULL DEFAULT ' ', z_last CHAR(17) NOT NULL DEFAULT ' ',
 z_last_person VARCHAR(20) NOT NULL DEFAULT ' ', z_last_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_last_job CHAR(10) NOT NULL DEFAULT ' ');
CREATE UNIQUE INDEX IF NOT EXISTS zzzzzz_etc_table_0 ON i_ii_r.zzzzzz_etc_table(system_key1, system_key2);

CREATE TABLE IF NOT EXISTS i_ii_r.zzzzzz_i_security_table (
 system_person CHAR(20) NOT NULL, system_password CHAR(16) NOT NULL DEFAULT ' ', system_security_mark CHAR(6) NOT NULL DEFAULT 'PERSON',
 system_person_name VARCHAR(40) NOT NULL DEFAULT ' ', system_permission CHAR(4) NOT NULL DEFAULT ' ',
 system_begin_date CHAR(8) NOT NULL DEFAULT ' ', system_end_date CHAR(8) NOT NULL DEFAULT ' ', system_password_limit_date CHAR(8) NOT NULL DEFAULT ' ',
 system_error_count INTEGER NOT NULL DEFAULT 0, system_use_date17 CHAR(17) NOT NULL DEFAULT ' ', system_use_computer VARCHAR(30) NOT NULL DEFAULT ' ',
 z_cancel CHAR(1) NOT NULL DEFAULT ' ', z_add CHAR(17) NOT NULL DEFAULT ' ', z_add_person VARCHAR(20) NOT NULL DEFAULT ' ',
 z_add_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_add_job CHAR(10) NOT NULL DEFAULT ' ', z_last CHAR(17) NOT NULL DEFAULT ' ',
 z_last_person VARCHAR(20) NOT NULL DEFAULT ' ', z_last_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_last_job CHAR(10) NOT NULL DEFAULT ' ');
CREATE UNIQUE INDEX IF NOT EXISTS zzzzzz_i_security_table_0 ON i_ii_r.zzzzzz_i_security_table(system_person);

-- job rights of a person
CREATE TABLE IF NOT EXISTS i_ii_r.zzzzzz_i_security_j_table (
 system_person CHAR(20) NOT NULL, system_job CHAR(10) NOT NULL,
 system_begin_date CHAR(8) NOT NULL DEFAULT ' ', system_end_date CHAR(8) NOT NULL DEFAULT ' ',
 system_use_date17 CHAR(17) NOT NULL DEFAULT ' ', system_use_computer VARCHAR(30) NOT NULL DEFAULT ' ',
 z_cancel CHAR(1) NOT NULL DEFAULT ' ', z_add CHAR(17) NOT NULL DEFAULT ' ', z_add_person VARCHAR(20) NOT NULL DEFAULT ' ',
 z_add_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_add_job CHAR(10) NOT NULL DEFAULT ' ', z_last CHAR(17) NOT NULL DEFAULT ' ',
 z_last_person VARCHAR(20) NOT NULL DEFAULT ' ', z_last_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_last_job CHAR(10) NOT NULL DEFAULT ' ');
CREATE UNIQUE INDEX IF NOT EXISTS zzzzzz_i_security_j_table_0 ON i_ii_r.zzzzzz_i_security_j_table(system_person, system_job);

-- groups of a person (G) and jobs of a group (G_J): the code joins them with unqualified names, so no column but Z_ and SYSTEM_GROUP is in both
CREATE TABLE IF NOT EXISTS i_ii_r.zzzzzz_i_security_g_table (
 system_group CHAR(10) NOT NULL, system_person CHAR(20) NOT NULL,
 system_begin_date CHAR(8) NOT NULL DEFAULT ' ', system_end_date CHAR(8) NOT NULL DEFAULT ' ',
 system_use_date17 CHAR(17) NOT NULL DEFAULT ' ', system_use_computer VARCHAR(30) NOT NULL DEFAULT ' ',
 z_cancel CHAR(1) NOT NULL DEFAULT ' ', z_add CHAR(17) NOT NULL DEFAULT ' ', z_add_person VARCHAR(20) NOT NULL DEFAULT ' ',
 z_add_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_add_job CHAR(10) NOT NULL DEFAULT ' ', z_last CHAR(17) NOT NULL DEFAULT ' ',
 z_last_person VARCHAR(20) NOT NULL DEFAULT ' ', z_last_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_last_job CHAR(10) NOT NULL DEFAULT ' ');
CREATE UNIQUE INDEX IF NOT EXISTS zzzzzz_i_security_g_table_0 ON i_ii_r.zzzzzz_i_security_g_table(system_group, system_person);

CREATE TABLE IF NOT EXISTS i_ii_r.zzzzzz_i_security_g_j_table (
 system_group CHAR(10) NOT NULL, system_job CHAR(10) NOT NULL,
 z_cancel CHAR(1) NOT NULL DEFAULT ' ', z_add CHAR(17) NOT NULL DEFAULT ' ', z_add_person VARCHAR(20) NOT NULL DEFAULT ' ',
 z_add_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_add_job CHAR(10) NOT NULL DEFAULT ' ', z_last CHAR(17) NOT NULL DEFAULT ' ',
 z_last_person VARCHAR(20) NOT NULL DEFAULT ' ', z_last_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_last_job CHAR(10) NOT NULL DEFAULT ' ');
CREATE UNIQUE INDEX IF NOT EXISTS zzzzzz_i_security_g_j_table_0 ON i_ii_r.zzzzzz_i_security_g_j_table(system_group, system_job);

-- menu entries: job code MENU0(4) MENU1(2) MENU2(2) MENU3(2)
CREATE TABLE IF NOT EXISTS i_ii_r.zzzzzz_i_menu_table (
 system_lang CHAR(2) NOT NULL, system_menu0 CHAR(4) NOT NULL, system_menu1 CHAR(2) NOT NULL, system_menu2 CHAR(2) NOT NULL, system_menu3 CHAR(2) NOT NULL,
 system_menu VARCHAR(80) NOT NULL DEFAULT ' ', system_security CHAR(1) NOT NULL DEFAULT ' ', system_permission CHAR(4) NOT NULL DEFAULT 'ZZZZ',
 system_test CHAR(4) NOT NULL DEFAULT ' ',
 z_cancel CHAR(1) NOT NULL DEFAULT ' ', z_add CHAR(17) NOT NULL DEFAULT ' ', z_add_person VARCHAR(20) NOT NULL DEFAULT ' ',
 z_add_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_add_job CHAR(10) NOT NULL DEFAULT ' ', z_last CHAR(17) NOT NULL DEFAULT ' ',
 z_last_person VARCHAR(20) NOT NULL DEFAULT ' ', z_last_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_last_job CHAR(10) NOT NULL DEFAULT ' ');
CREATE UNIQUE INDEX IF NOT EXISTS zzzzzz_i_menu_table_0 ON i_ii_r.zzzzzz_i_menu_table(system_lang, system_menu0, system_menu1, system_menu2, system_menu3);

-- !name values kept per computer
CREATE TABLE IF NOT EXISTS i_ii_r.zzzzzz_keep_table (
 system_computer VARCHAR(30) NOT NULL, system_name VARCHAR(30) NOT NULL, system_keep VARCHAR(80) NOT NULL DEFAULT ' ',
 z_cancel CHAR(1) NOT NULL DEFAULT ' ', z_add CHAR(17) NOT NULL DEFAULT ' ', z_add_person VARCHAR(20) NOT NULL DEFAULT ' ',
 z_add_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_add_job CHAR(10) NOT NULL DEFAULT ' ', z_last CHAR(17) NOT NULL DEFAULT ' ',
 z_last_person VARCHAR(20) NOT NULL DEFAULT ' ', z_last_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_last_job CHAR(10) NOT NULL DEFAULT ' ');
CREATE UNIQUE INDEX IF NOT EXISTS zzzzzz_keep_table_0 ON i_ii_r.zzzzzz_keep_table(system_computer, system_name);
-- TEST jobs keep their !names in the same REAL table (sql_dbo_zzzz_real_test runs as the TEST account)
GRANT USAGE ON SCHEMA i_ii_r TO i_ii_t;
GRANT SELECT, INSERT, UPDATE, DELETE ON i_ii_r.zzzzzz_keep_table TO i_ii_t;

-- chart and print definitions (ICHART/IPRINT read them from the schema of the job's REAL/TEST)
CREATE TABLE IF NOT EXISTS i_ii_r.zzzzzz_chart_table (
 system_chart CHAR(20) NOT NULL, system_chart_no INTEGER NOT NULL DEFAULT 0,
 system_chart_key1 CHAR(40) NOT NULL DEFAULT ' ', system_chart_key2 CHAR(40) NOT NULL DEFAULT ' ', system_chart_key3 CHAR(40) NOT NULL DEFAULT ' ',
 system_chart_custom_properties VARCHAR(400) NOT NULL DEFAULT ' ',
 system_chart_data1 VARCHAR(200) NOT NULL DEFAULT ' ', system_chart_data2 VARCHAR(200) NOT NULL DEFAULT ' ',
 system_chart_data3 VARCHAR(200) NOT NULL DEFAULT ' ', system_chart_data4 VARCHAR(200) NOT NULL DEFAULT ' ',
 z_cancel CHAR(1) NOT NULL DEFAULT ' ', z_add CHAR(17) NOT NULL DEFAULT ' ', z_add_person VARCHAR(20) NOT NULL DEFAULT ' ',
 z_add_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_add_job CHAR(10) NOT NULL DEFAULT ' ', z_last CHAR(17) NOT NULL DEFAULT ' ',
 z_last_person VARCHAR(20) NOT NULL DEFAULT ' ', z_last_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_last_job CHAR(10) NOT NULL DEFAULT ' ');
CREATE UNIQUE INDEX IF NOT EXISTS zzzzzz_chart_table_0 ON i_ii_r.zzzzzz_chart_table(system_chart, system_chart_no, system_chart_key1, system_chart_key2, system_chart_key3);

CREATE TABLE IF NOT EXISTS i_ii_r.zzzzzz_print_table (
 system_print CHAR(20) NOT NULL, system_seq INTEGER NOT NULL, system_print_data VARCHAR(2000) NOT NULL DEFAULT ' ',
 z_cancel CHAR(1) NOT NULL DEFAULT ' ', z_add CHAR(17) NOT NULL DEFAULT ' ', z_add_person VARCHAR(20) NOT NULL DEFAULT ' ',
 z_add_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_add_job CHAR(10) NOT NULL DEFAULT ' ', z_last CHAR(17) NOT NULL DEFAULT ' ',
 z_last_person VARCHAR(20) NOT NULL DEFAULT ' ', z_last_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_last_job CHAR(10) NOT NULL DEFAULT ' ');
CREATE UNIQUE INDEX IF NOT EXISTS zzzzzz_print_table_0 ON i_ii_r.zzzzzz_print_table(system_print, system_seq);

-- application table of the data-entry job examples/ITEM010000.TXT (the REAL account's own schema, so the job names it ITEM_TABLE)
CREATE TABLE IF NOT EXISTS i_ii_r.item_table (
 item_code CHAR(10) NOT NULL, item_name VARCHAR(40) NOT NULL DEFAULT ' ', item_price NUMERIC(9,2) NOT NULL DEFAULT 0,
 z_cancel CHAR(1) NOT NULL DEFAULT ' ', z_add CHAR(17) NOT NULL DEFAULT ' ', z_add_person VARCHAR(20) NOT NULL DEFAULT ' ',
 z_add_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_add_job CHAR(10) NOT NULL DEFAULT ' ', z_last CHAR(17) NOT NULL DEFAULT ' ',
 z_last_person VARCHAR(20) NOT NULL DEFAULT ' ', z_last_computer VARCHAR(30) NOT NULL DEFAULT ' ', z_last_job CHAR(10) NOT NULL DEFAULT ' ');
CREATE UNIQUE INDEX IF NOT EXISTS item_table_0 ON i_ii_r.item_table(item_code);

-- fix data (z_n.fix_a): rows ZZZZZZ_FIX / name / value
INSERT INTO i_ii_r.zzzzzz_etc_table(system_key1, system_key2, system_etc) VALUES
 ('ZZZZZZ_FIX', 'ZZZZZZ_VERSION1', '26'),
 ('ZZZZZZ_FIX', 'ZZZZZZ_VERSION2', '1')
ON CONFLICT DO NOTHING;
-- the example menu ITEM000000 (examples/ITEM000000.TXT): its title row and the data-entry job ITEM010000, for persons of mark PERSON
INSERT INTO i_ii_r.zzzzzz_i_menu_table(system_lang, system_menu0, system_menu1, system_menu2, system_menu3, system_menu, system_security, system_permission) VALUES
 ('EN', 'ITEM', '00', '00', '00', 'Items', 'X', 'ZZZZ'),
 ('EN', 'ITEM', '01', '00', '00', 'Item master', 'P', 'ZZZZ')
ON CONFLICT DO NOTHING;
-- the change-password job ZZZZ010121 (examples/I/BIN/ZZZZ010121.TXT) that the login starts for a locked person: an administrator logs in;
-- the CGI page CGI0010000 (examples/I/BIN/CGI0010000.TXT), for persons of mark PERSON
INSERT INTO i_ii_r.zzzzzz_i_menu_table(system_lang, system_menu0, system_menu1, system_menu2, system_menu3, system_menu, system_security, system_permission) VALUES
 ('EN', 'ZZZZ', '01', '01', '21', 'Change password', 'A', 'ZZZZ'),
 ('EN', 'CGI0', '01', '00', '00', 'Items (web)', 'P', 'ZZZZ')
ON CONFLICT DO NOTHING;
RESET ROLE;

-- the TEST schema has its own chart and print tables, owned by the TEST account
CREATE TABLE IF NOT EXISTS i_ii_t.zzzzzz_chart_table (LIKE i_ii_r.zzzzzz_chart_table INCLUDING DEFAULTS);
CREATE UNIQUE INDEX IF NOT EXISTS zzzzzz_chart_table_0 ON i_ii_t.zzzzzz_chart_table(system_chart, system_chart_no, system_chart_key1, system_chart_key2, system_chart_key3);
ALTER TABLE i_ii_t.zzzzzz_chart_table OWNER TO i_ii_t;
CREATE TABLE IF NOT EXISTS i_ii_t.zzzzzz_print_table (LIKE i_ii_r.zzzzzz_print_table INCLUDING DEFAULTS);
CREATE UNIQUE INDEX IF NOT EXISTS zzzzzz_print_table_0 ON i_ii_t.zzzzzz_print_table(system_print, system_seq);
ALTER TABLE i_ii_t.zzzzzz_print_table OWNER TO i_ii_t;
CREATE TABLE IF NOT EXISTS i_ii_t.item_table (LIKE i_ii_r.item_table INCLUDING DEFAULTS);
CREATE UNIQUE INDEX IF NOT EXISTS item_table_0 ON i_ii_t.item_table(item_code);
ALTER TABLE i_ii_t.item_table OWNER TO i_ii_t;
