<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_Project_DangqianXiangmu" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Src="~/webpage/UserControls/Project.ascx" TagName="Project" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 当前项目</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:Project ID="Project1" runat="server" />
    <h2>当前项目</h2>
    <ul class="tabs">
        <li><a class="<%= style %>" href="?">全部</a></li>
        <li><a class="<%= style1 %>" href="?team_type=normal">团购项目</a></li>
        <li><a class="<%= style2 %>" href="?team_type=seconds">秒杀项目</a></li>
        <li><a class="<%= style3 %>" href="?team_type=goods">热销商品</a></li>
    </ul>
    <table class="grid" id="list">
        <asp:Literal ID="Literal1" runat="server" />
        <asp:Literal ID="Literal2" runat="server" />
    </table>
    <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />

    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
