<%@ Page language="c#" Codebehind="edit_replyarticleto.aspx.cs" AutoEventWireup="false" Inherits="sellarex.edit_replyarticleto" %>
<html>
<head><title>修改成功</title></head>
<body>
<h1>修改成功</h1>
<p>回复已由<%= judgeupdater %>修改。</p>
<a href="maintable.aspx?f2_id=<%= powerjudge %>">返回版块</a> | <a href="index.aspx">论坛首页</a>
</body>
</html>
