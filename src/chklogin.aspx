<%@ Page language="c#" Codebehind="chklogin.aspx.cs" AutoEventWireup="false" Inherits="sellarex.chklogin" %>
<html>
<head><title>登录失败</title></head>
<body>
<h1>登录失败</h1>
<p>用户名或密码错误。</p>
<a href="logine.aspx">重新登录</a> | <a href="index.aspx">论坛首页</a>
</body>
</html>
