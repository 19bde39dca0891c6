<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.account.signup" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>注册</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <h2>注册</h2>
    <table>
        <tr><td>Email</td><td><input type="text" name="email" id="signup-email" /> 登录及找回密码用</td></tr>
        <tr><td>用户名</td><td><input type="text" name="username" id="signup-username" /> 4-16个字符, 一个汉字为两个字符</td></tr>
        <tr><td>密码</td><td><input type="password" name="password" /></td></tr>
        <tr><td>确认密码</td><td><input type="password" name="passwordconfirm" /></td></tr>
        <tr><td>手机号码</td><td><input type="text" name="mobile" /></td></tr>
        <tr><td>所在城市</td><td><select id="city" runat="server"></select></td></tr>
        <tr><td></td><td><label><input type="checkbox" name="subscribe" value="1" checked="checked" /> 订阅每日最新团购信息</label></td></tr>
        <tr><td></td><td><input type="submit" id="loginsubmit" runat="server" value="注册" onserverclick="btnRist_Click" /></td></tr>
    </table>
    <p>已有账户? <a href="/account/Login.aspx">登录</a></p>
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
