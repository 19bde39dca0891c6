<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.account.signuped" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>请验证Email</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:CHeaderControl ID="CHeaderControl1" runat="server" />
    <h2>请验证您的Email</h2>
    <p>我们已向 <b><%= Server.HtmlEncode(strEmail) %></b> 发送了一封验证邮件, 请点击邮件中的链接激活您的账户。</p>
    <% if (strLink != "") { %><p><a href="<%= strLink %>" target="_blank">登录邮箱查收</a></p><% } %>
    <p>没有收到? <a href="/account/verify.aspx?email=<%= Server.UrlEncode(strEmail) %>">重新发送验证邮件</a></p>
    <uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
