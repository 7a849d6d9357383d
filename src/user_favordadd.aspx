<%@ Page language="c#" Codebehind="user_favordadd.aspx.cs" AutoEventWireup="false" Inherits="sellarex.user_favordadd" %>
<html>
<head><title>收藏帖子</title></head>
<body bgcolor="#336699">
<p><%= userjudge1 %></p>
<p><%= userjudge %></p>
<a href="user_board_favord.aspx">收藏夹</a> | <a href="index.aspx">论坛首页</a>
</body>
</html>
