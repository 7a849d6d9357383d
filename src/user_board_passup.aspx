<%@ Page language="c#" Codebehind="user_board_passup.aspx.cs" AutoEventWireup="false" Inherits="sellarex.user_board_passup" %>
<html>
<head><title>修改密码</title></head>
<body>
<h1>修改密码：<%= Server.HtmlEncode(usercookies) %></h1>
<form method="post" action="user_board_passupdo.aspx">
旧密码：<input type="password" name="passold"><br>
新密码：<input type="password" name="passnew"><br>
<input type="submit" value="修改">
</form>
<a href="user_board.aspx">用户控制面板</a>
</body>
</html>
