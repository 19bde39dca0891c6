<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.account.invite" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockshare.ascx" TagName="blockshare" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockinvitenotice.ascx" TagName="blockinvitenotice" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>邀请有奖</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <h2>邀请有奖</h2>
    <p>每邀请一位好友首次购买, 您将获得<%= strCurrency %><%= strInvitecredit %>元返利。您已邀请 <b id="invite-count"><%= strCount %></b> 位好友, 获得返利 <b><%= strMoney %></b> 元。
    <a href="/account/referpending.aspx">未购买的好友</a> | <a href="/account/refer-done.aspx">已返利的好友</a></p>
    <p>您的专用邀请链接: <input type="text" size="50" readonly="readonly" id="share-copy-text" value="<%= strWebSite %>/?r=<%= strUserID %>" onclick="this.select()" /></p>
    <asp:Panel ID="pimg" runat="server">
        <p>今日团购: <a href="/team.aspx?id=<%= strTeamID %>&amp;r=<%= strUserID %>"><%= strTeamTitle %></a></p>
        <% if (strTeamImg != "") { %><img src="<%= strTeamImg %>" alt="" width="200" /><% } %>
    </asp:Panel>
    <uc:blockshare ID="blockshare1" runat="server" />
    <h3>通过Email邀请</h3>
    <p>好友的Email(每行一个):<br /><textarea name="recipients" rows="4" cols="40"></textarea></p>
    <p>邀请内容:<br /><textarea name="invitation_content" rows="4" cols="40"><%= strRealName %>邀请您注册<%= strWebName %>, 每天都有超值团购!</textarea></p>
    <p><input type="submit" value="发送邀请" /></p>
    <uc:blockinvitenotice ID="blockinvitetip1" runat="server" />
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
