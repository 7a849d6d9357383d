<%@ Page language="c#" Codebehind="reply_articleto.aspx.cs" AutoEventWireup="false" Inherits="sellarex.reply_articleto" %>
<html>
<head><title>回复成功</title></head>
<body>
<h1>回复成功</h1>
<p>您回复了《<%= Server.HtmlEncode(lastmotif) %>》。</p>
<a href="maintable.aspx?f2_id=<%= Convert.ToInt32(Request.Form["f2_sy"]) %>">返回版块</a> | <a href="index.aspx">论坛首页</a>
</body>
</html>
