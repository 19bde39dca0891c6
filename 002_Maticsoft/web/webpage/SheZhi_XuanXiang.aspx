<%@ Page Language="C#" AutoEventWireup="false" Inherits="WebPage_SheZhi_XuanXiang" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/SheZhi.ascx" TagName="SheZhi" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 选项设置</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:SheZhi ID="SheZhi1" runat="server" />
    <h2>选项设置</h2>
    <table class="grid">
        <tr><th>导航:品牌商户</th><td><asp:DropDownList ID="navpartner" runat="server" /></td></tr>
        <tr><th>导航:秒杀</th><td><asp:DropDownList ID="navseconds" runat="server" /></td></tr>
        <tr><th>导航:热销商品</th><td><asp:DropDownList ID="navgoods" runat="server" /></td></tr>
        <tr><th>导航:讨论区</th><td><asp:DropDownList ID="navforum" runat="server" /></td></tr>
        <tr><th>购物车</th><td><asp:DropDownList ID="gouwuChe" runat="server" /></td></tr>
        <tr><th>显示失败项目</th><td><asp:DropDownList ID="displayfailure" runat="server" /></td></tr>
        <tr><th>项目答疑</th><td><asp:DropDownList ID="teamask" runat="server" /></td></tr>
        <tr><th>积分秒杀</th><td><asp:DropDownList ID="creditseconds" runat="server" /></td></tr>
        <tr><th>短信订阅</th><td><asp:DropDownList ID="smssubscribe" runat="server" /></td></tr>
        <tr><th>繁体</th><td><asp:DropDownList ID="trsimple" runat="server" /></td></tr>
        <tr><th>节省金额</th><td><asp:DropDownList ID="moneysave" runat="server" /></td></tr>
        <tr><th>项目分类</th><td><asp:DropDownList ID="cateteam" runat="server" /></td></tr>
        <tr><th>商户分类</th><td><asp:DropDownList ID="catepartner" runat="server" /></td></tr>
        <tr><th>城市商户</th><td><asp:DropDownList ID="citypartner" runat="server" /></td></tr>
        <tr><th>秒杀分类</th><td><asp:DropDownList ID="cateseconds" runat="server" /></td></tr>
        <tr><th>商品分类</th><td><asp:DropDownList ID="categoods" runat="server" /></td></tr>
        <tr><th>邮件验证</th><td><asp:DropDownList ID="emailverify" runat="server" /></td></tr>
        <tr><th>需要手机</th><td><asp:DropDownList ID="needmobile" runat="server" /></td></tr>
        <tr><th>购物车数量</th><td><input type="text" name="txtshu" value="<%= ASSystem == null ? "" : ASSystem.Guowushu.ToString() %>" /></td></tr>
    </table>
    <asp:Button ID="commit" runat="server" Text="保存" OnClick="commit_Click" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
