<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.about.pagetext" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>关于我们</title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="content">
    <h2>关于我们</h2>
    <ul class="nav"><%= strNav %></ul>
    <div class="page-text"><%= strValue %></div>
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
