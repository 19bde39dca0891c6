<%@ Page Language="C#" AutoEventWireup="false" Inherits="DallaVan.Web.shopcart.Service" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>选择支付方式</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <asp:HiddenField ID="hiorderid" runat="server" />
    <h2>选择支付方式</h2>
    <% if (ordermodel != null && ordermodel.Id > 0) { %>
    <table cellpadding="4" border="1" style="border-collapse:collapse">
        <tr><th>项目</th><th>单价</th><th>数量</th></tr>
        <% foreach (Maticsoft.Model.orderdetail d in detailbll.Searchorderdetail(ordermodel.Id)) { %>
        <tr><td><%= GetTeam(d.Teamid.ToString()) %></td><td><%= sysmodel.Currency %><%= d.Teamprice %></td><td><%= d.Num %></td></tr>
        <% } %>
    </table>
    <p>运费：<%= sysmodel.Currency %><%= fare %>　应付总额：<%= sysmodel.Currency %><%= totalprice %></p>
    <% if (payselectexpress) { %><p>收货人：<%= ordermodel.Realname %> <%= ordermodel.Mobile %> <%= ordermodel.Address %></p><% } %>
    <p>附言：<textarea id="txtremark" runat="server" rows="3" cols="60"></textarea></p>
    <p>
    <% if (!string.IsNullOrEmpty(sysmodel.alipaymid)) { %><label><input type="radio" name="paytype" value="alipay" /> 支付宝</label><% } %>
    <% if (!string.IsNullOrEmpty(sysmodel.tenpaymid)) { %><label><input type="radio" name="paytype" value="tenpay" /> 财付通</label><% } %>
    <% if (!string.IsNullOrEmpty(sysmodel.chinabankmid)) { %><label><input type="radio" name="paytype" value="chinabank" /> 网银在线</label><% } %>
    <% if (!string.IsNullOrEmpty(sysmodel.yeepaymid)) { %><label><input type="radio" name="pd_FrpId" value="ICBC-NET" /> 易宝（工商银行）</label><% } %>
    </p>
    <p><input type="submit" name="btnadd" value="确认订单，付款" /></p>
    <% } %>
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
