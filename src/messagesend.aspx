<%@ Page language="c#" Codebehind="messagesend.aspx.cs" AutoEventWireup="false" Inherits="sellarex.messagesend" %>
<html>
<head><title>发短消息</title></head>
<body>
<h1>发短消息</h1>
<form method="post" action="messagesucess.aspx">
收件人：<input type="text" name="jtake"><br>
标题：<input type="text" name="jtitle" size="50"><br>
内容：<textarea name="jcontent" rows="8" cols="60"></textarea><br>
<input type="submit" value="发送">
</form>
<a href="user_board.aspx">用户控制面板</a>
</body>
</html>
