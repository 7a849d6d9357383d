<%@ Page language="c#" Codebehind="ceshi.aspx.cs" AutoEventWireup="false" Inherits="sellarex.ceshi" %>
<html>
<head><title>上传测试</title></head>
<body>
<h1>上传测试</h1>
<form runat="server" enctype="multipart/form-data">
<input type="file" id="myFile" runat="server">
<input type="submit" id="Button1" runat="server" value="上传"><br>
<asp:Label id="Label1" runat="server" />
</form>
<a href="ceshi1.aspx">已上传的文件</a>
</body>
</html>
