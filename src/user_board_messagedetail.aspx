<%@ Page language="c#" Codebehind="user_board_messagedetail.aspx.cs" AutoEventWireup="false" Inherits="sellarex.user_board_messagedetail" %>
<html>
<head><title>阅读短消息</title></head>
<body>
<h1><%= Server.HtmlEncode(dsPending.Tables[0].Rows[0]["p_title"].ToString()) %></h1>
<p>发件人：<%= Server.HtmlEncode(dsPending.Tables[0].Rows[0]["p_send"].ToString()) %></p>
<p><%= Server.HtmlEncode(dsPending.Tables[0].Rows[0]["p_content"].ToString()) %></p>
<a href="messagesend.aspx">回复</a> | <a href="messagedel.aspx?p_id=<%= dsPending.Tables[0].Rows[0]["p_id"] %>">删除</a> | <a href="user_board_message.aspx">收件箱</a>
</body>
</html>
