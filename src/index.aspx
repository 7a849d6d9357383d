<%@ Page language="c#" %>
<%@ Register TagPrefix="skin" TagName="index" Src="skin/index.ascx" %>
<html>
<head><title>论坛首页</title></head>
<body>
<h1>论坛首页</h1>
<skin:index runat="server" />
<h3>论坛统计</h3>
<%-- Read on each request: Mono does not recompile a page when a file it includes changes. --%>
<%= System.IO.File.ReadAllText(Server.MapPath("Writerfile1.aspx"), System.Text.Encoding.GetEncoding("gb2312")) %>
<%= System.IO.File.ReadAllText(Server.MapPath("Writerfile2.aspx"), System.Text.Encoding.GetEncoding("gb2312")) %>
</body>
</html>
