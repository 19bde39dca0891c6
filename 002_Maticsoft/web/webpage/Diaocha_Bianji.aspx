<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.DiaoCha_Bianji" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/diaocha.ascx" TagName="DiaoCha" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 编辑问题</title>
</head>
<body>
<form id="form1" runat="server" action="Diaocha_Bianji.aspx">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:DiaoCha ID="DiaoCha1" runat="server" />
    <h2>编辑问题</h2>
    <table class="grid">
        <tr><th>标题</th><td><asp:Literal ID="Literal3" runat="server" /></td></tr>
        <tr><th>类型</th><td><asp:Literal ID="Literal1" runat="server" /></td></tr>
        <tr><th>显示</th><td><asp:Literal ID="Literal2" runat="server" /></td></tr>
        <tr><th>排序</th><td><asp:Literal ID="Literal4" runat="server" /></td></tr>
    </table>
    <asp:Literal ID="Literal5" runat="server" />
    <input type="submit" value="确定" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
