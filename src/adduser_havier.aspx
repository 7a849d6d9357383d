<%@ Page language="c#" Codebehind="adduser_havier.aspx.cs" AutoEventWireup="false" Inherits="sellarex.adduser_havier" %>
<html>
<head><title>注册成功</title></head>
<body>
<h1>注册成功</h1>
<p>欢迎新会员 <%= Server.HtmlEncode(newuser) %>，论坛现有 <%= showpower %> 位会员。</p>
<a href="index.aspx">论坛首页</a> | <a href="user_board.aspx">用户控制面板</a>
</body>
</html>
