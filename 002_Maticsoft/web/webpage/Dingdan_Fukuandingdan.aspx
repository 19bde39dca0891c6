<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_Dingdan_Fukuandingdan" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/ordermenu.ascx" TagName="ordermenu" TagPrefix="uc" %>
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
    <uc:ordermenu ID="ordermenu1" runat="server" />
    <h3 id="listtitle">已付款订单</h3>
    <div id="search">
        付款时间 <asp:TextBox ID="firstTime" runat="server" Columns="10" onfocus="if(window.WdatePicker)WdatePicker()" />
        - <asp:TextBox ID="endTime" runat="server" Columns="10" onfocus="if(window.WdatePicker)WdatePicker()" />
        <select name="time"><%=getTime()%></select>时
        <asp:DropDownList ID="ddlstate" runat="server">
            <asp:ListItem Value=""></asp:ListItem>
            <asp:ListItem Value="1">用户名</asp:ListItem>
            <asp:ListItem Value="2">邮箱</asp:ListItem>
            <asp:ListItem Value="3">订单号</asp:ListItem>
            <asp:ListItem Value="4">项目ID</asp:ListItem>
            <asp:ListItem Value="5">支付单号</asp:ListItem>
            <asp:ListItem Value="6">快递单号</asp:ListItem>
            <asp:ListItem Value="7">手机号</asp:ListItem>
        </asp:DropDownList>
        <asp:TextBox ID="txtcontent" runat="server" />
        <input type="submit" name="btnselect" value="筛选" />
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
