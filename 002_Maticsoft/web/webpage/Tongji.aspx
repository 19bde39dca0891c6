<%@ Page Language="C#" AutoEventWireup="false" Inherits="DallaVan.Web.WebPage.Tongji" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/Tongji.ascx" TagName="Tongji" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 订单来源统计</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:Tongji ID="Tongji2" runat="server" />
    <h2>订单来源统计</h2>
    <div class="search">
        <input type="submit" name="today" value="今天" />
        <input type="submit" name="beforeDay" value="昨天" />
        从 <input type="text" name="before" value="<%= zuo %>" /> 到 <input type="text" name="last" value="<%= today %>" />
        <input type="submit" name="search" value="查询" />
    </div>
    <table class="grid" id="sources">
        <asp:Literal ID="Literal1" runat="server" />
        <asp:Literal ID="Literal2" runat="server" />
    </table>
    <webdiyer:AspNetPager ID="AspNetPager2" runat="server" OnPageChanging="AspNetPager2_PageChanging" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
