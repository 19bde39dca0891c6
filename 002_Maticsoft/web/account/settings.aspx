<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.account.settings" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/MyWebside.ascx" TagName="MyWebside" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockcredit.ascx" TagName="blockcredit" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockcredittip.ascx" TagName="blockcredittip" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>账户设置</title>
</head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <uc:MyWebside ID="MyWebside1" runat="server" />
    <h2>账户设置</h2>
    <% if (strMoney != "") { %><p>账户余额: <%= strCurrency %><%= strMoney %></p><% } %>
    <table>
        <tr><td>Email</td><td><input type="text" id="emails" runat="server" /></td></tr>
        <tr><td>用户名</td><td><input type="text" id="username" runat="server" readonly="readonly" /></td></tr>
        <tr><td>头像</td><td><img id="avatar" runat="server" alt="头像" width="64" /> <input type="file" id="upload_image" runat="server" /> 512KB以内的 jpg/gif/png/bmp</td></tr>
        <tr><td>新密码</td><td><input type="password" id="password" runat="server" /> 不修改请留空</td></tr>
        <tr><td>确认密码</td><td><input type="password" id="passwordconfirm" runat="server" /></td></tr>
        <tr><td>真实姓名</td><td><input type="text" id="realname" runat="server" /></td></tr>
        <tr><td>性别</td><td><select id="gender" runat="server"><option value="M">男</option><option value="F">女</option></select></td></tr>
        <tr><td>手机号码</td><td><input type="text" id="mobile" runat="server" /></td></tr>
        <tr><td>QQ</td><td><input type="text" id="qq" runat="server" /></td></tr>
        <tr><td>所在城市</td><td><select id="city" runat="server"></select></td></tr>
        <tr><td>收件地址</td><td><input type="text" id="address" runat="server" size="50" /></td></tr>
        <tr><td>邮政编码</td><td><input type="text" id="zipcode" runat="server" /></td></tr>
        <tr><td></td><td><input type="submit" id="submit" runat="server" value="更改" onserverclick="submit_ServerClick" /></td></tr>
    </table>
    <asp:HiddenField ID="hID" runat="server" />
    <asp:HiddenField ID="hPwd" runat="server" />
    <asp:HiddenField ID="hfManger" runat="server" />
    <uc:blockcredit ID="blockcredit1" runat="server" />
    <uc:blockcredittip ID="blockcredittip1" runat="server" />
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
