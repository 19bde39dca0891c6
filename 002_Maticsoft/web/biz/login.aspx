<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.biz.login" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>商户登录</title>
</head>
<body>
<h2>商户登录</h2>
<% string error = Maticsoft.Web.BasePage.GetMessage("error"), success = Maticsoft.Web.BasePage.GetMessage("success"); %>
<% if (error != "") { %><div id="sysmsg-error" style="color:red;border:1px solid red;padding:5px"><%= error %></div><% } %>
<% if (success != "") { %><div id="sysmsg-success" style="color:green;border:1px solid green;padding:5px"><%= success %></div><% } %>
<form method="post" action="login.aspx">
    <table>
        <tr><td>用户名</td><td><input type="text" name="username" /></td></tr>
        <tr><td>密码</td><td><input type="password" name="password" /></td></tr>
        <tr><td></td><td><input type="submit" value="登录" /></td></tr>
    </table>
</form>
</body>
</html>
