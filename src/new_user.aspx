<%@ Page language="c#" Codebehind="new_user.aspx.cs" AutoEventWireup="false" Inherits="sellarex.new_user" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title><%= showinfor %></title></head>
<body>
<h1><%= showinfor %></h1>
<p><a href="new_user.aspx?user=u_id">所有用户</a> | <a href="new_user.aspx?user=u_post">发贴排行</a> | <a href="index.aspx">论坛首页</a></p>
<form id="repeater" runat="server">
<table border="1">
<tr><th>用户名</th><th>等级</th><th>发帖</th><th>Email</th><th>主页</th><th>QQ</th></tr>
<asp:Repeater id="Repeater1" runat="server">
<ItemTemplate>
<tr><td><a href="user_infor.aspx?u_user=<%# Server.UrlEncode(Eval("u_User").ToString()) %>"><%# Server.HtmlEncode(Eval("u_User").ToString()) %></a></td>
<td><%# Eval("g_name") %></td><td><%# Eval("u_post") %></td><td><%# Server.HtmlEncode(Eval("u_Email").ToString()) %></td>
<td><%# judgehomepageerply(Eval("u_Homepage")) %></td><td><%# judgeq(Eval("u_Oicq")) %></td></tr>
</ItemTemplate>
</asp:Repeater>
</table>
<webdiyer:AspNetPager id="AspNetPager1" runat="server" />
</form>
</body>
</html>
