<%@ Page language="c#" Codebehind="reg.aspx.cs" AutoEventWireup="false" Inherits="sellarex.reg" %>
<html>
<head><title>注册条款</title></head>
<body>
<h1>注册条款</h1>
<p>请遵守国家法律法规，不得发表违法、侮辱或攻击他人的言论。</p>
<a href="adduser.aspx">同意，注册新用户</a> | <a href="index.aspx">不同意，返回首页</a>
</body>
</html>
