<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.forum.topic" %>
<%@ Register Src="~/UserControls/CHeaderControl.ascx" TagName="CHeaderControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/CFooterControl.ascx" TagName="CFooterControl" TagPrefix="uc" %>
<%@ Register Src="~/UserControls/blocksubscribe.ascx" TagName="blocksubscribe" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title><%= topicmodel == null ? "" : topicmodel.Title %></title>
</head>
<body>
<form id="form1" runat="server">
<uc:CHeaderControl ID="CHeaderControl1" runat="server" />
<asp:HiddenField ID="hidbbsid" runat="server" />
<div id="forum-topic" style="float:left;width:70%">
    <p><a href="index.aspx">返回讨论区</a></p>
    <% if (topicmodel != null) { usermodel = userbll.GetModel(topicmodel.User_id); %>
    <h2><%= topicmodel.Title %></h2>
    <div class="topic">
        <p class="author"><%= usermodel == null ? "" : usermodel.Username %> 发表于 <%= Gettime(topicmodel.Id) %>
        <% if (AsUser != null && AsUser.Manager == "Y") { %> | <a href="topic.aspx?id=<%= topicmodel.Id %>&top=<%= topicmodel.Id %>"><%= topicmodel.Head != 0 ? "取消置顶" : "置顶" %></a> | <a href="topic.aspx?bbsid=<%= topicmodel.Id %>&token=<%= Token %>" class="remove-record">删除</a><% } %></p>
        <div class="content"><%= topicmodel.Content %></div>
    </div>
    <h3>回复</h3>
    <ul class="replies">
        <% foreach (Maticsoft.Model.topic r in bbslist) { usermodel = userbll.GetModel(r.User_id); %>
        <li><p class="author"><%= usermodel == null ? "" : usermodel.Username %> <%= r.create_time.ToString("yyyy-MM-dd HH:mm") %>
            <% if (AsUser != null && AsUser.Manager == "Y") { %> <a href="topic.aspx?id=<%= topicmodel.Id %>&del=<%= r.Id %>&token=<%= Token %>" class="remove-record">删除</a><% } %></p>
            <div class="content"><%= r.Content %></div></li>
        <% } %>
    </ul>
    <div class="paginator"><%= strpage %></div>
    <h3>我要回复</h3>
    <textarea name="content" rows="6" cols="60"></textarea><br />
    <input type="submit" name="commit" value="发布" />
    <% } %>
</div>
<div id="sidebar" style="float:right;width:28%">
    <uc:blocksubscribe ID="blocksubscribe1" runat="server" />
</div>
<uc:CFooterControl ID="CFooterControl1" runat="server" />
</form>
</body>
</html>
