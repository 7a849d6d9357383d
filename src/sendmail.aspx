<%@ Page language="c#" Codebehind="sendmail.aspx.cs" AutoEventWireup="false" Inherits="sellarex.sendmail" %>
<html>
<head><title>发送邮件</title></head>
<body>
<h1>发送邮件</h1>
<p>邮件已经发送，请查收。</p>
<a href="index.aspx">论坛首页</a>
</body>
</html>
