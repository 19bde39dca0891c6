<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_Index_youjiandingyue" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/indexNav.ascx" TagName="Index" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 邮件订阅</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:Index ID="Index1" runat="server" />
    <h2>邮件订阅</h2>
    <div class="search">城市编号: <asp:TextBox ID="txtcity" runat="server" /> Email: <asp:TextBox ID="txtemail" runat="server" /> <input type="submit" value="筛选" /></div>
    <table class="grid" id="subscribers">
        <asp:Literal ID="Literal1" runat="server" />
        <asp:Literal ID="Literal2" runat="server" />
    </table>
    <webdiyer:AspNetPager ID="pager" runat="server" OnPageChanged="pager_PageChanged" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
