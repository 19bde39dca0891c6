<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.order.charge" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>账户充值</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
</form>
<h2>账户充值</h2>
<% if (string.IsNullOrEmpty(money) || string.IsNullOrEmpty(paytype)) { %>
<form id="charge" method="get" action="/order/charge.aspx">
    <p>充值金额：<input type="text" name="fee" value="<%= HttpUtility.HtmlAttributeEncode(money ?? "") %>" /> <%= ASSystem.Currency %></p>
    <p>
    <% if (!string.IsNullOrEmpty(sysmodel.alipaymid)) { %><label><input type="radio" name="paytype" value="alipay" /> 支付宝</label><% } %>
    <% if (!string.IsNullOrEmpty(sysmodel.tenpaymid)) { %><label><input type="radio" name="paytype" value="tenpay" /> 财付通</label><% } %>
    <% if (!string.IsNullOrEmpty(sysmodel.chinabankmid)) { %><label><input type="radio" name="paytype" value="chinabank" /> 网银在线</label><% } %>
    <% if (!string.IsNullOrEmpty(sysmodel.yeepaymid)) { %><label><input type="radio" name="paytype" value="yeepay" /> 易宝支付</label><% } %>
    </p>
    <p><input type="submit" value="充值" /></p>
</form>
<% } else {
    string payid = string.IsNullOrEmpty(orderid) ? Maticsoft.BLL.Order.orderid(AsUser.Id.ToString()) : orderid;
    string text = HttpUtility.HtmlAttributeEncode(Pid ?? ""); %>
<p>充值金额：<%= ASSystem.Currency %><strong id="charge-amount"><%= Amt %></strong></p>
<% if (paytype == "alipay") { %>
<form id="alipay" method="post" action="/order/alipay/pay.aspx">
    <input type="hidden" name="out_trade_no" value="<%= payid %>" />
    <input type="hidden" name="subject" value="<%= text %>" />
    <input type="hidden" name="body" value="<%= text %>" />
    <input type="hidden" name="total_fee" value="<%= HttpUtility.HtmlAttributeEncode(Amt) %>" />
    <input type="submit" value="前往支付宝支付" />
</form>
<% } else if (paytype == "yeepay") { %>
<form id="yeepay" method="post" action="/order/yeepay/Req.aspx">
    <input type="hidden" name="p2_Order" value="<%= payid %>" />
    <input type="hidden" name="p3_Amt" value="<%= HttpUtility.HtmlAttributeEncode(Amt) %>" />
    <input type="hidden" name="p5_Pid" value="<%= text %>" />
    <input type="hidden" name="p6_Pcat" value="charge" />
    <input type="hidden" name="p7_Pdesc" value="<%= text %>" />
    <input type="hidden" name="pa_MP" value="<%= HttpUtility.HtmlAttributeEncode(UserName ?? "") %>" />
    <input type="hidden" name="pd_FrpId" value="<%= HttpUtility.HtmlAttributeEncode(pd_FrpId ?? "") %>" />
    <input type="submit" value="前往易宝支付" />
</form>
<% } else if (paytype == "tenpay") { %>
<form id="tenpay" method="post" action="/order/tenpay/calbackUrl.aspx">
    <input type="hidden" name="out_trade_no" value="<%= payid %>" />
    <input type="hidden" name="total_fee" value="<%= HttpUtility.HtmlAttributeEncode(Amt) %>" />
    <input type="hidden" name="subject" value="<%= text %>" />
    <input type="submit" value="前往财付通支付" />
</form>
<% } else if (paytype == "chinabank") { %>
<form id="chinabank" method="post" action="/order/chinabank/Send.aspx">
    <input type="hidden" name="out_trade_no" value="<%= payid %>" />
    <input type="hidden" name="total_fee" value="<%= HttpUtility.HtmlAttributeEncode(Amt) %>" />
    <input type="hidden" name="subject" value="<%= text %>" />
    <input type="hidden" name="remark2" value="<%= HttpUtility.HtmlAttributeEncode(UserName ?? "") %>" />
    <input type="submit" value="前往网银在线支付" />
</form>
<% } } %>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
