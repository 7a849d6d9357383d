<%@ Page language="c#" Codebehind="admin_jianlogin.aspx.cs" AutoEventWireup="false" Inherits="sellarex.admin_jianlogin" %>
<html>
<head><title>管理员登录</title></head>
<body>
<h1>管理员登录</h1>
<form runat="server">
<asp:Label id="Label1" runat="server" Text="管理员：" /><asp:TextBox id="username" runat="server" /><br>
<asp:Label id="Label2" runat="server" Text="密码：" /><asp:TextBox id="password" runat="server" TextMode="Password" /><br>
<asp:Button id="Button1" runat="server" Text="登录" />
</form>
<asp:HyperLink id="HyperLink1" runat="server" NavigateUrl="index.aspx" Text="论坛首页" />
</body>
</html>
