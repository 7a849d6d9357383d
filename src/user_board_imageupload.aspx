<%@ Page language="c#" Codebehind="user_board_imageupload.aspx.cs" AutoEventWireup="false" Inherits="sellarex.user_board_imageupload" %>
<html>
<head><title>上传头像</title></head>
<body>
<h1>上传头像</h1>
<% if (passshow != "") { %><p>当前头像：<img src="webdesign/userupload/<%= passshow %>"></p><% } %>
<form runat="server" enctype="multipart/form-data">
<input type="file" id="myFile" runat="server">
<input type="submit" id="Upload" runat="server" value="上传"><br>
<asp:Label id="Label1" runat="server" />
</form>
<a href="user_board.aspx">用户控制面板</a>
</body>
</html>
