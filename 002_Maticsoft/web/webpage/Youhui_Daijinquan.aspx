<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_Youhui_Daijinquan" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Assembly="AspNetPager" Namespace="Wuqi.Webdiyer" TagPrefix="webdiyer" %>
<%@ Register Src="~/webpage/UserControls/Youhui.ascx" TagName="Youhui" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 代金券</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:Youhui ID="Youhui1" runat="server" />
    <h2>代金券</h2>
    <p>项目ID <asp:TextBox ID="txtteamid" runat="server" /> 商户ID <asp:TextBox ID="txtparent" runat="server" />
        代号 <asp:TextBox ID="txtcode" runat="server" />
        <asp:DropDownList ID="ddlstate" runat="server">
            <asp:ListItem Value="" Text="全部" />
            <asp:ListItem Value="Y" Text="已使用" />
            <asp:ListItem Value="N" Text="未使用" />
        </asp:DropDownList>
        <%-- every POST reads buttontype: the pager's postback carries 筛选, a clicked button sends only its own value --%>
        <input type="hidden" id="pagerbuttontype" name="buttontype" value="筛选" />
        <input type="submit" name="buttontype" value="筛选" onclick="document.getElementById('pagerbuttontype').disabled=true" />
        <input type="submit" name="buttontype" value="下载" onclick="document.getElementById('pagerbuttontype').disabled=true" /></p>
    <table class="grid" id="list">
        <asp:Literal ID="Literal1" runat="server" />
        <asp:Literal ID="Literal2" runat="server" />
    </table>
    <webdiyer:AspNetPager ID="AspNetPager1" runat="server" OnPageChanged="AspNetPager1_PageChanged" />

    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
