<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.DiaoCha_Wenti_Xuanxiang_Tianjia" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/diaocha.ascx" TagName="DiaoCha" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 添加选项</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:DiaoCha ID="DiaoCha1" runat="server" />
    <h2>添加选项</h2>
    <table class="grid">
        <tr><th>名称</th><td><input type="text" name="name" size="60" /></td></tr>
        <tr><th>换行</th><td><input type="radio" name="is_br" value="1" />换行 <input type="radio" name="is_br" value="0" checked />不换行</td></tr>
        <tr><th>输入框</th><td><input type="radio" name="is_input" value="1" />有 <input type="radio" name="is_input" value="0" checked />无</td></tr>
        <tr><th>显示</th><td><input type="radio" name="is_show" value="1" checked />显示 <input type="radio" name="is_show" value="0" />隐藏</td></tr>
        <tr><th>排序</th><td><input type="text" name="order" value="0" /></td></tr>
    </table>
    <input type="submit" value="确定" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
