<%@ Page language="c#" Codebehind="user_board_message.aspx.cs" AutoEventWireup="false" Inherits="sellarex.user_board_message" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>收件箱</title></head>
<body>
<h1>收件箱</h1>
<p><a href="user_board.aspx">用户控制面板</a> | <a href="messagesend.aspx">发短消息</a></p>
<form method="post" action="user_board_messagedel.aspx">
<table border="1">
<tr><th>选择</th><th>状态</th><th>标题</th><th>发件人</th><th>操作</th></tr>
<%= shownone %>
<asp:Repeater id="Repeater1" runat="server">
<ItemTemplate>
<tr><td><input type="checkbox" name="p_id" value="<%# Eval("p_id") %>"></td>
<td><img src="images/<%# JudgeImage(Eval("p_yn")) %>.gif"></td>
<td><a href="user_board_messagedetail.aspx?p_id=<%# Eval("p_id") %>"><%# Server.HtmlEncode(Eval("p_title").ToString()) %></a></td>
<td><%# Server.HtmlEncode(Eval("p_send").ToString()) %></td>
<td><a href="messagedel.aspx?p_id=<%# Eval("p_id") %>">删除</a></td></tr>
</ItemTemplate>
</asp:Repeater>
</table>
<input type="submit" value="删除选中的短消息">
</form>
<form runat="server">
<webdiyer:AspNetPager id="AspNetPager1" runat="server" />
</form>
</body>
</html>
