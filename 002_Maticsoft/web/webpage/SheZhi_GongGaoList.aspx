<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.WebPage.SheZhi_GongGaoList" %>
<%@ Register Src="~/UserControls/HeaderControl.ascx" TagName="HeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/FooterControl.ascx" TagName="FooterControl" TagPrefix="uc" %>
<%@ Register Src="~/webpage/UserControls/SheZhi.ascx" TagName="SheZhi" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server">
    <meta charset="utf-8" />
    <title>管理后台 - 公告</title>
</head>
<body>
<form id="form1" runat="server">
    <uc:HeaderControl ID="HeaderControl1" runat="server" />
    <uc:SheZhi ID="SheZhi1" runat="server" />
    <h2>公告列表</h2>
    <a href="SheZhi_Guangao.aspx">新建公告</a>
    <table class="grid" id="locations">
        <tr><th>ID</th><th>标题</th><th>内容</th><th>位置</th><th>高度</th><th>状态</th><th>开始</th><th>结束</th><th>创建</th><th>操作</th></tr>
        <% foreach (Maticsoft.Model.Location x in locationlist) { %>
        <tr><td><%= x.id %></td><td><%= x.width %></td><td><%= x.locationname %></td><td><%= Get(x.location.ToString()) %></td><td><%= x.height %></td>
            <td><%= GetVis(x.visibility.ToString()) %></td><td><%= x.Begintime.ToString("yyyy-MM-dd") %></td><td><%= x.Endtime.ToString("yyyy-MM-dd") %></td><td><%= x.createdate %></td>
            <td><a href="SheZhi_Guangao.aspx?id=<%= x.id %>">编辑</a> <a class="remove-record" href="SheZhi_GongGaoList.aspx?deid=<%= x.id %>&token=<%= Token %>">删除</a></td></tr>
        <% } %>
    </table>
    <uc:FooterControl ID="FooterControl1" runat="server" />
</form>
</body>
</html>
