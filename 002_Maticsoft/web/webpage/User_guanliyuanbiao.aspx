<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_User_guanliyuanbiao" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/YongHu.ascx" TagName="YongHu" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 管理员列表</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:YongHu ID="YongHu1" runat="server" />
    <h2>管理员列表</h2>
    <table class="grid" id="managers">
        <asp:Literal ID="Literal1" runat="server" />
        <asp:Literal ID="Literal2" runat="server" />
    </table>
    <webdiyer:AspNetPager ID="pager" runat="server" OnPageChanging="pager_PageChanging" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
