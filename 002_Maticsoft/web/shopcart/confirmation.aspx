<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.shopcart.confirmation" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockcard.ascx" TagName="blockcard" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>确认订单</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <asp:HiddenField ID="hiorderid" runat="server" />
    <h2>确认订单</h2>
    <% if (ordermodel != null && ordermodel.Id > 0) { %>
    <table id="order-details" cellpadding="4" border="1" style="border-collapse:collapse">
        <tr><th>项目</th><th>单价</th><th>数量</th><th>小计</th></tr>
        <% foreach (Maticsoft.Model.orderdetail d in detailbll.Searchorderdetail(ordermodel.Id)) { %>
        <tr><td><a href="/team.aspx?id=<%= d.Teamid %>"><%= GetTeam(d.Teamid.ToString()) %></a></td><td><%= sysmodel.Currency %><%= d.Teamprice %></td><td><%= d.Num %></td><td><%= sysmodel.Currency %><%= d.Teamprice * d.Num %></td></tr>
        <% } %>
    </table>
    <p>运费：<%= sysmodel.Currency %><%= ordermodel.Fare %>　应付总额：<%= sysmodel.Currency %><strong id="order-origin"><%= ordermodel.Origin %></strong></p>
    <uc:blockcard ID="blockcard1" runat="server" />
    <h3>收货信息</h3>
    <table>
        <tr><td>收件人</td><td><input type="text" name="realname" value="<%= HttpUtility.HtmlAttributeEncode(ordermodel.Realname ?? AsUser.Realname ?? "") %>" /></td></tr>
        <tr><td>手机号码</td><td><input type="text" name="mobile" value="<%= HttpUtility.HtmlAttributeEncode(ordermodel.Mobile ?? AsUser.Mobile ?? "") %>" /></td></tr>
        <tr><td>收件地址</td><td><input type="text" name="address" size="60" value="<%= HttpUtility.HtmlAttributeEncode(ordermodel.Address ?? AsUser.Address ?? "") %>" /></td></tr>
        <tr><td>邮政编码</td><td><input type="text" name="zipcode" value="<%= HttpUtility.HtmlAttributeEncode(ordermodel.Zipcode ?? AsUser.Zipcode ?? "") %>" /></td></tr>
    </table>
    <p>附言：<textarea id="txtremark" runat="server" rows="3" cols="60"></textarea></p>
    <p>您的账户余额：<%= sysmodel.Currency %><%= AsUser.Money %></p>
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
    <% } %>
    <p><input type="submit" name="btnadd" value="确认订单，付款" /></p>
    <% } %>
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
