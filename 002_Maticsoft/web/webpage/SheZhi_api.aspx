<%@ Page Language="C#" AutoEventWireup="true" Inherits="Maticsoft.Web.WebPage.SheZhi_api" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/SheZhi.ascx" TagName="SheZhi" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - API模板</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:SheZhi ID="SheZhi1" runat="server" />
    <h2>API模板</h2>
    <table class="grid">
        <tr><th>模板名称</th><td><asp:TextBox ID="txtapi" runat="server" /></td></tr>
        <tr><th>模板内容</th><td><asp:TextBox ID="txtcontent" runat="server" TextMode="MultiLine" Columns="80" Rows="15" /></td></tr>
    </table>
    <input type="submit" name="commit" value="提交" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
