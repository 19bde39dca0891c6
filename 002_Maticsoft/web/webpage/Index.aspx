<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_Index_Index" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/indexNav.ascx" TagName="Index" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 首页</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:Index ID="Index1" runat="server" />
    <h2>本周统计</h2>
<%
    string[] days = { "周一", "周二", "周三", "周四", "周五", "周六", "周日" };
    object[][] rows = {
        new object[] { "新用户", UserDay, UserDaySum },
        new object[] { "订单数", OrderDay, OrderDaySum },
        new object[] { "已付款订单", OrderDay_Pay, OrderDay_PaySum },
        new object[] { "未付款订单", OrderDay_UnPay, OrderDay_UnPaySum },
        new object[] { "售出数量", count, countSum },
        new object[] { "订单总额", money, moneySum },
        new object[] { "实际收款", realPay, realPaySum },
        new object[] { "余额支付金额", Yue, YueSum },
        new object[] { "支付宝金额", alipay, alipaySum },
        new object[] { "易宝金额", yeepay, yeepaySum },
        new object[] { "财付通金额", tenpay, tenpaySum },
        new object[] { "网银在线金额", chinabank, chinabankSum },
        new object[] { "货到付款金额", guanli, guanliSum },
        new object[] { "余额支付订单", yue, yueSum },
        new object[] { "支付宝订单", zhifubao, zhifubaoSum },
        new object[] { "易宝订单", yibao, yibaoSum },
        new object[] { "财付通订单", caifutong, caifutongSum },
        new object[] { "网银在线订单", wangyin, wangyinSum },
    };
%>
    <table class="grid" id="week">
        <tr><th></th><% for (int k = 0; k < 7; k++) { %><th <%= color[k] %>><%= days[k] %></th><% } %><th>合计</th></tr>
        <% foreach (object[] row in rows) { string[] values = (string[])row[1]; %>
        <tr><th><%= row[0] %></th><% for (int k = 0; k < 7; k++) { %><td <%= color[k] %>><%= values[k] %></td><% } %><td><%= row[2] %></td></tr>
        <% } %>
    </table>
    <h2>网站总计</h2>
    <table class="grid" id="totals">
        <tr><th>项目总数</th><td><%= strTotalTeam %></td></tr>
        <tr><th>用户总数</th><td><%= strUserTotal %></td></tr>
        <tr><th>订单总数</th><td><%= strOrderTotal %></td></tr>
        <tr><th>邮件订阅数</th><td><%= strEmailTotal %></td></tr>
    </table>
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
