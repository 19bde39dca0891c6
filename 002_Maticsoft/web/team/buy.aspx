<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.team.buy" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>提交订单</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <h2>您的订单</h2>
    <table id="deal-buy-table" cellpadding="4">
        <tr><th>项目</th><th>数量</th><th></th><th>价格</th><th></th><th>总价</th></tr>
        <asp:Literal ID="ltPro" runat="server" />
        <asp:Literal ID="ltExpress" runat="server" />
        <asp:Literal ID="ltTotal" runat="server" />
    </table>
    <p>账户余额：<%= strCurrency %><%= strMoney %></p>
    <asp:Panel ID="pExpress" runat="server" Visible="false">
        <h3>收货信息</h3>
        <table>
            <tr><td>收件人</td><td><input type="text" id="settingsrealname" runat="server" /></td></tr>
            <tr><td>手机号码</td><td><input type="text" id="settingsmobile" runat="server" /></td></tr>
            <tr><td>收件地址</td><td><input type="text" id="settingsaddress" runat="server" size="60" /></td></tr>
            <tr><td>邮政编码</td><td><input type="text" id="settingszipcode" runat="server" /></td></tr>
        </table>
        <% if (!string.IsNullOrEmpty(strExpress)) { %><p>快递说明：<%= strExpress %></p><% } %>
    </asp:Panel>
    <p>附言：<textarea id="txtremark" runat="server" rows="3" cols="60"></textarea></p>
    <p><input type="submit" id="btnbuy" runat="server" value="确认无误，购买" onserverclick="submit_ServerClick" /></p>
    <script type="text/javascript">
    (function () {
        var q = document.getElementById('deal-buy-quantity-input');
        if (!q) return;
        q.onkeyup = q.onchange = function () {
            var n = parseInt(q.value, 10) || 0, max = document.getElementById('num');
            if (max && n > parseInt(max.value, 10)) { n = parseInt(max.value, 10); q.value = n; }
            var price = parseFloat(document.getElementById('deal-buy-price').innerHTML), ff = parseInt(q.getAttribute('ff'), 10) || 0;
            var total = Math.round(price * n * 100) / 100, fee = 0, e = document.getElementById('deal-express-price');
            if (e) { fee = parseFloat(e.getAttribute('v')) || 0; if (ff > 0 && n >= ff && n > 1) fee = 0; e.innerHTML = fee; document.getElementById('deal-express-total').innerHTML = fee; }
            document.getElementById('deal-buy-total').innerHTML = total;
            document.getElementById('deal-buy-total-t').innerHTML = Math.round((total + fee) * 100) / 100;
        };
    })();
    </script>
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
