<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.order.pay" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>付款</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <h2>付款</h2>
    <p>项目：<%= Pid %></p>
    <p>订单总额：<%= ASSystem.Currency %><%= ordermodel.Origin %>，需支付：<%= ASSystem.Currency %><strong id="pay-amount"><%= Amt %></strong></p>
    <% if (service == "credit") { %>
    <p><input type="submit" name="pay" value="使用账户余额支付" /></p>
    <% } %>
</form>
<% string text = HttpUtility.HtmlAttributeEncode(Pid ?? ""), desc = HttpUtility.HtmlAttributeEncode(Utils.Helper.SubString(Utils.Helper.GetString(Pdesc, string.Empty), 100)); %>
<% if (service == "alipay") { %>
<form id="alipay" method="post" action="/order/alipay/pay.aspx">
    <input type="hidden" name="out_trade_no" value="<%= ordermodel.Pay_id %>" />
    <input type="hidden" name="subject" value="<%= text %>" />
    <input type="hidden" name="body" value="<%= desc %>" />
    <input type="hidden" name="total_fee" value="<%= Amt %>" />
    <input type="submit" value="前往支付宝支付" />
</form>
<% } else if (service == "yeepay") { %>
<form id="yeepay" method="post" action="/order/yeepay/Req.aspx">
    <input type="hidden" name="p2_Order" value="<%= ordermodel.Pay_id %>" />
    <input type="hidden" name="p3_Amt" value="<%= Amt %>" />
    <input type="hidden" name="p5_Pid" value="<%= text %>" />
    <input type="hidden" name="p6_Pcat" value="<%= HttpUtility.HtmlAttributeEncode(pcat ?? "") %>" />
    <input type="hidden" name="p7_Pdesc" value="<%= desc %>" />
    <input type="hidden" name="pa_MP" value="<%= HttpUtility.HtmlAttributeEncode(UserName ?? "") %>" />
    <input type="hidden" name="pd_FrpId" value="<%= HttpUtility.HtmlAttributeEncode(pd_FrpId ?? "") %>" />
    <input type="submit" value="前往易宝支付" />
</form>
<% } else if (service == "tenpay") { %>
<form id="tenpay" method="post" action="/order/tenpay/calbackUrl.aspx">
    <input type="hidden" name="out_trade_no" value="<%= ordermodel.Pay_id %>" />
    <input type="hidden" name="total_fee" value="<%= Amt %>" />
    <input type="hidden" name="subject" value="<%= text %>" />
    <input type="submit" value="前往财付通支付" />
</form>
<% } else if (service == "chinabank") { %>
<form id="chinabank" method="post" action="/order/chinabank/Send.aspx">
    <input type="hidden" name="out_trade_no" value="<%= ordermodel.Pay_id %>" />
    <input type="hidden" name="total_fee" value="<%= Amt %>" />
    <input type="hidden" name="subject" value="<%= text %>" />
    <input type="hidden" name="remark2" value="<%= HttpUtility.HtmlAttributeEncode(UserName ?? "") %>" />
    <input type="hidden" name="v_rcvname" value="<%= HttpUtility.HtmlAttributeEncode(ordermodel.Realname ?? "") %>" />
    <input type="hidden" name="v_rcvaddr" value="<%= HttpUtility.HtmlAttributeEncode(ordermodel.Address ?? "") %>" />
    <input type="hidden" name="v_rcvmobile" value="<%= HttpUtility.HtmlAttributeEncode(ordermodel.Mobile ?? "") %>" />
    <input type="hidden" name="v_rcvpost" value="<%= HttpUtility.HtmlAttributeEncode(ordermodel.Zipcode ?? "") %>" />
    <input type="submit" value="前往网银在线支付" />
</form>
<% } %>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</body>
</html>
