<%@ Page language="c#" Codebehind="power_error.aspx.cs" AutoEventWireup="false" Inherits="sellarex.power_error" %>
<html>
<head><title>权限不足</title></head>
<body>
<h1>权限不足</h1>
<p>您没有权限进行此操作，或没有填写操作原因。</p>
<a href="index.aspx">论坛首页</a>
</body>
</html>
