<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.Index_ShuJuHuiFu" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/indexNav.ascx" TagName="IndexNav" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 数据恢复</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:IndexNav ID="Index1" runat="server" />
    <h2>数据恢复</h2>
    <table class="grid" id="backups">
        <tr><th></th><th>文件</th><th>大小</th><th>时间</th><th>操作</th></tr>
        <% foreach (System.Data.DataRow f in files) { %>
        <tr><td><input type="radio" name="filename" value="<%= f["name"] %>" /></td><td><%= f["name"] %></td><td><%= f["size"] %></td><td><%= f["time"] %></td>
            <td><a class="remove-record" href="index-shujuhuifu.aspx?del=<%= HttpUtility.UrlEncode(f["name"].ToString()) %>&token=<%= Token %>">删除</a></td></tr>
        <% } %>
    </table>
    <input type="submit" name="buttontype" value="恢复" />
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
