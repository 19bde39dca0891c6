<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.account.repass" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>找回密码</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <h2>找回密码</h2>
    <p>请输入您注册时使用的Email, 我们将把重设密码的链接发送到该邮箱。</p>
    <p>Email: <input type="text" id="resetemail" runat="server" />
    <input type="submit" id="submit" runat="server" value="重设密码" onserverclick="submit_ServerClick" /></p>
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
