<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_Index_CaiwuJilu" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/indexNav.ascx" TagName="Index" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 财务记录</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:Index ID="Index1" runat="server" />
    <h2>财务记录</h2>
    <ul class="tabs" id="tabs">
        <li><a href="?s=store" <%= GetStyle(type,"store") %>>线下充值</a></li>
        <li><a href="?s=charge" <%= GetStyle(type,"charge") %>>在线充值</a></li>
        <li><a href="?s=cash" <%= GetStyle(type,"cash") %>>现金支付</a></li>
        <li><a href="?s=refund" <%= GetStyle(type,"refund") %>>退款记录</a></li>
    </ul>
    <asp:Literal ID="Literal3" runat="server" />
    <table class="grid" id="ledger">
        <asp:Literal ID="Literal1" runat="server" />
        <asp:Literal ID="Literal2" runat="server" />
    </table>
    <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
