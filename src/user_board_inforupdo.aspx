<%@ Page language="c#" Codebehind="user_board_inforupdo.aspx.cs" AutoEventWireup="false" Inherits="sellarex.user_board_inforupdo" %>
<html>
<head><title>修改成功</title></head>
<body>
<h1>修改成功</h1>
<p>您的资料已经修改。</p>
<a href="user_board_inforup.aspx">查看资料</a> | <a href="user_board.aspx">用户控制面板</a>
</body>
</html>
