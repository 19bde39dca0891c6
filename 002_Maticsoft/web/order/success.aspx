<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.order.success" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>支付结果</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <asp:HiddenField ID="hidorderid" runat="server" />
    <% if (type == 1) { %>
    <h2 id="pay-result">购买成功！</h2>
    <p>订单号：<%= ordermodel.Id %>，项目：<%= GetTeam(teamid, ordermodel.Id) %></p>
    <p>支付金额：<%= ASSystem.Currency %><%= ordermodel.Origin %>，状态：<%= ordermodel.State == "pay" ? "已付款" : "未付款" %></p>
    <p><a href="/order/view.aspx?id=<%= ordermodel.Id %>">查看订单详情</a> | <a href="/order/index.aspx">我的订单</a></p>
    <% } else if (type == 2) { %>
    <h2 id="pay-result">充值成功！</h2>
    <p><a href="/order/index.aspx">我的订单</a></p>
    <% } else { %>
    <h2 id="pay-result">没有找到这笔支付，如已付款请稍后刷新本页。</h2>
    <% } %>
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
