<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.coupon.index" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/MyWebside.ascx" TagName="MyWebside" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockaboutcoupon.ascx" TagName="blockaboutcoupon" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>我的<%= ASSystem.Couponname %></title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<uc:MyWebside ID="MyWebside1" runat="server" />
<div id="coupons" style="float:left;width:70%">
    <h2>我的<%= ASSystem.Couponname %></h2>
    <ul class="filter" style="list-style:none;padding:0">
        <li style="display:inline" <%= GetStyle(consum, "N") %>><a href="index.aspx?consum=N">未使用</a></li>
        <li style="display:inline" <%= GetStyle(consum, "Y") %>><a href="index.aspx?consum=Y">已使用</a></li>
        <li style="display:inline" <%= GetStyle(consum, "expire") %>><a href="index.aspx?consum=expire">已过期</a></li>
    </ul>
    <table class="coupons-table" cellpadding="4">
        <tr><th>项目名称</th><th><%= ASSystem.Couponname %>编号</th><th><%= ASSystem.Couponname %>密码</th><th>有效日期</th><th>状态</th></tr>
        <% foreach (Maticsoft.Model.Coupon c in couponlist) { %>
        <tr>
            <td><a href="/team.aspx?id=<%= c.Team_id %>"><%= GetTeam(c.Team_id.ToString()) %></a></td>
            <td class="coupon-id"><%= c.Id %></td>
            <td class="coupon-secret"><%= c.Secret %></td>
            <td><%= c.Expire_time.ToString("yyyy-MM-dd") %></td>
            <td><%= c.Consume == "Y" ? "已使用" + (c.Consume_time.HasValue ? " " + c.Consume_time.Value.ToString("yyyy-MM-dd") : "") : (c.Expire_time < DateTime.Now ? "已过期" : "未使用") %></td>
        </tr>
        <% } %>
    </table>
    <div class="paginator"><%= strpage %></div>
</div>
<div id="sidebar" style="float:right;width:28%">
    <uc:blockaboutcoupon ID="blockaboutcoupon1" runat="server" />
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
