<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.biz.coupon" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/bizhead.ascx" TagName="bizhead" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title><%= strCouponname %>列表</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:bizhead ID="bizhead1" runat="server" />
    <h2><%= strCouponname %>列表</h2>
    <p>项目名称: <asp:TextBox ID="txttitle" runat="server" />
    <%= strCouponname %>编号: <asp:TextBox ID="txtcoupon" runat="server" />
    状态: <asp:DropDownList ID="ddlstate" runat="server"><asp:ListItem Value="0" Text="全部" /><asp:ListItem Value="Y" Text="已消费" /><asp:ListItem Value="N" Text="未消费" /></asp:DropDownList>
    <input type="submit" name="btnselect" value="筛选" /></p>
    <table id="coupon-list" border="1"><asp:Literal ID="ltCouponn" runat="server" /></table>
    <webdiyer:AspNetPager ID="pager" runat="server" PageSize="10" OnPageChanged="pager_PageChanged" />
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
