<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.coupon.consume" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>如何使用</title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="consume">
    <h2>如何使用团购券</h2>
    <ol>
        <li>付款成功后, 团购券的编号和密码会出现在“我的团购券”中, 也会以短信发到您的手机。</li>
        <li>到商家消费时出示团购券编号和密码, 商家核对后即完成消费。</li>
        <li>请在有效期内使用, 过期作废。</li>
    </ol>
    <p><a href="/coupon/index.aspx">查看我的团购券</a></p>
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
