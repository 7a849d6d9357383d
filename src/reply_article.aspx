<%@ Page language="c#" Codebehind="reply_article.aspx.cs" AutoEventWireup="false" Inherits="sellarex.reply_article" %>
<html>
<head><title>回复：<%= Server.HtmlEncode(f3title) %></title></head>
<body>
<h1>回复：<%= Server.HtmlEncode(f3title) %></h1>
<form method="post" action="reply_articleto.aspx">
<input type="hidden" name="f3_name" value="<%= Server.HtmlEncode(usercookies) %>">
<input type="hidden" name="f2_sy" value="<%= Convert.ToInt32(Request.QueryString["f2_id"]) %>">
<input type="hidden" name="f3_sy" value="<%= Convert.ToInt32(Request.QueryString["f3_id"]) %>">
标题：<input type="text" name="subject" size="50" value="<%= Server.HtmlEncode(f3title) %>"><br>
表情：<select name="f3_face"><option value="1">1</option><option value="2">2</option><option value="3">3</option></select><br>
内容：<textarea name="content" rows="10" cols="60"><%= Server.HtmlEncode(freply) %></textarea><br>
HTML：<select name="f3_html"><option value="">开</option><option value="0">关</option></select><br>
<input type="submit" value="回复">
</form>
<a href="maintable.aspx?f2_id=<%= Convert.ToInt32(Request.QueryString["f2_id"]) %>">返回版块</a>
</body>
</html>
