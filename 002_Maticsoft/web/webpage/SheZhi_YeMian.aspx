<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_SheZhi_YeMian" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/SheZhi.ascx" TagName="SheZhi" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 页面设置</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:SheZhi ID="SheZhi1" runat="server" />
    <h2>页面设置</h2>
    <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />
    <div id="div1" runat="server">
        <textarea id="pageContent" runat="server" cols="80" rows="15"></textarea><br />
        <asp:Button ID="save" runat="server" Text="保存" OnClick="submit_Click1" />
    </div>
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
