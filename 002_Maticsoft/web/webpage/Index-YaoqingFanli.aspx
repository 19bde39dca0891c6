<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_Index_YaoqingFanli" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/indexNav.ascx" TagName="Index" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 邀请返利</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:Index ID="Index1" runat="server" />
    <h2>邀请返利</h2>
    <ul class="tabs" id="tabs">
        <li><a href="?s=Y" <%= GetStyle(type,"Y") %>>待返利</a></li>
        <li><a href="?s=P" <%= GetStyle(type,"P") %>>已返利</a></li>
        <li><a href="?s=C" <%= GetStyle(type,"C") %>>已取消</a></li>
    </ul>
    <div class="search">Email: <input type="text" name="memail" value="<%= Server.HtmlEncode(Request["memail"] ?? "") %>" /> <input type="submit" name="btnselect" value="筛选" /></div>
    <asp:Literal ID="Literal3" runat="server" />
    <table class="grid" id="invites">
        <asp:Literal ID="Literal1" runat="server" />
        <asp:Literal ID="Literal2" runat="server" />
    </table>
    <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
