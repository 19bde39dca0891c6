<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_Youhui_YiXiaofei" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Src="~/webpage/UserControls/Youhui.ascx" TagName="Youhui" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 已消费优惠券</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:Youhui ID="Youhui1" runat="server" />
    <h2>已消费优惠券</h2>
    <p>项目ID <asp:TextBox ID="txtteamid" runat="server" /> 编号 <asp:TextBox ID="txtcouponid" runat="server" />
        <input type="submit" name="btnselect" value="筛选" /></p>
    <table class="grid" id="list">
        <asp:Literal ID="Literal1" runat="server" />
        <asp:Literal ID="Literal2" runat="server" />
    </table>
    <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />

    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
