<%@ Control language="c#" Codebehind="index.ascx.cs" AutoEventWireup="false" Inherits="sellarex.skin.index" %>
<p>
<a href="index.aspx">论坛首页</a> | <a href="reg.aspx">注册</a> | <a href="logine.aspx">登录</a> | <a href="logout.aspx">退出</a> |
<a href="user_board.aspx">用户控制面板</a> | <a href="new_user.aspx?user=u_id">会员列表</a> | <a href="bbstat.aspx?action=1">论坛统计</a> |
<a href="cookies.aspx?hidden=1">隐身</a> | <a href="cookies.aspx?hidden=0">上线</a>
</p>
<table border="1">
<tr><th>论坛版块</th></tr>
<tr><td><a href="maintable.aspx?f2_id=1">综合讨论</a></td></tr>
<tr><td><a href="maintable.aspx?f2_id=2">技术交流</a></td></tr>
</table>
