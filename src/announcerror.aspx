<%@ Page language="c#" Codebehind="announcerror.aspx.cs" AutoEventWireup="false" Inherits="sellarex.announcerror" %>
<html>
<head><title>发帖失败</title></head>
<body>
<h1>发帖失败</h1>
<p>标题或内容为空，或超出规定长度。</p>
<a href="index.aspx">论坛首页</a>
</body>
</html>
