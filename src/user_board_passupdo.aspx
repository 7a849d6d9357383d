<%@ Page language="c#" Codebehind="user_board_passupdo.aspx.cs" AutoEventWireup="false" Inherits="sellarex.user_board_passupdo" %>
<html>
<head><title><%= showinfor %></title></head>
<body>
<h1><%= showinfor %></h1>
<%= showinfor1 %>
<p><a href="user_board_passup.aspx">修改密码</a> | <a href="user_board.aspx">用户控制面板</a></p>
</body>
</html>
