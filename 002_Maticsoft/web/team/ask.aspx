<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.team.ask" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockshare.ascx" TagName="blockshare" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blockinvite.ascx" TagName="blockinvite" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>答疑 - <%= strTeamTitle %></title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="ask" style="float:left;width:70%">
    <h2>本单答疑: <a href="/team.aspx?id=<%= strTeamID %>"><%= strTeamTitle %></a></h2>
    <uc:blockshare ID="blockshare1" runat="server" />
    <ul class="asks"><asp:Literal ID="ltAsk" runat="server" /></ul>
    <webdiyer:AspNetPager ID="pager" runat="server" PageSize="10" OnPageChanged="pager_PageChanged" />
    <asp:Literal ID="ltMsg" runat="server" />
    <asp:Panel ID="pask" runat="server">
        <h3>我要提问</h3>
        <input type="hidden" id="parent_id" runat="server" />
        <input type="hidden" id="team_id" runat="server" />
        <textarea id="consult_content" runat="server" rows="5" cols="60"></textarea><br />
        <input type="submit" id="commit" runat="server" value="提交" onserverclick="submit_ServerClick" />
    </asp:Panel>
    <asp:Panel ID="PLogin" runat="server">
        <p>请先<a href="/account/Login.aspx">登录</a>或<a href="/account/signup.aspx">注册</a>再提问。</p>
    </asp:Panel>
</div>
<div id="sidebar" style="float:right;width:28%">
    <uc:blockinvite ID="blockinvite1" runat="server" />
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
