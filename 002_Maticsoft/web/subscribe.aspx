<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.subscribe" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>邮件订阅</title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="subscribe">
    <h2>邮件订阅</h2>
    <p>今天没有团购。输入您的邮件地址，每天第一时间收到最新的团购信息。</p>
    <p>
        邮件地址 <input type="text" name="sub_email" value="<%= HttpUtility.HtmlAttributeEncode(useremail) %>" />
        城市 <%= cityhtml %>
        <input type="submit" name="buttontype" value="订  阅" />
    </p>
    <p>我们不会向第三方透露您的邮件地址，您可以随时退订。</p>
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
