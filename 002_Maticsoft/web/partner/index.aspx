<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.partner.index" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blocksubscribe.ascx" TagName="blocksubscribe" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>品牌商户</title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="content" style="float:left;width:70%">
    <h2><%= strWebName %>品牌商户</h2>
    <ul class="nav"><%= strNav %></ul>
    <ul class="partners"><asp:Literal ID="ltpartne" runat="server" /></ul>
    <webdiyer:AspNetPager ID="pager" runat="server" PageSize="10" OnPageChanged="pager_PageChanged" />
</div>
<div id="sidebar" style="float:right;width:28%">
    <uc:blocksubscribe ID="blocksubscribe1" runat="server" />
</div>
<div style="clear:both"></div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
