<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.account.reset" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>重设密码</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <h2>重设密码</h2>
    <p>新密码: <input type="password" name="password" /></p>
    <p>确认密码: <input type="password" name="passwordconfirm" /></p>
    <p><input type="submit" name="resetsubmit" value="重设密码" /></p>
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
