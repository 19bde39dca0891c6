<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.account.referdone" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/MyWebside.ascx" TagName="MyWebside" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>已返利的好友</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <uc:MyWebside ID="MyWebside1" runat="server" />
    <h2>我的邀请</h2>
    <p><a href="/account/referpending.aspx">未购买</a> | <a href="/account/refer-done.aspx">已返利</a> | <a href="/account/invite.aspx">邀请好友</a></p>
    <p>邀请链接: <%= strWebSite %>/?r=<%= strUserID %></p>
    <table id="refer-list"><asp:Literal ID="ltRefer" runat="server" /></table>
    <webdiyer:AspNetPager ID="pager" runat="server" PageSize="10" OnPageChanged="pager_PageChanged" />
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
