<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.Index_XiangmuDabianEdit" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/indexNav.ascx" TagName="Index" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 答复咨询</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:Index ID="Index1" runat="server" />
    <h2>答复咨询</h2>
    <table class="form">
        <tr><th>项目</th><td><a href="/team.aspx?id=<%= all["Team_id"] %>"><%= all["title"] %></a></td></tr>
        <tr><th>咨询人</th><td><%= all["username"] %></td></tr>
        <tr><th>咨询内容</th><td><%= all["Content"] %></td></tr>
        <tr><th>答复</th><td><textarea name="comment" rows="6" cols="60"><%= Server.HtmlEncode(all["Comment"] ?? "") %></textarea></td></tr>
    </table>
    <input type="submit" value="答复" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
