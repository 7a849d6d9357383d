<%@ Page language="c#" Codebehind="user_board_favord.aspx.cs" AutoEventWireup="false" Inherits="sellarex.user_board_favord" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>收藏夹</title></head>
<body>
<h1>收藏夹</h1>
<p><a href="user_board.aspx">用户控制面板</a></p>
<form runat="server">
<table border="1">
<tr><th>状态</th><th>主题</th><th>作者</th><th>回复</th><th>时间</th><th>操作</th></tr>
<%= shownone %>
<asp:Repeater id="Repeater1" runat="server">
<ItemTemplate>
<tr>
<td><img src="images/<%# JudgeImage(Eval("f3_top").ToString(), Eval("f3_distillate").ToString(), Eval("f3_state").ToString(), (int)Eval("f3_replynum")) %>"></td>
<td><a href="reply_article.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>"><%# Eval("f3_motif") %></a></td>
<td><a href="user_infor.aspx?u_user=<%# Server.UrlEncode(Eval("f3_name").ToString()) %>"><%# Server.HtmlEncode(Eval("f3_name").ToString()) %></a></td>
<td><%# Eval("f3_replynum") %></td>
<td><%# Eval("f3_now") %></td>
<td><a href="user_board_favorddel.aspx?a_id=<%# Eval("a_id") %>">删除</a></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<webdiyer:AspNetPager id="AspNetPager1" runat="server" />
</form>
</body>
</html>
