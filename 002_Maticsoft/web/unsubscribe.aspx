<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.unsubscribe" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>退订</title>
</head>
<body>
<form id="form1" runat="server">
    <p>退订链接无效。<a href="/index.aspx">返回首页</a></p>
</form>
</body>
</html>
