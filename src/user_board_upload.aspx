<%@ Page language="c#" Codebehind="user_board_upload.aspx.cs" AutoEventWireup="false" Inherits="sellarex.user_board_upload" %>
<html>
<head><title>上传头像</title></head>
<body>
<h1>上传头像：<%= Server.HtmlEncode(usercookies) %></h1>
<p>头像支持 GIF、JPG、JPEG 格式，不能大于 15K。</p>
<a href="user_board_imageupload.aspx">上传头像</a> | <a href="user_board.aspx">用户控制面板</a>
</body>
</html>
