<%@ Page language="c#" Codebehind="user_board_post.aspx.cs" AutoEventWireup="false" Inherits="sellarex.user_board_post" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title>我的帖子</title></head>
<body>
<h1>我的帖子</h1>
<p><a href="user_board.aspx">用户控制面板</a></p>
<form runat="server">
<table border="1">
<tr><th>状态</th><th>主题</th><th>回复</th><th>最后回复</th><th>时间</th></tr>
<asp:Repeater id="Repeater1" runat="server">
<ItemTemplate>
<tr>
<td><img src="images/<%# JudgeImage(Eval("f3_top").ToString(), Eval("f3_distillate").ToString(), Eval("f3_state").ToString(), (int)Eval("f3_replynum")) %>"></td>
<td><a href="reply_article.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>"><%# Eval("f3_motif") %></a></td>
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
