<%@ Page language="c#" Codebehind="logininfor.aspx.cs" AutoEventWireup="false" Inherits="sellarex.logininfor" %>
<html>
<head><title>登录成功</title></head>
<body>
<h1>登录成功</h1>
<p>欢迎您，<%= Request.Cookies["jusername"].Value %>。</p>
<a href="index.aspx">论坛首页</a> | <a href="user_board.aspx">用户控制面板</a>
</body>
</html>
