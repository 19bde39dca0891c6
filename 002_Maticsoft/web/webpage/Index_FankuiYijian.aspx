<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_Index_FankuiYijian" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/indexNav.ascx" TagName="Index" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 反馈意见</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:Index ID="Index1" runat="server" />
    <h2>反馈意见</h2>
    <div class="search">
        内容: <asp:TextBox ID="likename" runat="server" />
        <asp:DropDownList ID="cate" runat="server">
            <asp:ListItem Value="">全部</asp:ListItem>
            <asp:ListItem Value="seller">商务合作</asp:ListItem>
            <asp:ListItem Value="suggest">意见反馈</asp:ListItem>
        </asp:DropDownList>
        <input type="submit" value="筛选" />
    </div>
    <table class="grid" id="feedbacks">
        <asp:Literal ID="Literal1" runat="server" />
        <asp:Literal ID="Literal2" runat="server" />
    </table>
    <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanging="AspNetPager1_PageChanging" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
