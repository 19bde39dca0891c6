<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.order.check" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockcard.ascx" TagName="blockcard" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>确认订单</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <asp:HiddenField ID="hiorderid" runat="server" />
    <h2>确认订单</h2>
    <% if (ordermodel != null && ordermodel.Id > 0) { %>
    <table id="order-check" cellpadding="4">
        <tr><th>项目</th><th>数量</th><th>单价</th><th>运费</th><th>代金券</th><th>总价</th></tr>
        <tr>
            <td><%= GetTeam(ordermodel.Team_id.ToString(), ordermodel.Id) %></td>
            <td><%= ordermodel.Quantity %></td>
            <td><%= ASSystem.Currency %><%= ordermodel.Price %></td>
            <td><%= ASSystem.Currency %><%= ordermodel.Fare %></td>
            <td><%= ASSystem.Currency %><%= ordermodel.Card %></td>
            <td>应付总额：<%= ASSystem.Currency %><strong id="order-origin"><%= ordermodel.Origin %></strong></td>
        </tr>
    </table>
    <% if (ordermodel.Express == "Y") { %><p>收货人：<%= ordermodel.Realname %> <%= ordermodel.Mobile %> <%= ordermodel.Address %> <%= ordermodel.Zipcode %></p><% } %>
    <uc:blockcard ID="blockcard1" runat="server" />
    <p>您的账户余额：<%= ASSystem.Currency %><span id="user-money"><%= AsUser.Money %></span></p>
    <% if (AsUser.Money < ordermodel.Origin) { %>
    <h3>选择支付方式</h3>
    <p>
    <% if (!string.IsNullOrEmpty(sysmodel.alipaymid)) { %><label><input type="radio" name="paytype" value="alipay" /> 支付宝</label><% } %>
    <% if (!string.IsNullOrEmpty(sysmodel.tenpaymid)) { %><label><input type="radio" name="paytype" value="tenpay" /> 财付通</label><% } %>
    <% if (!string.IsNullOrEmpty(sysmodel.chinabankmid)) { %><label><input type="radio" name="paytype" value="chinabank" /> 网银在线</label><% } %>
    </p>
    <% if (!string.IsNullOrEmpty(sysmodel.yeepaymid)) { %>
    <p>易宝支付，选择银行：<label><input type="radio" name="pd_FrpId" value="ICBC-NET" /> 工商银行</label> <label><input type="radio" name="pd_FrpId" value="CMBCHINA-NET" /> 招商银行</label></p>
    <% } %>
    <% } else { %>
    <p>您的余额足够支付本单。</p>
    <% } %>
    <p><input type="submit" name="btnadd" value="确认订单，付款" /> <a href="/team/buy.aspx?orderid=<%= ordermodel.Id %>">修改订单</a></p>
    <% } %>
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
