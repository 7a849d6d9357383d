<%@ Page language="c#" Codebehind="doarticle_close.aspx.cs" AutoEventWireup="false" Inherits="sellarex.doarticle_close" %>
<html>
<head><title>主题管理：<%= aboutype %></title></head>
<body>
<h1>主题管理：<%= aboutype %>《<%= Server.HtmlEncode(f3title) %>》</h1>
<form method="get" action="doarticle_close.aspx">
<input type="hidden" name="f3_id" value="<%= Convert.ToInt32(Request.QueryString["f3_id"]) %>">
<input type="hidden" name="f2_id" value="<%= Convert.ToInt32(Request.QueryString["f2_id"]) %>">
<input type="hidden" name="type" value="<%= Server.HtmlEncode(Request.QueryString["type"]) %>">
<input type="hidden" name="action" value="action">
原因：<input type="text" name="title"><br>
说明：<input type="text" name="content"><br>
<input type="checkbox" name="checkbox" value="checkbox">不改变积分和金钱<br>
积分：<input type="text" name="dofenshu" value="0"> 金钱：<input type="text" name="domoney" value="0"><br>
<input type="checkbox" name="ismsg" value="1">发短消息通知作者：<input type="text" name="msg"><br>
<input type="submit" value="确定">
</form>
<a href="maintable.aspx?f2_id=<%= Convert.ToInt32(Request.QueryString["f2_id"]) %>">返回版块</a>
</body>
</html>
