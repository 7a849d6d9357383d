<%@ Page language="c#" Codebehind="maintable.aspx.cs" AutoEventWireup="false" Inherits="sellarex.maintable" %>
<%@ Register TagPrefix="webdiyer" Namespace="Wuqi.Webdiyer" Assembly="AspNetPager" %>
<html>
<head><title><%= title %></title></head>
<body>
<h1><%= title %></h1>
<p><a href="index.aspx">论坛首页</a> | 版主：<%= getModerator(master) %></p>
<p>在线：客人 <%= showpower %> 人，会员 <%= showpower2 %> 人 | 今日帖数：<%= todaynum %> | 昨日帖数：<%= yestoday %></p>
<p><a href="add_article.aspx?f2_id=<%= Request.QueryString["f2_id"] %>">发表新帖</a> |
<a href="query_article.aspx?type=1&f2_id=<%= Request.QueryString["f2_id"] %>">精华区</a></p>
<form method="get" action="query_article.aspx">
<input type="hidden" name="type" value="2"><input type="hidden" name="f2_id" value="<%= Request.QueryString["f2_id"] %>">
标题：<input type="text" name="title"> <input type="submit" value="搜索标题">
</form>
<form method="get" action="query_article.aspx">
<input type="hidden" name="type" value="3"><input type="hidden" name="f2_id" value="<%= Request.QueryString["f2_id"] %>">
作者：<input type="text" name="f3_name"> <input type="submit" value="搜索作者">
</form>
<form runat="server">
<table border="1">
<tr><th>状态</th><th>主题</th><th>作者</th><th>回复</th><th>最后回复</th><th>时间</th><th>操作</th></tr>
<%= shownone %>
<asp:Repeater id="Repeater1" runat="server">
<ItemTemplate>
<tr>
<td><img src="images/<%# JudgeImage(Eval("f3_top").ToString(), Eval("f3_distillate").ToString(), Eval("f3_state").ToString(), (int)Eval("f3_replynum")) %>"></td>
<td><%# FilterBadWords(Eval("f3_motif").ToString()) %></td>
<td><a href="user_infor.aspx?u_user=<%# Server.UrlEncode(Eval("f3_name").ToString()) %>"><%# Server.HtmlEncode(Eval("f3_name").ToString()) %></a></td>
<td><%# Eval("f3_replynum") %></td>
<td><%# GetReply(Eval("f3_replyname")) %></td>
<td><%# Eval("f3_now") %></td>
<td><a href="reply_article.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>">回复</a>
<a href="reply_article.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>&reply=2">引用</a>
<a href="edit_article.aspx?f3_id=<%# Eval("f3_id") %>">编辑</a>
<a href="user_favordadd.aspx?f3_id=<%# Eval("f3_id") %>">收藏</a>
<a href="doarticle_close.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>&type=1">锁定</a>
<a href="doarticle_close.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>&type=2">解锁</a>
<a href="doarticle_close.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>&type=3">提升</a>
<a href="doarticle_close.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>&type=4">删除</a>
<a href="doarticle_close.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>&type=6">固顶</a>
<a href="doarticle_close.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>&type=7">总固顶</a>
<a href="doarticle_close.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>&type=8">解除固顶</a>
<a href="doarticle_close.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>&type=9">奖惩</a>
<a href="doarticle_close.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>&type=10">精华</a>
<a href="doarticle_close.aspx?f3_id=<%# Eval("f3_id") %>&f2_id=<%# Eval("f3_sy") %>&type=11">取消精华</a></td>
</tr>
</ItemTemplate>
</asp:Repeater>
</table>
<webdiyer:AspNetPager id="AspNetPager1" runat="server" />
</form>
</body>
</html>
