<%@ Page language="c#" %>
<html>
<head><title>用户登录</title></head>
<body>
<h1>用户登录</h1>
<form method="post" action="chklogin.aspx">
用户名：<input type="text" name="username"><br>
密码：<input type="password" name="password"><br>
保存：<select name="CookieDate"><option value="0">不保存</option><option value="1">一天</option><option value="30">一个月</option><option value="365">一年</option></select><br>
隐身：<select name="hidden"><option value="0">否</option><option value="1">是</option></select><br>
<input type="submit" value="登录">
</form>
<a href="reg.aspx">注册</a> | <a href="index.aspx">论坛首页</a>
</body>
</html>
