<%@ Page language="c#" Codebehind="user_board_inforup.aspx.cs" AutoEventWireup="false" Inherits="sellarex.user_board_inforup" %>
<html>
<head><title>修改资料</title></head>
<body>
<h1>修改资料：<%= Server.HtmlEncode(usercookies) %></h1>
<% System.Data.DataRow u = dsPending.Tables[0].Rows[0]; %>
<form method="post" action="user_board_inforupdo.aspx">
性别：<input type="radio" name="umale" value="男"<%= u["u_msn"].ToString() == "女" ? "" : " checked" %>>男
<input type="radio" name="umale" value="女"<%= u["u_msn"].ToString() == "女" ? " checked" : "" %>>女<br>
Email：<input type="text" name="uemail" value="<%= Server.HtmlEncode(u["u_Email"].ToString()) %>"><br>
地址：<input type="text" name="uaddress" value="<%= Server.HtmlEncode(u["u_Address"].ToString()) %>"><br>
QQ：<input type="text" name="uoicq" value="<%= Server.HtmlEncode(u["u_Oicq"].ToString()) %>"><br>
ICQ：<input type="text" name="uicq" value="<%= Server.HtmlEncode(u["u_icq"].ToString()) %>"><br>
职业：<input type="text" name="uopp" value="<%= Server.HtmlEncode(u["u_Occupation"].ToString()) %>"><br>
主页：<input type="text" name="uhome" value="<%= Server.HtmlEncode(u["u_Homepage"].ToString()) %>"><br>
签名：<textarea name="usign" rows="4" cols="50"><%= Server.HtmlEncode(u["u_Signature"].ToString()) %></textarea><br>
<input type="submit" value="修改">
</form>
<a href="user_board.aspx">用户控制面板</a>
</body>
</html>
