<%@ Page language="c#" Codebehind="bbstat.aspx.cs" AutoEventWireup="false" Inherits="sellarex.bbstat" %>
<html>
<head><title>论坛统计</title></head>
<body>
<h1>论坛统计</h1>
<p><a href="bbstat.aspx?action=1">今日帖数</a> | <a href="bbstat.aspx?action=2">主题数</a> | <a href="bbstat.aspx?action=3">总帖数</a> | <a href="index.aspx">论坛首页</a></p>
<table border="1">
<asp:Repeater id="bbstat1" runat="server">
<ItemTemplate>
<tr><td><%# Eval("f2_caption") %></td><td><%# Judgenum((int)Eval("f2_todaynum"), (int)Eval("f2_topicnum"), (int)Eval("f2_replynum")) %></td></tr>
</ItemTemplate>
</asp:Repeater>
</table>
<p>统计项目：<%= title %> | 今日帖数：<%= sumthree %> | 主题数：<%= sumone %> | 回复数：<%= sumtwo %></p>
</body>
</html>
