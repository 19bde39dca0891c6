<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.coupon.consume" %>
<%-- consume is a plain Page, not a BasePage: the site's header and footer controls need a BasePage, so plain links stand here --%>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>如何使用</title>
</head>
<body>
<form id="form1" runat="server">
<p><a href="/index.aspx">首页</a> | <a href="/coupon/index.aspx">我的团购券</a></p>
<div id="consume">
    <h2>如何使用团购券</h2>
    <ol>
        <li>付款成功后, 团购券的编号和密码会出现在“我的团购券”中, 也会以短信发到您的手机。</li>
        <li>到商家消费时出示团购券编号和密码, 商家核对后即完成消费。</li>
        <li>请在有效期内使用, 过期作废。</li>
    </ol>
    <p><a href="/coupon/index.aspx">查看我的团购券</a></p>
</div>
</form>
</body>
</html>
