<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_SheZhi_Pifu" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/SheZhi.ascx" TagName="SheZhi" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 皮肤设置</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:SheZhi ID="SheZhi1" runat="server" />
    <h2>皮肤设置</h2>
    <asp:Literal ID="Literal1" runat="server" />
    <input type="submit" value="保存" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
