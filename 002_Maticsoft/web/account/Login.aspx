<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.account.login" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>登录</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <h2>登录</h2>
    <table>
        <tr><td>用户名/Email</td><td><input type="text" name="username" /></td></tr>
        <tr><td>密码</td><td><input type="password" name="password" /> <a href="/account/repass.aspx">忘记密码?</a></td></tr>
        <tr><td></td><td><input type="submit" value="登录" /></td></tr>
    </table>
    <p>还没有账户? <a href="/account/signup.aspx">注册</a></p>
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
