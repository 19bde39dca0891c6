<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.credit.index" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/MyWebside.ascx" TagName="MyWebside" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockcredit.ascx" TagName="blockcredit" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockcredittip.ascx" TagName="blockcredittip" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>账户余额</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <uc:MyWebside ID="MyWebside1" runat="server" />
    <h2>账户余额</h2>
    <p>您当前的账户余额: <b id="credit-balance"><%= usermodel == null ? "0" : usermodel.Money.ToString("0.##") %></b> 元</p>
    <table id="flow-list">
        <tr><th>时间</th><th>详情</th><th>收支</th><th>金额</th></tr>
        <% foreach (Maticsoft.Model.Flow f in flowlist) { %>
        <tr><td><%= f.Create_time.ToString("yyyy-MM-dd HH:mm") %></td>
            <td><%= Maticsoft.BLL.Flow.GetAction(f.Action) %>
            <% Maticsoft.Model.Order o = string.IsNullOrEmpty(f.Detail_id) ? null : orderbll.GetOrderid(f.Detail_id); %>
            <% if (f.Action == "invite") { %> <%= Getname(f.Detail_id) %><% } else if (o != null) { %> <%= GetTeam(o.Team_id.ToString(), o.Id.ToString()) %><% } %></td>
            <td><%= f.Direction == "income" ? "收入" : "支出" %></td>
            <td><%= f.Money.ToString("0.##") %></td></tr>
        <% } %>
    </table>
    <div class="pager"><%= strpage %></div>
    <h3>充值</h3>
    <p>金额: <input type="text" name="fee" id="charge-fee" />
    <select id="charge-paytype"><option value="alipay">支付宝</option><option value="tenpay">财付通</option><option value="yeepay">易宝</option><option value="chinabank">网银在线</option></select>
    <input type="button" value="充值" onclick="location.href='/order/charge.aspx?fee='+encodeURIComponent(document.getElementById('charge-fee').value)+'&amp;paytype='+document.getElementById('charge-paytype').value" /></p>
    <uc:blockcredit ID="blockcredit1" runat="server" />
    <uc:blockcredittip ID="blockcredittip1" runat="server" />
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
