<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.treemore2" %>
<%@ Import Namespace="System.Collections.Generic" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/uc_Location.ascx" TagName="uc_Location" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockinvite.ascx" TagName="blockinvite" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blocksidebulletin.ascx" TagName="blocksidebulletin" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockflv.ascx" TagName="blockflv" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockask.ascx" TagName="blockask" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockvote.ascx" TagName="blockvote" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockbusiness.ascx" TagName="blockbusiness" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blocksubscribe.ascx" TagName="blocksubscribe" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>今日团购</title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<uc:uc_Location ID="uc_Location1" runat="server" />
<div id="deals" style="float:left;width:70%">
<% List<Maticsoft.Model.Team> deals = otherteams.Count > 0 ? otherteams : new List<Maticsoft.Model.Team> { CurrentTeam };
   foreach (Maticsoft.Model.Team t in deals) {
       isover(t); %>
    <div class="deal" style="border-bottom:1px solid #ccc;margin-bottom:1em">
        <h2><%= type(t) %>：<a href="<%= ResolveUrl("~/team.aspx?id=" + t.Id) %>"><%= t.Title %></a></h2>
        <% if (!string.IsNullOrEmpty(t.Image)) { %><p><a href="<%= ResolveUrl("~/team.aspx?id=" + t.Id) %>"><img src="<%= t.Image %>" alt="" style="max-width:440px" /></a></p><% } %>
        <p>团购价 <strong><%= ASSystem.Currency %><%= GetMoney(t.Team_price) %></strong>
           原价 <del><%= ASSystem.Currency %><%= GetMoney(t.Market_price) %></del>
           折扣 <%= Utils.WebSiteHelper.GetDiscount(t.Market_price, t.Team_price) %>
           节省 <%= ASSystem.Currency %><%= GetMoney(t.Market_price - t.Team_price) %></p>
        <p><%= t.Now_number %> 人已购买<% if (t.Now_number < t.Min_number) { %>，还差 <%= t.Min_number - t.Now_number %> 人成团<% } %></p>
        <% if (state == Maticsoft.Web.TeamState.none) { %>
        <p>团购尚未开始</p>
        <% } else if (over) { %>
        <p>团购已结束（<%= overtime.ToString("yyyy-MM-dd HH:mm") %>）</p>
        <% } else if (state == Maticsoft.Web.TeamState.successnobuy) { %>
        <p>已卖光</p>
        <% } else { %>
        <p><a class="buy" href="<%= ResolveUrl("~/ajax/car.aspx?id=" + t.Id) %>" style="font-size:1.5em">抢购</a>
           剩余时间：<span class="counter" diff="<%= (long)(t.End_time - DateTime.Now).TotalMilliseconds %>"><%= t.End_time.ToString("yyyy-MM-dd HH:mm:ss") %> 结束</span></p>
        <% } %>
        <div class="deal-summary"><%= t.Summary %></div>
    </div>
<% } %>
</div>
<div id="sidebar" style="float:right;width:28%">
    <uc:blockflv ID="blockflv1" runat="server" />
    <uc:blockask ID="blockask1" runat="server" />
    <uc:blockinvite ID="blockinvite1" runat="server" />
    <uc:blocksidebulletin ID="blockbulletin1" runat="server" />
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
