<%@ Page language="c#" Codebehind="edit_article.aspx.cs" AutoEventWireup="false" Inherits="sellarex.edit_article" %>
<html>
<head><title>编辑帖子</title></head>
<body>
<h1>编辑帖子</h1>
<form method="post" action="edit_articleto.aspx">
<input type="hidden" name="f3_id" value="<%= dsPending.Tables[0].Rows[0]["f3_id"] %>">
标题：<input type="text" name="subject" size="50" value="<%= Server.HtmlEncode(dsPending.Tables[0].Rows[0]["f3_motif"].ToString()) %>"><br>
表情：<select name="f3_face"><option value="1">1</option><option value="2">2</option><option value="3">3</option></select><br>
内容：<textarea name="content" rows="10" cols="60"><%= Server.HtmlEncode(dsPending.Tables[0].Rows[0]["f3_content"].ToString()) %></textarea><br>
<input type="submit" value="修改">
</form>
<a href="maintable.aspx?f2_id=<%= powerjudge %>">返回版块</a>
</body>
</html>
