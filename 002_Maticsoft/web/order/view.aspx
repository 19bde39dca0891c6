<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.order.view" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/MyWebside.ascx" TagName="MyWebside" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>订单详情</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <uc:MyWebside ID="MyWebside1" runat="server" />
    <h2>订单详情</h2>
    <p>订单编号：<%= strOrderID %>　下单时间：<%= strOrderCTime %></p>
    <table id="order-view" cellpadding="4" border="1" style="border-collapse:collapse">
        <tr><th>项目</th><th>单价</th><th></th><th>数量</th><th></th><th>总价</th><th>状态</th></tr>
        <% if (strTeamID != "" && strTeamID != "0") { %>
        <tr><td class="left"><a href="/team.aspx?id=<%= strTeamID %>"><%= strTeamTitle %></a></td><td><%= strCurrency %><%= strPrice %></td><td>x</td><td><%= strQuantity %></td><td>=</td><td class="total"><span class="money"><%= strCurrency %></span><%= strOrigin %></td><td class="status"><%= strState %></td></tr>
        <% } else if (strOrderID != "") { foreach (Maticsoft.Model.orderdetail d in detailbll.Searchorderdetail(int.Parse(strOrderID))) { %>
        <tr><td class="left"><a href="/team.aspx?id=<%= d.Teamid %>"><%= GetTeam(d.Teamid.ToString()) %></a></td><td><%= strCurrency %><%= d.Teamprice %></td><td>x</td><td><%= d.Num %></td><td>=</td><td class="total"><%= strCurrency %><%= d.Teamprice * d.Num %></td><td class="status"><%= strState %></td></tr>
        <% } } %>
        <asp:Literal ID="ltExpress" runat="server" />
        <asp:Literal ID="ltCard" runat="server" />
        <asp:Literal ID="ltState" runat="server" />
    </table>
    <asp:Literal ID="ltCoupon" runat="server" />
    <asp:Literal ID="ltExpressInfo" runat="server" />
    <asp:Literal ID="ltPickUp" runat="server" />
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
