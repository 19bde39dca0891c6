<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.help.link" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>友情链接</title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="content">
    <h2>友情链接</h2>
    <ul class="logo-links"><asp:Literal ID="ltImg" runat="server" /></ul>
    <ul class="text-links"><asp:Literal ID="ltTitle" runat="server" /></ul>
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
