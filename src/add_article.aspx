<%@ Page language="c#" Codebehind="add_article.aspx.cs" AutoEventWireup="false" Inherits="sellarex.add_article" %>
<html>
<head><title>发表新帖</title></head>
<body>
<h1>发表新帖</h1>
<form method="post" action="add_articleto.aspx">
<input type="hidden" name="f3_name" value="<%= Server.HtmlEncode(usercookies) %>">
<input type="hidden" name="f3_sy" value="<%= Server.HtmlEncode(Request.QueryString["f2_id"]) %>">
标题：<input type="text" name="subject" size="50"><br>
表情：<select name="f3_face"><option value="1">1</option><option value="2">2</option><option value="3">3</option></select><br>
内容：<textarea name="content" rows="10" cols="60"></textarea><br>
HTML：<select name="f3_html"><option value="">开</option><option value="0">关</option></select><br>
<input type="submit" value="发表">
</form>
<a href="maintable.aspx?f2_id=<%= Server.HtmlEncode(Request.QueryString["f2_id"]) %>">返回版块</a>
</body>
</html>
