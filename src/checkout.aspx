<%@ Page language="c#" Codebehind="checkout.aspx.cs" AutoEventWireup="false" Inherits="sellarex.checkout" %>
<html>
<head><title>注册失败</title></head>
<body>
<h1>注册失败</h1>
<p>对不起，该用户名已经被注册！</p>
<a href="adduser.aspx">重新注册</a> | <a href="index.aspx">论坛首页</a>
</body>
</html>
