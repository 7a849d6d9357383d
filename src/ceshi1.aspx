<%@ Page language="c#" Codebehind="ceshi1.aspx.cs" AutoEventWireup="false" Inherits="sellarex.ceshi1" %>
<html>
<head><title>已上传的文件</title></head>
<body>
<h1>已上传的文件</h1>
<asp:Label id="globalmessage" runat="server" />
<p><a href="ceshi.aspx">上传测试</a></p>
</body>
</html>
