<%@ Page Language="C#" AutoEventWireup="false" Inherits="DallaVan.Web.WebPage.Tongji_User" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/Tongji.ascx" TagName="Tongji" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 注册来源统计</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:Tongji ID="Tongji1" runat="server" />
    <h2>注册来源统计</h2>
    <div class="search">
        <input type="submit" name="today" value="今天" />
        <input type="submit" name="beforeDay" value="昨天" />
        从 <input type="text" name="before" value="<%= zuo %>" /> 到 <input type="text" name="last" value="<%= today %>" />
        <input type="submit" name="search" value="查询" />
    </div>
    <table class="grid" id="registrations">
        <asp:Literal ID="Literal1" runat="server" />
        <asp:Literal ID="Literal2" runat="server" />
    </table>
    <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanging="AspNetPager1_PageChanging" />
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
