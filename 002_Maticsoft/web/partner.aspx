<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.partner.partner" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockbusiness.ascx" TagName="blockbusiness" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blocksubscribe.ascx" TagName="blocksubscribe" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>商户详情</title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="content" style="float:left;width:70%">
    <h2><%= strTitile %></h2>
    <div class="slider">
        <ul><% if (strImg != "") { %><li><img src="<%= strImg %>" alt="" /></li><% } %><asp:Literal ID="ltImg" runat="server" /></ul>
        <div class="index"><a ref="1">1</a><asp:Literal ID="ltIndex" runat="server" /></div>
    </div>
    <table cellpadding="4">
        <tr><td>地址</td><td><%= strAdress %></td></tr>
        <tr><td>电话</td><td><%= strPhone %></td></tr>
        <tr><td>网站</td><td><% if (strHomePage != "") { %><a href="<%= strHomePage %>" target="_blank"><%= strHomePage %></a><% } %></td></tr>
        <tr><td>团购次数</td><td><%= strTeamCount %></td></tr>
        <tr><td>参团人数</td><td><%= strJoinNumber %></td></tr>
        <tr><td>共为用户节省</td><td><%= strSaveNumber %></td></tr>
    </table>
    <div class="info"><%= strOther %></div>
    <h3>本商户的团购</h3>
    <ul class="deals"><asp:Literal ID="ltPro" runat="server" /></ul>
    <webdiyer:AspNetPager ID="pager" runat="server" PageSize="4" OnPageChanged="pager_PageChanged" />
</div>
<div id="sidebar" style="float:right;width:28%">
    <uc:blockbusiness ID="blockbusiness1" runat="server" />
    <uc:blocksubscribe ID="blocksubscribe1" runat="server" />
</div>
<div style="clear:both"></div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
