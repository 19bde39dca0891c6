<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.biz.settings" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/bizhead.ascx" TagName="bizhead" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>商户资料</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:bizhead ID="bizhead1" runat="server" />
    <h2>商户资料</h2>
    <table>
        <tr><td>用户名</td><td><input type="text" id="partnercreateusername" runat="server" /></td></tr>
        <tr><td>新密码</td><td><input type="password" id="settingspassword" runat="server" /> 不修改请留空</td></tr>
        <tr><td>确认密码</td><td><input type="password" id="settingspasswordconfirm" runat="server" /></td></tr>
        <tr><td>商户名称</td><td><input type="text" id="partnercreatetitle" runat="server" /></td></tr>
        <tr><td>网站地址</td><td><input type="text" id="partnercreatehomepage" runat="server" /></td></tr>
        <tr><td>联系人</td><td><input type="text" id="partnercreatecontact" runat="server" /></td></tr>
        <tr><td>联系电话</td><td><input type="text" id="partnercreatephone" runat="server" /></td></tr>
        <tr><td>手机号码</td><td><input type="text" id="partnercreatemobile" runat="server" /></td></tr>
        <tr><td>商户地址</td><td><input type="text" id="partnercreateaddress" runat="server" /></td></tr>
        <tr><td>位置信息</td><td><textarea id="partnercreatelocation" runat="server" rows="3" cols="50"></textarea></td></tr>
        <tr><td>其他信息</td><td><textarea id="partnercreateother" runat="server" rows="3" cols="50"></textarea></td></tr>
        <tr><td>开户银行</td><td><input type="text" id="partnercreatebankname" runat="server" /></td></tr>
        <tr><td>开户名</td><td><input type="text" id="partnercreatebankuser" runat="server" /></td></tr>
        <tr><td>银行账号</td><td><input type="text" id="partnercreatebankno" runat="server" /></td></tr>
        <tr><td></td><td><input type="submit" id="partnersubmit" runat="server" value="保存" onserverclick="submit_ServerClick" /></td></tr>
    </table>
    <asp:HiddenField ID="hfPwd" runat="server" />
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
