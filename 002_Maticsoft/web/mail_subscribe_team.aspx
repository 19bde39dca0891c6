<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.mail_subscribe_team" %>
<html>
<head><meta http-equiv="Content-Type" content="text/html; charset=utf-8" /><title><%= team["Title"] %></title></head>
<body>
<table width="700" cellpadding="6" style="font-size:14px;border:1px solid #ccc">
    <tr><td><b><%= ASSystem.sitename %></b> <%= city["Name"] %> <%= today %> 今日团购</td></tr>
    <tr><td><h2><a href="<%= WWWprefix %>team.aspx?id=<%= team["Id"] %>"><%= team["Title"] %></a></h2></td></tr>
    <% if (!string.IsNullOrEmpty(team["Image"])) { %><tr><td><img src="<%= WWWprefix %><%= team["Image"].TrimStart('/') %>" width="440" alt="" /></td></tr><% } %>
    <tr><td>团购价 <b><%= ASSystem.Currency %><%= GetMoney(team["Team_price"]) %></b> 原价 <del><%= ASSystem.Currency %><%= GetMoney(team["Market_price"]) %></del>
        <a href="<%= WWWprefix %>team.aspx?id=<%= team["Id"] %>">去看看</a></td></tr>
    <tr><td><%= team["Summary"] %></td></tr>
    <% if (partner["Title"] != null) { %><tr><td>商家: <%= partner["Title"] %> <%= partner["Address"] %> <%= partner["Phone"] %></td></tr><% } %>
    <tr><td style="color:#999;font-size:12px">此邮件发给 <%= mail["Email"] %>。不想再收到每日团购信息? <a href="<%= WWWprefix %>unsubscribe.aspx?code=<%= mail["Secret"] %>">退订</a></td></tr>
</table>
</body>
</html>
