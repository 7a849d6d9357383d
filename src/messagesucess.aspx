<%@ Page language="c#" Codebehind="messagesucess.aspx.cs" AutoEventWireup="false" Inherits="sellarex.messagesucess" %>
<html>
<head><title>发短消息</title></head>
<body bgcolor="#336699">
<p><%= userjudge1 %></p>
<p><%= userjudge %></p>
<a href="messagesend.aspx">继续发送</a> | <a href="user_board_message.aspx">收件箱</a>
</body>
</html>
