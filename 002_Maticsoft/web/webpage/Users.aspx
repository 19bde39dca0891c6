<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_User" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/YongHu.ascx" TagName="YongHu" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 用户列表</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:YongHu ID="YongHu1" runat="server" />
    <h2>用户列表</h2>
    <div class="search">
        用户名: <asp:TextBox ID="txtuser" runat="server" />
        Email: <asp:TextBox ID="txtemail" runat="server" />
        城市: <asp:DropDownList ID="ddlcity" runat="server" />
        <input type="submit" id="saixuan" runat="server" value="筛选" />
    </div>
    <table class="grid" id="users">
        <asp:Literal ID="Literal3" runat="server" />
        <asp:Literal ID="Literal1" runat="server" />
    </table>
    <webdiyer:AspNetPager ID="pager" runat="server" PageSize="50" OnPageChanged="pager_PageChanged" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
