<%@ Page language="c#" %>
<%@ Register TagPrefix="skin" TagName="index" Src="skin/index.ascx" %>
<html>
<head><title>论坛首页</title></head>
<body>
<h1>论坛首页</h1>
<skin:index runat="server" />
<h3>论坛统计</h3>
<!--#include file="Writerfile1.aspx"-->
<!--#include file="Writerfile2.aspx"-->
</body>
</html>
