<%@ Page Language="C#" AutoEventWireup="true" Inherits="DallaVan.Web.order.chinabank.Send" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>网银在线支付</title>
</head>
<body onload="document.forms['E_FORM'].submit()">
<form name="E_FORM" method="post" action="<%= Payment.Gateway.Address("chinabank") %>PayGate">
    <input type="hidden" name="v_mid" value="<%= HttpUtility.HtmlAttributeEncode(v_mid) %>" />
    <input type="hidden" name="v_oid" value="<%= HttpUtility.HtmlAttributeEncode(v_oid) %>" />
    <input type="hidden" name="v_amount" value="<%= HttpUtility.HtmlAttributeEncode(v_amount) %>" />
    <input type="hidden" name="v_moneytype" value="<%= HttpUtility.HtmlAttributeEncode(v_moneytype) %>" />
    <input type="hidden" name="v_url" value="<%= HttpUtility.HtmlAttributeEncode(v_url) %>" />
    <input type="hidden" name="v_md5info" value="<%= HttpUtility.HtmlAttributeEncode(v_md5info) %>" />
    <input type="hidden" name="remark1" value="<%= HttpUtility.HtmlAttributeEncode(remark1) %>" />
    <input type="hidden" name="remark2" value="<%= HttpUtility.HtmlAttributeEncode(remark2) %>" />
    <input type="hidden" name="v_rcvname" value="<%= HttpUtility.HtmlAttributeEncode(v_rcvname) %>" />
    <input type="hidden" name="v_rcvaddr" value="<%= HttpUtility.HtmlAttributeEncode(v_rcvaddr) %>" />
    <input type="hidden" name="v_rcvtel" value="<%= HttpUtility.HtmlAttributeEncode(v_rcvtel) %>" />
    <input type="hidden" name="v_rcvpost" value="<%= HttpUtility.HtmlAttributeEncode(v_rcvpost) %>" />
    <input type="hidden" name="v_rcvemail" value="<%= HttpUtility.HtmlAttributeEncode(v_rcvemail) %>" />
    <input type="hidden" name="v_rcvmobile" value="<%= HttpUtility.HtmlAttributeEncode(v_rcvmobile) %>" />
    <input type="hidden" name="v_ordername" value="<%= HttpUtility.HtmlAttributeEncode(v_ordername) %>" />
    <input type="hidden" name="v_orderaddr" value="<%= HttpUtility.HtmlAttributeEncode(v_orderaddr) %>" />
    <input type="hidden" name="v_ordertel" value="<%= HttpUtility.HtmlAttributeEncode(v_ordertel) %>" />
    <input type="hidden" name="v_orderpost" value="<%= HttpUtility.HtmlAttributeEncode(v_orderpost) %>" />
    <input type="hidden" name="v_orderemail" value="<%= HttpUtility.HtmlAttributeEncode(v_orderemail) %>" />
    <input type="hidden" name="v_ordermobile" value="<%= HttpUtility.HtmlAttributeEncode(v_ordermobile) %>" />
    <input type="hidden" name="pmode_id" value="<%= HttpUtility.HtmlAttributeEncode(pmode_id) %>" />
    <noscript><input type="submit" value="前往网银在线支付" /></noscript>
</form>
</body>
</html>
