-- Schema and seed of the forum's database. The OleDb stand-in makes App_Data/forum.mdb from this script when that file is missing.
-- Seeded logins: forum user admin / admin123 (grade 1, moderator of board 1); admin panel admin / admin123.
CREATE TABLE usergrade (g_id INTEGER PRIMARY KEY, g_name TEXT COLLATE NOCASE);
CREATE TABLE userinfo (u_id INTEGER PRIMARY KEY AUTOINCREMENT, u_User TEXT COLLATE NOCASE, u_pass TEXT COLLATE NOCASE,
  u_question TEXT COLLATE NOCASE, u_result TEXT COLLATE NOCASE, u_Email TEXT COLLATE NOCASE, u_Address TEXT COLLATE NOCASE,
  u_Oicq TEXT COLLATE NOCASE, u_icq TEXT COLLATE NOCASE, u_Occupation TEXT COLLATE NOCASE, u_Homepage TEXT COLLATE NOCASE,
  u_Signature TEXT COLLATE NOCASE, u_msn TEXT COLLATE NOCASE, u_grade INT NOT NULL DEFAULT 12, u_iflock INT NOT NULL DEFAULT 0,
  u_post INT NOT NULL DEFAULT 0, u_postdel INT NOT NULL DEFAULT 0, u_money INT NOT NULL DEFAULT 0, u_fenshu INT NOT NULL DEFAULT 0,
  u_loginnum INT NOT NULL DEFAULT 0, u_getip TEXT COLLATE NOCASE, u_lastime DATETIME, u_images TEXT COLLATE NOCASE DEFAULT '');
CREATE TABLE admin (id INTEGER PRIMARY KEY AUTOINCREMENT, usercount TEXT COLLATE NOCASE, password TEXT COLLATE NOCASE, power INT NOT NULL DEFAULT 0);
CREATE TABLE forum_2 (f2_id INTEGER PRIMARY KEY AUTOINCREMENT, f2_caption TEXT COLLATE NOCASE, f2_pass INT NOT NULL DEFAULT 0,
  f2_master TEXT COLLATE NOCASE DEFAULT '', f2_todaynum INT NOT NULL DEFAULT 0, f2_yestoday INT NOT NULL DEFAULT 0,
  f2_topicnum INT NOT NULL DEFAULT 0, f2_replynum INT NOT NULL DEFAULT 0, f2_lastpostuser TEXT COLLATE NOCASE,
  f2_lastposttime DATETIME, f2_lasttopic TEXT COLLATE NOCASE, f2_lastrootid INT NOT NULL DEFAULT 0);
CREATE TABLE forum_3 (f3_id INTEGER PRIMARY KEY AUTOINCREMENT, f3_motif TEXT COLLATE NOCASE, f3_content TEXT COLLATE NOCASE,
  f3_face TEXT COLLATE NOCASE, f3_name TEXT COLLATE NOCASE, f3_uip TEXT COLLATE NOCASE, f3_sy INT NOT NULL DEFAULT 0,
  f3_html INT NOT NULL DEFAULT 0, f3_count INT NOT NULL DEFAULT 0, f3_state INT NOT NULL DEFAULT 0, f3_top INT NOT NULL DEFAULT 0,
  f3_distillate INT NOT NULL DEFAULT 0, f3_now DATETIME DEFAULT (datetime('now','localtime')), f3_replynum INT NOT NULL DEFAULT 0,
  f3_replyname TEXT COLLATE NOCASE, f3_date DATETIME DEFAULT (date('now','localtime')), f3_time DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE forum_4 (f4_id INTEGER PRIMARY KEY AUTOINCREMENT, f4_motif TEXT COLLATE NOCASE, f4_content TEXT COLLATE NOCASE,
  f4_face TEXT COLLATE NOCASE, f4_name TEXT COLLATE NOCASE, f4_sy1 INT NOT NULL DEFAULT 0, f4_sy2 INT NOT NULL DEFAULT 0,
  f4_uip TEXT COLLATE NOCASE, f4_html INT NOT NULL DEFAULT 0, f4_date DATETIME DEFAULT (date('now','localtime')),
  f4_time DATETIME DEFAULT (datetime('now','localtime')));
CREATE TABLE forum_5 (p_id INTEGER PRIMARY KEY AUTOINCREMENT, p_take TEXT COLLATE NOCASE, p_send TEXT COLLATE NOCASE,
  p_title TEXT COLLATE NOCASE, p_content TEXT COLLATE NOCASE, p_yn INT NOT NULL DEFAULT 0);
CREATE TABLE favor (a_id INTEGER PRIMARY KEY AUTOINCREMENT, a_syuser TEXT COLLATE NOCASE, a_syf3id INT NOT NULL DEFAULT 0);
CREATE TABLE log (l_id INTEGER PRIMARY KEY AUTOINCREMENT, l_announceid INT NOT NULL DEFAULT 0, l_boardid INT NOT NULL DEFAULT 0,
  l_touser TEXT COLLATE NOCASE, l_username TEXT COLLATE NOCASE, l_content TEXT COLLATE NOCASE, l_ip TEXT COLLATE NOCASE);
CREATE TABLE online (id INTEGER PRIMARY KEY AUTOINCREMENT, username TEXT COLLATE NOCASE, boardid INT NOT NULL DEFAULT 0);
CREATE TABLE user_f2 (um_id INTEGER PRIMARY KEY AUTOINCREMENT, umf2_id INT NOT NULL DEFAULT 0, um_name TEXT COLLATE NOCASE);

INSERT INTO usergrade VALUES (1,'管理员'),(2,'版主'),(3,'论坛元老'),(4,'钻石会员'),(5,'金牌会员'),(6,'银牌会员'),
  (7,'铜牌会员'),(8,'高级会员'),(9,'中级会员'),(10,'初级会员'),(11,'见习会员'),(12,'新手上路');
INSERT INTO admin (usercount,password,power) VALUES ('admin','0192023A7BBD73250516F069DF18B500',8);
INSERT INTO userinfo (u_User,u_pass,u_question,u_result,u_Email,u_Address,u_Oicq,u_icq,u_Occupation,u_Homepage,u_Signature,u_msn,u_grade,u_post)
  VALUES ('admin','7BBD73250516F069','admin','admin','admin@localhost','','0','','','http://','','男',1,1);
INSERT INTO forum_2 (f2_caption,f2_master,f2_topicnum,f2_lastpostuser,f2_lastposttime,f2_lasttopic,f2_lastrootid)
  VALUES ('综合讨论','admin',1,'admin',datetime('now','localtime'),'欢迎来到论坛',1);
INSERT INTO forum_2 (f2_caption) VALUES ('技术交流');
INSERT INTO user_f2 (umf2_id,um_name) VALUES (1,'admin');
INSERT INTO forum_3 (f3_motif,f3_content,f3_face,f3_name,f3_uip,f3_sy) VALUES ('欢迎来到论坛','欢迎大家在这里发帖交流。','1','admin','127.0.0.1',1);
