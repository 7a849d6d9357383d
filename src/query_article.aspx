<%@ Page language="c#" Codebehind="query_article.aspx.cs" AutoEventWireup="false" Inherits="sellarex.query_article" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title><%= dotitle %></title></head>
<body>
<h1><%= dotitle %></h1>
<p><a href="maintable.aspx?f2_id=<%= Convert.ToInt32(Request.QueryString["f2_id"]) %>">返回版块</a> | <a href="index.aspx">论坛首页</a></p>
<form runat="server">
<table border="1">
<tr><th>状态</th><th>主题</th><th>作者</th><th>回复</th><th>最后回复</th><th>时间</th></tr>
<%= message %>
<asp:Repeater id="Repeater1" runat="server">
<ItemTemplate>
<tr>
<td><img src="images/<%# JudgeImage(Eval("f3_top").ToString(), Eval("f3_distillate").ToString(), Eval("f3_state").ToString(), (int)Eval("f3_replynum")) %>"></td>
<td><a href="reply_article.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>"><%# Eval("f3_motif") %></a></td>
<td><a href="user_infor.aspx?u_user=<%# Server.UrlEncode(Eval("f3_name").ToString()) %>"><%# Server.HtmlEncode(Eval("f3_name").ToString()) %></a></td>
<td><%# Eval("f3_replynum") %></td>
<td><%# GetReply(Eval("f3_replyname")) %></td>
<td><%# Eval("f3_now") %></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<webdiyer:AspNetPager id="AspNetPager1" runat="server" />
</form>
</body>
</html>
