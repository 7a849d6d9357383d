<%@ Page language="c#" Codebehind="user_board_messagedel.aspx.cs" AutoEventWireup="false" Inherits="sellarex.user_board_messagedel" %>
<html>
<head><title>删除成功</title></head>
<body>
<h1>删除成功</h1>
<p>短消息已经删除。</p>
<a href="user_board_message.aspx">收件箱</a> | <a href="user_board.aspx">用户控制面板</a>
</body>
</html>
