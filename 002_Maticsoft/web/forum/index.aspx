<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.forum.index" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blocksubscribe.ascx" TagName="blocksubscribe" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>讨论区</title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<div id="forum" style="float:left;width:70%">
    <h2><%= CurrentCity != null ? Get_name(CurrentCity.Ename) : "" %>讨论区</h2>
    <p><a href="new.aspx">发表新话题</a></p>
    <table class="topics" cellpadding="4">
        <tr><th>话题</th><th>分类</th><th>作者</th><th>回复/浏览</th><th>最后回复</th></tr>
        <% Maticsoft.BLL.UserInfo users = new Maticsoft.BLL.UserInfo();
           foreach (Maticsoft.Model.topic t in bbslist) { Maticsoft.Model.UserInfo u = users.GetModel(t.User_id); %>
        <tr>
            <td><% if (t.Head > 0) { %>[置顶] <% } %><a href="topic.aspx?id=<%= t.Id %>"><%= t.Title %></a></td>
            <td><%= Gettype(t.Public_id.ToString()) %></td>
            <td><%= u == null ? "" : u.Username %></td>
            <td><%= t.Reply_number %>/<%= t.View_number %></td>
            <td><%= t.Last_time.ToString("yyyy-MM-dd HH:mm") %></td>
        </tr>
        <% } %>
    </table>
    <div class="paginator"><%= strpage %></div>
</div>
<div id="sidebar" style="float:right;width:28%">
    <uc:blocksubscribe ID="blocksubscribe1" runat="server" />
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
