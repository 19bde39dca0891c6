<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.install" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>安装</title>
</head>
<body>
    <form id="form1" runat="server">
        <h1>安装</h1>
        <p><%= installInfo %></p>
        <% if (showbutton) { %>
        <p>数据库服务器 <input type="text" name="host" value="127.0.0.1,14330" /></p>
        <p>用户名 <input type="text" name="user" /></p>
        <p>密码 <input type="password" name="pass" /></p>
        <p>数据库名 <input type="text" name="name" /></p>
        <p><input type="submit" value="安装" /></p>
        <% } %>
    </form>
</body>
</html>
