<%@ Page language="c#" Codebehind="add_articleto.aspx.cs" AutoEventWireup="false" Inherits="sellarex.add_articleto" %>
<html>
<head><title>发帖成功</title></head>
<body>
<h1>发帖成功</h1>
<p>今日发贴 <%= sum3 %> 篇，主题总数 <%= sum1 %> 篇，帖子总数 <%= sum5 %> 篇。</p>
<a href="maintable.aspx?f2_id=<%= Convert.ToInt32(Request.Form["f3_sy"]) %>">返回版块</a> | <a href="index.aspx">论坛首页</a>
</body>
</html>
