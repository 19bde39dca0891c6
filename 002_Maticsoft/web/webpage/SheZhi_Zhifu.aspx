<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_SheZhi_Zhifu" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/SheZhi.ascx" TagName="SheZhi" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 支付设置</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:SheZhi ID="SheZhi1" runat="server" />
    <h2>支付设置</h2>
    <table class="grid">
        <tr><th>支付宝合作者ID</th><td><input type="text" name="alipay_mid" value="<%= HttpUtility.HtmlAttributeEncode(alipay_mid) %>" size="60" /></td></tr>
        <tr><th>支付宝密钥</th><td><input type="text" name="alipay_sec" value="<%= HttpUtility.HtmlAttributeEncode(alipay_sec) %>" size="60" /></td></tr>
        <tr><th>支付宝账户</th><td><input type="text" name="alipay_acc" value="<%= HttpUtility.HtmlAttributeEncode(alipay_acc) %>" size="60" /></td></tr>
        <tr><th>易宝商户号</th><td><input type="text" name="yeepay_mid" value="<%= HttpUtility.HtmlAttributeEncode(yeepay_mid) %>" size="60" /></td></tr>
        <tr><th>易宝密钥</th><td><input type="text" name="yeepay_sec" value="<%= HttpUtility.HtmlAttributeEncode(yeepay_sec) %>" size="60" /></td></tr>
        <tr><th>网银在线商户号</th><td><input type="text" name="chinabank_mid" value="<%= HttpUtility.HtmlAttributeEncode(chinabank_mid) %>" size="60" /></td></tr>
        <tr><th>网银在线密钥</th><td><input type="text" name="chinabank_sec" value="<%= HttpUtility.HtmlAttributeEncode(chinabank_sec) %>" size="60" /></td></tr>
        <tr><th>财付通商户号</th><td><input type="text" name="tenpay_mid" value="<%= HttpUtility.HtmlAttributeEncode(tenpay_mid) %>" size="60" /></td></tr>
        <tr><th>财付通密钥</th><td><input type="text" name="tenpay_sec" value="<%= HttpUtility.HtmlAttributeEncode(tenpay_sec) %>" size="60" /></td></tr>
        <tr><th>支付宝防钓鱼</th><td><input type="text" name="alipay_anti_phishing" value="<%= HttpUtility.HtmlAttributeEncode(_system["alipay_anti_phishing"]) %>" /></td></tr>
        <tr><th>支付宝担保交易</th><td><input type="text" name="alipay_SecuredTransactions" value="<%= HttpUtility.HtmlAttributeEncode(_system["alipay_SecuredTransactions"]) %>" /></td></tr>
        <tr><th>支付宝手动担保交易</th><td><input type="text" name="alipay_Manual_SecuredTransactions" value="<%= HttpUtility.HtmlAttributeEncode(_system["alipay_Manual_SecuredTransactions"]) %>" /></td></tr>
    </table>
    <input type="submit" value="保存" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
