<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_User_Bianji" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/YongHu.ascx" TagName="YongHu" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 编辑用户</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:YongHu ID="YongHu11" runat="server" />
    <h2>编辑用户 <%= curUser["Username"] %></h2>
    <input type="hidden" id="Hidden1" runat="server" />
    <table class="form">
        <tr><th>Email</th><td><input type="text" id="email" runat="server" /></td></tr>
        <tr><th>用户名</th><td><input type="text" id="username" runat="server" /></td></tr>
        <tr><th>真实姓名</th><td><input type="text" id="realname" runat="server" /></td></tr>
        <tr><th>QQ</th><td><input type="text" id="qq" runat="server" /></td></tr>
        <tr><th>新密码</th><td><input type="text" id="password" runat="server" /> <span id="SPAN1" runat="server">不修改请留空</span></td></tr>
        <tr><th>邮编</th><td><input type="text" id="zipcode" runat="server" onserverchange="zipcode_ServerChange" /></td></tr>
        <tr><th>地址</th><td><input type="text" id="address" runat="server" /></td></tr>
        <tr><th>手机</th><td><input type="text" id="mobile" runat="server" /></td></tr>
        <tr><th>手机验证码</th><td><input type="text" id="secret" runat="server" /></td></tr>
        <tr><th>管理员</th><td><input type="text" id="manager" runat="server" maxlength="1" /> Y 是管理员, N 不是</td></tr>
    </table>
    <input type="submit" id="submit" runat="server" value="保存" onserverclick="submit_ServerClick" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
