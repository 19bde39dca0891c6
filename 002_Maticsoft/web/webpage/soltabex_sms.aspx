<%@ Page Language="C#" AutoEventWireup="false" Inherits="DallaVan.Web.WebPage.soltabex_sms" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 短信服务</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <p><b>短信服务</b> | <a href="/webpage/dallavan_sms_send.aspx">发送记录</a> | <a href="/webpage/SheZhi_Duanxin.aspx">短信账号设置</a></p>
    <table class="grid" id="sms-account">
        <tr><th>账号</th><td><%= ASSystem.smsuser %></td></tr>
        <tr><th>状态</th><td id="sms-state"><%= assmsuser == 2 ? "已激活" : assmsuser == 1 ? "未激活" : "未设置短信账号" %></td></tr>
        <tr><th>余额</th><td id="sms-credit"><%= assmspoint %></td></tr>
    </table>
    <div id="sms-service"><%= html %></div>
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
