<%@ Page language="c#" Codebehind="user_infor.aspx.cs" AutoEventWireup="false" Inherits="sellarex.user_infor" %>
<html>
<head><title>用户资料</title></head>
<body>
<% System.Data.DataRow u = dsPending.Tables[0].Rows[0]; %>
<h1>用户资料：<%= Server.HtmlEncode(u["u_User"].ToString()) %></h1>
<% if (u["u_images"].ToString() != "") { %><img src="webdesign/userupload/<%= u["u_images"] %>"><% } %>
<table border="1">
<tr><td>等级</td><td><%= u["g_name"] %></td></tr>
<tr><td>性别</td><td><%= Server.HtmlEncode(u["u_msn"].ToString()) %></td></tr>
<tr><td>Email</td><td><%= Server.HtmlEncode(u["u_Email"].ToString()) %></td></tr>
<tr><td>主页</td><td><%= Server.HtmlEncode(u["u_Homepage"].ToString()) %></td></tr>
<tr><td>签名</td><td><%= Server.HtmlEncode(u["u_Signature"].ToString()) %></td></tr>
<tr><td>发帖</td><td><%= u["u_post"] %></td></tr>
<tr><td>积分</td><td><%= u["u_fenshu"] %></td></tr>
<tr><td>金钱</td><td><%= u["u_money"] %></td></tr>
<tr><td>删帖率</td><td><%= upostdel %>%</td></tr>
</table>
<h3>最近发表的主题（共 <%= showarticle %> 篇）</h3>
<p><%= norecord %></p>
<table border="1">
<asp:Repeater id="userarticle" runat="server">
<ItemTemplate>
<tr><td><a href="reply_article.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>"><%# Eval("f3_motif") %></a></td><td><%# Eval("f3_now") %></td></tr>
</ItemTemplate>
</asp:Repeater>
</table>
<h3>论坛职务（<%= showpower %>）</h3>
<p><%= nopower %></p>
<asp:Repeater id="userpower" runat="server">
<ItemTemplate>
<a href="maintable.aspx?f2_id=<%# Eval("umf2_id") %>">版块 <%# Eval("umf2_id") %> 版主</a><br>
</ItemTemplate>
</asp:Repeater>
<p><a href="index.aspx">论坛首页</a></p>
</body>
</html>
