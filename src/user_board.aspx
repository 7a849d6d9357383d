<%@ Page language="c#" Codebehind="user_board.aspx.cs" AutoEventWireup="false" Inherits="sellarex.user_board" %>
<html>
<head><title>用户控制面板</title></head>
<body>
<h1>用户控制面板：<%= Server.HtmlEncode(usercookies) %></h1>
<p><a href="index.aspx">论坛首页</a> | <a href="user_board_message.aspx">收件箱</a> | <a href="messagesend.aspx">发短消息</a> |
<a href="user_board_favord.aspx">收藏夹</a> | <a href="user_board_post.aspx">我的帖子</a> | <a href="user_board_inforup.aspx">修改资料</a> |
<a href="user_board_passup.aspx">修改密码</a> | <a href="user_board_upload.aspx">上传头像</a></p>
<p><%= messagejudge %></p>
<table border="1">
<tr><td>Email</td><td><%= Server.HtmlEncode(dsPending.Tables[0].Rows[0]["u_Email"].ToString()) %></td></tr>
<tr><td>等级</td><td><%= dsPending.Tables[0].Rows[0]["u_grade"] %></td></tr>
<tr><td>发帖</td><td><%= dsPending.Tables[0].Rows[0]["u_post"] %></td></tr>
<tr><td>积分</td><td><%= dsPending.Tables[0].Rows[0]["u_fenshu"] %></td></tr>
<tr><td>金钱</td><td><%= dsPending.Tables[0].Rows[0]["u_money"] %></td></tr>
<tr><td>登录次数</td><td><%= dsPending.Tables[0].Rows[0]["u_loginnum"] %></td></tr>
</table>
<h3>最近的短消息（共 <%= showarticle %> 条）</h3>
<p><%= norecord %></p>
<table border="1">
<asp:Repeater id="usernews" runat="server">
<ItemTemplate>
<tr><td><img src="images/<%# JudgeImage(Eval("p_yn")) %>.gif"></td>
<td><a href="user_board_messagedetail.aspx?p_id=<%# Eval("p_id") %>"><%# Server.HtmlEncode(Eval("p_title").ToString()) %></a></td>
<td><%# Server.HtmlEncode(Eval("p_send").ToString()) %></td></tr>
</ItemTemplate>
</asp:Repeater>
</table>
<h3>最近发表的主题（共 <%= showpower %> 篇）</h3>
<p><%= nopower %></p>
<table border="1">
<asp:Repeater id="userpower" runat="server">
<ItemTemplate>
<tr><td><a href="reply_article.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>"><%# Eval("f3_motif") %></a></td><td><%# Eval("f3_now") %></td></tr>
</ItemTemplate>
</asp:Repeater>
</table>
</body>
</html>
