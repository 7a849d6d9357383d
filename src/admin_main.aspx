<%@ Page language="c#" Codebehind="admin_main.aspx.cs" AutoEventWireup="false" Inherits="sellarex.admin_main" %>
<html>
<head><title>论坛管理</title></head>
<body>
<h1>论坛管理</h1>
<p>管理员 <%= Server.HtmlEncode(Convert.ToString(Session["admjian"])) %> 已登录。</p>
<a href="index.aspx">论坛首页</a>
</body>
</html>
