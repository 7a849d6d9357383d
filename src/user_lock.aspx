<%@ Page language="c#" Codebehind="user_lock.aspx.cs" AutoEventWireup="false" Inherits="sellarex.user_lock" %>
<html>
<head><title>帐号已锁定</title></head>
<body>
<h1>帐号已锁定</h1>
<p>您的帐号已被锁定，不能登录。</p>
<a href="index.aspx">论坛首页</a>
</body>
</html>
