<%@ Page language="c#" Codebehind="user_board_favorddel.aspx.cs" AutoEventWireup="false" Inherits="sellarex.user_board_favorddel" %>
<html>
<head><title>删除成功</title></head>
<body>
<h1>删除成功</h1>
<p>帖子已从收藏夹删除。</p>
<a href="user_board_favord.aspx">收藏夹</a> | <a href="user_board.aspx">用户控制面板</a>
</body>
</html>
