<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_SheZhi_Shengji" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/SheZhi.ascx" TagName="SheZhi" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 程序升级</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:SheZhi ID="SheZhi1" runat="server" />
    <h2>程序升级</h2>
    <table class="grid">
        <tr><th>当前版本</th><td>1.0</td></tr>
        <tr><th>最新版本</th><td id="serverversion"><%= serverversion %></td></tr>
        <tr><th>已是最新版本</th><td id="newversion"><%= newversion %></td></tr>
        <% if (des != "") { %><tr><th>更新说明</th><td><%= des %></td></tr><% } %>
        <% if (down != "") { %><tr><th>下载</th><td><%= down %></td></tr><% } %>
    </table>
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
