<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.order.index" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/MyWebside.ascx" TagName="MyWebside" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockaboutorder.ascx" TagName="blockaboutorder" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>我的订单</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <uc:MyWebside ID="MyWebside1" runat="server" />
    <div style="float:left;width:70%">
    <h2>我的订单</h2>
    <p>筛选：<a href="index.aspx" <%= GetStyle(pay, "") %>>全部</a> <a href="index.aspx?pay=unpay" <%= GetStyle(pay, "unpay") %>>未付款</a> <a href="index.aspx?pay=pay" <%= GetStyle(pay, "pay") %>>已付款</a></p>
    <table id="order-list" cellpadding="4" border="1" style="border-collapse:collapse">
        <tr><th>项目</th><th>数量</th><th>总价</th><th>状态</th><th>操作</th></tr>
        <% foreach (Maticsoft.Model.Order o in orderlist) { %>
        <tr id="order-<%= o.Id %>">
            <td><%= GetTeam(o.Team_id.ToString(), o.Id.ToString()) %></td>
            <td><%= o.Quantity %></td>
            <td><%= ASSystem.Currency %><%= o.Origin %></td>
            <td><%= o.State == "pay" ? "已付款" : (Gettuan(o.Team_id, o.State) ? "已过期" : "未付款") %></td>
            <td><a href="/order/view.aspx?id=<%= o.Id %>">详情</a>
            <% if (o.State == "unpay" && !Gettuan(o.Team_id, o.State)) { %>
                | <a href="/order/check.aspx?orderid=<%= o.Id %>">付款</a>
                <% if (o.Team_id > 0) { %>| <a href="/team/buy.aspx?orderid=<%= o.Id %>">修改</a><% } %>
            <% } %></td>
        </tr>
        <% } %>
    </table>
    <%= strpage %>
    </div>
    <div style="float:right;width:28%">
        <uc:blockaboutorder ID="blockaboutorder1" runat="server" />
    </div>
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
