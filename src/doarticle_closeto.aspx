<%@ Page language="c#" Codebehind="doarticle_closeto.aspx.cs" AutoEventWireup="false" Inherits="sellarex.doarticle_closeto" %>
<html>
<head><title>操作成功</title></head>
<body>
<h1>操作成功</h1>
<a href="maintable.aspx?f2_id=<%= Convert.ToInt32(Request.QueryString["f2_id"]) %>">返回版块</a> | <a href="index.aspx">论坛首页</a>
</body>
</html>
