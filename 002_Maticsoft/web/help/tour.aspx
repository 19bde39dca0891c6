<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.help.tour" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockbusiness.ascx" TagName="blockbusiness" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockvote.ascx" TagName="blockvote" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blocksubscribe.ascx" TagName="blocksubscribe" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>玩转团购</title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="content" style="float:left;width:70%">
    <h2>玩转<%= strWebName %></h2>
    <ul class="nav"><%= strNav %></ul>
    <div class="page-text"><%= strValue %></div>
</div>
<div id="sidebar" style="float:right;width:28%">
    <uc:blockbusiness ID="blockbusiness1" runat="server" />
    <uc:blockvote ID="blockvote1" runat="server" />
    <uc:blocksubscribe ID="blocksubscribe1" runat="server" />
</div>
<div style="clear:both"></div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
