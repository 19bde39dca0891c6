<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_Index_XiangmuDabian" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/indexNav.ascx" TagName="Index" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 项目答疑</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:Index ID="Index1" runat="server" />
    <h2>项目答疑</h2>
    <div class="search">项目编号: <asp:TextBox ID="txttitle" runat="server" /> <input type="submit" value="筛选" /></div>
    <table class="grid" id="asks">
        <asp:Literal ID="Literal1" runat="server" />
        <asp:Literal ID="Literal2" runat="server" />
    </table>
    <webdiyer:AspNetPager ID="pager" runat="server" PageSize="30" OnPageChanged="pager_PageChanged" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
