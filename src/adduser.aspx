<%@ Page language="c#" Codebehind="adduser.aspx.cs" AutoEventWireup="false" Inherits="sellarex.adduser" %>
<html>
<head><title>注册新用户</title></head>
<body>
<h1>注册新用户</h1>
<form runat="server">
<asp:Label id="lblMessage" runat="server" ForeColor="Red" /><br>
用户名：<asp:TextBox id="u_user1" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="u_user1" ErrorMessage="请输入用户名" /><br>
密码：<asp:TextBox id="u_pass1" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="u_pass1" ErrorMessage="请输入密码" /><br>
确认密码：<asp:TextBox id="u_pass2" runat="server" TextMode="Password" />
<asp:RequiredFieldValidator id="RequiredFieldValidator4" runat="server" ControlToValidate="u_pass2" ErrorMessage="请确认密码" />
<asp:CompareValidator id="CompareValidator1" runat="server" ControlToValidate="u_pass2" ControlToCompare="u_pass1" ErrorMessage="两次密码不一致" /><br>
密码提示问题：<asp:TextBox id="u_question" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator5" runat="server" ControlToValidate="u_question" ErrorMessage="请输入问题" /><br>
问题答案：<asp:TextBox id="u_result" runat="server" />
<asp:RequiredFieldValidator id="RequiredFieldValidator7" runat="server" ControlToValidate="u_result" ErrorMessage="请输入答案" /><br>
性别：<asp:RadioButton id="u_msn" runat="server" GroupName="sex" Text="男" Checked="true" /><asp:RadioButton id="u_msn1" runat="server" GroupName="sex" Text="女" /><br>
Email：<asp:TextBox id="u_Email" runat="server" />
<asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="u_Email" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="Email 格式不对" /><br>
地址：<asp:TextBox id="u_Address" runat="server" /><br>
QQ：<asp:TextBox id="u_Oicq" runat="server" Text="0" /><br>
ICQ：<asp:TextBox id="u_icq" runat="server" /><br>
职业：<asp:TextBox id="u_Occupation" runat="server" /><br>
主页：<asp:TextBox id="u_Homepage" runat="server" Text="http://" /><br>
签名：<asp:TextBox id="u_Signature" runat="server" TextMode="MultiLine" /><br>
<asp:Button id="Button1" runat="server" Text="注册" />
</form>
</body>
</html>
