<%@ Page language="c#" Codebehind="edit_replyarticle.aspx.cs" AutoEventWireup="false" Inherits="sellarex.edit_replyarticle" %>
<html>
<head><title>编辑回复</title></head>
<body>
<h1>编辑回复：<%= Server.HtmlEncode(f3title) %></h1>
<form method="post" action="edit_replyarticleto.aspx">
<input type="hidden" name="f4_id" value="<%= dsPending.Tables[0].Rows[0]["f4_id"] %>">
标题：<input type="text" name="subject" size="50" value="<%= Server.HtmlEncode(dsPending.Tables[0].Rows[0]["f4_motif"].ToString()) %>"><br>
表情：<select name="f3_face"><option value="1">1</option><option value="2">2</option><option value="3">3</option></select><br>
内容：<textarea name="content" rows="10" cols="60"><%= Server.HtmlEncode(dsPending.Tables[0].Rows[0]["f4_content"].ToString()) %></textarea><br>
<input type="submit" value="修改">
</form>
<a href="maintable.aspx?f2_id=<%= powerjudge %>">返回版块</a>
</body>
</html>
