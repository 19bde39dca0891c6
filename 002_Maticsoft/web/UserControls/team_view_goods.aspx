<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.team_view_goods1" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockshare.ascx" TagName="blockshare" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockothersseconds.ascx" TagName="blockothersseconds" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockinvitenotice.ascx" TagName="blockinvitenotice" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockinvite.ascx" TagName="blockinvite" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blocksidebulletin.ascx" TagName="blocksidebulletin" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockflv.ascx" TagName="blockflv" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockask.ascx" TagName="blockask" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockvote.ascx" TagName="blockvote" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockbusiness.ascx" TagName="blockbusiness" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blocksubscribe.ascx" TagName="blocksubscribe" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>今日热销</title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="deal" style="float:left;width:70%">
    <h2><%= strtitle %>：<a href="<%= ResolveUrl("~/team.aspx?id=" + team["Id"]) %>"><%= team["Title"] %></a></h2>
    <table cellpadding="4">
        <tr><td>团购价</td><td><strong><%= ASSystem.Currency %><%= GetMoney(team["Team_price"]) %></strong></td></tr>
        <tr><td>原价</td><td><del><%= ASSystem.Currency %><%= GetMoney(team["Market_price"]) %></del></td></tr>
        <tr><td>折扣</td><td><%= Utils.WebSiteHelper.GetDiscount(CurrentTeam.Market_price, CurrentTeam.Team_price) %></td></tr>
        <tr><td>节省</td><td><%= ASSystem.Currency %><%= GetMoney(CurrentTeam.Market_price - CurrentTeam.Team_price) %></td></tr>
    </table>
    <div class="deal-buy">
    <% if (state == Maticsoft.Web.TeamState.none) { %>
        <p>尚未开始，开始时间：<%= team["Begin_time"] %> <a class="buy" href="<%= buyUrl %>">抢购</a></p>
    <% } else if (over) { %>
        <p>团购已结束（<%= overtime.ToString("yyyy-MM-dd HH:mm") %>）：<%= teamstatestring == "failure" ? "团购失败，未达到最低团购人数" : "团购成功" %></p>
    <% } else if (teamstatestring == "soldout") { %>
        <p>已卖光</p>
    <% } else { %>
        <p>
        <% if (order.Count > 0) { %>
            您有一个未付款的订单，<a class="buy" href="<%= ResolveUrl("~/order/check.aspx?orderid=" + order["Id"]) %>">去付款</a>
        <% } else { %>
            <a class="buy" href="<%= buyUrl %>" style="font-size:1.5em">抢购</a>
        <% } %>
        </p>
        <p>剩余时间：<span class="counter" diff="<%= difftimefix %>"><%= team["End_time"] %> 结束</span></p>
    <% } %>
    </div>
    <div class="deal-status">
    <% if (CurrentTeam.Now_number < CurrentTeam.Min_number && !over) { %>
        <p><%= team["Now_number"] %> 人已购买，还差 <%= CurrentTeam.Min_number - CurrentTeam.Now_number %> 人成团（最低 <%= team["Min_number"] %> 人）</p>
        <div style="width:190px;border:1px solid #999"><div style="width:<%= Math.Min(size, 190) %>px;height:8px;background:#f60"></div></div>
    <% } else { %>
        <p><%= team["Now_number"] %> 人已购买<%= teamstatestring == "success" ? "，团购成功" : "" %><%= CurrentTeam.Max_number > 0 ? "（限量 " + CurrentTeam.Max_number + " 份）" : "" %></p>
    <% } %>
    <% if (orderlist.Count > 0) { %><p>您已购买过本单 <%= orderlist.Count %> 次</p><% } %>
    </div>
    <uc:blockshare ID="blockshare1" runat="server" />
    <% if (team["Image"] != "") { %><p><img src="<%= team["Image"] %>" alt="" style="max-width:440px" /></p><% } %>
    <div class="deal-summary"><%= team["Summary"] %></div>
    <% if (team["Notice"] != "") { %><h3>特别提示</h3><div><%= team["Notice"] %></div><% } %>
    <h3>本单详情</h3>
    <div class="deal-detail"><%= team["Detail"] %></div>
    <% if (team["Image1"] != "") { %><p><img src="<%= team["Image1"] %>" alt="" style="max-width:440px" /></p><% } %>
    <% if (team["Image2"] != "") { %><p><img src="<%= team["Image2"] %>" alt="" style="max-width:440px" /></p><% } %>
    <% if (team["Userreview"] != "") { %><h3>他们说</h3><div><%= team["Userreview"] %></div><% } %>
    <% if (team["Systemreview"] != "") { %><h3><%= ASSystem.abbreviation %>说</h3><div><%= team["Systemreview"] %></div><% } %>
    <div class="deal-partner">
        <h3>商家信息</h3>
        <p><strong><%= partner["Title"] %></strong></p>
        <% if (partner["Homepage"] != "") { %><p><a href="<%= partner["Homepage"] %>" target="_blank"><%= partner["Homepage"] %></a></p><% } %>
        <% if (partner["Address"] != "") { %><p>地址：<%= partner["Address"] %></p><% } %>
        <% if (partner["Phone"] != "") { %><p>电话：<%= partner["Phone"] %></p><% } %>
        <div><%= partner["Location"] %></div>
    </div>
    <h3>本单答疑</h3>
    <ul><%= ListAsk() %></ul>
</div>
<div id="sidebar" style="float:right;width:28%">
    <uc:blockflv ID="blockflv1" runat="server" />
    <uc:blockask ID="blockask1" runat="server" />
    <uc:blockinvite ID="blockinvite1" runat="server" />
    <uc:blockinvitenotice ID="blockinvitenotice1" runat="server" />
    <uc:blocksidebulletin ID="blockbulletin1" runat="server" />
    <uc:blockothersseconds ID="blockothersseconds1" runat="server" />
    <uc:blockvote ID="blockvote1" runat="server" />
    <uc:blockbusiness ID="blockbusiness1" runat="server" />
    <uc:blocksubscribe ID="blocksubscribe1" runat="server" />
</div>
<div style="clear:both"></div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
<script type="text/javascript">
(function () {
    var spans = document.getElementsByTagName("span"), list = [], start = new Date().getTime();
    for (var i = 0; i < spans.length; i++) if (spans[i].className == "counter") list.push(spans[i]);
    function tick() {
        for (var i = 0; i < list.length; i++) {
            var left = Math.floor((parseInt(list[i].getAttribute("diff"), 10) - (new Date().getTime() - start)) / 1000);
            if (left < 0) left = 0;
            var d = Math.floor(left / 86400), h = Math.floor(left % 86400 / 3600), m = Math.floor(left % 3600 / 60), s = left % 60;
            list[i].innerHTML = (d > 0 ? d + "天" : "") + h + "小时" + m + "分" + s + "秒";
        }
    }
    if (list.length) { tick(); setInterval(tick, 1000); }
})();
</script>
</body>
</html>
