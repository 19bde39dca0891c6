<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.WebForm1" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/diaocha.ascx" TagName="DiaoCha" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 编辑选项</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:DiaoCha ID="DiaoCha1" runat="server" />
    <asp:Literal ID="bianji" runat="server" />
    <table class="grid">
        <tr><th>名称</th><td><input type="text" id="name" runat="server" size="60" /></td></tr>
        <tr><th>换行</th><td><asp:Literal ID="Literal1" runat="server" /></td></tr>
        <tr><th>输入框</th><td><asp:Literal ID="Literal2" runat="server" /></td></tr>
        <tr><th>显示</th><td><asp:Literal ID="Literal3" runat="server" /></td></tr>
        <tr><th>排序</th><td><input type="text" id="ordername" runat="server" /></td></tr>
    </table>
    <asp:Literal ID="Literal4" runat="server" />
    <input type="submit" value="确定" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
