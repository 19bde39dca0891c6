<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.DiaoCha_NewPage" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/diaocha.ascx" TagName="DiaoCha" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 新建问题</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:DiaoCha ID="DiaoCha1" runat="server" />
    <h2>新建问题</h2>
    <table class="grid">
        <tr><th>标题</th><td><input type="text" name="title" size="60" /></td></tr>
        <tr><th>类型</th><td><input type="radio" name="type" value="radio" checked />单选 <input type="radio" name="type" value="checkbox" />多选</td></tr>
        <tr><th>显示</th><td><input type="radio" name="is_show" value="1" checked />显示 <input type="radio" name="is_show" value="0" />隐藏</td></tr>
        <tr><th>排序</th><td><input type="text" name="order" value="0" /></td></tr>
    </table>
    <input type="submit" value="确定" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
