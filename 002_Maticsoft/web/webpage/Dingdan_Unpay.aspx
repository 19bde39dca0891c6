<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.Dingdan_TodayUnpay" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/dingdan.ascx" TagName="Dingdan" TagPrefix="uc" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 订单</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:Dingdan ID="Dingdan1" runat="server" />
    <h3 id="listtitle"><%= type %></h3>
    <div id="search">
        用户名 <input type="text" id="uname" runat="server" />
        邮箱 <input type="text" id="uemail" runat="server" />
        项目ID <input type="text" id="team_id" runat="server" size="6" />
        <input type="submit" value="筛选" />
    </div>
    <table class="grid" id="orders">
        <asp:Literal ID="Literal1" runat="server" />
        <asp:Literal ID="Literal2" runat="server" />
    </table>
    <webdiyer:AspNetPager ID="AspNetPager1" runat="server" PageSize="20" OnPageChanged="AspNetPager1_PageChanged" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
